/*
 * Shows a target's serial number and code read protection word through a bootloader packet object,
 * and lets the operator write the serial number while it is unset or unprotected. For
 * Ethernet-capable targets it also fills work order, part number and MAC address from a database
 * lookup and writes the MAC into the target options. Init must run after construction and before
 * the dialog is used, because it stores the packet, option flags and data version that the click
 * handlers read, and it sets up the controls from the target. The editable serial box, the set
 * button and the protection group are switched on or off together, depending on whether the stored
 * serial and the protection word are all ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvotec.Communications.TelvotecBootloader
{
	internal class TelvotecBootloaderSetSerialNumberForm : Form
	{
		/// <summary>
		/// Stored by Init and used by the set-serial and set-MAC handlers to talk to the target.
		/// </summary>
		private TelvotecBootloaderPacket telvotecBootloaderPacket;
		private TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions;
		/// <summary>
		/// In buttonSetMac_Click, a value of 1 writes a newly built Ethernet setup structure; any
		/// other value reads all options, changes them and writes them back.
		/// </summary>
		private UInt32 bootloaderDataVersion;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonSetSerialNumber;
		private System.Windows.Forms.TextBox textBoxSerialNumber;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBoxEthernetOptions;
		private System.Windows.Forms.TextBox textBoxWONumber;
		private System.Windows.Forms.Label labelWONum;
		private System.Windows.Forms.Button buttonSetMac;
		private System.Windows.Forms.TextBox textBoxMacAddress;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBoxPartNumber;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBoxCodeReadProtection;
		private System.Windows.Forms.RadioButton radioButtonCrp3;
		private System.Windows.Forms.RadioButton radioButtonCrp2;
		private System.Windows.Forms.RadioButton radioButtonCrpNone;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageEthernetOptions;
		private System.Windows.Forms.Label labelCrpValue;
		private System.Windows.Forms.Button buttonLookupSerialNumber;

		public TelvotecBootloaderSetSerialNumberForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// If the first serial-number read fails, no control is touched and the designer defaults
		/// stay: serial box read-only, set button hidden, protection group hidden, Ethernet group
		/// disabled.
		/// </summary>
		public void Init(TelvotecBootloaderPacket telvotecBootloaderPacket, TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions, UInt32 bootloaderDataVersion)
		{
			UInt32 serialNumber;
			UInt32 serialNumberWriteProtection;
			TargetCommunications.enumPacketError errorCode;
			bool setSerialNumberControlsEnabled = false;

			this.telvotecBootloaderPacket = telvotecBootloaderPacket;
			this.supportedTargetOptions = supportedTargetOptions;
			this.bootloaderDataVersion = bootloaderDataVersion;

			if ((errorCode = telvotecBootloaderPacket.GetSerialNumber(out serialNumber, out serialNumberWriteProtection)) == TargetCommunications.enumPacketError.NoError)
			{
				this.labelCrpValue.Text = serialNumberWriteProtection.ToString("X8");

				// An all-ones serial (0xFFFFFFFF) counts as unset, so the box becomes editable
				// with a placeholder that textBoxSerialNumber_Enter clears.
				if (serialNumber == UInt32.MaxValue)
				{
					this.textBoxSerialNumber.Text = "Not Set";
					this.textBoxSerialNumber.ReadOnly = false;
					this.buttonSetSerialNumber.Visible = true;
					setSerialNumberControlsEnabled = true;
				}
				else
				{
					this.textBoxSerialNumber.Text = String.Format("{0:D8}", serialNumber);
					this.textBoxSerialNumber.ReadOnly = true;
					// A serial that is already stored can be rewritten only while the protection
					// word is all ones; setSerialNumberControlsEnabled passes this decision on to
					// the protection group below.
					this.buttonSetSerialNumber.Visible = (serialNumberWriteProtection == UInt32.MaxValue) ? true : false;
					setSerialNumberControlsEnabled = (serialNumberWriteProtection == UInt32.MaxValue) ? true : false;
				}

				TelvotecBootloaderEthernetSetup ethernetSetup;
				if ((supportedTargetOptions & TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.Ethernet) != 0)
				{
					this.groupBoxEthernetOptions.Enabled = true;
					this.textBoxWONumber.Focus();
					// If the options read succeeds, the MAC counts as already programmed, so set
					// and lookup are hidden and the WO box is locked; if it fails, they stay
					// usable.
					if (telvotecBootloaderPacket.TargetOptions(out ethernetSetup, out errorCode))
					{
						this.textBoxMacAddress.Text = ethernetSetup.macAddrString;
						this.buttonSetMac.Visible = false;
						this.buttonLookupSerialNumber.Visible = false;
						this.textBoxWONumber.ReadOnly = true;
					}
				}
				else
				{
					this.tabControl1.TabPages.Remove(this.tabPageEthernetOptions);
				}

				string version, buildDate, buildTime;
				if ((errorCode = telvotecBootloaderPacket.GetTargetVersion(out version, out buildDate, out buildTime)) == TargetCommunications.enumPacketError.NoError)
				{
					Version firmwareVersion = new Version(version);
					if (firmwareVersion >= new Version("1.0.1.0"))
					{
						this.groupBoxCodeReadProtection.Visible = true;
						if (setSerialNumberControlsEnabled == true)
						{
							this.groupBoxCodeReadProtection.Enabled = true;
						}
						else
						{
							this.groupBoxCodeReadProtection.Enabled = false;
						}
						// Any protection word other than these three values leaves no radio button
						// checked. The two constants are the same ones that
						// buttonSetSerialNumber_Click writes.
						switch (serialNumberWriteProtection)
						{
							case 0x43218765:
								this.radioButtonCrp3.Checked = true;
								break;
							case 0x87654321:
								this.radioButtonCrp2.Checked = true;
								break;
							case UInt32.MaxValue:
								this.radioButtonCrpNone.Checked = true;
								break;
						}
					}
					else
					{
						this.groupBoxCodeReadProtection.Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// A parse failure, such as empty text, non-digits or a value above 4294967295, shows the
		/// exception message and sends nothing to the target.
		/// </summary>
		private void buttonSetSerialNumber_Click(object sender, EventArgs e)
		{
			UInt32 serialNumber;
			UInt32 writeProtection;
			TargetCommunications.enumPacketError errorCode;

			try
			{
				serialNumber = UInt32.Parse(this.textBoxSerialNumber.Text);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
				return;
			}

			// All ones is kept when no radio button is checked.
			writeProtection = UInt32.MaxValue;
			
			if (this.radioButtonCrpNone.Checked)
			{
				writeProtection = UInt32.MaxValue;
			}
			else if (this.radioButtonCrp2.Checked)
			{
				writeProtection = 0x87654321;
			}
			else if (this.radioButtonCrp3.Checked)
			{
				writeProtection = 0x43218765;
			}

			if (this.groupBoxCodeReadProtection.Visible)
			{
				errorCode = telvotecBootloaderPacket.SetSerialNumber(serialNumber, writeProtection);
			}
			else
			{
				errorCode = telvotecBootloaderPacket.SetSerialNumber(serialNumber);
			}

			if (errorCode == TargetCommunications.enumPacketError.NoError)
			{
				// After success, further setting is allowed only if protection was left at all
				// ones, as in Init. The Ethernet group is enabled here because Init leaves it
				// disabled while the serial is unset.
				this.textBoxSerialNumber.ReadOnly = true;
				this.buttonSetSerialNumber.Visible = (writeProtection == UInt32.MaxValue) ? true : false;
				this.groupBoxCodeReadProtection.Enabled = (writeProtection == UInt32.MaxValue) ? true : false;
				this.groupBoxEthernetOptions.Enabled = ((this.supportedTargetOptions & TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions.Ethernet) != 0) ? true : false;
				textBoxWONumber.Focus();
			}
			else
			{
				string errorString = String.Format("Error setting serial number: {0}", errorCode.ToString());
				// A Nack adds the packet's last nack value to the message.
				if (errorCode == TargetCommunications.enumPacketError.Nack)
					errorString += String.Format(", Nack: {0}", telvotecBootloaderPacket.PacketLastNack);
				MessageBox.Show(this, errorString);
				
			}
		}

		/// <summary>
		/// The placeholder is cleared only when the box is editable, so a locked value is never
		/// erased.
		/// </summary>
		private void textBoxSerialNumber_Enter(object sender, EventArgs e)
		{
			if (!this.textBoxSerialNumber.ReadOnly && (this.textBoxSerialNumber.Text == "Not Set"))
				this.textBoxSerialNumber.Text = "";
		}

		/// <summary>
		/// Return or Tab looks up the unit by serial and WO number. Unlike Leave, a failed lookup
		/// here leaves the fields as they are.
		/// </summary>
		private void textBoxWONumber_KeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.Return) || (e.KeyCode == Keys.Tab))
			{
				string partNumber;
				string macAddress;
				if (TelvotecBootloaderDatabase.GetUnitInfo(this.textBoxSerialNumber.Text, this.textBoxWONumber.Text, out partNumber, out macAddress))
				{
					this.textBoxPartNumber.Text = partNumber;
					this.textBoxMacAddress.Text = macAddress;
				}
			}
		}

		/// <summary>
		/// The lookup runs only while the part number is empty, so values already filled by KeyDown
		/// or Lookup are not queried again. A failure clears all three boxes, including the typed
		/// WO number.
		/// </summary>
		private void textBoxWONumber_Leave(object sender, EventArgs e)
		{
			if (this.textBoxPartNumber.Text.Length == 0)
			{
				string partNumber;
				string macAddress;
				if (TelvotecBootloaderDatabase.GetUnitInfo(this.textBoxSerialNumber.Text, this.textBoxWONumber.Text, out partNumber, out macAddress))
				{
					this.textBoxPartNumber.Text = partNumber;
					this.textBoxMacAddress.Text = macAddress;
				}
				else
				{
					this.textBoxWONumber.Text = null;
					this.textBoxPartNumber.Text = null;
					this.textBoxMacAddress.Text = null;
				}				
			}
		}

		/// <summary>
		/// Six two-digit hex pairs joined by five separators give 6*2+5 = 17 characters. Only the
		/// length is checked here; parsing is left to GetMAC.
		/// </summary>
		private void buttonSetMac_Click(object sender, EventArgs e)
		{
			if (this.textBoxMacAddress.Text.Length == 17)
			{
				if (this.bootloaderDataVersion == 1)
				{
					// Only the MAC, a disabled Ethernet flag and stSize taken from StructSize are
					// set on the new structure.
					TelvotecBootloaderEthernetSetup ethernetOptions = new TelvotecBootloaderEthernetSetup();
					ethernetOptions.macAddr = TelvotecBootloaderTargetOptionsForm.GetMAC(this.textBoxMacAddress.Text);
					ethernetOptions.EthernetEnabled = false;
					ethernetOptions.stSize = (UInt16)(ethernetOptions.StructSize);
					TargetCommunications.enumPacketError errorCode;
					if ((errorCode = this.telvotecBootloaderPacket.TargetOptions(ethernetOptions)) != TargetCommunications.enumPacketError.NoError)
					{
						MessageBox.Show(Telvotec.Util.StringEnum.GetStringValue(errorCode), "Ethernet Options");
						return;
					}
					this.buttonSetMac.Visible = false;
					this.buttonLookupSerialNumber.Visible = false;
				}
				else
				{
					TargetCommunications.enumPacketError errorCode;
					TelvotecBootloaderAllOptions allOptions;
					// Reading all options first means every field other than MAC and the
					// Ethernet-enabled flag is written back as it was read.
					if (this.telvotecBootloaderPacket.TargetOptions(this.supportedTargetOptions, out allOptions, out errorCode))
					{
						allOptions.Ethernet.MacAddr = TelvotecBootloaderTargetOptionsForm.GetMAC(this.textBoxMacAddress.Text);
						allOptions.Ethernet.EthernetEnabled = false;
						

						if ((errorCode = this.telvotecBootloaderPacket.TargetOptions(allOptions)) != TargetCommunications.enumPacketError.NoError)
						{
							MessageBox.Show(Telvotec.Util.StringEnum.GetStringValue(errorCode), "Ethernet Options");
							return;
						}
						this.buttonSetMac.Visible = false;
						this.buttonLookupSerialNumber.Visible = false;
					}
					else
					{
						MessageBox.Show("ERROR Reading options");
					}
				}
			}
			else
			{
				MessageBox.Show("Invalid MAC Address");
			}
		}

		/// <summary>
		/// Looks up WO, part and MAC by serial number alone. It refuses the placeholder text, and
		/// on failure it clears all three boxes.
		/// </summary>
		private void buttonLookupSerialNumber_Click(object sender, EventArgs e)
		{
			if (this.textBoxSerialNumber.Text == "Not Set")
			{
				MessageBox.Show("Please set serial number first");
				return;
			}

			string workOrderNumber;
			string partNumber;
			string macAddress;
			if (TelvotecBootloaderDatabase.GetUnitInfo(this.textBoxSerialNumber.Text, out workOrderNumber, out partNumber, out macAddress))
			{
				this.textBoxWONumber.Text = workOrderNumber;
				this.textBoxPartNumber.Text = partNumber;
				this.textBoxMacAddress.Text = macAddress;
			}
			else
			{
				this.textBoxWONumber.Text = null;
				this.textBoxPartNumber.Text = null;
				this.textBoxMacAddress.Text = null;
			}
		}

		/// <summary>
		/// Disposes the designer component container only on an explicit dispose, then lets the
		/// base class release the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sets the initial states that Init later changes: serial box read-only, set button
		/// hidden, Ethernet group disabled and protection group hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonSetSerialNumber = new System.Windows.Forms.Button();
			this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxEthernetOptions = new System.Windows.Forms.GroupBox();
			this.buttonSetMac = new System.Windows.Forms.Button();
			this.textBoxMacAddress = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxPartNumber = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxWONumber = new System.Windows.Forms.TextBox();
			this.labelWONum = new System.Windows.Forms.Label();
			this.groupBoxCodeReadProtection = new System.Windows.Forms.GroupBox();
			this.labelCrpValue = new System.Windows.Forms.Label();
			this.radioButtonCrp3 = new System.Windows.Forms.RadioButton();
			this.radioButtonCrp2 = new System.Windows.Forms.RadioButton();
			this.radioButtonCrpNone = new System.Windows.Forms.RadioButton();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageEthernetOptions = new System.Windows.Forms.TabPage();
			this.buttonLookupSerialNumber = new System.Windows.Forms.Button();
			this.groupBoxEthernetOptions.SuspendLayout();
			this.groupBoxCodeReadProtection.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageEthernetOptions.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSetSerialNumber
			// 
			this.buttonSetSerialNumber.Location = new System.Drawing.Point(218, 9);
			this.buttonSetSerialNumber.Name = "buttonSetSerialNumber";
			this.buttonSetSerialNumber.Size = new System.Drawing.Size(75, 23);
			this.buttonSetSerialNumber.TabIndex = 11;
			this.buttonSetSerialNumber.Text = "Set";
			this.buttonSetSerialNumber.UseVisualStyleBackColor = true;
			this.buttonSetSerialNumber.Visible = false;
			this.buttonSetSerialNumber.Click += new System.EventHandler(this.buttonSetSerialNumber_Click);
			// 
			// textBoxSerialNumber
			// 
			this.textBoxSerialNumber.Location = new System.Drawing.Point(91, 11);
			this.textBoxSerialNumber.Name = "textBoxSerialNumber";
			this.textBoxSerialNumber.ReadOnly = true;
			this.textBoxSerialNumber.Size = new System.Drawing.Size(121, 20);
			this.textBoxSerialNumber.TabIndex = 10;
			this.textBoxSerialNumber.Enter += new System.EventHandler(this.textBoxSerialNumber_Enter);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(9, 14);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(76, 13);
			this.label7.TabIndex = 9;
			this.label7.Text = "Serial Number:";
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(147, 282);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// groupBoxEthernetOptions
			// 
			this.groupBoxEthernetOptions.Controls.Add(this.buttonLookupSerialNumber);
			this.groupBoxEthernetOptions.Controls.Add(this.buttonSetMac);
			this.groupBoxEthernetOptions.Controls.Add(this.textBoxMacAddress);
			this.groupBoxEthernetOptions.Controls.Add(this.label2);
			this.groupBoxEthernetOptions.Controls.Add(this.textBoxPartNumber);
			this.groupBoxEthernetOptions.Controls.Add(this.label1);
			this.groupBoxEthernetOptions.Controls.Add(this.textBoxWONumber);
			this.groupBoxEthernetOptions.Controls.Add(this.labelWONum);
			this.groupBoxEthernetOptions.Enabled = false;
			this.groupBoxEthernetOptions.Location = new System.Drawing.Point(6, 6);
			this.groupBoxEthernetOptions.Name = "groupBoxEthernetOptions";
			this.groupBoxEthernetOptions.Size = new System.Drawing.Size(313, 100);
			this.groupBoxEthernetOptions.TabIndex = 13;
			this.groupBoxEthernetOptions.TabStop = false;
			this.groupBoxEthernetOptions.Text = "Ethernet Options";
			// 
			// buttonSetMac
			// 
			this.buttonSetMac.Location = new System.Drawing.Point(206, 69);
			this.buttonSetMac.Name = "buttonSetMac";
			this.buttonSetMac.Size = new System.Drawing.Size(75, 23);
			this.buttonSetMac.TabIndex = 14;
			this.buttonSetMac.Text = "Set MAC";
			this.buttonSetMac.UseVisualStyleBackColor = true;
			this.buttonSetMac.Click += new System.EventHandler(this.buttonSetMac_Click);
			// 
			// textBoxMacAddress
			// 
			this.textBoxMacAddress.Location = new System.Drawing.Point(100, 71);
			this.textBoxMacAddress.Name = "textBoxMacAddress";
			this.textBoxMacAddress.ReadOnly = true;
			this.textBoxMacAddress.Size = new System.Drawing.Size(100, 20);
			this.textBoxMacAddress.TabIndex = 5;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(20, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(74, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "MAC Address:";
			// 
			// textBoxPartNumber
			// 
			this.textBoxPartNumber.Location = new System.Drawing.Point(101, 45);
			this.textBoxPartNumber.Name = "textBoxPartNumber";
			this.textBoxPartNumber.ReadOnly = true;
			this.textBoxPartNumber.Size = new System.Drawing.Size(100, 20);
			this.textBoxPartNumber.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(26, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(69, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Part Number:";
			// 
			// textBoxWONumber
			// 
			this.textBoxWONumber.Location = new System.Drawing.Point(101, 19);
			this.textBoxWONumber.Name = "textBoxWONumber";
			this.textBoxWONumber.Size = new System.Drawing.Size(99, 20);
			this.textBoxWONumber.TabIndex = 1;
			this.textBoxWONumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxWONumber_KeyDown);
			this.textBoxWONumber.Leave += new System.EventHandler(this.textBoxWONumber_Leave);
			// 
			// labelWONum
			// 
			this.labelWONum.AutoSize = true;
			this.labelWONum.Location = new System.Drawing.Point(26, 22);
			this.labelWONum.Name = "labelWONum";
			this.labelWONum.Size = new System.Drawing.Size(69, 13);
			this.labelWONum.TabIndex = 0;
			this.labelWONum.Text = "WO Number:";
			// 
			// groupBoxCodeReadProtection
			// 
			this.groupBoxCodeReadProtection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxCodeReadProtection.Controls.Add(this.labelCrpValue);
			this.groupBoxCodeReadProtection.Controls.Add(this.radioButtonCrp3);
			this.groupBoxCodeReadProtection.Controls.Add(this.radioButtonCrp2);
			this.groupBoxCodeReadProtection.Controls.Add(this.radioButtonCrpNone);
			this.groupBoxCodeReadProtection.Enabled = false;
			this.groupBoxCodeReadProtection.Location = new System.Drawing.Point(12, 38);
			this.groupBoxCodeReadProtection.Name = "groupBoxCodeReadProtection";
			this.groupBoxCodeReadProtection.Size = new System.Drawing.Size(345, 48);
			this.groupBoxCodeReadProtection.TabIndex = 14;
			this.groupBoxCodeReadProtection.TabStop = false;
			this.groupBoxCodeReadProtection.Text = "Code Read Protection";
			this.groupBoxCodeReadProtection.Visible = false;
			// 
			// labelCrpValue
			// 
			this.labelCrpValue.AutoSize = true;
			this.labelCrpValue.Location = new System.Drawing.Point(203, 27);
			this.labelCrpValue.Name = "labelCrpValue";
			this.labelCrpValue.Size = new System.Drawing.Size(35, 13);
			this.labelCrpValue.TabIndex = 16;
			this.labelCrpValue.Text = "label3";
			// 
			// radioButtonCrp3
			// 
			this.radioButtonCrp3.AutoSize = true;
			this.radioButtonCrp3.Location = new System.Drawing.Point(122, 25);
			this.radioButtonCrp3.Name = "radioButtonCrp3";
			this.radioButtonCrp3.Size = new System.Drawing.Size(53, 17);
			this.radioButtonCrp3.TabIndex = 2;
			this.radioButtonCrp3.TabStop = true;
			this.radioButtonCrp3.Text = "CRP3";
			this.radioButtonCrp3.UseVisualStyleBackColor = true;
			// 
			// radioButtonCrp2
			// 
			this.radioButtonCrp2.AutoSize = true;
			this.radioButtonCrp2.Location = new System.Drawing.Point(63, 25);
			this.radioButtonCrp2.Name = "radioButtonCrp2";
			this.radioButtonCrp2.Size = new System.Drawing.Size(53, 17);
			this.radioButtonCrp2.TabIndex = 1;
			this.radioButtonCrp2.TabStop = true;
			this.radioButtonCrp2.Text = "CRP2";
			this.radioButtonCrp2.UseVisualStyleBackColor = true;
			// 
			// radioButtonCrpNone
			// 
			this.radioButtonCrpNone.AutoSize = true;
			this.radioButtonCrpNone.Location = new System.Drawing.Point(6, 25);
			this.radioButtonCrpNone.Name = "radioButtonCrpNone";
			this.radioButtonCrpNone.Size = new System.Drawing.Size(51, 17);
			this.radioButtonCrpNone.TabIndex = 0;
			this.radioButtonCrpNone.TabStop = true;
			this.radioButtonCrpNone.Text = "None";
			this.radioButtonCrpNone.UseVisualStyleBackColor = true;
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPageEthernetOptions);
			this.tabControl1.Location = new System.Drawing.Point(12, 92);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(345, 173);
			this.tabControl1.TabIndex = 15;
			// 
			// tabPageEthernetOptions
			// 
			this.tabPageEthernetOptions.Controls.Add(this.groupBoxEthernetOptions);
			this.tabPageEthernetOptions.Location = new System.Drawing.Point(4, 22);
			this.tabPageEthernetOptions.Name = "tabPageEthernetOptions";
			this.tabPageEthernetOptions.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageEthernetOptions.Size = new System.Drawing.Size(337, 147);
			this.tabPageEthernetOptions.TabIndex = 0;
			this.tabPageEthernetOptions.Text = "Ethernet";
			this.tabPageEthernetOptions.UseVisualStyleBackColor = true;
			// 
			// buttonLookupSerialNumber
			// 
			this.buttonLookupSerialNumber.Location = new System.Drawing.Point(206, 19);
			this.buttonLookupSerialNumber.Name = "buttonLookupSerialNumber";
			this.buttonLookupSerialNumber.Size = new System.Drawing.Size(75, 23);
			this.buttonLookupSerialNumber.TabIndex = 15;
			this.buttonLookupSerialNumber.Text = "Lookup";
			this.buttonLookupSerialNumber.UseVisualStyleBackColor = true;
			this.buttonLookupSerialNumber.Click += new System.EventHandler(this.buttonLookupSerialNumber_Click);
			// 
			// TelvotecBootloaderSetSerialNumberForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(369, 317);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.groupBoxCodeReadProtection);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonSetSerialNumber);
			this.Controls.Add(this.textBoxSerialNumber);
			this.Controls.Add(this.label7);
			this.Name = "TelvotecBootloaderSetSerialNumberForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Serial Number";
			this.groupBoxEthernetOptions.ResumeLayout(false);
			this.groupBoxEthernetOptions.PerformLayout();
			this.groupBoxCodeReadProtection.ResumeLayout(false);
			this.groupBoxCodeReadProtection.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPageEthernetOptions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
