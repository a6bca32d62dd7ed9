/*
 * Adds a "Breakout" entry to the main menu's View menu, creating a View menu if none is found, and
 * opens a new BreakoutForm each time that entry is clicked.
 */
using System;
using System.Windows.Forms;

namespace Telvotec.Serial
{
    public class MainMenuItems : IMainMenuItem
    {
        private IMainForm mainForm;
        public bool AddMenuItems(MenuStrip mainMenu)
        {
            ToolStripMenuItem viewMenu = null;

            // Matches on each item's Name, not its Text; the View menu created below sets only its
            // Text.
            for (int i = 0; i < mainMenu.Items.Count; i++)
            {
                // The as-cast skips separators and other entries that are not menu items.
                ToolStripMenuItem item = mainMenu.Items[i] as ToolStripMenuItem;
                if (item != null && item.Name == "View")
                {
                    viewMenu = item;
                    break;
                }
            }
            if (viewMenu == null)
            {
                viewMenu=new ToolStripMenuItem("View");
                mainMenu.Items.Add(viewMenu);
            }
            ToolStripMenuItem menuItem = new ToolStripMenuItem("Breakout");
            menuItem.Click += new EventHandler(Breakout_Click);
            viewMenu.DropDownItems.Add(menuItem);
            
            return true;
        }

        public IMainForm MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        private void Breakout_Click(object sender, EventArgs e)
        {
            // Each click shows a new non-modal window, and earlier ones stay open.
            BreakoutForm breakout = new BreakoutForm();
            breakout.Show();
        }
    }
}
