/*
 * Dialog that lists the PLCHIP devices still free to add and, on confirmation, adds the selected
 * ones to the configuration and opens each one's property editor. Selecting a device lists its pin
 * names in the lower list, and deselecting it removes them again. The OK button and a double-click
 * on the device list share one handler, which adds the devices, configures buses before other
 * devices and drops any device whose properties dialog returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.Collections;
using Telvotec.Collections.Sort;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    internal partial class PlchipDevicesForm : Form
    {
        /// <summary>
        /// Both fields are set only by Init, and Load and the handlers read them, so Init must run
        /// before the form is shown.
        /// </summary>
        private TargetFunctionInfo targetFunctionInfo;
        private _PlchipConfig plchipConfig;

        internal PlchipDevicesForm()
        {
            InitializeComponent();
        }

        internal void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
        }

        private void PlchipDevicesForm_Load(object sender, EventArgs e)
        {
            ListViewItem item;
            // A device is offered only if it is flagged for display, its name does not start with
            // GPIO, it is not already selected and its pins are not already in use.
            var devices = from dev in plchipConfig.plchip.supportedPlchipDevices
                          where dev.Value.Display && !dev.Value.Name.StartsWith("GPIO") && !plchipConfig.selectedPlchipDevices.ContainsKey(dev.Key) && !plchipConfig.IsDevicePinsUsed(dev.Value)
                          select dev;
            foreach (var dev in devices)
            {
                item = listViewDevices.Items.Add(dev.Key);
                item.SubItems.Add(dev.Value.Description);
            }
            // Sort applies the alphanumeric comparer once, after all rows are added.
            listViewDevices.ListViewItemSorter = new ComparerAlphaNumeric();
            listViewDevices.Sort();
        }

        private void listViewDevices_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected == true)
            {
                //Add variable names to list
                PlchipDevice plchipDevice = plchipConfig.plchip.supportedPlchipDevices[e.Item.Text];
                // Each pin name becomes both the item text and its key, which lets the removal
                // branch find it with Items.Find.
                if (plchipDevice.plchipPins != null)
                    for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
                        listViewVariableNames.Items.Add(plchipDevice.plchipPins.Values[i].Name).Name = plchipDevice.plchipPins.Values[i].Name;
            }
            else
            {
                //Remove variable names from list
                PlchipDevice plchipDevice = plchipConfig.plchip.supportedPlchipDevices[e.Item.Text];
                if (plchipDevice.plchipPins != null)
                    for (int i = 0; i < plchipDevice.plchipPins.Count; i++)
                    {
                        // Find matches on the key only (searchAllSubItems is false) and returns
                        // every item with that key, and all of them are removed.
                        ListViewItem[] items = listViewVariableNames.Items.Find(plchipDevice.plchipPins.Values[i].Name, false);
                        if (items != null)
                            for (int j = 0; j < items.Length; j++)
                                items[j].Remove();
                    }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // On a double-click this does nothing without a selection and otherwise sets
            // DialogResult itself; the OK button gets it from its DialogResult property.
            if (sender == listViewDevices)
            {
                if (listViewDevices.SelectedItems.Count == 0) return;
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            //Add and configure selected devices
            List<string> alAddedDevice = new List<string>();
            for (int i = 0; i < listViewDevices.SelectedItems.Count; i++)
            {
                // Only devices that AddSelectedDevice accepts go on to configuration; a failure
                // shows a message and the loop moves to the next selection.
                if (!plchipConfig.AddSelectedDevice(targetFunctionInfo, listViewDevices.SelectedItems[i].Text))
                    MessageBox.Show(string.Format("ERROR Adding {0}", listViewDevices.SelectedItems[i].Text));
                else
                    alAddedDevice.Add(listViewDevices.SelectedItems[i].Text);
            }
            //Configure buses first (eg: OptiCAN, MODBUS)
            PlchipDevice plchipDevice;
            for (int i = 0; i < alAddedDevice.Count; i++)
            {
                plchipDevice = plchipConfig.selectedPlchipDevices[alAddedDevice[i]];
                // A bus leaves alAddedDevice whether or not its dialog was accepted, so the second
                // loop sees only non-bus devices; a rejected dialog also removes the device from
                // the configuration.
                if (plchipDevice.ClassType == "Bus")
                {
                    if (!DeviceTypeList.DisplayProperties(targetFunctionInfo, plchipConfig, plchipDevice))
                        plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice.Name);
                    alAddedDevice.RemoveAt(i); //remove device so it isn't configured again
                    i--; //fix index for removed element
                }
            }
            //Configure all other devices now
            for (int i = 0; i < alAddedDevice.Count; i++)
            {
                plchipDevice = plchipConfig.selectedPlchipDevices[alAddedDevice[i]];
                if (!DeviceTypeList.DisplayProperties(targetFunctionInfo, plchipConfig, plchipDevice))
                    plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice.Name);
            }
        }
    }
}
