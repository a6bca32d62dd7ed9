/*
 * Checks the Modbus register panel inside the network address form. A helper builds the form from
 * a variable's type and access value, then adds the panel with its flags and a starting address
 * string. The test reads the panel's controls and the form's address box to see that the two stay
 * in step.
 */
using System.Linq;
using System.Windows.Forms;
using LDDLL;
using LDDLL.Msgs.Managment.AddVar;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.LDDLL;
using Xunit;
using static Toolkit.Tests.TestUi;

namespace Toolkit.Tests.Framework
{
    public class PanelAndSettingsTests
    {
        /// <summary>
        /// Builds the form before the panel, since AddPanel gets the starting address and reads the
        /// form's variable type and access value. The form is handed back through out so the test
        /// can read textBoxAddrReg.
        /// </summary>
        static AddVar_ModbusRegisterPanel Panel(enumVariableAttributes type, int access, uint flags, string addrReg, out AddVar_NetworkAddressForm form)
        {
            form = new AddVar_NetworkAddressForm { m_pVarDef = new VarDef { VarAttrib = type }, m_VarType = access };
            var panel = new AddVar_ModbusRegisterPanel { flags = flags };
            form.AddPanel(panel, addrReg);
            return panel;
        }

        [Fact]
        public void ModbusAddressPanelReadsAndWritesTheRegisterAddress()
        {
            AddVar_NetworkAddressForm form;
            var panel = Panel(enumVariableAttributes.Integer, 4, (uint)AddVar_ModbusRegisterPanel.ModbusFlags.Enable32Bit, "MB_40012_32LSB", out form);
            var types = Find<ComboBox>(panel, "comboBoxRegisterType");
            Assert.Equal(new[] { "Input Register (3xxxx)", "Holding Register (4xxxx)" }, types.Items.Cast<string>());
            Assert.Equal("Holding Register (4xxxx)", types.Text);
            Assert.Equal("12", Find<TextBox>(panel, "textBoxRegisterIndex").Text);
            Assert.Equal("MB_40012_32LSB", form.textBoxAddrReg.Text);

            // With an index of 20000, the address the test expects drops the index and keeps only
            // the register type digit 4 and the _32LSB suffix.
            Find<TextBox>(panel, "textBoxRegisterIndex").Text = "20000";
            Assert.Equal("MB_4_32LSB", form.textBoxAddrReg.Text);

            // A read-only bit variable gets only inputs, and 32 bits stay off.
            panel = Panel(enumVariableAttributes.Boolean, 1, 0, "MB_20003_32MSB", out form);
            types = Find<ComboBox>(panel, "comboBoxRegisterType");
            Assert.Equal(new[] { "Input (2xxxx)" }, types.Items.Cast<string>());
            Assert.False(Find<RadioButton>(panel, "radioButton32BitMsb").Enabled);
            // The address box is rewritten as soon as the panel is added: MB_20003_32MSB becomes
            // MB_20003 with no 32-bit suffix.
            Assert.Equal("MB_20003", form.textBoxAddrReg.Text);
        }
    }
}
