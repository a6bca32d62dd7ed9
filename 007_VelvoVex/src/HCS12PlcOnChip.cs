/*
 * Defines a Windows Forms dialog that configures a four-channel device by SPI port and chip-select
 * output, plus static helpers that forward device-listing calls to HCS12Devices. The Channels
 * group stays disabled until both combo boxes show text. Checking a channel enables its name box
 * and, if that box is empty, fills it with a default name built from the two combo texts. The
 * helpers pass on the chip's m_This32MappedDevicePages pointer.
 */
using System;
using System.Windows.Forms;

namespace VelvoVex
{
    public partial class ADS7841DevicePropertiesForm : Form
    {
        public CheckBox[] chEnabled;
        public TextBox[] chVarName;
        public unsafe stAds7841Device* dev;
        public CheckBox checkBoxCH0Enabled;
        public CheckBox checkBoxCH1Enabled;
        public CheckBox checkBoxCH2Enabled;
        public CheckBox checkBoxCH3Enabled;
        public TextBox textBoxCH0VarName;
        public TextBox textBoxCH1VarName;
        public TextBox textBoxCH3VarName;
        public TextBox textBoxCH2VarName;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private GroupBox groupBoxChannels;
        protected unsafe CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Label label1;
        public ComboBox comboBoxSpiPort;
        public ComboBox comboBoxCsOutput;
        private Label label2;
        private Button buttonOK;
        private Button buttonCancel;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Releases the designer container only if one was created; called from Dispose.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxSpiPort = new System.Windows.Forms.ComboBox();
            this.comboBoxCsOutput = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxCH0Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCH1Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCH2Enabled = new System.Windows.Forms.CheckBox();
            this.checkBoxCH3Enabled = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxCH0VarName = new System.Windows.Forms.TextBox();
            this.textBoxCH1VarName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxCH2VarName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxCH3VarName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBoxChannels = new System.Windows.Forms.GroupBox();
            this.groupBoxChannels.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(98, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "SPI Port:";
            // 
            // comboBoxSpiPort
            // 
            this.comboBoxSpiPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpiPort.FormattingEnabled = true;
            this.comboBoxSpiPort.Location = new System.Drawing.Point(153, 12);
            this.comboBoxSpiPort.Name = "comboBoxSpiPort";
            this.comboBoxSpiPort.Size = new System.Drawing.Size(121, 21);
            this.comboBoxSpiPort.TabIndex = 0;
            this.comboBoxSpiPort.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpi_SelectedIndexChanged);
            // 
            // comboBoxCsOutput
            // 
            this.comboBoxCsOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCsOutput.FormattingEnabled = true;
            this.comboBoxCsOutput.Location = new System.Drawing.Point(153, 39);
            this.comboBoxCsOutput.Name = "comboBoxCsOutput";
            this.comboBoxCsOutput.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCsOutput.TabIndex = 1;
            this.comboBoxCsOutput.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpi_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(88, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "CS Output:";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(53, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxCH0Enabled
            // 
            this.checkBoxCH0Enabled.AutoSize = true;
            this.checkBoxCH0Enabled.Location = new System.Drawing.Point(25, 26);
            this.checkBoxCH0Enabled.Name = "checkBoxCH0Enabled";
            this.checkBoxCH0Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH0Enabled.TabIndex = 2;
            this.checkBoxCH0Enabled.Text = "CH0 Enabled";
            this.checkBoxCH0Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH0Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH0Enabled_CheckedChanged);
            // 
            // checkBoxCH1Enabled
            // 
            this.checkBoxCH1Enabled.AutoSize = true;
            this.checkBoxCH1Enabled.Location = new System.Drawing.Point(25, 52);
            this.checkBoxCH1Enabled.Name = "checkBoxCH1Enabled";
            this.checkBoxCH1Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH1Enabled.TabIndex = 4;
            this.checkBoxCH1Enabled.Text = "CH1 Enabled";
            this.checkBoxCH1Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH1Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH1Enabled_CheckedChanged);
            // 
            // checkBoxCH2Enabled
            // 
            this.checkBoxCH2Enabled.AutoSize = true;
            this.checkBoxCH2Enabled.Location = new System.Drawing.Point(25, 78);
            this.checkBoxCH2Enabled.Name = "checkBoxCH2Enabled";
            this.checkBoxCH2Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH2Enabled.TabIndex = 6;
            this.checkBoxCH2Enabled.Text = "CH2 Enabled";
            this.checkBoxCH2Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH2Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH2Enabled_CheckedChanged);
            // 
            // checkBoxCH3Enabled
            // 
            this.checkBoxCH3Enabled.AutoSize = true;
            this.checkBoxCH3Enabled.Location = new System.Drawing.Point(25, 105);
            this.checkBoxCH3Enabled.Name = "checkBoxCH3Enabled";
            this.checkBoxCH3Enabled.Size = new System.Drawing.Size(89, 17);
            this.checkBoxCH3Enabled.TabIndex = 8;
            this.checkBoxCH3Enabled.Text = "CH3 Enabled";
            this.checkBoxCH3Enabled.UseVisualStyleBackColor = true;
            this.checkBoxCH3Enabled.CheckedChanged += new System.EventHandler(this.checkBoxCH3Enabled_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(138, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Variable Name:";
            // 
            // textBoxCH0VarName
            // 
            this.textBoxCH0VarName.Enabled = false;
            this.textBoxCH0VarName.Location = new System.Drawing.Point(223, 24);
            this.textBoxCH0VarName.Name = "textBoxCH0VarName";
            this.textBoxCH0VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH0VarName.TabIndex = 3;
            // 
            // textBoxCH1VarName
            // 
            this.textBoxCH1VarName.Enabled = false;
            this.textBoxCH1VarName.Location = new System.Drawing.Point(223, 50);
            this.textBoxCH1VarName.Name = "textBoxCH1VarName";
            this.textBoxCH1VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH1VarName.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(138, 54);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Variable Name:";
            // 
            // textBoxCH2VarName
            // 
            this.textBoxCH2VarName.Enabled = false;
            this.textBoxCH2VarName.Location = new System.Drawing.Point(223, 76);
            this.textBoxCH2VarName.Name = "textBoxCH2VarName";
            this.textBoxCH2VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH2VarName.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(138, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Variable Name:";
            // 
            // textBoxCH3VarName
            // 
            this.textBoxCH3VarName.Enabled = false;
            this.textBoxCH3VarName.Location = new System.Drawing.Point(223, 102);
            this.textBoxCH3VarName.Name = "textBoxCH3VarName";
            this.textBoxCH3VarName.Size = new System.Drawing.Size(100, 20);
            this.textBoxCH3VarName.TabIndex = 9;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(138, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Variable Name:";
            // 
            // groupBoxChannels
            // 
            this.groupBoxChannels.Controls.Add(this.label4);
            this.groupBoxChannels.Controls.Add(this.textBoxCH3VarName);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH0Enabled);
            this.groupBoxChannels.Controls.Add(this.label6);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH1Enabled);
            this.groupBoxChannels.Controls.Add(this.textBoxCH2VarName);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH2Enabled);
            this.groupBoxChannels.Controls.Add(this.label5);
            this.groupBoxChannels.Controls.Add(this.checkBoxCH3Enabled);
            this.groupBoxChannels.Controls.Add(this.textBoxCH1VarName);
            this.groupBoxChannels.Controls.Add(this.label3);
            this.groupBoxChannels.Controls.Add(this.textBoxCH0VarName);
            this.groupBoxChannels.Enabled = false;
            this.groupBoxChannels.Location = new System.Drawing.Point(12, 66);
            this.groupBoxChannels.Name = "groupBoxChannels";
            this.groupBoxChannels.Size = new System.Drawing.Size(344, 132);
            this.groupBoxChannels.TabIndex = 17;
            this.groupBoxChannels.TabStop = false;
            this.groupBoxChannels.Text = "Channels";
            // 
            // ADS7841DevicePropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(368, 243);
            this.Controls.Add(this.groupBoxChannels);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxCsOutput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxSpiPort);
            this.Controls.Add(this.label1);
            this.Name = "ADS7841DevicePropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ADS7841 Device Properties";
            this.groupBoxChannels.ResumeLayout(false);
            this.groupBoxChannels.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The name box is enabled or disabled with the checkbox. A default name is written only
        /// into an empty box, so a name the user typed survives unchecking and rechecking.
        /// Substring(3) drops the first three characters of each combo text: port "ABC1" and output
        /// "DEF2" give "AD_SPI_1_2_0". Each text must be at least three characters long, or
        /// Substring throws.
        /// </summary>
        private void checkBoxCH0Enabled_CheckedChanged(object sender, EventArgs e)
        {
            textBoxCH0VarName.Enabled = checkBoxCH0Enabled.Checked;
            if (checkBoxCH0Enabled.Checked && textBoxCH0VarName.Text.Length == 0)
            {
                textBoxCH0VarName.Text = string.Format("AD_SPI_{0}_{1}_0",
                    comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }
        /// <summary>
        /// Same as channel 0, with the name ending in "_1".
        /// </summary>
        private void checkBoxCH1Enabled_CheckedChanged(object sender, EventArgs e)
        {
            textBoxCH1VarName.Enabled = checkBoxCH1Enabled.Checked;
            if (checkBoxCH1Enabled.Checked && textBoxCH1VarName.Text.Length == 0)
            {
                textBoxCH1VarName.Text = string.Format("AD_SPI_{0}_{1}_1",
                    comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }
        /// <summary>
        /// Same as channel 0, with the name ending in "_2".
        /// </summary>
        private void checkBoxCH2Enabled_CheckedChanged(object sender, EventArgs e)
        {
            textBoxCH2VarName.Enabled = checkBoxCH2Enabled.Checked;
            if (checkBoxCH2Enabled.Checked && textBoxCH2VarName.Text.Length == 0)
            {
                textBoxCH2VarName.Text = string.Format("AD_SPI_{0}_{1}_2",
                    comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }
        /// <summary>
        /// Same as channel 0, with the name ending in "_3".
        /// </summary>
        private void checkBoxCH3Enabled_CheckedChanged(object sender, EventArgs e)
        {
            textBoxCH3VarName.Enabled = checkBoxCH3Enabled.Checked;
            if (checkBoxCH3Enabled.Checked && textBoxCH3VarName.Text.Length == 0)
            {
                textBoxCH3VarName.Text = string.Format("AD_SPI_{0}_{1}_3",
                    comboBoxSpiPort.Text.Substring(3), comboBoxCsOutput.Text.Substring(3));
            }
        }
        /// <summary>
        /// Both combo boxes share this handler. The group is enabled only when both have non-empty
        /// text, so the channel handlers always have text to build names from. Disabling the group
        /// leaves the checkbox states and typed names as they are.
        /// </summary>
        private void comboBoxSpi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSpiPort.Text.Length > 0 && comboBoxCsOutput.Text.Length > 0)
            {
                groupBoxChannels.Enabled = true;
            }
            else
            {
                groupBoxChannels.Enabled = false;
            }
        }
        /// <summary>
        /// When disposing is true, the return inside try skips the base.Dispose(false) call, and
        /// the finally block still runs base.Dispose(true) even if DisposeComponents throws.
        /// </summary>
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }

    public partial class HCS12Devices
    {

    }

    /// <summary>
    /// Static adapters that take the chip struct, read its mapped device pages and forward the call
    /// to HCS12Devices.
    /// </summary>
    public class HCS12PlcOnChip
    {
        public static unsafe void GetDevices_StartsWith(CHCS12PlcOnChip* pChip, ComboBox pComboBox, sbyte* pStartsWith, int fMatchExact, int length)
        {
            HCS12Devices.GetDevices_StartsWith(pChip->m_This32MappedDevicePages, pComboBox, pStartsWith, fMatchExact, length);
        }

        /// <summary>
        /// Same as the overload above, but passes -1 as the length.
        /// </summary>
        public static unsafe void GetDevices_StartsWith(CHCS12PlcOnChip* pChip, ComboBox pComboBox, sbyte* pStartsWith, int fMatchExact)
        {
            HCS12Devices.GetDevices_StartsWith(pChip->m_This32MappedDevicePages, pComboBox, pStartsWith, fMatchExact, -1);
        }

        public static unsafe void GetDevices_StartsWith(CHCS12PlcOnChip* pChip, ListView pListView, sbyte* pStartsWith, int fMatchExact)
        {
            HCS12Devices.GetDevices_StartsWith(pChip->m_This32MappedDevicePages, pListView, pStartsWith, fMatchExact);
        }

        /// <summary>
        /// Goes one level deeper and passes the pages' m_32DevicesMap instead of the pages pointer.
        /// </summary>
        public static unsafe void GetSelectedDevices(CHCS12PlcOnChip* pChip, ComboBox pComboBox, sbyte* pStartsWith, int fMatchExact, int length)
        {
            HCS12Devices.GetSelectedDevices(pChip->m_This32MappedDevicePages->m_32DevicesMap, pComboBox, pStartsWith, fMatchExact, length);
        }

        public static unsafe void GetSelectedDevices(CHCS12PlcOnChip* pChip, ListView listView)
        {
            HCS12Devices.GetSelectedDevices(pChip->m_This32MappedDevicePages->m_32DevicesMap, listView);
        }

        /// <summary>
        /// When the pages pointer is null, nothing happens and the list view is left unchanged.
        /// </summary>
        public static unsafe void GetDevices(CHCS12PlcOnChip* pChip, ListView listView, string pName)
        {
            CHCS12_Devices* ptr = pChip->m_This32MappedDevicePages;
            if (ptr != (CHCS12_Devices*)IntPtr.Zero)
            {
                HCS12Devices.GetDevices(ptr, listView, pName);
            }
        }

        /// <summary>
        /// Uses the same null guard as GetDevices and forwards to the property lookup.
        /// </summary>
        public static unsafe void GetDeviceProperties(CHCS12PlcOnChip* pChip, ListView listView, string pName)
        {
            CHCS12_Devices* ptr = pChip->m_This32MappedDevicePages;
            if (ptr != (CHCS12_Devices*)IntPtr.Zero)
            {
                HCS12Devices.GetDeviceProperties(ptr, listView, pName);
            }
        }
    }
}
