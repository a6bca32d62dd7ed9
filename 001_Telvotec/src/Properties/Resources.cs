using System.Drawing;

namespace Telvotec.Properties
{
    /// <summary>
    /// The toolbar images of <see cref="Telvotec.Controls.Forms.ErrorMessageBoxForm"/>. The original
    /// pictures are not in the tree: each is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Copy { get { return new Bitmap(16, 16); } }
        internal static Bitmap Expand { get { return new Bitmap(16, 16); } }
        internal static Bitmap Collapse { get { return new Bitmap(16, 16); } }
    }
}
