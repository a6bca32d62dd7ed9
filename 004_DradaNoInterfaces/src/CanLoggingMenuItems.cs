/*
 * Adds a "View Can Messages" entry under the main menu's View menu and, when it is clicked, opens
 * a viewer for the log file named in the linked logging form. The View menu is reused if one
 * exists, otherwise it is created and appended. The CanLoggingForm property must be set before the
 * entry is clicked, because the handler reads that form's log-file text box and status label. The
 * viewer opens only when a file is named and logging is stopped; otherwise a message box explains
 * why.
 */
using System;
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
    /// <summary>
    /// This class of type ICanLoggingMainMenuItem wraps the menu item that the application adds
    /// when in use.
    /// </summary>
    public class CanLoggingMenuItems : ICanLoggingMainMenuItem 
    {
        private CanLoggingForm canLoggingForm;
        #region ICanLoggingMainMenuItem Members
        public bool AddMenuItems(MenuStrip mainMenu)
        {
            ToolStripMenuItem view = null;
            // Searches the top-level items for one whose text is exactly "View"; the cast assumes
            // each top-level item is a ToolStripMenuItem.
            for (int i = 0; i < mainMenu.Items.Count; i++)
            {
                view = (ToolStripMenuItem)mainMenu.Items[i];
                if (view.Text == "View")
                    break;
                // Clears the candidate after a miss so that view ends null, rather than holding
                // the last item, when no item matches.
                view = null;
            }
            if (view == null)
            {
                view = new ToolStripMenuItem("View");
                mainMenu.Items.Add(view);
            }
            ToolStripMenuItem viewCanMessages = new ToolStripMenuItem("View Can Messages");
            viewCanMessages.Click += new EventHandler(this.ViewCanMessages_Click);
            view.DropDownItems.Add(viewCanMessages);


            // Returns true on every path.
            return true;
        }

        public CanLoggingForm CanLoggingForm
        {
            get
            {
                return this.canLoggingForm;
            }
            set
            {
                this.canLoggingForm = value;
            }
        }
        #endregion

        #region Local Event Functions
        private void ViewCanMessages_Click(object sender, EventArgs e)
        {
            if (this.canLoggingForm.textBoxLogFile.Text == "")
            {
                MessageBox.Show("Please select a log file");
                return;
            }
            // Only the exact status text "Stopped" counts as not logging; any other label text
            // blocks the viewer.
            if (this.canLoggingForm.toolStripStatusLabel1.Text != "Stopped")
            {
                MessageBox.Show("Log file can not be shown while logging data");
                return;
            }
            CanLogging_ViewCanMessagesForm canViewForm = new CanLogging_ViewCanMessagesForm(this.canLoggingForm.textBoxLogFile.Text);
            canViewForm.Show();
        }
        #endregion 
    }
}
