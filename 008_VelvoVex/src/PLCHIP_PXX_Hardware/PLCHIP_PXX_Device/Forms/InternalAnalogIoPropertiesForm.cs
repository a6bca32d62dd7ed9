/*
 * Lets the user choose which analog input and output channels a device setting holds. The
 * constructor parses the "AnalogInputs" and "AnalogOutputs" strings of the DeviceSetting into two
 * PlchipDevices collections and shows their keys in two list views. It disables the input or
 * output controls when the target's "Analog I/O" options string lacks "AI" or "AO". The Add
 * buttons open a DeviceListForm listing channels whose pins are still free, the Remove buttons
 * delete the selected names, and each change redraws both lists. Only the OK handler writes the
 * collections back into the DeviceSetting, as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.Collections;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Internal Analog I/O Properties form
    /// </summary>
    internal class InternalAnalogIoPropertiesForm : Form
    {
        /// <summary>
        /// The Plchip Device.
        /// </summary>
        protected PlchipDevice plchipDevice=null;
        /// <summary>
        /// The device settings.
        /// </summary>
        protected DeviceSetting deviceSetting=null;
        /// <summary>
        /// The plchip configuration.
        /// </summary>
        protected _PlchipConfig plchipConfig=null;
        /// <summary>
        /// TargetFunctionInfo
        /// </summary>
        protected TargetFunctionInfo targetFunctionInfo = null;
        /// <summary>
        /// Current inputs.
        /// </summary>
        protected PlchipDevices inputs = null;
        /// <summary>
        /// Current outputs
        /// </summary>
        protected PlchipDevices outputs = null;
        /// <summary>
        /// Default constructor
        /// </summary>
        internal InternalAnalogIoPropertiesForm()
        {
            // Builds the controls only; inputs, outputs, plchipConfig, deviceSetting and
            // targetFunctionInfo all stay null with this constructor.
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="targetFunctionInfo">Target function information.</param>
        /// <param name="plchipConfig">Plchip configuration information.</param>
        /// <param name="deviceSetting">device settings</param>
        /// <param name="plchipDevice">Current PlchipDevice to be edited.</param>
        internal InternalAnalogIoPropertiesForm(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            this.targetFunctionInfo = targetFunctionInfo;
            this.plchipConfig = plchipConfig;
            this.plchipDevice = plchipDevice;
            this.deviceSetting = deviceSetting;
            // Required for Windows Form Designer support
            InitializeComponent();
            // Both collections are created empty before any parsing, so a null deviceSetting or a
            // missing key still leaves DisplaySelectedItems with an empty collection rather than
            // null.
            inputs = new PlchipDevices();
            outputs = new PlchipDevices();
            if (this.deviceSetting != null)
            {
                if (deviceSetting.ContainsKey("AnalogInputs") == true)
                {
                    // The stored string is parsed with plchipConfig.selectedPlchipDevices as a
                    // further argument, so plchipConfig must be non-null whenever this key is
                    // present.
                    inputs.Parse(null, deviceSetting["AnalogInputs"], plchipConfig.selectedPlchipDevices);
                }
                if (deviceSetting.ContainsKey("AnalogOutputs") == true)
                {
                    outputs.Parse(null, deviceSetting["AnalogOutputs"], plchipConfig.selectedPlchipDevices);
                }
            }
            DisplaySelectedItems(); // display the inputs and outputs in the list views.
            // With no "Analog I/O" entry or no "Options" value, both groups stay enabled. The test
            // is a plain substring check: options "AI0,AO1" contain both "AI" and "AO" and enable
            // both sides, while "AI0,AI1" disables the output side.
            if (this.targetFunctionInfo.BaseTarget!=null
                && this.targetFunctionInfo.BaseTarget.TargetSupportedDevices.ContainsKey("Analog I/O")==true)
            {
                Dictionary<string, string> devices = this.targetFunctionInfo.BaseTarget.TargetSupportedDevices["Analog I/O"];
                if (devices.ContainsKey("Options") == true)
                {
                    string options = devices["Options"];
                    if (options.Contains("AI")==false)
                    {
                        // The add and remove buttons are placed on the form itself, not inside the
                        // group box, so disabling the group box does not reach them and they are
                        // disabled one by one.
                        groupBoxInputs.Enabled = false;
                        buttonAddInputs.Enabled = false;
                        buttonRemoveInputs.Enabled = false;
                    }
                    if (options.Contains("AO")==false)
                    {
                        groupBoxOutputs.Enabled = false;
                        buttonAddOutputs.Enabled = false;
                        buttonRemoveOutputs.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Displays the already selected items in the list views.
        /// </summary>
        private void DisplaySelectedItems()
        {
            // Both lists are cleared and refilled from every key of both collections, so either
            // collection can change and one call brings both views up to date.
            listViewInputs.Items.Clear();
            listViewOutputs.Items.Clear();
            // display inputs
            for (int i = 0; i < inputs.Count; i++)
            {
                listViewInputs.Items.Add(inputs.Keys[i]);
            }
            // display outputs
            for (int i = 0; i < outputs.Count; i++)
            {
                listViewOutputs.Items.Add(outputs.Keys[i]);
            }
        }
        /// <summary>
        /// Adds inputs.
        /// </summary>
        /// <param name="sender">The button</param>
        /// <param name="e">The parameters.</param>
        private void buttonAddInputs_Click(object sender, EventArgs e)
        {
            // Without a configuration there is no supported-device list or pin usage to filter on,
            // so the click does nothing.
            if (plchipConfig == null)
            {
                return;
            }
            DeviceListForm deviceListForm = new DeviceListForm();
            Telvotec.EZLadder.Framework.Targets.Target baseTarget = this.targetFunctionInfo.BaseTarget;
            if (baseTarget != null && baseTarget.TargetSupportedDevices != null
                && baseTarget.TargetSupportedDevices.ContainsKey("Analog I/O") == true
                && baseTarget.TargetSupportedDevices["Analog I/O"] != null
                && baseTarget.TargetSupportedDevices["Analog I/O"].ContainsKey("Options") == true)
            {
                // Options are split on commas without trimming, so each entry must equal a device
                // name exactly. With "AI0,AI1,AO0", only devices named AI0 or AI1 whose pins are
                // not already used are offered here.
                List<string> chans = baseTarget.TargetSupportedDevices["Analog I/O"]["Options"].Split(',').ToList();
                deviceListForm.Init("Add Analog Inputs", plchipConfig.plchip.SupportedPlchipDevices.Values.Where
                    (
                    dev => chans.Contains(dev.Name) && (dev.Name.StartsWith("AI")) && (plchipConfig.IsDevicePinsUsed(dev) == false)
                    )
                );
            }
            else
            {
                // With no options list from the target, every supported device whose name starts
                // with "AI" and whose pins are free is offered.
                deviceListForm.Init("Add Analog Inputs", plchipConfig.plchip.SupportedPlchipDevices.Values.Where
                    (dev => (dev.Name.StartsWith("AI")) && (plchipConfig.IsDevicePinsUsed(dev) == false))
                );
            }
            if (deviceListForm.ShowDialog() == DialogResult.OK)
            {
                // Selected devices are added to inputs with the Input type. The list refreshes
                // only when the picker returns OK.
                inputs.Add(targetFunctionInfo, deviceListForm.SelectedItems, plchipConfig, enumVariableTypes.Input);
                DisplaySelectedItems();
            }
        }
        /// <summary>
        /// Pressed the add outputs button.
        /// </summary>
        /// <param name="sender">The button</param>
        /// <param name="e">The parameters.</param>
        private void buttonAddOutputs_Click(object sender, EventArgs e)
        {
            if (plchipConfig == null)
            {
                return;
            }
            DeviceListForm deviceListForm = new DeviceListForm();
            // Same filtering as for inputs, but for names starting with "AO"; the options list,
            // when present, further restricts them to the exact names it holds.
            Telvotec.EZLadder.Framework.Targets.Target baseTarget = this.targetFunctionInfo.BaseTarget;
            if (baseTarget != null && baseTarget.TargetSupportedDevices != null
                && baseTarget.TargetSupportedDevices.ContainsKey("Analog I/O") == true
                && baseTarget.TargetSupportedDevices["Analog I/O"] != null
                && baseTarget.TargetSupportedDevices["Analog I/O"].ContainsKey("Options") == true)
            {
                List<string> chans = baseTarget.TargetSupportedDevices["Analog I/O"]["Options"].Split(',').ToList();
                deviceListForm.Init("Add Analog Outputs", plchipConfig.plchip.SupportedPlchipDevices.Values.Where
                   (
                   dev => chans.Contains(dev.Name) && (dev.Name.StartsWith("AO")) && (plchipConfig.IsDevicePinsUsed(dev) == false)
                   )
               );
            }
            else
            {
                // Without target options, every supported "AO" device with free pins is offered.
                deviceListForm.Init("Add Analog Outputs", plchipConfig.plchip.SupportedPlchipDevices.Values.Where
                     (dev => (dev.Name.StartsWith("AO")) && (plchipConfig.IsDevicePinsUsed(dev) == false))
               );
            }
            if (deviceListForm.ShowDialog() == DialogResult.OK)
            {
                // Selected devices are added to outputs with the Output type. The list refreshes
                // only on OK.
                outputs.Add(targetFunctionInfo, deviceListForm.SelectedItems, plchipConfig, enumVariableTypes.Output);
                DisplaySelectedItems();
            }
        }
        /// <summary>
        /// Removes the selected inputs.
        /// </summary>
        /// <param name="sender">The button</param>
        /// <param name="e">The parameters</param>
        private void buttonRemoveInputs_Click(object sender, EventArgs e)
        {
            if (listViewInputs.SelectedItems.Count > 0)
            {
                // Delete changes only the collection, not the list view, so SelectedItems keeps
                // the same items and count for the whole loop. Each selected row's text is used as
                // the name to delete, and the list is redrawn once afterwards.
                for (int i = 0; i < listViewInputs.SelectedItems.Count; i++)
                {
                    inputs.Delete(targetFunctionInfo, plchipConfig, listViewInputs.SelectedItems[i].Text);
                }
                DisplaySelectedItems();
            }
        }
        /// <summary>
        /// Removes the selected outputs.
        /// </summary>
        /// <param name="sender">The button</param>
        /// <param name="e">The parameters</param>
        private void buttonRemoveOutputs_Click(object sender, EventArgs e)
        {
            if (listViewOutputs.SelectedItems.Count > 0)
            {
                // As for inputs: names come from the selected rows' text, and the view is redrawn
                // only after all deletions.
                for (int i = 0; i < listViewOutputs.SelectedItems.Count; i++)
                {
                    outputs.Delete(targetFunctionInfo, plchipConfig, listViewOutputs.SelectedItems[i].Text);
                }
                DisplaySelectedItems();
            }
        }
        /// <summary>
        /// Pressed the OK button.
        /// </summary>
        /// <param name="sender">The button.</param>
        /// <param name="e">The parameters.</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // OK is both the AcceptButton and a DialogResult.OK button, so this runs on a click or
            // on Enter before the dialog closes. Both keys are written even if they did not exist
            // before, and each replaces any earlier string with the serialized collection.
            deviceSetting["AnalogInputs"] = inputs.ToString();
            deviceSetting["AnalogOutputs"] = outputs.ToString();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is null unless the designer added container-held components, so the check
            // avoids disposing a null container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.listViewInputs = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.listViewOutputs = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.buttonAddInputs = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonRemoveInputs = new System.Windows.Forms.Button();
            this.buttonRemoveOutputs = new System.Windows.Forms.Button();
            this.buttonAddOutputs = new System.Windows.Forms.Button();
            this.groupBoxInputs.SuspendLayout();
            this.groupBoxOutputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxInputs
            // 
            this.groupBoxInputs.Controls.Add(this.listViewInputs);
            this.groupBoxInputs.Location = new System.Drawing.Point(12, 12);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.Size = new System.Drawing.Size(268, 130);
            this.groupBoxInputs.TabIndex = 0;
            this.groupBoxInputs.TabStop = false;
            this.groupBoxInputs.Text = "Inputs";
            // 
            // listViewInputs
            // 
            this.listViewInputs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listViewInputs.Location = new System.Drawing.Point(6, 19);
            this.listViewInputs.Name = "listViewInputs";
            this.listViewInputs.Size = new System.Drawing.Size(256, 105);
            this.listViewInputs.TabIndex = 0;
            this.listViewInputs.UseCompatibleStateImageBehavior = false;
            this.listViewInputs.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 120;
            // 
            // groupBoxOutputs
            // 
            this.groupBoxOutputs.Controls.Add(this.listViewOutputs);
            this.groupBoxOutputs.Location = new System.Drawing.Point(12, 148);
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.Size = new System.Drawing.Size(268, 130);
            this.groupBoxOutputs.TabIndex = 3;
            this.groupBoxOutputs.TabStop = false;
            this.groupBoxOutputs.Text = "Outputs";
            // 
            // listViewOutputs
            // 
            this.listViewOutputs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.listViewOutputs.Location = new System.Drawing.Point(6, 19);
            this.listViewOutputs.Name = "listViewOutputs";
            this.listViewOutputs.Size = new System.Drawing.Size(256, 105);
            this.listViewOutputs.TabIndex = 1;
            this.listViewOutputs.UseCompatibleStateImageBehavior = false;
            this.listViewOutputs.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Name";
            this.columnHeader2.Width = 120;
            // 
            // buttonAddInputs
            // 
            this.buttonAddInputs.Location = new System.Drawing.Point(286, 31);
            this.buttonAddInputs.Name = "buttonAddInputs";
            this.buttonAddInputs.Size = new System.Drawing.Size(111, 23);
            this.buttonAddInputs.TabIndex = 1;
            this.buttonAddInputs.Text = "Add Inputs";
            this.buttonAddInputs.UseVisualStyleBackColor = true;
            this.buttonAddInputs.Click += new System.EventHandler(this.buttonAddInputs_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(87, 293);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(246, 293);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonRemoveInputs
            // 
            this.buttonRemoveInputs.Location = new System.Drawing.Point(286, 60);
            this.buttonRemoveInputs.Name = "buttonRemoveInputs";
            this.buttonRemoveInputs.Size = new System.Drawing.Size(111, 23);
            this.buttonRemoveInputs.TabIndex = 2;
            this.buttonRemoveInputs.Text = "Remove Inputs";
            this.buttonRemoveInputs.UseVisualStyleBackColor = true;
            this.buttonRemoveInputs.Click += new System.EventHandler(this.buttonRemoveInputs_Click);
            // 
            // buttonRemoveOutputs
            // 
            this.buttonRemoveOutputs.Location = new System.Drawing.Point(286, 190);
            this.buttonRemoveOutputs.Name = "buttonRemoveOutputs";
            this.buttonRemoveOutputs.Size = new System.Drawing.Size(111, 23);
            this.buttonRemoveOutputs.TabIndex = 5;
            this.buttonRemoveOutputs.Text = "Remove Outputs";
            this.buttonRemoveOutputs.UseVisualStyleBackColor = true;
            this.buttonRemoveOutputs.Click += new System.EventHandler(this.buttonRemoveOutputs_Click);
            // 
            // buttonAddOutputs
            // 
            this.buttonAddOutputs.Location = new System.Drawing.Point(286, 161);
            this.buttonAddOutputs.Name = "buttonAddOutputs";
            this.buttonAddOutputs.Size = new System.Drawing.Size(111, 23);
            this.buttonAddOutputs.TabIndex = 4;
            this.buttonAddOutputs.Text = "Add Outputs";
            this.buttonAddOutputs.UseVisualStyleBackColor = true;
            this.buttonAddOutputs.Click += new System.EventHandler(this.buttonAddOutputs_Click);
            // 
            // InternalAnalogIoPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(409, 328);
            this.Controls.Add(this.buttonRemoveOutputs);
            this.Controls.Add(this.buttonAddOutputs);
            this.Controls.Add(this.buttonRemoveInputs);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonAddInputs);
            this.Controls.Add(this.groupBoxOutputs);
            this.Controls.Add(this.groupBoxInputs);
            this.Name = "InternalAnalogIoPropertiesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Internal Analog I/O Properties";
            this.groupBoxInputs.ResumeLayout(false);
            this.groupBoxOutputs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
    /// The following are private.
    /// </summary>
        private IContainer components = null;
        /// <summary>
        /// The group boxes hold the two list views, and each list view has a single "Name" column
        /// (columnHeader1 for inputs, columnHeader2 for outputs).
        /// </summary>
        private GroupBox groupBoxInputs;
        private GroupBox groupBoxOutputs;
        private Button buttonAddInputs;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonRemoveInputs;
        private Button buttonRemoveOutputs;
        private Button buttonAddOutputs;
        private ListView listViewInputs;
        private ListView listViewOutputs;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
    }
}
