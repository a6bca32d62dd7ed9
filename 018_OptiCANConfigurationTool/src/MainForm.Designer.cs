namespace OptiCAN.ConfigurationTool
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Button buttonConfigureNode;
            System.Windows.Forms.Button buttonResetNode;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.baudRateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxBaudRate = new System.Windows.Forms.ToolStripComboBox();
            this.cOMPortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxPort = new System.Windows.Forms.ToolStripComboBox();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nodeListReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.networkConfigurationReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForDatabaseUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listViewNodes = new DBListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.StatusText = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonResetAllNodes = new System.Windows.Forms.Button();
            buttonConfigureNode = new System.Windows.Forms.Button();
            this.buttonExit = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            buttonResetNode = new System.Windows.Forms.Button();
            this.buttonStartNetwork = new System.Windows.Forms.Button();
            this.buttonStopNetwork = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonDbg = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectionToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(628, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // connectionToolStripMenuItem
            // 
            this.connectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
            this.connectionToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.connectionToolStripMenuItem.Text = "Connection";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.baudRateToolStripMenuItem,
            this.cOMPortToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // baudRateToolStripMenuItem
            // 
            this.baudRateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxBaudRate});
            this.baudRateToolStripMenuItem.Name = "baudRateToolStripMenuItem";
            this.baudRateToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.baudRateToolStripMenuItem.Text = "Baud Rate";
            // 
            // toolStripComboBoxBaudRate
            // 
            this.toolStripComboBoxBaudRate.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.toolStripComboBoxBaudRate.Name = "toolStripComboBoxBaudRate";
            this.toolStripComboBoxBaudRate.Size = new System.Drawing.Size(121, 21);
            this.toolStripComboBoxBaudRate.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxBaudRate_SelectedIndexChanged);
            // 
            // cOMPortToolStripMenuItem
            // 
            this.cOMPortToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxPort});
            this.cOMPortToolStripMenuItem.Name = "cOMPortToolStripMenuItem";
            this.cOMPortToolStripMenuItem.Size = new System.Drawing.Size(135, 22);
            this.cOMPortToolStripMenuItem.Text = "COM Port";
            // 
            // toolStripComboBoxPort
            // 
            this.toolStripComboBoxPort.Name = "toolStripComboBoxPort";
            this.toolStripComboBoxPort.Size = new System.Drawing.Size(121, 21);
            this.toolStripComboBoxPort.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxPort_SelectedIndexChanged);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(125, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nodeListReportToolStripMenuItem,
            this.networkConfigurationReportToolStripMenuItem});
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.reportsToolStripMenuItem.Text = "Reports";
            // 
            // nodeListReportToolStripMenuItem
            // 
            this.nodeListReportToolStripMenuItem.Name = "nodeListReportToolStripMenuItem";
            this.nodeListReportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.nodeListReportToolStripMenuItem.Text = "Node List";
            this.nodeListReportToolStripMenuItem.Click += new System.EventHandler(this.nodeListReportToolStripMenuItem_Click);
            // 
            // networkConfigurationReportToolStripMenuItem
            // 
            this.networkConfigurationReportToolStripMenuItem.Name = "networkConfigurationReportToolStripMenuItem";
            this.networkConfigurationReportToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.networkConfigurationReportToolStripMenuItem.Text = "Network Configuration";
            this.networkConfigurationReportToolStripMenuItem.Visible = false;
            this.networkConfigurationReportToolStripMenuItem.Click += new System.EventHandler(this.networkConfigurationReportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.checkForDatabaseUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // checkForDatabaseUpdatesToolStripMenuItem
            // 
            this.checkForDatabaseUpdatesToolStripMenuItem.Name = "checkForDatabaseUpdatesToolStripMenuItem";
            this.checkForDatabaseUpdatesToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.checkForDatabaseUpdatesToolStripMenuItem.Text = "Update Database";
            this.checkForDatabaseUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForDatabaseUpdatesToolStripMenuItem_Click);
            // 
            // listViewNodes
            // 
            this.listViewNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewNodes.FullRowSelect = true;
            this.listViewNodes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewNodes.HideSelection = false;
            this.listViewNodes.Location = new System.Drawing.Point(12, 27);
            this.listViewNodes.MultiSelect = false;
            this.listViewNodes.Name = "listViewNodes";
            this.listViewNodes.Size = new System.Drawing.Size(604, 198);
            this.listViewNodes.TabIndex = 1;
            this.listViewNodes.UseCompatibleStateImageBehavior = false;
            this.listViewNodes.View = System.Windows.Forms.View.Details;
            this.listViewNodes.DoubleClick += new System.EventHandler(this.listViewNodes_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Node ID";
            this.columnHeader1.Width = 75;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 314;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Serial Number";
            this.columnHeader3.Width = 111;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripProgressBar1,
            this.StatusText});
            this.statusStrip1.Location = new System.Drawing.Point(0, 319);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(628, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(16, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = false;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(71, 17);
            this.toolStripStatusLabel2.Text = "Disconnected";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // StatusText
            // 
            this.StatusText.Name = "StatusText";
            this.StatusText.Size = new System.Drawing.Size(0, 17);
            // 
            // buttonResetAllNodes
            // 
            this.buttonResetAllNodes.Location = new System.Drawing.Point(445, 3);
            this.buttonResetAllNodes.Name = "buttonResetAllNodes";
            this.buttonResetAllNodes.Size = new System.Drawing.Size(117, 23);
            this.buttonResetAllNodes.TabIndex = 3;
            this.buttonResetAllNodes.Text = "Reset all Nodes";
            this.buttonResetAllNodes.UseVisualStyleBackColor = true;
            this.buttonResetAllNodes.Visible = false;
            this.buttonResetAllNodes.Click += new System.EventHandler(this.buttonResetAllNodes_Click);
            // 
            // buttonConfigureNode
            // 
            buttonConfigureNode.Location = new System.Drawing.Point(3, 3);
            buttonConfigureNode.Name = "buttonConfigureNode";
            buttonConfigureNode.Size = new System.Drawing.Size(108, 23);
            buttonConfigureNode.TabIndex = 5;
            buttonConfigureNode.Text = "Configure Node";
            buttonConfigureNode.UseVisualStyleBackColor = true;
            buttonConfigureNode.Click += new System.EventHandler(this.buttonConfigureNode_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(541, 293);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(75, 23);
            this.buttonExit.TabIndex = 4;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "NET10B.ICO");
            this.imageList1.Images.SetKeyName(1, "NET10A.ICO");
            // 
            // buttonResetNode
            // 
            buttonResetNode.Location = new System.Drawing.Point(117, 3);
            buttonResetNode.Name = "buttonResetNode";
            buttonResetNode.Size = new System.Drawing.Size(98, 23);
            buttonResetNode.TabIndex = 6;
            buttonResetNode.Text = "Reset Node";
            buttonResetNode.UseVisualStyleBackColor = true;
            buttonResetNode.Visible = false;
            buttonResetNode.Click += new System.EventHandler(this.buttonResetNode_Click);
            // 
            // buttonStartNetwork
            // 
            this.buttonStartNetwork.Location = new System.Drawing.Point(221, 3);
            this.buttonStartNetwork.Name = "buttonStartNetwork";
            this.buttonStartNetwork.Size = new System.Drawing.Size(106, 23);
            this.buttonStartNetwork.TabIndex = 7;
            this.buttonStartNetwork.Text = "Start Network";
            this.buttonStartNetwork.UseVisualStyleBackColor = true;
            this.buttonStartNetwork.Visible = false;
            this.buttonStartNetwork.Click += new System.EventHandler(this.buttonStartNetwork_Click);
            // 
            // buttonStopNetwork
            // 
            this.buttonStopNetwork.Location = new System.Drawing.Point(333, 3);
            this.buttonStopNetwork.Name = "buttonStopNetwork";
            this.buttonStopNetwork.Size = new System.Drawing.Size(106, 23);
            this.buttonStopNetwork.TabIndex = 8;
            this.buttonStopNetwork.Text = "Stop Network";
            this.buttonStopNetwork.UseVisualStyleBackColor = true;
            this.buttonStopNetwork.Visible = false;
            this.buttonStopNetwork.Click += new System.EventHandler(this.buttonStopNetwork_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(buttonConfigureNode);
            this.panel1.Controls.Add(this.buttonStopNetwork);
            this.panel1.Controls.Add(this.buttonResetAllNodes);
            this.panel1.Controls.Add(buttonResetNode);
            this.panel1.Controls.Add(this.buttonStartNetwork);
            this.panel1.Enabled = false;
            this.panel1.Location = new System.Drawing.Point(12, 231);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(569, 37);
            this.panel1.TabIndex = 9;
            // 
            // buttonDbg
            // 
            this.buttonDbg.Location = new System.Drawing.Point(12, 293);
            this.buttonDbg.Name = "buttonDbg";
            this.buttonDbg.Size = new System.Drawing.Size(75, 23);
            this.buttonDbg.TabIndex = 10;
            this.buttonDbg.Text = "Debug";
            this.buttonDbg.UseVisualStyleBackColor = true;
            this.buttonDbg.Visible = false;
            this.buttonDbg.Click += new System.EventHandler(this.buttonDbg_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(628, 341);
            this.Controls.Add(this.buttonDbg);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.listViewNodes);
            this.Controls.Add(this.menuStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::OptiCAN.ConfigurationTool.Properties.Settings.Default, "WindowPosition", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DoubleBuffered = true;
            this.Location = global::OptiCAN.ConfigurationTool.Properties.Settings.Default.WindowPosition;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "Telvotec OptiCAN Configuration Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private DBListView listViewNodes;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button buttonResetAllNodes;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.Button buttonExit;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem baudRateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cOMPortToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxPort;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxBaudRate;
        private System.Windows.Forms.Button buttonStartNetwork;
        private System.Windows.Forms.Button buttonStopNetwork;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripMenuItem checkForDatabaseUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel StatusText;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonDbg;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem nodeListReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem networkConfigurationReportToolStripMenuItem;
    }
}
