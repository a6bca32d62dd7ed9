// Stand-in for the XPTable library's table model (XPTable.Models), which no package registry
// serves: only the rows, cells and cell text that OptiCAN's node list report reads and writes.
using System.Collections.Generic;

namespace XPTable.Models
{
    public class Cell
    {
        public Cell(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class CellCollection : List<Cell>
    {
    }

    public class Row
    {
        private readonly CellCollection cells = new CellCollection();

        public CellCollection Cells
        {
            get { return cells; }
        }
    }

    public class RowCollection : List<Row>
    {
    }
}
