/*
 * Dialog for picking HCS12 PWM channels, the 8 or 16 bit mode and the desired frequencies of
 * clocks A and B. Load copies the public frequency fields into the text boxes and replays the mode
 * handler so the limit labels and the channel list match the checked mode. Add opens the
 * add-channel dialog and passes each selected name to AddChannel. OK keeps the form open while an
 * enabled clock has no valid actual frequency. GetChannel reads the chosen channels back by index.
 */
using System;

namespace VelvoVex
{
	internal unsafe partial class HCS12_TargetPWMPropertiesForm : System.Windows.Forms.Form
	{
		public int PrescalerClockA;
		public int PrescalerClockB;
		public int ScaleClockA;
		public int ScaleClockB;
		public int PwmPeriodA;
		public int PwmPeriodB;
		/// <summary>
		/// Load reads this to fill both clock A text boxes, but only when the CLK A group is
		/// enabled.
		/// </summary>
		public double ClockAFrequency;
		public double ClockBFrequency;
		/// <summary>
		/// Raw pointer kept for the form's lifetime; buttonAdd_Click reads an int at byte offset 64
		/// from it.
		/// </summary>
		protected CHCS12_PlcOnChip_TargetFunctionInfo* m_pTargetFunctionInfo;
		public System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.Button buttonRemove;
		public System.Windows.Forms.Button buttonAdd;
		public System.Windows.Forms.ListView listViewPwmChannels;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBoxClockADesiredFreq;
		public System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox textBoxClockAActualFreq;
		public System.Windows.Forms.TextBox textBoxClockBActualFreq;
		public System.Windows.Forms.Label label3;
		public System.Windows.Forms.TextBox textBoxClockBDesiredFreq;
		public System.Windows.Forms.Label label4;
		public System.Windows.Forms.GroupBox groupBoxClkA;
		public System.Windows.Forms.GroupBox groupBoxClkB;
		public System.Windows.Forms.Label labelPwmMaxFreq;
		public System.Windows.Forms.Label labelPwmMinFreq;
		public System.Windows.Forms.RadioButton radioButton8bitPwm;
		public System.Windows.Forms.RadioButton radioButton16bitPwm;
		private System.Windows.Forms.Label labelPeriodA;
		private System.Windows.Forms.Label labelPeriodB;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HCS12_TargetPWMPropertiesForm(CHCS12_PlcOnChip_TargetFunctionInfo* pTargetFunctionInfo)
		{
			// The pointer is stored before InitializeComponent runs, so it is already set when any
			// event handler fires.
			m_pTargetFunctionInfo = pTargetFunctionInfo;
			InitializeComponent();
		}

