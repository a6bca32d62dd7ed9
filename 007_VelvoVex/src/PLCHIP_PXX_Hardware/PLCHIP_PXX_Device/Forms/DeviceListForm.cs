/*
 * Dialog that lists devices by name, with the pin shown for devices that have exactly one. It
 * returns the names the user selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvotec.Collections.Sort;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	partial class DeviceListForm : Form
	{
		internal DeviceListForm()
		{
			InitializeComponent();
			listViewDevices.ListViewItemSorter = new ComparerAlphaNumeric();
		}
		/// <summary>
		/// The names of the devices picked in the list.
		/// </summary>
		internal string[] SelectedItems
		{
			get { return listViewDevices.SelectedItems.Cast<ListViewItem>().Select(item => item.Text).ToArray(); }
		}

		internal void Init(string title, IEnumerable<PlchipDevice> plchipDevices)
		{
			Text = title;
			// Init appends without clearing, so calling it twice lists devices twice. Devices with
			// zero or several pins get no pin entry.
			foreach (PlchipDevice plchipDevice in plchipDevices)
			{
				ListViewItem listViewItem = listViewDevices.Items.Add(plchipDevice.Name);
				if (plchipDevice.plchipPins != null && plchipDevice.plchipPins.Count == 1)
					listViewItem.SubItems.Add(plchipDevice.plchipPins.Values[0].Pin1.ToString());
			}
		}
	}
}
