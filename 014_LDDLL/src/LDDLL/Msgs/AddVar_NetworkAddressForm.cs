using System.Windows.Forms;
using Telvotec.LDDLL;

namespace LDDLL.Msgs.Managment.AddVar
{
    /// <summary>
    /// The add-variable dialog's network address page: the variable being defined, its access
    /// (1 read, 2 write, 4 read/write) and the address text the register panels write.
    /// </summary>
    public class AddVar_NetworkAddressForm : Form
    {
        public VarDef m_pVarDef;
        public int m_VarType;
        public TextBox textBoxAddrReg = new TextBox { Dock = DockStyle.Top, ReadOnly = true };

        public AddVar_NetworkAddressForm()
        {
            Controls.Add(textBoxAddrReg);
        }

        /// <summary>
        /// Shows a register panel below the address text, started from an existing address.
        /// </summary>
        public void AddPanel(AddVar_AddressRegisterPanel panel, string addrReg)
        {
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            panel.BringToFront();
            panel.Init(this, addrReg);
        }
    }
}
