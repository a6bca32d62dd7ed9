using System.Windows.Forms;
using System.IO;

namespace Telvotec.Util {
	/// <summary>
	/// A text write that writes to a RichTextBox control
	/// </summary>
	public class RichTextBoxTextWriter
		: TextWriter {
		private RichTextBox textBox;
		private delegate void Delegate_AppendText( string txt );
		private delegate void Delegate_Select( int start, int length );
		#region Constructors
		/// <summary>
		/// Instantiate a new RichTextBox based TextWriter
		/// </summary>
		/// <param name="textBox">The RichTextBox to write to</param>
		public RichTextBoxTextWriter( RichTextBox textBox )
			: base() {
			this.textBox = textBox;
		}
		#endregion
		#region Properties
		public override System.Text.Encoding Encoding { get { return System.Text.Encoding.Default; } }
		#endregion
		#region Methods
		public override void Write( char value ) {
			this.Write( value.ToString() );
		}

		public override void Write( string value ) {
			// Invoke blocks until the UI thread has appended the text, so each write is ordered
			// and complete before returning; it throws if the box has no window handle yet.
			this.textBox.Invoke( new Delegate_AppendText( this.textBox.AppendText ), new object[] { value } );
		}

		public override void WriteLine( string value ) {
			// Only a line feed is added, not Environment.NewLine, since a RichTextBox stores line
			// breaks as a single "\n".
			this.Write( value + "\n" );
		}
		#endregion
	}
}
