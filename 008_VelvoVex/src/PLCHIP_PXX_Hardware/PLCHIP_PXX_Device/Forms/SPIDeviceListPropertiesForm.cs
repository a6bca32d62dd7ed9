using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Lists the chips of one SPI device type, one row per port and chip select found in the
    /// device's setting keys ("&lt;device&gt;_&lt;spi&gt;_&lt;cs&gt;_&lt;name&gt;"); the caller's delegates add,
    /// edit and remove them. Plainest working form.
    /// </summary>
    internal class SPIDeviceListPropertiesForm : Form
    {
        protected TargetFunctionInfo targetFunctionInfo;
        protected _PlchipConfig plchipConfig;
        protected DeviceSetting deviceSetting;
        protected PlchipDevice plchipDevice;

        /// <summary>Which setting keys name a chip.</summary>
        internal Func<string, bool> ShowDevicesWhere;
        /// <summary>Fills the extra columns of a row from the chip's prefix.</summary>
        internal Action<ListViewItem, string> ShowDevicesItem;
        /// <summary>
        /// AddClick, PropertiesClick and RemoveDevice are called without a null check, so they must
        /// be set before the buttons are used. ShowDevicesItem may stay null.
        /// </summary>
        internal Action<ListViewItem> RemoveDevice;
        internal Action AddClick;
        internal Action<ListViewItem> PropertiesClick;

        ListView listViewDevices;

        internal SPIDeviceListPropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
            this.deviceSetting = deviceSetting;
            this.plchipDevice = plchipDevice;
            InitializeComponent();
            Text = plchipDevice.Name + " Properties";
        }

        internal void AddListViewColumn(string text, int width)
        {
            listViewDevices.Columns.Add(text, width);
        }

        /// <summary>
        /// The list is rebuilt from the settings on Load and after every add, edit and remove. Rows
        /// hold no state of their own.
        /// </summary>
        void DisplayDevices()
        {
            listViewDevices.Items.Clear();
            List<string> prefixes = new List<string>();
            foreach (string key in deviceSetting.Keys.Where(k => k.StartsWith(plchipDevice.Name + "_") && ShowDevicesWhere(k)))
            {
                // For example, device "X" with key "X_1_5_Size" gives parts "1", "5", "Size". That
                // makes prefix "1_5_" and the row "SPI1", "GPIO5". Keys with fewer than three
                // parts are skipped.
                string[] parts = key.Substring(plchipDevice.Name.Length + 1).Split('_');
                // A chip has several keys, but only its first key adds a row.
                if (parts.Length < 3 || prefixes.Contains(parts[0] + "_" + parts[1] + "_"))
                    continue;
                string prefix = parts[0] + "_" + parts[1] + "_";
                prefixes.Add(prefix);
                ListViewItem item = listViewDevices.Items.Add("SPI" + parts[0]);
                item.SubItems.Add("GPIO" + parts[1]);
                if (ShowDevicesItem != null)
                    ShowDevicesItem(item, prefix);
            }
        }

        void buttonAdd_Click(object sender, EventArgs e)
        {
            AddClick();
            DisplayDevices();
        }

        void buttonProperties_Click(object sender, EventArgs e)
        {
            // Double-click comes here too. It does nothing unless exactly one row is selected.
            if (listViewDevices.SelectedItems.Count == 1)
            {
                PropertiesClick(listViewDevices.SelectedItems[0]);
                DisplayDevices();
            }
        }

        void buttonRemove_Click(object sender, EventArgs e)
        {
            // Every selected row is removed, then the list is reread.
            foreach (ListViewItem item in listViewDevices.SelectedItems)
                RemoveDevice(item);
            DisplayDevices();
        }

        /// <summary>
        /// OK and Cancel only close the form. Nothing here reverts what the delegates already
        /// changed.
        /// </summary>
        private void InitializeComponent()
        {
            listViewDevices = new ListView { Location = new Point(12, 12), Size = new Size(420, 200), View = View.Details, FullRowSelect = true, HideSelection = false, Name = "listViewDevices" };
            listViewDevices.Columns.Add("SPI Port", 70);
            listViewDevices.Columns.Add("Chip Select", 80);
            listViewDevices.DoubleClick += new EventHandler(buttonProperties_Click);
            Button buttonAdd = new Button { Text = "Add", Location = new Point(12, 220), Name = "buttonAdd" };
            Button buttonProperties = new Button { Text = "Properties", Location = new Point(97, 220), Name = "buttonProperties" };
            Button buttonRemove = new Button { Text = "Remove", Location = new Point(182, 220), Name = "buttonRemove" };
            Button buttonOK = new Button { Text = "OK", Location = new Point(276, 260), DialogResult = DialogResult.OK, Name = "buttonOK" };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(357, 260), DialogResult = DialogResult.Cancel, Name = "buttonCancel" };
            buttonAdd.Click += new EventHandler(buttonAdd_Click);
            buttonProperties.Click += new EventHandler(buttonProperties_Click);
            buttonRemove.Click += new EventHandler(buttonRemove_Click);
            Controls.AddRange(new Control[] { listViewDevices, buttonAdd, buttonProperties, buttonRemove, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(444, 295);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += delegate { DisplayDevices(); };
        }
    }
}
