/*
 * Edits an SPI analog device with two to four channels, each with an enable box and a variable
 * name, and keeps them in deviceSetting under propPrefix as CH{n}En and CH{n}Var entries. The
 * constructor picks which channel rows are used and loads saved settings; OnOkClicked first checks
 * every channel, then writes the settings and queues variable add, rename and remove entries on
 * plchipConfig. The static RemoveDevice and RemoveAllDevices refuse to delete while a channel
 * variable is still in use, and WriteGlobalVarDefs writes one C config line per device whose
 * settings hold a key ending in CH0En.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class AnalogChannelDevicePropertiesForm : SPIDevicePropertiesForm
    {
        /// <summary>
        /// Parallel arrays indexed by channel number; the constructor sets their length to the
        /// channel count, so every loop over enable covers only visible channels.
        /// </summary>
        private CheckBox[] enable;
        private TextBox[] variables;

        /// <summary>
        /// True gives AD_ names and Analog|Input variables, false gives DA_ names and Analog|Output
        /// variables.
        /// </summary>
        private bool analogInput;


        /// <summary>
        /// Builds only the layout; enable and variables stay null.
        /// </summary>
        internal AnalogChannelDevicePropertiesForm()
        {
            InitializeComponent();
        }

        internal AnalogChannelDevicePropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, string spi, string cs, int numVariables, bool analogInput) : base(targetFunctionInfo, plchipConfig, deviceSetting, plchipDevice, spi, cs)
        {
            this.analogInput = analogInput;

			// Must run before the switch, which reads the controls it creates.
			InitializeComponent();

            // Only 2, 3 or 4 are handled; rows above the count are hidden and left out of the
            // arrays.
            switch (numVariables)
            {
                case 2:
                    enable = new CheckBox[] { checkBoxCh0Enabled, checkBoxCh1Enabled };
                    variables = new TextBox[] { textBoxCH0VarName, textBoxCH1VarName };

                    checkBoxCh2Enabled.Visible = false;
                    textBoxCH2VarName.Visible = false;
                    labelCH2VarName.Visible = false;

                    checkBoxCh3Enabled.Visible = false;
                    textBoxCH3VarName.Visible = false;
                    labelCH3VarName.Visible = false;
                    break;
                case 3:
                    enable = new CheckBox[] { checkBoxCh0Enabled, checkBoxCh1Enabled, checkBoxCh2Enabled };
                    variables = new TextBox[] { textBoxCH0VarName, textBoxCH1VarName, textBoxCH2VarName };

                    checkBoxCh3Enabled.Visible = false;
                    textBoxCH3VarName.Visible = false;
                    labelCH3VarName.Visible = false;
                    break;
                case 4:
                    enable = new CheckBox[] { checkBoxCh0Enabled, checkBoxCh1Enabled, checkBoxCh2Enabled, checkBoxCh3Enabled };
                    variables = new TextBox[] { textBoxCH0VarName, textBoxCH1VarName, textBoxCH2VarName, textBoxCH3VarName };
                    break;
            }

            string setting = null;
            // Saved values are read only for an existing device; otherwise the channel group stays
            // disabled, as the designer sets it, until both combo boxes have a selection.
            if (spi != null && cs != null)
            {
                for (int i = 0; i < enable.Length; i++)
                {
                    if (Device.GetSetting(this.deviceSetting, this.plchipDevice, this.propPrefix, String.Format("CH{0}En", i), out setting))
                    {
                        // Only a case-insensitive "True" checks the box. Checking it raises
                        // CheckedChanged, which enables the text box and may fill in a default
                        // name that the saved name then replaces.
                        enable[i].Checked = setting.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase);
                        if (enable[i].Checked)
                        {
                            if (Device.GetSetting(this.deviceSetting, this.plchipDevice, this.propPrefix, String.Format("CH{0}Var", i), out setting))
                            {
                                variables[i].Text = setting;
                            }
                        }
                    }
                }

                groupBoxChannels.Enabled = true;
            }
        }

        /// <summary>
        /// The first loop only validates, so any false return leaves every setting and queued
        /// variable unchanged.
        /// </summary>
        protected override bool OnOkClicked(int spi, int cs, string prefix)
        {
            string oldVariableName;
            VarDef varDef;
            for (int i = 0; i < enable.Length; i++)
            {
                if(enable[i].Checked && variables[i].Text.Length == 0)
                {
                    MessageBox.Show(String.Format("Please set a variable for Channel {0}", i));
                    return false;
                }

                if(enable[i].Checked)
                {
                    Device.GetSetting(this.deviceSetting, this.plchipDevice, propPrefix, String.Format("CH{0}Var", i), out oldVariableName);
                    // An unchanged name is not looked up again, so a name this channel already
                    // owns passes.
                    if(variables[i].Text != oldVariableName)
                    {
                        varDef = LDData.VarDef_FindName(this.targetFunctionInfo, variables[i].Text);
                        if (varDef != null)
                        {
                            if(this.analogInput)
                            {
                                // An existing variable is accepted only if it is this channel's
                                // own read-only analog input. Substring(3) and Substring(4) strip
                                // the port and CS text down to numbers; for example "SPI1",
                                // "GPIO12" and channel 0 give AD_SPI_1_12_0.
                                if (varDef.VarType != (enumVariableTypes.Analog | enumVariableTypes.Input) || varDef.VarAttrib != enumVariableAttributes.ReadOnly || varDef.sIONum != String.Format("AD_SPI_{0}_{1}_{2}", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(4), i))
                                {
                                    MessageBox.Show(String.Format("Variable name already used: {0}", variables[i].Text));
                                    DialogResult = DialogResult.None;
                                    return false;
                                }
                            }
                            else
                            {
                                if (varDef.VarType != (enumVariableTypes.Analog | enumVariableTypes.Output) || varDef.VarAttrib != enumVariableAttributes.ReadOnly || varDef.sIONum != String.Format("DA_SPI_{0}_{1}_{2}", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(4), i))
                                {
                                    MessageBox.Show(String.Format("Variable name already used: {0}", variables[i].Text));
                                    DialogResult = DialogResult.None;
                                    return false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A channel being turned off keeps its text, so that name is checked for use
                    // before the channel can be dropped.
                    if (variables[i].Text.Length > 0 && LDData.VarDef_IsVarDefUsed(targetFunctionInfo, variables[i].Text))
                    {
                        MessageBox.Show(String.Format("Channel {0} can't be deleted\nVariable name is still used: {1}", i, variables[i].Text));
                        DialogResult = DialogResult.None;
                        return false;
                    }
                }
            }

            // When the device moves to another port or CS, its old selection and settings are
            // removed before new ones are written under the new prefix.
            if (this.propPrefix != null && this.propPrefix != prefix)
            {
                this.plchipConfig.RemoveSelectedDevice(null, this.cs);
                Device.DeleteSettings(deviceSetting, this.plchipDevice, this.propPrefix);
            }

            // Registers the chip-select pin as an output that is in use.
            this.plchipConfig.AddSelectedDevice(this.comboBoxCsOutput.Text, enumVariableTypes.Output, true);
            string ioNum;
            // Here ioNum is built from the spi and cs arguments rather than the combo text, in the
            // same AD_/DA_SPI_port_cs_channel form.
            for (int i = 0; i < enable.Length; i++)
            {
                Device.SetSetting(this.deviceSetting, this.plchipDevice, prefix, String.Format("CH{0}En", i), enable[i].Checked.ToString());
                if(analogInput)
                {
                    ioNum = String.Format("AD_SPI_{0}_{1}_{2}", spi, cs, i);
                }
                else
                {
                    ioNum = String.Format("DA_SPI_{0}_{1}_{2}", spi, cs, i);
                }

                if (enable[i].Checked)
                {
                    Device.SetSetting(this.deviceSetting, this.plchipDevice, prefix, String.Format("CH{0}Var", i), variables[i].Text);

                    // if the variable exists, assume its already set, so we need to make sure it is sent as a hard coded variable
                    // but only if the ioNum is different
                    if ((varDef = LDData.VarDef_FindName(this.targetFunctionInfo, variables[i].Text)) != null)
                    {
                        // The name exists but is bound to another IO number, so it is queued to be
                        // rebound to this channel's ioNum.
                        if(varDef.sIONum != ioNum)
                        {
                            this.plchipConfig.AddPlchipVariableRenameList(null, varDef.sName, ioNum);
                        }
                    }
                    else
                    {
                        // No variable has this name; if one already holds this ioNum, it is queued
                        // for renaming to the entered name.
                        if ((varDef = LDData.VarDef_FindIONum(this.targetFunctionInfo, ioNum)) != null)
                        {
                            // variable is the ioNum, but a variable exists with the same ioNum, rename to use pre-existing variable
                            this.plchipConfig.AddPlchipVariableRenameList(varDef.sName, variables[i].Text, varDef.sIONum);
                        }
                        else
                        {
                            // no variable name exists and the io number is not assigned to a variable, create a new one
                            this.plchipConfig.AddPlchipVariableAddList(new PlchipConfigVariables()
                                {
                                    VariableName = variables[i].Text,
                                    ioNum = ioNum,
                                    VariableAttribute = enumVariableAttributes.ReadOnly,
                                    VariableType = enumVariableTypes.Analog | (analogInput ? enumVariableTypes.Input : enumVariableTypes.Output)
                                });
                        }
                    }
                }
                else
                {
                    // A disabled channel has its Var setting written as null, and any variable
                    // bound to its ioNum is queued for removal.
                    Device.SetSetting(this.deviceSetting, this.plchipDevice, prefix, String.Format("CH{0}Var", i), null);

                    if ((varDef = LDData.VarDef_FindIONum(this.targetFunctionInfo, ioNum)) != null)
                    {
                        this.plchipConfig.AddPlchipVariableRemoveList(varDef.sIONum);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unchecking only disables the text box and keeps its text. Checking with an empty box
        /// fills in the channel's default name, for example port "SPI2", CS "GPIO5", output channel
        /// 3 gives DA_SPI_2_5_3.
        /// </summary>
        private void checkBoxEnabled_CheckChanged(int channel)
        {
            this.variables[channel].Enabled = enable[channel].Checked;
            if(enable[channel].Checked)
            {
                if(variables[channel].Text.Length == 0)
                {
                    if (analogInput)
                    {
                        variables[channel].Text = String.Format("AD_SPI_{0}_{1}_{2}", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(4), channel);
                    }
                    else
                    {
                        variables[channel].Text = String.Format("DA_SPI_{0}_{1}_{2}", comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(4), channel);
                    }
                }
            }
        }

        private void checkBoxCh0Enabled_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxEnabled_CheckChanged(0);
        }

        private void checkBoxCh1Enabled_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxEnabled_CheckChanged(1);
        }

        private void checkBoxCh2Enabled_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxEnabled_CheckChanged(2);
        }

        private void checkBoxCh3Enabled_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxEnabled_CheckChanged(3);
        }


        /// <summary>
        /// The prefix is built the same way, for example "SPI1" and "GPIO12" give "1_12_". All four
        /// channel slots are checked whatever the device's channel count, and one in-use variable
        /// stops the whole call before anything is deleted.
        /// </summary>
        internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, DeviceSetting deviceSetting, _PlchipConfig plchipConfig, string spi, string cs, bool checkOkDeleteOnly)
        {
            string propPrefix = spi.Substring(3) + "_" + cs.Substring(4) + "_";
            string variableName;
            string[] variableNames = new string[4];
            for (int i = 0; i < variableNames.Length; i++)
            {
                if (Device.GetSetting(deviceSetting, plchipDevice, propPrefix, String.Format("CH{0}En", i), out variableName))
                {
                    if (variableName.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if (Device.GetSetting(deviceSetting, plchipDevice, propPrefix, String.Format("CH{0}Var", i), out variableName))
                        {
                            if (LDData.VarDef_IsVarDefUsed(targetFunctionInfo, variableName))
                            {
                                MessageBox.Show(String.Format("Device can't be deleted\nVariable name is still used: {0}", variableName));
                                return false;
                            }

                            variableNames[i] = variableName;
                        }
                    }
                }
            }

            // With checkOkDeleteOnly set, the call only checks usage and returns true without
            // deleting.
            if(!checkOkDeleteOnly)
            {

                for(int i = 0; i < variableNames.Length; i++)
                {
                    if (variableNames[i] != null)
                    {
                        // Only the enabled channels whose variable names were found in the first
                        // loop are deleted.
                        LDData.VarDef_Delete(targetFunctionInfo, variableNames[i]);
                    }
                }
                
                Device.DeleteSettings(deviceSetting, plchipDevice, propPrefix);
                plchipConfig.RemoveSelectedDevice(null, cs);

            }

            return true;
        }

        /// <summary>
        /// Devices are found by their CH0En key, and the second and third '_'-separated fields of
        /// that key are taken as the port and CS numbers. The loop stops at the first device that
        /// can't be removed; devices handled before it have already been removed unless only
        /// checking.
        /// </summary>
        internal static bool RemoveAllDevices(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, DeviceSetting deviceSetting, _PlchipConfig plchipConfig, bool checkOkDeleteOnly)
        {
            List<string> keys = deviceSetting.Keys.Where(d => d.EndsWith("CH0En")).ToList();
            string[] splitKeys;
            foreach(string key in keys)
            {
                splitKeys = key.Split(new char[]{'_'});
                if (!AnalogChannelDevicePropertiesForm.RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, "SPI" + splitKeys[1], "GPIO" + splitKeys[2], checkOkDeleteOnly))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// For each device, the GPIO register address is GpioBase plus GpioSize times the 32-pin
        /// bank, and the pin mask is one bit within that bank. For example GPIO 37 gives GpioBase +
        /// GpioSize and mask 0x20. If the CS field does not parse, gpioIndex is 0.
        /// </summary>
        internal static bool WriteGlobalVarDefs(LDVerify.Compile.GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, DeviceSetting deviceSetting, int index, string classDriver)
        {
            List<string> keys = deviceSetting.Keys.Where(d => d.EndsWith("CH0En")).ToList();
            string[] splitKeys;
            UInt32 uint32Value;
            UInt32 gpioIndex;
            string driverCode;
            foreach (string key in keys)
            {
                splitKeys = key.Split(new char[] { '_' });

                UInt32.TryParse(splitKeys[2], out gpioIndex);
                uint32Value = deviceTypeList.plchipConfig.plchip.GpioBase + (deviceTypeList.plchipConfig.plchip.GpioSize * (gpioIndex / 32));
                gpioIndex = 1U << (int)(gpioIndex % 32);

                driverCode = String.Format("const stSspDeviceConfig sspDevCfg_{4}_{0}_{1} = {{ &FD_SPI{0}, 0x{2:X}, 0x{3:X} }};", splitKeys[1], splitKeys[2], uint32Value, gpioIndex, classDriver);
                generateTargetCode.Write(driverCode);
            }

            return true;
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Channels can be edited only while both a port and a CS output are selected, since
            // default names are built from both combo texts.
            this.groupBoxChannels.Enabled = this.comboBoxSpiPort.SelectedIndex >= 0 && this.comboBoxCsOutput.SelectedIndex >= 0;
        }
    }
}
