/*
 * These tests start each case with a new PLCHIP-P13 project from the shared helpers and configure
 * devices by scripting their property dialogs. Each case then either compiles the project and
 * checks the generated C text or compiler log, or reads the stored device settings and variables
 * directly. Compile is the shared compile path: the setup callback gets the target function info,
 * the project gets a unique temp file name, and the generated .c file next to it is read back and
 * deleted. Dialog scripts are chains of On steps keyed by form name and Answer steps that reply to
 * message boxes, and each chain records the messages shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.LDVerify;
using VelvoVex;
using Xunit;
using Dialogs = VelvoVexTests.Dialogs;
using LDData = Telvotec.LDDLL.LDData;
using static Toolkit.Tests.TestUi;
using static VelvoVexTests.VelvoVexTests;

namespace VelvoVexDevicesTests
{
    /// <summary>
    /// The device dialogs VelvoVex opens from the target properties, and the C code its generator
    /// writes for the configured devices.
    /// </summary>
    public class VelvoVexDeviceTests
    {
        /// <summary>
        /// A new PLCHIP-P13 project, set up by the steps, compiled as EZLadder's Compile command
        /// does: the .c text, or null.
        /// </summary>
        static string Compile(Action<Plchip_PXX_Target_TargetFunctionInfo> setup, out string log)
        {
            LDData project;
            Target target = P13;
            setup(NewProject(target, out project));
            // A new GUID on every call gives each compile its own output path, so no run can read
            // another run's .c file. ChangeExtension below swaps .ezl for .c in the same temp
            // folder.
            project.FileName = Path.Combine(Path.GetTempPath(), "vvdev" + Guid.NewGuid().ToString("N") + ".ezl");
            // The generator is cast to its concrete type so that its LogOut can be read after
            // Compile runs.
            var generator = (LDVerify.Compile.GenerateTargetCode)new CalleLixDll().GetCompileCode(project, target);
            int result = new LDVerifyDllCompile().Compile(project, generator);
            // The log is taken before the result check, so a failed compile still passes back the
            // generator's messages, which the failure tests search.
            log = generator.LogOut;
            string c = Path.ChangeExtension(project.FileName, ".c");
            // On a nonzero result, null is returned without touching the .c path. Callers treat
            // null as a failed compile and show the log in the assertion.
            if (result != 0) return null;
            string code = File.ReadAllText(c);
            // The .c file is deleted after it has been read, so repeated runs do not leave
            // generated files behind.
            File.Delete(c);
            return code;
        }

        [Fact]
        public void Compile_WritesEachConfiguredDevicesInitAndIo()
        {
            // The callback stores the project's info here so that assertions after the compile can
            // inspect the same settings and variables.
            Plchip_PXX_Target_TargetFunctionInfo info = null;
            string log;
            string code = Compile(i =>
            {
                info = i;
                Add(info, "UART2", "UartPropertiesForm", "comboBoxBaudRate", "19200");
                AddAnalogInput(info, "AI1", "AO0");
                AddTimerChannel(info, "Free Running Timer");
                Add(info, "SPI1", "SPIPropertiesForm");
                // The MCP3204 is placed on SPI1 with GPIO7 as its chip select, and channel 0 is
                // enabled and bound to a variable named Pressure.
                AddSpiChip(info, "MCP3204", "AnalogChannelDevicePropertiesForm", "GPIO7", f =>
                {
                    Find<CheckBox>(f, "checkBoxCh0Enabled").Checked = true;
                    Find<TextBox>(f, "textBoxCH0VarName").Text = "Pressure";
                });
                // The arguments after the form name are control and value pairs: frequency 500 and
                // channel PWM1 checked. These pairs lead to the expected PwmInit(1, 500) and
                // PwmDeInit(1) lines below.
                Add(info, "PWM", "InternalPwmPropertiesForm", "numericUpDownFrequency", "500", "checkedListBoxPwmChannels", "PWM1");
            }, out log);
            Assert.True(code != null, log);
            // No step here adds a GPIO device, yet the IN0 read and OUT0 write are still expected
            // in the output.
            Assert.Contains("IN0 = EZ_GPIO_Read(0);", code);
            Assert.Contains("EZ_GPIO_Write(8, OUT0);", code);
            Assert.Contains("DrvApi_UartInit(", code);
            Assert.Contains(",19200,", code);
            Assert.Contains("DrvApiOpen(\"plchip_pxx_analog\", 0);", code);
            // The analog channel numbers follow the names given above: AI1 is read from channel 1
            // and AO0 is written to channel 0, both on descriptor 0.
            Assert.Contains("DrvApi_io_PLCHIP_Pxx_analog_ReadAdc(fdDevices[0], 1, &AI1);", code);
            Assert.Contains("DrvApi_io_PLCHIP_Pxx_analog_WriteDac(fdDevices[0], 0, AO0);", code);
            // The MCP3204 uses descriptor 1, and its config name ends in _1_7, the same numbers as
            // the SPI1 bus and the GPIO7 chip select chosen above.
            Assert.Contains("DrvApi_mcp3204_ReadAdc(fdDevices[1], &sspDevCfg_mcp3204_1_7, 0, &Pressure);", code);
            Assert.Contains("EZLadder_TimerCounter_Init(", code);
            Assert.Contains("EZLadder_PwmInit(1, 500);", code);
            Assert.Contains("EZLadder_PwmDeInit(1);", code);
            // The checked list item is stored as the setting text, and a ladder variable with the
            // same name is created.
            Assert.Equal("PWM1", info.DeviceSettings["PWM"]["PwmChannels"]);
            Assert.NotNull(LDData.VarDef_FindName(info, "PWM1"));
        }

        [Fact]
        public void DevicesWithoutADialog_AreAdded_AndWriteTheirCode()
        {
            string log;
            string code = Compile(info =>
            {
                // A null form name is used for devices that are added without a properties dialog.
                foreach (string device in new[] { "Keypad", "RTC", "SD Card" })
                    Add(info, device, null);
            }, out log);
            Assert.True(code != null, log);
            Assert.Contains("EZLadderKeypad_Init();", code);
            Assert.Contains("EZLadder_InitRtcFd(", code);
            Assert.Contains("sdFatFs = EZLadder::FS::EZ_FS::SdInit();", code);
        }

        [Fact]
        public void Compile_ADeviceWithoutItsSettings_FailsAndSaysWhich()
        {
            string log;
            Assert.Null(Compile(info =>
            {
                Add(info, "UART2", "UartPropertiesForm");
                Add(info, "Serial Print", "SerialPrintPropertiesForm", "checkedListBoxUarts", "UART2");
                // The Uarts key is removed after the dialog has stored it. This leaves a selected
                // device with a missing value, and the compile must then fail with a log line
                // naming both the key and the device.
                info.DeviceSettings["Serial Print"].Remove("Uarts");
            }, out log));
            Assert.Contains("ERROR Uarts not found for Serial Print", log);
        }

        [Fact]
        public void Compile_OptiCAN_WritesTheBuiltInRegistersTheDialogAskedFor()
        {
            string log;
            string code = Compile(info =>
            {
                Add(info, "CAN1", null);
                // Only register 189 is changed here (to C), and node ID 5 is set. The expected
                // table shows 189 with 0x44 while 190 and 191 keep 0x40, and the 5 appears in the
                // last field of the 255 entry.
                Add(info, "OptiCAN", "OptiCANPropertiesForm", "comboBoxInterfaces", "CAN1", "textBoxNodeId", "5", "comboBoxOptiCAN_189", "C");
            }, out log);
            Assert.True(code != null, log);
            Assert.Contains("{189,0x44,0,0},{190,0x40,0,0},{191,0x40,0,0},", code);
            Assert.Contains("{255,0x80,0,5},};", code);
        }

        [Fact]
        public void Compile_OptiCAN_WithoutABuiltInRegisterSetting_Fails()
        {
            string log;
            Assert.Null(Compile(info =>
            {
                Add(info, "CAN1", null);
                Add(info, "OptiCAN", "OptiCANPropertiesForm", "comboBoxInterfaces", "CAN1", "textBoxNodeId", "5");
                // Removing one register key from an otherwise valid OptiCAN setup must stop the
                // compile, and the log must name that register.
                info.DeviceSettings["OptiCAN"].Remove("OptiCAN_189");
            }, out log));
            Assert.Contains("OptiCAN Register 189 not found for this node", log);
        }

        [Fact]
        public void Compile_I2cEeprom_OpensItOnItsI2cBus()
        {
            string log;
            string code = Compile(info =>
            {
                Add(info, "I2C1", null);
                // The EEPROM's bus combo box selects I2C1, which was added one line earlier with
                // no dialog.
                Add(info, "24LC256", "I2CPropertiesForm", "comboBoxBus", "I2C1");
            }, out log);
            Assert.True(code != null, log);
            // The bus is opened into its own descriptor table, and the EEPROM init then receives
            // both its device descriptor and the bus descriptor.
            Assert.Contains("fdBusDevices[0] = DrvApiOpen(\"i2c\", 0);", code);
            Assert.Contains("DrvApi_EEpromI2cInit(fdDevices[0],fdBusDevices[0]);", code);
        }

        [Fact]
        public void Compile_J1939_KeepsTheBracesBalanced()
        {
            string log;
            string code = Compile(info =>
            {
                Add(info, "CAN1", null);
                // The steps run in order: Add on the J1939 form opens the add-interface form, CAN1
                // is chosen and confirmed there, and OK then closes the J1939 form.
                AddDevice(info, "J1939", ui => ui
                    .On("J1939PropertiesForm", f => Dialogs.Click(f, "buttonAdd"))
                    .On("J1939AddInterfaceForm", f => { Find<ComboBox>(f, "comboBoxCanPort").Text = "CAN1"; Dialogs.Click(f, "buttonOK"); })
                    .On("J1939PropertiesForm", f => Dialogs.Click(f, "buttonOK")));
            }, out log);
            Assert.True(code != null, log);
            Assert.Contains("J1939::EZLadder_J1939StartTask();", code);
            // Equal counts of { and } over the whole output, string text included, show that no
            // block is left open. They do not check that the braces nest in the right order.
            Assert.Equal(code.Count(c => c == '{'), code.Count(c => c == '}'));
        }

        [Fact]
        public void Device_MissingRequiredValue_IsRefused()
        {
            LDData project;
            var info = NewProject(P13, out project);
            Add(info, "CAN1", null);
            Dialogs ui = null;
            // The script is kept in ui so its messages can be read afterwards. OK with no Node ID
            // raises a message, Answer(OK) dismisses it, and the form stays open until the second
            // step cancels it.
            AddDevice(info, "OptiCAN", d => (ui = d)
                .On("OptiCANPropertiesForm", f => { Set(f, "comboBoxInterfaces", "CAN1"); Dialogs.Click(f, "buttonOK"); })
                .Answer(DialogResult.OK)
                .On("OptiCANPropertiesForm", f => Dialogs.Click(f, "buttonCancel")));
            Assert.Equal("Please set the Node ID", ui.Messages.Single());
            // After the cancel, the device must not remain selected.
            Assert.False(info.PlchipConfig.IsDeviceSelected("OptiCAN"));
        }

        [Fact]
        public void VersaCloud_InterfaceIsAddedThroughTheAddInterfaceDialog()
        {
            LDData project;
            var info = NewProject(P13, out project);
            Add(info, "UART2", "UartPropertiesForm");
            Add(info, "Cellular", "CellularPropertiesForm", "comboBoxInterfaces", "UART2", "comboBoxCellPowerGpioPin", "GPIO9");
            // The first OK on the add-interface form is pressed with nothing chosen. After the
            // refusal message is answered, Cellular is picked, and the CoAP form is then given a
            // custom server with the default-server box cleared.
            Dialogs steps = AddDevice(info, "VersaCloud", ui => ui
                .On("CoAPPropertiesForm", f => Dialogs.Click(f, "buttonAddInterface"))
                .On("CoAPAddInterfaceForm", f => Dialogs.Click(f, "buttonOK"))
                .Answer(DialogResult.OK)
                .On("CoAPAddInterfaceForm", f => { Find<ComboBox>(f, "comboBoxInterface").Text = "Cellular"; Dialogs.Click(f, "buttonOK"); })
                .On("CoAPPropertiesForm", f => { Set(f, "checkBoxVersaCloud_CoapUseDefaultServer", "False"); Set(f, "textBoxVersaCloud_CoapServer", "coap.example"); Dialogs.Click(f, "buttonOK"); }));
            // OK with no interface chosen is refused, and the dialog stays open.
            Assert.Equal("ERROR Invalid Device", steps.Messages.Single());
            DeviceSetting cloud = info.DeviceSettings["VersaCloud"];
            // The interface picked in the add dialog is stored under the Interfaces key of the
            // VersaCloud setting.
            Assert.Equal("Cellular", cloud["Interfaces"]);
            Assert.Equal("coap.example", cloud["VersaCloud_CoapServer"]);
            Assert.Equal("False", cloud["VersaCloud_CoapUseDefaultServer"]);
        }

        [Fact]
        public void SpiChip_RemovedFromTheList_FreesItsSettingsVariableAndChipSelect()
        {
            LDData project;
            var info = NewProject(P13, out project);
            Add(info, "SPI1", "SPIPropertiesForm");
            // GPIO5 becomes the thermocouple's chip select, and Oven becomes its variable name.
            AddSpiChip(info, "MAX31855", "Max31855PropertiesForm", "GPIO5", f => Find<TextBox>(f, "textBoxVarName").Text = "Oven");
            Reopen(info, "MAX31855", ui => ui.On("SPIDeviceListPropertiesForm", f =>
            {
                Find<ListView>(f, "listViewDevices").Items[0].Selected = true;
                Dialogs.Click(f, "buttonRemove");
                Dialogs.Click(f, "buttonOK");
            }));
            // The removed chip's variable setting key combines the device, bus 1 and chip select
            // 5. The key, the variable and the chip-select pin must all be released.
            Assert.False(info.DeviceSettings["MAX31855"].ContainsKey("MAX31855_1_5_Var"));
            Assert.Null(LDData.VarDef_FindName(info, "Oven"));
            Assert.False(info.PlchipConfig.IsDeviceSelected("GPIO5"));
        }

        /// <summary>
        /// Each row gives the device, its form, control and value pairs, then the setting key and
        /// value to check. Reopening checks only the last pair.
        /// </summary>
        public static IEnumerable<object[]> Devices()
        {
            // device, dialog, control → value pairs, then the setting key and value expected.
            yield return new object[] { "UART1", "UartPropertiesForm", new[] { "comboBoxParity", "Even", "comboBoxBaudRate", "19200" }, "BaudRate", "19200" };
            yield return new object[] { "LCD", "LcdPropertiesForm", new[] { "comboBoxLcdController", "HD44780", "numericUpDownRows", "2" }, "Rows", "2" };
            yield return new object[] { "Serial Print", "SerialPrintPropertiesForm", new[] { "checkedListBoxUarts", "UART2", "numericUpDownUART2_BufferSize", "512" }, "UART2_BufferSize", "512" };
            yield return new object[] { "QEI", "PLCHIP_Pxx_qeiPropertiesForm", new[] { "checkBoxQEI_InvertDir", "True", "textBoxQEI_MaxPos", "1000" }, "QEI_MaxPos", "1000" };
            yield return new object[] { "OptiCAN", "OptiCANPropertiesForm", new[] { "comboBoxInterfaces", "CAN1", "textBoxNodeId", "5" }, "NodeId", "5" };
            yield return new object[] { "Modbus Master", "ModbusMasterPropertiesForm", new[] { "checkedListBoxInterfaces", "UART2", "numericUpDownUART2_ResponseTimeout", "250" }, "UART2_ResponseTimeout", "250" };
            yield return new object[] { "Modbus Slave", "ModbusSlavePropertiesForm", new[] { "checkedListBoxInterfaces", "UART2", "numericUpDownUART2_SlaveID", "7" }, "UART2_SlaveID", "7" };
            yield return new object[] { "PLCHIP_Pxx_eeprom", "PLCHIP_Pxx_eepromPropertiesForm", new[] { "numericUpDownNumRetenBytes", "64" }, "NumRetenBytes", "64" };
            // For 24LC256 the checked setting is Bus, while reopening checks the last pair,
            // NumRetenBytes = 128. So the checked key and the control read back can differ.
            yield return new object[] { "24LC256", "I2CPropertiesForm", new[] { "comboBoxBus", "I2C1", "numericUpDownNumRetenBytes", "128" }, "Bus", "I2C1" };
            yield return new object[] { "FM24XXX", "RamtronFmPropertiesForm", new[] { "comboBoxBus", "I2C1", "comboBoxPartNumber", "FM24V10", "numericUpDownDeviceSelect", "3" }, "PartNumber", "FM24V10" };
            yield return new object[] { "GPS", "GPSPropertiesForm", new[] { "comboBoxInterface", "UART1" }, "Interface", "UART1" };
            yield return new object[] { "Cellular", "CellularPropertiesForm", new[] { "comboBoxInterfaces", "UART2", "comboBoxCellPowerGpioPin", "GPIO9" }, "CellPowerGpioPin", "GPIO9" };
            yield return new object[] { "SPI1", "SPIPropertiesForm", new[] { "numericUpDownMaxClkRate", "2000" }, "MaxClkRate", "2000" };
        }

        [Theory]
        [MemberData(nameof(Devices))]
        public void Device_SettingsAreKept_AndShownOnReopen(string device, string dialog, string[] values, string key, string expected)
        {
            LDData project;
            var info = NewProject(P13, out project);
            // UART2, CAN1 and I2C1 are added first so that devices that pick an interface or bus
            // find them in their combo or list boxes.
            Add(info, "UART2", "UartPropertiesForm");
            Add(info, "CAN1", null);
            Add(info, "I2C1", null);
            Add(info, device, dialog, values);
            Assert.Equal(expected, info.DeviceSettings[device][key]);
            string shown = null;
            Reopen(info, device, ui => ui.On(dialog, f =>
            {
                // values[Length - 2] is the last control name. For UART1 this is comboBoxBaudRate,
                // whose shown value must be 19200.
                Control c = f.Controls.Find(values[values.Length - 2], true).Single();
                // A NumericUpDown is read by its numeric Value, a CheckedListBox by its checked
                // items joined with commas, and any other control by its Text.
                shown = c is NumericUpDown ? ((NumericUpDown)c).Value.ToString() : c is CheckedListBox ? string.Join(",", ((CheckedListBox)c).CheckedItems.Cast<string>()) : c.Text;
                // Cancel closes the reopened dialog so that reading it back does not store the
                // settings again.
                Dialogs.Click(f, "buttonCancel");
            }));
            Assert.Equal(values[values.Length - 1], shown);
        }
    }
}
