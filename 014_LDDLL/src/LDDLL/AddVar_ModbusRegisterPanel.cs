using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Telvotec;
using LDDLL.Msgs.Managment.AddVar;

namespace LDDLL
{
	public class AddVar_ModbusRegisterPanel : AddVar_AddressRegisterPanel
	{
		// static header for network address string.
		public static string sPrefix="MB_";

		// A simple description of this connection type. This is the string
		// that will appear in the connection type selection.
		public static string sDescription="Modbus";
		[Flags]
		public enum ModbusFlags : int
		{
			Disable16Bit       = 0x00000002,
			Enable32Bit        = 0x00000001,
		}

		private System.Windows.Forms.RadioButton radioButton16Bit;
		private System.Windows.Forms.RadioButton radioButton32BitLsb;
		private System.Windows.Forms.RadioButton radioButton32BitMsb;
		private System.Windows.Forms.ComboBox comboBoxRegisterType;
		private System.Windows.Forms.TextBox textBoxRegisterIndex;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddVar_ModbusRegisterPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds the register list from the variable's data size and access, then preselects the
		/// type and index parsed from pAddrReg, e.g. "MB_40012_32LSB" selects Holding Register with
		/// index 12 and 32 Bit, LSB.
		/// </summary>
		public override unsafe void Init(AddVar_NetworkAddressForm addrForm, string pAddrReg)
		{
			base.Init(addrForm, pAddrReg);
			int nAddrRegVal=0;
			string []sarrAddrReg;
			uint nDataType;

		  // Cleared so a repeated Init does not duplicate entries.
		  comboBoxRegisterType.Items.Clear();
			// Is a list of modbus registers provided?
			sarrAddrReg=pAddrReg.Split('_');
			// Only an "MB" prefix is parsed; otherwise nAddrRegVal stays 0 and matches no register
			// type.
			if((sarrAddrReg != null)&&(sarrAddrReg.Length >= 2)&&(sarrAddrReg[0]=="MB"))
			{
				try
				{
					nAddrRegVal=Int32.Parse(sarrAddrReg[1]);
				}
				catch(Exception)
				{
					// A non-numeric address becomes -1, which matches no range below, so nothing
					// is preselected.
					nAddrRegVal=-1;
				}
			}

			// Enable or disable 32 bit registers
			if((flags&((uint)(ModbusFlags.Disable16Bit))) != 0)
			{
				// With 16 bit disabled the 32 Bit, LSB button is checked so a 16 bit choice cannot
				// remain.
				radioButton16Bit.Enabled=false;
				radioButton32BitLsb.Checked=true;
			}
			// With 32 bit disabled the suffix in pAddrReg is ignored.
			if((flags&((uint)(ModbusFlags.Enable32Bit)) )== 0)
			{
				radioButton32BitLsb.Enabled=false;
				radioButton32BitMsb.Enabled=false;
			}
			else if((sarrAddrReg != null)&&(sarrAddrReg.Length==3))
			{
				if(sarrAddrReg[2]=="32LSB")
				{
					radioButton32BitLsb.Checked=true;
				}
				else if(sarrAddrReg[2]=="32MSB")
				{
					radioButton32BitMsb.Checked=true;
				}
			}

			// for register sized data types (4, 8, 64), add input and/or
			// holding registers.
			// for bit sized data types (2), add inputs and/or coils.
			// variable access: 1 = read, 2 = write, 4 = read/write.
			nDataType=(uint)this.netAddrForm.m_pVarDef.VarAttrib;
			// Data sizes 4, 8 and 64 get word registers, size 2 gets bit inputs and coils; other
			// sizes leave the list empty.
			switch(nDataType)
			{
				case 4:
				case 8:
				case 64:
					if((netAddrForm.m_VarType==1)||
						(netAddrForm.m_VarType==4))
					{
						this.comboBoxRegisterType.Items.Add("Input Register (3xxxx)");
						// A bare type digit such as 3 selects the type without an index; 30001 to
						// 40000 also fills the index, e.g. 30005 gives 5.
						if((nAddrRegVal==3)||((nAddrRegVal>=30001)&&(nAddrRegVal<=40000)))
						{
							this.comboBoxRegisterType.Text="Input Register (3xxxx)";
							if((nAddrRegVal>30000)&&(nAddrRegVal<=40000))
							{
								this.textBoxRegisterIndex.Text=(nAddrRegVal-30000).ToString();
							}
						}
					}
					if((netAddrForm.m_VarType==2)||
						(netAddrForm.m_VarType==4))
					{
						this.comboBoxRegisterType.Items.Add("Holding Register (4xxxx)");
						if((nAddrRegVal==4)||((nAddrRegVal>=40001)&&(nAddrRegVal<=50000)))
						{
							this.comboBoxRegisterType.Text="Holding Register (4xxxx)";
							if((nAddrRegVal>40000)&&(nAddrRegVal<=50000))
							{
								this.textBoxRegisterIndex.Text=(nAddrRegVal-40000).ToString();
							}
						}
					}
					break;
				case 2:
					if((netAddrForm.m_VarType==1)||
						(netAddrForm.m_VarType==4))
					{
						// Bit types have no word order, so the size buttons are forced to 16 bit
						// and locked.
						this.radioButton16Bit.Checked=true;
						this.radioButton16Bit.Enabled=false;
						this.radioButton32BitLsb.Enabled=false;
						this.radioButton32BitMsb.Enabled=false;
						this.comboBoxRegisterType.Items.Add("Input (2xxxx)");
						if((nAddrRegVal==2)||((nAddrRegVal>=20001)&&(nAddrRegVal<=30000)))
						{
							this.comboBoxRegisterType.Text="Input (2xxxx)";
							if((nAddrRegVal>20000)&&(nAddrRegVal<=30000))
							{
								this.textBoxRegisterIndex.Text=(nAddrRegVal-20000).ToString();
							}
						}
					}
					if((netAddrForm.m_VarType==2)||
						(netAddrForm.m_VarType==4))
					{
						this.comboBoxRegisterType.Items.Add("Coil (1xxxx)");
						if((nAddrRegVal==1)||((nAddrRegVal>=10001)&&(nAddrRegVal<=20000)))
						{
							this.comboBoxRegisterType.Text="Coil (1xxxx)";
							if((nAddrRegVal>10000)&&(nAddrRegVal<=20000))
							{
								this.textBoxRegisterIndex.Text=(nAddrRegVal-10000).ToString();
							}
						}
					}
					break;
			}
			// Writes the address once here, since preselection alone may not match the stored
			// string.
			this.SetNetworkAddressTextBox();
		}

