/*
 * Dialog that lists PWM channels. The caller reads listView1's selected items after ShowDialog
 * returns OK. OK and Cancel close the dialog through their DialogResult values.
 */
using System;

namespace VelvoVex
{
	internal unsafe partial class HCS12_TargetPwmProperties_AddChannel : System.Windows.Forms.Form
	{
		protected CHCS12PlcOnChips* m_pHCS12PlcOnChips;
		protected CLDData* m_pLdData;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.ListView listView1;
		private System.ComponentModel.Container components;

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
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(53, 192);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(165, 192);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// listView1
			// 
			this.listView1.Location = new System.Drawing.Point(8, 8);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(272, 176);
			this.listView1.TabIndex = 2;
			this.listView1.View = System.Windows.Forms.View.List;
			// 
			// HCS12_TargetPwmProperties_AddChannel
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 221);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Name = "HCS12_TargetPwmProperties_AddChannel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add PWM Channel";
			this.ResumeLayout(false);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
		}
	}
}
