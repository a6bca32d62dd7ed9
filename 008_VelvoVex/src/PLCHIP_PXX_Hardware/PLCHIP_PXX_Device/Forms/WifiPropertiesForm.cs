/*
 * Edits a WiFi device: whether it is enabled, which SPI port it uses, and which GPIO pins act as
 * its chip select and interrupt lines. The argument constructor fills each pin list from unused
 * GPIO pins plus any pin already stored, fills the port list from selected SPI devices, and locks
 * everything when changes are not allowed. On OK the choices are validated and written into
 * deviceSetting under WifiChipSelectPin, WifiINTPin and Interfaces. They are also mirrored in the
 * configuration by adding or removing selected devices and in-use ports. OK reads plchipConfig, so
 * the dialog needs the argument constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class WifiPropertiesForm : Form
    {
        protected PlchipDevice plchipDevice;
        protected DeviceSetting deviceSetting;
        protected _PlchipConfig plchipConfig;
        /// <summary>
        /// Passed along when the WiFi device itself is added to or removed from the configuration's
        /// selected devices.
        /// </summary>
        protected TargetFunctionInfo targetFunctionInfo;
        internal WifiPropertiesForm()
        {
            InitializeComponent();
        }

        internal WifiPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, TargetFunctionInfo targetFunctionInfo, bool allowChange)
        {
            this.plchipConfig = plchipConfig;
            this.plchipDevice = plchipDevice;
            this.deviceSetting = deviceSetting;
            this.targetFunctionInfo = targetFunctionInfo;
            Target targetDevice = targetFunctionInfo.BaseTarget;

            InitializeComponent();

            // Fills the port list from selected SPI devices; the stored port, if any, is appended
            // and selected further down.
            this.plchipConfig.GetSelectedDevices(this.comboBoxInterface, "SPI", false);
            if (this.plchipConfig.IsDeviceSelected("WiFi"))
            {
                this.checkBoxWifiEnabled.Checked = true;
                this.groupBoxWifiSettings.Enabled = true;
            }

            string gpioPin = null;
            if (this.deviceSetting.ContainsKey("WifiChipSelectPin"))
            {
                gpioPin = this.deviceSetting["WifiChipSelectPin"] as string;
            }
            // The stored pin is passed in and added if the unused list lacks it, so the pin the
            // device already holds stays selectable; with no stored pin the selection is left
            // blank.
            this.plchipConfig.GetUnusedGpioPins(this.comboBoxCSPin, gpioPin);
            if (gpioPin != null)
            {
                if (!(this.comboBoxCSPin.Items.Contains(gpioPin)))
                {
                    this.comboBoxCSPin.Items.Add(gpioPin);
                }
            }
            this.comboBoxCSPin.Text = gpioPin;

            gpioPin = null;
            if (this.deviceSetting.ContainsKey("WifiINTPin"))
            {
                gpioPin = this.deviceSetting["WifiINTPin"] as string;
            }
            this.plchipConfig.GetUnusedGpioPins(this.comboBoxINTPin, gpioPin);
            if (gpioPin != null)
            {
                if (!(this.comboBoxINTPin.Items.Contains(gpioPin)))
                {
                    this.comboBoxINTPin.Items.Add(gpioPin);
                }
            }
            this.comboBoxINTPin.Text = gpioPin;

            if (this.deviceSetting != null)
            {
                if (this.deviceSetting.ContainsKey("Interfaces"))
                {
                    this.comboBoxInterface.Items.Add(this.deviceSetting["Interfaces"]);
                    this.comboBoxInterface.Text = this.deviceSetting["Interfaces"];
                }
            }

            // The title shows the device name; for example, a device named WiFi gives "WiFi
            // Properties".
            this.Text = this.plchipDevice.Name + " Properties";
            // Runs last so it overrides the enabling done when WiFi is already selected.
            if (!allowChange)
            {
                this.checkBoxWifiEnabled.Enabled = false;
                this.groupBoxWifiSettings.Enabled = false;
            }
        }

        #region Event Handlers

        /// <summary>
        /// The dialog closes with OK only when every check passes; a failed check keeps it open.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The WiFi selection is synced before any check, so it has already changed even when a
            // check below keeps the dialog open.
            if (!this.plchipConfig.IsDeviceSelected("WiFi") && checkBoxWifiEnabled.Checked)
            {
                this.plchipConfig.AddSelectedDevice(this.targetFunctionInfo, "WiFi", enumVariableTypes.Default);
            }
            else if (this.plchipConfig.IsDeviceSelected("WiFi") && !checkBoxWifiEnabled.Checked)
            {
                this.plchipConfig.RemoveSelectedDevice(this.targetFunctionInfo, "WiFi");
            }

            if (this.checkBoxWifiEnabled.Checked)
            {
                // Enabled reads false while the group box is disabled, so when changes are not
                // allowed the pin checks are skipped.
                if (this.comboBoxCSPin.Enabled)
                {
                    if (this.comboBoxCSPin.Text.Length == 0)
                    {
                        MessageBox.Show("Please set Chip Select GPIO Pin.");
                        DialogResult = DialogResult.None;
                        return;
                    }
                }

                if (this.comboBoxINTPin.Enabled)
                {
                    if (this.comboBoxINTPin.Text.Length == 0)
                    {
                        MessageBox.Show("Please set INT GPIO Pin.");
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
                if (string.IsNullOrEmpty(this.comboBoxInterface.Text))
                {
                    DialogResult = DialogResult.None;
                    MessageBox.Show("Please select an SPI Port");
                    return;
                }

                // A changed pin releases the previously stored one first; for example, moving from
                // pin A to pin B removes A and then adds B, while an unchanged pin is just added
                // again.
                if (this.deviceSetting.ContainsKey("WifiChipSelectPin"))
                {
                    if (this.deviceSetting["WifiChipSelectPin"] != this.comboBoxCSPin.Text)
                    {
                        this.plchipConfig.RemoveSelectedDevice(null, this.deviceSetting["WifiChipSelectPin"]);
                    }
                }

                this.deviceSetting["WifiChipSelectPin"] = this.comboBoxCSPin.Text;
                this.plchipConfig.AddSelectedDevice(
                    this.deviceSetting["WifiChipSelectPin"],
                    enumVariableTypes.Input,
                    false);

                if (this.deviceSetting.ContainsKey("WifiINTPin"))
                {
                    if (this.deviceSetting["WifiINTPin"] != this.comboBoxINTPin.Text)
                    {
                        this.plchipConfig.RemoveSelectedDevice(null, this.deviceSetting["WifiINTPin"]);
                    }
                }

                this.deviceSetting["WifiINTPin"] = this.comboBoxINTPin.Text;
                this.plchipConfig.AddSelectedDevice(
                    this.deviceSetting["WifiINTPin"],
                    enumVariableTypes.Input,
                    false);

                // Only a changed port touches inUseDevices: the old port name is removed when
                // present, and the device named by the new choice is added.
                if (this.deviceSetting["Interfaces"] != this.comboBoxInterface.Text)
                {
                    if (this.deviceSetting["Interfaces"] != null)
                    {
                        this.plchipConfig.inUseDevices.Remove(this.deviceSetting["Interfaces"]);
                    }
                    this.plchipConfig.inUseDevices.Add(this.plchipConfig.selectedPlchipDevices[this.comboBoxInterface.Text]);
                    this.deviceSetting["Interfaces"] = this.comboBoxInterface.Text;
                }
            }
            else
            {
                // Disabling WiFi releases both pins and the port and deletes their keys, so the
                // next opening starts with empty choices.
                if (deviceSetting.ContainsKey("WifiChipSelectPin"))
                {
                    this.plchipConfig.RemoveSelectedDevice(null, deviceSetting["WifiChipSelectPin"]);
                    this.deviceSetting.Remove("WifiChipSelectPin");
                }

                if (deviceSetting.ContainsKey("WifiINTPin"))
                {
                    this.plchipConfig.RemoveSelectedDevice(null, deviceSetting["WifiINTPin"]);
                    this.deviceSetting.Remove("WifiINTPin");
                }

                if (deviceSetting.ContainsKey("Interfaces"))
                {
                    this.plchipConfig.inUseDevices.Remove(this.deviceSetting["Interfaces"]);
                    this.deviceSetting.Remove("Interfaces");
                }
            }
            // Reached only after all checks pass or when WiFi is disabled; setting OK closes the
            // modal dialog, since the OK button has no DialogResult of its own.
            DialogResult = DialogResult.OK;
        }

        #endregion

        /// <summary>
        /// Ties the group's availability to the checkbox, so the pins and port can be edited only
        /// while WiFi is ticked.
        /// </summary>
        private void checkBoxWifiEnabled_CheckedChanged(object sender, EventArgs e)
        {
            this.groupBoxWifiSettings.Enabled = this.checkBoxWifiEnabled.Checked;
        }
    }
}
