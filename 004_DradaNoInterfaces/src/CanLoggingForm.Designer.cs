namespace DradaNo.Interfaces
{
    partial class CanLoggingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxLogFile = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonStartLogging = new System.Windows.Forms.Button();
            this.buttonStopLogging = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.buttonReplayLog = new System.Windows.Forms.Button();
            this.checkBoxLogPcDateTime = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 133);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(490, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(47, 17);
            this.toolStripStatusLabel1.Text = "Stopped";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Log File:";
            // 
            // textBoxLogFile
            // 
            this.textBoxLogFile.Location = new System.Drawing.Point(68, 34);
            this.textBoxLogFile.Name = "textBoxLogFile";
            this.textBoxLogFile.Size = new System.Drawing.Size(329, 20);
            this.textBoxLogFile.TabIndex = 2;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(403, 34);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 3;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonStartLogging
            // 
            this.buttonStartLogging.Location = new System.Drawing.Point(341, 67);
            this.buttonStartLogging.Name = "buttonStartLogging";
            this.buttonStartLogging.Size = new System.Drawing.Size(137, 23);
            this.buttonStartLogging.TabIndex = 4;
            this.buttonStartLogging.Text = "Start Logging";
            this.buttonStartLogging.UseVisualStyleBackColor = true;
            this.buttonStartLogging.Click += new System.EventHandler(this.buttonStartLogging_Click);
            // 
            // buttonStopLogging
            // 
            this.buttonStopLogging.Enabled = false;
            this.buttonStopLogging.Location = new System.Drawing.Point(341, 96);
            this.buttonStopLogging.Name = "buttonStopLogging";
            this.buttonStopLogging.Size = new System.Drawing.Size(137, 23);
            this.buttonStopLogging.TabIndex = 5;
            this.buttonStopLogging.Text = "Stop Logging";
            this.buttonStopLogging.UseVisualStyleBackColor = true;
            this.buttonStopLogging.Click += new System.EventHandler(this.buttonStopLogging_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(490, 24);
            this.menuStrip1.TabIndex = 6;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // buttonReplayLog
            // 
            this.buttonReplayLog.Location = new System.Drawing.Point(178, 67);
            this.buttonReplayLog.Name = "buttonReplayLog";
            this.buttonReplayLog.Size = new System.Drawing.Size(137, 23);
            this.buttonReplayLog.TabIndex = 7;
            this.buttonReplayLog.Text = "Replay Log";
            this.buttonReplayLog.UseVisualStyleBackColor = true;
            this.buttonReplayLog.Click += new System.EventHandler(this.buttonReplayLog_Click);
            // 
            // checkBoxLogPcDateTime
            // 
            this.checkBoxLogPcDateTime.AutoSize = true;
            this.checkBoxLogPcDateTime.Location = new System.Drawing.Point(18, 60);
            this.checkBoxLogPcDateTime.Name = "checkBoxLogPcDateTime";
            this.checkBoxLogPcDateTime.Size = new System.Drawing.Size(115, 17);
            this.checkBoxLogPcDateTime.TabIndex = 8;
            this.checkBoxLogPcDateTime.Text = "Log PC Date/Time";
            this.checkBoxLogPcDateTime.UseVisualStyleBackColor = true;
            // 
            // CanLoggingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 155);
            this.Controls.Add(this.checkBoxLogPcDateTime);
            this.Controls.Add(this.buttonReplayLog);
            this.Controls.Add(this.buttonStopLogging);
            this.Controls.Add(this.buttonStartLogging);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxLogFile);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::DradaNo.Interfaces.Properties.Settings.Default, "CanLogging_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::DradaNo.Interfaces.Properties.Settings.Default.CanLogging_Location;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "CanLoggingForm";
            this.Text = "Can Logging Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CanLoggingForm_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonStartLogging;
        private System.Windows.Forms.Button buttonStopLogging;
        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.TextBox textBoxLogFile;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button buttonReplayLog;
        private System.Windows.Forms.CheckBox checkBoxLogPcDateTime;
    }
}
