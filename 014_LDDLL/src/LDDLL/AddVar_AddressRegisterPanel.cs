using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Telvotec;
using LDDLL.Msgs.Managment.AddVar;

namespace LDDLL
{
	/// <summary>
	/// Base for panels that edit a network address register. Subclasses fill their controls in Init
	/// and write the result to the owning form.
	/// </summary>
	public class AddVar_AddressRegisterPanel : System.Windows.Forms.UserControl
	{
		public uint flags=0;
		protected AddVar_NetworkAddressForm netAddrForm;

		private System.ComponentModel.Container components = null;

		public AddVar_AddressRegisterPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Stores the owning form; subclasses must call this first because they read netAddrForm
		/// right after.
		/// </summary>
		public virtual void Init(AddVar_NetworkAddressForm addrForm, string pAddrReg)
		{
			netAddrForm = addrForm;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// AddVar_AddressRegisterPanel
			// 
			this.Name = "AddVar_AddressRegisterPanel";
			this.Size = new System.Drawing.Size(270, 100);

		}
		#endregion
	}
}
