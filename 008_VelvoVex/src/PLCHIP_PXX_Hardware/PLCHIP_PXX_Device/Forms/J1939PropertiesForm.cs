/*
 * A modal dialog that edits one J1939 device's settings dictionary. It covers two flags that
 * exclude each other, plus a list of child interface devices. The constructor parses the stored
 * "Interfaces" text into a collection. The Load handler then fills in missing keys with defaults
 * and shows the two flags in checkboxes. Add, Properties and Remove open sub-dialogs or delete
 * interfaces, and they keep the shared config's inUseDevices list in step. Checkbox changes are
 * written into deviceSetting at once, while OK writes both flags and the serialized interface
 * list.
 */
namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Telvotec.EZLadder.Framework.LDObjs;
    using Telvotec.EZLadder.Framework.Targets;
    using Telvotec.LDDLL;

    /// <summary>
    /// Displays J1939 Device properties
    /// </summary>
    internal class J1939PropertiesForm : Form
    {
		/// <summary>
		/// The <see cref="PlchipDevice"/> to which this device is like.
		/// </summary>
		protected PlchipDevice plchipDevice;

        /// <summary>
        /// Device settings for this device.
        /// </summary>
        protected DeviceSetting deviceSetting;

        /// <summary>
        /// The config for all plchip hardware.
        /// </summary>
        protected _PlchipConfig plchipConfig;

        /// <summary>
        /// A listing of interface devices that belong to this J1939 Device.
        /// </summary>
        protected PlchipDevices interfaces;

		/// <summary>
		/// Target function info.
		/// </summary>
		protected TargetFunctionInfo targetFunctionInfo;

        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Button buttonProperties;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListView listViewInterfaces;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private GroupBox groupBox2;
		private CheckBox checkBoxListenOnly;
		private CheckBox checkBoxEnableAddressClaim;
		private Button buttonAdvanced;

        /// <summary>
        /// Base constructor
        /// </summary>
        internal J1939PropertiesForm()
        {
            // Builds the controls only and leaves every data field null, so the Load handler and
            // the buttons that read deviceSetting need the other constructor.
            this.InitializeComponent();
        }

        /// <summary>
        /// Constructor when adding a device
        /// </summary>
        /// <param name="plchipDevice">The device we're working with.</param>
        internal J1939PropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, TargetFunctionInfo targetFunctionInfo)
        {
            this.plchipConfig = plchipConfig;
			this.plchipDevice = plchipDevice;
			this.deviceSetting = deviceSetting;
            this.targetFunctionInfo = targetFunctionInfo;
			// The collection starts empty, so a null deviceSetting or one without an "Interfaces"
			// key gives an empty list rather than a null one.
			this.interfaces = new PlchipDevices();

			// load interfaces from settings
			if ((this.deviceSetting != null) && (this.deviceSetting.ContainsKey("Interfaces")))
			{
                // The stored text is parsed against the config's selectedPlchipDevices.
                // buttonOK_Click later writes the same key from interfaces.ToString().
                this.interfaces.Parse(null, this.deviceSetting["Interfaces"], this.plchipConfig.selectedPlchipDevices);
			}

            // Must run before the two lines below, because both use controls that
            // InitializeComponent creates.
            this.InitializeComponent();

            this.Text = this.plchipDevice.Name + " Properties";

			this.DisplayInterfaces();
        }

		/// <summary>
		/// Display interfaces in listview
		/// </summary>
		private void DisplayInterfaces()
		{
			// Clearing first lets Add and Remove call this again to rebuild the list instead of
			// appending duplicates.
			this.listViewInterfaces.Items.Clear();

			PlchipDevice interfaceDevice;

			for (int i = 0; i < this.interfaces.Count; i++)
			{
				interfaceDevice = this.interfaces.Values[i];

				// Each item's text is the interface name. Properties and Remove use that text as
				// the key to find the interface again.
				this.listViewInterfaces.Items.Add(interfaceDevice.Name);
			}
		}

		/// <summary>
		/// Setting Checked fires the CheckedChanged handlers, which write back and clear the other
		/// box. If both are stored as "True", ListenOnly is checked first, then AddressClaimEnabled
		/// is checked and clears it. The result is address claim on and ListenOnly saved as
		/// "False". A value that does not parse leaves its box at the designer default, which is
		/// unchecked.
		/// </summary>
		private void J1939PropertiesForm_Load(object sender, EventArgs e)
		{
			// the default values for keys that don't exist for this device
			SetDefaultValues();

			Boolean val;
			if (Boolean.TryParse(this.deviceSetting["ListenOnly"].ToString(), out val))
			{
				this.checkBoxListenOnly.Checked = val;
			}
			if (Boolean.TryParse(this.deviceSetting["AddressClaimEnabled"].ToString(), out val))
			{
				this.checkBoxEnableAddressClaim.Checked = val;
			}
		}

		/// <summary>
		/// Sets device settings that don't exist for a J1939 Device to their default values.
		/// </summary>
		private void SetDefaultValues()
		{
			// Only keys that are absent get added, so existing values stay as they are. This must
			// run before the Load handler reads the two flags through the indexer.
			if (!this.deviceSetting.ContainsKey("ListenOnly"))
			{
				this.deviceSetting.Add("ListenOnly", "False");
			}
			if (!this.deviceSetting.ContainsKey("AddressClaimEnabled"))
			{
				this.deviceSetting.Add("AddressClaimEnabled", "True");
			}

			// Rx Message
			if (!this.deviceSetting.ContainsKey("RxBufferSize"))
			{
				// The buffer sizes are stored as strings, like the flags. This form only seeds
				// them and never reads them back.
				this.deviceSetting.Add("RxBufferSize", "15");
			}
			if (!this.deviceSetting.ContainsKey("RxParameterGroupsBufferSize"))
			{
				this.deviceSetting.Add("RxParameterGroupsBufferSize", "10");
			}
			if (!this.deviceSetting.ContainsKey("RxParametersBufferSize"))
			{
				this.deviceSetting.Add("RxParametersBufferSize", "50");
			}

			// BAM
			if (!this.deviceSetting.ContainsKey("RxBAMBufferSize"))
			{
				this.deviceSetting.Add("RxBAMBufferSize", "1");
			}

			// CM
			if (!this.deviceSetting.ContainsKey("RxConnectBufferSize"))
			{
				this.deviceSetting.Add("RxConnectBufferSize", "1");
			}

			// Tx Messages
			if (!this.deviceSetting.ContainsKey("TxBufferSize"))
			{
				this.deviceSetting.Add("TxBufferSize", "15");
			}
			if (!this.deviceSetting.ContainsKey("TxBAMBufferSize"))
			{
				this.deviceSetting.Add("TxBAMBufferSize", "1");
			}
			if (!this.deviceSetting.ContainsKey("TxConnectBufferSize"))
			{
				this.deviceSetting.Add("TxConnectBufferSize", "1");
			}
			if (!this.deviceSetting.ContainsKey("TxParameterGroupsBufferSize"))
			{
				this.deviceSetting.Add("TxParameterGroupsBufferSize", "10");
			}
			if (!this.deviceSetting.ContainsKey("TxParametersBufferSize"))
			{
				this.deviceSetting.Add("TxParametersBufferSize", "50");
			}
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			// Passing null as the device opens the dialog for a new interface; the current
			// collection is passed along with it.
			J1939AddInterfaceForm form = new J1939AddInterfaceForm(this.plchipConfig, this.deviceSetting, null, this.interfaces);

			if (form.ShowDialog() == DialogResult.OK)
			{
				// An OK that returns no device adds nothing.
				if (form.plchipDevice != null)
				{
					this.interfaces.Add(form.plchipDevice);
					// The new interface is also recorded in the shared config, so it counts as in
					// use beyond this form.
					this.plchipConfig.inUseDevices.Add(form.plchipDevice);
					this.DisplayInterfaces();
				}
			}
		}

		private void buttonProperties_Click(object sender, EventArgs e)
		{
			// This acts only when exactly one row is selected; double-clicking the list also lands
			// here. The dialog's result is ignored.
			if (this.listViewInterfaces.SelectedItems.Count == 1)
			{
				J1939AddInterfaceForm form = new J1939AddInterfaceForm(this.plchipConfig, this.deviceSetting, this.interfaces[this.listViewInterfaces.SelectedItems[0].Text], this.interfaces);
				form.ShowDialog();
			}
		}

		private void buttonRemove_Click(object sender, EventArgs e)
		{
			Point varPos;

			// One confirmation covers every selected row.
			if (MessageBox.Show("Are you sure you want to remove selected interface?", "Remove?", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The ListView rows stay in place until DisplayInterfaces runs after the loop, so
				// indexing into SelectedItems stays valid while interfaces are removed.
				for (int i = 0; i < this.listViewInterfaces.SelectedItems.Count; i++)
				{
					// There are two usage queries with different codes. If either returns 1, the
					// removal ends at once and a message shows the reported grid position.
					if (LdObjInterface.IsDeviceUsed(this.targetFunctionInfo, 131102u, this.listViewInterfaces.SelectedItems[i].Text.ToString(), out varPos) == 1)
					{
						MessageBox.Show(string.Format("ERROR {2} is used at: ({0}, {1})", varPos.X, varPos.Y, this.listViewInterfaces.SelectedItems[i].Text.ToString()));
						return;
					}

					if (LdObjInterface.IsDeviceUsed(this.targetFunctionInfo, 131103u, this.listViewInterfaces.SelectedItems[i].Text.ToString(), out varPos) == 1)
					{
						MessageBox.Show(string.Format("ERROR {2} is used at: ({0}, {1})", varPos.X, varPos.Y, this.listViewInterfaces.SelectedItems[i].Text.ToString()));
						return;
					}
					// The interface's own settings are deleted from deviceSetting first. It is
					// then dropped by name from both the local collection and the config's in-use
					// list.
					PlchipDevice removeInterface = this.interfaces[this.listViewInterfaces.SelectedItems[i].Text];
					Device.DeleteSettings(this.deviceSetting, removeInterface);
					this.interfaces.Remove(removeInterface.Name);
					this.plchipConfig.inUseDevices.Remove(removeInterface.Name);
				}

				this.DisplayInterfaces();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The serialized interface list is written to the same key the constructor parses.
			this.deviceSetting["AddressClaimEnabled"] = this.checkBoxEnableAddressClaim.Checked.ToString();
			this.deviceSetting["ListenOnly"] = this.checkBoxListenOnly.Checked.ToString();
			this.deviceSetting["Interfaces"] = this.interfaces.ToString();
		}

		private void checkBoxListenOnly_CheckedChanged(object sender, EventArgs e)
		{
			// The change is saved immediately. Checking this box clears address claim, and that
			// box's handler then writes "False". Unchecking leaves the other box alone, so both
			// flags can be off.
			this.deviceSetting["ListenOnly"] = this.checkBoxListenOnly.Checked.ToString();
			if (this.checkBoxListenOnly.Checked)
			{
				this.checkBoxEnableAddressClaim.Checked = false;
			}
		}

		private void checkBoxEnableAddressClaim_CheckedChanged(object sender, EventArgs e)
		{
			// This mirrors the ListenOnly handler: checking here clears ListenOnly, which writes
			// "False" through its own handler.
			this.deviceSetting["AddressClaimEnabled"] = this.checkBoxEnableAddressClaim.Checked.ToString();
			if (this.checkBoxEnableAddressClaim.Checked)
			{
				this.checkBoxListenOnly.Checked = false;
			}
		}

		private void buttonAdvanced_Click(object sender, EventArgs e)
		{
			// The advanced dialog receives this form's deviceSetting and device, and its result is
			// ignored.
			J1939AdvancedForm form = new J1939AdvancedForm(plchipConfig, deviceSetting, this.plchipDevice);
			form.ShowDialog();
		}

		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonProperties = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.listViewInterfaces = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.checkBoxListenOnly = new System.Windows.Forms.CheckBox();
			this.checkBoxEnableAddressClaim = new System.Windows.Forms.CheckBox();
			this.buttonAdvanced = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(492, 179);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 20;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// buttonProperties
			// 
			this.buttonProperties.Location = new System.Drawing.Point(492, 150);
			this.buttonProperties.Name = "buttonProperties";
			this.buttonProperties.Size = new System.Drawing.Size(75, 23);
			this.buttonProperties.TabIndex = 19;
			this.buttonProperties.Text = "Properties";
			this.buttonProperties.UseVisualStyleBackColor = true;
			this.buttonProperties.Click += new System.EventHandler(this.buttonProperties_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(492, 121);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 18;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.listViewInterfaces);
			this.groupBox1.Location = new System.Drawing.Point(7, 102);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(470, 196);
			this.groupBox1.TabIndex = 23;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Interfaces";
			// 
			// listViewInterfaces
			// 
			this.listViewInterfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listViewInterfaces.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listViewInterfaces.FullRowSelect = true;
			this.listViewInterfaces.HideSelection = false;
			this.listViewInterfaces.Location = new System.Drawing.Point(6, 19);
			this.listViewInterfaces.Name = "listViewInterfaces";
			this.listViewInterfaces.Size = new System.Drawing.Size(458, 171);
			this.listViewInterfaces.TabIndex = 0;
			this.listViewInterfaces.UseCompatibleStateImageBehavior = false;
			this.listViewInterfaces.View = System.Windows.Forms.View.Details;
			this.listViewInterfaces.DoubleClick += new System.EventHandler(this.buttonProperties_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 95;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(179, 328);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 21;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(320, 328);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 22;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.checkBoxListenOnly);
			this.groupBox2.Controls.Add(this.checkBoxEnableAddressClaim);
			this.groupBox2.Location = new System.Drawing.Point(12, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(465, 71);
			this.groupBox2.TabIndex = 27;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Universal Settings";
			// 
			// checkBoxListenOnly
			// 
			this.checkBoxListenOnly.AutoSize = true;
			this.checkBoxListenOnly.Location = new System.Drawing.Point(6, 22);
			this.checkBoxListenOnly.Name = "checkBoxListenOnly";
			this.checkBoxListenOnly.Size = new System.Drawing.Size(78, 17);
			this.checkBoxListenOnly.TabIndex = 24;
			this.checkBoxListenOnly.Text = "Listen Only";
			this.checkBoxListenOnly.UseVisualStyleBackColor = true;
			this.checkBoxListenOnly.CheckedChanged += new System.EventHandler(this.checkBoxListenOnly_CheckedChanged);
			// 
			// checkBoxEnableAddressClaim
			// 
			this.checkBoxEnableAddressClaim.AutoSize = true;
			this.checkBoxEnableAddressClaim.Location = new System.Drawing.Point(6, 45);
			this.checkBoxEnableAddressClaim.Name = "checkBoxEnableAddressClaim";
			this.checkBoxEnableAddressClaim.Size = new System.Drawing.Size(128, 17);
			this.checkBoxEnableAddressClaim.TabIndex = 25;
			this.checkBoxEnableAddressClaim.Text = "Enable Address Claim";
			this.checkBoxEnableAddressClaim.UseVisualStyleBackColor = true;
			this.checkBoxEnableAddressClaim.CheckedChanged += new System.EventHandler(this.checkBoxEnableAddressClaim_CheckedChanged);
			// 
			// buttonAdvanced
			// 
			this.buttonAdvanced.Location = new System.Drawing.Point(492, 12);
			this.buttonAdvanced.Name = "buttonAdvanced";
			this.buttonAdvanced.Size = new System.Drawing.Size(75, 23);
			this.buttonAdvanced.TabIndex = 28;
			this.buttonAdvanced.Text = "Advanced";
			this.buttonAdvanced.UseVisualStyleBackColor = true;
			this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
			// 
			// J1939PropertiesForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(586, 363);
			this.Controls.Add(this.buttonAdvanced);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonProperties);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.Name = "J1939PropertiesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "J1939 Properties";
			this.Load += new System.EventHandler(this.J1939PropertiesForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
    }
}
