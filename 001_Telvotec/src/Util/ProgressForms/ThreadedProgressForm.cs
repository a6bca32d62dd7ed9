/*
 * A fixed-size progress dialog meant to live on its own UI thread; other threads drive it through
 * Invoke with the delegate types declared here. Its OnShown override sets InitEvent, which lets a
 * waiting thread know the form is up before it sends calls. The cancel button stays hidden until
 * EnableCancelButton is called. A click only records a flag, which the worker reads back through
 * IsCancelRequested.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Telvotec.Util.ProgressForms
{
	/// <summary>
	/// The progress form that <see cref="ThreadedProgressFormThread"/> runs on its own UI thread: a title,
	/// status text, a progress bar and an optional cancel button. Every member is called through Invoke.
	/// </summary>
	public class ThreadedProgressForm : Form
	{
		/// <summary>
		/// These delegate types give Invoke a typed signature for each kind of call the worker
		/// thread makes into the form.
		/// </summary>
		public delegate void DelegateVoid();
		public delegate void DelegateSetTitle( string txt );
		public delegate void DelegateSetStatusText( string txt );
		public delegate void DelegateSetStatusTextLines( string[] txt );
		public delegate void DelegateSetPosition( int pos );
		public delegate DialogResult DelegateShowMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon );
		public delegate DialogResult DelegateShowMessageBox2( string text, string caption, MessageBoxButtons buttons );
		public delegate DialogResult DelegateShowMessageBox3( string text, string caption );
		public delegate DialogResult DelegateShowMessageBox4( string text );
		public delegate DialogResult DelegateShowDialog( Form form );
		public delegate bool DelegateIsSet();

		/// <summary>
		/// Set by the owning thread after construction; signaled once the form's handle exists.
		/// </summary>
		public ManualResetEvent InitEvent;

		private readonly Label labelStatus;
		private readonly ProgressBar progressBar;
		private readonly Button buttonCancel;
		/// <summary>
		/// Only the cancel click handler sets this, and nothing in this class clears it, so one
		/// click stays recorded for the form's lifetime.
		/// </summary>
		private bool cancelRequested;

		public ThreadedProgressForm( Form owner )
		{
			this.Text = "Progress";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			// Without a control box the title bar offers no close; the cancel button is the only
			// user control.
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
			if (owner != null)
				this.Location = new Point( owner.Left + (owner.Width - 420) / 2, owner.Top + (owner.Height - 150) / 2 );
			this.ClientSize = new Size( 420, 120 );

			this.labelStatus = new Label { Location = new Point( 12, 9 ), Size = new Size( 396, 48 ), Name = "labelStatus" };
			this.progressBar = new ProgressBar { Location = new Point( 12, 60 ), Size = new Size( 396, 20 ), Name = "progressBar" };
			this.buttonCancel = new Button { Location = new Point( 333, 88 ), Size = new Size( 75, 23 ), Text = "&Cancel", Name = "buttonCancel", Enabled = false, Visible = false };
			// Disabling the button right away turns repeated clicks into the single request
			// already recorded.
			this.buttonCancel.Click += delegate { this.cancelRequested = true; this.buttonCancel.Enabled = false; };
			this.Controls.AddRange( new Control[] { this.labelStatus, this.progressBar, this.buttonCancel } );
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			// The event is optional; if the owning thread never assigns it, the form shows without
			// signalling anyone.
			if (this.InitEvent != null)
				this.InitEvent.Set();
		}

		public void EnableCancelButton()
		{
			this.buttonCancel.Visible = true;
			this.buttonCancel.Enabled = true;
		}

		public void SetTitle( string txt )
		{
			this.Text = txt;
		}

		public void SetStatusText( string txt )
		{
			this.labelStatus.Text = txt;
		}

		public void SetStatusTextLines( string[] txt )
		{
			// Each array entry becomes one line of the label, which is 48 pixels tall.
			this.labelStatus.Text = String.Join( Environment.NewLine, txt );
		}

		public void SetPosition( int pos )
		{
			// Clamps into the bar's range because ProgressBar.Value throws outside
			// Minimum..Maximum. With the default 0..100, a pos of 150 gives 100 and a pos of -5
			// gives 0.
			this.progressBar.Value = Math.Max( this.progressBar.Minimum, Math.Min( this.progressBar.Maximum, pos ) );
		}

		public DialogResult ShowMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
		{
			// Passing this as the owner keeps the box modal over the progress form on the form's
			// own thread.
			return MessageBox.Show( this, text, caption, buttons, icon );
		}

		public DialogResult ShowMessageBox( string text, string caption, MessageBoxButtons buttons )
		{
			return MessageBox.Show( this, text, caption, buttons );
		}

		public DialogResult ShowMessageBox( string text, string caption )
		{
			return MessageBox.Show( this, text, caption );
		}

		public DialogResult ShowMessageBox( string text )
		{
			return MessageBox.Show( this, text );
		}

		public bool IsCancelRequested()
		{
			return this.cancelRequested;
		}
	}
}
