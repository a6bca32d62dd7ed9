/*
 * Adds four entries, Can Events, Can Messages, Can Logging and Can Transmit Messages, under the
 * main menu's View menu. The View menu is reused if one exists and created otherwise. Each click
 * builds and shows a new modeless window, so repeated clicks open more copies. The logging and
 * transmit windows are given the CanMainForm value read when they are clicked, so that property
 * should be set before those two entries are used. The events and messages windows take no
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace DradaNo.Interfaces
{
    /// <summary>
    /// This class of type ICanMainMenuItem wraps the menu items that the application adds when in use.
    /// </summary>
    public class MainMenuItems : ICanMainMenuItem
    {
        private ICanMainForm canMainForm;
        #region ICanMainMenuItem Members
        public bool AddMenuItems(MenuStrip mainMenu)
        {
            ToolStripMenuItem view = null;
            // Finds the first top-level item whose text is exactly "View"; view is reset after
            // each miss so it ends null when nothing matches.
            for (int i = 0; i < mainMenu.Items.Count; i++)
            {
                view = (ToolStripMenuItem)mainMenu.Items[i];
                if (view.Text == "View")
                    break;
                view = null;
            }
            if (view == null)
            {
                view = new ToolStripMenuItem("View");
                mainMenu.Items.Add(view);
            }
            // The order of these Add calls sets the order of the entries in the drop-down.
            ToolStripMenuItem viewCanEvents = new ToolStripMenuItem("Can Events");
            viewCanEvents.Click += new EventHandler(this.CanEvents_Click);
            view.DropDownItems.Add(viewCanEvents);

            ToolStripMenuItem viewCanMessages = new ToolStripMenuItem("Can Messages");
            viewCanMessages.Click += new EventHandler(this.CanMessages_Click);
            view.DropDownItems.Add(viewCanMessages);

            ToolStripMenuItem viewCanLogging = new ToolStripMenuItem("Can Logging");
            viewCanLogging.Click += new EventHandler(this.CanLogging_Click);
            view.DropDownItems.Add(viewCanLogging);

            ToolStripMenuItem viewCanTxMessages = new ToolStripMenuItem("Can Transmit Messages");
            viewCanTxMessages.Click += new EventHandler(this.CanTransmitMessages_Click);
            view.DropDownItems.Add(viewCanTxMessages);

            // Returns true on every path.
            return true;
        }

        public ICanMainForm CanMainForm
        {
            get
            {
                return canMainForm;
            }
            set
            {
                canMainForm = value;
            }
        }
        #endregion

        #region Local Event Functions
        private void CanEvents_Click(object sender, EventArgs e)
        {
            CanEventsForm canEventsForm = new CanEventsForm();
            canEventsForm.Show();
        }
        private void CanMessages_Click(object sender, EventArgs e)
        {
            CanMessagesForm canMessagesForm = new CanMessagesForm();
            canMessagesForm.Show();
        }
        private void CanLogging_Click(object sender, EventArgs e)
        {
            // Reads the field at click time, so a later change to CanMainForm reaches windows
            // opened after it.
            CanLoggingForm canLoggingForm = new CanLoggingForm(canMainForm);
            canLoggingForm.Show();
        }
        private void CanTransmitMessages_Click(object sender, EventArgs e)
        {
            // Same click-time read as the logging window: each new transmit window receives the
            // current CanMainForm.
            CanTransmitMessagesForm canTransmitMessagesForm = new CanTransmitMessagesForm(canMainForm);
            canTransmitMessagesForm.Show();
        }
        #endregion
    }
}
