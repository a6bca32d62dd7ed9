using System.Windows.Forms;

namespace EZLadder;
public partial class ProjectSettingsForm : Form
{
	protected Telvotec.LDDLL.ProjectSettings m_pProjSet;
	protected Telvotec.LDDLL.LDData m_pDoc;
	private System.Windows.Forms.Button buttonCancel;
	private System.Windows.Forms.Button buttonOK;
	private System.Windows.Forms.Label labelVersion;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label4;
	private rj2_cs.Forms.IPAddressTextBox textBoxVersion;
	private System.Windows.Forms.TextBox textBoxBuild;
	private System.Windows.Forms.GroupBox groupBoxLadder;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.TextBox textBoxNumRungs;
	private System.Windows.Forms.Button buttonModbus;
	private System.Windows.Forms.GroupBox groupBoxTarget;
	private System.Windows.Forms.Button buttonProperties;
	private System.Windows.Forms.ColumnHeader columnHeader1;
	private System.Windows.Forms.ColumnHeader columnHeader2;
	private System.Windows.Forms.GroupBox groupBoxCodeType;
	private System.Windows.Forms.RadioButton radioButtonCodeTypeBasic;
	private System.Windows.Forms.RadioButton radioButtonCodeTypeC;
	private System.Windows.Forms.RadioButton radioButtonCodeTypeAsm;
	private System.Windows.Forms.TabControl tabControl1;
	private System.Windows.Forms.TabPage tabPageTarget;
	private System.Windows.Forms.TabPage tabPageVersion;
	private System.Windows.Forms.TabPage tabPageOptions;
	private System.Windows.Forms.GroupBox groupBoxSerialSettings;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.ComboBox comboBoxCommsPort;
	private System.Windows.Forms.GroupBox groupBoxEEProm;
	private System.Windows.Forms.CheckBox checkBoxEraseEEProm;
	private System.Windows.Forms.Button buttonEditPasswords;
	private System.Windows.Forms.RichTextBox richTextBoxNotes;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.TextBox textBoxPhoneNumber;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.TextBox textBoxCompanyName;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.ListView listViewTargets;
	private bool m_fModified;
	private bool fEditorMode;
	private Telvotec.LDDLL.TargetFunctionInfo m_pTmpTargetFunctionInfo;
	private Telvotec.LDDLL.TargetFunctionInfo m_pTargetFunctionInfo;
	private System.ComponentModel.Container components;
	public ProjectSettingsForm()
	{
		try
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}
	private void DisposeComponents()
	{
		if (components != null)
		{
			components.Dispose();
		}
		System.GC.KeepAlive(this);
	}
	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EZLadder.ProjectSettingsForm));
		this.groupBoxTarget = new System.Windows.Forms.GroupBox();
		this.buttonModbus = new System.Windows.Forms.Button();
		this.listViewTargets = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
		this.buttonProperties = new System.Windows.Forms.Button();
		this.groupBoxCodeType = new System.Windows.Forms.GroupBox();
		this.radioButtonCodeTypeAsm = new System.Windows.Forms.RadioButton();
		this.radioButtonCodeTypeC = new System.Windows.Forms.RadioButton();
		this.radioButtonCodeTypeBasic = new System.Windows.Forms.RadioButton();
		this.tabControl1 = new System.Windows.Forms.TabControl();
		this.tabPageTarget = new System.Windows.Forms.TabPage();
		this.groupBoxSerialSettings = new System.Windows.Forms.GroupBox();
		this.label1 = new System.Windows.Forms.Label();
		this.comboBoxCommsPort = new System.Windows.Forms.ComboBox();
		this.tabPageVersion = new System.Windows.Forms.TabPage();
		this.richTextBoxNotes = new System.Windows.Forms.RichTextBox();
		this.label7 = new System.Windows.Forms.Label();
		this.textBoxPhoneNumber = new System.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.textBoxCompanyName = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.textBoxBuild = new System.Windows.Forms.TextBox();
		this.textBoxVersion = new rj2_cs.Forms.IPAddressTextBox();
		this.textBoxVersion.Location = new System.Drawing.Point(113, 13);
		this.textBoxVersion.Name = "textBoxVersion";
		this.textBoxVersion.Size = new System.Drawing.Size(100, 20);
		this.label4 = new System.Windows.Forms.Label();
		this.labelVersion = new System.Windows.Forms.Label();
		this.tabPageOptions = new System.Windows.Forms.TabPage();
		this.groupBoxEEProm = new System.Windows.Forms.GroupBox();
		this.checkBoxEraseEEProm = new System.Windows.Forms.CheckBox();
		this.groupBoxLadder = new System.Windows.Forms.GroupBox();
		this.textBoxNumRungs = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.buttonEditPasswords = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.buttonOK = new System.Windows.Forms.Button();
		this.groupBoxTarget.SuspendLayout();
		this.groupBoxCodeType.SuspendLayout();
		this.tabControl1.SuspendLayout();
		this.tabPageTarget.SuspendLayout();
		this.groupBoxSerialSettings.SuspendLayout();
		this.tabPageVersion.SuspendLayout();
		this.tabPageOptions.SuspendLayout();
		this.groupBoxEEProm.SuspendLayout();
		this.groupBoxLadder.SuspendLayout();
		this.SuspendLayout();
		// 
		// groupBoxTarget
		// 
		this.groupBoxTarget.Controls.Add(this.buttonModbus);
		this.groupBoxTarget.Controls.Add(this.listViewTargets);
		this.groupBoxTarget.Controls.Add(this.buttonProperties);
		this.groupBoxTarget.Location = new System.Drawing.Point(8, 8);
		this.groupBoxTarget.Name = "groupBoxTarget";
		this.groupBoxTarget.Size = new System.Drawing.Size(528, 152);
		this.groupBoxTarget.TabIndex = 0;
		this.groupBoxTarget.TabStop = false;
		this.groupBoxTarget.Text = "Target";
		// 
		// buttonModbus
		// 
		this.buttonModbus.Location = new System.Drawing.Point(440, 48);
		this.buttonModbus.Name = "buttonModbus";
		this.buttonModbus.Size = new System.Drawing.Size(75, 23);
		this.buttonModbus.TabIndex = 2;
		this.buttonModbus.Text = "Modbus";
		this.buttonModbus.Visible = false;
		this.buttonModbus.Click += new System.EventHandler(this.buttonModbus_Click);
		// 
		// listViewTargets
		// 
		this.listViewTargets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
		this.listViewTargets.FullRowSelect = true;
		this.listViewTargets.HideSelection = false;
		this.listViewTargets.Location = new System.Drawing.Point(8, 16);
		this.listViewTargets.MultiSelect = false;
		this.listViewTargets.Name = "listViewTargets";
		this.listViewTargets.Size = new System.Drawing.Size(424, 128);
		this.listViewTargets.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.listViewTargets.TabIndex = 0;
		this.listViewTargets.UseCompatibleStateImageBehavior = false;
		this.listViewTargets.View = System.Windows.Forms.View.Details;
		this.listViewTargets.SelectedIndexChanged += new System.EventHandler(this.listViewTargets_SelectedIndexChanged);
		// 
		// columnHeader1
		// 
		this.columnHeader1.Text = "Name";
		this.columnHeader1.Width = 176;
		// 
		// columnHeader2
		// 
		this.columnHeader2.Text = "Description";
		this.columnHeader2.Width = 243;
		// 
		// buttonProperties
		// 
		this.buttonProperties.Location = new System.Drawing.Point(440, 16);
		this.buttonProperties.Name = "buttonProperties";
		this.buttonProperties.Size = new System.Drawing.Size(75, 23);
		this.buttonProperties.TabIndex = 0;
		this.buttonProperties.Text = "Properties";
		this.buttonProperties.Visible = false;
		this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
		// 
		// groupBoxCodeType
		// 
		this.groupBoxCodeType.Controls.Add(this.radioButtonCodeTypeAsm);
		this.groupBoxCodeType.Controls.Add(this.radioButtonCodeTypeC);
		this.groupBoxCodeType.Controls.Add(this.radioButtonCodeTypeBasic);
		this.groupBoxCodeType.Location = new System.Drawing.Point(8, 168);
		this.groupBoxCodeType.Name = "groupBoxCodeType";
		this.groupBoxCodeType.Size = new System.Drawing.Size(120, 96);
		this.groupBoxCodeType.TabIndex = 1;
		this.groupBoxCodeType.TabStop = false;
		this.groupBoxCodeType.Text = "Code Type";
		this.groupBoxCodeType.Visible = false;
		// 
		// radioButtonCodeTypeAsm
		// 
		this.radioButtonCodeTypeAsm.Location = new System.Drawing.Point(8, 64);
		this.radioButtonCodeTypeAsm.Name = "radioButtonCodeTypeAsm";
		this.radioButtonCodeTypeAsm.Size = new System.Drawing.Size(104, 24);
		this.radioButtonCodeTypeAsm.TabIndex = 2;
		this.radioButtonCodeTypeAsm.Text = "Asm";
		this.radioButtonCodeTypeAsm.CheckedChanged += new System.EventHandler(this.CodeTypeChanged);
		// 
		// radioButtonCodeTypeC
		// 
		this.radioButtonCodeTypeC.Location = new System.Drawing.Point(8, 40);
		this.radioButtonCodeTypeC.Name = "radioButtonCodeTypeC";
		this.radioButtonCodeTypeC.Size = new System.Drawing.Size(104, 24);
		this.radioButtonCodeTypeC.TabIndex = 1;
		this.radioButtonCodeTypeC.Text = "C";
		this.radioButtonCodeTypeC.CheckedChanged += new System.EventHandler(this.CodeTypeChanged);
		// 
		// radioButtonCodeTypeBasic
		// 
		this.radioButtonCodeTypeBasic.Location = new System.Drawing.Point(8, 16);
		this.radioButtonCodeTypeBasic.Name = "radioButtonCodeTypeBasic";
		this.radioButtonCodeTypeBasic.Size = new System.Drawing.Size(104, 24);
		this.radioButtonCodeTypeBasic.TabIndex = 0;
		this.radioButtonCodeTypeBasic.Text = "Basic";
		this.radioButtonCodeTypeBasic.CheckedChanged += new System.EventHandler(this.CodeTypeChanged);
		// 
		// tabControl1
		// 
		this.tabControl1.Controls.Add(this.tabPageTarget);
		this.tabControl1.Controls.Add(this.tabPageVersion);
		this.tabControl1.Controls.Add(this.tabPageOptions);
		this.tabControl1.Location = new System.Drawing.Point(0, 8);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(552, 296);
		this.tabControl1.TabIndex = 2;
		// 
		// tabPageTarget
		// 
		this.tabPageTarget.Controls.Add(this.groupBoxSerialSettings);
		this.tabPageTarget.Controls.Add(this.groupBoxCodeType);
		this.tabPageTarget.Controls.Add(this.groupBoxTarget);
		this.tabPageTarget.Location = new System.Drawing.Point(4, 22);
		this.tabPageTarget.Name = "tabPageTarget";
		this.tabPageTarget.Size = new System.Drawing.Size(544, 270);
		this.tabPageTarget.TabIndex = 0;
		this.tabPageTarget.Text = "Target";
		// 
		// groupBoxSerialSettings
		// 
		this.groupBoxSerialSettings.Controls.Add(this.label1);
		this.groupBoxSerialSettings.Controls.Add(this.comboBoxCommsPort);
		this.groupBoxSerialSettings.Location = new System.Drawing.Point(207, 168);
		this.groupBoxSerialSettings.Name = "groupBoxSerialSettings";
		this.groupBoxSerialSettings.Size = new System.Drawing.Size(329, 100);
		this.groupBoxSerialSettings.TabIndex = 2;
		this.groupBoxSerialSettings.TabStop = false;
		this.groupBoxSerialSettings.Text = "Communications Settings";
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 24);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(64, 23);
		this.label1.TabIndex = 0;
		this.label1.Text = "Port:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// comboBoxCommsPort
		// 
		this.comboBoxCommsPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxCommsPort.Location = new System.Drawing.Point(80, 24);
		this.comboBoxCommsPort.Name = "comboBoxCommsPort";
		this.comboBoxCommsPort.Size = new System.Drawing.Size(236, 21);
		this.comboBoxCommsPort.TabIndex = 2;
		this.comboBoxCommsPort.SelectedIndexChanged += new System.EventHandler(this.SerialPropChanged);
		// 
		// tabPageVersion
		// 
		this.tabPageVersion.Controls.Add(this.richTextBoxNotes);
		this.tabPageVersion.Controls.Add(this.label7);
		this.tabPageVersion.Controls.Add(this.textBoxPhoneNumber);
		this.tabPageVersion.Controls.Add(this.label6);
		this.tabPageVersion.Controls.Add(this.textBoxCompanyName);
		this.tabPageVersion.Controls.Add(this.label2);
		this.tabPageVersion.Controls.Add(this.textBoxBuild);
		this.tabPageVersion.Controls.Add(this.label4);
		this.tabPageVersion.Controls.Add(this.labelVersion);
		this.tabPageVersion.Controls.Add(this.textBoxVersion);
		this.tabPageVersion.Location = new System.Drawing.Point(4, 22);
		this.tabPageVersion.Name = "tabPageVersion";
		this.tabPageVersion.Size = new System.Drawing.Size(544, 270);
		this.tabPageVersion.TabIndex = 1;
		this.tabPageVersion.Text = "Version";
		// 
		// richTextBoxNotes
		// 
		this.richTextBoxNotes.AcceptsTab = true;
		this.richTextBoxNotes.Location = new System.Drawing.Point(113, 161);
		this.richTextBoxNotes.Name = "richTextBoxNotes";
		this.richTextBoxNotes.Size = new System.Drawing.Size(422, 106);
		this.richTextBoxNotes.TabIndex = 8;
		this.richTextBoxNotes.Text = "";
		// 
		// label7
		// 
		this.label7.Location = new System.Drawing.Point(17, 159);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(88, 23);
		this.label7.TabIndex = 7;
		this.label7.Text = "Notes:";
		this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// textBoxPhoneNumber
		// 
		this.textBoxPhoneNumber.Location = new System.Drawing.Point(113, 133);
		this.textBoxPhoneNumber.Name = "textBoxPhoneNumber";
		this.textBoxPhoneNumber.Size = new System.Drawing.Size(100, 20);
		this.textBoxPhoneNumber.TabIndex = 4;
		// 
		// label6
		// 
		this.label6.Location = new System.Drawing.Point(14, 133);
		this.label6.Name = "label6";
		this.label6.Size = new System.Drawing.Size(91, 23);
		this.label6.TabIndex = 5;
		this.label6.Text = "Phone Number:";
		this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// textBoxCompanyName
		// 
		this.textBoxCompanyName.Location = new System.Drawing.Point(113, 107);
		this.textBoxCompanyName.Name = "textBoxCompanyName";
		this.textBoxCompanyName.Size = new System.Drawing.Size(100, 20);
		this.textBoxCompanyName.TabIndex = 2;
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(11, 107);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(94, 23);
		this.label2.TabIndex = 3;
		this.label2.Text = "Company Name:";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// textBoxBuild
		// 
		this.textBoxBuild.Location = new System.Drawing.Point(113, 45);
		this.textBoxBuild.Name = "textBoxBuild";
		this.textBoxBuild.Size = new System.Drawing.Size(100, 20);
		this.textBoxBuild.TabIndex = 1;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(41, 45);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(64, 23);
		this.label4.TabIndex = 1;
		this.label4.Text = "Build:";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// labelVersion
		// 
		this.labelVersion.Location = new System.Drawing.Point(41, 13);
		this.labelVersion.Name = "labelVersion";
		this.labelVersion.Size = new System.Drawing.Size(64, 23);
		this.labelVersion.TabIndex = 0;
		this.labelVersion.Text = "Version:";
		this.labelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// tabPageOptions
		// 
		this.tabPageOptions.Controls.Add(this.groupBoxEEProm);
		this.tabPageOptions.Controls.Add(this.groupBoxLadder);
		this.tabPageOptions.Location = new System.Drawing.Point(4, 22);
		this.tabPageOptions.Name = "tabPageOptions";
		this.tabPageOptions.Size = new System.Drawing.Size(544, 270);
		this.tabPageOptions.TabIndex = 2;
		this.tabPageOptions.Text = "Options";
		// 
		// groupBoxEEProm
		// 
		this.groupBoxEEProm.Controls.Add(this.checkBoxEraseEEProm);
		this.groupBoxEEProm.Location = new System.Drawing.Point(8, 80);
		this.groupBoxEEProm.Name = "groupBoxEEProm";
		this.groupBoxEEProm.Size = new System.Drawing.Size(240, 56);
		this.groupBoxEEProm.TabIndex = 1;
		this.groupBoxEEProm.TabStop = false;
		this.groupBoxEEProm.Text = "EEProm";
		// 
		// checkBoxEraseEEProm
		// 
		this.checkBoxEraseEEProm.Location = new System.Drawing.Point(16, 24);
		this.checkBoxEraseEEProm.Name = "checkBoxEraseEEProm";
		this.checkBoxEraseEEProm.Size = new System.Drawing.Size(216, 24);
		this.checkBoxEraseEEProm.TabIndex = 0;
		this.checkBoxEraseEEProm.Text = "Erase EEProm on Progam Download";
		// 
		// groupBoxLadder
		// 
		this.groupBoxLadder.Controls.Add(this.textBoxNumRungs);
		this.groupBoxLadder.Controls.Add(this.label5);
		this.groupBoxLadder.Location = new System.Drawing.Point(8, 8);
		this.groupBoxLadder.Name = "groupBoxLadder";
		this.groupBoxLadder.Size = new System.Drawing.Size(240, 64);
		this.groupBoxLadder.TabIndex = 0;
		this.groupBoxLadder.TabStop = false;
		this.groupBoxLadder.Text = "Ladder";
		// 
		// textBoxNumRungs
		// 
		this.textBoxNumRungs.Location = new System.Drawing.Point(120, 24);
		this.textBoxNumRungs.Name = "textBoxNumRungs";
		this.textBoxNumRungs.Size = new System.Drawing.Size(80, 20);
		this.textBoxNumRungs.TabIndex = 2;
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(8, 24);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(100, 23);
		this.label5.TabIndex = 1;
		this.label5.Text = "Number of rungs:";
		this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// buttonEditPasswords
		// 
		this.buttonEditPasswords.Location = new System.Drawing.Point(12, 316);
		this.buttonEditPasswords.Name = "buttonEditPasswords";
		this.buttonEditPasswords.Size = new System.Drawing.Size(115, 23);
		this.buttonEditPasswords.TabIndex = 3;
		this.buttonEditPasswords.Text = "Edit Passwords";
		this.buttonEditPasswords.UseVisualStyleBackColor = true;
		this.buttonEditPasswords.Visible = false;
		this.buttonEditPasswords.Click += new System.EventHandler(this.buttonEditPasswords_Click);
		// 
		// buttonCancel
		// 
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Location = new System.Drawing.Point(464, 316);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(75, 23);
		this.buttonCancel.TabIndex = 4;
		this.buttonCancel.Text = "Cancel";
		this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
		// 
		// buttonOK
		// 
		this.buttonOK.Location = new System.Drawing.Point(368, 316);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size(75, 23);
		this.buttonOK.TabIndex = 3;
		this.buttonOK.Text = "OK";
		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
		// 
		// ProjectSettingsForm
		// 
		this.AcceptButton = this.buttonOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(552, 350);
		this.Controls.Add(this.buttonEditPasswords);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.tabControl1);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.Name = "ProjectSettingsForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Project Settings";
		this.Closed += new System.EventHandler(this.ProjectSettingsForm_Closed);
		this.Load += new System.EventHandler(this.ProjectSettingsForm_Load);
		this.groupBoxTarget.ResumeLayout(false);
		this.groupBoxCodeType.ResumeLayout(false);
		this.tabControl1.ResumeLayout(false);
		this.tabPageTarget.ResumeLayout(false);
		this.groupBoxSerialSettings.ResumeLayout(false);
		this.tabPageVersion.ResumeLayout(false);
		this.tabPageVersion.PerformLayout();
		this.tabPageOptions.ResumeLayout(false);
		this.groupBoxEEProm.ResumeLayout(false);
		this.groupBoxLadder.ResumeLayout(false);
		this.groupBoxLadder.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion
	private void InitVersion()
	{
		{
			textBoxVersion.SetAddress(m_pProjSet.dwVersionNumber);
			textBoxBuild.Text = m_pProjSet.dwBuildNumber.ToString();
			textBoxCompanyName.Text = m_pProjSet.m_sCompanyName;
			textBoxPhoneNumber.Text = m_pProjSet.m_sPhoneNumber;
			richTextBoxNotes.Text = m_pProjSet.m_sNotes;
		}
		System.GC.KeepAlive(this);
	}
	private bool UpdateVersion()
	{
		uint dwBuild;
		try
		{
			dwBuild = uint.Parse(textBoxBuild.Text, System.Globalization.NumberFormatInfo.CurrentInfo);
			if (dwBuild != m_pProjSet.dwBuildNumber)
			{
				SetModified();
			}
			m_pProjSet.dwBuildNumber = dwBuild;
		}
		catch (System.Exception)
		{
			System.Windows.Forms.MessageBox.Show("Invalid Build Number");
			return false;
		}
		try
		{
			dwBuild = textBoxVersion.GetAddress();
			if (m_pProjSet.dwVersionNumber != dwBuild)
			{
				SetModified();
			}
			m_pProjSet.dwVersionNumber = dwBuild;
		}
		catch (System.Exception)
		{
			System.Windows.Forms.MessageBox.Show("Invalid Version Number");
			System.GC.KeepAlive(this);
			return false;
		}
		if (textBoxCompanyName.Text != m_pProjSet.m_sCompanyName)
		{
			SetModified();
			m_pProjSet.m_sCompanyName = textBoxCompanyName.Text;
		}
		if (textBoxPhoneNumber.Text != m_pProjSet.m_sPhoneNumber)
		{
			SetModified();
			m_pProjSet.m_sPhoneNumber = textBoxPhoneNumber.Text;
		}
		if (richTextBoxNotes.Text != m_pProjSet.m_sNotes)
		{
			SetModified();
			m_pProjSet.m_sNotes = richTextBoxNotes.Text;
		}
		System.GC.KeepAlive(this);
		return true;
	}
	private void InitOptions()
	{
		{
			textBoxNumRungs.Text = m_pProjSet.lNumRungs.ToString();
			checkBoxEraseEEProm.Checked = m_pProjSet.m_fEraseEEPromOnDownload;
		}
		System.GC.KeepAlive(this);
	}
	private bool UpdateOptions()
	{
		int numRungs;
		numRungs = int.Parse(textBoxNumRungs.Text, System.Globalization.NumberFormatInfo.CurrentInfo);
		if (numRungs != m_pProjSet.lNumRungs)
		{
			SetModified();
		}
		m_pProjSet.lNumRungs = numRungs;
		if (m_pProjSet.m_fEraseEEPromOnDownload != checkBoxEraseEEProm.Checked)
		{
			SetModified();
		}
		m_pProjSet.m_fEraseEEPromOnDownload = checkBoxEraseEEProm.Checked;
		if (m_pProjSet.lNumRungs < GetNumRungs())
		{
			System.Windows.Forms.MessageBox.Show("ERROR Objects must be deleted from \nrungs before they can be removed.");
			textBoxNumRungs.Text = GetNumRungs().ToString();
			System.GC.KeepAlive(this);
			return false;
		}
		if (m_pProjSet.lNumRungs > 50000)
		{
			System.Windows.Forms.MessageBox.Show("ERROR Too many rungs.  The limit is 50,000");
			textBoxNumRungs.Text = "50000";
			System.GC.KeepAlive(this);
			return false;
		}
		return true;
	}
	private void SetModified()
	{
		m_fModified = true;
	}
	private void listViewTargets_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (listViewTargets.SelectedItems.Count != 0)
		{
			CheckTargetList();
			listViewTargets.SelectedItems[0].EnsureVisible();
		}
		System.GC.KeepAlive(this);
	}
	private void CodeTypeChanged(object sender, System.EventArgs e)
	{
		SetModified();
	}
	private void SerialPropChanged(object sender, System.EventArgs e)
	{
		SetModified();
	}
	private void buttonCancel_Click(object sender, System.EventArgs e)
	{
	}
	private void buttonEditPasswords_Click(object sender, System.EventArgs e)
	{
		if (!m_pProjSet.CheckUserPermissions_IsMaster(m_pDoc))
		{
			System.GC.KeepAlive(this);
			return;
		}
		System.Nullable<bool> r = Telvotec.EZLadder.Windows.UserPasswordSetupWindow.ShowDialog(this, m_pProjSet);
		if (r.HasValue && (r.Value == true))
		{
			SetModified();
		}
	}
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing)
			{
				DisposeComponents();
			}
		}
		finally
		{
			base.Dispose(disposing);
		}
	}
}
