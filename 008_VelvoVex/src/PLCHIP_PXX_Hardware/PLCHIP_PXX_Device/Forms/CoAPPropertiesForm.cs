/*
 * Builds the CoAP settings as rows of the base form: a checked list of interfaces that grows
 * through a dialog, plus flags and texts stored under keys made by Prefixed. The only check on OK
 * is that the server is either the default or typed in.
 */
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// VersaCloud (CoAP): its interfaces, added with CoAPAddInterfaceForm, the server and the
    /// provisioning names, kept as "&lt;device&gt;_Coap...".
    /// </summary>
    internal class CoAPPropertiesForm : PlainDevicePropertiesForm
    {
        readonly CheckedListBox listInterfaces;
        readonly CheckBox checkBoxDefaultServer;
        readonly TextBox textBoxServer;

        internal CoAPPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, TargetFunctionInfo targetFunctionInfo, string defaultVendorName, string defaultDeviceName)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            listInterfaces = AddList("Interfaces", "Interfaces:", new string[0], "Please add an interface");
            Button buttonAdd = new Button { Name = "buttonAddInterface", Text = "Add Interface", Width = 100 };
            buttonAdd.Click += delegate { AddInterface(); };
            AddRow(buttonAdd);
            // The check box is kept so OnOk can tell whether the server text is needed.
            checkBoxDefaultServer = AddFlag(Prefixed("CoapUseDefaultServer"), "Use default server:", true);
            textBoxServer = AddText(Prefixed("CoapServer"), "Server:", null, null);
            AddFlag(Prefixed("CoapUseFixedIPAddress"), "Server is an IP address:", false);
            AddFlag(Prefixed("CoapUseDefaultVendorDeviceName"), "Use default names:", true);
            AddText(Prefixed("CoapVendorName"), "Vendor name:", defaultVendorName, null);
            AddText(Prefixed("CoapDeviceName"), "Device name:", defaultDeviceName, null);
        }

        void AddInterface()
        {
            PlchipDevices interfaces = new PlchipDevices();
            // The dialog gets the interfaces already listed, joined into one comma-separated text
            // and parsed against the configuration's selected devices.
            interfaces.Parse(null, string.Join(",", listInterfaces.Items.Cast<string>()), plchipConfig.selectedPlchipDevices);
            using (CoAPAddInterfaceForm form = new CoAPAddInterfaceForm(plchipConfig, deviceSetting, null, interfaces))
            {
                // A cancelled dialog, or one with no device chosen, leaves the list unchanged; a
                // new interface is added already checked.
                if (form.ShowDialog() == DialogResult.OK && form.plchipDevice != null)
                    listInterfaces.SetItemChecked(listInterfaces.Items.Add(form.plchipDevice.Name), true);
            }
        }

        protected override bool OnOk()
        {
            // Trim makes a server of blanks count as empty, and with the default server flag set
            // the text is not looked at.
            if (checkBoxDefaultServer.Checked || textBoxServer.Text.Trim().Length > 0)
                return true;
            MessageBox.Show("Please set the server");
            return false;
        }
    }
}
