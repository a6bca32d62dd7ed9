/*
 * A read-only information dialog about objects. A list on the left shows object names sorted
 * ascending. Beside it are two tabs: Basic, with a name and description box, and Detail, with a
 * painted panel between Inputs and Outputs group boxes.
 */
using EZLadder;
using System;
using System.Windows.Forms;

namespace EZLadder;

public partial class ObjectInformationForm : Form
{
	private Telvotec.EZLadder.Framework.IVarDef pObj;

	private ListView listViewObjects;

	private ColumnHeader columnHeader1;

	private TabControl tabControl1;

	private TabPage tabPage1;

	private TabPage tabPage2;

	private Label label1;

	private Label label2;

	private TextBox textBoxName;

	private TextBox textBoxDescription;

	private Panel panelObject;

	private GroupBox groupBox1;

	private GroupBox groupBox2;

	private System.ComponentModel.Container components;

	public ObjectInformationForm()
	{
		try
		{
			InitializeComponent();
		}
		catch
		{
			// If InitializeComponent throws, the form is disposed before rethrowing.
			base.Dispose(true);
			throw;
		}
	}

	private void InitializeComponent()
	{
		System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(EZLadder.ObjectInformationForm));
		this.listViewObjects = new System.Windows.Forms.ListView();
		this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
		this.tabControl1 = new System.Windows.Forms.TabControl();
		this.tabPage1 = new System.Windows.Forms.TabPage();
		this.textBoxDescription = new System.Windows.Forms.TextBox();
		this.textBoxName = new System.Windows.Forms.TextBox();
		this.label2 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.panelObject = new System.Windows.Forms.Panel();
		this.groupBox2 = new System.Windows.Forms.GroupBox();
		this.tabControl1.SuspendLayout();
		this.tabPage1.SuspendLayout();
		this.tabPage2.SuspendLayout();
		this.SuspendLayout();
		this.listViewObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[1] { this.columnHeader1 });
		this.listViewObjects.Location = new System.Drawing.Point(8, 8);
		this.listViewObjects.Name = "listViewObjects";
		this.listViewObjects.Size = new System.Drawing.Size(192, 432);
		this.listViewObjects.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.listViewObjects.TabIndex = 0;
		this.listViewObjects.View = System.Windows.Forms.View.Details;
		this.listViewObjects.SelectedIndexChanged += new System.EventHandler(listViewObjects_SelectedIndexChanged);
		this.columnHeader1.Text = "Object Name";
		this.columnHeader1.Width = 187;
		this.tabControl1.Controls.Add(this.tabPage1);
		this.tabControl1.Controls.Add(this.tabPage2);
		this.tabControl1.Location = new System.Drawing.Point(208, 8);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(416, 432);
		this.tabControl1.TabIndex = 1;
		this.tabPage1.Controls.Add(this.textBoxDescription);
		this.tabPage1.Controls.Add(this.textBoxName);
		this.tabPage1.Controls.Add(this.label2);
		this.tabPage1.Controls.Add(this.label1);
		((System.Windows.Forms.Control)this.tabPage1).Location = new System.Drawing.Point(4, 22);
		this.tabPage1.Name = "tabPage1";
		this.tabPage1.Size = new System.Drawing.Size(408, 406);
		this.tabPage1.TabIndex = 0;
		this.tabPage1.Text = "Basic";
		this.textBoxDescription.Location = new System.Drawing.Point(88, 40);
		this.textBoxDescription.Multiline = true;
		this.textBoxDescription.Name = "textBoxDescription";
		this.textBoxDescription.ReadOnly = true;
		this.textBoxDescription.Size = new System.Drawing.Size(312, 216);
		this.textBoxDescription.TabIndex = 3;
		this.textBoxDescription.Text = "";
		this.textBoxName.Location = new System.Drawing.Point(88, 16);
		this.textBoxName.Name = "textBoxName";
		this.textBoxName.ReadOnly = true;
		this.textBoxName.Size = new System.Drawing.Size(136, 20);
		this.textBoxName.TabIndex = 2;
		this.textBoxName.Text = "";
		this.label2.Location = new System.Drawing.Point(8, 40);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(72, 16);
		this.label2.TabIndex = 1;
		this.label2.Text = "Description:";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.label1.Location = new System.Drawing.Point(8, 16);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(72, 16);
		this.label1.TabIndex = 0;
		this.label1.Text = "Name:";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.tabPage2.Controls.Add(this.groupBox1);
		this.tabPage2.Controls.Add(this.panelObject);
		this.tabPage2.Controls.Add(this.groupBox2);
		((System.Windows.Forms.Control)this.tabPage2).Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Size = new System.Drawing.Size(408, 406);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = "Detail";
		this.groupBox1.Location = new System.Drawing.Point(152, 8);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(248, 192);
		this.groupBox1.TabIndex = 1;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Inputs:";
		this.panelObject.AutoScroll = true;
		this.panelObject.BackColor = System.Drawing.SystemColors.ControlLightLight;
		this.panelObject.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.panelObject.Location = new System.Drawing.Point(8, 8);
		this.panelObject.Name = "panelObject";
		this.panelObject.Size = new System.Drawing.Size(136, 392);
		this.panelObject.TabIndex = 0;
		this.panelObject.Paint += new System.Windows.Forms.PaintEventHandler(panelObject_Paint);
		this.groupBox2.Location = new System.Drawing.Point(152, 208);
		this.groupBox2.Name = "groupBox2";
		this.groupBox2.Size = new System.Drawing.Size(248, 192);
		this.groupBox2.TabIndex = 2;
		this.groupBox2.TabStop = false;
		this.groupBox2.Text = "Outputs:";
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		((System.Windows.Forms.Control)this).ClientSize = new System.Drawing.Size(632, 446);
		this.Controls.Add(this.tabControl1);
		this.Controls.Add(this.listViewObjects);
		this.Icon = resourceManager.GetObject("$this.Icon") as System.Drawing.Icon;
		this.Name = "ObjectInformationForm";
		this.Text = "ObjectInformationForm";
		this.Closing += new System.ComponentModel.CancelEventHandler(ObjectInformationForm_Closing);
		this.Load += new System.EventHandler(ObjectInformationForm_Load);
		this.tabControl1.ResumeLayout(false);
		this.tabPage1.ResumeLayout(false);
		this.tabPage2.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected override void Dispose(bool disposing)
	{
		try
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			System.GC.KeepAlive(this);
		}
		finally
		{
			// Runs in finally so the base form is disposed whatever happens above.
			base.Dispose(disposing);
		}
	}
}
