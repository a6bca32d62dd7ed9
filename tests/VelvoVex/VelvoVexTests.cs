/*
 * Tests the VelvoVex target plug-in through its real dialogs. Each test builds a project with
 * NewProject, then queues steps on a Dialogs player that answers the modal forms, in order, while
 * DisplayTargetProperties runs. AddDevice and its wrappers, together with Reopen, share one path:
 * open target properties, add a device or open its properties, work the device's own dialogs, and
 * close target properties with OK. Results are checked in DeviceSettings, in PlchipConfig's
 * selected devices and in the project's variable definitions. Steps must match forms in the order
 * they appear, and Done stays false when one never runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using VelvoVex;
using Xunit;
using LDData = Telvotec.LDDLL.LDData;
using static Toolkit.Tests.TestUi;

namespace VelvoVexTests
{
    /// <summary>
    /// The jobs of the VelvoVex target plug-in, through its own classes and screens.
    /// </summary>
    public class VelvoVexTests
    {
        /// <summary>
        /// Each read lists the targets again through a new CalleLixDll; Single throws unless
        /// exactly one is named PLCHIP-P13.
        /// </summary>
        internal static Target P13 { get { return ListTargets(() => new CalleLixDll().Targets).Single(t => t.Name == "PLCHIP-P13"); } }

        /// <summary>
        /// Lists targets as the user sees it: the schema's resource name is a hidden string, and
        /// Mono refuses the empty name its stand-in gives, so an error box comes first; OK it.
        /// </summary>
        internal static List<Target> ListTargets(Func<IEnumerable<Target>> list)
        {
            // ToList enumerates inside the using block, so the error box the listing opens is
            // closed while the player's timer still runs.
            using (new Dialogs().On("ErrorMessageBoxForm", f => f.Close()))
                return list().ToList();
        }

        /// <summary>A new project on the target, with the target's function information.</summary>
        internal static Plchip_PXX_Target_TargetFunctionInfo NewProject(Target target, out LDData project)
        {
            // The target is set on the project before the plug-in builds its function information
            // from that project.
            project = new LDData { Target = target };
            var info = (Plchip_PXX_Target_TargetFunctionInfo)new CalleLixDll().GetTargetFunctionInfo(project, target);
            project.TargetFunctionInformation = info;
            return info;
        }


        internal static void Select(ListView list, string text)
        {
            // Matching items are selected and all others deselected; with no match, nothing stays
            // selected.
            foreach (ListViewItem item in list.Items) item.Selected = item.Text == text;
        }

        internal static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            // Depth-first search that returns the first node with that text, or null when none has
            // it.
            foreach (TreeNode n in nodes)
            {
                if (n.Text == text) return n;
                TreeNode found = Node(n.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Opens the target properties, adds the device with Add Device, lets the steps work the
        /// device's dialogs, and closes the target properties with OK.
        /// </summary>
        internal static Dialogs AddDevice(Plchip_PXX_Target_TargetFunctionInfo info, string device, Func<Dialogs, Dialogs> steps)
        {
            // The first steps open Add Device and pick the device; the caller's steps follow, then
            // a final OK on target properties.
            var ui = new Dialogs()
                .On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonAddDevice"))
                .On("PlchipDevicesForm", f => { Select(Find<ListView>(f, "listViewDevices"), device); Dialogs.Click(f, "buttonOK"); });
            // The closing TargetPropertiesForm step matches only after another form has been on
            // top, so it does not fire on the properties form at its first showing.
            using (steps(ui).On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
            {
                // This shows target properties modally and returns once the queued OK has closed
                // them.
                info.DisplayTargetProperties();
                // Done means every queued step ran; a dialog that never appeared leaves a step in
                // the queue.
                Assert.True(ui.Done);
            }
            // The player is returned so callers can read the message boxes it recorded.
            return ui;
        }

        internal static void Set(Form f, string name, string value)
        {
            Control c = f.Controls.Find(name, true).Single();
            // Values arrive as strings: "True" checks a box, a NumericUpDown parses a number, a
            // CheckedListBox checks the item with that text, and any other control takes it as
            // Text.
            if (c is CheckBox) ((CheckBox)c).Checked = value == "True";
            else if (c is NumericUpDown) ((NumericUpDown)c).Value = decimal.Parse(value);
            else if (c is CheckedListBox) ((CheckedListBox)c).SetItemChecked(((CheckedListBox)c).Items.IndexOf(value), true);
            else c.Text = value;
        }

        /// <summary>Adds the device and fills its dialog: control name → value, then OK.</summary>
        internal static void Add(Plchip_PXX_Target_TargetFunctionInfo info, string device, string dialog, params string[] values)
        {
            // A null dialog is for devices added without a dialog of their own, such as CAN1.
            AddDevice(info, device, ui => dialog == null ? ui : ui.On(dialog, f =>
            {
                // values holds name and value pairs, so {"textBoxX", "5"} sets one control.
                for (int i = 0; i < values.Length; i += 2) Set(f, values[i], values[i + 1]);
                Dialogs.Click(f, "buttonOK");
            }));
        }

        /// <summary>Adds timer/counter channel TMR0 in the given mode; fill sets the channel's other values.</summary>
        internal static void AddTimerChannel(Plchip_PXX_Target_TargetFunctionInfo info, string mode, Action<Form> fill = null)
        {
            // The timer device's own dialog adds channel TMR0, sets its mode, and is then closed
            // with OK.
            AddDevice(info, "TimerCounter", ui => ui
                .On("InternalTimerCounterPropertiesForm", f => Dialogs.Click(f, "buttonAdd"))
                .On("DeviceListForm", f => { Select(Find<ListView>(f, "listViewDevices"), "TMR0"); Dialogs.Click(f, "buttonOK"); })
                .On("InternalTimerCounterChannelPropertiesForm", f =>
                {
                    Find<ComboBox>(f, "comboBoxMode").Text = mode;
                    if (fill != null) fill(f);
                    Dialogs.Click(f, "buttonOK");
                })
                .On("InternalTimerCounterPropertiesForm", f => Dialogs.Click(f, "buttonOK")));
        }

        /// <summary>Adds the internal analog input, and the output when one is given, to Analog I/O.</summary>
        internal static void AddAnalogInput(Plchip_PXX_Target_TargetFunctionInfo info, string input, string output = null)
        {
            AddDevice(info, "Analog I/O", ui =>
            {
                // Inputs are added first; outputs, when given, need a second Add and pick, before
                // the final OK.
                ui.On("InternalAnalogIoPropertiesForm", f => Dialogs.Click(f, "buttonAddInputs"))
                  .On("DeviceListForm", f => { Select(Find<ListView>(f, "listViewDevices"), input); Dialogs.Click(f, "buttonOK"); });
                if (output != null)
                    ui.On("InternalAnalogIoPropertiesForm", f => Dialogs.Click(f, "buttonAddOutputs"))
                      .On("DeviceListForm", f => { Select(Find<ListView>(f, "listViewDevices"), output); Dialogs.Click(f, "buttonOK"); });
                return ui.On("InternalAnalogIoPropertiesForm", f => Dialogs.Click(f, "buttonOK"));
            });
        }

        /// <summary>Adds one chip of an SPI device on SPI1 with the given chip select.</summary>
        internal static void AddSpiChip(Plchip_PXX_Target_TargetFunctionInfo info, string device, string dialog, string cs, Action<Form> fill)
        {
            AddDevice(info, device, ui => ui
                .On("SPIDeviceListPropertiesForm", f => Dialogs.Click(f, "buttonAdd"))
                .On(dialog, f =>
                {
                    // Each chip goes on SPI1; cs names the GPIO used as its chip select.
                    Find<ComboBox>(f, "comboBoxSpiPort").Text = "SPI1";
                    Find<ComboBox>(f, "comboBoxCsOutput").Text = cs;
                    fill(f);
                    Dialogs.Click(f, "buttonOK");
                })
                .On("SPIDeviceListPropertiesForm", f => Dialogs.Click(f, "buttonOK")));
        }

        /// <summary>Reopens a selected device's dialog through the target properties.</summary>
        internal static Dialogs Reopen(Plchip_PXX_Target_TargetFunctionInfo info, string device, Func<Dialogs, Dialogs> steps)
        {
            // Reopen selects the device in the tree by its text and clicks Properties, instead of
            // adding the device.
            var ui = new Dialogs().On("TargetPropertiesForm", f =>
            {
                var tree = Find<TreeView>(f, "treeViewDevices");
                tree.SelectedNode = Node(tree.Nodes, device);
                Dialogs.Click(f, "buttonProperties");
            });
            using (steps(ui).On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
            {
                info.DisplayTargetProperties();
                Assert.True(ui.Done);
            }
            return ui;
        }

        [Fact]
        public void Targets_AreListedThroughMef_AndGiveTheirFunctionInfo()
        {
            // The composition container is initialised first, so GetDlls can find the plug-ins it
            // exports.
            CompositionContainer.Init();
            var targets = ListTargets(() => Dll.GetDlls<Target, IDllTarget>(typeof(IDllTarget).GetProperty("Targets")));
            Assert.Contains(targets, t => t.Name == "PLCHIP-P13" && t.PartNumbers.Contains("P13-W"));
            Target m1 = targets.Single(t => t.Name == "PLCHIP-M1");
            Assert.Equal(0x3801u, (uint)m1.Id);
            Assert.Null(m1.GenerateTargetCodeType);

            // The listed plug-ins include exactly one CalleLixDll.
            IDllTarget dll = Dll.GetDlls<IDllTarget>().Single(d => d is CalleLixDll);
            LDData project = new LDData { Target = m1 };
            var info = dll.GetTargetFunctionInfo(project, m1) as Plchip_PXX_Target_TargetFunctionInfo;
            Assert.NotNull(info);
            Assert.Equal("PLCHIP-M1", info.PlchipConfig.SelectedPlchip.Dcpn);
            // The target's configured UART is selected.
            Assert.True(info.PlchipConfig.IsDeviceSelected("UART1"));
        }

        [Fact]
        public void TargetProperties_TakeTheGpioPins_AndAddTheirVariablesOnClose()
        {
            LDData project;
            // NewProject alone gives the target's default I/O, and the asserts show which of them
            // already hold their pins.
            var info = NewProject(P13, out project);
            // The target's default I/O take their pins at once; their variables wait for the close.
            Assert.Equal("GPIO0,GPIO1", info.DeviceSettings["GPIO"]["Inputs"]);
            Assert.Equal("GPIO8", info.DeviceSettings["GPIO"]["Outputs"]);
            Assert.True(info.PlchipConfig.IsDeviceSelected("GPIO0"));
            Assert.Null(LDData.VarDef_FindName(info, "IN0"));

            string[] dcpns = null;
            int gpioInputs = -1;
            // Steps: read the part numbers, open the GPIO form, count its inputs, cancel it, then
            // close target properties with OK.
            using (var ui = new Dialogs()
                .On("TargetPropertiesForm", f =>
                {
                    var combo = Find<ComboBox>(f, "comboBoxDcpn");
                    dcpns = combo.Items.Cast<string>().ToArray();
                    Dialogs.Click(f, "buttonAddGpio");
                })
                .On("GpioForm", f =>
                {
                    gpioInputs = Find<ListView>(f, "listViewInputs").Items.Count;
                    Dialogs.Click(f, "buttonCancel");
                })
                .On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
            {
                // DisplayTargetProperties returns true when the form was closed with OK.
                Assert.True(info.DisplayTargetProperties());
                Assert.True(ui.Done);
            }
            Assert.Equal(new[] { "PLCHIP-M1", "PLCHIP-P13-5122X" }, dcpns);
            // The two inputs are the defaults GPIO0 and GPIO1.
            Assert.Equal(2, gpioInputs);
            VarDef in0 = LDData.VarDef_FindName(info, "IN0");
            Assert.Equal("GPIO0", in0.sIONum);
            Assert.Equal(Telvotec.EZLadder.Framework.LDObjs.enumVariableTypes.Input, in0.VarType);
            Assert.Equal("GPIO8", LDData.VarDef_FindName(info, "OUT0").sIONum);
        }

        [Fact]
        public void Gpio_WithoutABaseTarget_APinMovesFromInputsToOutputs_OnPlchipM1()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // The default I/O get their variables (IN0 on GPIO0) when the target's properties close.
            using (new Dialogs().On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
                info.DisplayTargetProperties();

            // A target with no base target leaves the GPIO dialog open for edits; here on the
            // PLCHIP-M1 part number.
            typeof(Telvotec.LDDLL.TargetFunctionInfo).GetProperty("BaseTarget").SetValue(info, null);
            // These capture the pin column of each list as the dialog shows it just before OK.
            string[] inputs = null, outputs = null;
            using (var ui = new Dialogs()
                .On("TargetPropertiesForm", f =>
                {
                    Find<ComboBox>(f, "comboBoxDcpn").Text = "PLCHIP-M1";
                    Dialogs.Click(f, "buttonAddGpio");
                })
                .On("GpioForm", f =>
                {
                    // IN0, saved on GPIO0, leaves the inputs and GPIO0 is added to the outputs.
                    Select(Find<ListView>(f, "listViewInputs"), "IN0");
                    // Plain PerformClick is used here, because these buttons open no dialog that
                    // would block the step.
                    Find<Button>(f, "buttonRemoveInputs").PerformClick();
                    Select(Find<ListView>(f, "listViewGpio"), "GPIO0");
                    Find<Button>(f, "buttonAddToOutputs").PerformClick();
                    // SubItems[1] is the pin column; column 0 holds the variable name.
                    inputs = Find<ListView>(f, "listViewInputs").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    outputs = Find<ListView>(f, "listViewOutputs").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    Dialogs.Click(f, "buttonOK");
                })
                .On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
            {
                Assert.True(info.DisplayTargetProperties());
                Assert.True(ui.Done);
            }
            Assert.Equal("PLCHIP-M1", info.PlchipConfig.SelectedPlchip.Dcpn);
            Assert.Equal(new[] { "GPIO1" }, inputs);
            // GPIO0 joins the default output GPIO8.
            Assert.Equal(new[] { "GPIO0", "GPIO8" }, outputs);
            Assert.Equal("GPIO1", info.DeviceSettings["GPIO"]["Inputs"]);
            Assert.Equal("GPIO0,GPIO8", info.DeviceSettings["GPIO"]["Outputs"]);
        }

        [Fact]
        public void PartNumber_ChangesChip_UnlessASelectedDeviceIsMissingOnIt()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // CAN1 is supported on P13 but not on PLCHIP-M1, which the change of part number below
            // runs into.
            Add(info, "CAN1", null);
            // The same steps serve both attempts to switch to PLCHIP-M1.
            Func<Dialogs, Dialogs> chooseM1 = ui => ui.On("TargetPropertiesForm", f =>
            {
                Find<ComboBox>(f, "comboBoxDcpn").Text = "PLCHIP-M1";
                Dialogs.Click(f, "buttonOK");
            });
            Dialogs refused;
            // Answer queues one step after the OK that records and accepts the error box the
            // refused change opens.
            using (refused = chooseM1(new Dialogs()).Answer(DialogResult.OK))
                info.DisplayTargetProperties();
            Assert.Equal("ERROR CAN1 is not supported", refused.Messages.Single());
            // After the refusal, the chip stays as it was.
            Assert.Equal("PLCHIP-P13-5122X", info.PlchipConfig.SelectedPlchip.Dcpn);

            // With CAN1 removed, the same change is accepted.
            Assert.True(info.PlchipConfig.RemoveSelectedDevice(info, "CAN1"));
            using (chooseM1(new Dialogs()))
                info.DisplayTargetProperties();
            Assert.Equal("PLCHIP-M1", info.PlchipConfig.SelectedPlchip.Dcpn);
        }

        [Fact]
        public void AddDevice_ListsOnlyWhatTheTargetSupportsAndIsFree()
        {
            LDData project;
            var info = NewProject(ListTargets(() => new CalleLixDll().Targets).Single(t => t.Name == "PLCHIP-M1"), out project);
            string[] listed = null;
            using (var ui = new Dialogs()
                .On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonAddDevice"))
                .On("PlchipDevicesForm", f => { listed = Find<ListView>(f, "listViewDevices").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); Dialogs.Click(f, "buttonCancel"); })
                .On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonCancel")))
            {
                info.DisplayTargetProperties();
            }
            // UART1 is already configured by the target; CAN1 and the rest are not on its list.
            Assert.Equal(new[] { "Analog I/O", "MAX31855", "SPI1", "UART2" }, listed.OrderBy(n => n).ToArray());
        }

        [Fact]
        public void TimerCounter_ChannelIsAddedWithItsMode()
        {
            LDData project;
            var info = NewProject(P13, out project);
            AddTimerChannel(info, "Free Running Timer");
            Assert.Equal("TMR0", info.DeviceSettings["TimerCounter"]["Channels"]);
            Assert.Equal("Free Running Timer", info.DeviceSettings["TimerCounter"]["TMR0_Mode"]);
            string shown = null;
            Reopen(info, "TimerCounter", ui => ui.On("InternalTimerCounterPropertiesForm", f =>
            {
                // The channel list's second column shows the mode saved for TMR0.
                shown = Find<ListView>(f, "listViewChannels").Items[0].SubItems[1].Text;
                Dialogs.Click(f, "buttonCancel");
            }));
            Assert.Equal("Free Running Timer", shown);
        }

        [Fact]
        public void TimerCapture_OnAGpioPin_RemovesThatGpioAndItsVariable()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // Closing the properties once creates the variables of the default I/O, IN1 among
            // them.
            using (new Dialogs().On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
                info.DisplayTargetProperties();
            Assert.NotNull(LDData.VarDef_FindName(info, "IN1"));

            AddTimerChannel(info, "Counter", f =>
            {
                Find<ComboBox>(f, "comboBoxCounterCountMode").Text = "Rising Edge";
                // Picking the capture pin shared with GPIO1 is what frees GPIO1 and its variable.
                Find<ComboBox>(f, "comboBoxPin").Text = "TMR_CAP0.GPIO1";
            });
            // GPIO1 (IN1) shares its pin with the capture input: it goes, with its variable.
            Assert.Equal("GPIO0", info.DeviceSettings["GPIO"]["Inputs"]);
            Assert.False(info.PlchipConfig.IsDeviceSelected("GPIO1"));
            Assert.True(info.PlchipConfig.IsDeviceSelected("TMR_CAP0.GPIO1"));
            Assert.Null(LDData.VarDef_FindName(info, "IN1"));
            Assert.NotNull(LDData.VarDef_FindName(info, "IN0"));
        }

        [Fact]
        public void TimerCapture_OnAPinThatCannotBeFreed_IsNotKeptByASecondOk()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // GPIO1 keeps its pin but is on no GPIO list, as when it serves as a chip select.
            info.DeviceSettings["GPIO"]["Inputs"] = "GPIO0";
            // Each OK on the channel is refused with an error box, twice over, and Cancel then
            // leaves the channel dialog.
            AddDevice(info, "TimerCounter", ui => ui
                .On("InternalTimerCounterPropertiesForm", f => Dialogs.Click(f, "buttonAdd"))
                .On("DeviceListForm", f => { Select(Find<ListView>(f, "listViewDevices"), "TMR0"); Dialogs.Click(f, "buttonOK"); })
                .On("InternalTimerCounterChannelPropertiesForm", f =>
                {
                    Find<ComboBox>(f, "comboBoxMode").Text = "Counter";
                    Find<ComboBox>(f, "comboBoxCounterCountMode").Text = "Rising Edge";
                    Find<ComboBox>(f, "comboBoxPin").Text = "TMR_CAP0.GPIO1";
                    Dialogs.Click(f, "buttonOK");
                })
                .On("ErrorMessageBoxForm", f => f.Close())
                .On("InternalTimerCounterChannelPropertiesForm", f => Dialogs.Click(f, "buttonOK"))
                .On("ErrorMessageBoxForm", f => f.Close())
                .On("InternalTimerCounterChannelPropertiesForm", f => Dialogs.Click(f, "buttonCancel"))
                .On("InternalTimerCounterPropertiesForm", f => Dialogs.Click(f, "buttonOK")));
            // After the refusals, no pin setting is stored for TMR0.
            Assert.False(info.DeviceSettings["TimerCounter"].ContainsKey("TMR0_Pin"));
        }

        [Fact]
        public void AnalogIo_InputAndSpiChannel_AreKeptWithTheirVariables()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // The variable for an internal analog input is named after the input, here AI1.
            AddAnalogInput(info, "AI1");
            Assert.Equal("AI1", info.DeviceSettings["Analog I/O"]["AnalogInputs"]);
            Assert.Equal("AI1", LDData.VarDef_FindIONum(info, "AI1").sName);

            // The SPI1 port is added first; the SPI chips below are placed on it.
            Add(info, "SPI1", "SPIPropertiesForm");
            AddSpiChip(info, "MCP3204", "AnalogChannelDevicePropertiesForm", "GPIO7", f =>
            {
                Find<CheckBox>(f, "checkBoxCh0Enabled").Checked = true;
                Find<TextBox>(f, "textBoxCH0VarName").Text = "Pressure";
            });
            // In these tests the key carries 1 for SPI1 and the number of the chip-select GPIO,
            // here 7.
            Assert.Equal("Pressure", info.DeviceSettings["MCP3204"]["MCP3204_1_7_CH0Var"]);
            Assert.Equal("Pressure", LDData.VarDef_FindName(info, "Pressure").sName);
            Assert.True(info.PlchipConfig.IsDeviceSelected("GPIO7"));
        }

        [Fact]
        public void J1939_InterfaceAddressAndDatabase_AreKept()
        {
            LDData project;
            var info = NewProject(P13, out project);
            // A temporary file acts as the user's database, and its path is kept in the settings
            // as typed.
            string database = Path.GetTempFileName();
            Add(info, "CAN1", null);
            AddDevice(info, "J1939", ui => ui
                .On("J1939PropertiesForm", f => Dialogs.Click(f, "buttonAdd"))
                .On("J1939AddInterfaceForm", f =>
                {
                    Find<ComboBox>(f, "comboBoxCanPort").Text = "CAN1";
                    Find<NumericUpDown>(f, "numericUpDownPreferredAddress").Value = 128;
                    // Unchecking this option makes the dialog take the path from the text box.
                    Find<CheckBox>(f, "checkBoxUseDivJ1939Database").Checked = false;
                    Find<TextBox>(f, "textBoxJ1939Database").Text = database;
                    Dialogs.Click(f, "buttonOK");
                })
                .On("J1939PropertiesForm", f => Dialogs.Click(f, "buttonOK")));
            DeviceSetting j1939 = info.DeviceSettings["J1939"];
            Assert.Equal("CAN1", j1939["Interfaces"]);
            Assert.Equal("128", j1939["CAN1_PreferredAddresss"]);
            Assert.Equal(database, j1939["CAN1_UserJ1939Database"]);
            string address = null;
            Reopen(info, "J1939", ui => ui
                .On("J1939PropertiesForm", f => { Select(Find<ListView>(f, "listViewInterfaces"), "CAN1"); Dialogs.Click(f, "buttonProperties"); })
                .On("J1939AddInterfaceForm", f => { address = Find<NumericUpDown>(f, "numericUpDownPreferredAddress").Text; Dialogs.Click(f, "buttonCancel"); })
                .On("J1939PropertiesForm", f => Dialogs.Click(f, "buttonCancel")));
            // Reopened, the dialog shows the saved address.
            Assert.Equal("128", address);
            File.Delete(database);
        }

        [Fact]
        public void Ethernet_OnAWiFiPart_ReservesTheWiFiModuleAndItsPins()
        {
            LDData project;
            Target p13 = P13;
            project = new LDData { Target = p13 };
            // The part number is set in the project's Target settings before the function
            // information is built, so the WiFi part is the one configured.
            project.DeviceSettings.AddProperties("Target")["PartNumber"] = "P13-W";
            var info = (Plchip_PXX_Target_TargetFunctionInfo)new CalleLixDll().GetTargetFunctionInfo(project, p13);
            // On this part, Ethernet opens the WiFi dialog, and its OK reserves SPI1 and two GPIO
            // pins.
            Add(info, "Ethernet", "WifiPropertiesForm");
            DeviceSetting ethernet = info.DeviceSettings["Ethernet"];
            Assert.Equal("SPI1", ethernet["Interfaces"]);
            Assert.Equal("GPIO12", ethernet["WifiChipSelectPin"]);
            Assert.Equal("GPIO13", ethernet["WifiINTPin"]);
            Assert.True(info.PlchipConfig.IsDeviceSelected("WiFi"));
            Assert.True(info.PlchipConfig.IsDeviceSelected("GPIO12"));
        }

        [Fact]
        public void SpiChips_Max31855AndLs7366r_AreKeptPerChipSelect()
        {
            LDData project;
            var info = NewProject(P13, out project);
            Add(info, "SPI1", "SPIPropertiesForm");
            AddSpiChip(info, "MAX31855", "Max31855PropertiesForm", "GPIO5", f => Find<TextBox>(f, "textBoxVarName").Text = "Oven");
            // Choosing x2 changes only the count mode; the other MDR bits keep the dialog's
            // starting values.
            AddSpiChip(info, "LS7366R", "LS7366RDevicePropertiesForm", "GPIO6", f => Find<RadioButton>(f, "radioButtonCntModeX2").Checked = true);
            Assert.Equal("Oven", info.DeviceSettings["MAX31855"]["MAX31855_1_5_Var"]);
            Assert.Equal("TC_1_5", LDData.VarDef_FindName(info, "Oven").sIONum);
            // x2 count mode (2) with the synchronous index the dialog starts with (64).
            Assert.Equal("66", info.DeviceSettings["LS7366R"]["LS7366R_1_6_MDR"]);
            bool x2 = false;
            string[] rows = null;
            Reopen(info, "LS7366R", ui => ui
                .On("SPIDeviceListPropertiesForm", f =>
                {
                    var list = Find<ListView>(f, "listViewDevices");
                    // Each row pairs the device with its chip select, so one row shows that only
                    // the LS7366R is on this list.
                    rows = list.Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[1].Text).ToArray();
                    list.Items[0].Selected = true;
                    Dialogs.Click(f, "buttonProperties");
                })
                .On("LS7366RDevicePropertiesForm", f => { x2 = Find<RadioButton>(f, "radioButtonCntModeX2").Checked; Dialogs.Click(f, "buttonCancel"); })
                .On("SPIDeviceListPropertiesForm", f => Dialogs.Click(f, "buttonCancel")));
            Assert.Equal(new[] { "SPI1/GPIO6" }, rows);
            Assert.True(x2);
        }

        /// <summary>
        /// Stands in for the ladder's objects, which the program loads with LdObjInterface.Load:
        /// timer/counter channel TMR0 is placed in the ladder.
        /// </summary>
        public class LadderUsesTmr0 : ILdObjInterface
        {
            public int IsDeviceUsed(ITargetFunctionInfo targetFunctionInfo, uint ldObjType, string deviceName, out Point ptGrid)
            {
                // The position is reported whatever the object; the return value marks whether it
                // is used.
                ptGrid = new Point(3, 4);
                // Only an object of that type number named TMR0 counts as used (1); every other
                // case gives -1.
                return ldObjType == 131094u && deviceName == "TMR0" ? 1 : -1;
            }
        }

        [Fact]
        public void Remove_ADeviceTheLadderUses_IsRefused_AnUnusedOneGoes()
        {
            // This test assembly is loaded, so the program's ladder queries go to LadderUsesTmr0.
            LdObjInterface.Load(typeof(LadderUsesTmr0).Assembly.Location);
            LDData project;
            var info = NewProject(P13, out project);
            AddTimerChannel(info, "Free Running Timer");
            Add(info, "UART2", "UartPropertiesForm");

            // Each removal selects the device in the tree, clicks Remove and answers Yes to the
            // confirmation box.
            Func<string, Dialogs> remove = device => new Dialogs().On("TargetPropertiesForm", f =>
            {
                var tree = Find<TreeView>(f, "treeViewDevices");
                tree.SelectedNode = Node(tree.Nodes, device);
                Dialogs.Click(f, "buttonRemove");
            }).Answer(DialogResult.Yes);
            Dialogs refused;
            // Messages[0] is the confirmation and Messages[1] is the refusal that OK closes.
            using (refused = remove("TimerCounter").Answer(DialogResult.OK).On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
                info.DisplayTargetProperties();
            // The refusal names the channel and the grid position that IsDeviceUsed reported.
            Assert.Contains("TMR0 is used at: (3, 4)", refused.Messages[1]);
            Assert.True(info.PlchipConfig.IsDeviceSelected("TimerCounter"));

            using (remove("UART2").On("TargetPropertiesForm", f => Dialogs.Click(f, "buttonOK")))
                info.DisplayTargetProperties();
            Assert.False(info.PlchipConfig.IsDeviceSelected("UART2"));
            // A removal that is accepted also drops the device's settings.
            Assert.False(info.DeviceSettings.ContainsKey("UART2"));
        }
    }
}
