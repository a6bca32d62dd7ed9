/*
 * Dialog that edits one timer/counter channel's saved settings: its mode, the timer or capture
 * sub-mode, and the capture pin device it claims. The constructor fills the three mode lists and
 * then restores the saved Mode. Restoring the mode selects an item, which raises
 * comboBoxMode_SelectedIndexChanged; that handler shows the matching group boxes and rebuilds the
 * pin list before the saved Pin is restored. Picking a pin refreshes a pin-number label. On OK,
 * buttonOK_Click validates the choices, writes the sub-mode and pin settings, moves the pin claim
 * in the shared plchipConfig from the old device to the new one, and writes Mode last.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal partial class InternalTimerCounterChannelPropertiesForm : Form
    {
        /// <summary>
        /// Target context passed to the variable and device calls. When present, its BaseTarget can
        /// supply an allowed-pin Options list, and it also hides the pin-number label.
        /// </summary>
        protected Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo;
        /// <summary>
        /// Shared configuration whose device list and pin-usage tracking are queried, and changed
        /// when a pin is claimed or released.
        /// </summary>
        protected _PlchipConfig plchipConfig;
        /// <summary>
        /// Settings store read and written through Device.GetSetting and SetSetting under the keys
        /// Mode, TimerMode, CaptureMode and Pin.
        /// </summary>
        protected Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting;
        /// <summary>
        /// Channel being edited. Its name sets the window title, and the last character of the name
        /// picks the capture pin group.
        /// </summary>
        protected PlchipDevice plchipDevice;

        /// <summary>
        /// Leaves the four fields null, so only the other constructor prepares the data that the
        /// handlers read.
        /// </summary>
        internal InternalTimerCounterChannelPropertiesForm()
        {
            InitializeComponent();
        }

        internal InternalTimerCounterChannelPropertiesForm(Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
            this.deviceSetting = deviceSetting;
            this.plchipDevice = plchipDevice;
            InitializeComponent();

            this.Text = plchipDevice.Name + " Properties";

            // The lists are filled before the saved settings are restored, because assigning Text
            // on a drop-down list only takes effect for a string that matches an item.
            comboBoxMode.Items.AddRange(Telvotec.Util.StringEnum.GetStrings(typeof(TimerCounter.Mode)));
            comboBoxTimerMode.Items.AddRange(Telvotec.Util.StringEnum.GetStrings(typeof(TimerCounter.TimerMode)));
            comboBoxCounterCountMode.Items.AddRange(Telvotec.Util.StringEnum.GetStrings(typeof(TimerCounter.CaptureMode)));

            string strTemp;
            if (Device.GetSetting(deviceSetting, this.plchipDevice, "Mode", out strTemp))
            {
                // Selecting the saved mode raises SelectedIndexChanged, so the group boxes are
                // shown and comboBoxPin is filled before the pin is restored below.
                comboBoxMode.Text = strTemp;
                TimerCounter.Mode Mode = (TimerCounter.Mode)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.Mode), comboBoxMode.Text);
                switch (Mode)
                {
                    case TimerCounter.Mode.Timer:
                        {
                            if (Device.GetSetting(deviceSetting, this.plchipDevice, "TimerMode", out strTemp))
                            {
                                comboBoxTimerMode.Text = strTemp;
                            }
                        }
                        break;
                    case TimerCounter.Mode.Counter:
                        {
                            if (Device.GetSetting(deviceSetting, this.plchipDevice, "CaptureMode", out strTemp))
                            {
                                comboBoxCounterCountMode.Text = strTemp;
                            }
                        }
                        break;
                }
            }
            // Restored after the mode so the pin list already holds its candidates.
            if (Device.GetSetting(deviceSetting, this.plchipDevice, "Pin", out strTemp))
            {
                comboBoxPin.Text = strTemp;
            }

            // The base timer frequency is divided by 1,000,000 for display; for example,
            // 48,000,000 shows as "48 MHz reference clock".
            labelTmrRefClk.Text = string.Format("{0} MHz reference clock", TimerCounter.TmrBaseFreq(plchipConfig)/1000000);
        }

        private void comboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            TimerCounter.Mode thismode = (TimerCounter.Mode)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.Mode), comboBoxMode.Text);

            // The pin list is rebuilt on every mode change, so candidates from the previous mode
            // are dropped.
            comboBoxPin.Items.Clear();
            // Stays null for modes without a capture pin, which skips the whole pin-list step
            // below.
            string tmrCapPinGroupNamePrefix = null;
            switch (thismode)
            {
                // Free-running mode uses no pin, so the pin box is hidden and buttonOK_Click will
                // release any saved pin.
                case TimerCounter.Mode.FreeRunningTimer:
                    {
                        groupBoxFreeRunningTimerMode.Visible = true;
                        groupBoxTimerMode.Visible = false;
                        groupBoxCounterMode.Visible = false;
                        groupBoxPin.Visible = false;
                    }
                    break;
                // Timer and Counter both choose from the same TMR_CAP pin group; only the visible
                // settings box differs.
                case TimerCounter.Mode.Timer:
                    {
                        groupBoxFreeRunningTimerMode.Visible = false;
                        groupBoxTimerMode.Visible = true;
                        groupBoxCounterMode.Visible = false;
                        groupBoxPin.Visible = true;
                        tmrCapPinGroupNamePrefix = "TMR_CAP";
                    }
                    break;
                case TimerCounter.Mode.Counter:
                    {
                        groupBoxFreeRunningTimerMode.Visible = false;
                        groupBoxTimerMode.Visible = false;
                        groupBoxCounterMode.Visible = true;
                        groupBoxPin.Visible = true;
                        tmrCapPinGroupNamePrefix = "TMR_CAP";
                    }
                    break;
            }

            if (tmrCapPinGroupNamePrefix != null)
            {
                string currentCapPin;
                // The saved pin is exempt from the in-use checks below and is re-added at the end,
                // so reopening the dialog keeps the current choice selectable.
                Device.GetSetting(deviceSetting, plchipDevice, "Pin", out currentCapPin);
                var targetInfo = this.targetFunctionInfo.BaseTarget;
                // When the target declares TimerCounter Options, only devices named in that
                // comma-separated list are offered.
                if ((targetInfo != null) && (targetInfo.TargetSupportedDevices != null) && targetInfo.TargetSupportedDevices.ContainsKey("TimerCounter")
                    && targetInfo.TargetSupportedDevices["TimerCounter"].ContainsKey("Options"))
                {
                    //If the targetInfo has a list of allowed options use it instead
                    var plchipDevices = plchipConfig.plchip.SupportedPlchipDevices;
                    // A candidate's name must start with the prefix, the last character of this
                    // channel's name and a dot; a channel named TMR1 matches TMR_CAP1.* devices.
                    var matchingdevices = from devs in plchipDevices
                                          where devs.Value.Name.StartsWith(string.Format("{0}{1}.", tmrCapPinGroupNamePrefix, plchipDevice.Name[plchipDevice.Name.Length - 1]))
                                          select devs.Key;
                    // Entries are compared exactly, so spaces after the commas would stop a match.
                    string[] optionsArray = targetInfo.TargetSupportedDevices["TimerCounter"]["Options"].Split(',');
                    foreach (var devName in matchingdevices)
                    {
                        if (optionsArray.Contains(devName))
                        {
                            if (devName != currentCapPin)
                            {
                                PlchipDevice capDevice = plchipConfig.plchip.SupportedPlchipDevices[devName];
                                // A device whose pins are already used is still offered when its
                                // GPIO has no variable definition or that variable is unused. It
                                // is skipped when the GPIO name cannot be found or its variable is
                                // in use.
                                if (plchipConfig.IsDevicePinsUsed(capDevice))
                                {
                                    string strPinName = plchipConfig.plchip.SupportedPlchipDevices.GetGPIONameFromPin(capDevice.plchipPins.Values.First().Pin1);
                                    if (strPinName == null)
                                    {
                                        continue;
                                    }
                                    var varDef = Telvotec.LDDLL.LDData.VarDef_FindIONum(this.targetFunctionInfo, strPinName);
                                    if ((varDef != null) && Telvotec.LDDLL.LDData.VarDef_IsVarDefUsed(this.targetFunctionInfo, varDef.sName))
                                    {
                                        continue;
                                    }
                                }
                            }
                            // Guards against adding the same name twice.
                            if (!comboBoxPin.Items.Contains(devName))
                            {
                                comboBoxPin.Items.Add(devName);
                            }
                        }
                    }
                }
                else
                {
                    PlchipDevices plchipDevices = plchipConfig.plchip.SupportedPlchipDevices;
                    // Without an options list, every matching device whose pins are free is
                    // offered, with no GPIO-variable exception.
                    var matchingdevices = from devs in plchipDevices
                                          where ((devs.Value.Name.StartsWith(string.Format("{0}{1}.", tmrCapPinGroupNamePrefix, plchipDevice.Name[plchipDevice.Name.Length-1])))
                                          && (!plchipConfig.IsDevicePinsUsed(devs.Value)))
                                          select devs.Key;
                    comboBoxPin.Items.AddRange(matchingdevices.ToArray());
                }
                // Re-adding and selecting the saved pin also raises
                // comboBoxPin_SelectedIndexChanged, which refreshes the pin-number label.
                if (currentCapPin != null)
                {
                    if (!comboBoxPin.Items.Contains(currentCapPin))
                    {
                        comboBoxPin.Items.Add(currentCapPin);
                    }
                    comboBoxPin.Text = currentCapPin;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None keeps the dialog open so the user can correct the
            // choice; each validation failure follows this pattern.
            if (comboBoxMode.Text.Length == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select a mode");
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // The pin box is visible only for modes that need a pin, so its visibility decides
            // whether a pin is required and saved.
            if (groupBoxPin.Visible)
            {
                if (comboBoxPin.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please select a pin");
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    return;
                }
            }
            TimerCounter.Mode Mode = (TimerCounter.Mode)Telvotec.Util.StringEnum.Parse(typeof(TimerCounter.Mode), comboBoxMode.Text);
            switch (Mode)
            {
                case TimerCounter.Mode.Timer:
                    {
                        if (comboBoxTimerMode.Text.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Please select a timer mode");
                            this.DialogResult = System.Windows.Forms.DialogResult.None;
                            return;
                        }
                        // The sub-mode is written before the pin step, so it stays saved even if
                        // claiming the pin fails below.
                        Device.SetSetting(deviceSetting, this.plchipDevice, "TimerMode", comboBoxTimerMode.Text);
                    }
                    break;
                case TimerCounter.Mode.Counter:
                    {
                        if (comboBoxCounterCountMode.Text.Length == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Please select a counter mode");
                            this.DialogResult = System.Windows.Forms.DialogResult.None;
                            return;
                        }
                        Device.SetSetting(deviceSetting, this.plchipDevice, "CaptureMode", comboBoxCounterCountMode.Text);
                    }
                    break;
            }
            //Save pin
            if (groupBoxPin.Visible)
            {
                string strTemp;
                // When a different pin is chosen, the previously saved pin device is released
                // before the new one is claimed.
                if (Device.GetSetting(deviceSetting, this.plchipDevice, "Pin", out strTemp))
                {
                    if ((strTemp.Length > 0) && (strTemp != comboBoxPin.Text))
                    {
                        plchipConfig.RemoveSelectedDevice(this.targetFunctionInfo, strTemp);
                    }
                }
                Device.SetSetting(deviceSetting, this.plchipDevice, "Pin", comboBoxPin.Text);
                // Device claims change only when the pin actually changed; saving the same pin
                // again leaves plchipConfig untouched.
                if (strTemp != comboBoxPin.Text)
                {
                    var newDevice = this.plchipConfig.plchip.SupportedPlchipDevices[comboBoxPin.Text];
                    // If the new device's pins are held by a GPIO device, that GPIO is removed
                    // first. On failure the Pin setting is cleared and the method returns before
                    // Mode is written.
                    if ((this.targetFunctionInfo.BaseTarget != null) && (this.targetFunctionInfo.BaseTarget.TargetSupportedDevices != null) && plchipConfig.IsDevicePinsUsed(newDevice))
                    {
                        if (plchipConfig.RemoveGpioDevice(this.targetFunctionInfo, newDevice.plchipPins.Values.First().Pin1) == false)
                        {
                            Telvotec.Controls.ErrorMessageBox.ShowDialog(string.Format("ERROR Adding device: {0}", newDevice.Name));
                            Device.SetSetting(deviceSetting, this.plchipDevice, "Pin", (string)null);
                            return;
                        }
                    }
                    // If the device cannot be claimed, the Pin setting is cleared and the dialog
                    // stays open.
                    if (plchipConfig.AddSelectedDevice(this.targetFunctionInfo, newDevice, Telvotec.EZLadder.Framework.LDObjs.enumVariableTypes.None) == false)
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("ERROR Selecting {0}", newDevice.Name));
                        Device.SetSetting(deviceSetting, this.plchipDevice, "Pin", (string)null);
                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                        return;
                    }
                }
            }
            else
            {
                string strTemp;
                // For pinless modes, a previously saved pin device is released and the Pin setting
                // is cleared.
                if (Device.GetSetting(deviceSetting, this.plchipDevice, "Pin", out strTemp))
                {
                    if ((strTemp.Length > 0) && (strTemp != comboBoxPin.Text))
                    {
                        plchipConfig.RemoveSelectedDevice(this.targetFunctionInfo, strTemp);
                    }
                    Device.SetSetting(deviceSetting, this.plchipDevice, "Pin", (string)null);
                }
            }
            // Mode is written last, so any early return above leaves the previously saved mode in
            // place.
            Device.SetSetting(deviceSetting, this.plchipDevice, "Mode", comboBoxMode.Text);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void comboBoxPin_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the first pin number of the selected device only when there is no BaseTarget;
            // an empty selection or an unknown name hides the label.
            if (false == string.IsNullOrEmpty(comboBoxPin.Text))
            {
                if (this.plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(comboBoxPin.Text))
                {
                    if (this.targetFunctionInfo.BaseTarget == null)
                    {
                        this.labelPinNumber.Text = string.Format("Pin {0}", this.plchipConfig.plchip.SupportedPlchipDevices[comboBoxPin.Text].plchipPins.Values.First().Pin1);
                        this.labelPinNumber.Visible = true;
                    }
                    else
                    {
                        this.labelPinNumber.Visible = false;
                    }
                }
                else
                {
                    this.labelPinNumber.Visible = false;
                }
            }
            else
            {
                this.labelPinNumber.Visible = false;
            }
        }
    }
}
