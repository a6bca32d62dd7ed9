/*
 * Lets the user pick a DCPN from the keys of _Plchips.plchips and edit the devices held in that
 * chip's _PlchipConfig, which are shown in a tree view. The caller passes the shared
 * targetFunctionInfo and plchipConfig through Init before showing the dialog, and reads
 * PlchipConfig afterwards. Load fills the combo box and draws the tree. Add Device, Properties
 * (also reached by double-clicking a node) and Remove change plchipConfig and then redraw the tree
 * through DisplaySelectedDevices. Choosing another DCPN either converts the existing config or,
 * when Init gave none, creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvotec;
using Telvotec.Controls;
using Telvotec.LDDLL;
using Telvotec.Communications;
using Telvotec.Communications.TelvotecBootloader;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;


namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public partial class TargetPropertiesForm : Form
    {
        TargetFunctionInfo targetFunctionInfo;
        /// <summary>
        /// Returns the current config, which may be a new instance made by the combo box handler
        /// when Init passed null.
        /// </summary>
        public _PlchipConfig PlchipConfig
        { get { return plchipConfig; } }
        _PlchipConfig plchipConfig;

        public TargetPropertiesForm()
        {
            InitializeComponent();
        }

        public void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
        }

        /// <summary>
        /// Displays the selected devices in the treeview box.
        /// </summary>
        void DisplaySelectedDevices()
        {
            if (plchipConfig != null)
            {
                // Dereferences targetFunctionInfo, so Init must have supplied it whenever a config
                // exists.
                plchipConfig.DisplaySelectedDevices(treeViewDevices, true, targetFunctionInfo.DeviceSettings);
            }
        }

        private void TargetPropertiesForm_Load(object sender, EventArgs e)
        {
            comboBoxDcpn.Items.AddRange(_Plchips.plchips.Keys.ToArray<string>());
            if (plchipConfig != null)
            {
                // Setting Text selects the matching item and may raise SelectedIndexChanged; the
                // names are then equal, so that handler does nothing. With no config the box stays
                // empty until the user picks a DCPN.
                comboBoxDcpn.Text = plchipConfig.plchip.dcpn;
            }
            DisplaySelectedDevices();
        }

        private void comboBoxDcpn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Plchips.plchips.ContainsKey(comboBoxDcpn.Text))
            {
                if (plchipConfig != null)
                {
                    // ChangeDcpn runs only for a different name. If it refuses, the box is put
                    // back to the old name; the re-raised event then finds the names equal and
                    // stops.
                    if ((string.Compare(plchipConfig.plchip.dcpn, comboBoxDcpn.Text) != 0) && !plchipConfig.ChangeDcpn(comboBoxDcpn.Text))
                    {
                        comboBoxDcpn.Text = plchipConfig.plchip.dcpn;
                    }
                }
                else
                {
                    // With no config from Init, the first chosen DCPN creates one from the
                    // matching _Plchips entry.
                    plchipConfig = new _PlchipConfig(_Plchips.plchips[comboBoxDcpn.Text]);
                }
            }
        }

        private void buttonAddGpio_Click(object sender, EventArgs e)
        {
            // The list only holds plchips keys, so a non-empty text means Init or the combo
            // handler has set plchipConfig.
            if (comboBoxDcpn.Text == "")
            {
                MessageBox.Show("Please select a DCPN");
                return;
            }
            // Loads the device list for the chosen DCPN before either child form reads it.
            _Plchips.plchips.LoadPlchipDevices(comboBoxDcpn.Text);
            GpioForm gpioForm = new GpioForm();
            gpioForm.Init(targetFunctionInfo, plchipConfig);
            gpioForm.ShowDialog();
        }


        private void buttonAddDevice_Click(object sender, EventArgs e)
        {
            if (comboBoxDcpn.Text == "")
            {
                MessageBox.Show("Please select a DCPN");
                return;
            }
            _Plchips.plchips.LoadPlchipDevices(comboBoxDcpn.Text);
            PlchipDevicesForm fm = new PlchipDevicesForm();
            fm.Init(targetFunctionInfo, plchipConfig);
            // The tree is redrawn only when the device form closes with OK.
            if (fm.ShowDialog() == DialogResult.OK)
            {
                DisplaySelectedDevices();
            }

        }

        private void buttonProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (plchipConfig != null)
                {
                    if (treeViewDevices.SelectedNode != null)
                    {
                        string name = treeViewDevices.SelectedNode.Text;

                        // Nodes whose text is not a selected-device name, such as grouping or
                        // child nodes, are ignored.
                        if(!plchipConfig.selectedPlchipDevices.ContainsKey(name))
                        {
                            return;
                        }
                        PlchipDevice plchipDevice = plchipConfig.selectedPlchipDevices[name];
                        if (plchipDevice != null)
                        {
                            // A true result means something changed, so the tree is redrawn.
                            if (DeviceTypeList.DisplayProperties(targetFunctionInfo, plchipConfig, plchipDevice))
                            {
                                DisplaySelectedDevices();
                            }
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowDialog("Display Properties Exception", ex);
            }
        }

        /// <summary>
        /// Removes the selected item from the list.
        /// </summary>
        /// <param name="sender">Argument required but not used.</param>
        /// <param name="e">Argument required but not used.</param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {

            if (plchipConfig != null)
            {
                if (treeViewDevices.SelectedNode != null)
                {
                    // A device reported as in use is never removed; the user sees an error instead
                    // of the confirmation.
                    if (plchipConfig.CanRemoveSelectedDevice(treeViewDevices.SelectedNode.Text))
                    {
                        if (MessageBox.Show("Are you sure you want to remove the selected devices?", null, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            plchipConfig.RemoveSelectedDevice(targetFunctionInfo, treeViewDevices.SelectedNode.Text);
                            DisplaySelectedDevices();
                        }
                    }
                    else
                    {
                        ErrorMessageBox.ShowDialog(string.Format("ERROR: {0} can't be removed it is in use.", treeViewDevices.SelectedNode.Text));
                    }
                }
            }
        }

        /// <summary>
        /// The dialog closes with OK through the button's DialogResult, so this handler needs no
        /// code.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        private void buttonDumpDevices_Click(object sender, EventArgs e)
        {
        }
    }
}
