using System;
using System.Windows.Forms;
using System.Threading;
using Win32;

namespace Telvotec.Util.ProgressForms
{
	/// <summary>
	/// Threaded progress form wrapper class.
	/// </summary>
	/// <remarks>See example of use <c>Program.cs</c>
	/// <example>Instantiate a new ThreadFormProgressFormThread class to display a progress form.
	/// <code>
	/// if (ThreadedProgressFormThread.ShowMessageBox(String.Format(
	/// "Do you want to discard changes made to \"{0}\"?", source.GetFileTitle()), "Discard", MessageBoxButtons.YesNo)
	/// == DialogResult.Yes)
	/// {
	/// threadedProgressFormThread.SetStatusTextLines(new string[] { "Generating Files" });
	/// </code>
	/// </example>
	/// </remarks>
	public sealed class ThreadedProgressFormThread : IDisposable
	{
		/// <summary>
		/// progForm is set on the form thread and read on the caller thread; Init polls it until it
		/// becomes non-null.
		/// </summary>
		private ThreadedProgressForm progForm;
		private Form owner;
		/// <summary>
		/// The default constructor instantiates the progress form on it's
		/// own thread and displays it.
		/// </summary>
		/// <remarks>
		/// The <see cref="ThreadedProgressFormThread()"/> method uses a loop/sleep/timeout to ensure that the
		/// form is initialized before returning.
		/// </remarks>
		[Obsolete("Use Telvotec.Controls.Forms.ProgressForm.Show instead")]
		public ThreadedProgressFormThread()
		{
			this.Init( false );
		}
		/// <summary>
		/// Instantiate the progress form on it's own thread and display it.
		/// </summary>
		/// <remarks>
		/// The <see cref="ThreadedProgressFormThread( Form owner )"/> method uses a loop/sleep/timeout to ensure that the
		/// form is initialized before returning.
		/// </remarks>
		[Obsolete("Use Telvotec.Controls.Forms.ProgressForm.Show instead")]
		public ThreadedProgressFormThread( Form owner )
		{
			this.owner = owner;
			this.Init( false );
		}

		/// <summary>
		/// Initialize <see cref="ThreadedProgressFormThread"/> with an option for cancel button
		/// </summary>
		[Obsolete("Use Telvotec.Controls.Forms.ProgressForm.Show instead")]
		public ThreadedProgressFormThread( bool enableCancelButton )
		{
			this.Init( enableCancelButton );
		}
		/// <summary>
		/// Initialize <see cref="ThreadedProgressFormThread"/> with an option for cancel button
		/// </summary>
		[Obsolete("Use Telvotec.Controls.Forms.ProgressForm.Show instead")]
		public ThreadedProgressFormThread( Form owner, bool enableCancelButton )
		{
			this.owner = owner;
			this.Init( enableCancelButton );
		}
		private void Init( bool enableCancelButton )
		{
			// The form runs its own message loop through ShowDialog on this thread, so it stays
			// responsive while the caller is busy.
			Thread thread = new Thread( this.ShowForm );
			thread.Name = "ThreadedProgressFormThread";
			thread.Start();

			int timeout = Environment.TickCount;

			// Waits for ShowForm to create the form and its event; after 10 s it returns
			// silently, and later calls may then find progForm null. (The first form of a Mono
			// process can take over a second to construct.)
			while (this.progForm == null ||
				this.progForm.InitEvent == null)
			{
				if ((Environment.TickCount - timeout) > 10000)
					return;

				Thread.Sleep( 1 );
			}

			// Blocks until the form signals InitEvent, so Invoke below runs only after the form's
			// handle exists.
			this.progForm.InitEvent.WaitOne();

			if (enableCancelButton)
				this.progForm.Invoke( new ThreadedProgressForm.DelegateVoid( this.progForm.EnableCancelButton ) );
		}
		/// <summary>
		/// Destroys the progress form
		/// </summary>
		public void Destroy()
		{
			this.Destroy( this.owner );
		}
		/// <summary>
		/// Destroys the progress form
		/// </summary>
		public void Destroy( Form form )
		{
			if (this.progForm != null)
			{
				// Close must run on the form thread; ending ShowDialog also ends that thread.
				this.progForm.Invoke( new ThreadedProgressForm.DelegateVoid( this.progForm.Close ) );
				this.progForm = null;
			}
			if (form != null)
			{
				form.Focus();
				// Focus alone cannot raise the owner above other apps once the progress window
				// closes, so SetForegroundWindow is called as well; without user32 (Mono on Linux)
				// Focus is all there is.
				try
				{
					NativeMethods.SetForegroundWindow( form.Handle );
				}
				catch (EntryPointNotFoundException) { }
				catch (DllNotFoundException) { }
			}
		}
		/// <summary>
		/// Do not call this directly - the constructor calls this.
		/// </summary>
		public void ShowForm()
		{
			this.progForm = new ThreadedProgressForm( this.owner );
			// The event is created unsignaled after construction; the form sets it, and Init then
			// stops waiting.
			this.progForm.InitEvent = new ManualResetEvent( false );
			this.progForm.ShowDialog();
		}
		/// <summary>
		/// Set the title of the <see cref="ThreadedProgressFormThread"/> form.
		/// </summary>
		public void SetTitle( string txt )
		{
			this.progForm.Invoke( new ThreadedProgressForm.DelegateSetTitle( this.progForm.SetTitle ), new object[] { txt } );
		}
		/// <summary>
		/// Set the status text field of the <see cref="ThreadedProgressFormThread"/> form.
		/// </summary>
		public void SetStatusText( string txt )
		{
			this.progForm.Invoke( new ThreadedProgressForm.DelegateSetStatusText( this.progForm.SetStatusText ), new object[] { txt } );
		}
		/// <summary>
		/// Sets the status text lines (array) of the <see cref="ThreadedProgressFormThread"/> form.
		/// </summary>
		public void SetStatusTextLines( string[] txt )
		{
			this.progForm.Invoke( new ThreadedProgressForm.DelegateSetStatusTextLines( this.progForm.SetStatusTextLines ), new object[] { txt } );
		}
		/// <summary>
		/// Sets the progress bars progress position
		/// </summary>
		public void SetPosition( int pos )
		{
			this.progForm.Invoke( new ThreadedProgressForm.DelegateSetPosition( this.progForm.SetPosition ), new object[] { pos } );
		}
		/// <summary>
		/// Show a MessageBox from the <see cref="ThreadedProgressFormThread"/> thread (safe way to get user input from a progress window without a secondary form showing.
		/// </summary>
		public DialogResult ShowMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
		{
			// Invoke returns the delegate's result as an object; any other result type becomes
			// DialogResult.None.
			object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateShowMessageBox( this.progForm.ShowMessageBox ), new object[] { text, caption, buttons, icon } );
			if (result != null && result.GetType() == typeof( DialogResult ))
				return (DialogResult)result;
			else
				return DialogResult.None;
		}

