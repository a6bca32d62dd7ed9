/*
 * Dialog for a Solves-IT target: the user picks a DCPN from a drop-down list, and three option
 * boxes show the features of that DCPN.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelvoVex
{
	/// <summary>
	/// TargetFunctionPropertiesForm provides all the UI functionality to allow users to select options available
	///	as determined by the specific ECM/Target configuration being used.
	/// </summary>
    internal partial class HCS12_SolvesIt_TargetFunctionPropertiesForm : System.Windows.Forms.Form
    {
        public int m_nCurrentOption;
        /// <summary>
        /// Native record for this target, reached only through a pointer.
        /// </summary>
        protected unsafe CHCS12_SolvesIt_TargetFunctionInfo* m_pTargetFunctionInfo;
        private Button buttonOK;
        private Button buttonCancel;
        private ComboBox comboBoxDcpn;
        private Label label1;
        private GroupBox groupBox1;
        /// <summary>
        /// AutoCheck is off for all three option boxes, so clicking them does not toggle them and
        /// their state can only be set in code.
        /// </summary>
        private CheckBox checkBoxRtc;
        private CheckBox checkBoxDisplay4x7;
        private CheckBox checkBoxPushButtonsx2;
        private System.ComponentModel.Container components = null;

        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxDcpn = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxPushButtonsx2 = new System.Windows.Forms.CheckBox();
            this.checkBoxDisplay4x7 = new System.Windows.Forms.CheckBox();
            this.checkBoxRtc = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(48, 200);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";               
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(168, 200);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";               
            // 
            // comboBoxDcpn
            // 
            this.comboBoxDcpn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDcpn.Location = new System.Drawing.Point(56, 16);
            this.comboBoxDcpn.Name = "comboBoxDcpn";
            this.comboBoxDcpn.Size = new System.Drawing.Size(144, 21);
            this.comboBoxDcpn.TabIndex = 3;
            this.comboBoxDcpn.SelectedIndexChanged += new System.EventHandler(this.comboBoxDcpn_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 23);
            this.label1.TabIndex = 4;
            this.label1.Text = "DCPN:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxPushButtonsx2);
            this.groupBox1.Controls.Add(this.checkBoxDisplay4x7);
            this.groupBox1.Controls.Add(this.checkBoxRtc);
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 136);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Solves-IT Options";
            // 
            // checkBoxPushButtonsx2
            // 
            this.checkBoxPushButtonsx2.AutoCheck = false;
            this.checkBoxPushButtonsx2.Location = new System.Drawing.Point(16, 72);
            this.checkBoxPushButtonsx2.Name = "checkBoxPushButtonsx2";
            this.checkBoxPushButtonsx2.Size = new System.Drawing.Size(144, 24);
            this.checkBoxPushButtonsx2.TabIndex = 2;
            this.checkBoxPushButtonsx2.Text = "2 Push Buttons";
            // 
            // checkBoxDisplay4x7
            // 
            this.checkBoxDisplay4x7.AutoCheck = false;
            this.checkBoxDisplay4x7.Location = new System.Drawing.Point(16, 48);
            this.checkBoxDisplay4x7.Name = "checkBoxDisplay4x7";
            this.checkBoxDisplay4x7.Size = new System.Drawing.Size(144, 24);
            this.checkBoxDisplay4x7.TabIndex = 1;
            this.checkBoxDisplay4x7.Text = "Display (4, 7 Segment)";

            // 
            // checkBoxRtc
            // 
            this.checkBoxRtc.AutoCheck = false;
            this.checkBoxRtc.Location = new System.Drawing.Point(16, 24);
            this.checkBoxRtc.Name = "checkBoxRtc";
            this.checkBoxRtc.Size = new System.Drawing.Size(144, 24);
            this.checkBoxRtc.TabIndex = 0;
            this.checkBoxRtc.Text = "Real Time Clock";

            // 
            // HCS12_SolvesIt_TargetFunctionPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(292, 229);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxDcpn);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "HCS12_SolvesIt_TargetFunctionPropertiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Solves-IT Properties";
            this.Load += new System.EventHandler(this.HCS12_SolvesIt_TargetFunctionPropertiesForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
