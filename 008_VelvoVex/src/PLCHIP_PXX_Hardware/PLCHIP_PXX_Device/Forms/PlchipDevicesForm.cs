/*
 * A modal dialog that lets the user pick PLCHIP devices and add them to a configuration. Init must
 * be called before the form is shown, because Load and the handlers read the stored target info
 * and config. Load lists each displayable, non-GPIO device that is not already selected and whose
 * pins are free. Selecting a row lists that device's pin names in the lower list. OK, or a
 * double-click, adds the selected devices and then opens their property dialogs, bus devices
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;
using Telvotec.Collections.Sort;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	internal class PlchipDevicesForm : Form
	{
		/// <summary>
		/// These are set by Init and used by Load and the handlers with no null checks, so Init
		/// must run before the form loads.
		/// </summary>
		private TargetFunctionInfo	targetFunctionInfo	= null;
		private _PlchipConfig		plchipConfig		= null;
		private string				partNumber			= null;

		private IContainer			components			= null;
		private ColumnHeader		columnHeader3;
		private Button				buttonCancel;
		private Button				buttonOK;
		private ListView			listViewVariableNames;
		private GroupBox			groupBoxVariableNames;
		private ListView			listViewDevices;
		private ColumnHeader		columnHeader1;
		private ColumnHeader		columnHeader2;
		private GroupBox			groupBoxDevices;

		internal PlchipDevicesForm()
		{
			InitializeComponent();
		}

		internal void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig		= plchipConfig;
			// partNumber is left null here, and Load passes it unchanged to IsSupported.
			this.partNumber			= null;
		}

		internal void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, string partNumber)
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig		= plchipConfig;
			this.partNumber			= partNumber;
		}

		private void PlchipDevicesForm_Load(object sender, EventArgs e)
		{
			// The target's supported-device filter is applied only when the base target supplies
			// one. Otherwise every device that passes the other tests is listed.
			if(targetFunctionInfo.BaseTarget != null && targetFunctionInfo.BaseTarget.TargetSupportedDevices != null)
			{
				TargetSupportedDevices supDevs = targetFunctionInfo.BaseTarget.TargetSupportedDevices;

				foreach(KeyValuePair<string, PlchipDevice> dev in plchipConfig.plchip.SupportedPlchipDevices.Where(dev => dev.Value.Display && !dev.Value.Name.StartsWith("GPIO") && !plchipConfig.selectedPlchipDevices.ContainsKey(dev.Key) && !plchipConfig.IsDevicePinsUsed(dev.Value) && supDevs.IsSupported(dev.Key, partNumber)))
				{
					{
						ListViewItem	lvi	= listViewDevices.Items.Add(dev.Key);
						lvi.SubItems.Add(dev.Value.Description);
					}
				}
			}
			else
			{
				foreach(KeyValuePair<string, PlchipDevice> dev in plchipConfig.plchip.SupportedPlchipDevices.Where(dev => dev.Value.Display && !dev.Value.Name.StartsWith("GPIO") && !plchipConfig.selectedPlchipDevices.ContainsKey(dev.Key) && !plchipConfig.IsDevicePinsUsed(dev.Value)))
				{
					{
						ListViewItem	lvi	= listViewDevices.Items.Add(dev.Key);
						lvi.SubItems.Add(dev.Value.Description);
					}
				}
			}

			// Once all rows are added, the custom comparer replaces the plain ascending Sorting
			// set in InitializeComponent, and the list is sorted again.
			listViewDevices.ListViewItemSorter	= new ComparerAlphaNumeric();
			listViewDevices.Sort();
		}

		private void listViewDevices_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if(e.IsSelected)
			{
				// The lookup uses the row text, which Load set to the dictionary key, so it
				// matches an existing entry.
				PlchipDevice	pd	= plchipConfig.plchip.SupportedPlchipDevices[e.Item.Text];

				if(pd.plchipPins != null)
				{
					for(int iOuter = 0;iOuter < pd.plchipPins.Count;iOuter++)
					{
						ListViewItem lvi				= listViewVariableNames.Items.Add(pd.plchipPins.Values[iOuter].Name);
						// The item's Name is set to the pin name so Items.Find can locate it by
						// key when the device is deselected.
						lvi.Name						= pd.plchipPins.Values[iOuter].Name;
					}
				}
			}
			else
			{
				PlchipDevice	pd	= plchipConfig.plchip.SupportedPlchipDevices[e.Item.Text];

				if(pd.plchipPins != null)
				{
					for(int iOuter = 0;iOuter < pd.plchipPins.Count;iOuter++)
					{
						// Find returns every item with this Name. If two selected devices share a
						// pin name, deselecting one removes the rows for both.
						ListViewItem[]	lvi		= listViewVariableNames.Items.Find(pd.plchipPins.Values[iOuter].Name,false);

						if(lvi != null)
						{
							for(int iInner = 0;iInner < lvi.Length;iInner++)
							{
								lvi[iInner].Remove();
							}
						}
					}
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// A double-click on the list also routes here, with the list as sender. With no row
			// selected it returns without adding anything; otherwise it sets DialogResult so the
			// form closes, as the OK button does through its own DialogResult.
			if(sender == listViewDevices)
			{
				if(listViewDevices.SelectedItems.Count == 0)
				{
					return;
				}
				else
				{
					DialogResult	= DialogResult.OK;
				}
			}

			// devAdded collects only the devices that AddSelectedDevice accepted. Failures are
			// reported in a message box and skipped.
			List<string>		devAdded	= new List<string>();

			for(int iOuter = 0;iOuter < listViewDevices.SelectedItems.Count;iOuter++)
			{
				// Make sure we can add it to the list

				if(!plchipConfig.AddSelectedDevice(targetFunctionInfo,listViewDevices.SelectedItems[iOuter].Text,enumVariableTypes.Default))
				{
					MessageBox.Show(string.Format("ERROR Adding {0}",listViewDevices.SelectedItems[iOuter].Text));
				}
				else
				{
					devAdded.Add(listViewDevices.SelectedItems[iOuter].Text);
				}
			}

			// First display the properties of the bus devices and take them out of the list

			for(int iOuter = 0;iOuter < devAdded.Count;iOuter++)
			{
				PlchipDevice	pd					= plchipConfig.selectedPlchipDevices[devAdded[iOuter]];

				if(pd.ClassType == "Bus")
				{
					if(!DeviceTypeList.DisplayProperties(targetFunctionInfo,plchipConfig,pd))
					{
						plchipConfig.RemoveSelectedDevice(targetFunctionInfo,pd.Name);
					}
					// Bus devices leave devAdded whether or not their dialog was accepted, so the
					// second loop skips them. The decrement keeps the index on the next item. For
					// example, with [BusA, B], BusA is removed at index 0, iOuter returns to 0,
					// and B is checked next.
					devAdded.RemoveAt(iOuter);
					iOuter--;
				}
			}

			// Now display the properties of the devices that haven't been displayed and remove them if cancel

			for(int iOuter = 0;iOuter < devAdded.Count;iOuter++)
			{
				PlchipDevice	pd					= plchipConfig.selectedPlchipDevices[devAdded[iOuter]];

				// When the property dialog returns false, the device is taken back out of the
				// configuration.
				if(!DeviceTypeList.DisplayProperties(targetFunctionInfo,plchipConfig,pd))
				{
					plchipConfig.RemoveSelectedDevice(targetFunctionInfo,pd.Name);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. The OK button's click and the device list's double-click share one
		/// handler, and AcceptButton and CancelButton map Enter and Escape to OK and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			columnHeader3			= new ColumnHeader();
			buttonCancel			= new Button();
			buttonOK				= new Button();
			listViewVariableNames	= new ListView();
			groupBoxVariableNames	= new GroupBox();
			listViewDevices			= new ListView();
			columnHeader1			= new ColumnHeader();
			columnHeader2			= new ColumnHeader();
			groupBoxDevices			= new GroupBox();
			groupBoxVariableNames.SuspendLayout();
			groupBoxDevices.SuspendLayout();
			this.SuspendLayout();

			columnHeader3.Text		= "Name";
			columnHeader3.Width		= 130;

			buttonCancel.Anchor					= AnchorStyles.Bottom | AnchorStyles.Left;
			buttonCancel.DialogResult			= DialogResult.Cancel;
			buttonCancel.Location				= new Point(298, 471);
			buttonCancel.Name					= "buttonCancel";
			buttonCancel.Size					= new Size(75, 23);
			buttonCancel.TabIndex				= 7;
			buttonCancel.Text					= "Cancel";
			buttonCancel.UseVisualStyleBackColor	= true;

			buttonOK.Anchor						= AnchorStyles.Bottom | AnchorStyles.Left;
			buttonOK.DialogResult				= DialogResult.OK;
			buttonOK.Location					= new Point(133, 471);
			buttonOK.Name						= "buttonOK";
			buttonOK.Size						= new Size(75, 23);
			buttonOK.TabIndex					= 6;
			buttonOK.Text						= "OK";
			buttonOK.UseVisualStyleBackColor	= true;
			buttonOK.Click						+= new EventHandler(buttonOK_Click);

			listViewVariableNames.Anchor		= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewVariableNames.Columns.AddRange(new ColumnHeader[] { columnHeader3 });
			listViewVariableNames.Location		= new Point(6, 16);
			listViewVariableNames.Name			= "listViewVariableNames";
			listViewVariableNames.Size			= new Size(471, 118);
			listViewVariableNames.Sorting		= SortOrder.Ascending;
			listViewVariableNames.TabIndex		= 0;
			listViewVariableNames.UseCompatibleStateImageBehavior	= false;
			listViewVariableNames.View			= View.Details;

			groupBoxVariableNames.Controls.Add(listViewVariableNames);
			groupBoxVariableNames.Location		= new Point(12, 325);
			groupBoxVariableNames.Name			= "groupBoxVariableNames";
			groupBoxVariableNames.Size			= new Size(483, 140);
			groupBoxVariableNames.TabIndex		= 5;
			groupBoxVariableNames.TabStop		= false;
			groupBoxVariableNames.Text			= "Variable Names";

			listViewDevices.Anchor				= AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listViewDevices.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
			listViewDevices.FullRowSelect		= true;
			listViewDevices.HideSelection		= false;
			listViewDevices.Location			= new Point(6, 19);
			listViewDevices.Name				= "listViewDevices";
			listViewDevices.Size				= new Size(471, 282);
			listViewDevices.Sorting				= SortOrder.Ascending;
			listViewDevices.TabIndex			= 0;
			listViewDevices.UseCompatibleStateImageBehavior	= false;
			listViewDevices.View				= View.Details;
			listViewDevices.DoubleClick			+= new EventHandler(buttonOK_Click);
			listViewDevices.ItemSelectionChanged	+= new ListViewItemSelectionChangedEventHandler(listViewDevices_ItemSelectionChanged);

			columnHeader1.Text		= "Name";
			columnHeader1.Width		= 130;

			columnHeader2.Text		= "Description";
			columnHeader2.Width		= 312;

			groupBoxDevices.Controls.Add(listViewDevices);
			groupBoxDevices.Location			= new Point(12, 12);
			groupBoxDevices.Name				= "groupBoxDevices";
			groupBoxDevices.Size				= new Size(483, 307);
			groupBoxDevices.TabIndex			= 4;
			groupBoxDevices.TabStop				= false;
			groupBoxDevices.Text				= "Devices";

			this.AcceptButton					= buttonOK;
			this.AutoScaleDimensions			= new SizeF(6F, 13F);
			this.AutoScaleMode					= AutoScaleMode.Font;
			this.CancelButton					= buttonCancel;
			this.ClientSize						= new Size(507, 506);
			this.Controls.Add(buttonCancel);
			this.Controls.Add(buttonOK);
			this.Controls.Add(groupBoxVariableNames);
			this.Controls.Add(groupBoxDevices);
			this.Name							= "PlchipDevicesForm";
			this.ShowInTaskbar					= false;
			this.StartPosition					= FormStartPosition.CenterParent;
			this.Text							= "PLCHIP-PXX Devices";
			this.Load							+= new EventHandler(PlchipDevicesForm_Load);
			groupBoxVariableNames.ResumeLayout(false);
			groupBoxDevices.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
