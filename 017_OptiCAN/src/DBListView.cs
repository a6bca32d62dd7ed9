/*
 * A ListView that turns on double buffering to cut redraw flicker.
 */
using System.Windows.Forms;

namespace OptiCAN
{
    public class DBListView : ListView
    {
        public DBListView() : base()
        {
            this.DoubleBuffered = true;
        }
    }
}
