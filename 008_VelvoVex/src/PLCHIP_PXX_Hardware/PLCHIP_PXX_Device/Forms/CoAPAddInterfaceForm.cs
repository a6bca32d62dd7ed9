/*
 * Dialog for choosing a network interface, either to add one or to edit one already configured.
 * With no device passed in, Load offers Ethernet and Cellular only when the configuration has each
 * selected and the interfaces collection does not already hold it. With a device, it shows that
 * device locked and copies its stored settings into the fields. Picking an entry looks the device
 * up by name in the configuration, and OK closes only once a device is set, leaving the caller to
 * read plchipDevice.
 */
using System;
using System.Windows.Forms;

using Telvotec.EZLadder;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal partial class CoAPAddInterfaceForm : Form
    {
        /// <summary>
        /// Null until an interface is chosen or passed in; the caller reads it after the dialog
        /// returns OK.
        /// </summary>
        internal PlchipDevice plchipDevice;
        protected DeviceSetting deviceSetting;
        protected _PlchipConfig plchipConfig;
        /// <summary>
        /// Names already present here are left out of the add list, so the same interface is not
        /// offered twice.
        /// </summary>
        protected PlchipDevices interfaces;

        public CoAPAddInterfaceForm()
        {
            InitializeComponent();
        }
        internal CoAPAddInterfaceForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, PlchipDevices interfaces)
        {
            this.plchipConfig = plchipConfig;
            this.plchipDevice = plchipDevice;
            this.deviceSetting = deviceSetting;
            this.interfaces = interfaces;

            InitializeComponent();
        }

        private void CoAPAddInterfaceForm_Load(object sender, EventArgs e)
        {
            string strVal;
            // A null device means add mode; if neither interface qualifies the list stays empty,
            // and OK then refuses to close.
            if (this.plchipDevice == null)
            {
                if (this.plchipConfig.IsDeviceSelected("Ethernet"))
                {
                    if (!interfaces.ContainsKey("Ethernet"))
                    {
                        this.comboBoxInterface.Items.Add("Ethernet");
                    }
                }

                if (this.plchipConfig.IsDeviceSelected("Cellular"))
                {
                    if (!interfaces.ContainsKey("Cellular"))
                    {
                        this.comboBoxInterface.Items.Add("Cellular");
                    }
                }
            }
            else
            {
                this.comboBoxInterface.Items.Add(this.plchipDevice.Name);
                this.comboBoxInterface.Text = this.plchipDevice.Name;
                // Locked so an edit cannot switch away from the device whose settings are being
                // shown.
                this.comboBoxInterface.Enabled = false;
                bool isSet;
                if (this.groupBoxUartProperties.Visible)
                {
                    if (Device.GetSetting(
                        this.deviceSetting,
                        this.plchipDevice,
                        "SlaveID",
                        out strVal))
                    {
                        this.textBoxSlaveId.Text = strVal;
                    }
                    if (Device.GetSetting(
                        this.deviceSetting,
                        this.plchipDevice,
                        "RTU",
                        out strVal))
                    {
                        // Only a parsable value changes the mode: "False" checks ASCII and clears
                        // RTU, while an unparsable value leaves both buttons as designed.
                        if (Boolean.TryParse(strVal, out isSet))
                        {
                            this.radioButtonRTU.Checked = isSet;
                            this.radioButtonASCII.Checked = !isSet;
                        }
                    }
                    if (Device.GetSetting(
                        this.deviceSetting,
                        this.plchipDevice,
                        "PktTxDelay",
                        out strVal))
                    {
                        this.textBoxPktTxDelay.Text = strVal;
                    }
                }
                else if (this.groupBoxEthernetProperties.Visible)
                {
                    if (Device.GetSetting(
                        this.deviceSetting,
                        this.plchipDevice,
                        "NumTcpSockets",
                        out strVal))
                    {
                        this.textBoxNumTcpSockets.Text = strVal;
                    }
                }
            }
        }

        private void comboBoxInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The name is looked up directly in selectedPlchipDevices, replacing any device given
            // to the constructor.
            if (this.comboBoxInterface.Text.Length > 0)
            {
                this.plchipDevice = this.plchipConfig.selectedPlchipDevices[this.comboBoxInterface.Text];
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A null device means no interface was chosen; the dialog stays open.
            if (this.plchipDevice == null)
            {
                DialogResult = DialogResult.None;
                MessageBox.Show("ERROR Invalid Device");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
