/*
 * Counts received frames and their bits as the receive event reports them. Once a second a UI
 * timer takes both counts, resets them to zero, turns the bits into a percentage of the bit rate
 * for the bar and the label, and raises the peak. The two counters are the only state shared
 * between the receiving thread and the timer, so both sides use them through Interlocked.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DradaNo.OptiCAN
{
    /// <summary>
    /// Bus load over the last second at the 1 Mbit/s that OptiCANController opens with: each
    /// frame counts its bits without stuffing (44 + 8 per data byte for an 11 bit id, 64 + 8 per
    /// data byte for a 29 bit id, plus 3 bits of interframe space), with the peak seen since
    /// opening.
    /// </summary>
    public class NetworkUtilizationForm : Form
    {
        private const double BitRate = 1000000.0;
        private int frames, bits;
        private double peak;
        private Label labelUtilization;
        private ProgressBar progressBar;
        private System.Windows.Forms.Timer timer;

        public NetworkUtilizationForm()
        {
            InitializeComponent();
            OptiCANEvents.OnReceiveOptiCANMessageEvent += new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        private void OptiCANEvents_OnReceiveOptiCANMessageEvent(OptiCANController canController, OptiCANMessage optiCanMsg)
        {
            // Example: an 11 bit frame with 8 data bytes is 44 + 3 + 64 = 111 bits. A remote frame
            // adds no data bits, whatever its length code.
            int frameBits = (optiCanMsg.ExtendedId ? 64 : 44) + 3 + (optiCanMsg.RtrFrame ? 0 : 8 * (int)optiCanMsg.DataLengthCode);
            Interlocked.Increment(ref frames);
            Interlocked.Add(ref bits, frameBits);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Exchange reads and zeroes in one step, so a frame counted between the read and the
            // reset is not lost. For example, 1000 of the frames above give 111000 bits, which is
            // 11.1 %.
            int f = Interlocked.Exchange(ref frames, 0);
            double load = Interlocked.Exchange(ref bits, 0) * 100.0 / BitRate;
            peak = Math.Max(peak, load);
            // Rounding up and then capping at 100 keeps the value inside the bar's default range,
            // so 11.1 % shows as 12.
            progressBar.Value = (int)Math.Min(100, Math.Ceiling(load));
            labelUtilization.Text = String.Format("Messages/s: {0}   Utilization: {1:F3} %   Peak: {2:F3} %", f, load, peak);
        }

        private void NetworkUtilizationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer.Stop();
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler from the static event, and the closed form is no longer called.
            OptiCANEvents.OnReceiveOptiCANMessageEvent -= new OptiCANEvents.ReceiveOptiCANMessageEventHandler(OptiCANEvents_OnReceiveOptiCANMessageEvent);
        }

        private void InitializeComponent()
        {
            labelUtilization = new Label();
            labelUtilization.Name = "labelUtilization";
            labelUtilization.Location = new System.Drawing.Point(12, 12);
            labelUtilization.Size = new System.Drawing.Size(400, 18);
            progressBar = new ProgressBar();
            progressBar.Location = new System.Drawing.Point(12, 36);
            progressBar.Size = new System.Drawing.Size(400, 23);
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
            ClientSize = new System.Drawing.Size(424, 72);
            Controls.Add(labelUtilization);
            Controls.Add(progressBar);
            Text = "Network Utilization";
            FormClosing += new FormClosingEventHandler(NetworkUtilizationForm_FormClosing);
        }
    }
}
