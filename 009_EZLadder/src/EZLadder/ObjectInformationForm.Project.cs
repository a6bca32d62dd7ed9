/*
 * Lists the project's variables. Picking one fills in its name and a text summary, including how
 * many ladder objects use it, and repaints a panel that draws it as a labelled box. The selected
 * variable is held in pObj, which the selection, paint and closing handlers share.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework;

namespace EZLadder;

public partial class ObjectInformationForm
{
	private Telvotec.LDDLL.LDData ldData;

	/// <summary>Shows the project's variables and the ladder objects that use them.</summary>
	public ObjectInformationForm(Telvotec.LDDLL.LDData ldData) : this()
	{
		this.ldData = ldData;
	}

	private void ObjectInformationForm_Load(object sender, System.EventArgs e)
	{
		Text = "Object Information";
		if (ldData == null) return;
		foreach (var varDef in ldData.varDefList)
		{
			listViewObjects.Items.Add(new ListViewItem(varDef.sName) { Tag = varDef });
		}
		// Selecting the first item raises SelectedIndexChanged, so the details are filled in as
		// the form opens.
		if (listViewObjects.Items.Count > 0) listViewObjects.Items[0].Selected = true;
	}

	private void listViewObjects_SelectedIndexChanged(object sender, System.EventArgs e)
	{
		if (listViewObjects.SelectedItems.Count == 0) return;
		// Each item's Tag holds its variable, set in the Load handler.
		pObj = (IVarDef)listViewObjects.SelectedItems[0].Tag;
		textBoxName.Text = pObj.sName;
		textBoxDescription.Text = string.Format("{0}\r\nType: {1}\r\nAttribute: {2}\r\nI/O: {3}\r\nDefault: {4}\r\nUsed by {5} ladder object(s)",
			pObj.sDesc, pObj.VarType, pObj.VarAttrib, pObj.sIONum, pObj.sDefaultValue, ldData.ObjectsUsing(pObj).Count());
		panelObject.Invalidate();
	}

	/// <summary>Draws the selected object: a box with its name, its I/O number and its data type.</summary>
	private void panelObject_Paint(object sender, PaintEventArgs e)
	{
		if (pObj == null) return;
		Rectangle box = new Rectangle(10, 10, panelObject.ClientSize.Width - 20, 60);
		e.Graphics.DrawRectangle(Pens.Black, box);
		e.Graphics.DrawString(pObj.sName + "\n" + pObj.sIONum + "\n" + pObj.VarAttrib, Font, Brushes.Black, box);
	}

	private void ObjectInformationForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// With pObj cleared, a later paint draws nothing.
		pObj = null;
	}
}
