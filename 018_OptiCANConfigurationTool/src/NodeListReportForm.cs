/*
 * Builds a node list report. For each node it makes an XPTable row holding the address, an
 * eight-digit serial number, the type name and an empty fourth cell. The first three cells are
 * also shown in a details list view. The rows stay in the public rows collection, which
 * OptiCANPrint receives when Print is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Models;

namespace OptiCAN.ConfigurationTool
{
    /// <summary>
    /// Lists the nodes for the node list report and prints it with OptiCANPrint. With no nodes the
    /// form says so and disposes itself.
    /// </summary>
    public class NodeListReportForm : Form
    {
        public RowCollection rows = new RowCollection();

        public NodeListReportForm(OptiCANNode[] nodes)
        {
            // With null or no nodes, the message appears before the form is ever shown, and the
            // form disposes itself inside its own constructor, so the caller gets a disposed form
            // back.
            if (nodes == null || nodes.Length == 0)
            {
                MessageBox.Show("There are no nodes to report. Connect first.", "Node List");
                Dispose();
                return;
            }
            DBListView listView = new DBListView();
            listView.Location = new Point(12, 12);
            listView.Size = new Size(500, 200);
            listView.View = View.Details;
            listView.Columns.Add("Node ID", 75);
            listView.Columns.Add("Serial Number", 110);
            listView.Columns.Add("Type", 300);
            foreach (OptiCANNode node in nodes)
            {
                Row row = new Row();
                row.Cells.Add(new Cell(node.nodeAddress.ToString()));
                // D8 pads with leading zeros to eight digits; for example, 1234 becomes 00001234.
                row.Cells.Add(new Cell(String.Format("{0:D8}", node.serialNumber)));
                // A node whose name is null gets a fixed text instead, so the cell is never empty.
                row.Cells.Add(new Cell(node.name ?? "Device not in database"));
                // The fourth, empty cell goes only to the printed rows; the list view takes just
                // the first three.
                row.Cells.Add(new Cell(null));
                rows.Add(row);
                listView.Items.Add(new ListViewItem(new string[] { row.Cells[0].Text, row.Cells[1].Text, row.Cells[2].Text }));
            }
            Button buttonPrint = new Button();
            buttonPrint.Location = new Point(356, 222);
            buttonPrint.Text = "Print...";
            buttonPrint.Click += new EventHandler(buttonPrint_Click);
            Button buttonClose = new Button();
            buttonClose.Location = new Point(437, 222);
            buttonClose.Text = "Close";
            buttonClose.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { listView, buttonPrint, buttonClose });
            CancelButton = buttonClose;
            ClientSize = new Size(524, 257);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Node List Report";
        }

        private void buttonPrint_Click(object sender, EventArgs e)
        {
            new OptiCANPrint().Print(rows);
        }
    }
}
