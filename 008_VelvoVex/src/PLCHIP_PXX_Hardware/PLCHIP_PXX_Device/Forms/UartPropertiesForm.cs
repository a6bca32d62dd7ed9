/*
 * Dialog that edits one UART device's settings, held as string pairs in a DeviceSetting
 * dictionary. The constructor fills the combo boxes from the Uart enums. It narrows the comm modes
 * and RTS GPIO candidates using the base target's supported-device entry for the device name, then
 * loads stored values or defaults. The OK handler checks the buffer sizes and RTS pin, writes the
 * values back, reserves or releases the RTS pin in plchipConfig, and passes the flow-control
 * choice to Uart.SetPropertyUseFlowControl. Changing the comm mode toggles the RTS pin box and the
 * flow-control checkbox.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	public class UartPropertiesForm : Form
	{
		private System.ComponentModel.IContainer components;
		private ComboBox comboBoxDataBits;
		private Label label5;
		private ComboBox comboBoxBaudRate;
		private Label label4;
		private ComboBox comboBoxParity;
		private Label label1;
		private Button buttonCancel;
		private Button buttonOK;
		private ComboBox comboBoxStopBits;
		private Label label2;
		private ComboBox comboBoxCommMode;
		private Label label3;
		private Label labelRtsGpioPin;
		private ComboBox comboBoxRtsGpioPin;
		private CheckBox checkBoxEnableStBuffers;
		private Panel panelStBuffers;
		private TextBox textBoxStTxBufSize;
		private Label label7;
		private TextBox textBoxStRxBufSize;
		private Label label6;
		
		internal PlchipDevice plchipDevice;
		protected Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting;
		protected VelvoVex.PLCHIP_PXX_Hardware._PlchipConfig plchipConfig;
		protected Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo;
		private CheckBox checkBoxEnableFlowControl;
		/// <summary>
		/// Cleared by the constructor when a flow-control pin is already in use; while false,
		/// comm-mode changes no longer enable the flow-control checkbox.
		/// </summary>
		internal bool allowEnableHwFlowControl = true;

		public UartPropertiesForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}

		internal UartPropertiesForm(
			Telvotec.LDDLL.TargetFunctionInfo targetFunctionInfo, 
			VelvoVex.PLCHIP_PXX_Hardware._PlchipConfig plchipConfig, 
			Telvotec.EZLadder.Framework.Targets.DeviceSetting deviceSetting, 
			PlchipDevice plchipDevice
		)
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig = plchipConfig;
			this.plchipDevice = plchipDevice;
			this.deviceSetting = deviceSetting;
			// Read before InitializeComponent; it may be null, which the check below handles by
			// leaving both allow-lists null.
			Telvotec.EZLadder.Framework.Targets.Target baseTarget = this.targetFunctionInfo.BaseTarget;
			InitializeComponent();
			this.Text = plchipDevice.Name + " Properties";
			// Fill data into combboxes
			comboBoxParity.Items.AddRange(Enum.GetNames(typeof(Uart.Parity)));
			AddComboxItems(Enum.GetValues(typeof(Uart.DataBits)), comboBoxDataBits);
			AddComboxItems(Enum.GetValues(typeof(Uart.StopBits)), comboBoxStopBits);
			AddComboxItems(Enum.GetValues(typeof(Uart.BaudRate)), comboBoxBaudRate);
			string[] commModes = Telvotec.Util.StringEnum.GetStrings(typeof(Uart.UartMode));
			List<string> allowedCommModes = null;
			List<string> allowedRtsGpioPins_Clone = null;
			string selectedRtsGpioPin = null;
			if(
				(baseTarget != null) && 
				(baseTarget.TargetSupportedDevices != null) &&
				(baseTarget.TargetSupportedDevices.ContainsKey(plchipDevice.Name)) &&
				(baseTarget.TargetSupportedDevices[plchipDevice.Name] != null)
			)
			{
				if(baseTarget.TargetSupportedDevices[plchipDevice.Name].ContainsKey("Options"))
				{
					// "Options" is a comma-separated list of comm-mode strings; entries are not
					// trimmed, so each must match a mode string exactly, spaces included.
					allowedCommModes = baseTarget.TargetSupportedDevices[plchipDevice.Name]["Options"].Split(new char[]{','}).ToList<string>();
				}
				if(baseTarget.TargetSupportedDevices[plchipDevice.Name].ContainsKey("RTS"))
				{
					string[] allowedRtsGpioPins = baseTarget.TargetSupportedDevices[plchipDevice.Name]["RTS"].Split(new char[]{','});
					// RTS entries are bare pin numbers, prefixed here to match combo items, e.g.
					// "3,5" becomes "GPIO3" and "GPIO5".
					allowedRtsGpioPins_Clone = allowedRtsGpioPins.Select((string s) => {return "GPIO" + s;}).ToList<string>();
				}
			}
			// Only modes starting with "RS-" are offered; with no "Options" list every such mode
			// is added.
			for(int i = 0 ; i < commModes.Length ; i++)
			{
				if(commModes[i].StartsWith("RS-") == true)
				{
					if((allowedCommModes == null) || (allowedCommModes.Contains(commModes[i])))
					{
						comboBoxCommMode.Items.Add(commModes[i]);
					}
				}
			}
			// The stored pin is passed on so the candidate list can be built around the current
			// choice.
			if(this.deviceSetting.ContainsKey("RtsGpioPin"))
			{
				selectedRtsGpioPin = this.deviceSetting["RtsGpioPin"];
			}
			if(allowedRtsGpioPins_Clone == null)
			{
				this.plchipConfig.GetUnusedGpioPins(comboBoxRtsGpioPin, selectedRtsGpioPin);
			}
			else
			{
				this.plchipConfig.GetUnusedGpioPins(comboBoxRtsGpioPin, selectedRtsGpioPin, allowedRtsGpioPins_Clone);
			}
			if(this.deviceSetting.ContainsKey("Parity"))
			{
				comboBoxParity.Text = this.deviceSetting["Parity"];
			}
			else
			{
				comboBoxParity.SelectedIndex = 0;
			}
			if(this.deviceSetting.ContainsKey("DataBits"))
			{
				comboBoxDataBits.Text = this.deviceSetting["DataBits"];
			}
			else
			{
				comboBoxDataBits.Text = "8";
			}
			if(this.deviceSetting.ContainsKey("StopBits"))
			{
				comboBoxStopBits.Text = this.deviceSetting["StopBits"];
			}
			else
			{
				comboBoxStopBits.Text = "1";
			}
			if(this.deviceSetting.ContainsKey("BaudRate"))
			{
				comboBoxBaudRate.Text = this.deviceSetting["BaudRate"];
			}
			else
			{
				comboBoxBaudRate.Text = "9600";
			}
			if(this.deviceSetting.ContainsKey("CommMode"))
			{
				comboBoxCommMode.Text = this.deviceSetting["CommMode"];
			}
			// Covers both a missing setting and a stored mode not in the filtered list; this
			// expects at least one mode to have passed the filter. Changing the selection fires
			// comboBoxCommMode_SelectedIndexChanged, which sets comboBoxRtsGpioPin.Enabled before
			// the check below reads it.
			if(string.IsNullOrEmpty(comboBoxCommMode.Text))
			{
				comboBoxCommMode.SelectedIndex = 0;
			}
						
			if(comboBoxRtsGpioPin.Enabled)
			{
				if(this.deviceSetting.ContainsKey("RtsGpioPin"))
				{
					// Added if absent so the stored pin can be selected in the drop-down-only
					// list.
					if(comboBoxRtsGpioPin.Items.Contains(this.deviceSetting["RtsGpioPin"]) == false)
					{
						comboBoxRtsGpioPin.Items.Add(this.deviceSetting["RtsGpioPin"]);
					}
					comboBoxRtsGpioPin.Text = this.deviceSetting["RtsGpioPin"];
				}
			}
			if(this.deviceSetting.ContainsKey("StBuffersEnabled"))
			{
				// Stored as bool.ToString(), so "True" or "False" is compared without case.
				// Checking the box fires the handler that enables the size panel.
				checkBoxEnableStBuffers.Checked = this.deviceSetting["StBuffersEnabled"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase);
				if(checkBoxEnableStBuffers.Checked)
				{
					if(this.deviceSetting.ContainsKey("StRxBufSize"))
					{
						textBoxStRxBufSize.Text = this.deviceSetting["StRxBufSize"];
					}
					if(this.deviceSetting.ContainsKey("StTxBufSize"))
					{
						textBoxStTxBufSize.Text = this.deviceSetting["StTxBufSize"];
					}
				}
			}
			// The checkbox appears only when the chip lists a companion device named
			// "<name>_FlowControl".
			if(this.plchipConfig.plchip.SupportedPlchipDevices.ContainsKey(plchipDevice.Name + "_FlowControl"))
			{
				if(this.deviceSetting.ContainsKey("CtsRtsHdwFlwCtrEnabled"))
				{
					this.checkBoxEnableFlowControl.Checked = this.deviceSetting["CtsRtsHdwFlwCtrEnabled"].Equals(true.ToString(), StringComparison.OrdinalIgnoreCase);
					// A stored choice enables the box even if the comm-mode handler disabled it
					// above, until the mode is changed again.
					this.checkBoxEnableFlowControl.Enabled = true;
				}
				else
				{
					PlchipDevice flowControlPlchipDevice = this.plchipConfig.plchip.SupportedPlchipDevices[plchipDevice.Name + "_FlowControl"];
					if(flowControlPlchipDevice != null)
					{
						// Any one flow-control pin already present in plchipUsedPins locks the
						// option off.
						for(int i = 0 ; i < flowControlPlchipDevice.plchipPins.Count ; i++)
						{
							if(this.plchipConfig.plchipUsedPins.ContainsKey(flowControlPlchipDevice.plchipPins.Keys[i]))
							{
								this.allowEnableHwFlowControl = false;
								this.checkBoxEnableFlowControl.Checked = false;
								this.checkBoxEnableFlowControl.Enabled = false;
								this.allowEnableHwFlowControl = false;
								break;
							}
						}
					}
				}
				this.checkBoxEnableFlowControl.Visible = true;
			}
		}

		/// <summary>
		/// Each enum value is unboxed as int, so the enum must be int-backed or the cast throws. A
		/// member whose value is 9600 becomes the item "9600".
		/// </summary>
		private void AddComboxItems(Array items, ComboBox comboBox)
		{
			for(int i = 0 ; i < items.Length ; i++)
			{
				comboBox.Items.Add(((int)items.GetValue(i)).ToString());
			}
		}
		
		/// <summary>
		/// The OK button has no DialogResult of its own: setting None keeps the dialog open after a
		/// failed check, and OK at the end closes it.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if(this.checkBoxEnableStBuffers.Checked)
			{
				int result;
				// Non-numeric, zero and negative sizes fail: "abc", "0" and "-4" are rejected,
				// "256" passes. All checks run before any write, so a rejection leaves
				// deviceSetting unchanged.
				if(int.TryParse(this.textBoxStRxBufSize.Text, out result) == false || (result <= 0))
				{
					MessageBox.Show("Invalid ST Receive Buffer Size");
					this.DialogResult = DialogResult.None;
					return;
				}
				if(int.TryParse(this.textBoxStTxBufSize.Text, out result) == false || (result <= 0))
				{
					MessageBox.Show("Invalid ST Transmit Buffer Size");
					this.DialogResult = DialogResult.None;
					return;
				}
			}
			// A pin is required whenever the box is enabled, i.e. for any mode other than RS-232.
			if(this.comboBoxRtsGpioPin.Enabled && (this.comboBoxRtsGpioPin.Text.Length == 0))
			{
				MessageBox.Show("Please set RTS GPIO Pin.");
				this.DialogResult = DialogResult.None;
				return;
			}
			deviceSetting["Parity"] = comboBoxParity.Text;
			deviceSetting["DataBits"] = comboBoxDataBits.Text;
			deviceSetting["StopBits"] = comboBoxStopBits.Text;
			deviceSetting["BaudRate"] = comboBoxBaudRate.Text;
			deviceSetting["CommMode"] = comboBoxCommMode.Text;
			if(this.comboBoxRtsGpioPin.Enabled)
			{
				// When the pin changed, the old pin's reservation is released before the new one
				// is registered as an output.
				if(this.deviceSetting.ContainsKey("RtsGpioPin") && (this.deviceSetting["RtsGpioPin"] != this.comboBoxRtsGpioPin.Text))
				{
					this.plchipConfig.RemoveSelectedDevice(null, this.deviceSetting["RtsGpioPin"]);
				}
				this.deviceSetting["RtsGpioPin"] = this.comboBoxRtsGpioPin.Text;
				this.plchipConfig.AddSelectedDevice(null, this.deviceSetting["RtsGpioPin"], Telvotec.EZLadder.Framework.LDObjs.enumVariableTypes.Output);
			}
			else if(this.deviceSetting.ContainsKey("RtsGpioPin"))
			{
				this.plchipConfig.RemoveSelectedDevice(null, this.deviceSetting["RtsGpioPin"]);
				this.deviceSetting.Remove("RtsGpioPin");
			}
						
			deviceSetting["StBuffersEnabled"] = this.checkBoxEnableStBuffers.Checked.ToString();
			// When buffers are disabled, earlier sizes stay in deviceSetting; only the enabled
			// flag changes to "False".
			if(this.checkBoxEnableStBuffers.Checked)
			{
				deviceSetting["StRxBufSize"] = this.textBoxStRxBufSize.Text;
				deviceSetting["StTxBufSize"] = this.textBoxStTxBufSize.Text;
			}
			// When the checkbox is hidden it was never checked, so false is passed.
			Uart.SetPropertyUseFlowControl(
				this.targetFunctionInfo, 
				this.plchipConfig, 
				this.plchipDevice.Name, 
				this.checkBoxEnableFlowControl.Checked
			);
			this.DialogResult = DialogResult.OK;
		}

		private void comboBoxCommMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// RS-232 disables the RTS pin box and allows flow control; every other mode does the
			// reverse.
			bool commModeIsRS2332 = (comboBoxCommMode.Text == Telvotec.Util.StringEnum.GetStringValue(Uart.UartMode.RS_232));
			this.comboBoxRtsGpioPin.Enabled = !commModeIsRS2332;
			if(this.allowEnableHwFlowControl)
			{
				this.checkBoxEnableFlowControl.Enabled = commModeIsRS2332;
			}
		}

		private void checkBoxEnableStBuffers_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps the size boxes editable only while ST buffers are enabled; the OK checks read
			// them under the same condition.
			this.panelStBuffers.Enabled = this.checkBoxEnableStBuffers.Checked;
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBoxDataBits = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxBaudRate = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBoxParity = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.comboBoxStopBits = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxCommMode = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labelRtsGpioPin = new System.Windows.Forms.Label();
			this.comboBoxRtsGpioPin = new System.Windows.Forms.ComboBox();
			this.checkBoxEnableStBuffers = new System.Windows.Forms.CheckBox();
			this.panelStBuffers = new System.Windows.Forms.Panel();
			this.textBoxStTxBufSize = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textBoxStRxBufSize = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.checkBoxEnableFlowControl = new System.Windows.Forms.CheckBox();
			this.panelStBuffers.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxDataBits
			// 
			this.comboBoxDataBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDataBits.Location = new System.Drawing.Point(114, 40);
			this.comboBoxDataBits.Name = "comboBoxDataBits";
			this.comboBoxDataBits.Size = new System.Drawing.Size(121, 21);
			this.comboBoxDataBits.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 39);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 20);
			this.label5.TabIndex = 13;
			this.label5.Text = "Data Bits:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxBaudRate
			// 
			this.comboBoxBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxBaudRate.Location = new System.Drawing.Point(114, 94);
			this.comboBoxBaudRate.Name = "comboBoxBaudRate";
			this.comboBoxBaudRate.Size = new System.Drawing.Size(121, 21);
			this.comboBoxBaudRate.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 93);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 20);
			this.label4.TabIndex = 10;
			this.label4.Text = "Baud Rate:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxParity
			// 
			this.comboBoxParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParity.Location = new System.Drawing.Point(114, 12);
			this.comboBoxParity.Name = "comboBoxParity";
			this.comboBoxParity.Size = new System.Drawing.Size(121, 21);
			this.comboBoxParity.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 20);
			this.label1.TabIndex = 9;
			this.label1.Text = "Parity:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(175, 290);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.Location = new System.Drawing.Point(42, 290);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// comboBoxStopBits
			// 
			this.comboBoxStopBits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxStopBits.Location = new System.Drawing.Point(114, 67);
			this.comboBoxStopBits.Name = "comboBoxStopBits";
			this.comboBoxStopBits.Size = new System.Drawing.Size(121, 21);
			this.comboBoxStopBits.TabIndex = 14;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 66);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 20);
			this.label2.TabIndex = 15;
			this.label2.Text = "Stop Bits:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxCommMode
			// 
			this.comboBoxCommMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCommMode.FormattingEnabled = true;
			this.comboBoxCommMode.Location = new System.Drawing.Point(114, 121);
			this.comboBoxCommMode.Name = "comboBoxCommMode";
			this.comboBoxCommMode.Size = new System.Drawing.Size(121, 21);
			this.comboBoxCommMode.TabIndex = 0;
			this.comboBoxCommMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxCommMode_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 20);
			this.label3.TabIndex = 16;
			this.label3.Text = "Comm Mode:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelRtsGpioPin
			// 
			this.labelRtsGpioPin.Location = new System.Drawing.Point(8, 147);
			this.labelRtsGpioPin.Name = "labelRtsGpioPin";
			this.labelRtsGpioPin.Size = new System.Drawing.Size(100, 20);
			this.labelRtsGpioPin.TabIndex = 18;
			this.labelRtsGpioPin.Text = "RTS GPIO Pin:";
			this.labelRtsGpioPin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxRtsGpioPin
			// 
			this.comboBoxRtsGpioPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRtsGpioPin.Enabled = false;
			this.comboBoxRtsGpioPin.FormattingEnabled = true;
			this.comboBoxRtsGpioPin.Location = new System.Drawing.Point(114, 148);
			this.comboBoxRtsGpioPin.Name = "comboBoxRtsGpioPin";
			this.comboBoxRtsGpioPin.Size = new System.Drawing.Size(121, 21);
			this.comboBoxRtsGpioPin.TabIndex = 17;
			// 
			// checkBoxEnableStBuffers
			// 
			this.checkBoxEnableStBuffers.AutoSize = true;
			this.checkBoxEnableStBuffers.Location = new System.Drawing.Point(12, 200);
			this.checkBoxEnableStBuffers.Name = "checkBoxEnableStBuffers";
			this.checkBoxEnableStBuffers.Size = new System.Drawing.Size(112, 17);
			this.checkBoxEnableStBuffers.TabIndex = 19;
			this.checkBoxEnableStBuffers.Text = "Enable ST Buffers";
			this.checkBoxEnableStBuffers.UseVisualStyleBackColor = true;
			this.checkBoxEnableStBuffers.CheckedChanged += new System.EventHandler(this.checkBoxEnableStBuffers_CheckedChanged);
			// 
			// panelStBuffers
			// 
			this.panelStBuffers.Controls.Add(this.textBoxStTxBufSize);
			this.panelStBuffers.Controls.Add(this.label7);
			this.panelStBuffers.Controls.Add(this.textBoxStRxBufSize);
			this.panelStBuffers.Controls.Add(this.label6);
			this.panelStBuffers.Enabled = false;
			this.panelStBuffers.Location = new System.Drawing.Point(12, 222);
			this.panelStBuffers.Name = "panelStBuffers";
			this.panelStBuffers.Size = new System.Drawing.Size(269, 57);
			this.panelStBuffers.TabIndex = 20;
			// 
			// textBoxStTxBufSize
			// 
			this.textBoxStTxBufSize.Location = new System.Drawing.Point(113, 29);
			this.textBoxStTxBufSize.Name = "textBoxStTxBufSize";
			this.textBoxStTxBufSize.Size = new System.Drawing.Size(55, 20);
			this.textBoxStTxBufSize.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(3, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 13);
			this.label7.TabIndex = 2;
			this.label7.Text = "Transmit Buffer Size:";
			// 
			// textBoxStRxBufSize
			// 
			this.textBoxStRxBufSize.Location = new System.Drawing.Point(113, 3);
			this.textBoxStRxBufSize.Name = "textBoxStRxBufSize";
			this.textBoxStRxBufSize.Size = new System.Drawing.Size(55, 20);
			this.textBoxStRxBufSize.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 13);
			this.label6.TabIndex = 0;
			this.label6.Text = "Receive Buffer Size:";
			// 
			// checkBoxEnableFlowControl
			// 
			this.checkBoxEnableFlowControl.AutoSize = true;
			this.checkBoxEnableFlowControl.Location = new System.Drawing.Point(12, 177);
			this.checkBoxEnableFlowControl.Name = "checkBoxEnableFlowControl";
			this.checkBoxEnableFlowControl.Size = new System.Drawing.Size(220, 17);
			this.checkBoxEnableFlowControl.TabIndex = 21;
			this.checkBoxEnableFlowControl.Text = "Enable CTS/RTS Hardware Flow Control";
			this.checkBoxEnableFlowControl.UseVisualStyleBackColor = true;
			this.checkBoxEnableFlowControl.Visible = false;
			// 
			// UartPropertiesForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(293, 324);
			this.Controls.Add(this.checkBoxEnableFlowControl);
			this.Controls.Add(this.panelStBuffers);
			this.Controls.Add(this.checkBoxEnableStBuffers);
			this.Controls.Add(this.labelRtsGpioPin);
			this.Controls.Add(this.comboBoxRtsGpioPin);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.comboBoxCommMode);
			this.Controls.Add(this.comboBoxStopBits);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.comboBoxDataBits);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBoxBaudRate);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.comboBoxParity);
			this.Controls.Add(this.label1);
			this.Name = "UartPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uart Properties";
			this.panelStBuffers.ResumeLayout(false);
			this.panelStBuffers.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
