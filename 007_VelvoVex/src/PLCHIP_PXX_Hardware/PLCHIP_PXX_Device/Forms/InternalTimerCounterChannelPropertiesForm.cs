/*
 * Edits a timer/counter channel's properties in a modal dialog backed by a per-device settings
 * store. The constructor fills the drop-downs from enum strings and loads the stored Mode, the
 * sub-mode matching it, and the Pin. When OK is clicked, the handler validates the choices and
 * writes them back through Device.SetSetting. It also keeps the configuration's list of selected
 * devices in step with the chosen pin. Any failed check sets DialogResult to None, which keeps the
 * dialog open.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using LDDLL = Telvotec.LDDLL;
	using Util = Telvotec.Util;

	#region InternalTimerCounterChannelPropertiesForm
	partial class InternalTimerCounterChannelPropertiesForm : Form
	{
		/// <summary>
		/// Identifies the function whose selected-device entries are added and removed when the pin
		/// changes.
		/// </summary>
		protected LDDLL.TargetFunctionInfo targetFunctionInfo;
		protected _PlchipConfig plchipConfig;
		/// <summary>
		/// Settings store read and written through Device.GetSetting/SetSetting, keyed by
		/// plchipDevice and a setting name.
		/// </summary>
		protected LDDLL.DeviceSetting deviceSetting;
		protected PlchipDevice plchipDevice;

		/// <summary>
		/// Leaves all four fields null, so the event handlers, which dereference them, only work
		/// after the other constructor.
		/// </summary>
		internal InternalTimerCounterChannelPropertiesForm()
		{
			this.InitializeComponent();
		}

		internal InternalTimerCounterChannelPropertiesForm(LDDLL.TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, LDDLL.DeviceSetting deviceSetting, PlchipDevice plchipDevice)
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig = plchipConfig;
			this.deviceSetting = deviceSetting;
			this.plchipDevice = plchipDevice;

			this.InitializeComponent();

			this.Text = plchipDevice.Name + " Properties";

			// The counter combo is filled from CaptureMode, which matches the "CaptureMode" key it
			// is later read from and saved to.
			this.comboBoxMode.Items.AddRange(Util.StringEnum.GetStrings(typeof(TimerCounter.Mode)));
			this.comboBoxTimerMode.Items.AddRange(Util.StringEnum.GetStrings(typeof(TimerCounter.TimerMode)));
			this.comboBoxCounterCountMode.Items.AddRange(Util.StringEnum.GetStrings(typeof(TimerCounter.CaptureMode)));

			string str;
			if (Device.GetSetting(deviceSetting, plchipDevice, "Mode", out str))
			{
				// Mode is loaded first because the switch below parses it to decide which sub-mode
				// key to read. Setting Text on a DropDownList selects the matching item and raises
				// SelectedIndexChanged.
				this.comboBoxMode.Text = str;

				// Only Timer and Counter load a sub-mode, so any other mode restores nothing
				// beyond Mode and Pin.
				switch ((TimerCounter.Mode)Util.StringEnum.Parse(typeof(TimerCounter.Mode), this.comboBoxMode.Text))
				{
					case TimerCounter.Mode.Timer:
						if (Device.GetSetting(this.deviceSetting, this.plchipDevice, "TimerMode", out str))
							this.comboBoxTimerMode.Text = str;
						break;

					case TimerCounter.Mode.Counter:
						if (Device.GetSetting(this.deviceSetting, this.plchipDevice, "CaptureMode", out str))
							this.comboBoxCounterCountMode.Text = str;
						break;
				}
			}

			// Selecting the stored pin here raises comboBoxPin_SelectedIndexChanged, which shows
			// its pin-number label.
			if (Device.GetSetting(this.deviceSetting, this.plchipDevice, "Pin", out str))
				this.comboBoxPin.Text = str;
		}

		#region EventHandlers
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// buttonOK's DialogResult is OK, so each rejection resets it to None to stop the
			// dialog from closing.
			if (this.comboBoxMode.Text.Length == 0)
			{
				MessageBox.Show("Please select a mode");
				this.DialogResult = DialogResult.None;
				return;
			}

			if (this.groupBoxPin.Visible && this.comboBoxPin.Text.Length == 0)
			{
				MessageBox.Show("Please select a pin");
				this.DialogResult = DialogResult.None;
				return;
			}

			TimerCounter.Mode mode = (TimerCounter.Mode)Util.StringEnum.Parse(typeof(TimerCounter.Mode), this.comboBoxMode.Text);

			switch (mode)
			{
				case TimerCounter.Mode.Timer:
					if (this.comboBoxTimerMode.Text.Length == 0)
					{
						MessageBox.Show("Please select a timer mode");
						this.DialogResult = DialogResult.None;
						return;
					}
					else
						Device.SetSetting(this.deviceSetting, this.plchipDevice, "TimerMode", this.comboBoxTimerMode.Text);
					break;

				case TimerCounter.Mode.Counter:
					if (this.comboBoxCounterCountMode.Text.Length == 0)
					{
						MessageBox.Show("Please select a counter mode");
						this.DialogResult = DialogResult.None;
						return;
					}
					else
						Device.SetSetting(this.deviceSetting, this.plchipDevice, "CaptureMode", this.comboBoxCounterCountMode.Text);
					break;
			}

			// Example: stored pin "A", new pin "B". The code removes "A", saves "B", then adds B's
			// device. If the pin is unchanged, nothing is removed or added. If adding fails, Pin
			// is saved as null and the dialog stays open.
			if (this.groupBoxPin.Visible)
			{
				string previousPin;
				if (Device.GetSetting(this.deviceSetting, this.plchipDevice, "Pin", out previousPin) && previousPin.Length > 0 && previousPin != this.comboBoxPin.Text)
					this.plchipConfig.RemoveSelectedDevice(this.targetFunctionInfo, previousPin);

				Device.SetSetting(this.deviceSetting, this.plchipDevice, "Pin", this.comboBoxPin.Text);

				if (previousPin != this.comboBoxPin.Text)
				{
					PlchipDevice plchipDevice = this.plchipConfig.plchip.supportedPlchipDevices[this.comboBoxPin.Text];
					if (!this.plchipConfig.AddSelectedDevice(this.targetFunctionInfo, plchipDevice, LDDLL.enumVariableType.Internal))
					{
						MessageBox.Show(String.Format("ERROR Selecting {0}", plchipDevice.Name));
						Device.SetSetting(this.deviceSetting, this.plchipDevice, "Pin", null);
						this.DialogResult = DialogResult.None;
						return;
					}
				}
			}
			else
			{
				// With the pin group hidden, any stored pin is released from the configuration and
				// the Pin setting is cleared.
				string previousPin;
				if (Device.GetSetting(this.deviceSetting, this.plchipDevice, "Pin", out previousPin))
				{
					if (previousPin.Length > 0 && previousPin != this.comboBoxPin.Text)
						this.plchipConfig.RemoveSelectedDevice(this.targetFunctionInfo, previousPin);

					Device.SetSetting(this.deviceSetting, this.plchipDevice, "Pin", null);
				}
			}

			// Mode is written only after every check and pin update succeeds, so an early return
			// leaves the stored Mode unchanged.
			Device.SetSetting(this.deviceSetting, this.plchipDevice, "Mode", this.comboBoxMode.Text);
		}

		private void comboBoxPin_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The ContainsKey check prevents a lookup failure when the text is empty or not a
			// supported device name.
			if (!String.IsNullOrEmpty(this.comboBoxPin.Text) && this.plchipConfig.plchip.supportedPlchipDevices.ContainsKey(this.comboBoxPin.Text))
			{
				// The label shows Pin1 of the first entry in the device's plchipPins values.
				this.labelPinNumber.Text = String.Format("Pin {0}", this.plchipConfig.plchip.supportedPlchipDevices[this.comboBoxPin.Text].plchipPins.Values[0].Pin1);
				this.labelPinNumber.Visible = true;
			}
			else
				this.labelPinNumber.Visible = false;
		}
		#endregion EventHandlers

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxMode;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
		private System.Windows.Forms.GroupBox groupBoxTimerMode;
		private System.Windows.Forms.ComboBox comboBoxTimerMode;
		private System.Windows.Forms.GroupBox groupBoxCounterMode;
		private System.Windows.Forms.ComboBox comboBoxCounterCountMode;
		private System.Windows.Forms.GroupBox groupBoxPin;
		private System.Windows.Forms.ComboBox comboBoxPin;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBoxFreeRunningTimerMode;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelPinNumber;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// All option group boxes and the pin-number label start hidden. Only the OK button's click
		/// is handled here. Cancel closes the dialog through its DialogResult alone.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxMode = new System.Windows.Forms.ComboBox();
			this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.groupBoxFreeRunningTimerMode = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBoxTimerMode = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBoxTimerMode = new System.Windows.Forms.ComboBox();
			this.groupBoxCounterMode = new System.Windows.Forms.GroupBox();
			this.comboBoxCounterCountMode = new System.Windows.Forms.ComboBox();
			this.groupBoxPin = new System.Windows.Forms.GroupBox();
			this.labelPinNumber = new System.Windows.Forms.Label();
			this.comboBoxPin = new System.Windows.Forms.ComboBox();
			this.flowLayoutPanel.SuspendLayout();
			this.groupBoxFreeRunningTimerMode.SuspendLayout();
			this.groupBoxTimerMode.SuspendLayout();
			this.groupBoxCounterMode.SuspendLayout();
			this.groupBoxPin.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(240, 292);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(98, 292);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(37, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Mode:";
			// 
			// comboBoxMode
			// 
			this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMode.FormattingEnabled = true;
			this.comboBoxMode.Location = new System.Drawing.Point(55, 12);
			this.comboBoxMode.Name = "comboBoxMode";
			this.comboBoxMode.Size = new System.Drawing.Size(163, 21);
			this.comboBoxMode.TabIndex = 1;
			this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Controls.Add(this.groupBoxFreeRunningTimerMode);
			this.flowLayoutPanel.Controls.Add(this.groupBoxTimerMode);
			this.flowLayoutPanel.Controls.Add(this.groupBoxCounterMode);
			this.flowLayoutPanel.Controls.Add(this.groupBoxPin);
			this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.flowLayoutPanel.Location = new System.Drawing.Point(12, 39);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(388, 247);
			this.flowLayoutPanel.TabIndex = 7;
			// 
			// groupBoxFreeRunningTimerMode
			// 
			this.groupBoxFreeRunningTimerMode.Controls.Add(this.label3);
			this.groupBoxFreeRunningTimerMode.Location = new System.Drawing.Point(3, 3);
			this.groupBoxFreeRunningTimerMode.Name = "groupBoxFreeRunningTimerMode";
			this.groupBoxFreeRunningTimerMode.Size = new System.Drawing.Size(385, 52);
			this.groupBoxFreeRunningTimerMode.TabIndex = 0;
			this.groupBoxFreeRunningTimerMode.TabStop = false;
			this.groupBoxFreeRunningTimerMode.Text = "Free Running Timer Mode";
			this.groupBoxFreeRunningTimerMode.Visible = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(222, 22);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(115, 13);
			this.label3.TabIndex = 5;
			this.label3.Text = "1 MHz reference clock";
			// 
			// groupBoxTimerMode
			// 
			this.groupBoxTimerMode.Controls.Add(this.label2);
			this.groupBoxTimerMode.Controls.Add(this.comboBoxTimerMode);
			this.groupBoxTimerMode.Location = new System.Drawing.Point(3, 61);
			this.groupBoxTimerMode.Name = "groupBoxTimerMode";
			this.groupBoxTimerMode.Size = new System.Drawing.Size(385, 52);
			this.groupBoxTimerMode.TabIndex = 1;
			this.groupBoxTimerMode.TabStop = false;
			this.groupBoxTimerMode.Text = "Timer Mode";
			this.groupBoxTimerMode.Visible = false;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(222, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(121, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "18 MHz reference clock";
			// 
			// comboBoxTimerMode
			// 
			this.comboBoxTimerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTimerMode.FormattingEnabled = true;
			this.comboBoxTimerMode.Location = new System.Drawing.Point(40, 19);
			this.comboBoxTimerMode.Name = "comboBoxTimerMode";
			this.comboBoxTimerMode.Size = new System.Drawing.Size(163, 21);
			this.comboBoxTimerMode.TabIndex = 3;
			// 
			// groupBoxCounterMode
			// 
			this.groupBoxCounterMode.Controls.Add(this.comboBoxCounterCountMode);
			this.groupBoxCounterMode.Location = new System.Drawing.Point(3, 119);
			this.groupBoxCounterMode.Name = "groupBoxCounterMode";
			this.groupBoxCounterMode.Size = new System.Drawing.Size(385, 52);
			this.groupBoxCounterMode.TabIndex = 2;
			this.groupBoxCounterMode.TabStop = false;
			this.groupBoxCounterMode.Text = "Counter Mode";
			this.groupBoxCounterMode.Visible = false;
			// 
			// comboBoxCounterCountMode
			// 
			this.comboBoxCounterCountMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCounterCountMode.FormattingEnabled = true;
			this.comboBoxCounterCountMode.Location = new System.Drawing.Point(40, 19);
			this.comboBoxCounterCountMode.Name = "comboBoxCounterCountMode";
			this.comboBoxCounterCountMode.Size = new System.Drawing.Size(163, 21);
			this.comboBoxCounterCountMode.TabIndex = 4;
			// 
			// groupBoxPin
			// 
			this.groupBoxPin.Controls.Add(this.labelPinNumber);
			this.groupBoxPin.Controls.Add(this.comboBoxPin);
			this.groupBoxPin.Location = new System.Drawing.Point(3, 177);
			this.groupBoxPin.Name = "groupBoxPin";
			this.groupBoxPin.Size = new System.Drawing.Size(385, 52);
			this.groupBoxPin.TabIndex = 3;
			this.groupBoxPin.TabStop = false;
			this.groupBoxPin.Text = "Pin";
			this.groupBoxPin.Visible = false;
			// 
			// labelPinNumber
			// 
			this.labelPinNumber.AutoSize = true;
			this.labelPinNumber.Location = new System.Drawing.Point(222, 22);
			this.labelPinNumber.Name = "labelPinNumber";
			this.labelPinNumber.Size = new System.Drawing.Size(35, 13);
			this.labelPinNumber.TabIndex = 6;
			this.labelPinNumber.Text = "label4";
			this.labelPinNumber.Visible = false;
			// 
			// comboBoxPin
			// 
			this.comboBoxPin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPin.FormattingEnabled = true;
			this.comboBoxPin.Location = new System.Drawing.Point(40, 19);
			this.comboBoxPin.Name = "comboBoxPin";
			this.comboBoxPin.Size = new System.Drawing.Size(163, 21);
			this.comboBoxPin.Sorted = true;
			this.comboBoxPin.TabIndex = 5;
			this.comboBoxPin.SelectedIndexChanged += new System.EventHandler(this.comboBoxPin_SelectedIndexChanged);
			// 
			// InternalTimerCounterChannelPropertiesForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(412, 327);
			this.Controls.Add(this.flowLayoutPanel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxMode);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Name = "InternalTimerCounterChannelPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Properties";
			this.flowLayoutPanel.ResumeLayout(false);
			this.groupBoxFreeRunningTimerMode.ResumeLayout(false);
			this.groupBoxFreeRunningTimerMode.PerformLayout();
			this.groupBoxTimerMode.ResumeLayout(false);
			this.groupBoxTimerMode.PerformLayout();
			this.groupBoxCounterMode.ResumeLayout(false);
			this.groupBoxPin.ResumeLayout(false);
			this.groupBoxPin.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Windows Form Designer generated code
	}
	#endregion InternalTimerCounterChannelPropertiesForm
}
