/*
 * Turns the dialog's selections into one 16-bit mode word when OK is pressed. The click handler
 * first requires an SPI port and a CS output to be chosen, then ORs the LS7366R constants into
 * wMdr, with MDR0 settings in the low byte and MDR1 flag selections in bits 12..15. The result
 * stays in wMdr for the caller and is also copied into the device record that dev points to, when
 * one is set.
 */
using System;
using System.Windows.Forms;
using static VelvoVex.LS7366R;

namespace VelvoVex
{
    public unsafe partial class LS7366RDevicePropertiesForm : Form
    {
        /// <summary>
        /// Device record that receives the mode word; it may be left null, in which case only wMdr
        /// holds the result.
        /// </summary>
        public stLS7366RDevice* dev;
        public ushort wMdr = 0;
        
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxSpiPort.Text.Length == 0)
            {
                MessageBox.Show("Please select a SPI port");
                // Setting None overrides the OK button's DialogResult, so the dialog stays open
                // for correction.
                DialogResult = DialogResult.None;
            }
            else if (comboBoxCsOutput.Text.Length == 0)
            {
                MessageBox.Show("Please select a GPO pin for CS");
                DialogResult = DialogResult.None;
            }
            else
            {
                // Cleared first so settings from an earlier OK press do not linger. Example: X4
                // (0x03), Modulo-n (0x0C) and Flag on CY (0x8000) give 0x800F.
                wMdr = 0;

                // MDR0
                if (!radioButtonCntModeNonQaud.Checked)
                {
                    if (radioButtonCntModeX1.Checked)
                        wMdr |= LS7366R_MDR0_COUNT_MODE_X1;
                    else if (radioButtonCntModeX2.Checked)
                        wMdr |= LS7366R_MDR0_COUNT_MODE_X2;
                    else if (radioButtonCntModeX4.Checked)
                        wMdr |= LS7366R_MDR0_COUNT_MODE_X4;
                }

                if (!radioButtonFreeModeFreeRunning.Checked)
                {
                    if (radioButtonFreeModeSingleCycle.Checked)
                        wMdr |= LS7366R_MDR0_SINGLE_CYCLE;
                    else if (radioButtonFreeModeRangeLimit.Checked)
                        wMdr |= LS7366R_MDR0_RANGE_LIMIT;
                    else if (radioButtonFreeModeModuloN.Checked)
                        wMdr |= LS7366R_MDR0_MODULO_N;
                }

                if (!radioButtonIdxModeDisableIndex.Checked)
                {
                    if (radioButtonIdxModeLoadCntr.Checked)
                        wMdr |= LS7366R_MDR0_LOAD_CNTR;
                    else if (radioButtonIdxModeResetCntr.Checked)
                        wMdr |= LS7366R_MDR0_RESET_CNTR;
                    else if (radioButtonIdxModeLoadOTR.Checked)
                        wMdr |= LS7366R_MDR0_LOAD_OTR;
                }

                if (!radioButtonAsynchIndex.Checked && radioButtonSynchIndex.Checked)
                {
                    wMdr |= LS7366R_MDR0_INDEX_SYNC;
                }

                if (!radioButtonClkDiv1.Checked && radioButtonClkDiv2.Checked)
                {
                    wMdr |= LS7366R_MDR0_CLOCK_DIV_2;
                }

                // The MDR1 flag bits sit in bits 12..15, above the MDR0 byte, so both registers
                // share one word.
                if (checkBoxFlagIdx.Checked ) wMdr |= LS7366R_MDR1_FLAG_IDX;
                if (checkBoxFlagCmp.Checked ) wMdr |= LS7366R_MDR1_FLAG_CMP;
                if (checkBoxFlagBw.Checked ) wMdr |= LS7366R_MDR1_FLAG_BW;
                if (checkBoxFlagCY.Checked ) wMdr |= LS7366R_MDR1_FLAG_CY;

                if(dev != null)
                    dev->wMdr = wMdr;
            }
        }
    }
}
