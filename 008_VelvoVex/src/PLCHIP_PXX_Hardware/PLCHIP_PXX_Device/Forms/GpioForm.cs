/*
 * Runs a modal dialog that assigns PLCHIP GPIO devices as inputs or outputs. Init must be called
 * before the form is shown: it reads the "GPIO" device setting and parses its "Inputs" and
 * "Outputs" strings into gpioInputs and gpioOutputs. Each add or remove button only stages a
 * change in one of four pending collections and then rebuilds all three lists with
 * PopulateListViews, which merges the saved sets, the pending changes and variable definitions.
 * buttonOK_Click applies the staged removals, then the additions, through plchipConfig and writes
 * both sets back to the setting. When the target has a BaseTarget, the dialog is view-only and
 * labels rows from the base target's GPIO map.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Telvotec.EZLadder;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal partial class GpioForm : Form
    {
        /// <summary>
        /// Supplies the device settings, the optional BaseTarget and the context for variable
        /// lookups; set only by Init.
        /// </summary>
        private TargetFunctionInfo targetFunctionInfo;
        private _PlchipConfig plchipConfig;
        private DeviceSetting deviceSetting;

        /// <summary>
        /// The saved assignment, parsed in Init and, on OK, updated and serialized back into
        /// deviceSetting.
        /// </summary>
        protected PlchipDevices gpioInputs;
        protected PlchipDevices gpioOutputs;

        /// <summary>
        /// Pending additions; each stays null until its add button is first clicked, so every
        /// reader checks for null.
        /// </summary>
        protected PlchipDevices addGpioInputs;
        protected PlchipDevices addGpioOutputs;

        /// <summary>
        /// Pending removals; a device in either set is kept out of the Inputs and Outputs lists
        /// even while plchipConfig still has it selected.
        /// </summary>
        protected PlchipDevices removeGpioInputs;
        protected PlchipDevices removeGpioOutputs;

        /// <summary>
        /// Init must follow before the form loads, because GpioForm_Load and PopulateListViews
        /// dereference targetFunctionInfo and plchipConfig.
        /// </summary>
        internal GpioForm()
        {
            InitializeComponent();
        }

        internal void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;

            // Explicit cast, so a DeviceSettings object of another type throws here.
            Telvotec.EZLadder.Framework.Targets.DeviceSettings deviceSettings  = (Telvotec.EZLadder.Framework.Targets.DeviceSettings)targetFunctionInfo.DeviceSettings;

            // A null result leaves both sets empty; buttonOK_Click then creates the "GPIO"
            // section.
            deviceSetting = deviceSettings.GetProperties("GPIO");
            gpioInputs = new PlchipDevices();
            gpioOutputs = new PlchipDevices();

            if (deviceSetting != null)
            {
                if (deviceSetting.ContainsKey("Inputs"))
                {
                    // The stored value is a string; buttonOK_Click writes it back in the same form
                    // with ToString.
                    gpioInputs.Parse(null, deviceSetting["Inputs"], this.plchipConfig.selectedPlchipDevices);
                }

                if (deviceSetting.ContainsKey("Outputs"))
                {
                    gpioOutputs.Parse(null, deviceSetting["Outputs"], this.plchipConfig.selectedPlchipDevices);
                }
            }
        }

        /// <summary>
        /// Columns are added here, and Load runs once per form, so repeated list refreshes do not
        /// add duplicate columns.
        /// </summary>
        private void GpioForm_Load(object sender, EventArgs e)
        {
            SetupListIoView(listViewInputs);
            SetupListIoView(listViewOutputs);

            listViewGpio.Columns.Add("Name", 100, HorizontalAlignment.Left);
            listViewGpio.Columns.Add("Pin", 150, HorizontalAlignment.Left);

            // With a base target, the pool and every edit button are disabled, and OK is disabled
            // so the settings are not rewritten; only Cancel can close the dialog.
            if (targetFunctionInfo.BaseTarget != null)
            {
                groupBoxGpioPins.Enabled = false;
                buttonAddToInputs.Enabled = false;
                buttonAddToOutputs.Enabled = false;
                buttonRemoveInputs.Enabled = false;
                buttonRemoveOutputs.Enabled = false;
                buttonOK.Enabled = false;
            }
            PopulateListViews();
        }

        /// <summary>
        /// Clears and refills all three lists on every call, so each list always reflects the saved
        /// sets plus the current pending changes.
        /// </summary>
        private void PopulateListViews()
        {
            listViewGpio.Items.Clear();
            listViewInputs.Items.Clear();
            listViewOutputs.Items.Clear();

            Telvotec.LDDLL.VarDef varDef;
            PlchipDevice plchipDevice;
            ListViewItem listViewItem;
            bool ignoreDevice;
            bool isInput;
            bool isOutput;

            // Indexes the supported devices through Values[i].
            for (int i = 0; i < plchipConfig.plchip.SupportedPlchipDevices.Count; i++)
            {
                try
                {
                    plchipDevice = plchipConfig.plchip.SupportedPlchipDevices.Values[i];

                    // Only devices whose names start with "GPIO" appear on this form.
                    if (!plchipDevice.Name.StartsWith("GPIO"))
                    {
                        continue;
                    }

                    isOutput = isInput = false;

                    // A pending removal in either direction means the device's saved or selected
                    // state is ignored.
                    ignoreDevice = ((removeGpioInputs != null && removeGpioInputs.ContainsKey(plchipDevice.Name))
                                 || (removeGpioOutputs != null && removeGpioOutputs.ContainsKey(plchipDevice.Name)));

                    // Pending additions win over the saved state. Inputs are checked before
                    // outputs.
                    if (addGpioInputs != null && addGpioInputs.ContainsKey(plchipDevice.Name))
                    {
                        isInput = true;
                    }
                    else if (addGpioOutputs != null && addGpioOutputs.ContainsKey(plchipDevice.Name))
                    {
                        isOutput = true;
                    }

                    // Listed as input or output if it is selected in the config and not pending
                    // removal, or if it is pending addition; anything else falls through to the
                    // pool logic below.
                    if ((!ignoreDevice && plchipConfig.selectedPlchipDevices.ContainsKey(plchipDevice.Name)) || isInput || isOutput)
                    {
                        // The variable's type can classify a selected device that neither saved
                        // set contains.
                        varDef = LDData.VarDef_FindIONum(targetFunctionInfo, plchipDevice.Name);
                        
                        if (isInput || (gpioInputs.ContainsKey(plchipDevice.Name) && !ignoreDevice) || (varDef != null && !ignoreDevice && (varDef.VarType == enumVariableTypes.Input)))
                        {
                            // Under a base target, only devices named in the base target's GPIO
                            // "Inputs" map are shown, labelled with that map's Name. Others are
                            // skipped entirely and never reach the pool.
                            if (targetFunctionInfo.BaseTarget != null)
                            {
                                if (targetFunctionInfo.BaseTarget.GPIO == null || !targetFunctionInfo.BaseTarget.GPIO.ContainsKey("Inputs") || !targetFunctionInfo.BaseTarget.GPIO["Inputs"].ContainsKey(plchipDevice.Name))
                                {
                                    continue;
                                }

                                listViewItem = listViewInputs.Items.Add(targetFunctionInfo.BaseTarget.GPIO["Inputs"][plchipDevice.Name].Name);
                                listViewItem.SubItems.Add(plchipDevice.Name);
                            }
                            else
                            {
                                // Shows the variable name if one exists, otherwise the device
                                // name. The second column always holds the device name, which
                                // FindGpio and the remove handlers match on.
                                listViewItem = listViewInputs.Items.Add(varDef != null ? varDef.sName : plchipDevice.Name);
                                listViewItem.SubItems.Add(plchipDevice.Name);
                            }
                            continue;
                        }
                        else if (isOutput || (gpioOutputs.ContainsKey(plchipDevice.Name) && !ignoreDevice) || (varDef != null && (varDef.VarType == enumVariableTypes.Output)))
                        {
                            // Same rule as for inputs, using the base target's "Outputs" map.
                            if (targetFunctionInfo.BaseTarget != null)
                            {
                                if (targetFunctionInfo.BaseTarget.GPIO == null || !targetFunctionInfo.BaseTarget.GPIO.ContainsKey("Outputs") || !targetFunctionInfo.BaseTarget.GPIO["Outputs"].ContainsKey(plchipDevice.Name))
                                {
                                    continue;
                                }

                                listViewItem = listViewOutputs.Items.Add(targetFunctionInfo.BaseTarget.GPIO["Outputs"][plchipDevice.Name].Name);
                                listViewItem.SubItems.Add(plchipDevice.Name);
                            }
                            else
                            {
                                listViewItem = listViewOutputs.Items.Add(varDef != null ? varDef.sName : plchipDevice.Name);
                                listViewItem.SubItems.Add(plchipDevice.Name);
                            }
                            continue;
                        }
                    }


                    // Devices whose pins are already used stay out of the pool. A pending removal
                    // skips this check, so a removed device returns to the pool.
                    if (!ignoreDevice && plchipConfig.IsDevicePinsUsed(plchipDevice))
                    {
                        continue;
                    }

                    // Under a base target the pool stays empty.
                    if (targetFunctionInfo.BaseTarget != null)
                    {
                        continue;
                    }

                    listViewItem = listViewGpio.Items.Add(plchipDevice.Name);
                    // The pin column shows Pin1 of the first pin entry. The catch below drops any
                    // device whose row cannot be built, leaving it out of every list.
                    listViewItem.SubItems.Add(plchipDevice.plchipPins.Values[0].Pin1.ToString());
                }
                catch (Exception)
                {
                }
            }

            // Each list gets its sorter only after it has been filled, then Sort orders it once.
            listViewGpio.ListViewItemSorter = new Telvotec.Collections.Sort.ComparerAlphaNumeric();
            listViewGpio.Sort();
            
            listViewInputs.ListViewItemSorter = new Telvotec.Collections.Sort.ComparerAlphaNumeric();
            listViewInputs.Sort();

            listViewOutputs.ListViewItemSorter = new Telvotec.Collections.Sort.ComparerAlphaNumeric();
            listViewOutputs.Sort();
        }
        
        /// <summary>
        /// Column 0 holds the display name and column 1 the GPIO device name; SubItems[1] is read
        /// elsewhere as the device key.
        /// </summary>
        private void SetupListIoView(ListView listView)
        {
            listView.Columns.Add("Variable Name", 100, HorizontalAlignment.Left);
            listView.Columns.Add("GPIO", 60, HorizontalAlignment.Left);
        }

        /// <summary>
        /// Matches on the second column, the GPIO device name; the first column may show the
        /// variable name instead.
        /// </summary>
        private bool FindGpio(ListView listView, string name)
        {
            IEnumerable<ListViewItem> results = listView.Items.Cast<ListViewItem>().Where(i => i.SubItems[1].Text == name);
            // True when at least one row's device column equals name.
            return results.Count() > 0;
        }

        /// <summary>
        /// type is 1 for input and 2 for output, as the add handlers pass it. On parts whose Dcpn
        /// starts with "PLCHIP-P13" or "PLCHIP-P10", GPIO29 and GPIO30 must share a direction.
        /// Example: GPIO30 is in the Outputs list (pinType30 = 2) and GPIO29 is being added as an
        /// input (pinType29 = 1); the values differ, so an error is shown and false is returned.
        /// The lists are read before this click's additions are shown, so GPIO29 and GPIO30
        /// selected in one click are each compared with -1 and pass.
        /// </summary>
        private bool VerifyUsbGpioPins(string name, int type)
        {
            // If PLCHIP-P13 or PLCHIP-P10
            if (plchipConfig.plchip.Dcpn.StartsWith("PLCHIP-P13") || plchipConfig.plchip.Dcpn.StartsWith("PLCHIP-P10"))
            {
                int pinType29 = -1;
                int pinType30 = -1;

                {
                    if (name == "GPIO29" || name == "GPIO30")
                    {
                        // Get a given pin state
                        if (name == "GPIO29")
                        {
                            pinType29 = type;
                        }
                        else if (name == "GPIO30")
                        {
                            pinType30 = type;
                        }

                        // See if Gpio 29 is an input
                        if (FindGpio(listViewInputs, "GPIO29"))
                        {
                            pinType29 = 1;
                        }
                        else if (FindGpio(listViewOutputs, "GPIO29"))
                        {
                            pinType29 = 2;
                        }

                        // See if GPIO30 is an input
                        if (FindGpio(listViewInputs, "GPIO30"))
                        {
                            pinType30 = 1;
                        }
                        else if (FindGpio(listViewOutputs, "GPIO30"))
                        {
                            pinType30 = 2;
                        }

                        if (pinType29 > 0 && pinType30 > 0 && pinType29 != pinType30)
                        {
                            Telvotec.Controls.ErrorMessageBox.ShowDialog("ERROR GPIO29 & GPIO30 must both be inputs or both be outputs.");
                            return false;
                        }
                    }
                }
            }
            else
            {
                // Other parts have no pairing rule.
                return true;
            }

            // No Errors
            return true;
        }

        /// <summary>
        /// Stages every selected pool device that passes the GPIO29/GPIO30 check; rejected ones
        /// stay in the pool. The pool's first column is the device name, used here as the lookup
        /// key.
        /// </summary>
        private void buttonAddToInputs_Click(object sender, EventArgs e)
        {
            if (listViewGpio.SelectedItems.Count <= 0)
            {
                return;
            }

            if(addGpioInputs == null)
            {
                addGpioInputs = new PlchipDevices();
            }

            for (int i = 0; i < listViewGpio.SelectedItems.Count; i++)
			{
                if (VerifyUsbGpioPins(listViewGpio.SelectedItems[i].Text, 1))
                {
                    addGpioInputs.Add(plchipConfig.plchip.SupportedPlchipDevices[listViewGpio.SelectedItems[i].Text]);
                }
            }

            PopulateListViews();
        }

        /// <summary>
        /// Removing a device that is only a pending addition cancels that addition. Otherwise the
        /// removal is staged so OK can clear it from the config.
        /// </summary>
        private void buttonRemoveInputs_Click(object sender, EventArgs e)
        {
            if (listViewInputs.SelectedItems.Count <= 0)
            {
                return;
            }

            if(removeGpioInputs == null)
            {
                removeGpioInputs = new PlchipDevices();
            }

            for (int i = 0; i < listViewInputs.SelectedItems.Count; i++)
            {
                if (addGpioInputs != null && addGpioInputs.ContainsKey(listViewInputs.SelectedItems[i].SubItems[1].Text))
                {
                    addGpioInputs.Remove(listViewInputs.SelectedItems[i].SubItems[1].Text);
                }
                else
                {
                    removeGpioInputs.Add(plchipConfig.plchip.SupportedPlchipDevices[listViewInputs.SelectedItems[i].SubItems[1].Text]);
                }
            }

            PopulateListViews();
        }

        /// <summary>
        /// Mirrors buttonAddToInputs_Click, passing type 2 to the pin check and staging into
        /// addGpioOutputs.
        /// </summary>
        private void buttonAddToOutputs_Click(object sender, EventArgs e)
        {
            if (listViewGpio.SelectedItems.Count <= 0)
            {
                return;
            }

            if (addGpioOutputs == null)
            {
                addGpioOutputs = new PlchipDevices();
            }

            for (int i = 0; i < listViewGpio.SelectedItems.Count; i++)
            {
                if (VerifyUsbGpioPins(listViewGpio.SelectedItems[i].Text, 2))
                {
                    addGpioOutputs.Add(plchipConfig.plchip.SupportedPlchipDevices[listViewGpio.SelectedItems[i].Text]);
                }
            }

            PopulateListViews();
        }

        /// <summary>
        /// Mirrors buttonRemoveInputs_Click for the Outputs list.
        /// </summary>
        private void buttonRemoveOutputs_Click(object sender, EventArgs e)
        {
            if (listViewOutputs.SelectedItems.Count <= 0)
            {
                return;
            }

            if(removeGpioOutputs == null)
            {
                removeGpioOutputs = new PlchipDevices();
            }

            for (int i = 0; i < listViewOutputs.SelectedItems.Count; i++)
            {
                if (addGpioOutputs != null && addGpioOutputs.ContainsKey(listViewOutputs.SelectedItems[i].SubItems[1].Text))
                {
                    addGpioOutputs.Remove(listViewOutputs.SelectedItems[i].SubItems[1].Text);
                }
                else
                {
                    removeGpioOutputs.Add(plchipConfig.plchip.SupportedPlchipDevices[listViewOutputs.SelectedItems[i].SubItems[1].Text]);
                }
            }

            PopulateListViews();
        }

        /// <summary>
        /// Runs before the dialog closes with its OK result. Every staged change is applied here
        /// and nowhere else.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (deviceSetting == null)
            {
                // Creates the "GPIO" section when Init found none.
                deviceSetting = ((Telvotec.EZLadder.Framework.Targets.DeviceSettings)targetFunctionInfo.DeviceSettings).AddProperties( "GPIO" );
            }

            // Removals run before additions. A device that was removed and then added back in this
            // session is therefore removed and selected again.
            if (removeGpioInputs != null)
            {
                foreach (string key in removeGpioInputs.Keys)
                {
                    // The saved set changes only if the config accepted the removal. A failure
                    // shows a message, and the loop goes on with the remaining devices.
                    if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, key))
                    {
                        if (gpioInputs.ContainsKey(key))
                        {
                            gpioInputs.Remove(key);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("ERROR Removing {0}", key), "");
                    }
                }
            }

            if (removeGpioOutputs != null)
            {
                foreach (string key in removeGpioOutputs.Keys)
                {
                    if (plchipConfig.RemoveSelectedDevice(targetFunctionInfo, key))
                    {
                        if (gpioOutputs.ContainsKey(key))
                        {
                            gpioOutputs.Remove(key);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("ERROR Removing {0}", key), "");
                    }
                }
            }

            if (addGpioInputs != null)
            {
                foreach (KeyValuePair<string, PlchipDevice> pair in addGpioInputs)
                {
                    // The device is selected with the matching variable type; the ContainsKey
                    // guard keeps the saved set free of duplicates.
                    if (plchipConfig.AddSelectedDevice(targetFunctionInfo, pair.Key, enumVariableTypes.Input))
                    {
                        if (!gpioInputs.ContainsKey(pair.Key))
                        {
                            gpioInputs.Add(pair.Value);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("ERROR Adding {0}", pair.Key), "");
                    }

                }
            }

            if (addGpioOutputs != null)
            {
                foreach (KeyValuePair<string, PlchipDevice> pair in addGpioOutputs)
                {
                    if (plchipConfig.AddSelectedDevice(targetFunctionInfo, pair.Key, enumVariableTypes.Output))
                    {
                        if (!gpioOutputs.ContainsKey(pair.Key))
                        {
                            gpioOutputs.Add(pair.Value);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("ERROR Adding {0}", pair.Key), "");
                    }
                }
            }

            // Both sets are written back as strings, in the form Init parses on the next open.
            deviceSetting["Inputs"] = gpioInputs.ToString();
            deviceSetting["Outputs"] = gpioOutputs.ToString();
        }
    }
}
