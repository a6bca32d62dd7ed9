// Stand-in for DW.WPFToolkit: only the two controls the toolkit's windows use.
using System.Windows.Controls;

namespace DW.WPFToolkit
{
    /// <summary>A tree whose items can be shown in columns; here a plain tree view.</summary>
    public class TreeListView : TreeView
    {
    }

    /// <summary>A numeric entry box; the callers read and write its Text.</summary>
    public class NumericUpDown : TextBox
    {
    }
}
