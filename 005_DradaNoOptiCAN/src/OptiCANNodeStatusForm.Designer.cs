namespace DradaNo.OptiCAN
{
    partial class OptiCANNodeStatusForm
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
            this.listViewNodes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.buttonAnnounce = new System.Windows.Forms.Button();
            this.buttonClearList = new System.Windows.Forms.Button();
            this.buttonGetNodeStatus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listViewNodes
            // 
            this.listViewNodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewNodes.FullRowSelect = true;
            this.listViewNodes.Location = new System.Drawing.Point(12, 41);
            this.listViewNodes.Name = "listViewNodes";
            this.listViewNodes.Size = new System.Drawing.Size(536, 219);
            this.listViewNodes.TabIndex = 0;
            this.listViewNodes.UseCompatibleStateImageBehavior = false;
            this.listViewNodes.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "ID";
            this.columnHeader1.Width = 47;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 203;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Status";
            this.columnHeader3.Width = 99;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Serial Number";
            this.columnHeader4.Width = 131;
            // 
            // buttonAnnounce
            // 
            this.buttonAnnounce.Location = new System.Drawing.Point(12, 12);
            this.buttonAnnounce.Name = "buttonAnnounce";
            this.buttonAnnounce.Size = new System.Drawing.Size(75, 23);
            this.buttonAnnounce.TabIndex = 1;
            this.buttonAnnounce.Text = "Announce";
            this.buttonAnnounce.UseVisualStyleBackColor = true;
            this.buttonAnnounce.Click += new System.EventHandler(this.buttonAnnounce_Click);
            // 
            // buttonClearList
            // 
            this.buttonClearList.Location = new System.Drawing.Point(473, 266);
            this.buttonClearList.Name = "buttonClearList";
            this.buttonClearList.Size = new System.Drawing.Size(75, 23);
            this.buttonClearList.TabIndex = 2;
            this.buttonClearList.Text = "Clear List";
            this.buttonClearList.UseVisualStyleBackColor = true;
            this.buttonClearList.Click += new System.EventHandler(this.buttonClearList_Click);
            // 
            // buttonGetNodeStatus
            // 
            this.buttonGetNodeStatus.Location = new System.Drawing.Point(93, 12);
            this.buttonGetNodeStatus.Name = "buttonGetNodeStatus";
            this.buttonGetNodeStatus.Size = new System.Drawing.Size(107, 23);
            this.buttonGetNodeStatus.TabIndex = 3;
            this.buttonGetNodeStatus.Text = "Get Node Status";
            this.buttonGetNodeStatus.UseVisualStyleBackColor = true;
            this.buttonGetNodeStatus.Click += new System.EventHandler(this.buttonGetNodeStatus_Click);
            // 
            // OptiCANNodeStatusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 301);
            this.Controls.Add(this.buttonGetNodeStatus);
            this.Controls.Add(this.buttonClearList);
            this.Controls.Add(this.buttonAnnounce);
            this.Controls.Add(this.listViewNodes);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::DradaNo.OptiCAN.Settings.Default, "OptiCANNodeStatusForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::DradaNo.OptiCAN.Settings.Default.OptiCANNodeStatusForm_Location;
            this.Name = "OptiCANNodeStatusForm";
            this.Text = "OptiCANNodeStatusForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptiCANNodeStatusForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listViewNodes;
        private System.Windows.Forms.Button buttonAnnounce;
        private System.Windows.Forms.Button buttonClearList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button buttonGetNodeStatus;
    }
}
