using System;
using System.Drawing;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Base dialog of a device on an SPI port: picks the port and the chip-select output. Settings
    /// of one chip are kept under the prefix "&lt;spi&gt;_&lt;cs&gt;_", e.g. "1_5_" for SPI1 and GPIO5.
    /// Plainest working form; the derived dialogs add their own fields and store them in OnOkClicked.
    /// </summary>
    internal class SPIDevicePropertiesForm : Form
    {
        protected TargetFunctionInfo targetFunctionInfo;
        protected _PlchipConfig plchipConfig;
        protected DeviceSetting deviceSetting;
        protected PlchipDevice plchipDevice;
        protected string spi;
        protected string cs;
        /// <summary>Prefix of the chip being edited, null for a new one.</summary>
        protected string propPrefix;

        protected GroupBox groupBox1;
        protected ComboBox comboBoxSpiPort;
        protected ComboBox comboBoxCsOutput;
        protected Button buttonOK;
        protected Button buttonCancel;

        internal SPIDevicePropertiesForm()
        {
            InitializeComponent();
        }

        internal SPIDevicePropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, string spi, string cs)
            : this()
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
            this.deviceSetting = deviceSetting;
            this.plchipDevice = plchipDevice;
            this.spi = spi;
            this.cs = cs;
            if (spi != null && cs != null)
                propPrefix = spi.Substring(3) + "_" + cs.Substring(4) + "_";
            plchipConfig.GetSelectedBus("SPI", comboBoxSpiPort);
            plchipConfig.GetUnusedGpioPins(comboBoxCsOutput, cs);
            comboBoxSpiPort.Text = spi;
            comboBoxCsOutput.Text = cs;
        }

        /// <summary>
        /// Stores the derived dialog's values; false keeps the dialog open.
        /// </summary>
        protected virtual bool OnOkClicked(int spi, int cs, string prefix)
        {
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (comboBoxSpiPort.SelectedIndex < 0 || comboBoxCsOutput.SelectedIndex < 0)
            {
                MessageBox.Show("Please select the SPI port and the chip select output");
                return;
            }
            int spiNum = int.Parse(comboBoxSpiPort.Text.Substring(3));
            int csNum = int.Parse(comboBoxCsOutput.Text.Substring(4));
            // OK closes the dialog only here (under Mono a form whose button set DialogResult.OK
            // closes even if the handler resets it after a message box).
            if (OnOkClicked(spiNum, csNum, string.Format("{0}_{1}_", spiNum, csNum)))
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Removes one chip: its settings under the prefix and its chip-select output. With
        /// checkOkDeleteOnly true nothing changes.
        /// </summary>
        internal static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, DeviceSetting deviceSetting, _PlchipConfig plchipConfig, string spi, string cs, bool checkOkDeleteOnly)
        {
            if (!checkOkDeleteOnly)
            {
                Device.DeleteSettings(deviceSetting, plchipDevice, spi.Substring(3) + "_" + cs.Substring(4) + "_");
                plchipConfig.RemoveSelectedDevice(null, cs);
            }
            return true;
        }

        private void InitializeComponent()
        {
            groupBox1 = new GroupBox();
            comboBoxSpiPort = new ComboBox();
            comboBoxCsOutput = new ComboBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            Label labelSpi = new Label { Text = "SPI Port:", Location = new Point(10, 22), AutoSize = true };
            Label labelCs = new Label { Text = "Chip Select:", Location = new Point(10, 50), AutoSize = true };
            groupBox1.SuspendLayout();
            SuspendLayout();
            comboBoxSpiPort.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSpiPort.Location = new Point(90, 19);
            comboBoxSpiPort.Name = "comboBoxSpiPort";
            comboBoxCsOutput.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCsOutput.Location = new Point(90, 47);
            comboBoxCsOutput.Name = "comboBoxCsOutput";
            groupBox1.Controls.Add(labelSpi);
            groupBox1.Controls.Add(comboBoxSpiPort);
            groupBox1.Controls.Add(labelCs);
            groupBox1.Controls.Add(comboBoxCsOutput);
            groupBox1.Location = new Point(12, 12);
            groupBox1.Size = new Size(230, 80);
            groupBox1.Name = "groupBox1";
            groupBox1.Text = "SPI";
            buttonOK.Location = new Point(40, 100);
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "OK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(140, 100);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "Cancel";
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(260, 135);
            Controls.Add(groupBox1);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
