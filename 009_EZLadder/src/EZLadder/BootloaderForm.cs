/*
 * Shows the current target's settings in a bootloader dialog and lets the user pick a .dat update
 * file. It also holds native pointers to a serial link and to target function info, both handed in
 * by the caller. On load it calls GetTargetInfo to fill the target fields, and after a file is
 * chosen it calls GetUpdateFileInfo. The native buffer pData starts null. It is released and reset
 * to null when a new file is chosen, when the form closes and on explicit disposal, so each
 * release checks for null first.
 */
#nullable disable warnings
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace EZLadder
{
	/// <summary>
	/// Summary description for Bootloader.
	/// </summary>
	public partial class BootloaderForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Neither this pointer nor m_pTargetFunctionInfo is freed by this form's dispose or close
		/// paths.
		/// </summary>
		protected unsafe CSerial* m_pSerial;
		protected unsafe byte* pData;
		protected int FileLen;
		protected int FileStart;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxFileTarget;
		private System.Windows.Forms.TextBox textBoxFileVersion;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxTarget;
		private System.Windows.Forms.TextBox textBoxVersion;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonRestartTarger;
        private Label label6;
        private TextBox textBoxBootloaderVersion;
        private Button buttonEraseUserProgram;
		private System.Windows.Forms.TextBox textBoxSerialNumber;
		private System.Windows.Forms.Label labelSerialNumber;
		private System.Windows.Forms.Button buttonUpdateTarget;
		protected unsafe CTargetFunctionInfo* m_pTargetFunctionInfo;
		private System.ComponentModel.Container components;

		/// <summary>
		/// If InitializeComponent throws, constructed stays false and the finally disposes the base
		/// form, so partly created controls are released.
		/// </summary>
		public unsafe BootloaderForm(CSerial* pSerial, CTargetFunctionInfo* pTargetFunctionInfo)
		{
			bool constructed = false;
			try {
				m_pSerial = pSerial;
				m_pTargetFunctionInfo = pTargetFunctionInfo;
				pData = null;
				InitializeComponent();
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

        /// <summary>
        /// GC.KeepAlive keeps the form reachable until the native buffer and components have been
        /// released.
        /// </summary>
        unsafe private void _Dispose()
        {
            if (pData != null)
            {
                Module1.delete(pData, 1u);
                pData = null;
            }
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool _Explicit)
		{
            // Only explicit disposal touches the native buffer and components; the finalizer path
            // goes straight to the base class.
            if (_Explicit)
            {
                try
                {
                    _Dispose();
                }
                finally
                {
                    // Base disposal sits in finally so it still runs if releasing the buffer or
                    // components throws.
                    base.Dispose(_Explicit);
                }
            }
            else
            {
                base.Dispose(_Explicit);
            }
        }


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxTarget = new System.Windows.Forms.TextBox();
			this.textBoxVersion = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelSerialNumber = new System.Windows.Forms.Label();
			this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.textBoxBootloaderVersion = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textBoxFileName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxFileVersion = new System.Windows.Forms.TextBox();
			this.textBoxFileTarget = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonUpdateTarget = new System.Windows.Forms.Button();
			this.buttonRestartTarger = new System.Windows.Forms.Button();
			this.buttonEraseUserProgram = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(56, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Target:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxTarget
			// 
			this.textBoxTarget.Location = new System.Drawing.Point(120, 24);
			this.textBoxTarget.Name = "textBoxTarget";
			this.textBoxTarget.ReadOnly = true;
			this.textBoxTarget.Size = new System.Drawing.Size(176, 20);
			this.textBoxTarget.TabIndex = 1;
			// 
			// textBoxVersion
			// 
			this.textBoxVersion.Location = new System.Drawing.Point(120, 48);
			this.textBoxVersion.Name = "textBoxVersion";
			this.textBoxVersion.ReadOnly = true;
			this.textBoxVersion.Size = new System.Drawing.Size(100, 20);
			this.textBoxVersion.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(56, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Version:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelSerialNumber);
			this.groupBox1.Controls.Add(this.textBoxSerialNumber);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.textBoxBootloaderVersion);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.textBoxTarget);
			this.groupBox1.Controls.Add(this.textBoxVersion);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(440, 128);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Current Target Settings";
			// 
			// labelSerialNumber
			// 
			this.labelSerialNumber.Location = new System.Drawing.Point(8, 96);
			this.labelSerialNumber.Name = "labelSerialNumber";
			this.labelSerialNumber.Size = new System.Drawing.Size(104, 24);
			this.labelSerialNumber.TabIndex = 6;
			this.labelSerialNumber.Text = "Serial Number:";
			this.labelSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelSerialNumber.Visible = false;
			// 
			// textBoxSerialNumber
			// 
			this.textBoxSerialNumber.Location = new System.Drawing.Point(120, 96);
			this.textBoxSerialNumber.Name = "textBoxSerialNumber";
			this.textBoxSerialNumber.ReadOnly = true;
			this.textBoxSerialNumber.Size = new System.Drawing.Size(100, 20);
			this.textBoxSerialNumber.TabIndex = 7;
			this.textBoxSerialNumber.Visible = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 72);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 24);
			this.label6.TabIndex = 4;
			this.label6.Text = "Bootloader Version:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxBootloaderVersion
			// 
			this.textBoxBootloaderVersion.Location = new System.Drawing.Point(120, 72);
			this.textBoxBootloaderVersion.Name = "textBoxBootloaderVersion";
			this.textBoxBootloaderVersion.ReadOnly = true;
			this.textBoxBootloaderVersion.Size = new System.Drawing.Size(100, 20);
			this.textBoxBootloaderVersion.TabIndex = 5;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.buttonBrowse);
			this.groupBox2.Controls.Add(this.textBoxFileName);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.textBoxFileVersion);
			this.groupBox2.Controls.Add(this.textBoxFileTarget);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Location = new System.Drawing.Point(8, 144);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(440, 152);
			this.groupBox2.TabIndex = 5;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Upload File";
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(352, 56);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 2;
			this.buttonBrowse.Text = "Browse";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textBoxFileName
			// 
			this.textBoxFileName.Location = new System.Drawing.Point(88, 24);
			this.textBoxFileName.Name = "textBoxFileName";
			this.textBoxFileName.ReadOnly = true;
			this.textBoxFileName.Size = new System.Drawing.Size(344, 20);
			this.textBoxFileName.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 16);
			this.label3.TabIndex = 0;
			this.label3.Text = "FileName:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(24, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "Target:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBoxFileVersion
			// 
			this.textBoxFileVersion.Location = new System.Drawing.Point(88, 120);
			this.textBoxFileVersion.Name = "textBoxFileVersion";
			this.textBoxFileVersion.ReadOnly = true;
			this.textBoxFileVersion.Size = new System.Drawing.Size(100, 20);
			this.textBoxFileVersion.TabIndex = 7;
			// 
			// textBoxFileTarget
			// 
			this.textBoxFileTarget.Location = new System.Drawing.Point(88, 96);
			this.textBoxFileTarget.Name = "textBoxFileTarget";
			this.textBoxFileTarget.ReadOnly = true;
			this.textBoxFileTarget.Size = new System.Drawing.Size(176, 20);
			this.textBoxFileTarget.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(24, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Version:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// buttonUpdateTarget
			// 
			this.buttonUpdateTarget.Location = new System.Drawing.Point(164, 312);
			this.buttonUpdateTarget.Name = "buttonUpdateTarget";
			this.buttonUpdateTarget.Size = new System.Drawing.Size(128, 23);
			this.buttonUpdateTarget.TabIndex = 6;
			this.buttonUpdateTarget.Text = "Update Target";
			this.buttonUpdateTarget.Click += new System.EventHandler(this.buttonUpdateTarget_Click);
			// 
			// buttonRestartTarger
			// 
			this.buttonRestartTarger.Location = new System.Drawing.Point(320, 312);
			this.buttonRestartTarger.Name = "buttonRestartTarger";
			this.buttonRestartTarger.Size = new System.Drawing.Size(128, 23);
			this.buttonRestartTarger.TabIndex = 7;
			this.buttonRestartTarger.Text = "Restart Target";
			this.buttonRestartTarger.Click += new System.EventHandler(this.buttonRestartTarger_Click);
			// 
			// buttonEraseUserProgram
			// 
			this.buttonEraseUserProgram.Location = new System.Drawing.Point(8, 312);
			this.buttonEraseUserProgram.Name = "buttonEraseUserProgram";
			this.buttonEraseUserProgram.Size = new System.Drawing.Size(128, 23);
			this.buttonEraseUserProgram.TabIndex = 8;
			this.buttonEraseUserProgram.Text = "Erase User Program";
			this.buttonEraseUserProgram.Click += new System.EventHandler(this.buttonEraseUserProgram_Click);
			// 
			// BootloaderForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 342);
			this.Controls.Add(this.buttonEraseUserProgram);
			this.Controls.Add(this.buttonRestartTarger);
			this.Controls.Add(this.buttonUpdateTarget);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.KeyPreview = true;
			this.Name = "BootloaderForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Bootloader";
			this.Load += new System.EventHandler(this.BootloaderForm_Load);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BootloaderForm_KeyUp);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BootloaderForm_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);


		}
		#endregion

		private void BootloaderForm_Load(object sender, System.EventArgs e)
		{
			GetTargetInfo();
		}

		unsafe private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog FileName = new OpenFileDialog();
			string format;

			// For example, with the executable in folder D and target text X, the dialog starts at
			// D\Kernel\X.dat if that file exists; otherwise it suggests only X.dat.
			if (File.Exists(format = string.Format("{0}\\Kernel\\{1}.dat", Path.GetDirectoryName(Application.ExecutablePath), textBoxTarget.Text)))
			{
				FileName.FileName = format;
			}
			else
			{
				string str;
				FileName.FileName = string.Format(str = "{0}.dat", textBoxTarget.Text);
			}
            FileName.Filter = "EZ Ladder Update Files|*.dat||";
			// Cancelling leaves the earlier file name and buffer as they were.
			if (FileName.ShowDialog() == DialogResult.OK)
			{
				// The previous file's buffer is freed before the new file is read, so stale data
				// is not kept alongside the new selection.
				if (pData != null)
				{
					Module1.delete(pData, 1u);
					pData = null;
				}
				textBoxFileName.Text = FileName.FileName;
				GetUpdateFileInfo();
			}
		}

		private void BootloaderForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			unsafe {
				// Freeing here and nulling the pointer makes the later _Dispose call skip this
				// buffer.
				if (pData != null)
				{
					Module1.delete(pData, 1u);
					pData = null;
				}
			}
		}
	}
}
