/*
 * Presents a dialog of check boxes that choose which categories a cross-reference report includes.
 * The boxes are public so the caller can read them after the dialog closes. OK closes the dialog
 * with DialogResult.OK and is also the accept button, so Enter confirms. The constructor checks
 * eight of the ten boxes, leaving retentive variables and network registers unchecked.
 */
#nullable disable warnings
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EZLadder
{
	/// <summary>
	/// Summary description for CrossReferenceReportForm.
	/// </summary>
	public class CrossReferenceReportForm : System.Windows.Forms.Form
	{
		public System.Windows.Forms.CheckBox checkBoxInput;
		public System.Windows.Forms.CheckBox checkBoxOutput;
		public System.Windows.Forms.CheckBox checkBoxFunction;
		public System.Windows.Forms.CheckBox checkBoxInternal;
		public System.Windows.Forms.CheckBox checkBoxNotUsed;
		public System.Windows.Forms.CheckBox checkBoxContactWithoutCoil;
		public System.Windows.Forms.CheckBox checkBoxCoilWithoutContact;
		private System.Windows.Forms.Button buttonOK;
		public System.Windows.Forms.CheckBox checkBoxDrumSeqTables;
		public System.Windows.Forms.CheckBox checkBoxRetentiveVariables;
		public System.Windows.Forms.CheckBox checkBoxNetworkRegisters;
		private System.ComponentModel.Container components;

		public CrossReferenceReportForm()
		{
			// If setup throws before constructed becomes true, the finally disposes the base form.
			bool constructed = false;
			try
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// The defaults are set after InitializeComponent, because the check boxes do not
				// exist before it runs.
				checkBoxInput.Checked = true;
				checkBoxOutput.Checked = true;
				checkBoxInternal.Checked = true;
				checkBoxFunction.Checked = true;
				checkBoxNotUsed.Checked = true;
				checkBoxContactWithoutCoil.Checked = true;
				checkBoxCoilWithoutContact.Checked = true;
				checkBoxDrumSeqTables.Checked = true;
				GC.KeepAlive(this);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		private void ReleaseComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Components are released only on explicit disposal; base disposal runs in finally so
			// a failure there cannot skip it.
			if (disposing)
			{
				try
				{
					ReleaseComponents();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
			else
			{
				base.Dispose(disposing);
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.checkBoxInput = new System.Windows.Forms.CheckBox();
			this.checkBoxOutput = new System.Windows.Forms.CheckBox();
			this.checkBoxFunction = new System.Windows.Forms.CheckBox();
			this.checkBoxInternal = new System.Windows.Forms.CheckBox();
			this.checkBoxNotUsed = new System.Windows.Forms.CheckBox();
			this.checkBoxContactWithoutCoil = new System.Windows.Forms.CheckBox();
			this.checkBoxCoilWithoutContact = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.checkBoxDrumSeqTables = new System.Windows.Forms.CheckBox();
			this.checkBoxRetentiveVariables = new System.Windows.Forms.CheckBox();
			this.checkBoxNetworkRegisters = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// checkBoxInput
			// 
			this.checkBoxInput.Location = new System.Drawing.Point(56, 16);
			this.checkBoxInput.Name = "checkBoxInput";
			this.checkBoxInput.TabIndex = 0;
			this.checkBoxInput.Text = "Input";
			// 
			// checkBoxOutput
			// 
			this.checkBoxOutput.Location = new System.Drawing.Point(56, 40);
			this.checkBoxOutput.Name = "checkBoxOutput";
			this.checkBoxOutput.TabIndex = 1;
			this.checkBoxOutput.Text = "Output";
			// 
			// checkBoxFunction
			// 
			this.checkBoxFunction.Location = new System.Drawing.Point(56, 88);
			this.checkBoxFunction.Name = "checkBoxFunction";
			this.checkBoxFunction.TabIndex = 3;
			this.checkBoxFunction.Text = "Function";
			// 
			// checkBoxInternal
			// 
			this.checkBoxInternal.Location = new System.Drawing.Point(56, 64);
			this.checkBoxInternal.Name = "checkBoxInternal";
			this.checkBoxInternal.TabIndex = 2;
			this.checkBoxInternal.Text = "Internal";
			// 
			// checkBoxNotUsed
			// 
			this.checkBoxNotUsed.Location = new System.Drawing.Point(56, 112);
			this.checkBoxNotUsed.Name = "checkBoxNotUsed";
			this.checkBoxNotUsed.Size = new System.Drawing.Size(140, 24);
			this.checkBoxNotUsed.TabIndex = 4;
			this.checkBoxNotUsed.Text = "Unused Variables";
			// 
			// checkBoxContactWithoutCoil
			// 
			this.checkBoxContactWithoutCoil.Location = new System.Drawing.Point(56, 136);
			this.checkBoxContactWithoutCoil.Name = "checkBoxContactWithoutCoil";
			this.checkBoxContactWithoutCoil.Size = new System.Drawing.Size(140, 24);
			this.checkBoxContactWithoutCoil.TabIndex = 5;
			this.checkBoxContactWithoutCoil.Text = "Contact Without Coil";
			// 
			// checkBoxCoilWithoutContact
			// 
			this.checkBoxCoilWithoutContact.Location = new System.Drawing.Point(56, 160);
			this.checkBoxCoilWithoutContact.Name = "checkBoxCoilWithoutContact";
			this.checkBoxCoilWithoutContact.Size = new System.Drawing.Size(140, 24);
			this.checkBoxCoilWithoutContact.TabIndex = 6;
			this.checkBoxCoilWithoutContact.Text = "Coil Without Contact";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(88, 284);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 10;
			this.buttonOK.Text = "OK";
			// 
			// checkBoxDrumSeqTables
			// 
			this.checkBoxDrumSeqTables.Location = new System.Drawing.Point(56, 184);
			this.checkBoxDrumSeqTables.Name = "checkBoxDrumSeqTables";
			this.checkBoxDrumSeqTables.Size = new System.Drawing.Size(180, 24);
			this.checkBoxDrumSeqTables.TabIndex = 7;
			this.checkBoxDrumSeqTables.Text = "Drum Sequencer Tables";
			// 
			// checkBoxRetentiveVariables
			// 
			this.checkBoxRetentiveVariables.Location = new System.Drawing.Point(56, 208);
			this.checkBoxRetentiveVariables.Name = "checkBoxRetentiveVariables";
			this.checkBoxRetentiveVariables.Size = new System.Drawing.Size(180, 24);
			this.checkBoxRetentiveVariables.TabIndex = 8;
			this.checkBoxRetentiveVariables.Text = "Retentive Variables";
			// 
			// checkBoxNetworkRegisters
			// 
			this.checkBoxNetworkRegisters.Location = new System.Drawing.Point(56, 232);
			this.checkBoxNetworkRegisters.Name = "checkBoxNetworkRegisters";
			this.checkBoxNetworkRegisters.Size = new System.Drawing.Size(180, 24);
			this.checkBoxNetworkRegisters.TabIndex = 9;
			this.checkBoxNetworkRegisters.Text = "Network Address/Register";
			// 
			// CrossReferenceReportForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(252, 313);
			this.Controls.Add(this.checkBoxNetworkRegisters);
			this.Controls.Add(this.checkBoxRetentiveVariables);
			this.Controls.Add(this.checkBoxDrumSeqTables);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBoxCoilWithoutContact);
			this.Controls.Add(this.checkBoxContactWithoutCoil);
			this.Controls.Add(this.checkBoxNotUsed);
			this.Controls.Add(this.checkBoxInternal);
			this.Controls.Add(this.checkBoxFunction);
			this.Controls.Add(this.checkBoxOutput);
			this.Controls.Add(this.checkBoxInput);
			this.Name = "CrossReferenceReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Cross Reference Report";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
