namespace Telvotec.Communications.TelvotecConfigTool
{
    partial class MainForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonConnect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxPorts = new System.Windows.Forms.ComboBox();
            this.menuStrip_MainMenu = new System.Windows.Forms.MenuStrip();
            this.panel = new System.Windows.Forms.Panel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel_Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar_Progress = new System.Windows.Forms.ToolStripProgressBar();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(287, 25);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 17;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Port:";
            // 
            // comboBoxPorts
            // 
            this.comboBoxPorts.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Telvotec.Communications.Properties.Settings.Default, "TelvotecConfigTool_MainForm_Port", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPorts.DropDownWidth = 236;
            this.comboBoxPorts.FormattingEnabled = true;
            this.comboBoxPorts.Location = new System.Drawing.Point(45, 27);
            this.comboBoxPorts.Name = "comboBoxPorts";
            this.comboBoxPorts.Size = new System.Drawing.Size(236, 21);
            this.comboBoxPorts.TabIndex = 15;
            this.comboBoxPorts.Text = global::Telvotec.Communications.Properties.Settings.Default.TelvotecConfigTool_MainForm_Port;
            // 
            // menuStrip_MainMenu
            // 
            this.menuStrip_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.menuStrip_MainMenu.Name = "menuStrip_MainMenu";
            this.menuStrip_MainMenu.Size = new System.Drawing.Size(380, 24);
            this.menuStrip_MainMenu.TabIndex = 18;
            this.menuStrip_MainMenu.Text = "menuStrip1";
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.AutoSize = true;
            this.panel.Location = new System.Drawing.Point(5, 54);
            this.panel.Margin = new System.Windows.Forms.Padding(5);
            this.panel.MinimumSize = new System.Drawing.Size(355, 56);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(370, 56);
            this.panel.TabIndex = 19;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel_Status,
            this.toolStripProgressBar_Progress});
            this.statusStrip.Location = new System.Drawing.Point(0, 114);
            this.statusStrip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(380, 22);
            this.statusStrip.TabIndex = 20;
            // 
            // toolStripStatusLabel_Status
            // 
            this.toolStripStatusLabel_Status.Name = "toolStripStatusLabel_Status";
            this.toolStripStatusLabel_Status.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel_Status.Text = "Status";
            // 
            // toolStripProgressBar_Progress
            // 
            this.toolStripProgressBar_Progress.Name = "toolStripProgressBar_Progress";
            this.toolStripProgressBar_Progress.Size = new System.Drawing.Size(100, 16);
            this.toolStripProgressBar_Progress.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(380, 136);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxPorts);
            this.Controls.Add(this.menuStrip_MainMenu);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", Telvotec.Communications.Properties.Settings.Default, "TelvotecConfigTool_MainForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::Telvotec.Communications.Properties.Settings.Default.TelvotecConfigTool_MainForm_Location;
            this.MainMenuStrip = this.menuStrip_MainMenu;
            this.MinimumSize = new System.Drawing.Size(396, 160);
            this.Name = "MainForm";
            this.Text = "Main Form";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox comboBoxPorts;
        public System.Windows.Forms.MenuStrip menuStrip_MainMenu;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.StatusStrip statusStrip;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_Status;
        public System.Windows.Forms.ToolStripProgressBar toolStripProgressBar_Progress;
    }
}
