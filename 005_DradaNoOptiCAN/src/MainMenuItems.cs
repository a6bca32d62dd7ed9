/*
 * Adds six entries for opening OptiCAN and network diagnostic windows to the host application's
 * View menu, creating that menu if the host has none. The host sets CanMainForm and calls
 * AddMenuItems, and each menu click then builds a new window. Only the type test and node status
 * windows receive the stored main form.
 */
using System;
using System.Windows.Forms;
using DradaNo.Interfaces;

namespace DradaNo.OptiCAN {
	/// <summary>
	/// IMPORTANT: There must be a method in this class.
	/// This method is called to pass a pointer to the main window.  This allows the
	/// plugin to setup its own menu options.
	/// </summary>
	public class MainMenuItems : ICanMainMenuItem {
		private ICanMainForm canMainForm;

		public MainMenuItems() {
		}

		#region ICanMainMenuItem Members

		public bool AddMenuItems(System.Windows.Forms.MenuStrip mainMenu) {

			// Add to the app's View menu item
			ToolStripMenuItem menuItem = null;
			// Every top-level item must be a ToolStripMenuItem, because the cast below is
			// unchecked.
			for (int i = 0; i < mainMenu.Items.Count; i++) {
				menuItem = (ToolStripMenuItem)mainMenu.Items[i];
				if (menuItem.Text == "View") {
					break;
				} else {
					// Resetting to null means that after the loop a non-null value is always the
					// matching "View" item, not just the last item checked.
					menuItem = null;
				}
			}
			if (menuItem == null) {
				// A missing View menu is created and appended after the existing top-level items.
				menuItem = new ToolStripMenuItem("View");
				mainMenu.Items.Add(menuItem);
			}

			ToolStripMenuItem item;
			// Entries are appended in this order after any items already in the menu, and calling
			// this method again adds a second set.
			item = new ToolStripMenuItem("OptiCAN Messages");
			item.Click += new EventHandler(this.OptiCANMessages_Click);
			menuItem.DropDownItems.Add(item);

			item = new ToolStripMenuItem("OptiCAN Events");
			item.Click += new EventHandler(this.OptiCANEvents_Click);
			menuItem.DropDownItems.Add(item);

			item = new ToolStripMenuItem("OptiCAN Heartbeat");
			item.Click += new EventHandler(this.OptiCANHeartbeat_Click);
			menuItem.DropDownItems.Add(item);

			item = new ToolStripMenuItem("Network Utilization");
			item.Click += new EventHandler(this.NetworkUtilization_Click);
			menuItem.DropDownItems.Add(item);
			
			item = new ToolStripMenuItem("OptiCAN Type Test");
			item.Click += new EventHandler(this.OptiCANTypeTest_Click);
			menuItem.DropDownItems.Add(item);

			item = new ToolStripMenuItem("OptiCAN Node Status");
			item.Click += new EventHandler(this.NodeStatus_Click);
			menuItem.DropDownItems.Add(item);

			// The result is always true, even when the View menu had to be created.
			return true;
		}

		/// <summary>
		/// Whatever the host assigns here is handed on to the windows opened later, so it stays
		/// null unless set before those clicks.
		/// </summary>
		public ICanMainForm CanMainForm {
			get { return canMainForm; }
			set { canMainForm = value; }
		}

		#endregion

		private void OptiCANMessages_Click(object sender, EventArgs e) {
			// Each click opens a separate, modeless window, so repeated clicks stack copies.
			OptiCANMessagesForm frm = new OptiCANMessagesForm();
			frm.Show();
		}

		private void OptiCANEvents_Click(object sender, EventArgs e) {
			OptiCANEventsForm frm = new OptiCANEventsForm();
			frm.Show();
		}

		private void OptiCANHeartbeat_Click(object sender, EventArgs e) {
			OptiCANHeartbeatForm frm = new OptiCANHeartbeatForm();
			frm.Show();
		}

		private void NetworkUtilization_Click(object sender, EventArgs e) {
			NetworkUtilizationForm frm = new NetworkUtilizationForm();
			frm.Show();
		}

		private void OptiCANTypeTest_Click(object sender, EventArgs e) {
			OptiCANTestForm frm = new OptiCANTestForm(this.canMainForm);
			frm.Show();
		}

		private void NodeStatus_Click(object sender, EventArgs e) {
			OptiCANNodeStatusForm frm = new OptiCANNodeStatusForm(this.canMainForm);
			frm.Show();
		}
	}
}
