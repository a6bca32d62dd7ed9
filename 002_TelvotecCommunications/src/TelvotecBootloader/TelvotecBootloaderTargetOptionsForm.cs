/*
 * Edits a unit's Ethernet settings in a dialog. The constructor takes the supported options and
 * the bootloader data version. Init must then be given the packet; it reads the options as a bare
 * Ethernet setup for data version 1, and as the whole options block for any other version. Save
 * parses the fields, then either writes them into the block read earlier and sends the whole block
 * back, or sends a bare setup. Errors in reading or saving are shown in a message box.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecBootloader
{
    /// <summary>
    /// Shows and sets a unit's Ethernet options (enabled, MAC, IP address, subnet mask, gateway):
    /// as the Ethernet setup for bootloader data version 1, else in the whole options block.
    /// </summary>
    public class TelvotecBootloaderTargetOptionsForm : Form
    {
        /// <summary>
        /// Both come from the caller. The data version decides which TargetOptions pair Init uses.
        /// </summary>
        private readonly TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions;
        private readonly uint bootloaderDataVersion;
        /// <summary>
        /// Set by Init and used by Save, so Init must run before Save is clicked.
        /// </summary>
        private TelvotecBootloaderPacket packet;
        /// <summary>
        /// Stays null for data version 1. Otherwise it holds the block read by Init, and Save
        /// patches only its leading Ethernet bytes, so the rest of the block goes back as read.
        /// </summary>
        private TelvotecBootloaderAllOptions allOptions;
        private readonly CheckBox checkBoxEnabled = new CheckBox { Text = "Ethernet enabled", AutoSize = true };
        private readonly TextBox textBoxMac = new TextBox(), textBoxIp = new TextBox(), textBoxMask = new TextBox(), textBoxGateway = new TextBox();

        public TelvotecBootloaderTargetOptionsForm(TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions, uint bootloaderDataVersion, Version bootloaderVersion)
        {
            this.supportedTargetOptions = supportedTargetOptions;
            this.bootloaderDataVersion = bootloaderDataVersion;
            Text = string.Format("Target Options (bootloader {0})", bootloaderVersion);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;

            // Column 1 holds the check box in row 0, the text boxes in rows 1 to 4 and the buttons
            // in row 5; column 0 holds the labels.
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true, Padding = new Padding(8) };
            table.Controls.Add(checkBoxEnabled, 1, 0);
            string[] labels = { "MAC address", "IP address", "Subnet mask", "Gateway" };
            TextBox[] boxes = { textBoxMac, textBoxIp, textBoxMask, textBoxGateway };
            for (int i = 0; i < boxes.Length; i++)
            {
                table.Controls.Add(new Label { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i + 1);
                boxes[i].Width = 160;
                table.Controls.Add(boxes[i], 1, i + 1);
            }
            Button buttonSave = new Button { Text = "Save" };
            Button buttonClose = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            buttonSave.Click += buttonSave_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            buttons.Controls.AddRange(new Control[] { buttonSave, buttonClose });
            table.Controls.Add(buttons, 1, boxes.Length + 1);
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = buttonClose;
        }

        public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket)
        {
            packet = telvotecBootloaderPacket;
            TargetCommunications.enumPacketError error;
            TelvotecBootloaderEthernetSetup setup;
            bool read;
            if (bootloaderDataVersion == 1)
                read = packet.TargetOptions(out setup, out error);
            else
            {
                // A block without Ethernet options counts as a failed read. In that case the fresh
                // setup only gives the variable a value and is never displayed.
                read = packet.TargetOptions(supportedTargetOptions, out allOptions, out error) && allOptions.Ethernet != null;
                setup = read ? allOptions.Ethernet.Setup : new TelvotecBootloaderEthernetSetup();
            }
            // On failure the message names the packet error and the fields stay empty. Save can
            // still be clicked, and with no Ethernet block it sends a bare setup.
            if (!read)
            {
                MessageBox.Show("ERROR Reading options: " + Telvotec.Util.StringEnum.GetStringValue(error), Text);
                return;
            }
            checkBoxEnabled.Checked = setup.EthernetEnabled;
            textBoxMac.Text = setup.macAddrString;
            // A 4-byte array shows in dotted form; for example, bytes 192, 168, 1, 10 show as
            // 192.168.1.10.
            textBoxIp.Text = new IPAddress(setup.ipAddr).ToString();
            textBoxMask.Text = new IPAddress(setup.subnetMask).ToString();
            textBoxGateway.Text = new IPAddress(setup.gateway).ToString();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Starting from the block's current Ethernet bytes keeps fields that are not on the
            // form, such as stSize, at the target's values. Otherwise a fresh setup is used, sized
            // by Marshal.SizeOf.
            TelvotecBootloaderEthernetSetup setup = (allOptions != null && allOptions.Ethernet != null) ? allOptions.Ethernet.Setup : new TelvotecBootloaderEthernetSetup();
            IPAddress ip, mask, gateway;
            byte[] mac = GetMAC(textBoxMac.Text);
            // Any field that fails to parse aborts the save before anything is sent.
            if (mac == null || !IPAddress.TryParse(textBoxIp.Text, out ip) || !IPAddress.TryParse(textBoxMask.Text, out mask) || !IPAddress.TryParse(textBoxGateway.Text, out gateway))
            {
                MessageBox.Show("Invalid address", Text);
                return;
            }
            setup.EthernetEnabled = checkBoxEnabled.Checked;
            setup.macAddr = mac;
            setup.ipAddr = ip.GetAddressBytes();
            setup.subnetMask = mask.GetAddressBytes();
            setup.gateway = gateway.GetAddressBytes();
            TargetCommunications.enumPacketError error;
            // Setting Setup copies the marshalled struct over the first bytes of the block, and
            // then the whole block is sent.
            if (allOptions != null && allOptions.Ethernet != null)
            {
                allOptions.Ethernet.Setup = setup;
                error = packet.TargetOptions(allOptions);
            }
            else
                error = packet.TargetOptions(setup);
            // A successful save is also reported, so every click ends in a message box.
            MessageBox.Show(error == TargetCommunications.enumPacketError.NoError ? "Options saved" : "ERROR Saving options: " + Telvotec.Util.StringEnum.GetStringValue(error), Text);
        }

        /// <summary>
        /// Parses a MAC address of six hex bytes written as "00-11-22-33-44-55",
        /// "00:11:22:33:44:55" or "001122334455"; null if it is none.
        /// </summary>
        public static byte[] GetMAC(string text)
        {
            // Dashes and colons are removed before the length check, so exactly twelve characters
            // must remain; for example, 00-11-22-33-44-55 becomes 001122334455. Whether those
            // characters are hex is left to HexBytes.
            string hex = (text ?? "").Replace("-", "").Replace(":", "").Trim();
            if (hex.Length != 12)
                return null;
            return Telvotec.Communications.SupportFiles.Encoding.HexBytes(hex);
        }
    }
}