		/// <summary>
		/// Writes the address built from the current selections to the owning form.
		/// </summary>
		protected void SetNetworkAddressTextBox()
		{
			string sNetworkAddress="MB_";
			// network address format:
			// MB_<register address>[_32LSB|_32MSB]
			if(this.comboBoxRegisterType.Text!="")
			{
				int nRegAddr=-1;
				int nModbusRegRange=-1;
				int nIndex=-1;
		
				// Get the base address of the selected modbus register type.
				// The base address is needed to combine with the selected modbus
				// register index to generate the absolute modbus register address.

				// parse the register index text box to make sure only numerics
				// are typed in the text box.
				if(this.textBoxRegisterIndex.Text!="")
				{
					try
					{	
						nIndex=Int32.Parse(this.textBoxRegisterIndex.Text);
					}
					catch(Exception)
					{
						nIndex=-1;
					}
					// Indices outside 1 to 10000 are treated as not entered.
					if((nIndex <= 0)||(nIndex> 10000))
					{
						nIndex=-1;
					}
				}
				// if the selected combobox text indicates one of the 
				// modbus register ranges, then set this range amount
				if(this.comboBoxRegisterType.Text.IndexOf("1xxxx") >= 0)
				{
					nModbusRegRange=10000;
				}
				else if(this.comboBoxRegisterType.Text.IndexOf("2xxxx") >= 0)
				{
					nModbusRegRange=20000;
				}
				else if(this.comboBoxRegisterType.Text.IndexOf("3xxxx") >= 0)
				{
					nModbusRegRange=30000;
				}
				else if(this.comboBoxRegisterType.Text.IndexOf("4xxxx") >= 0)
				{
					nModbusRegRange=40000;
				}
				// if the modbus register range is set ok, then form the
				// register address.
				if(nModbusRegRange != -1)
				{
					// have a valid register index?
					// if so, create the absolute register address from the
					// indx and the base address.
					if(nIndex != -1)
					{
						// Index 12 on a holding register gives 40012.
						nRegAddr= nIndex + nModbusRegRange;
						sNetworkAddress=sNetworkAddress + nRegAddr.ToString();
					}
					// if a register index hasn't been entered, use only the
					// register type digit.
					// If the string indicates anything other than the above "known"
					// types, no register address will be generated.
					else
					{
						// Without a valid index only the type digit is written, e.g. "MB_4".
						nRegAddr=nModbusRegRange/10000;
						sNetworkAddress=sNetworkAddress + nRegAddr.ToString();
					}
				}
				// check the 32 bit radio buttons to see if one of them is checked.
				// append LSB or MSB if one of them is.
				if(this.radioButton32BitLsb.Checked==true)
				{
					sNetworkAddress=sNetworkAddress + "_32LSB";
				}
				else if(this.radioButton32BitMsb.Checked==true)
				{
					sNetworkAddress=sNetworkAddress + "_32MSB";
				}
			}
			// set the address reg text box.
			this.netAddrForm.textBoxAddrReg.Text=sNetworkAddress;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxRegisterType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.textBoxRegisterIndex = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.radioButton16Bit = new System.Windows.Forms.RadioButton();
			this.radioButton32BitLsb = new System.Windows.Forms.RadioButton();
			this.radioButton32BitMsb = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Register Type:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxRegisterType
			// 
			this.comboBoxRegisterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRegisterType.Location = new System.Drawing.Point(92, 3);
			this.comboBoxRegisterType.Name = "comboBoxRegisterType";
			this.comboBoxRegisterType.Size = new System.Drawing.Size(168, 21);
			this.comboBoxRegisterType.TabIndex = 1;
			this.comboBoxRegisterType.SelectedIndexChanged += new System.EventHandler(this.comboBoxRegisterType_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Register Index:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxRegisterIndex
			// 
			this.textBoxRegisterIndex.Location = new System.Drawing.Point(92, 30);
			this.textBoxRegisterIndex.Name = "textBoxRegisterIndex";
			this.textBoxRegisterIndex.Size = new System.Drawing.Size(88, 20);
			this.textBoxRegisterIndex.TabIndex = 3;
			this.textBoxRegisterIndex.TextChanged += new System.EventHandler(this.textBoxRegisterIndex_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(186, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "(1 - 10000)";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			// 
			// radioButton16Bit
			// 
			this.radioButton16Bit.AutoSize = true;
			this.radioButton16Bit.Checked = true;
			this.radioButton16Bit.Location = new System.Drawing.Point(92, 56);
			this.radioButton16Bit.Name = "radioButton16Bit";
			this.radioButton16Bit.Size = new System.Drawing.Size(52, 17);
			this.radioButton16Bit.TabIndex = 5;
			this.radioButton16Bit.TabStop = true;
			this.radioButton16Bit.Text = "16 Bit";
			this.radioButton16Bit.UseVisualStyleBackColor = true;
			this.radioButton16Bit.CheckedChanged += new System.EventHandler(this.radioButtonSize_CheckedChanged);
			// 
			// radioButton32BitLsb
			// 
			this.radioButton32BitLsb.AutoSize = true;
			this.radioButton32BitLsb.Location = new System.Drawing.Point(92, 79);
			this.radioButton32BitLsb.Name = "radioButton32BitLsb";
			this.radioButton32BitLsb.Size = new System.Drawing.Size(78, 17);
			this.radioButton32BitLsb.TabIndex = 6;
			this.radioButton32BitLsb.TabStop = true;
			this.radioButton32BitLsb.Text = "32 Bit, LSB";
			this.radioButton32BitLsb.UseVisualStyleBackColor = true;
			this.radioButton32BitLsb.CheckedChanged += new System.EventHandler(this.radioButtonSize_CheckedChanged);
			// 
			// radioButton32BitMsb
			// 
			this.radioButton32BitMsb.AutoSize = true;
			this.radioButton32BitMsb.Location = new System.Drawing.Point(92, 102);
			this.radioButton32BitMsb.Name = "radioButton32BitMsb";
			this.radioButton32BitMsb.Size = new System.Drawing.Size(81, 17);
			this.radioButton32BitMsb.TabIndex = 7;
			this.radioButton32BitMsb.TabStop = true;
			this.radioButton32BitMsb.Text = "32 Bit, MSB";
			this.radioButton32BitMsb.UseVisualStyleBackColor = true;
			this.radioButton32BitMsb.CheckedChanged += new System.EventHandler(this.radioButtonSize_CheckedChanged);
			// 
			// AddVar_ModbusRegisterPanel
			// 
			this.Controls.Add(this.radioButton32BitMsb);
			this.Controls.Add(this.radioButton32BitLsb);
			this.Controls.Add(this.radioButton16Bit);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBoxRegisterIndex);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBoxRegisterType);
			this.Controls.Add(this.label1);
			this.Name = "AddVar_ModbusRegisterPanel";
			this.Size = new System.Drawing.Size(270, 125);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Every control change rebuilds the address so the form text always matches the panel.
		/// </summary>
		private void comboBoxRegisterType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetNetworkAddressTextBox();
		}

		private void textBoxRegisterIndex_TextChanged(object sender, System.EventArgs e)
		{
			SetNetworkAddressTextBox();
		}

		private void radioButtonSize_CheckedChanged(object sender, System.EventArgs e)
		{
			SetNetworkAddressTextBox();
		}

	}
}
