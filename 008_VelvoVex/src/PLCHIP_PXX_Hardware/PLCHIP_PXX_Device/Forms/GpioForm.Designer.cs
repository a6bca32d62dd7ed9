namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    partial class GpioForm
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
            this.buttonRemoveInputs = new System.Windows.Forms.Button();
            this.buttonAddToOutputs = new System.Windows.Forms.Button();
            this.buttonAddToInputs = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxGpioPins = new System.Windows.Forms.GroupBox();
            this.listViewGpio = new System.Windows.Forms.ListView();
            this.listViewOutputs = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listViewInputs = new System.Windows.Forms.ListView();
            this.buttonRemoveOutputs = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBoxGpioPins.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonRemoveInputs
            // 
            this.buttonRemoveInputs.Location = new System.Drawing.Point(228, 60);
            this.buttonRemoveInputs.Name = "buttonRemoveInputs";
            this.buttonRemoveInputs.Size = new System.Drawing.Size(105, 23);
            this.buttonRemoveInputs.TabIndex = 15;
            this.buttonRemoveInputs.Text = "Remove Input(s)";
            this.buttonRemoveInputs.UseVisualStyleBackColor = true;
            this.buttonRemoveInputs.Click += new System.EventHandler(this.buttonRemoveInputs_Click);
            // 
            // buttonAddToOutputs
            // 
            this.buttonAddToOutputs.Location = new System.Drawing.Point(228, 231);
            this.buttonAddToOutputs.Name = "buttonAddToOutputs";
            this.buttonAddToOutputs.Size = new System.Drawing.Size(105, 23);
            this.buttonAddToOutputs.TabIndex = 14;
            this.buttonAddToOutputs.Text = "Add To Outputs";
            this.buttonAddToOutputs.UseVisualStyleBackColor = true;
            this.buttonAddToOutputs.Click += new System.EventHandler(this.buttonAddToOutputs_Click);
            // 
            // buttonAddToInputs
            // 
            this.buttonAddToInputs.Location = new System.Drawing.Point(228, 31);
            this.buttonAddToInputs.Name = "buttonAddToInputs";
            this.buttonAddToInputs.Size = new System.Drawing.Size(105, 23);
            this.buttonAddToInputs.TabIndex = 13;
            this.buttonAddToInputs.Text = "Add To Inputs";
            this.buttonAddToInputs.UseVisualStyleBackColor = true;
            this.buttonAddToInputs.Click += new System.EventHandler(this.buttonAddToInputs_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(337, 424);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(148, 424);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxGpioPins
            // 
            this.groupBoxGpioPins.Controls.Add(this.listViewGpio);
            this.groupBoxGpioPins.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGpioPins.Name = "groupBoxGpioPins";
            this.groupBoxGpioPins.Size = new System.Drawing.Size(200, 400);
            this.groupBoxGpioPins.TabIndex = 8;
            this.groupBoxGpioPins.TabStop = false;
            this.groupBoxGpioPins.Text = "GPIO Pins";
            // 
            // listViewGpio
            // 
            this.listViewGpio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewGpio.FullRowSelect = true;
            this.listViewGpio.HideSelection = false;
            this.listViewGpio.Location = new System.Drawing.Point(6, 19);
            this.listViewGpio.Name = "listViewGpio";
            this.listViewGpio.Size = new System.Drawing.Size(188, 375);
            this.listViewGpio.TabIndex = 0;
            this.listViewGpio.UseCompatibleStateImageBehavior = false;
            this.listViewGpio.View = System.Windows.Forms.View.Details;
            // 
            // listViewOutputs
            // 
            this.listViewOutputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewOutputs.FullRowSelect = true;
            this.listViewOutputs.HideSelection = false;
            this.listViewOutputs.Location = new System.Drawing.Point(6, 19);
            this.listViewOutputs.Name = "listViewOutputs";
            this.listViewOutputs.Size = new System.Drawing.Size(188, 175);
            this.listViewOutputs.TabIndex = 1;
            this.listViewOutputs.UseCompatibleStateImageBehavior = false;
            this.listViewOutputs.View = System.Windows.Forms.View.Details;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.listViewInputs);
            this.groupBox2.Location = new System.Drawing.Point(349, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 200);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Inputs";
            // 
            // listViewInputs
            // 
            this.listViewInputs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewInputs.FullRowSelect = true;
            this.listViewInputs.HideSelection = false;
            this.listViewInputs.Location = new System.Drawing.Point(6, 19);
            this.listViewInputs.Name = "listViewInputs";
            this.listViewInputs.Size = new System.Drawing.Size(188, 175);
            this.listViewInputs.TabIndex = 0;
            this.listViewInputs.UseCompatibleStateImageBehavior = false;
            this.listViewInputs.View = System.Windows.Forms.View.Details;
            // 
            // buttonRemoveOutputs
            // 
            this.buttonRemoveOutputs.Location = new System.Drawing.Point(228, 260);
            this.buttonRemoveOutputs.Name = "buttonRemoveOutputs";
            this.buttonRemoveOutputs.Size = new System.Drawing.Size(105, 23);
            this.buttonRemoveOutputs.TabIndex = 16;
            this.buttonRemoveOutputs.Text = "Remove Output(s)";
            this.buttonRemoveOutputs.UseVisualStyleBackColor = true;
            this.buttonRemoveOutputs.Click += new System.EventHandler(this.buttonRemoveOutputs_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.listViewOutputs);
            this.groupBox3.Location = new System.Drawing.Point(349, 212);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(200, 200);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Outputs";
            // 
            // GpioForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(561, 459);
            this.Controls.Add(this.buttonRemoveInputs);
            this.Controls.Add(this.buttonAddToOutputs);
            this.Controls.Add(this.buttonAddToInputs);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxGpioPins);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonRemoveOutputs);
            this.Controls.Add(this.groupBox3);
            this.Name = "GpioForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PLCHIP-PXX GPIO";
            this.Load += new System.EventHandler(this.GpioForm_Load);
            this.groupBoxGpioPins.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonRemoveInputs;
        private System.Windows.Forms.Button buttonAddToOutputs;
        private System.Windows.Forms.Button buttonAddToInputs;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxGpioPins;
        private System.Windows.Forms.ListView listViewGpio;
        private System.Windows.Forms.ListView listViewOutputs;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListView listViewInputs;
        private System.Windows.Forms.Button buttonRemoveOutputs;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
