namespace Telvotec.Communications.TelvotecBootloader
{
    partial class TelvotecBootloaderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected System.Windows.Forms.Button buttonEraseUserProgram;
        protected System.Windows.Forms.Button buttonRestartTarget;
        protected System.Windows.Forms.Button buttonUpdateTarget;
        protected System.Windows.Forms.GroupBox groupBoxUploadFile;
        protected System.Windows.Forms.TextBox textBoxUploadKernelVersion;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.Button buttonBrowse;
        protected System.Windows.Forms.TextBox textBoxUploadTarget;
        protected System.Windows.Forms.TextBox textBoxUploadFilename;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.GroupBox groupBoxCurrentTargetSettings;
        protected System.Windows.Forms.Button buttonSetSerialNumber;
        protected System.Windows.Forms.TextBox textBoxSerialNumber;
        protected System.Windows.Forms.Label label7;
        protected System.Windows.Forms.TextBox textBoxCurrentKernelVersion;
        protected System.Windows.Forms.TextBox textBoxCurrentBootloaderVersion;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.TextBox textBoxCurrentTargetName;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Button buttonTargetOptions;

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
            this.buttonEraseUserProgram = new System.Windows.Forms.Button();
            this.buttonRestartTarget = new System.Windows.Forms.Button();
            this.buttonUpdateTarget = new System.Windows.Forms.Button();
            this.groupBoxUploadFile = new System.Windows.Forms.GroupBox();
            this.textBoxUploadKernelVersion = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxUploadTarget = new System.Windows.Forms.TextBox();
            this.textBoxUploadFilename = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxCurrentTargetSettings = new System.Windows.Forms.GroupBox();
            this.buttonTargetOptions = new System.Windows.Forms.Button();
            this.buttonSetSerialNumber = new System.Windows.Forms.Button();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxCurrentKernelVersion = new System.Windows.Forms.TextBox();
            this.textBoxCurrentBootloaderVersion = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxCurrentTargetName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxUploadFile.SuspendLayout();
            this.groupBoxCurrentTargetSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonEraseUserProgram
            // 
            this.buttonEraseUserProgram.Location = new System.Drawing.Point(49, 274);
            this.buttonEraseUserProgram.Name = "buttonEraseUserProgram";
            this.buttonEraseUserProgram.Size = new System.Drawing.Size(116, 23);
            this.buttonEraseUserProgram.TabIndex = 9;
            this.buttonEraseUserProgram.Text = "Erase User Program";
            this.buttonEraseUserProgram.UseVisualStyleBackColor = true;
            this.buttonEraseUserProgram.Click += new System.EventHandler(this.buttonEraseUserProgram_Click);
            // 
            // buttonRestartTarget
            // 
            this.buttonRestartTarget.Location = new System.Drawing.Point(328, 274);
            this.buttonRestartTarget.Name = "buttonRestartTarget";
            this.buttonRestartTarget.Size = new System.Drawing.Size(116, 23);
            this.buttonRestartTarget.TabIndex = 8;
            this.buttonRestartTarget.Text = "Restart Target";
            this.buttonRestartTarget.UseVisualStyleBackColor = true;
            this.buttonRestartTarget.Click += new System.EventHandler(this.buttonRestartTarget_Click);
            // 
            // buttonUpdateTarget
            // 
            this.buttonUpdateTarget.Location = new System.Drawing.Point(188, 274);
            this.buttonUpdateTarget.Name = "buttonUpdateTarget";
            this.buttonUpdateTarget.Size = new System.Drawing.Size(116, 23);
            this.buttonUpdateTarget.TabIndex = 7;
            this.buttonUpdateTarget.Text = "Update Target";
            this.buttonUpdateTarget.UseVisualStyleBackColor = true;
            this.buttonUpdateTarget.Click += new System.EventHandler(this.buttonUpdateTarget_Click);
            // 
            // groupBoxUploadFile
            // 
            this.groupBoxUploadFile.Controls.Add(this.textBoxUploadKernelVersion);
            this.groupBoxUploadFile.Controls.Add(this.label5);
            this.groupBoxUploadFile.Controls.Add(this.buttonBrowse);
            this.groupBoxUploadFile.Controls.Add(this.textBoxUploadTarget);
            this.groupBoxUploadFile.Controls.Add(this.textBoxUploadFilename);
            this.groupBoxUploadFile.Controls.Add(this.label6);
            this.groupBoxUploadFile.Controls.Add(this.label4);
            this.groupBoxUploadFile.Location = new System.Drawing.Point(12, 139);
            this.groupBoxUploadFile.Name = "groupBoxUploadFile";
            this.groupBoxUploadFile.Size = new System.Drawing.Size(469, 129);
            this.groupBoxUploadFile.TabIndex = 6;
            this.groupBoxUploadFile.TabStop = false;
            this.groupBoxUploadFile.Text = "Upload File";
            // 
            // textBoxUploadKernelVersion
            // 
            this.textBoxUploadKernelVersion.Location = new System.Drawing.Point(127, 103);
            this.textBoxUploadKernelVersion.Name = "textBoxUploadKernelVersion";
            this.textBoxUploadKernelVersion.ReadOnly = true;
            this.textBoxUploadKernelVersion.Size = new System.Drawing.Size(121, 20);
            this.textBoxUploadKernelVersion.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(43, 106);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Kernel Version:";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(388, 45);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxUploadTarget
            // 
            this.textBoxUploadTarget.Location = new System.Drawing.Point(127, 77);
            this.textBoxUploadTarget.Name = "textBoxUploadTarget";
            this.textBoxUploadTarget.ReadOnly = true;
            this.textBoxUploadTarget.Size = new System.Drawing.Size(224, 20);
            this.textBoxUploadTarget.TabIndex = 7;
            // 
            // textBoxUploadFilename
            // 
            this.textBoxUploadFilename.Location = new System.Drawing.Point(127, 19);
            this.textBoxUploadFilename.Name = "textBoxUploadFilename";
            this.textBoxUploadFilename.ReadOnly = true;
            this.textBoxUploadFilename.Size = new System.Drawing.Size(336, 20);
            this.textBoxUploadFilename.TabIndex = 3;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(80, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Target:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(69, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Filename:";
            // 
            // groupBoxCurrentTargetSettings
            // 
            this.groupBoxCurrentTargetSettings.Controls.Add(this.buttonTargetOptions);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.buttonSetSerialNumber);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.textBoxSerialNumber);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.label7);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.textBoxCurrentKernelVersion);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.textBoxCurrentBootloaderVersion);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.label3);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.label2);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.textBoxCurrentTargetName);
            this.groupBoxCurrentTargetSettings.Controls.Add(this.label1);
            this.groupBoxCurrentTargetSettings.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCurrentTargetSettings.Name = "groupBoxCurrentTargetSettings";
            this.groupBoxCurrentTargetSettings.Size = new System.Drawing.Size(469, 121);
            this.groupBoxCurrentTargetSettings.TabIndex = 5;
            this.groupBoxCurrentTargetSettings.TabStop = false;
            this.groupBoxCurrentTargetSettings.Text = "Current Target Settings";
            // 
            // buttonTargetOptions
            // 
            this.buttonTargetOptions.Location = new System.Drawing.Point(363, 93);
            this.buttonTargetOptions.Name = "buttonTargetOptions";
            this.buttonTargetOptions.Size = new System.Drawing.Size(100, 23);
            this.buttonTargetOptions.TabIndex = 10;
            this.buttonTargetOptions.Text = "Target Options";
            this.buttonTargetOptions.UseVisualStyleBackColor = true;
            this.buttonTargetOptions.Click += new System.EventHandler(this.buttonTargetOptions_Click);
            // 
            // buttonSetSerialNumber
            // 
            this.buttonSetSerialNumber.Location = new System.Drawing.Point(254, 94);
            this.buttonSetSerialNumber.Name = "buttonSetSerialNumber";
            this.buttonSetSerialNumber.Size = new System.Drawing.Size(75, 23);
            this.buttonSetSerialNumber.TabIndex = 8;
            this.buttonSetSerialNumber.Text = "Set";
            this.buttonSetSerialNumber.UseVisualStyleBackColor = true;
            this.buttonSetSerialNumber.Visible = false;
            this.buttonSetSerialNumber.Click += new System.EventHandler(this.buttonSetSerialNumber_Click);
            // 
            // textBoxSerialNumber
            // 
            this.textBoxSerialNumber.Location = new System.Drawing.Point(127, 96);
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.ReadOnly = true;
            this.textBoxSerialNumber.Size = new System.Drawing.Size(121, 20);
            this.textBoxSerialNumber.TabIndex = 7;
            this.textBoxSerialNumber.Enter += new System.EventHandler(this.textBoxSerialNumber_Enter);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(43, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(76, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Serial Number:";
            // 
            // textBoxCurrentKernelVersion
            // 
            this.textBoxCurrentKernelVersion.Location = new System.Drawing.Point(127, 71);
            this.textBoxCurrentKernelVersion.Name = "textBoxCurrentKernelVersion";
            this.textBoxCurrentKernelVersion.ReadOnly = true;
            this.textBoxCurrentKernelVersion.Size = new System.Drawing.Size(121, 20);
            this.textBoxCurrentKernelVersion.TabIndex = 5;
            // 
            // textBoxCurrentBootloaderVersion
            // 
            this.textBoxCurrentBootloaderVersion.Location = new System.Drawing.Point(127, 45);
            this.textBoxCurrentBootloaderVersion.Name = "textBoxCurrentBootloaderVersion";
            this.textBoxCurrentBootloaderVersion.ReadOnly = true;
            this.textBoxCurrentBootloaderVersion.Size = new System.Drawing.Size(121, 20);
            this.textBoxCurrentBootloaderVersion.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(43, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Kernel Version:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(99, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Bootloader Version:";
            // 
            // textBoxCurrentTargetName
            // 
            this.textBoxCurrentTargetName.Location = new System.Drawing.Point(127, 19);
            this.textBoxCurrentTargetName.Name = "textBoxCurrentTargetName";
            this.textBoxCurrentTargetName.ReadOnly = true;
            this.textBoxCurrentTargetName.Size = new System.Drawing.Size(224, 20);
            this.textBoxCurrentTargetName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(80, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Target:";
            // 
            // TelvotecBootloaderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 309);
            this.Controls.Add(this.buttonEraseUserProgram);
            this.Controls.Add(this.buttonRestartTarget);
            this.Controls.Add(this.buttonUpdateTarget);
            this.Controls.Add(this.groupBoxUploadFile);
            this.Controls.Add(this.groupBoxCurrentTargetSettings);
            this.KeyPreview = true;
            this.Name = "TelvotecBootloaderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bootloader";
            this.Load += new System.EventHandler(this.TelvotecBootloaderForm_Load);
            this.Shown += new System.EventHandler(this.TelvotecBootloaderForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TelvotecBootloaderForm_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TelvotecBootloaderForm_FormClosing);
            this.groupBoxUploadFile.ResumeLayout(false);
            this.groupBoxUploadFile.PerformLayout();
            this.groupBoxCurrentTargetSettings.ResumeLayout(false);
            this.groupBoxCurrentTargetSettings.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
