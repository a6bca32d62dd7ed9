/*
 * Dialog for listing, adding, editing and removing the timer/counter channels stored under the
 * "Channels" key of a device setting. The constructor parses that string into the channels
 * collection. Each button changes the collection and then rebuilds the list view through
 * DisplayChannels, and OK writes the collection back as a string. Per-channel settings such as
 * Mode are edited in InternalTimerCounterChannelPropertiesForm, which gets the same deviceSetting,
 * so DisplayChannels reads them back from it.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms 
{
    internal partial class InternalTimerCounterPropertiesForm : Form 
	{
#region Protected Members
		protected TargetFunctionInfo targetFunctionInfo;
		protected PlchipDevice plchipDevice;
		protected DeviceSetting deviceSetting;
		protected _PlchipConfig plchipConfig;
		protected PlchipDevices channels;
#endregion

#region Public Constructors
		/// <summary>
		/// Contstructor
		/// </summary>
		internal InternalTimerCounterPropertiesForm() 
		{
			// Builds the controls only; the fields stay null and the list starts empty.
			InitializeComponent();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="targetFunctionInfo"></param>
		/// <param name="plchipConfig"></param>
		/// <param name="deviceSetting"></param>
		internal InternalTimerCounterPropertiesForm( TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice) 
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig = plchipConfig;
			this.plchipDevice = plchipDevice;
			this.deviceSetting = deviceSetting;
			// InitializeComponent has to run before DisplayChannels, because it creates the list
			// view that DisplayChannels fills.
			InitializeComponent();
			channels = new PlchipDevices();       
			// A null setting, or one with no "Channels" key, gives an empty collection, so the
			// dialog opens with no rows.
			if( this.deviceSetting != null && deviceSetting.ContainsKey("Channels"))
			{
				channels.Parse( null, deviceSetting["Channels"], plchipConfig.selectedPlchipDevices);
			}
			DisplayChannels();
		}
#endregion

#region Private Members
		private void DisplayChannels() 
		{
			// The list is cleared and rebuilt from channels on every call, so rows follow the
			// collection's Keys order.
			listViewChannels.Items.Clear();
			for (int i = 0; i < channels.Count; i++)
			{
				ListViewItem lvi = listViewChannels.Items.Add(channels.Keys[i]);
				string theSetting;
				// The Mode column is read from deviceSetting for each channel's device; a channel
				// with no Mode shows NOT SET.
				if( Device.GetSetting( deviceSetting, channels.Values[i], "Mode", out theSetting))
				{
					lvi.SubItems.Add(theSetting);
				}
				else
				{
					lvi.SubItems.Add("NOT SET");
				}                
			}            
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			DeviceListForm deviceListForm = new DeviceListForm();
			deviceListForm.Init( "Select Timer / Counter Channel", plchipConfig.plchip.SupportedPlchipDevices.Values.Where( 
			plcDev =>
				{
					// Offers only TmrCntrChannel devices that the configuration has not already
					// selected.
					return plcDev.ClassName == "TmrCntrChannel" && !plchipConfig.IsDeviceSelected(plcDev.Name);

				}));
			if( deviceListForm.ShowDialog() == DialogResult.OK)
			{ 
				channels.Add( targetFunctionInfo, deviceListForm.SelectedItems, plchipConfig, enumVariableTypes.Default);
			
				// Each chosen channel's properties dialog opens after channels.Add and before
				// DisplayChannels, so the redrawn list shows any Mode set there.
				foreach( string selectedDevice in deviceListForm.SelectedItems)
				{
					InternalTimerCounterChannelPropertiesForm internalTimerCounterChannelPropertiesForm = new InternalTimerCounterChannelPropertiesForm( targetFunctionInfo, plchipConfig, deviceSetting, plchipConfig.selectedPlchipDevices[selectedDevice]);
				    internalTimerCounterChannelPropertiesForm.ShowDialog();
				}
				DisplayChannels();
			}
		}

		private void buttonProperties_Click(object sender, EventArgs e)
		{
			// Also runs on a list double-click; it does nothing unless exactly one row is
			// selected.
			if( listViewChannels.SelectedItems.Count == 1)
			{
				InternalTimerCounterChannelPropertiesForm internalTimerCounterChannelPropertiesForm = new InternalTimerCounterChannelPropertiesForm( targetFunctionInfo, plchipConfig, deviceSetting,plchipConfig.selectedPlchipDevices[listViewChannels.SelectedItems[0].Text]);
				internalTimerCounterChannelPropertiesForm.ShowDialog();
				DisplayChannels();
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			Point p = new Point();
			for( int i = 0; i < listViewChannels.SelectedItems.Count; i++)
			{
				string name = listViewChannels.SelectedItems[i].Text;
				// Each selected channel is checked on its own: a used one reports its position in
				// p and is kept, while the others are still deleted.
				if( LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131094u, name, out p) == 1)
				{
					MessageBox.Show(string.Format("ERROR {2} is used at: ({0}, {1})", p.X, p.Y, name));
				}
				else
				{
                	channels.Delete( targetFunctionInfo, plchipConfig, name);
				}
			}
			// The list view is rebuilt only after the loop, so SelectedItems stays stable while
			// channels shrinks.
			DisplayChannels();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if( deviceSetting != null)
			{
				// Only this step stores the collection. Cancel skips it, but the per-channel
				// dialogs may already have changed deviceSetting. If deviceSetting is null,
				// nothing is saved.
				deviceSetting["Channels"] = channels.ToString();
			}
		}
#endregion
    }
}