		/// <summary>
		/// Show a MessageBox from the <see cref="ThreadedProgressFormThread"/> thread (safe way to get user input from a progress window without a secondary form showing.
		/// </summary>
		public DialogResult ShowMessageBox( string text, string caption, MessageBoxButtons buttons )
		{
			object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateShowMessageBox2( this.progForm.ShowMessageBox ), new object[] { text, caption, buttons } );
			if (result != null && result.GetType() == typeof( DialogResult ))
				return (DialogResult)result;
			else
				return DialogResult.None;
		}
		/// <summary>
		/// Show a MessageBox from the <see cref="ThreadedProgressFormThread"/> thread (safe way to get user input from a progress window without a secondary form showing.
		/// </summary>
		public DialogResult ShowMessageBox( string text, string caption )
		{
			object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateShowMessageBox3( this.progForm.ShowMessageBox ), new object[] { text, caption } );
			if (result != null && result.GetType() == typeof( DialogResult ))
				return (DialogResult)result;
			else
				return DialogResult.None;
		}
		/// <summary>
		/// Show a MessageBox from the <see cref="ThreadedProgressFormThread"/> thread (safe way to get user input from a progress window without a secondary form showing.
		/// </summary>
		public DialogResult ShowMessageBox( string text )
		{
			object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateShowMessageBox4( this.progForm.ShowMessageBox ), new object[] { text } );
			if (result != null && result.GetType() == typeof( DialogResult ))
				return (DialogResult)result;
			else
				return DialogResult.None;
		}
		/// <summary>
		/// Show a dialog from the <see cref="ThreadedProgressFormThread"/> thread (Safely)
		/// </summary>
		public DialogResult ShowDialog( Form form )
		{
			object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateShowDialog( this.progForm.ShowDialog ), new object[] { form } );
			if (result != null && result.GetType() == typeof( DialogResult ))
				return (DialogResult)result;
			else
				return DialogResult.None;
		}
		/// <summary>
		/// Checks to see if the cancel button of the <see cref="ThreadedProgressFormThread"/> thread form is pressed
		/// </summary>
		public bool IsCancelRequested
		{
			get
			{
				// Reading this property crosses threads and blocks until the form thread answers.
				object result = this.progForm.Invoke( new ThreadedProgressForm.DelegateIsSet( this.progForm.IsCancelRequested ) );
				if (result != null && result.GetType() == typeof( bool ))
					return (bool)result;
				else
					return false;
			}
		}
		/// <summary>
		/// Implement correct Dispose method for compliance with Code Analysis
		/// </summary>
		public void Dispose()
		{
			// Skips Destroy when the form is already closed or was never created, so calling
			// Dispose twice does not throw.
			if (this.progForm != null && !this.progForm.IsDisposed)
			{
				this.Destroy();
			}
			GC.SuppressFinalize( this );
		}
	}
}
