/*
 * A user control that fills itself with one TabControl and grows it page by page. Each added
 * control is docked to fill its page.
 */
using System.Windows.Forms;

namespace Telvotec.Controls.Panels
{
    /// <summary>
    /// A panel of tab pages, each holding one control.
    /// </summary>
    public class TabControlPanel : UserControl
    {
        private readonly TabControl tabControl = new TabControl { Dock = DockStyle.Fill };

        public TabControlPanel()
        {
            Controls.Add(tabControl);
        }

        public TabPage AddTabPage(string name, string text, Control control)
        {
            // Name becomes the page's key in TabPages, while text is the caption on the tab.
            TabPage page = new TabPage(text) { Name = name };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            // Pages are appended, so tabs appear in call order.
            tabControl.TabPages.Add(page);
            return page;
        }
    }
}
