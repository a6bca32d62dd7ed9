/*
 * Shows a running text log of CAN messages sent and received, fed by the static OptiCANEvents
 * transmit and receive events. The constructor subscribes to those events and the FormClosing
 * handler unsubscribes. Each handler checks the Enable box and its own Tx or Rx box, formats one
 * line with the controller name and the message text, and appends it to the text box through
 * Invoke. Window size is read from Settings in the constructor, location and the enable state are
 * bound to Settings.Default, and on close all three are written back and saved.
 */
#region using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace DradaNo.OptiCAN
{
    public class OptiCANEventsForm : System.Windows.Forms.Form
    {
   
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox checkBoxErrEvents;
        private System.Windows.Forms.CheckBox checkBoxRxEvents;
        private System.Windows.Forms.CheckBox checkBoxTxEvents;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.Button buttonClearMessages;
        /// <summary>
        /// Separate Settings instance, used to read the size at start-up and to save on close; the
        /// designer bindings use Settings.Default instead.
        /// </summary>
        private Settings settings = new Settings();

        public OptiCANEventsForm()
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // A static event keeps a reference to this form through its delegate until
                // OptiCANEventsForm_FormClosing removes it.
                OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(this.OptiCANEvents_OnReceiveOptiCANMessageEvent);
                OptiCANEvents.OnTransmitOptiCANMessageEvent += new OptiCANEvents.TransmitOptiCANMessageEventHandler(this.OptiCANEvents_OnTransmitOptiCANMessageEvent);

                // Runs after InitializeComponent, so the stored size replaces the designer's
                // ClientSize of 659 x 332.
                this.Size = settings.OptiCANEvents_Size;
            }

            private void OptiCANEvents_OnTransmitOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
            {
                if(this.checkBoxEnable.Checked && this.checkBoxTxEvents.Checked)
                {
                    String txtToDisplay = String.Format("Transmit: Can Controller: {0}, {1}\n", canController.canController.Name, optiCanMsg.ToString());
                    // Invoke runs AppendText on the thread that owns the text box and blocks the
                    // raising thread until the append returns.
                    richTextBox1.Invoke(new Delegate_AppendText(this.richTextBox1.AppendText), txtToDisplay);

                }
            }

            private void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
            {
                if(this.checkBoxEnable.Checked && this.checkBoxRxEvents.Checked)
                {
                    String txtToDisplay = String.Format("Receive: Can Controller: {0}, {1}\n", canController.canController.Name, optiCanMsg.ToString());
                    richTextBox1.Invoke(new Delegate_AppendText(this.richTextBox1.AppendText), txtToDisplay);
                }
           	}
            
            private void OptiCANEventsForm_FormClosing(object sender, FormClosingEventArgs e)
            {
                // A new delegate built from the same method and target removes the one added in
                // the constructor, because delegate equality compares target and method.
                OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(this.OptiCANEvents_OnReceiveOptiCANMessageEvent);
                OptiCANEvents.OnTransmitOptiCANMessageEvent -= new OptiCANEvents.TransmitOptiCANMessageEventHandler(this.OptiCANEvents_OnTransmitOptiCANMessageEvent);
                settings.OptiCANEventsForm_Location = this.Location;
                settings.OptiCANEvents_Enable = checkBoxEnable.Checked;
                settings.OptiCANEvents_Size = this.Size;
                // Location, enable state and size are copied into the instance before Save writes
                // them.
                settings.Save();
            }

            private void buttonClearMessages_Click(object sender, EventArgs e)
            {
                richTextBox1.Clear();
            }

            #region Windows Form Designer generated code
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                if( disposing )
                {
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }

            private void InitializeComponent()
            {
                this.checkBoxErrEvents = new System.Windows.Forms.CheckBox();
                this.checkBoxRxEvents = new System.Windows.Forms.CheckBox();
                this.checkBoxTxEvents = new System.Windows.Forms.CheckBox();
                this.checkBoxEnable = new System.Windows.Forms.CheckBox();
                this.richTextBox1 = new System.Windows.Forms.RichTextBox();
                this.buttonClearMessages = new System.Windows.Forms.Button();
                this.SuspendLayout();
                // 
                // checkBoxErrEvents
                // 
                this.checkBoxErrEvents.AutoSize = true;
                this.checkBoxErrEvents.Checked = true;
                this.checkBoxErrEvents.CheckState = System.Windows.Forms.CheckState.Checked;
                this.checkBoxErrEvents.Location = new System.Drawing.Point(248, 12);
                this.checkBoxErrEvents.Name = "checkBoxErrEvents";
                this.checkBoxErrEvents.Size = new System.Drawing.Size(72, 17);
                this.checkBoxErrEvents.TabIndex = 9;
                this.checkBoxErrEvents.Text = "ErrEvents";
                this.checkBoxErrEvents.UseVisualStyleBackColor = true;
                // 
                // checkBoxRxEvents
                // 
                this.checkBoxRxEvents.AutoSize = true;
                this.checkBoxRxEvents.Checked = true;
                this.checkBoxRxEvents.CheckState = System.Windows.Forms.CheckState.Checked;
                this.checkBoxRxEvents.Location = new System.Drawing.Point(167, 12);
                this.checkBoxRxEvents.Name = "checkBoxRxEvents";
                this.checkBoxRxEvents.Size = new System.Drawing.Size(75, 17);
                this.checkBoxRxEvents.TabIndex = 8;
                this.checkBoxRxEvents.Text = "Rx Events";
                this.checkBoxRxEvents.UseVisualStyleBackColor = true;
                // 
                // checkBoxTxEvents
                // 
                this.checkBoxTxEvents.AutoSize = true;
                this.checkBoxTxEvents.Checked = true;
                this.checkBoxTxEvents.CheckState = System.Windows.Forms.CheckState.Checked;
                this.checkBoxTxEvents.Location = new System.Drawing.Point(87, 12);
                this.checkBoxTxEvents.Name = "checkBoxTxEvents";
                this.checkBoxTxEvents.Size = new System.Drawing.Size(74, 17);
                this.checkBoxTxEvents.TabIndex = 7;
                this.checkBoxTxEvents.Text = "Tx Events";
                this.checkBoxTxEvents.UseVisualStyleBackColor = true;
                // 
                // checkBoxEnable
                // 
                this.checkBoxEnable.AutoSize = true;
                this.checkBoxEnable.Checked = global::DradaNo.OptiCAN.Settings.Default.OptiCANEvents_Enable;
                this.checkBoxEnable.CheckState = System.Windows.Forms.CheckState.Checked;
                this.checkBoxEnable.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::DradaNo.OptiCAN.Settings.Default, "OptiCANEvents_Enable", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                this.checkBoxEnable.Location = new System.Drawing.Point(12, 12);
                this.checkBoxEnable.Name = "checkBoxEnable";
                this.checkBoxEnable.Size = new System.Drawing.Size(59, 17);
                this.checkBoxEnable.TabIndex = 6;
                this.checkBoxEnable.Text = "Enable";
                this.checkBoxEnable.UseVisualStyleBackColor = true;
                // 
                // richTextBox1
                // 
                this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
                this.richTextBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.richTextBox1.HideSelection = false;
                this.richTextBox1.Location = new System.Drawing.Point(12, 35);
                this.richTextBox1.Name = "richTextBox1";
                this.richTextBox1.Size = new System.Drawing.Size(635, 285);
                this.richTextBox1.TabIndex = 5;
                this.richTextBox1.Text = "";
                // 
                // buttonClearMessages
                // 
                this.buttonClearMessages.Location = new System.Drawing.Point(326, 6);
                this.buttonClearMessages.Name = "buttonClearMessages";
                this.buttonClearMessages.Size = new System.Drawing.Size(114, 23);
                this.buttonClearMessages.TabIndex = 16;
                this.buttonClearMessages.Text = "Clear Messages";
                this.buttonClearMessages.UseVisualStyleBackColor = true;
                this.buttonClearMessages.Click += new System.EventHandler(this.buttonClearMessages_Click);
                // 
                // OptiCANEventsForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(659, 332);
                this.Controls.Add(this.buttonClearMessages);
                this.Controls.Add(this.checkBoxErrEvents);
                this.Controls.Add(this.checkBoxRxEvents);
                this.Controls.Add(this.checkBoxTxEvents);
                this.Controls.Add(this.checkBoxEnable);
                this.Controls.Add(this.richTextBox1);
                this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::DradaNo.OptiCAN.Settings.Default, "OptiCANEventsForm_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                this.Location = global::DradaNo.OptiCAN.Settings.Default.OptiCANEventsForm_Location;
                this.Name = "OptiCANEventsForm";
                this.Text = "OptiCANEventsForm";
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OptiCANEventsForm_FormClosing);
                this.ResumeLayout(false);
                this.PerformLayout();

            }
        #endregion
    }
}
