/*
 * Shows the VB-1000 target settings dialog over a native target-function record reached through a
 * pointer. The constructor builds the controls, lists three option-board choices, selects the one
 * named in the record and fills the description label. Changing the selection refreshes that label
 * through UpdateOptions. The J1939 and OptiCAN buttons open their own dialogs over the same
 * record, passed as its base type, so they work on the same memory this form holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace VelvoVex
{
    unsafe public partial class HCS12_VB_1000_TargetFunctionPropertiesForm : Form
    {
        /// <summary>
        /// The form does not own this record and Dispose never frees it, so the record must outlive
        /// the form and any dialog opened from it.
        /// </summary>
        protected CHCS12_VB_1000_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Button buttonSerialPrintProperties;
        private Label labelOptions;
        private Panel panel1;
        private Button buttonOptiCANProperties;
        private Button buttonJ1939Properties;
        private Button buttonPwmProperties;
        private Button buttonCancel;
        private Button buttonOK;
        private Label label1;
        private ComboBox comboBoxOptionBoard;
        private Container components;
        public HCS12_VB_1000_TargetFunctionPropertiesForm(CHCS12_VB_1000_TargetFunctionInfo* pTargetFunctionInfo)
        {
            // Stays false if any step below throws, so the finally block disposes the half-built
            // form before the exception leaves the constructor.
            bool fReleaseUnmanagedResources = false;
            try
            {
                m_pTargetFunctionInfo = pTargetFunctionInfo;
                this.InitializeComponent();
                this.comboBoxOptionBoard.Items.Add("");
                this.comboBoxOptionBoard.Items.Add("VBEX-TC");
                this.comboBoxOptionBoard.Items.Add("VBEX-TCDOT");
                // OptionBoard is read as a character string up to its first null character, and
                // that text picks the matching list entry.
                this.comboBoxOptionBoard.Text = new string(this.m_pTargetFunctionInfo->OptionBoard);
                // Called directly so the label is set even when setting Text raised no selection
                // change.
                this.UpdateOptions();
                fReleaseUnmanagedResources = true;
            }
            finally
            {
                if (!fReleaseUnmanagedResources)
                {
                    base.Dispose(true);
                }
            }
        }
        /// <summary>
        /// Text is compared exactly and case-sensitively, and any other value, including the empty
        /// entry, clears the label.
        /// </summary>
        protected void UpdateOptions()
        {
            if (this.comboBoxOptionBoard.Text == "VBEX-TC")
            {
                this.labelOptions.Text = "Inputs: 4 Type K Thermocouple inputs";
            }
            else if (this.comboBoxOptionBoard.Text == "VBEX-TCDOT")
            {
                this.labelOptions.Text = "Inputs: 4 - Type K Thermocouple inputs\n" +
                                         "Outputs: 4 - Solid-State Outputs";
            }
            else
            {
                this.labelOptions.Text = "";
            }
        }
        private void ReleaseComponents()
        {
            Container container = this.components;
            if (container != null)
            {
                ((IDisposable)container).Dispose();
            }
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        private void InitializeComponent()
        {
            this.buttonSerialPrintProperties = new System.Windows.Forms.Button();
            this.buttonOptiCANProperties = new System.Windows.Forms.Button();
            this.buttonJ1939Properties = new System.Windows.Forms.Button();
            this.buttonPwmProperties = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxOptionBoard = new System.Windows.Forms.ComboBox();
            this.labelOptions = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonSerialPrintProperties
            // 
            this.buttonSerialPrintProperties.Location = new System.Drawing.Point(342, 102);
            this.buttonSerialPrintProperties.Name = "buttonSerialPrintProperties";
            this.buttonSerialPrintProperties.Size = new System.Drawing.Size(128, 23);
            this.buttonSerialPrintProperties.TabIndex = 13;
            this.buttonSerialPrintProperties.Text = "Serial Print Properties";
            this.buttonSerialPrintProperties.UseVisualStyleBackColor = true;
            this.buttonSerialPrintProperties.Click += new System.EventHandler(this.buttonSerialPrintProperties_Click);
            // 
            // buttonOptiCANProperties
            // 
            this.buttonOptiCANProperties.Location = new System.Drawing.Point(342, 73);
            this.buttonOptiCANProperties.Name = "buttonOptiCANProperties";
            this.buttonOptiCANProperties.Size = new System.Drawing.Size(128, 23);
            this.buttonOptiCANProperties.TabIndex = 12;
            this.buttonOptiCANProperties.Text = "OptiCAN Properties";
            this.buttonOptiCANProperties.Click += new System.EventHandler(this.buttonOptiCANProperties_Click);
            // 
            // buttonJ1939Properties
            // 
            this.buttonJ1939Properties.Location = new System.Drawing.Point(342, 44);
            this.buttonJ1939Properties.Name = "buttonJ1939Properties";
            this.buttonJ1939Properties.Size = new System.Drawing.Size(128, 23);
            this.buttonJ1939Properties.TabIndex = 11;
            this.buttonJ1939Properties.Text = "J1939 Properties";
            this.buttonJ1939Properties.Click += new System.EventHandler(this.buttonJ1939Properties_Click);
            // 
            // buttonPwmProperties
            // 
            this.buttonPwmProperties.Location = new System.Drawing.Point(342, 15);
            this.buttonPwmProperties.Name = "buttonPwmProperties";
            this.buttonPwmProperties.Size = new System.Drawing.Size(128, 23);
            this.buttonPwmProperties.TabIndex = 10;
            this.buttonPwmProperties.Text = "PWM Properties";
            this.buttonPwmProperties.UseVisualStyleBackColor = true;
            this.buttonPwmProperties.Click += new System.EventHandler(this.buttonPwmProperties_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(276, 287);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(132, 287);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Option Board:";
            // 
            // comboBoxOptionBoard
            // 
            this.comboBoxOptionBoard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOptionBoard.FormattingEnabled = true;
            this.comboBoxOptionBoard.Location = new System.Drawing.Point(108, 12);
            this.comboBoxOptionBoard.Name = "comboBoxOptionBoard";
            this.comboBoxOptionBoard.Size = new System.Drawing.Size(121, 21);
            this.comboBoxOptionBoard.TabIndex = 17;
            this.comboBoxOptionBoard.SelectedIndexChanged += new System.EventHandler(this.comboBoxOptionBoard_SelectedIndexChanged);
            // 
            // labelOptions
            // 
            this.labelOptions.Location = new System.Drawing.Point(3, 5);
            this.labelOptions.Name = "labelOptions";
            this.labelOptions.Size = new System.Drawing.Size(318, 232);
            this.labelOptions.TabIndex = 18;
            this.labelOptions.Text = "label2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelOptions);
            this.panel1.Location = new System.Drawing.Point(12, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(324, 242);
            this.panel1.TabIndex = 19;
            // 
            // HCS12_VB_1000_TargetFunctionPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(482, 322);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.comboBoxOptionBoard);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSerialPrintProperties);
            this.Controls.Add(this.buttonOptiCANProperties);
            this.Controls.Add(this.buttonJ1939Properties);
            this.Controls.Add(this.buttonPwmProperties);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "HCS12_VB_1000_TargetFunctionPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VB-1000";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void buttonJ1939Properties_Click(object sender, EventArgs e)
        {
            // The child dialog is modal, so this form waits until it closes.
            HCS12_TargetJ1939PropertiesForm J1939PropertiesForm = new HCS12_TargetJ1939PropertiesForm((CTargetFunctionInfo*)m_pTargetFunctionInfo);
            J1939PropertiesForm.ShowDialog();
        }
        private void buttonOptiCANProperties_Click(object sender, EventArgs e)
        {
            HCS12_TargetOptiCANPropertiesForm OptiCANPropertiesForm = new HCS12_TargetOptiCANPropertiesForm((CTargetFunctionInfo*)m_pTargetFunctionInfo);
            OptiCANPropertiesForm.ShowDialog();
        }
        private void comboBoxOptionBoard_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateOptions();
        }
    }
}
