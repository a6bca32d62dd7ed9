/*
 * A dialog that lets the user assign free GPIO devices as ladder inputs or outputs and release
 * them again. Init must supply the target function and PLCHIP configuration before the form loads,
 * because the Load handler calls PopulateListViews, which reads both. Each add or remove button
 * changes the configuration at once through AddSelectedDevice or RemoveSelectedDevice, renames the
 * matching variables GPI<n> or GPO<n>, and then rebuilds all three lists from the configuration.
 * OK and Cancel only set the dialog result, so Cancel does not undo assignments already made.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LDDLL;
using Telvotec.LDDLL;
using Telvotec.Collections;
using Telvotec.Collections.Sort;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
	//------------------------------------------------------------------------------------------------------
	internal class GpioForm : Form
	{
		/// <summary>
		/// These stay null until Init runs; every list rebuild and button handler depends on them.
		/// </summary>
		TargetFunctionInfo targetFunctionInfo;
		_PlchipConfig plchipConfig;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonRemoveInputs;
		private System.Windows.Forms.Button buttonAddToOutputs;
		private System.Windows.Forms.Button buttonAddToInputs;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView listViewGpio;
		private System.Windows.Forms.ListView listViewOutputs;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListView listViewInputs;
		private System.Windows.Forms.Button buttonRemoveOutputs;
		private System.Windows.Forms.GroupBox groupBox3;

		//-----------------------------------------------------
		internal GpioForm()
		{
			InitializeComponent();
		}

		//-----------------------------------------------------
		internal void Init(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig)
		{
			this.targetFunctionInfo = targetFunctionInfo;
			this.plchipConfig = plchipConfig;
		}

		//-----------------------------------------------------
		private void GpioForm_Load(object sender, EventArgs e)
		{
			SetupListIoView(listViewInputs);
			SetupListIoView(listViewOutputs);
			// Free pins show the device name and its pin number; the input and output lists use
			// the columns from SetupListIoView instead.
			listViewGpio.Columns.Add("Name", 100, HorizontalAlignment.Left);
			listViewGpio.Columns.Add("Pin", 150, HorizontalAlignment.Left);
			PopulateListViews();
		}

		//-----------------------------------------------------
		private void PopulateListViews()
		{
			// All three lists are cleared so each call rebuilds them entirely from the current
			// configuration.
			listViewGpio.Items.Clear();
			listViewInputs.Items.Clear();
			listViewOutputs.Items.Clear();
			for (int index = 0; index < plchipConfig.plchip.supportedPlchipDevices.Count; ++index)
			{
				try
				{
					PlchipDevice plchipDevice = plchipConfig.plchip.supportedPlchipDevices.Values[index];
					if (plchipDevice.Name.StartsWith("GPIO"))
					{
						if (plchipConfig.selectedPlchipDevices.ContainsKey(plchipDevice.Name))
						{
							VarDef varDef;
							// If a selected GPIO has no variable, its selection is removed.
							// Control then falls through to the free-pin check, so the GPIO can
							// reappear as available.
							if ((varDef = LDData.VarDef_FindIONum(targetFunctionInfo, plchipDevice.Name)) == null)
							{
								plchipConfig.RemoveSelectedDevice(targetFunctionInfo, plchipDevice.Name);
							}
							else
							{
								ListViewItem listViewItem;
								// Any variable type other than Input is placed in the outputs
								// list.
								if (varDef.varType == enumVariableType.Input)
								{
									listViewItem = listViewInputs.Items.Add(varDef.sName);
								}
								else
								{
									listViewItem = listViewOutputs.Items.Add(varDef.sName);
								}
								// The second column holds the GPIO device name, which the remove
								// handlers read back to deselect the device.
								listViewItem.SubItems.Add(plchipDevice.Name);
								// Skipping ahead keeps an assigned GPIO out of the free-pin list.
								continue;
							}
						}
						// Only GPIOs whose pins are not taken by another selected device are
						// offered.
						if (!plchipConfig.IsDevicePinsUsed(plchipDevice))
						{
							ListViewItem listViewItem = listViewGpio.Items.Add(plchipDevice.Name);
							// Only the first pin entry's Pin1 is shown.
							listViewItem.SubItems.Add(plchipDevice.plchipPins.Values[0].Pin1.ToString());
						}
					}
				}
				catch (Exception)
				{
					// A device that throws while being read is left out, and the rebuild continues
					// with the rest.
					continue;
				}
			}
			// The add handlers take their next number from the last row of the inputs or outputs
			// list after this sort.
			listViewGpio.ListViewItemSorter = new ComparerAlphaNumeric();
			listViewGpio.Sort();
			listViewInputs.ListViewItemSorter = new ComparerAlphaNumeric();
			listViewInputs.Sort();
			listViewOutputs.ListViewItemSorter = new ComparerAlphaNumeric();
			listViewOutputs.Sort();
		}

		//-----------------------------------------------------
		private void SetupListIoView(ListView listView)
		{
			listView.Columns.Add("Variable Name", 100, HorizontalAlignment.Left);
			listView.Columns.Add("GPIO", 60, HorizontalAlignment.Left);
		}

		//-----------------------------------------------------
		private void buttonAddToInputs_Click(object sender, EventArgs e)
		{
			if (listViewGpio.SelectedItems.Count > 0)
			{
				int inputCounter = 0;
				if (listViewInputs.Items.Count > 0)
				{
					// The first three characters (GPI) are dropped and the rest is parsed. For
					// example, "GPI7" gives 7, so the next name is GPI8. If the parse fails,
					// TryParse leaves 0 and numbering starts at GPI0.
					string lastItemName = listViewInputs.Items[listViewInputs.Items.Count - 1].Text.Substring(3);
					if (int.TryParse(lastItemName, out inputCounter))
					{
						inputCounter = inputCounter + 1;
					}
				}
				// Each selected GPIO gets the next number in turn. With GPI7 last and two pins
				// selected, they become GPI8 and GPI9.
				for (int index = 0; index < listViewGpio.SelectedItems.Count; ++index)
				{
					// A failed add only shows a message; the variable lookup still runs, and it
					// renames anything it finds.
					if (!plchipConfig.AddSelectedDevice(targetFunctionInfo, listViewGpio.SelectedItems[index].Text, enumVariableType.Input))
					{
						System.Windows.Forms.MessageBox.Show(string.Format("ERROR Adding {0}", listViewGpio.SelectedItems[index].Text));
					}
					VarDef varDef = LDData.VarDef_FindIONum(targetFunctionInfo, listViewGpio.SelectedItems[index].Text);
					if (varDef != null)
					{
						// The type is set before renaming, so the next rebuild lists the variable
						// under Inputs.
						varDef.varType = enumVariableType.Input;
						string newVarName = string.Format("GPI{0}", inputCounter++);
						// On a name clash the variable keeps its old name, and the counter still
						// advances.
						if (!LDData.VarDef_Rename(targetFunctionInfo, ref varDef, newVarName))
						{
							System.Windows.Forms.MessageBox.Show(string.Format("ERROR Variable name already exists: {0}",newVarName));
						}
					}
				}
				PopulateListViews();
			}
		}

		//-----------------------------------------------------
		private void buttonRemoveInputs_Click(object sender, EventArgs e)
		{
			if (listViewInputs.SelectedItems.Count > 0)
			{
				for (int index = 0; index < listViewInputs.SelectedItems.Count; ++index)
				{
					// Removal is keyed by the GPIO device name in the second column, not the
					// variable name.
					if (!plchipConfig.RemoveSelectedDevice(targetFunctionInfo, listViewInputs.SelectedItems[index].SubItems[1].Text))
					{
						System.Windows.Forms.MessageBox.Show(string.Format("ERROR Removing {0}", listViewInputs.SelectedItems[index].SubItems[1].Text));
					}
				}
				PopulateListViews();
			}
		}

		//-----------------------------------------------------
		private void buttonAddToOutputs_Click(object sender, EventArgs e)
		{
			if (listViewGpio.SelectedItems.Count > 0)
			{
				// Outputs mirror the input numbering, with a GPO prefix and
				// enumVariableType.Output.
				int outputCounter = 0;
				if (listViewOutputs.Items.Count > 0)
				{
					string lastItemName = listViewOutputs.Items[listViewOutputs.Items.Count - 1].Text.Substring(3);
					if (int.TryParse(lastItemName, out outputCounter))
					{
						outputCounter = outputCounter + 1;
					}
				}
				for (int index = 0; index < listViewGpio.SelectedItems.Count; ++index)
				{
					if (!plchipConfig.AddSelectedDevice(targetFunctionInfo, listViewGpio.SelectedItems[index].Text, enumVariableType.Output))
					{
						System.Windows.Forms.MessageBox.Show(string.Format("ERROR Adding {0}", listViewGpio.SelectedItems[index].Text));
					}
					VarDef varDef = LDData.VarDef_FindIONum(targetFunctionInfo, listViewGpio.SelectedItems[index].Text);
					if (varDef != null)
					{
						varDef.varType = enumVariableType.Output;
						string newVarName = string.Format("GPO{0}", outputCounter++);
						if (!LDData.VarDef_Rename(targetFunctionInfo, ref varDef, newVarName))
						{
							System.Windows.Forms.MessageBox.Show(string.Format("ERROR Variable name already exists: {0}", newVarName));
						}
					}
				}
				PopulateListViews();
			}
		}

		//-----------------------------------------------------
		private void buttonRemoveOutputs_Click(object sender, EventArgs e)
		{
			if (listViewOutputs.SelectedItems.Count > 0)
			{
				for (int index = 0; index < listViewOutputs.SelectedItems.Count; ++index)
				{
					if (!plchipConfig.RemoveSelectedDevice(targetFunctionInfo, listViewOutputs.SelectedItems[index].SubItems[1].Text))
					{
						System.Windows.Forms.MessageBox.Show(string.Format("ERROR Removing {0}", listViewOutputs.SelectedItems[index].SubItems[1].Text));
					}
				}
				PopulateListViews();
			}
		}

		//-----------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// components is disposed only when not null, because the designer code never assigns
			// it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//-----------------------------------------------------
		private void InitializeComponent()
		{
			this.buttonRemoveInputs = new System.Windows.Forms.Button();
			this.buttonAddToOutputs = new System.Windows.Forms.Button();
			this.buttonAddToInputs = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listViewGpio = new System.Windows.Forms.ListView();
			this.listViewOutputs = new System.Windows.Forms.ListView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.listViewInputs = new System.Windows.Forms.ListView();
			this.buttonRemoveOutputs = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonRemoveInputs
			// 
			this.buttonRemoveInputs.Location = new System.Drawing.Point(228, 60);
			this.buttonRemoveInputs.Name = "buttonRemoveInputs";
			this.buttonRemoveInputs.Size = new System.Drawing.Size(105, 23);
			this.buttonRemoveInputs.TabIndex = 15;
			this.buttonRemoveInputs.Text = "Remove Input(s)";
			this.buttonRemoveInputs.UseVisualStyleBackColor = true;
			this.buttonRemoveInputs.Click += new System.EventHandler(this.buttonRemoveInputs_Click);
			// 
			// buttonAddToOutputs
			// 
			this.buttonAddToOutputs.Location = new System.Drawing.Point(228, 231);
			this.buttonAddToOutputs.Name = "buttonAddToOutputs";
			this.buttonAddToOutputs.Size = new System.Drawing.Size(105, 23);
			this.buttonAddToOutputs.TabIndex = 14;
			this.buttonAddToOutputs.Text = "Add To Outputs";
			this.buttonAddToOutputs.UseVisualStyleBackColor = true;
			this.buttonAddToOutputs.Click += new System.EventHandler(this.buttonAddToOutputs_Click);
			// 
			// buttonAddToInputs
			// 
			this.buttonAddToInputs.Location = new System.Drawing.Point(228, 31);
			this.buttonAddToInputs.Name = "buttonAddToInputs";
			this.buttonAddToInputs.Size = new System.Drawing.Size(105, 23);
			this.buttonAddToInputs.TabIndex = 13;
			this.buttonAddToInputs.Text = "Add To Inputs";
			this.buttonAddToInputs.UseVisualStyleBackColor = true;
			this.buttonAddToInputs.Click += new System.EventHandler(this.buttonAddToInputs_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(337, 424);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 12;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(148, 424);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 11;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listViewGpio);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(200, 400);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "GPIO Pins";
			// 
			// listViewGpio
			// 
			this.listViewGpio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewGpio.FullRowSelect = true;
			this.listViewGpio.HideSelection = false;
			this.listViewGpio.Location = new System.Drawing.Point(6, 19);
			this.listViewGpio.Name = "listViewGpio";
			this.listViewGpio.Size = new System.Drawing.Size(188, 375);
			this.listViewGpio.TabIndex = 0;
			this.listViewGpio.UseCompatibleStateImageBehavior = false;
			this.listViewGpio.View = System.Windows.Forms.View.Details;
			// 
			// listViewOutputs
			// 
			this.listViewOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewOutputs.FullRowSelect = true;
			this.listViewOutputs.HideSelection = false;
			this.listViewOutputs.Location = new System.Drawing.Point(6, 19);
			this.listViewOutputs.Name = "listViewOutputs";
			this.listViewOutputs.Size = new System.Drawing.Size(188, 175);
			this.listViewOutputs.TabIndex = 1;
			this.listViewOutputs.UseCompatibleStateImageBehavior = false;
			this.listViewOutputs.View = System.Windows.Forms.View.Details;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.listViewInputs);
			this.groupBox2.Location = new System.Drawing.Point(349, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(200, 200);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Inputs";
			// 
			// listViewInputs
			// 
			this.listViewInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listViewInputs.FullRowSelect = true;
			this.listViewInputs.HideSelection = false;
			this.listViewInputs.Location = new System.Drawing.Point(6, 19);
			this.listViewInputs.Name = "listViewInputs";
			this.listViewInputs.Size = new System.Drawing.Size(188, 175);
			this.listViewInputs.TabIndex = 0;
			this.listViewInputs.UseCompatibleStateImageBehavior = false;
			this.listViewInputs.View = System.Windows.Forms.View.Details;
			// 
			// buttonRemoveOutputs
			// 
			this.buttonRemoveOutputs.Location = new System.Drawing.Point(228, 260);
			this.buttonRemoveOutputs.Name = "buttonRemoveOutputs";
			this.buttonRemoveOutputs.Size = new System.Drawing.Size(105, 23);
			this.buttonRemoveOutputs.TabIndex = 16;
			this.buttonRemoveOutputs.Text = "Remove Output(s)";
			this.buttonRemoveOutputs.UseVisualStyleBackColor = true;
			this.buttonRemoveOutputs.Click += new System.EventHandler(this.buttonRemoveOutputs_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox3.Controls.Add(this.listViewOutputs);
			this.groupBox3.Location = new System.Drawing.Point(349, 212);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(200, 200);
			this.groupBox3.TabIndex = 10;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Outputs";
			// 
			// GpioForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(561, 459);
			this.Controls.Add(this.buttonRemoveInputs);
			this.Controls.Add(this.buttonAddToOutputs);
			this.Controls.Add(this.buttonAddToInputs);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonRemoveOutputs);
			this.Controls.Add(this.groupBox3);
			this.Name = "GpioForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "PLCHIP-PXX GPIO";
			this.Load += new System.EventHandler(this.GpioForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
