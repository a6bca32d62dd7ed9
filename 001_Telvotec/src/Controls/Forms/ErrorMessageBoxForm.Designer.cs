using System.ComponentModel;

namespace Telvotec.Controls.Forms
{
    partial class ErrorMessageBoxForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label labelStackTrace;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton copyToolStripButton1;
        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.Panel panelStackTrace;
        private System.Windows.Forms.Panel panelShowExceptionInfo;
        private System.Windows.Forms.ToolStrip toolStripExceptionInformation;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowExceptionInfo;
        private System.Windows.Forms.ToolStripButton toolStripButtonHideExceptionInfo;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_Buttons;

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
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.labelStackTrace = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.copyToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panelMessage = new System.Windows.Forms.Panel();
            this.panelStackTrace = new System.Windows.Forms.Panel();
            this.panelShowExceptionInfo = new System.Windows.Forms.Panel();
            this.toolStripExceptionInformation = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonShowExceptionInfo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonHideExceptionInfo = new System.Windows.Forms.ToolStripButton();
            this.flowLayoutPanel_Buttons = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panelMessage.SuspendLayout();
            this.panelStackTrace.SuspendLayout();
            this.panelShowExceptionInfo.SuspendLayout();
            this.toolStripExceptionInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(12, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 1;
            this.pictureBox.TabStop = false;
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(3, 0);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(50, 13);
            this.labelMessage.TabIndex = 2;
            this.labelMessage.Text = "Message";
            // 
            // labelStackTrace
            // 
            this.labelStackTrace.AutoSize = true;
            this.labelStackTrace.Location = new System.Drawing.Point(3, 0);
            this.labelStackTrace.Name = "labelStackTrace";
            this.labelStackTrace.Size = new System.Drawing.Size(35, 13);
            this.labelStackTrace.TabIndex = 3;
            this.labelStackTrace.Text = "label1";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(50, 211);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(57, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // copyToolStripButton1
            // 
            this.copyToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyToolStripButton1.Image = global::Telvotec.Properties.Resources.Copy;
            this.copyToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripButton1.Name = "copyToolStripButton1";
            this.copyToolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.copyToolStripButton1.Text = "&Copy";
            this.copyToolStripButton1.Click += new System.EventHandler(this.CopyToolStripButton_Click);
            // 
            // panelMessage
            // 
            this.panelMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMessage.AutoScroll = true;
            this.panelMessage.Controls.Add(this.labelMessage);
            this.panelMessage.Location = new System.Drawing.Point(50, 12);
            this.panelMessage.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(529, 75);
            this.panelMessage.TabIndex = 4;
            // 
            // panelStackTrace
            // 
            this.panelStackTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelStackTrace.AutoScroll = true;
            this.panelStackTrace.Controls.Add(this.labelStackTrace);
            this.panelStackTrace.Location = new System.Drawing.Point(50, 124);
            this.panelStackTrace.Margin = new System.Windows.Forms.Padding(3, 3, 5, 3);
            this.panelStackTrace.Name = "panelStackTrace";
            this.panelStackTrace.Size = new System.Drawing.Size(529, 75);
            this.panelStackTrace.TabIndex = 5;
            this.panelStackTrace.Visible = false;
            // 
            // panelShowExceptionInfo
            // 
            this.panelShowExceptionInfo.Controls.Add(this.toolStripExceptionInformation);
            this.panelShowExceptionInfo.Location = new System.Drawing.Point(50, 93);
            this.panelShowExceptionInfo.Name = "panelShowExceptionInfo";
            this.panelShowExceptionInfo.Size = new System.Drawing.Size(529, 22);
            this.panelShowExceptionInfo.TabIndex = 7;
            this.panelShowExceptionInfo.Visible = false;
            // 
            // toolStripExceptionInformation
            // 
            this.toolStripExceptionInformation.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripExceptionInformation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonShowExceptionInfo,
            this.toolStripButtonHideExceptionInfo});
            this.toolStripExceptionInformation.Location = new System.Drawing.Point(0, 0);
            this.toolStripExceptionInformation.Name = "toolStripExceptionInformation";
            this.toolStripExceptionInformation.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripExceptionInformation.Size = new System.Drawing.Size(529, 25);
            this.toolStripExceptionInformation.TabIndex = 0;
            // 
            // toolStripButtonShowExceptionInfo
            // 
            this.toolStripButtonShowExceptionInfo.Image = global::Telvotec.Properties.Resources.Expand;
            this.toolStripButtonShowExceptionInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonShowExceptionInfo.Name = "toolStripButtonShowExceptionInfo";
            this.toolStripButtonShowExceptionInfo.Size = new System.Drawing.Size(176, 22);
            this.toolStripButtonShowExceptionInfo.Text = "Show Exception Information";
            this.toolStripButtonShowExceptionInfo.Click += new System.EventHandler(this.toolStripButtonShowExceptionInfo_Click);
            // 
            // toolStripButtonHideExceptionInfo
            // 
            this.toolStripButtonHideExceptionInfo.Image = global::Telvotec.Properties.Resources.Collapse;
            this.toolStripButtonHideExceptionInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonHideExceptionInfo.Name = "toolStripButtonHideExceptionInfo";
            this.toolStripButtonHideExceptionInfo.Size = new System.Drawing.Size(172, 22);
            this.toolStripButtonHideExceptionInfo.Text = "Hide Exception Information";
            this.toolStripButtonHideExceptionInfo.Visible = false;
            this.toolStripButtonHideExceptionInfo.Click += new System.EventHandler(this.toolStripButtonHideExceptionInfo_Click);
            // 
            // flowLayoutPanel_Buttons
            // 
            this.flowLayoutPanel_Buttons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel_Buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel_Buttons.Location = new System.Drawing.Point(79, 208);
            this.flowLayoutPanel_Buttons.Name = "flowLayoutPanel_Buttons";
            this.flowLayoutPanel_Buttons.Size = new System.Drawing.Size(500, 31);
            this.flowLayoutPanel_Buttons.TabIndex = 8;
            // 
            // ErrorMessageBoxForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 248);
            this.Controls.Add(this.flowLayoutPanel_Buttons);
            this.Controls.Add(this.panelShowExceptionInfo);
            this.Controls.Add(this.panelStackTrace);
            this.Controls.Add(this.panelMessage);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.toolStrip1);
            this.MinimizeBox = false;
            this.Name = "ErrorMessageBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Error";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ErrorMessageBoxForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelMessage.ResumeLayout(false);
            this.panelMessage.PerformLayout();
            this.panelStackTrace.ResumeLayout(false);
            this.panelStackTrace.PerformLayout();
            this.panelShowExceptionInfo.ResumeLayout(false);
            this.panelShowExceptionInfo.PerformLayout();
            this.toolStripExceptionInformation.ResumeLayout(false);
            this.toolStripExceptionInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
