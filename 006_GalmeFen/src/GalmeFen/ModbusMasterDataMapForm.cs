/*
 * Edits the register map of one Modbus master entry held in unmanaged memory. Load reads the
 * function code and start addresses from masterData, enables the Write group, the Read group or
 * both, and fills each list. Add, Insert, Delete, Move and Change-address edit the ListView rows,
 * whose Tag holds a ModbusMasterRegister, and keep nextWrReg and nextRdReg at the next address to
 * hand out. Start-address text edits are written into masterData at once. The lists are written
 * back only by OK, which validates both groups, stores the next addresses and lists, then calls
 * Module1.aoc with origMasterData and masterData.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using CEZLadderCs;
using Telvotec;
using Telvotec.Controls.Forms;
using Telvotec.EZLadder;
using Telvotec.Util;
using VelvoVex;
using VelvoVex.PLCHIP_P16_Hardware.PLCHIP_P16_Device.Modbus;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus;
using CalleLix.PLCHIP_P16_Hardware.PLCHIP_P16_Device.Modbus;
using LDDLL;

namespace GalmeFen
{
	public partial class ModbusMasterDataMapForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Working entry, read through raw byte offsets. The int at 0 is the function code, and the
		/// ints at 4 and 8 are the write and read start addresses, with -1 meaning unset. The ints
		/// at 12 and 16 receive the next write and read registers on OK. Offsets 20 and 28 hold the
		/// write and read map lists. ReleaseResources passes 36 as its size to Module1.delete.
		/// </summary>
		private unsafe CModbusMasterData* masterData;

		/// <summary>
		/// Passed with masterData to Module1.aoc when OK succeeds; ReleaseResources does not free
		/// it.
		/// </summary>
		private unsafe CModbusMasterData* origMasterData;

		/// <summary>
		/// Handed to every ModbusMasterAddVariableForm this form opens; not freed here.
		/// </summary>
		private unsafe CLDData* pLdData;

		/// <summary>
		/// Register address the next added write variable will take, or -1 after the write start
		/// text fails to parse. Example: with start 100, adding a 16-bit variable moves it to 101.
		/// </summary>
		private int nextWrReg;

		/// <summary>
		/// Same role as nextWrReg, for the read list.
		/// </summary>
		private int nextRdReg;

		private System.Windows.Forms.GroupBox groupBoxRead;

		private System.Windows.Forms.GroupBox groupBoxReadRegisters;

		private System.Windows.Forms.Button buttonReadAddVariable;

		private System.Windows.Forms.ListView listViewReadRegisters;

		private System.Windows.Forms.ColumnHeader columnHeader4;

		private System.Windows.Forms.ColumnHeader columnHeader5;

		private System.Windows.Forms.ColumnHeader columnHeader6;

		private System.Windows.Forms.TextBox textBoxReadStartAddr;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.TextBox textBoxFunctionCode;

		private System.Windows.Forms.GroupBox groupBoxWrite;

		private System.Windows.Forms.Button buttonOK;

		private System.Windows.Forms.Button buttonCancel;

		private System.Windows.Forms.GroupBox groupBoxWriteRegisters;

		private System.Windows.Forms.Button buttonWriteAddVariable;

		private System.Windows.Forms.ListView listViewWriteRegisters;

		private System.Windows.Forms.ColumnHeader columnHeader1;

		private System.Windows.Forms.ColumnHeader columnHeader2;

		private System.Windows.Forms.ColumnHeader columnHeader3;

		private System.Windows.Forms.TextBox textBoxWriteStartAddr;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.Button buttonWrDeleteVariable;

		private System.Windows.Forms.Button buttonWrInsertVariable;

		private System.Windows.Forms.Button buttonWrMoveUp;

		private System.Windows.Forms.Button buttonWrMoveDown;

		private System.Windows.Forms.Button buttonReadMoveUp;

		private System.Windows.Forms.Button buttonReadMoveDown;

		private System.Windows.Forms.Button buttonReadDeleteVariable;

		private System.Windows.Forms.Button buttonReadInsertVariable;

		private System.Windows.Forms.Button buttonWriteProperties;

		private System.Windows.Forms.Button buttonReadProperties;

		private System.Windows.Forms.Button buttonChgWriteAddr;

		private System.Windows.Forms.Button buttonChgReadAddress;

		/// <summary>
		/// Component container, disposed in ReleaseResources.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Clearing masterData after the delete makes a repeated call skip the free. origMasterData
		/// and pLdData are left untouched.
		/// </summary>
		private unsafe void ReleaseResources()
		{
			CModbusMasterData* ptr = masterData;
			if (ptr != null)
			{
				Module1.aro(ptr);
				Module1.delete((void*)ptr, 36u);
			}
			masterData = null;
			if (components != null)
			{
				components.Dispose();
			}
			// Keeps the form reachable until the unmanaged work above has finished.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both groups start disabled, and Load enables them by function code. Each list button
		/// starts disabled until its start-address text parses, and the change-address buttons
		/// start hidden until a list has rows. Double-clicking a row runs the same handler as its
		/// Properties button. OK and Cancel carry DialogResult values, so the dialog closes on
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			label1 = new System.Windows.Forms.Label();
			textBoxFunctionCode = new System.Windows.Forms.TextBox();
			groupBoxWrite = new System.Windows.Forms.GroupBox();
			buttonChgWriteAddr = new System.Windows.Forms.Button();
			groupBoxWriteRegisters = new System.Windows.Forms.GroupBox();
			buttonWriteProperties = new System.Windows.Forms.Button();
			buttonWrMoveUp = new System.Windows.Forms.Button();
			buttonWrMoveDown = new System.Windows.Forms.Button();
			buttonWrDeleteVariable = new System.Windows.Forms.Button();
			buttonWrInsertVariable = new System.Windows.Forms.Button();
			buttonWriteAddVariable = new System.Windows.Forms.Button();
			listViewWriteRegisters = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			textBoxWriteStartAddr = new System.Windows.Forms.TextBox();
			label2 = new System.Windows.Forms.Label();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			groupBoxRead = new System.Windows.Forms.GroupBox();
			groupBoxReadRegisters = new System.Windows.Forms.GroupBox();
			buttonReadProperties = new System.Windows.Forms.Button();
			buttonReadDeleteVariable = new System.Windows.Forms.Button();
			buttonReadMoveUp = new System.Windows.Forms.Button();
			buttonReadInsertVariable = new System.Windows.Forms.Button();
			buttonReadMoveDown = new System.Windows.Forms.Button();
			buttonReadAddVariable = new System.Windows.Forms.Button();
			listViewReadRegisters = new System.Windows.Forms.ListView();
			columnHeader4 = new System.Windows.Forms.ColumnHeader();
			columnHeader5 = new System.Windows.Forms.ColumnHeader();
			columnHeader6 = new System.Windows.Forms.ColumnHeader();
			textBoxReadStartAddr = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			buttonChgReadAddress = new System.Windows.Forms.Button();
			groupBoxWrite.SuspendLayout();
			groupBoxWriteRegisters.SuspendLayout();
			groupBoxRead.SuspendLayout();
			groupBoxReadRegisters.SuspendLayout();
			SuspendLayout();
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(15, 15);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(79, 13);
			label1.TabIndex = 0;
			label1.Text = "Function Code:";
			textBoxFunctionCode.Location = new System.Drawing.Point(100, 12);
			textBoxFunctionCode.Name = "textBoxFunctionCode";
			textBoxFunctionCode.ReadOnly = true;
			textBoxFunctionCode.Size = new System.Drawing.Size(205, 20);
			textBoxFunctionCode.TabIndex = 1;
			groupBoxWrite.Controls.Add(buttonChgWriteAddr);
			groupBoxWrite.Controls.Add(groupBoxWriteRegisters);
			groupBoxWrite.Controls.Add(textBoxWriteStartAddr);
			groupBoxWrite.Controls.Add(label2);
			groupBoxWrite.Enabled = false;
			groupBoxWrite.Location = new System.Drawing.Point(12, 38);
			groupBoxWrite.Name = "groupBoxWrite";
			groupBoxWrite.Size = new System.Drawing.Size(407, 333);
			groupBoxWrite.TabIndex = 2;
			groupBoxWrite.TabStop = false;
			groupBoxWrite.Text = "Write";
			buttonChgWriteAddr.Location = new System.Drawing.Point(208, 17);
			buttonChgWriteAddr.Name = "buttonChgWriteAddr";
			buttonChgWriteAddr.Size = new System.Drawing.Size(162, 23);
			buttonChgWriteAddr.TabIndex = 1;
			buttonChgWriteAddr.Text = "Change Write Start Address";
			buttonChgWriteAddr.UseVisualStyleBackColor = true;
			buttonChgWriteAddr.Visible = false;
			buttonChgWriteAddr.Click += new EventHandler(buttonChgWriteAddr_Click);
			groupBoxWriteRegisters.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBoxWriteRegisters.Controls.Add(buttonWriteProperties);
			groupBoxWriteRegisters.Controls.Add(buttonWrMoveUp);
			groupBoxWriteRegisters.Controls.Add(buttonWrMoveDown);
			groupBoxWriteRegisters.Controls.Add(buttonWrDeleteVariable);
			groupBoxWriteRegisters.Controls.Add(buttonWrInsertVariable);
			groupBoxWriteRegisters.Controls.Add(buttonWriteAddVariable);
			groupBoxWriteRegisters.Controls.Add(listViewWriteRegisters);
			groupBoxWriteRegisters.Location = new System.Drawing.Point(6, 45);
			groupBoxWriteRegisters.Name = "groupBoxWriteRegisters";
			groupBoxWriteRegisters.Size = new System.Drawing.Size(395, 282);
			groupBoxWriteRegisters.TabIndex = 2;
			groupBoxWriteRegisters.TabStop = false;
			groupBoxWriteRegisters.Text = "Registers / Variables";
			buttonWriteProperties.Enabled = false;
			buttonWriteProperties.Location = new System.Drawing.Point(300, 253);
			buttonWriteProperties.Name = "buttonWriteProperties";
			buttonWriteProperties.Size = new System.Drawing.Size(92, 23);
			buttonWriteProperties.TabIndex = 6;
			buttonWriteProperties.Text = "Properties";
			buttonWriteProperties.UseVisualStyleBackColor = true;
			buttonWriteProperties.Click += new EventHandler(buttonWriteProperties_Click);
			buttonWrMoveUp.Enabled = false;
			buttonWrMoveUp.Location = new System.Drawing.Point(341, 105);
			buttonWrMoveUp.Name = "buttonWrMoveUp";
			buttonWrMoveUp.Size = new System.Drawing.Size(48, 23);
			buttonWrMoveUp.TabIndex = 1;
			buttonWrMoveUp.Text = "Up";
			buttonWrMoveUp.UseVisualStyleBackColor = true;
			buttonWrMoveUp.Click += new EventHandler(buttonWrMoveUp_Click);
			buttonWrMoveDown.Enabled = false;
			buttonWrMoveDown.Location = new System.Drawing.Point(341, 134);
			buttonWrMoveDown.Name = "buttonWrMoveDown";
			buttonWrMoveDown.Size = new System.Drawing.Size(48, 23);
			buttonWrMoveDown.TabIndex = 2;
			buttonWrMoveDown.Text = "Down";
			buttonWrMoveDown.UseVisualStyleBackColor = true;
			buttonWrMoveDown.Click += new EventHandler(buttonWrMoveDown_Click);
			buttonWrDeleteVariable.Enabled = false;
			buttonWrDeleteVariable.Location = new System.Drawing.Point(202, 253);
			buttonWrDeleteVariable.Name = "buttonWrDeleteVariable";
			buttonWrDeleteVariable.Size = new System.Drawing.Size(92, 23);
			buttonWrDeleteVariable.TabIndex = 5;
			buttonWrDeleteVariable.Text = "Delete Variable";
			buttonWrDeleteVariable.UseVisualStyleBackColor = true;
			buttonWrDeleteVariable.Click += new EventHandler(buttonWrDeleteVariable_Click);
			buttonWrInsertVariable.Enabled = false;
			buttonWrInsertVariable.Location = new System.Drawing.Point(104, 253);
			buttonWrInsertVariable.Name = "buttonWrInsertVariable";
			buttonWrInsertVariable.Size = new System.Drawing.Size(92, 23);
			buttonWrInsertVariable.TabIndex = 4;
			buttonWrInsertVariable.Text = "Insert Variable";
			buttonWrInsertVariable.UseVisualStyleBackColor = true;
			buttonWrInsertVariable.Click += new EventHandler(buttonWrInsertVariable_Click);
			buttonWriteAddVariable.Enabled = false;
			buttonWriteAddVariable.Location = new System.Drawing.Point(6, 253);
			buttonWriteAddVariable.Name = "buttonWriteAddVariable";
			buttonWriteAddVariable.Size = new System.Drawing.Size(92, 23);
			buttonWriteAddVariable.TabIndex = 3;
			buttonWriteAddVariable.Text = "Add Variable";
			buttonWriteAddVariable.UseVisualStyleBackColor = true;
			buttonWriteAddVariable.Click += new EventHandler(buttonWriteAddVariable_Click);
			listViewWriteRegisters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			System.Windows.Forms.ColumnHeader[] items = new System.Windows.Forms.ColumnHeader[3] { columnHeader1, columnHeader2, columnHeader3 };
			listViewWriteRegisters.Columns.AddRange(items);
			listViewWriteRegisters.FullRowSelect = true;
			listViewWriteRegisters.HideSelection = false;
			listViewWriteRegisters.Location = new System.Drawing.Point(6, 19);
			listViewWriteRegisters.MultiSelect = false;
			listViewWriteRegisters.Name = "listViewWriteRegisters";
			listViewWriteRegisters.Size = new System.Drawing.Size(329, 228);
			listViewWriteRegisters.TabIndex = 0;
			listViewWriteRegisters.UseCompatibleStateImageBehavior = false;
			listViewWriteRegisters.View = System.Windows.Forms.View.Details;
			listViewWriteRegisters.DoubleClick += new EventHandler(buttonWriteProperties_Click);
			columnHeader1.Text = "Register";
			columnHeader1.Width = 100;
			columnHeader2.Text = "Variable";
			columnHeader2.Width = 100;
			columnHeader3.Text = "Type";
			columnHeader3.Width = 100;
			textBoxWriteStartAddr.Location = new System.Drawing.Point(99, 19);
			textBoxWriteStartAddr.Name = "textBoxWriteStartAddr";
			textBoxWriteStartAddr.Size = new System.Drawing.Size(100, 20);
			textBoxWriteStartAddr.TabIndex = 0;
			textBoxWriteStartAddr.TextChanged += new EventHandler(textBoxWriteStartAddr_TextChanged);
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(9, 22);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(84, 13);
			label2.TabIndex = 0;
			label2.Text = "Starting Address";
			buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Location = new System.Drawing.Point(288, 381);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 0;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(481, 381);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			groupBoxRead.Controls.Add(buttonChgReadAddress);
			groupBoxRead.Controls.Add(groupBoxReadRegisters);
			groupBoxRead.Controls.Add(textBoxReadStartAddr);
			groupBoxRead.Controls.Add(label3);
			groupBoxRead.Enabled = false;
			groupBoxRead.Location = new System.Drawing.Point(425, 38);
			groupBoxRead.Name = "groupBoxRead";
			groupBoxRead.Size = new System.Drawing.Size(407, 333);
			groupBoxRead.TabIndex = 3;
			groupBoxRead.TabStop = false;
			groupBoxRead.Text = "Read";
			groupBoxReadRegisters.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			groupBoxReadRegisters.Controls.Add(buttonReadProperties);
			groupBoxReadRegisters.Controls.Add(buttonReadDeleteVariable);
			groupBoxReadRegisters.Controls.Add(buttonReadMoveUp);
			groupBoxReadRegisters.Controls.Add(buttonReadInsertVariable);
			groupBoxReadRegisters.Controls.Add(buttonReadMoveDown);
			groupBoxReadRegisters.Controls.Add(buttonReadAddVariable);
			groupBoxReadRegisters.Controls.Add(listViewReadRegisters);
			groupBoxReadRegisters.Location = new System.Drawing.Point(6, 45);
			groupBoxReadRegisters.Name = "groupBoxReadRegisters";
			groupBoxReadRegisters.Size = new System.Drawing.Size(395, 282);
			groupBoxReadRegisters.TabIndex = 2;
			groupBoxReadRegisters.TabStop = false;
			groupBoxReadRegisters.Text = "Registers / Variables";
			buttonReadProperties.Enabled = false;
			buttonReadProperties.Location = new System.Drawing.Point(300, 253);
			buttonReadProperties.Name = "buttonReadProperties";
			buttonReadProperties.Size = new System.Drawing.Size(92, 23);
			buttonReadProperties.TabIndex = 6;
			buttonReadProperties.Text = "Properties";
			buttonReadProperties.UseVisualStyleBackColor = true;
			buttonReadProperties.Click += new EventHandler(buttonReadProperties_Click);
			buttonReadDeleteVariable.Enabled = false;
			buttonReadDeleteVariable.Location = new System.Drawing.Point(202, 253);
			buttonReadDeleteVariable.Name = "buttonReadDeleteVariable";
			buttonReadDeleteVariable.Size = new System.Drawing.Size(92, 23);
			buttonReadDeleteVariable.TabIndex = 5;
			buttonReadDeleteVariable.Text = "Delete Variable";
			buttonReadDeleteVariable.UseVisualStyleBackColor = true;
			buttonReadDeleteVariable.Click += new EventHandler(buttonReadDeleteVariable_Click);
			buttonReadMoveUp.Enabled = false;
			buttonReadMoveUp.Location = new System.Drawing.Point(341, 105);
			buttonReadMoveUp.Name = "buttonReadMoveUp";
			buttonReadMoveUp.Size = new System.Drawing.Size(48, 23);
			buttonReadMoveUp.TabIndex = 1;
			buttonReadMoveUp.Text = "Up";
			buttonReadMoveUp.UseVisualStyleBackColor = true;
			buttonReadMoveUp.Click += new EventHandler(buttonReaddMoveUp_Click);
			buttonReadInsertVariable.Enabled = false;
			buttonReadInsertVariable.Location = new System.Drawing.Point(104, 253);
			buttonReadInsertVariable.Name = "buttonReadInsertVariable";
			buttonReadInsertVariable.Size = new System.Drawing.Size(92, 23);
			buttonReadInsertVariable.TabIndex = 4;
			buttonReadInsertVariable.Text = "Insert Variable";
			buttonReadInsertVariable.UseVisualStyleBackColor = true;
			buttonReadInsertVariable.Click += new EventHandler(buttonReadInsertVariable_Click);
			buttonReadMoveDown.Enabled = false;
			buttonReadMoveDown.Location = new System.Drawing.Point(341, 134);
			buttonReadMoveDown.Name = "buttonReadMoveDown";
			buttonReadMoveDown.Size = new System.Drawing.Size(48, 23);
			buttonReadMoveDown.TabIndex = 2;
			buttonReadMoveDown.Text = "Down";
			buttonReadMoveDown.UseVisualStyleBackColor = true;
			buttonReadMoveDown.Click += new EventHandler(buttonReaddMoveDown_Click);
			buttonReadAddVariable.Enabled = false;
			buttonReadAddVariable.Location = new System.Drawing.Point(6, 253);
			buttonReadAddVariable.Name = "buttonReadAddVariable";
			buttonReadAddVariable.Size = new System.Drawing.Size(92, 23);
			buttonReadAddVariable.TabIndex = 3;
			buttonReadAddVariable.Text = "Add Variable";
			buttonReadAddVariable.UseVisualStyleBackColor = true;
			buttonReadAddVariable.Click += new EventHandler(buttonReadAddVariable_Click);
			listViewReadRegisters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			System.Windows.Forms.ColumnHeader[] items2 = new System.Windows.Forms.ColumnHeader[3] { columnHeader4, columnHeader5, columnHeader6 };
			listViewReadRegisters.Columns.AddRange(items2);
			listViewReadRegisters.FullRowSelect = true;
			listViewReadRegisters.HideSelection = false;
			listViewReadRegisters.Location = new System.Drawing.Point(6, 19);
			listViewReadRegisters.MultiSelect = false;
			listViewReadRegisters.Name = "listViewReadRegisters";
			listViewReadRegisters.Size = new System.Drawing.Size(329, 228);
			listViewReadRegisters.TabIndex = 0;
			listViewReadRegisters.UseCompatibleStateImageBehavior = false;
			listViewReadRegisters.View = System.Windows.Forms.View.Details;
			listViewReadRegisters.DoubleClick += new EventHandler(buttonReadProperties_Click);
			columnHeader4.Text = "Register";
			columnHeader4.Width = 100;
			columnHeader5.Text = "Variable";
			columnHeader5.Width = 100;
			columnHeader6.Text = "Type";
			columnHeader6.Width = 100;
			textBoxReadStartAddr.Location = new System.Drawing.Point(99, 19);
			textBoxReadStartAddr.Name = "textBoxReadStartAddr";
			textBoxReadStartAddr.Size = new System.Drawing.Size(100, 20);
			textBoxReadStartAddr.TabIndex = 0;
			textBoxReadStartAddr.TextChanged += new EventHandler(textBoxReadStartAddr_TextChanged);
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(9, 22);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(84, 13);
			label3.TabIndex = 0;
			label3.Text = "Starting Address";
			buttonChgReadAddress.Location = new System.Drawing.Point(208, 17);
			buttonChgReadAddress.Name = "buttonChgReadAddress";
			buttonChgReadAddress.Size = new System.Drawing.Size(162, 23);
			buttonChgReadAddress.TabIndex = 1;
			buttonChgReadAddress.Text = "Change Read Start Address";
			buttonChgReadAddress.UseVisualStyleBackColor = true;
			buttonChgReadAddress.Visible = false;
			buttonChgReadAddress.Click += new EventHandler(buttonChgReadAddress_Click);
			AcceptButton = buttonOK;
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new System.Drawing.Size(844, 416);
			Controls.Add(groupBoxRead);
			Controls.Add(buttonCancel);
			Controls.Add(buttonOK);
			Controls.Add(groupBoxWrite);
			Controls.Add(textBoxFunctionCode);
			Controls.Add(label1);
			Name = "ModbusMasterDataMapForm";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Modbus Master Map Data";
			Load += new EventHandler(ModbusMasterDataMapForm_Load);
			groupBoxWrite.ResumeLayout(false);
			groupBoxWrite.PerformLayout();
			groupBoxWriteRegisters.ResumeLayout(false);
			groupBoxRead.ResumeLayout(false);
			groupBoxRead.PerformLayout();
			groupBoxReadRegisters.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Re-parses the start address on every change. A valid int is stored at offset 4 and
		/// becomes nextWrReg. Anything else, including empty text, stores -1 in both and disables
		/// the list buttons, so no row can be added without a start. Setting Text from code, as
		/// Load and the change-address handler do, runs this too.
		/// </summary>
		private unsafe void textBoxWriteStartAddr_TextChanged(object sender, EventArgs e)
		{
			int result = 0;
			if (int.TryParse(textBoxWriteStartAddr.Text, out result))
			{
				buttonWriteAddVariable.Enabled = true;
				buttonWrInsertVariable.Enabled = true;
				buttonWrDeleteVariable.Enabled = true;
				buttonWriteProperties.Enabled = true;
				buttonWrMoveUp.Enabled = true;
				buttonWrMoveDown.Enabled = true;
				*(int*)((nint)masterData + 4) = result;
				nextWrReg = result;
			}
			else
			{
				buttonWriteAddVariable.Enabled = false;
				buttonWrInsertVariable.Enabled = false;
				buttonWrDeleteVariable.Enabled = false;
				buttonWriteProperties.Enabled = false;
				buttonWrMoveUp.Enabled = false;
				buttonWrMoveDown.Enabled = false;
				*(int*)((nint)masterData + 4) = -1;
				nextWrReg = -1;
			}
		}

		/// <summary>
		/// Read-group mirror of the write handler, storing at offset 8 and in nextRdReg.
		/// </summary>
		private unsafe void textBoxReadStartAddr_TextChanged(object sender, EventArgs e)
		{
			int result = 0;
			if (int.TryParse(textBoxReadStartAddr.Text, out result))
			{
				buttonReadAddVariable.Enabled = true;
				buttonReadInsertVariable.Enabled = true;
				buttonReadDeleteVariable.Enabled = true;
				buttonReadProperties.Enabled = true;
				buttonReadMoveUp.Enabled = true;
				buttonReadMoveDown.Enabled = true;
				*(int*)((nint)masterData + 8) = result;
				nextRdReg = result;
			}
			else
			{
				buttonReadAddVariable.Enabled = false;
				buttonReadInsertVariable.Enabled = false;
				buttonReadDeleteVariable.Enabled = false;
				buttonReadProperties.Enabled = false;
				buttonReadMoveUp.Enabled = false;
				buttonReadMoveDown.Enabled = false;
				*(int*)((nint)masterData + 8) = -1;
				nextRdReg = -1;
			}
		}

		private unsafe void buttonWriteAddVariable_Click(object sender, EventArgs e)
		{
			// Re-parses when the start is unset; a failed TryParse leaves nextWrReg at 0.
			if (nextWrReg == -1)
			{
				int.TryParse(textBoxWriteStartAddr.Text, out nextWrReg);
			}
			// For function codes 5 and 6 the write list may hold only one row, so a second Add is
			// refused with a message.
			if (*(int*)masterData == 5 || *(int*)masterData == 6)
			{
				if (listViewWriteRegisters.Items.Count != 0)
				{
					System.Windows.Forms.MessageBox.Show("Only one register allowed");
					GC.KeepAlive(this);
					return;
				}
			}
			AddVariable(listViewWriteRegisters, ref nextWrReg, isWrite: true);
			// Once the list has a row, the start address can no longer be typed. It changes only
			// through the Change button, which renumbers the existing rows.
			textBoxWriteStartAddr.Enabled = listViewWriteRegisters.Items.Count == 0;
			buttonChgWriteAddr.Visible = listViewWriteRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		private void buttonReadAddVariable_Click(object sender, EventArgs e)
		{
			if (nextRdReg == -1)
			{
				int.TryParse(textBoxReadStartAddr.Text, out nextRdReg);
			}
			AddVariable(listViewReadRegisters, ref nextRdReg, isWrite: false);
			textBoxReadStartAddr.Enabled = listViewReadRegisters.Items.Count == 0;
			buttonChgReadAddress.Visible = listViewReadRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Runs before the dialog closes, and setting DialogResult to None on a failed check keeps
		/// it open. Each enabled group needs a parseable start address and at least one row. Both
		/// groups are checked before either list is written back. The write group's next register
		/// at offset 12 is stored before the read group is checked.
		/// </summary>
		private unsafe void buttonOK_Click(object sender, EventArgs e)
		{
			int result = 0;
			if (groupBoxWrite.Enabled)
			{
				if (textBoxWriteStartAddr.Text.Length != 0 && int.TryParse(textBoxWriteStartAddr.Text, out result))
				{
					if (listViewWriteRegisters.Items.Count == 0)
					{
						System.Windows.Forms.MessageBox.Show("Setup at least 1 write register");
						DialogResult = System.Windows.Forms.DialogResult.None;
						return;
					}
					*(int*)((nint)masterData + 12) = nextWrReg;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Invalid write starting address");
					DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}
			if (groupBoxRead.Enabled)
			{
				if (textBoxReadStartAddr.Text.Length != 0 && int.TryParse(textBoxReadStartAddr.Text, out result))
				{
					if (listViewReadRegisters.Items.Count == 0)
					{
						System.Windows.Forms.MessageBox.Show("Setup at least 1 read register");
						DialogResult = System.Windows.Forms.DialogResult.None;
						return;
					}
					*(int*)((nint)masterData + 16) = nextRdReg;
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("Invalid read starting address");
					DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}
			// Rows are copied into the lists at offsets 20 and 28 only after every check has
			// passed.
			if (groupBoxWrite.Enabled)
			{
				UpdateMapDataList((std.cf*)((nint)masterData + 20), listViewWriteRegisters);
			}
			if (groupBoxRead.Enabled)
			{
				UpdateMapDataList((std.cf*)((nint)masterData + 28), listViewReadRegisters);
			}
			// Last step of an accepted OK: both the original and the working entry go to
			// Module1.aoc.
			Module1.aoc(origMasterData, masterData);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Shows the function code name, then enables groups by code: 1 to 4 give Read only, 5, 6,
		/// 15 and 16 give Write only, and 23 gives both. Any other code leaves both groups disabled
		/// and the lists empty. Example: code 16 gives 16 - 1 = 15, so only Write is enabled.
		/// </summary>
		private unsafe void ModbusMasterDataMapForm_Load(object sender, EventArgs e)
		{
			textBoxFunctionCode.Text = StringEnum.GetStringValue((Enum)(ModbusFunctionCode)(*(int*)masterData));
			switch (*(int*)masterData - 1)
			{
			case 0:
			case 1:
			case 2:
			case 3:
				groupBoxRead.Enabled = true;
				break;
			case 4:
			case 5:
			case 14:
			case 15:
				groupBoxWrite.Enabled = true;
				break;
			case 22:
				groupBoxWrite.Enabled = true;
				groupBoxRead.Enabled = true;
				break;
			}
			if (groupBoxWrite.Enabled)
			{
				// -1 means no start address is stored, so the text box stays empty and the buttons
				// stay disabled. Setting Text fires TextChanged, which writes the same value back
				// to offset 4.
				if (*(int*)((nint)masterData + 4) != -1)
				{
					textBoxWriteStartAddr.Text = (*(int*)((nint)masterData + 4)).ToString();
					nextWrReg = *(int*)((nint)masterData + 4);
				}
				// nextWrReg is passed by ref along with the list at offset 20; the start box and
				// change button then follow the loaded row count.
				UpdateMapDataListView((std.cf*)((nint)masterData + 20), listViewWriteRegisters, ref nextWrReg);
				textBoxWriteStartAddr.Enabled = listViewWriteRegisters.Items.Count == 0;
				buttonChgWriteAddr.Visible = listViewWriteRegisters.Items.Count > 0;
			}
			if (groupBoxRead.Enabled)
			{
				if (*(int*)((nint)masterData + 8) != -1)
				{
					textBoxReadStartAddr.Text = (*(int*)((nint)masterData + 8)).ToString();
					nextRdReg = *(int*)((nint)masterData + 8);
				}
				// Read-group counterpart, using offset 28 and nextRdReg.
				UpdateMapDataListView((std.cf*)((nint)masterData + 28), listViewReadRegisters, ref nextRdReg);
				textBoxReadStartAddr.Enabled = listViewReadRegisters.Items.Count == 0;
				buttonChgReadAddress.Visible = listViewReadRegisters.Items.Count > 0;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Same checks as Add, including the one-row limit for codes 5 and 6. When a row is
		/// selected, the new row goes above it.
		/// </summary>
		private void buttonWrInsertVariable_Click(object sender, EventArgs e)
		{
			if (nextWrReg == -1)
			{
				int.TryParse(textBoxWriteStartAddr.Text, out nextWrReg);
			}
			unsafe
			{
				if ((*(int*)masterData == 5 || *(int*)masterData == 6) && listViewWriteRegisters.Items.Count != 0)
				{
					System.Windows.Forms.MessageBox.Show("Only one register allowed");
					GC.KeepAlive(this);
					return;
				}
			}
			InsertVariable(listViewWriteRegisters, ref nextWrReg, isWrite: true);
			textBoxWriteStartAddr.Enabled = listViewWriteRegisters.Items.Count == 0;
			buttonChgWriteAddr.Visible = listViewWriteRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// DeleteVariable receives nextWrReg by ref; the start box and change button are then
		/// updated from the new row count.
		/// </summary>
		private void buttonWrDeleteVariable_Click(object sender, EventArgs e)
		{
			if (nextWrReg == -1)
			{
				int.TryParse(textBoxWriteStartAddr.Text, out nextWrReg);
			}
			DeleteVariable(listViewWriteRegisters, ref nextWrReg);
			textBoxWriteStartAddr.Enabled = listViewWriteRegisters.Items.Count == 0;
			buttonChgWriteAddr.Visible = listViewWriteRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		private void buttonWrMoveUp_Click(object sender, EventArgs e)
		{
			MoveVariableUp(listViewWriteRegisters);
		}

		private void buttonWrMoveDown_Click(object sender, EventArgs e)
		{
			MoveVariableDown(listViewWriteRegisters);
		}

		private void buttonReadInsertVariable_Click(object sender, EventArgs e)
		{
			if (nextRdReg == -1)
			{
				int.TryParse(textBoxReadStartAddr.Text, out nextRdReg);
			}
			InsertVariable(listViewReadRegisters, ref nextRdReg, isWrite: false);
			textBoxReadStartAddr.Enabled = listViewReadRegisters.Items.Count == 0;
			buttonChgReadAddress.Visible = listViewReadRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		private void buttonReadDeleteVariable_Click(object sender, EventArgs e)
		{
			if (nextRdReg == -1)
			{
				int.TryParse(textBoxReadStartAddr.Text, out nextRdReg);
			}
			DeleteVariable(listViewReadRegisters, ref nextRdReg);
			textBoxReadStartAddr.Enabled = listViewReadRegisters.Items.Count == 0;
			buttonChgReadAddress.Visible = listViewReadRegisters.Items.Count > 0;
			GC.KeepAlive(this);
		}

		private void buttonReaddMoveUp_Click(object sender, EventArgs e)
		{
			MoveVariableUp(listViewReadRegisters);
		}

		private void buttonReaddMoveDown_Click(object sender, EventArgs e)
		{
			MoveVariableDown(listViewReadRegisters);
		}

		/// <summary>
		/// Also runs on a double-click in the write list.
		/// </summary>
		private void buttonWriteProperties_Click(object sender, EventArgs e)
		{
			VariableProperties(listViewWriteRegisters, ref nextWrReg, isWrite: true);
		}

		private void buttonReadProperties_Click(object sender, EventArgs e)
		{
			VariableProperties(listViewReadRegisters, ref nextRdReg, isWrite: false);
		}

		/// <summary>
		/// Opens the variable picker and appends one row. The row text is the register or register
		/// pair, and the Tag is a ModbusMasterRegister built from the address before advancing. A
		/// 16-bit variable takes one register; a 32-bit LSB or MSB variable takes two. With
		/// nextAddr 100, a 16-bit row reads "100" and leaves 101; a following 32-bit row reads
		/// "101, 102" and leaves 103. If the picker is cancelled or sets none of the three flags,
		/// nothing changes.
		/// </summary>
		private unsafe void AddVariable(System.Windows.Forms.ListView listView, ref int nextAddr, [MarshalAs(UnmanagedType.U1)] bool isWrite)
		{
			using (ModbusMasterAddVariableForm modbusMasterAddVariableForm = new ModbusMasterAddVariableForm(pLdData, isWrite, (ModbusFunctionCode)(*(int*)masterData)))
			{
				if (modbusMasterAddVariableForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					System.Windows.Forms.ListViewItem item = null;
					VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0;
					int reg = nextAddr;
					if (modbusMasterAddVariableForm.Is16Bit)
					{
						registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0;
						item = listView.Items.Add(nextAddr.ToString());
						item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
						item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0));
						nextAddr++;
					}
					else if (modbusMasterAddVariableForm.Is32BitLsb)
					{
						registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)1;
						item = listView.Items.Add(string.Format("{0}, {1}", nextAddr, nextAddr + 1));
						item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
						item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)1));
						nextAddr += 2;
					}
					else if (modbusMasterAddVariableForm.Is32BitMsb)
					{
						registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)2;
						item = listView.Items.Add(string.Format("{0}, {1}", nextAddr, nextAddr + 1));
						item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
						item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)2));
						nextAddr += 2;
					}
					if (item != null)
					{
						item.Tag = new ModbusMasterRegister(reg, registerType, modbusMasterAddVariableForm.VarDef);
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// With no selection this behaves as an Add.
		/// </summary>
		private unsafe void InsertVariable(System.Windows.Forms.ListView listView, ref int nextAddr, [MarshalAs(UnmanagedType.U1)] bool isWrite)
		{
			if (listView.SelectedItems.Count == 0)
			{
				AddVariable(listView, ref nextAddr, isWrite);
				return;
			}
			ModbusMasterAddVariableForm modbusMasterAddVariableForm = new ModbusMasterAddVariableForm(pLdData, isWrite, (ModbusFunctionCode)(*(int*)masterData));
			if (modbusMasterAddVariableForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.Windows.Forms.ListViewItem item = null;
				// The new row is inserted at the selected index, so the selected row moves to num
				// + 1.
				int num = listView.SelectedItems[0].Index;
				VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0;
				int reg = nextAddr;
				if (modbusMasterAddVariableForm.Is16Bit)
				{
					registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0;
					item = listView.Items.Insert(num, nextAddr.ToString());
					item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
					item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)0));
					nextAddr++;
				}
				else if (modbusMasterAddVariableForm.Is32BitLsb)
				{
					registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)1;
					item = listView.Items.Insert(num, string.Format("{0}, {1}", nextAddr, nextAddr + 1));
					item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
					item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)1));
					nextAddr += 2;
				}
				else if (modbusMasterAddVariableForm.Is32BitMsb)
				{
					registerType = (VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)2;
					item = listView.Items.Insert(num, string.Format("{0}, {1}", nextAddr, nextAddr + 1));
					item.SubItems.Add(modbusMasterAddVariableForm.VariableName);
					item.SubItems.Add(StringEnum.GetStringValue((Enum)(VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Modbus.ModbusMasterRegisterType)2));
					nextAddr += 2;
				}
				if (item != null)
				{
					item.Tag = new ModbusMasterRegister(reg, registerType, modbusMasterAddVariableForm.VarDef);
					// Passes the new row's index, and the start address the displaced row at num +
					// 1 still holds, to RenumberVariables. Example: rows at 100 and 101 with the
					// second selected; a 16-bit insert renumbers from index 1 starting at 101. The
					// return value is discarded, since nextAddr was already advanced by the new
					// row's width.
					RenumberVariables(listView, num, ((ModbusMasterRegister)listView.Items[num + 1].Tag).reg);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Swaps the selected row with the one above. The former upper row now sits at index and
		/// still holds the pair's lower start address, which is passed with index - 1. Example: A
		/// at 100, B at 101, B selected; B moves to 0, A at 1 still holds 100, so renumbering
		/// starts at row 0 from 100. Nothing happens for the top row or without a single selection.
		/// </summary>
		private void MoveVariableUp(System.Windows.Forms.ListView listView)
		{
			if (listView.SelectedItems.Count == 1)
			{
				int index = listView.SelectedItems[0].Index;
				if (index > 0)
				{
					System.Windows.Forms.ListViewItem item = listView.Items[index];
					listView.Items.Remove(item);
					listView.Items.Insert(index - 1, item);
					RenumberVariables(listView, index - 1, ((ModbusMasterRegister)listView.Items[index].Tag).reg);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// After the move, the selected row sits at index + 1 and still holds its old, lower start
		/// address, which is passed with index. The last row cannot move down.
		/// </summary>
		private void MoveVariableDown(System.Windows.Forms.ListView listView)
		{
			if (listView.SelectedItems.Count == 1)
			{
				int index = listView.SelectedItems[0].Index;
				if (index < listView.Items.Count - 1)
				{
					System.Windows.Forms.ListViewItem item = listView.Items[index];
					listView.Items.Remove(item);
					listView.Items.Insert(index + 1, item);
					RenumberVariables(listView, index, ((ModbusMasterRegister)listView.Items[index + 1].Tag).reg);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Asks for a new start address; Cancel changes nothing, and a non-numeric entry shows a
		/// message. Setting the text box fires TextChanged, which writes offset 4. nextWrReg is
		/// then overwritten with the value RenumberVariables returns after renumbering from row 0.
		/// </summary>
		private void buttonChgWriteAddr_Click(object sender, EventArgs e)
		{
			UserInputForm inputForm = new UserInputForm();
			inputForm.Text = "Enter new start address";
			if (inputForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			if (!int.TryParse(inputForm.StringValue, out var result))
			{
				System.Windows.Forms.MessageBox.Show("Invalid Start Address");
				GC.KeepAlive(this);
				return;
			}
			textBoxWriteStartAddr.Text = inputForm.StringValue;
			nextWrReg = RenumberVariables(listViewWriteRegisters, 0, result);
		}

		/// <summary>
		/// Read-group counterpart, writing offset 8 and nextRdReg.
		/// </summary>
		private void buttonChgReadAddress_Click(object sender, EventArgs e)
		{
			UserInputForm inputForm = new UserInputForm();
			inputForm.Text = "Enter new start address";
			if (inputForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
			{
				return;
			}
			if (!int.TryParse(inputForm.StringValue, out var result))
			{
				System.Windows.Forms.MessageBox.Show("Invalid Start Address");
				GC.KeepAlive(this);
				return;
			}
			textBoxReadStartAddr.Text = inputForm.StringValue;
			nextRdReg = RenumberVariables(listViewReadRegisters, 0, result);
		}

		/// <summary>
		/// When disposing, base.Dispose runs in finally, so the form is still torn down if
		/// ReleaseResources throws. The disposing-false path does not call ReleaseResources.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseResources();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
