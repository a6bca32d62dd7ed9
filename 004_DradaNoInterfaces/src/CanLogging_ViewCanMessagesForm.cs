/*
 * Shows a CAN message log stored as XML in a list. The file name comes from the constructor. When
 * the form loads, InitMessageListView builds the columns, and then LoadCanMessages parses each
 * CanMsg element into a CanMessage and passes it to DisplayCanMessage, which adds one row. Both
 * InitMessageListView and DisplayCanMessage are virtual, so a subclass that overrides one must
 * keep its column order matching the other.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;


namespace DradaNo.Interfaces {
    public class CanLogging_ViewCanMessagesForm : Form {
        System.ComponentModel.IContainer components;

        /// <summary>
        /// Path given to XmlDocument.Load when the form loads; it is set only by the second
        /// constructor.
        /// </summary>
        protected string logFileName;
        protected ListView listView1;



        public CanLogging_ViewCanMessagesForm() {
            this.InitializeComponent();
        }

        public CanLogging_ViewCanMessagesForm(string logFileName) {
            this.logFileName = logFileName;
            this.InitializeComponent();
        }


        /// <summary>
        /// Adds the six columns in the order DisplayCanMessage fills sub-items, then widens the
        /// form to 600 pixels while keeping its height.
        /// </summary>
        protected virtual void InitMessageListView(ListView listView) {
            listView.Columns.Add("Id", 76);
            listView.Columns.Add("Ext Id", 50);
            listView.Columns.Add("RTR", 50);
            listView.Columns.Add("DLC", 50);
            listView.Columns.Add("Data", 240);
            listView.Columns.Add("Time", 75);

            this.Size = new System.Drawing.Size(600, this.Size.Height);        
        }

        /// <summary>
        /// Reads the log file and shows each CanMsg element as one row. A load failure is reported
        /// in a message box and leaves the list empty. One CanMessage instance is reused for all
        /// elements, so a field whose child element is missing or empty keeps the value from the
        /// previous element.
        /// </summary>
        private void LoadCanMessages() {
            
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched.
            xmlDoc.XmlResolver = null;
            try {
                xmlDoc.Load(this.logFileName);
            }
            catch(Exception ex) {
                MessageBox.Show(ex.Message, "ERROR Loading Log File");
                xmlDoc = null;
                return;
            }

            XmlNodeList canMsgNodeList = xmlDoc.GetElementsByTagName("CanMsg");

            if (canMsgNodeList != null) {
                XmlNode canMsgNode;

                CanMessage canMsg = new CanMessage();

                for (int canMsgNdoeIndex = 0; canMsgNdoeIndex < canMsgNodeList.Count; canMsgNdoeIndex++) {
                    canMsgNode = canMsgNodeList[canMsgNdoeIndex];
                    for (int canMsgNodeChildIndex = 0; canMsgNodeChildIndex < canMsgNode.ChildNodes.Count; canMsgNodeChildIndex++) {
                        if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "id") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                // Ids are hex when they carry a 0x prefix and decimal otherwise,
                                // so "0x1A3" and "419" both give 419.
                                if (canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value.StartsWith("0x")) {
                                    canMsg.Id = uint.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value.Substring(2),
                                        System.Globalization.NumberStyles.HexNumber);
                                }
                                else {
                                    canMsg.Id = uint.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value);
                                }
                            }
                        }
                        else if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "extendedId") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                canMsg.ExtendedId = Boolean.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value);
                            }                            
                        }
                        else if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "rtrFrame") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                canMsg.RtrFrame = Boolean.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value);
                            }                            
                        }
                        else if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "dlc") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                canMsg.DataLengthCode = uint.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value);
                            }                            
                        }
                        else if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "Data") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                string dataStr = canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value;
                                // Data holds two hex digits per byte, so "0A1B" gives { 0x0A, 0x1B
                                // }. An odd-length string makes the last Substring throw, and
                                // nothing in this method catches it.
                                canMsg.Data = new byte[dataStr.Length / 2];
                                for (int dataIndex = 0; dataIndex < dataStr.Length; dataIndex += 2) {
                                    canMsg.Data[dataIndex / 2] = byte.Parse(dataStr.Substring(dataIndex, 2), System.Globalization.NumberStyles.HexNumber); 
                                }
                            }
                            else {
                                // An empty Data element clears bytes left over from the previous
                                // message.
                                canMsg.Data = null;
                            }
                        }
                        else if (canMsgNode.ChildNodes[canMsgNodeChildIndex].Name == "rxTime") {
                            if (canMsgNode.ChildNodes[canMsgNodeChildIndex].HasChildNodes) {
                                canMsg.RxTime = uint.Parse(canMsgNode.ChildNodes[canMsgNodeChildIndex].ChildNodes[0].Value);
                            }                            
                        }
                    }

                    // The row is added only after all of the element's children are read.
                    // DisplayCanMessage turns the values into text at once, so reusing canMsg does
                    // not change earlier rows.
                    DisplayCanMessage(this.listView1, canMsg);
                }
            }
            else {
                MessageBox.Show("Invalid Can Log File");
            }

            xmlDoc = null;
        }

        protected virtual void DisplayCanMessage(ListView listView, CanMessage canMsg) {

            // The id is padded to eight hex digits whatever ExtendedId says, so 419 shows as
            // 000001A3. The sub-items follow the column order set in InitMessageListView.
            ListViewItem item = listView.Items.Add(String.Format("{0:X8}", canMsg.Id));
            item.SubItems.Add(canMsg.ExtendedId.ToString());
            item.SubItems.Add(canMsg.RtrFrame.ToString());
            item.SubItems.Add(canMsg.DataLengthCode.ToString());
            item.SubItems.Add(canMsg.GetDataAsString());
            item.SubItems.Add(canMsg.RxTime.ToString());
        }

        private void CanLogging_ViewCanMessagesForm_Load(object sender, EventArgs e) {
            // Columns must exist before rows are added, so the list is set up before loading.
            this.InitMessageListView(this.listView1);
            this.LoadCanMessages();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.listView1 = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(268, 249);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // CanLogging_ViewCanMessagesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.listView1);
            this.Name = "CanLogging_ViewCanMessagesForm";
            this.Text = "CanLogging_ViewCanMessagesForm";
            this.Load += new System.EventHandler(this.CanLogging_ViewCanMessagesForm_Load);
            this.ResumeLayout(false);

        }

    }
}
