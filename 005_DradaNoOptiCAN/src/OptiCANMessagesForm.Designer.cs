namespace DradaNo.OptiCAN
{
    partial class OptiCANMessagesForm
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
            this.checkBoxShowAllMessages = new System.Windows.Forms.CheckBox();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.buttonClearMessages = new System.Windows.Forms.Button();
            this.groupBoxTxMessages = new System.Windows.Forms.GroupBox();
            this.listViewTx = new System.Windows.Forms.ListView();
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader15 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader16 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader17 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader21 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader22 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader23 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader24 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader26 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxRxMessages = new System.Windows.Forms.GroupBox();
            this.listViewRx = new System.Windows.Forms.ListView();
            this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader19 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader20 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader25 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.checkBoxSplitByOptiCANCommand = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxTxTotal = new System.Windows.Forms.TextBox();
            this.textBoxRxTotal = new System.Windows.Forms.TextBox();
            this.groupBoxTxMessages.SuspendLayout();
            this.groupBoxRxMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxShowAllMessages
            // 
            this.checkBoxShowAllMessages.AutoSize = true;
            this.checkBoxShowAllMessages.Location = new System.Drawing.Point( 77, 12 );
            this.checkBoxShowAllMessages.Name = "checkBoxShowAllMessages";
            this.checkBoxShowAllMessages.Size = new System.Drawing.Size( 118, 17 );
            this.checkBoxShowAllMessages.TabIndex = 14;
            this.checkBoxShowAllMessages.Text = "Show All Messages";
            this.checkBoxShowAllMessages.UseVisualStyleBackColor = true;
            this.checkBoxShowAllMessages.CheckedChanged += new System.EventHandler( this.checkBoxShowAllMessages_CheckedChanged );
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.AutoSize = true;
            this.checkBoxEnable.Checked = true;
            this.checkBoxEnable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEnable.Location = new System.Drawing.Point( 12, 12 );
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size( 59, 17 );
            this.checkBoxEnable.TabIndex = 13;
            this.checkBoxEnable.Text = "Enable";
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            this.checkBoxEnable.CheckedChanged += new System.EventHandler( this.checkBoxEnable_CheckedChanged );
            // 
            // buttonClearMessages
            // 
            this.buttonClearMessages.Location = new System.Drawing.Point( 362, 8 );
            this.buttonClearMessages.Name = "buttonClearMessages";
            this.buttonClearMessages.Size = new System.Drawing.Size( 114, 23 );
            this.buttonClearMessages.TabIndex = 15;
            this.buttonClearMessages.Text = "Clear Messages";
            this.buttonClearMessages.UseVisualStyleBackColor = true;
            this.buttonClearMessages.Click += new System.EventHandler( this.buttonClearMessages_Click );
            // 
            // groupBoxTxMessages
            // 
            this.groupBoxTxMessages.Controls.Add( this.listViewTx );
            this.groupBoxTxMessages.Location = new System.Drawing.Point( 12, 227 );
            this.groupBoxTxMessages.Name = "groupBoxTxMessages";
            this.groupBoxTxMessages.Size = new System.Drawing.Size( 878, 186 );
            this.groupBoxTxMessages.TabIndex = 17;
            this.groupBoxTxMessages.TabStop = false;
            this.groupBoxTxMessages.Text = "Transmitted Messages:";
            // 
            // listViewTx
            // 
            this.listViewTx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewTx.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader10,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14,
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader21,
            this.columnHeader22,
            this.columnHeader23,
            this.columnHeader24,
            this.columnHeader26} );
            this.listViewTx.FullRowSelect = true;
            this.listViewTx.HideSelection = false;
            this.listViewTx.Location = new System.Drawing.Point( 6, 13 );
            this.listViewTx.Name = "listViewTx";
            this.listViewTx.ShowItemToolTips = true;
            this.listViewTx.Size = new System.Drawing.Size( 865, 161 );
            this.listViewTx.TabIndex = 1;
            this.listViewTx.UseCompatibleStateImageBehavior = false;
            this.listViewTx.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Ext. Id.";
            this.columnHeader10.Width = 51;
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Pri";
            this.columnHeader12.Width = 34;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Res";
            this.columnHeader13.Width = 38;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Srl Port";
            this.columnHeader14.Width = 50;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Addr";
            this.columnHeader15.Width = 40;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Command";
            this.columnHeader16.Width = 100;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Cmd Specific";
            this.columnHeader17.Width = 90;
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Dir";
            this.columnHeader21.Width = 34;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "DLC";
            this.columnHeader22.Width = 51;
            // 
            // columnHeader23
            // 
            this.columnHeader23.Text = "Data";
            this.columnHeader23.Width = 225;
            // 
            // columnHeader24
            // 
            this.columnHeader24.Text = "Time";
            this.columnHeader24.Width = 63;
            // 
            // columnHeader26
            // 
            this.columnHeader26.Text = "Count";
            // 
            // groupBoxRxMessages
            // 
            this.groupBoxRxMessages.Controls.Add( this.listViewRx );
            this.groupBoxRxMessages.Location = new System.Drawing.Point( 12, 35 );
            this.groupBoxRxMessages.Name = "groupBoxRxMessages";
            this.groupBoxRxMessages.Size = new System.Drawing.Size( 877, 186 );
            this.groupBoxRxMessages.TabIndex = 16;
            this.groupBoxRxMessages.TabStop = false;
            this.groupBoxRxMessages.Text = "Received Messages:";
            // 
            // listViewRx
            // 
            this.listViewRx.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewRx.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader25} );
            this.listViewRx.FullRowSelect = true;
            this.listViewRx.HideSelection = false;
            this.listViewRx.Location = new System.Drawing.Point( 6, 19 );
            this.listViewRx.Name = "listViewRx";
            this.listViewRx.ShowItemToolTips = true;
            this.listViewRx.Size = new System.Drawing.Size( 865, 161 );
            this.listViewRx.TabIndex = 0;
            this.listViewRx.UseCompatibleStateImageBehavior = false;
            this.listViewRx.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Ext. Id.";
            this.columnHeader11.Width = 50;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Pri";
            this.columnHeader1.Width = 34;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Res";
            this.columnHeader2.Width = 38;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Srl Port";
            this.columnHeader6.Width = 50;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Addr";
            this.columnHeader7.Width = 40;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Command";
            this.columnHeader8.Width = 100;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Cmd Specific";
            this.columnHeader9.Width = 91;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Dir";
            this.columnHeader4.Width = 34;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "DLC";
            this.columnHeader5.Width = 51;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Data";
            this.columnHeader19.Width = 225;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Time";
            this.columnHeader20.Width = 63;
            // 
            // columnHeader25
            // 
            this.columnHeader25.Text = "Count";
            // 
            // checkBoxSplitByOptiCANCommand
            // 
            this.checkBoxSplitByOptiCANCommand.AutoSize = true;
            this.checkBoxSplitByOptiCANCommand.Checked = true;
            this.checkBoxSplitByOptiCANCommand.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSplitByOptiCANCommand.Location = new System.Drawing.Point( 201, 12 );
            this.checkBoxSplitByOptiCANCommand.Name = "checkBoxSplitByOptiCANCommand";
            this.checkBoxSplitByOptiCANCommand.Size = new System.Drawing.Size( 155, 17 );
            this.checkBoxSplitByOptiCANCommand.TabIndex = 18;
            this.checkBoxSplitByOptiCANCommand.Text = "Split By OptiCAN Command";
            this.checkBoxSplitByOptiCANCommand.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 505, 13 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 49, 13 );
            this.label1.TabIndex = 19;
            this.label1.Text = "Tx Total:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 666, 12 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 50, 13 );
            this.label2.TabIndex = 20;
            this.label2.Text = "Rx Total:";
            // 
            // textBoxTxTotal
            // 
            this.textBoxTxTotal.Location = new System.Drawing.Point( 560, 10 );
            this.textBoxTxTotal.Name = "textBoxTxTotal";
            this.textBoxTxTotal.ReadOnly = true;
            this.textBoxTxTotal.Size = new System.Drawing.Size( 100, 20 );
            this.textBoxTxTotal.TabIndex = 21;
            // 
            // textBoxRxTotal
            // 
            this.textBoxRxTotal.Location = new System.Drawing.Point( 722, 8 );
            this.textBoxRxTotal.Name = "textBoxRxTotal";
            this.textBoxRxTotal.ReadOnly = true;
            this.textBoxRxTotal.Size = new System.Drawing.Size( 100, 20 );
            this.textBoxRxTotal.TabIndex = 22;
            // 
            // OptiCANMessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 902, 418 );
            this.Controls.Add( this.textBoxRxTotal );
            this.Controls.Add( this.textBoxTxTotal );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.checkBoxSplitByOptiCANCommand );
            this.Controls.Add( this.groupBoxTxMessages );
            this.Controls.Add( this.groupBoxRxMessages );
            this.Controls.Add( this.buttonClearMessages );
            this.Controls.Add( this.checkBoxShowAllMessages );
            this.Controls.Add( this.checkBoxEnable );
            this.DataBindings.Add( new System.Windows.Forms.Binding( "Location", global::DradaNo.OptiCAN.Settings.Default, "OptiCANMsgForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged ) );
            this.Location = global::DradaNo.OptiCAN.Settings.Default.OptiCANMsgForm_Location;
            this.Name = "OptiCANMessagesForm";
            this.Text = "OptiCAN Messages";
            this.SizeChanged += new System.EventHandler( this.OptiCANMessagesForm_SizeChanged );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OptiCANMessagesForm_FormClosing );
            this.groupBoxTxMessages.ResumeLayout( false );
            this.groupBoxRxMessages.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxShowAllMessages;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.Button buttonClearMessages;
        private System.Windows.Forms.GroupBox groupBoxTxMessages;
        private System.Windows.Forms.GroupBox groupBoxRxMessages;
        private System.Windows.Forms.ListView listViewRx;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ListView listViewTx;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.CheckBox checkBoxSplitByOptiCANCommand;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxTxTotal;
        private System.Windows.Forms.TextBox textBoxRxTotal;
    }
}