		public string GetChannel(int nIndex)
		{
			// An index at or past the item count gives null. For item text "PWM3 ..." the fourth
			// character is '3', which gives "PWM3".
			if (nIndex < listViewPwmChannels.Items.Count)
			{
				return "PWM" + listViewPwmChannels.Items[nIndex].Text[3];
			}
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listViewPwmChannels = new System.Windows.Forms.ListView();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBoxClkA = new System.Windows.Forms.GroupBox();
			this.textBoxClockAActualFreq = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxClockADesiredFreq = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxClkB = new System.Windows.Forms.GroupBox();
			this.textBoxClockBActualFreq = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxClockBDesiredFreq = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.labelPwmMaxFreq = new System.Windows.Forms.Label();
			this.labelPwmMinFreq = new System.Windows.Forms.Label();
			this.radioButton8bitPwm = new System.Windows.Forms.RadioButton();
			this.radioButton16bitPwm = new System.Windows.Forms.RadioButton();
			this.labelPeriodA = new System.Windows.Forms.Label();
			this.labelPeriodB = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.groupBoxClkA.SuspendLayout();
			this.groupBoxClkB.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(37, 434);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(178, 434);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listViewPwmChannels);
			this.groupBox1.Controls.Add(this.buttonRemove);
			this.groupBox1.Controls.Add(this.buttonAdd);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 160);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "PWM Channels";
			// 
			// listViewPwmChannels
			// 
			this.listViewPwmChannels.Location = new System.Drawing.Point(8, 16);
			this.listViewPwmChannels.Name = "listViewPwmChannels";
			this.listViewPwmChannels.Size = new System.Drawing.Size(168, 136);
			this.listViewPwmChannels.TabIndex = 0;
			this.listViewPwmChannels.UseCompatibleStateImageBehavior = false;
			this.listViewPwmChannels.View = System.Windows.Forms.View.List;
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(184, 56);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 2;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(184, 24);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBoxClkA
			// 
			this.groupBoxClkA.Controls.Add(this.textBoxClockAActualFreq);
			this.groupBoxClkA.Controls.Add(this.label2);
			this.groupBoxClkA.Controls.Add(this.textBoxClockADesiredFreq);
			this.groupBoxClkA.Controls.Add(this.label1);
			this.groupBoxClkA.Enabled = false;
			this.groupBoxClkA.Location = new System.Drawing.Point(12, 262);
			this.groupBoxClkA.Name = "groupBoxClkA";
			this.groupBoxClkA.Size = new System.Drawing.Size(272, 80);
			this.groupBoxClkA.TabIndex = 1;
			this.groupBoxClkA.TabStop = false;
			this.groupBoxClkA.Text = "CLK A";
			// 
			// textBoxClockAActualFreq
			// 
			this.textBoxClockAActualFreq.Location = new System.Drawing.Point(160, 48);
			this.textBoxClockAActualFreq.Name = "textBoxClockAActualFreq";
			this.textBoxClockAActualFreq.ReadOnly = true;
			this.textBoxClockAActualFreq.Size = new System.Drawing.Size(100, 20);
			this.textBoxClockAActualFreq.TabIndex = 1;
			this.textBoxClockAActualFreq.TabStop = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Actual Frequency (Hz):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxClockADesiredFreq
			// 
			this.textBoxClockADesiredFreq.Location = new System.Drawing.Point(160, 16);
			this.textBoxClockADesiredFreq.Name = "textBoxClockADesiredFreq";
			this.textBoxClockADesiredFreq.Size = new System.Drawing.Size(100, 20);
			this.textBoxClockADesiredFreq.TabIndex = 0;
			this.textBoxClockADesiredFreq.TextChanged += new System.EventHandler(this.textBoxClockADesiredFreq_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Desired Frequency (Hz):";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBoxClkB
			// 
			this.groupBoxClkB.Controls.Add(this.textBoxClockBActualFreq);
			this.groupBoxClkB.Controls.Add(this.label3);
			this.groupBoxClkB.Controls.Add(this.textBoxClockBDesiredFreq);
			this.groupBoxClkB.Controls.Add(this.label4);
			this.groupBoxClkB.Enabled = false;
			this.groupBoxClkB.Location = new System.Drawing.Point(12, 348);
			this.groupBoxClkB.Name = "groupBoxClkB";
			this.groupBoxClkB.Size = new System.Drawing.Size(272, 80);
			this.groupBoxClkB.TabIndex = 2;
			this.groupBoxClkB.TabStop = false;
			this.groupBoxClkB.Text = "CLK B";
			// 
			// textBoxClockBActualFreq
			// 
			this.textBoxClockBActualFreq.Location = new System.Drawing.Point(160, 48);
			this.textBoxClockBActualFreq.Name = "textBoxClockBActualFreq";
			this.textBoxClockBActualFreq.ReadOnly = true;
			this.textBoxClockBActualFreq.Size = new System.Drawing.Size(100, 20);
			this.textBoxClockBActualFreq.TabIndex = 1;
			this.textBoxClockBActualFreq.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Actual Frequency (Hz):";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxClockBDesiredFreq
			// 
			this.textBoxClockBDesiredFreq.Location = new System.Drawing.Point(160, 16);
			this.textBoxClockBDesiredFreq.Name = "textBoxClockBDesiredFreq";
			this.textBoxClockBDesiredFreq.Size = new System.Drawing.Size(100, 20);
			this.textBoxClockBDesiredFreq.TabIndex = 0;
			this.textBoxClockBDesiredFreq.TextChanged += new System.EventHandler(this.textBoxClockBDesiredFreq_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Desired Frequency (Hz):";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelPwmMaxFreq
			// 
			this.labelPwmMaxFreq.Location = new System.Drawing.Point(12, 220);
			this.labelPwmMaxFreq.Name = "labelPwmMaxFreq";
			this.labelPwmMaxFreq.Size = new System.Drawing.Size(152, 16);
			this.labelPwmMaxFreq.TabIndex = 5;
			this.labelPwmMaxFreq.Text = "Max Frequency:";
			// 
			// labelPwmMinFreq
			// 
			this.labelPwmMinFreq.Location = new System.Drawing.Point(12, 236);
			this.labelPwmMinFreq.Name = "labelPwmMinFreq";
			this.labelPwmMinFreq.Size = new System.Drawing.Size(152, 16);
			this.labelPwmMinFreq.TabIndex = 6;
			this.labelPwmMinFreq.Text = "Min Frequency:";
			// 
			// radioButton8bitPwm
			// 
			this.radioButton8bitPwm.AutoSize = true;
			this.radioButton8bitPwm.Checked = true;
			this.radioButton8bitPwm.Location = new System.Drawing.Point(16, 174);
			this.radioButton8bitPwm.Name = "radioButton8bitPwm";
			this.radioButton8bitPwm.Size = new System.Drawing.Size(163, 17);
			this.radioButton8bitPwm.TabIndex = 0;
			this.radioButton8bitPwm.TabStop = true;
			this.radioButton8bitPwm.Text = "8 bit PWM (up to 8 channels)";
			this.radioButton8bitPwm.UseVisualStyleBackColor = true;
			this.radioButton8bitPwm.CheckedChanged += new System.EventHandler(this.radioButtonPwm_CheckedChanged);
			// 
			// radioButton16bitPwm
			// 
			this.radioButton16bitPwm.AutoSize = true;
			this.radioButton16bitPwm.Location = new System.Drawing.Point(16, 197);
			this.radioButton16bitPwm.Name = "radioButton16bitPwm";
			this.radioButton16bitPwm.Size = new System.Drawing.Size(169, 17);
			this.radioButton16bitPwm.TabIndex = 1;
			this.radioButton16bitPwm.Text = "16 bit PWM (up to 4 channels)";
			this.radioButton16bitPwm.UseVisualStyleBackColor = true;
			this.radioButton16bitPwm.CheckedChanged += new System.EventHandler(this.radioButtonPwm_CheckedChanged);
			// 
			// labelPeriodA
			// 
			this.labelPeriodA.AutoSize = true;
			this.labelPeriodA.Location = new System.Drawing.Point(170, 220);
			this.labelPeriodA.Name = "labelPeriodA";
			this.labelPeriodA.Size = new System.Drawing.Size(60, 13);
			this.labelPeriodA.TabIndex = 7;
			this.labelPeriodA.Text = "Resolution:";
			// 
			// labelPeriodB
			// 
			this.labelPeriodB.AutoSize = true;
			this.labelPeriodB.Location = new System.Drawing.Point(170, 239);
			this.labelPeriodB.Name = "labelPeriodB";
			this.labelPeriodB.Size = new System.Drawing.Size(60, 13);
			this.labelPeriodB.TabIndex = 8;
			this.labelPeriodB.Text = "Resolution:";
			// 
			// HCS12_TargetPWMPropertiesForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(291, 466);
			this.Controls.Add(this.labelPeriodB);
			this.Controls.Add(this.labelPeriodA);
			this.Controls.Add(this.radioButton16bitPwm);
			this.Controls.Add(this.radioButton8bitPwm);
			this.Controls.Add(this.labelPwmMinFreq);
			this.Controls.Add(this.labelPwmMaxFreq);
			this.Controls.Add(this.groupBoxClkA);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxClkB);
			this.Name = "HCS12_TargetPWMPropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PWM Properties";
			this.Load += new System.EventHandler(this.HCS12_TargetPWMPropertiesForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBoxClkA.ResumeLayout(false);
			this.groupBoxClkA.PerformLayout();
			this.groupBoxClkB.ResumeLayout(false);
			this.groupBoxClkB.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			// The second argument passes the current 16 bit choice to the add-channel dialog.
			HCS12_TargetPwmProperties_AddChannel dialog = new HCS12_TargetPwmProperties_AddChannel(*(int*)((byte*)m_pTargetFunctionInfo + 64), radioButton16bitPwm.Checked);
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// Nothing is added on Cancel. On OK, every selected name goes through AddChannel
				// in selection order.
				for (int i = 0; i < dialog.listView1.SelectedItems.Count; i++)
				{
					AddChannel(dialog.listView1.SelectedItems[i].Text);
				}
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Both clock groups start disabled in InitializeComponent, so each check runs only
			// after that group is enabled.
			if (groupBoxClkA.Enabled)
			{
				if (string.Compare(textBoxClockAActualFreq.Text, "INVALID FREQ") == 0 || textBoxClockAActualFreq.Text.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show("Please select a valid frequency for CLK A");
					// buttonOK's DialogResult is OK, so resetting it to None here keeps the dialog
					// open after the message.
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}
			if (groupBoxClkB.Enabled)
			{
				if (string.Compare(textBoxClockBActualFreq.Text, "INVALID FREQ") == 0 || textBoxClockBActualFreq.Text.Length == 0)
				{
					System.Windows.Forms.MessageBox.Show("Please select a valid frequency for CLK B");
					this.DialogResult = System.Windows.Forms.DialogResult.None;
				}
			}
		}

		private void HCS12_TargetPWMPropertiesForm_Load(object sender, System.EventArgs e)
		{
			if (groupBoxClkA.Enabled)
			{
				// "F3" gives three decimals, for example 1.5 becomes "1.500".
				textBoxClockADesiredFreq.Text = ClockAFrequency.ToString("F3");
				textBoxClockAActualFreq.Text = ClockAFrequency.ToString("F3");
			}
			if (groupBoxClkB.Enabled)
			{
				textBoxClockBDesiredFreq.Text = ClockBFrequency.ToString("F3");
				textBoxClockBActualFreq.Text = ClockBFrequency.ToString("F3");
			}
			// The handler is passed the checked button because it acts only when the sender is
			// also checked.
			if (radioButton16bitPwm.Checked)
			{
				radioButtonPwm_CheckedChanged(radioButton16bitPwm, null);
			}
			else
			{
				radioButtonPwm_CheckedChanged(radioButton8bitPwm, null);
			}
		}

		private void radioButtonPwm_CheckedChanged(object sender, System.EventArgs e)
		{
			// CheckedChanged fires on both buttons, the one being cleared and the one being set;
			// the Checked test makes only the newly set one take effect.
			if (sender == radioButton8bitPwm && radioButton8bitPwm.Checked)
			{
				labelPwmMinFreq.Text = "Min Frequency: 1.500 Hz";
				labelPwmMaxFreq.Text = "Max Frequency: 48.000 KHz";
			}
			else if (sender == radioButton16bitPwm && radioButton16bitPwm.Checked)
			{
				labelPwmMinFreq.Text = "Min Frequency: 3.000 Hz";
				labelPwmMaxFreq.Text = "Max Frequency: 6.000 MHz";
				// In 16 bit mode the even channels PWM0, PWM2, PWM4 and PWM6 are removed from the
				// list.
				RemoveChannel("PWM0");
				RemoveChannel("PWM2");
				RemoveChannel("PWM4");
				RemoveChannel("PWM6");
			}
			// Both desired-frequency handlers are run again after every mode change, including the
			// call from Load.
			textBoxClockADesiredFreq_TextChanged(null, null);
			textBoxClockBDesiredFreq_TextChanged(null, null);
		}
	}
}
