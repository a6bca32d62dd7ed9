/*
 * Generates the C source that sets up and closes Modbus client transports on each interface named
 * in the device's comma-separated "Interfaces" setting. It also shows the properties dialog and
 * releases interfaces when the device is removed. WriteGlobalVarDefs declares one
 * `modbusMasterTransport_<interface>` pointer per entry. WriteLdMainStartInit assigns serial
 * clients to the Uart entries, WriteLDEndLadderScan assigns the Ethernet client after a scan, and
 * WriteLDStop_ResetCode closes both kinds. These methods build the same variable names from the
 * interface text, so their naming must stay in step. Any missing setting is logged and the method
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using LDVerify.Compile;
using LdHelper;

using Telvotec.LDDLL;
using Telvotec.Collections;
using Telvotec.Communications;

using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;

using Device = VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Device;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Device whose emitted code creates Modbus clients (`modbusSerialInitClient`,
    /// `modbusTcpInitClient`) rather than servers.
    /// </summary>
    class ModbusMaster : Device
    {
        public ModbusMaster(PlchipDevice plchipDevice) : base(plchipDevice) { }

        #region Standard Plchip Functions

        /// <summary>
        /// Returns true only when the form closes with OK. Any other dialog result returns false.
        /// </summary>
        internal static Boolean DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            ModbusMasterPropertiesForm form = new ModbusMasterPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // Settings are read under the fixed name "Modbus Master", not under plchipDevice.Name
            // as the other methods do. Without them, or without an "Interfaces" key, nothing is
            // written and false is returned.
            DeviceSetting propSettings = generateTargetCode.DeviceSettings.GetProperties("Modbus Master");

            if (propSettings != null && propSettings.ContainsKey("Interfaces"))
            {
                // The base declarations are written before the transport variables, and a base
                // failure stops here.
                if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
                {
                    return false;
                }

                string interfacesString = propSettings["Interfaces"];
                // Entries are used verbatim in identifiers. For example, "Uart1,Ethernet" yields
                // `modbusMasterTransport_Uart1` and `modbusMasterTransport_Ethernet`.
                string[] interfaces = interfacesString.Split(',');
                for (int i = 0; i < interfaces.Length; i++)
                {
                    generateTargetCode.Write(string.Format("void *modbusMasterTransport_{0};", interfaces[i]));
                }
                return true;
            }

            generateTargetCode.WriteLogOut("ERROR finding properties for ModbusMaster, check project settings");
            return false;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            DeviceSetting settings = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (settings == null)
            {
                generateTargetCode.WriteLogOut(String.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                return false;
            }

            PlchipDevices plchipDevices = new PlchipDevices();
            // Turns the interface list into devices drawn from the selected devices. Only those
            // whose names start with "Uart" are initialized in this method.
            plchipDevices.Parse(generateTargetCode, settings["Interfaces"], deviceTypeList.plchipConfig.selectedPlchipDevices);

            for (int i = 0; i < plchipDevices.Count; i++)
            {
                PlchipDevice plchipDev = plchipDevices.Values[i];

                // The prefix test ignores case, so "UART1" and "Uart1" both qualify. The stop
                // code likewise matches "UART" without regard to case.
                if (plchipDev.Name.StartsWith("Uart", StringComparison.OrdinalIgnoreCase))
                {
                    DeviceSetting uartSettings = generateTargetCode.DeviceSettings.GetProperties(plchipDev.Name);
                    if (uartSettings == null)
                    {
                        generateTargetCode.WriteLogOut(String.Format("ERROR Finding Uart settings Modbus Master Interface {0}", plchipDev.Name));
                        return false;
                    }

                    // Position of this UART in the "Bus" device list, emitted as the index into
                    // `fdBusDevices`.
                    Int32 busIndex = deviceTypeList["Bus"].IndexOfKey(plchipDev.Name);

                    string responseTimeout;
                    // Per-interface setting. A missing or invalid timeout aborts the whole init,
                    // so later interfaces are not written either.
                    if (!GetSetting(settings, plchipDev, "ResponseTimeout", out responseTimeout))
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid Response Timeout for Modbus Master Interface {0}", plchipDev.Name));
                        return false;
                    }

                    string strRtu;
                    if (!GetSetting(settings, plchipDev, "RTU", out strRtu))
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid RTU/ASCII for Modbus Master Interface {0}", plchipDev.Name));
                        return false;
                    }

                    // `true.ToString()` is "True", so only that exact text selects RTU. Any other
                    // value, including "true", gives ASCII.
                    Modbus.ModbusSerialMode modbusSerialMode = (strRtu == true.ToString()) ? Modbus.ModbusSerialMode.RTU : Modbus.ModbusSerialMode.ASCII;

                    // Substring(4) drops the four-character "Uart" prefix to get the port number.
                    // For example, Uart1 with timeout 500, bus index 2 and baud 9600 emits
                    // `modbusMasterTransport_Uart1 = modbusSerialInitClient(500,<mode
                    // value>,fdBusDevices[2],1,9600);`.
                    generateTargetCode.Write(string.Format("modbusMasterTransport_{5} = modbusSerialInitClient({0},{1},fdBusDevices[{2}],{3},{4});", responseTimeout, (uint)modbusSerialMode, busIndex, plchipDev.Name.Substring(4), uartSettings["BaudRate"], plchipDev.Name));
                }
            }

            // Non-Uart interfaces are skipped here because Ethernet is set up in
            // WriteLDEndLadderScan.
            return true;
        }

        internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {
            // Code is emitted only in the post phase (pre false).
            if (!pre)
            {
                DeviceSetting settings = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);

                string interfacesString = null;
                string responseTimeoutString = null;

                if (settings.ContainsKey("Interfaces") == true)
                {
                    interfacesString = settings["Interfaces"];
                }
                // Case-sensitive substring test on the raw list.
                if (interfacesString != null && interfacesString.Contains("Ethernet"))
                {
                    if (!GetSetting(settings, "Ethernet", "ResponseTimeout", out responseTimeoutString))
                    {
                        generateTargetCode.WriteLogOut("Invalid Response Timeout for Modbus Master Interface Ethernet");
                        return false;
                    }

                    // Produces `if(__nEzEndLdScanReturn == 1 || __nEzEndLdScanReturn == 3)
                    // modbusMasterTransport_Ethernet = modbusTcpInitClient(<timeout>);`, so the
                    // client is created only for those two scan return values.
                    generateTargetCode.Write(String.Format("if(__nEzEndLdScanReturn == {0} || __nEzEndLdScanReturn == {1}) modbusMasterTransport_{3} = modbusTcpInitClient({2});", 1u, 3u, responseTimeoutString, "Ethernet"));
                }
            }
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            DeviceSetting settings = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);

            if (settings == null)
            {
                generateTargetCode.WriteLogOut(String.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
                return false;
            }

            // Find the transport info if it exists....
            String strInterfaces = null;
            if (settings.ContainsKey("Interfaces") == true)
            {
                strInterfaces = settings["Interfaces"];
            }
            if (strInterfaces != null)
            {
                // Each raw entry names the variable to close, matching the declaration from
                // WriteGlobalVarDefs.
                String[] vals = strInterfaces.Split(',');
                for (int i = 0; i < vals.Length; i++)
                {
                    // Case-insensitive, matching the init code: "Uart1" and "UART1" both get a
                    // serial close.
                    if (vals[i].IndexOf("UART", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        generateTargetCode.Write(string.Format("modbusSerialCloseClient(modbusMasterTransport_{0});", vals[i]));
                    }

                    // Case-sensitive, unlike the UART test above.
                    if (vals[i].Contains("Ethernet"))
                    {
                        generateTargetCode.Write(string.Format("modbusTcpCloseClient(modbusMasterTransport_{0});", vals[i]));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// When only asked whether deletion is allowed, it always says yes and changes nothing.
        /// </summary>
        internal static Boolean RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
        {
            if (checkOkDeleteOnly)
                return true;

            if (targetFunctionInfo.DeviceSettings.ContainsKey(plchipDevice.Name))
            {
                DeviceSetting settings = targetFunctionInfo.DeviceSettings[plchipDevice.Name];
                if (settings.ContainsKey("Interfaces"))
                {
                    string Interfaces = settings["Interfaces"];
                    if (String.IsNullOrEmpty(Interfaces) == false)
                    {
                        PlchipDevices plchipDevices = new PlchipDevices();
                        // Parsed without a code generator, since no code is being written here.
                        plchipDevices.Parse(null, Interfaces, plchipConfig.selectedPlchipDevices);
                        foreach (KeyValuePair<String, PlchipDevice> pair in plchipDevices)
                        {
                            // Each interface's settings are deleted from this device's settings,
                            // and the interface is dropped from inUseDevices.
                            DeleteSettings(settings, pair.Value);

                            plchipConfig.inUseDevices.Remove(pair.Key);
                        }
                    }
                }
            }
            // Every path returns true, including when the device has no settings or no interfaces.
            return true;
        }
        #endregion

    }
}
