/*
 * A modal dialog that lists attached USB HID devices by serial number and product string, and
 * stores the chosen device on the UsbHidCommunications object it was given. The list is filled
 * when the form is built and whenever Refresh is clicked. It is also kept current by device-change
 * window messages, which WndProc forwards to a UsbDeviceNotifications helper. That helper then
 * raises arrival and removal events that add or drop rows. The helper is registered in Load, once
 * the window handle exists, and is unsubscribed and disposed in FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telvotec.Communications.USB;
using HidDevice = Telvotec.Communications.USB.HID.HidDevice;

namespace Telvotec.Communications.TelvotecBootloader
{
    public class TelvotecBootloaderUsbBrowseDevicesForm : Form
    {
        UsbHidCommunications usbHidComms;
        Boolean hid;
        UsbDeviceNotifications usbDevNotif;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;

        public TelvotecBootloaderUsbBrowseDevicesForm(UsbHidCommunications usbHidComms)
        {
            this.usbHidComms = usbHidComms;
            // True only when the runtime type is exactly UsbHidCommunications, so a subclass turns
            // off listing and refreshing. The argument must not be null, because GetType is called
            // on it.
            this.hid = (usbHidComms.GetType() == typeof(UsbHidCommunications));
            this.usbDevNotif = new UsbDeviceNotifications();
            this.usbDevNotif.OnUsbDeviceNotification += new UsbDeviceNotifications.UsbDeviceNotificationEventHandler(usbDevNotif_OnUsbDeviceNotification);
            InitializeComponent();

            if (this.hid)
            {
                FindUsbHidDevices();
            }
        }
        /// <summary>
        /// React to device notifications and update the list of devices accordingly
        /// </summary>
        void usbDevNotif_OnUsbDeviceNotification(object sender, UsbDeviceNotificationEventArgs args)
        {
            
            Console.WriteLine("Notif: {0}, guid: {1}, name: {2}", args.UsbDeviceNotificationEvent, args.Guid, args.Name);
            switch (args.UsbDeviceNotificationEvent)
            {
                case UsbDeviceNotificationEvent.InterfaceArrival:
                    HidDevice hd;
                    // The notification name is the device path. It is used here to look up full
                    // device info, and later to match the row when the device is removed.
                    hd = Telvotec.Communications.USB.HID.GetDeviceInfo(args.Name);

                    AddUsbHidDevice(hd);
                    break;
                case UsbDeviceNotificationEvent.InterfaceRemoved:
                    foreach (ListViewItem item in listView1.Items)
                    {
                        // Device paths are compared case-insensitively against each row's tagged
                        // HidDevice. Only the first matching row is removed.
                        if (String.Compare((item.Tag as Telvotec.Communications.USB.HID.HidDevice).DevicePath, args.Name, true) == 0)
                        {
                            listView1.Items.Remove(item);
                            break;
                        }
                    }
                    break;
            }
        }
        //this function allows for device notifiction processing
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // Only messages with this id go to the notification helper. Every message, including
            // this one, still reaches base.WndProc, so normal window handling continues.
            if (m.Msg == 0x219)
            {
                this.usbDevNotif.Process_WM_DEVICECHANGE(m);
            }
            base.WndProc(ref m);
        }

        private void TelvotecBootloaderUsbBrowseDevicesForm_Load(object sender, EventArgs e)
        {
            //do this in loading stage because in the constructor the window handle won't have been created yet.
            usbDevNotif.RegisterDeviceInterfaceNotification(this, Telvotec.Communications.USB.HID.GetHidGuid());
        }

        private void TelvotecBootloaderUsbBrowseDevicesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //unregister ourselves from the usb devcie notificaitons
            this.usbDevNotif.OnUsbDeviceNotification -= new UsbDeviceNotifications.UsbDeviceNotificationEventHandler(usbDevNotif_OnUsbDeviceNotification);
            // Disposing the helper here means the form should not be reopened. A new instance is
            // needed for each browse.
            this.usbDevNotif.Dispose();
        }

        /// <summary>
        /// Adds a USB HID device to list of available devices
        /// </summary>
        /// <param name="dev"></param>
        private void AddUsbHidDevice(HidDevice dev)
        {
            // The serial number fills the first column and the product string the second. The
            // device object rides along in Tag, so OK and removal can recover it.
            ListViewItem itm = listView1.Items.Add(dev.SerialNumber);
            itm.Tag = dev;
            itm.SubItems.Add(dev.ProductString);
        }
        /// <summary>
        /// This function finds all USB HID devices.
        /// </summary>
        private void FindUsbHidDevices()
        {
            //standard HID interface
            //remove all of the existing items.
            this.listView1.Items.Clear();
            // A null result leaves the list empty after the Clear above, with no error shown.
            List<HidDevice> hDevs = HID.GetDevices(null);

            if (hDevs == null)
            {
                return;
            }
            foreach (HidDevice d in hDevs)
            {
                Console.WriteLine(d.ToString());
                AddUsbHidDevice(d);
            }
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            if (hid)
            {
                FindUsbHidDevices();
            }
        }
        /// <summary>
        /// This function sets the USB HID device to be selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None cancels the OK result that buttonOK carries by itself,
            // so the dialog stays open until exactly one row is selected.
            if (this.listView1.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select a unit");
                this.DialogResult = DialogResult.None;
                return;
            }
            else
            {
                //hid device selection
                if (this.hid && this.usbHidComms != null)
                {
                    // The selected row's device is assigned before the null check. A failed cast
                    // therefore leaves HidDevice null on the communications object.
                    if ((this.usbHidComms.HidDevice = this.listView1.SelectedItems[0].Tag as HidDevice) == null)
                    {
                        MessageBox.Show("ERROR Selecting Unit");
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    //a double click on the list also closes the form with the selection.
                    if (sender == this.listView1)
                    {
                        // A click on buttonOK already closes with OK through the button's own
                        // DialogResult. The list's double-click has none, so it is set here. When
                        // hid is false or usbHidComms is null, OK closes without assigning
                        // anything.
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(579, 255);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.buttonOK_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Serial Number";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Product Description";
            this.columnHeader2.Width = 140;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRefresh.Location = new System.Drawing.Point(12, 273);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonRefresh.TabIndex = 6;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(516, 273);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(435, 273);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // TelvotecBootloaderUsbBrowseDevicesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(603, 308);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.listView1);
            this.Name = "TelvotecBootloaderUsbBrowseDevicesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Browse USB Devices";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TelvotecBootloaderUsbBrowseDevicesForm_FormClosing);
            this.Load += new System.EventHandler(this.TelvotecBootloaderUsbBrowseDevicesForm_Load);
            this.ResumeLayout(false);

        }
    }
}
