/*
 * Records CAN traffic into an XML file and plays such a file back through the host form. Start
 * Logging opens an XmlTextWriter, writes the CanLog root and subscribes to the static CanEvents
 * receive and transmit events. Each event then appends one CanMsg element while xmlLog is
 * non-null, and a one-second timer shows the running count. Stop Logging unsubscribes, closes the
 * root and the file and nulls xmlLog; closing the form runs it when logging is on. Replay reads
 * the file into a DataSet and resends each row through canMainForm.WriteCanMessage, sleeping to
 * keep the recorded spacing.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace DradaNo.Interfaces
{
    /// <summary>
    /// CanLogging Form for Logging Interface
    /// </summary>
    public partial class CanLoggingForm : Form
    {
        /// <summary>
        /// Twelve-hour clock with an AM/PM marker and seven fractional-second digits, written only
        /// when the PC date/time box is checked.
        /// </summary>
        const string DateTimeFormat = "MM/dd/yyyy hh:mm:ss:fffffff tt";
        /// <summary>
        /// Read on form closing to decide whether the stop sequence must run.
        /// </summary>
        bool fLogging = false; //!< Flag to express if logging should occur or not
        /// <summary>
        /// Null outside a logging session; both event handlers test it, so an event raised then
        /// writes nothing.
        /// </summary>
        XmlTextWriter xmlLog = null; //!< Xml File Object
        /// <summary>
        /// Reset to zero at each start; the status timer shows the sum of the two counters.
        /// </summary>
        uint canMsgRxCnt; //!< How many can messages have been received
        uint canMsgTxCnt; //!< How many can messages have been transmitted

        DradaNo.Interfaces.Properties.Settings settings = new DradaNo.Interfaces.Properties.Settings();

        ICanMainForm canMainForm; //!< Can Reference to calling form


        #region CanLoggingForm
        /// <summary>
        /// CanLoggingForm Constructor
        /// </summary>
        /// <param name="canMainForm">Calling form reference</param>
        public CanLoggingForm(ICanMainForm canMainForm)
        {
            this.canMainForm = canMainForm;
            fLogging = false;
            InitializeComponent();

            Interfaces.AddCanLoggingMainMainItems(this.menuStrip1, this);
        }
        #endregion

        private void CanLoggingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The location is saved before logging is stopped.
            settings.CanLogging_Location = Location;
            settings.Save();


            if (fLogging == true) //!< Turn logging off when closing.
            {
                // Null sender and args are acceptable because the stop handler uses neither.
                buttonStopLogging_Click(null, null);
            }
        }



        #region CanEvents_OnTransmitDataEvent
        /// <summary>
        /// Events to fire when a can message is transmitted.
        /// </summary>
        /// <param name="canController">Can Controller that transmitted a message</param>
        /// <param name="canMsg">Can Message that was transmitted</param>
        // The controller raises receive events on its own thread and the host raises transmit
        // events on its thread, so the writes to the one log are taken in turn.
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void CanEvents_OnTransmitDataEvent(ICanController canController, ICanMessage canMsg)
        {

            if (xmlLog != null)
            {

                xmlLog.WriteStartElement("CanMsg");


                xmlLog.WriteComment("Transmit");
                // Eight zero-padded hex digits with a 0x prefix, for example Id 0x1A3 gives
                // "0x000001A3", which replay parses through its hex branch.
                xmlLog.WriteElementString("id", string.Format("0x{0:X8}", canMsg.Id));
                xmlLog.WriteElementString("extendedId", canMsg.ExtendedId.ToString());
                xmlLog.WriteElementString("rtrFrame", canMsg.RtrFrame.ToString());
                xmlLog.WriteElementString("dlc", canMsg.DataLengthCode.ToString());

                xmlLog.WriteStartElement("Data");

                if (canMsg.Data != null)
                {
                    // Each byte becomes two hex digits, so {0x01, 0xAB} is written as "01AB", the
                    // form replay splits into pairs; null data leaves the element empty.
                    xmlLog.WriteBinHex(canMsg.Data, 0, canMsg.Data.Length);
                }

                xmlLog.WriteEndElement();

                // Replay treats differences between these values as milliseconds of spacing.
                xmlLog.WriteElementString("rxTime", canMsg.RxTime.ToString());
                if (checkBoxLogPcDateTime.Checked)
                {
                    xmlLog.WriteElementString("rxPcDateTime", System.DateTime.Now.ToString(DateTimeFormat));
                }

                xmlLog.WriteEndElement();



                // Incremented under the method lock, the same lock the receive and stop handlers
                // take on this instance.
                canMsgTxCnt++;
            }


        }
        #endregion

        #region CanEvents_OnReceiveDataEvent
        /// <summary>
        /// Event to fire when a can message is received
        /// </summary>
        /// <param name="canController">Can Controller that received a message</param>
        /// <param name="canMsg">Can Message that was received</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void CanEvents_OnReceiveDataEvent(ICanController canController, ICanMessage canMsg)
        {

            if (xmlLog != null)
            {
                // Same record layout as the transmit handler, so replay reads both kinds of
                // message alike; only the comment text differs.
                xmlLog.WriteStartElement("CanMsg");



                xmlLog.WriteComment("Receive");
                xmlLog.WriteElementString("id", string.Format("0x{0:X8}", canMsg.Id));
                xmlLog.WriteElementString("extendedId", canMsg.ExtendedId.ToString());
                xmlLog.WriteElementString("rtrFrame", canMsg.RtrFrame.ToString());
                xmlLog.WriteElementString("dlc", canMsg.DataLengthCode.ToString());


                xmlLog.WriteStartElement("Data");

                if (canMsg.Data != null)
                {
                    xmlLog.WriteBinHex(canMsg.Data, 0, canMsg.Data.Length);
                }

                xmlLog.WriteEndElement();


                xmlLog.WriteElementString("rxTime", canMsg.RxTime.ToString());
                if (checkBoxLogPcDateTime.Checked)
                {
                    xmlLog.WriteElementString("rxPcDateTime", System.DateTime.Now.ToString(DateTimeFormat));
                }

                xmlLog.WriteEndElement();





                canMsgRxCnt++;
            }




        }
        #endregion


        #region buttonBrowse_Click


        /// <summary>
        /// Browse Button Pressed
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {

            OpenFileDialog fileOpen = new OpenFileDialog();
            // CheckFileExists is off so a new, not yet existing log file can be named.
            fileOpen.Filter = "XML|*.xml;||";
            fileOpen.CheckFileExists = false;

            if (fileOpen.ShowDialog() == DialogResult.OK)
            {
                textBoxLogFile.Text = fileOpen.FileName;
            }



        }
        #endregion

        #region buttonStartLogging_Click
        /// <summary>
        /// Start Loggin Button Pressed.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        private void buttonStartLogging_Click(object sender, EventArgs e)
        {

            if (textBoxLogFile.Text == "")
            {
                MessageBox.Show("Select a log file");
                return;
            }



            //!<  Open new log file.
            try
            {
                // The writer creates the file or overwrites an existing one; any failure leaves
                // xmlLog null and aborts the start.
                xmlLog = new XmlTextWriter(textBoxLogFile.Text, System.Text.Encoding.ASCII);
            }
            catch (Exception)
            {
                xmlLog = null;
                MessageBox.Show(string.Format("ERROR Opening {0}", textBoxLogFile.Text));
                return;
            }



            fLogging = true;
            timer1.Start();
            canMsgRxCnt = canMsgTxCnt = 0;


            //!< Setup xml file

            xmlLog.Formatting = System.Xml.Formatting.Indented;
            // The declaration and CanLog root are written before the handlers are subscribed, so
            // every CanMsg element lands inside the root.
            xmlLog.WriteStartDocument();
            xmlLog.WriteStartElement("CanLog");


            buttonStartLogging.Enabled = false;
            buttonStopLogging.Enabled = true;


            //!<  Start Logging events
            CanEvents.OnReceiveDataEvent += new CanEvents.ReceiveDataEventHandler(CanEvents_OnReceiveDataEvent);
            // Handlers are attached only after the writer is ready.
            CanEvents.OnTransmitDataEvent += new CanEvents.TransmitDataEventHandler(CanEvents_OnTransmitDataEvent);


            toolStripStatusLabel1.Text = "Logging";

        }
        #endregion


        #region buttonStopLogging_Click
        /// <summary>
        /// Stop Logging Button Pressed.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">unused</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void buttonStopLogging_Click(object sender, EventArgs e)
        {
            //!<  Stop Logging events
            CanEvents.OnReceiveDataEvent -= new CanEvents.ReceiveDataEventHandler(CanEvents_OnReceiveDataEvent);
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method. Unsubscribing comes before closing the root, and the method lock keeps a
            // handler from writing mid-close.
            CanEvents.OnTransmitDataEvent -= new CanEvents.TransmitDataEventHandler(CanEvents_OnTransmitDataEvent);


            timer1.Stop();
            // Closes the CanLog root opened at start; the writer must still be open here.
            xmlLog.WriteEndElement();
            xmlLog.WriteEndDocument();
            xmlLog.Flush();
            xmlLog.Close();
            xmlLog = null;



            buttonStartLogging.Enabled = true;
            buttonStopLogging.Enabled = false;

            toolStripStatusLabel1.Text = "Stopped";
            fLogging = false;
        }
        #endregion


        private void timer1_Tick(object sender, EventArgs e)
        {
            // The label counts both directions together despite saying Received.
            toolStripStatusLabel1.Text = string.Format("Logging, {0} Messages Received", canMsgRxCnt + canMsgTxCnt);
        }

        private void buttonReplayLog_Click(object sender, EventArgs e)
        {


            DataSet ds = new DataSet();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are ignored and no resolver is set, so no external content is fetched while
            // reading.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            try
            {
                using (XmlReader reader = XmlReader.Create(textBoxLogFile.Text, readerSettings))
                {
                    // ReadXml infers tables from the file; the code takes Tables[0] as the CanMsg
                    // rows, with a column for each child element.
                    ds.ReadXml(reader);
                }
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format("ERROR Reading {0}", textBoxLogFile.Text));
                return;
            }

            int delay = 0;
            int tickCountOld = 0;
            // Replay start time; elapsed time is measured against it for every row.
            int tickCountNew = Environment.TickCount;

            DataRowCollection tableRows = ds.Tables[0].Rows;

            // One message object is refilled and written for every row.
            CanMessage canMsg = new CanMessage();
            for (int i = 0; i < tableRows.Count; i++){


                if (i == 0) //!< Get first tick count 
                {
                    // The first row's rxTime is the time base every later row is measured from.
                    tickCountOld = int.Parse(tableRows[0]["rxTime"].ToString());
                }

                //!< Get Message and send it to Can Port
                if (tableRows[i]["id"].ToString().StartsWith("0x"))
                {
                    // Ids logged by this form carry 0x and are parsed as hex; any other id is read
                    // as decimal.
                    canMsg.Id = uint.Parse(tableRows[i]["id"].ToString().Substring(2), System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    canMsg.Id = uint.Parse(tableRows[i]["id"].ToString());
                }
                canMsg.ExtendedId   = bool.Parse(tableRows[i]["extendedId"].ToString());
                canMsg.RtrFrame     = bool.Parse(tableRows[i]["rtrFrame"].ToString());
                canMsg.DataLengthCode = uint.Parse(tableRows[i]["dlc"].ToString());
                string data = tableRows[i]["Data"].ToString();
                // Two hex characters per byte, so "01AB" yields two bytes; an empty Data column
                // yields an empty array.
                canMsg.Data = new byte[data.Length/2];
                for (int j = 0; j < data.Length; j += 2)
                {
                    canMsg.Data[j / 2] = byte.Parse(data.Substring(j,2), System.Globalization.NumberStyles.HexNumber);
                }
                canMsg.RxTime = uint.Parse(tableRows[i]["rxTime"].ToString());


                //!< Compute Misc Latency and Delay Time to next canMsg
                delay = (int)( canMsg.RxTime - tickCountOld - (Environment.TickCount - tickCountNew));


                //!< if Delay if more then 0, Sleep
                if (delay > 0)
                {
                    // Sleeps on the calling thread, so the form does not respond until replay
                    // finishes.
                    System.Threading.Thread.Sleep(delay);
                }

                //!< Send Message
                canMainForm.WriteCanMessage(canMsg);


            }

            tableRows = null;
            ds = null;






        }

       

    }
}
