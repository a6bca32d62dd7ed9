/*
 * A SPI device property dialog for a MAX31855 that adds a ladder variable name to the base form's
 * SPI port and chip-select choice. Once both combo boxes have a selection, a name of the form
 * TC_<port>_<select> is suggested. OK rejects names that clash with other variables, stores the
 * name under the port/select prefix, and queues an add or rename in the shared config's variable
 * lists. The static removers delete a binding only when its variable is no longer used, and they
 * can run as a check alone.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using Telvotec.LDDLL;
	using Telvotec.EZLadder.Framework.LDObjs;
	using Telvotec.EZLadder.Framework.Targets;

	internal class Max31855PropertiesForm : SPIDevicePropertiesForm
	{
		private System.ComponentModel.IContainer components;
		private Label labelCH0VarName;

		public TextBox textBoxVarName;

		internal Max31855PropertiesForm()
		{
			this.InitializeComponent();
		}

		internal Max31855PropertiesForm(TargetFunctionInfo targetFunctionInfo,_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, String spi, String cs)
			: base(targetFunctionInfo,plchipConfig, deviceSetting, plchipDevice, spi, cs)
		{
			this.InitializeComponent();

			// When spi and cs are both given, the device is an existing one: its stored name is
			// loaded and the text box is enabled. For a new device the box stays disabled until
			// both combo boxes are chosen.
			if ((spi != null) && (cs != null))
			{
				String sName;

				if (Device.GetSetting(this.deviceSetting, this.plchipDevice, this.propPrefix, "Var", out sName))
				{
					this.textBoxVarName.Text = sName;
				}

				this.textBoxVarName.Enabled = true;
			}
		}

		private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The name box is enabled only while both combo boxes have a selection.
			this.textBoxVarName.Enabled = ((this.comboBoxSpiPort.SelectedIndex >= 0)
				&& (this.comboBoxCsOutput.SelectedIndex >= 0));

			if (this.textBoxVarName.Enabled && String.IsNullOrEmpty(this.textBoxVarName.Text))
			{
				// The fixed leading characters are stripped from each combo box's text. For
				// example, "SPI1" and "GPIO7" give "TC_1_7". The box is only filled when it is
				// empty, so a typed name is kept.
				this.textBoxVarName.Text = string.Format("TC_{0}_{1}",
					this.comboBoxSpiPort.Text.Substring(3),
					this.comboBoxCsOutput.Text.Substring(4));
			}
		}

		/// <summary>
		/// Returning false with DialogResult set to None keeps the dialog open.
		/// </summary>
		protected override Boolean OnOkClicked(int spi, int cs, string prefix)
		{
			Telvotec.LDDLL.VarDef varDef;
			string oldVarName;

			String strNewVarIONum;

			if(String.IsNullOrEmpty(this.textBoxVarName.Text))
			{
				MessageBox.Show("Please set a variable");
				this.DialogResult = DialogResult.None;
				return false;
			}

			// Previously saved variable
			Device.GetSetting(this.deviceSetting, this.plchipDevice, this.propPrefix, "Var", out oldVarName);

			// check if the variable to be saved is already in use
			if (this.textBoxVarName.Text != oldVarName)
			{
				varDef = Telvotec.LDDLL.LDData.VarDef_FindName(this.targetFunctionInfo, this.textBoxVarName.Text);
				if (varDef != null)
				{
					// A name that already exists is accepted only if it is a local analog input variable
					// already bound to this port and select line. Anything else counts as a clash.
					if ((varDef.VarType != (enumVariableTypes.Analog | enumVariableTypes.Input))
						|| (varDef.VarAttrib != enumVariableAttributes.LOCAL_VAR_ATTRIB)
						|| (varDef.sIONum != string.Format("TC_{0}_{1}", this.comboBoxSpiPort.Text.Substring(3), this.comboBoxCsOutput.Text.Substring(4))))
					{
						MessageBox.Show(string.Format("Variable name already used: {0}", this.textBoxVarName.Text));
						this.DialogResult = DialogResult.None;
						return false;
					}
				}
			}

			// If the binding moved to another port or select line, the old select line is released
			// and the settings under the old prefix are deleted before anything is stored under
			// the new prefix.
			if ((this.propPrefix != null) && (this.propPrefix != prefix))
			{
				this.plchipConfig.RemoveSelectedDevice(null, this.cs);
				Device.DeleteSettings(this.deviceSetting, this.plchipDevice, this.propPrefix);
			}

			this.plchipConfig.AddSelectedDevice(this.comboBoxCsOutput.Text, enumVariableTypes.Output, true);

			// The IO number comes from the integer arguments; for example, spi 1 and cs 7 give
			// "TC_1_7".
			strNewVarIONum = string.Format("TC_{0}_{1}", spi, cs);

			Device.SetSetting(this.deviceSetting, this.plchipDevice, prefix, "Var", this.textBoxVarName.Text);

			// There are three cases. If the name exists with another IO number, the IO number is
			// queued for change. If the name is new but a variable already holds this IO number,
			// that variable is queued for rename. Otherwise a new local analog input is queued.
			varDef = Telvotec.LDDLL.LDData.VarDef_FindName(this.targetFunctionInfo, this.textBoxVarName.Text);
			if (varDef != null)
			{
				if (varDef.sIONum != strNewVarIONum)
				{
					this.plchipConfig.AddPlchipVariableRenameList(null, varDef.sName, strNewVarIONum);
				}
			}
			else
			{
				varDef = Telvotec.LDDLL.LDData.VarDef_FindIONum(this.targetFunctionInfo, strNewVarIONum);
				if (varDef != null)
				{
					this.plchipConfig.AddPlchipVariableRenameList(varDef.sName, this.textBoxVarName.Text, varDef.sIONum);
				}
				else
				{
					this.plchipConfig.AddPlchipVariableAddList(
						new PlchipConfigVariables()
						{
							VariableName = this.textBoxVarName.Text,
							ioNum = strNewVarIONum,
							VariableAttribute = enumVariableAttributes.LOCAL_VAR_ATTRIB,
							VariableType = (enumVariableTypes.Analog | enumVariableTypes.Input)
						});
				}
			}

			return true;
		}

		internal static Boolean RemoveDevice(TargetFunctionInfo targetFunctionInfo,PlchipDevice plchipDevice, DeviceSetting deviceSetting, _PlchipConfig plchipConfig, String spi, String cs, Boolean checkOkDeleteOnly)
		{
			// The prefix comes from the names; for example, "SPI1" and "GPIO7" give "1_7_".
			String prefix = spi.Substring(3) + "_" + cs.Substring(4) + "_";
			String oldVarName;

			// If a stored variable is still used, deletion is refused. When checkOkDeleteOnly is
			// true, the method only performs this check.
			if (Device.GetSetting(deviceSetting, plchipDevice, prefix, "Var", out oldVarName)
				&& Telvotec.LDDLL.LDData.VarDef_IsVarDefUsed(targetFunctionInfo, oldVarName))
			{
				MessageBox.Show(String.Format("Device can't be deleted\nVariable name is still used: {0}", oldVarName));
				return false;
			}

			if (!checkOkDeleteOnly)
			{
				// The variable definition is deleted only when a name was found.
				if (oldVarName != null)
				{
					Telvotec.LDDLL.LDData.VarDef_Delete(targetFunctionInfo, oldVarName);
				}
				Device.DeleteSettings(deviceSetting, plchipDevice, prefix);
				plchipConfig.RemoveSelectedDevice(null, cs);
			}
		
			return true;
		}

		/// <summary>
		/// Remove all devices.
		/// </summary>
		internal static Boolean RemoveAllDevices(TargetFunctionInfo targetFunctionInfo, PlchipDevice plchipDevice, DeviceSetting deviceSetting, _PlchipConfig plchipConfig, Boolean checkOkDeleteOnly)
		{
			String[] sTmp;

			// Each key is split on '_', and its second and third parts are rebuilt into port and
			// select names. The first device that cannot be removed stops the loop and returns
			// false.
			foreach (String key in deviceSetting.Keys)
			{
				sTmp = key.Split('_');
				if (RemoveDevice(targetFunctionInfo, plchipDevice, deviceSetting, plchipConfig, ("SPI" + sTmp[1]), ("GPIO" + sTmp[2]), checkOkDeleteOnly) == false)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCH0VarName = new System.Windows.Forms.Label();
			this.textBoxVarName = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(182, 140);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(66, 140);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(55, 12);
			// 
			// comboBoxCsOutput
			// 
			this.comboBoxCsOutput.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// comboBoxSpiPort
			// 
			this.comboBoxSpiPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
			// 
			// labelCH0VarName
			// 
			this.labelCH0VarName.AutoSize = true;
			this.labelCH0VarName.Location = new System.Drawing.Point(69, 107);
			this.labelCH0VarName.Name = "labelCH0VarName";
			this.labelCH0VarName.Size = new System.Drawing.Size(79, 13);
			this.labelCH0VarName.TabIndex = 23;
			this.labelCH0VarName.Text = "Variable Name:";
			// 
			// textBoxVarName
			// 
			this.textBoxVarName.Enabled = false;
			this.textBoxVarName.Location = new System.Drawing.Point(154, 104);
			this.textBoxVarName.Name = "textBoxVarName";
			this.textBoxVarName.Size = new System.Drawing.Size(100, 20);
			this.textBoxVarName.TabIndex = 22;
			// 
			// Max31855PropertiesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(322, 175);
			this.Controls.Add(this.labelCH0VarName);
			this.Controls.Add(this.textBoxVarName);
			this.Name = "Max31855PropertiesForm";
			this.Text = "MAX31855 Properties";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.textBoxVarName, 0);
			this.Controls.SetChildIndex(this.labelCH0VarName, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Windows Form Designer generated code
	}
}
