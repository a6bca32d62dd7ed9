// Stand-in for the outside control rj2_cs.Forms.IPAddressTextBox (not served by a registry):
// a text box holding a dotted four-part number, with only the members EZLadder calls.
using System;
using System.Windows.Forms;

namespace rj2_cs.Forms
{
    public class IPAddressTextBox : TextBox
    {
        /// <summary>Shows the value as four dotted bytes, most significant first (0x01020304 is "1.2.3.4").</summary>
        public void SetAddress(uint address)
        {
            Text = string.Format("{0}.{1}.{2}.{3}", address >> 24, (address >> 16) & 0xFF, (address >> 8) & 0xFF, address & 0xFF);
        }

        /// <summary>The value of the text; throws FormatException unless it is four dotted numbers of 0 to 255.</summary>
        public uint GetAddress()
        {
            string[] parts = Text.Split('.');
            if (parts.Length != 4) throw new FormatException("Expected four dotted numbers");
            uint address = 0;
            foreach (string part in parts)
                address = (address << 8) | byte.Parse(part.Trim());
            return address;
        }
    }
}
