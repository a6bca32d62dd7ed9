/*
 * Generates the C source that starts and stops a Modbus server on the interfaces in the device's
 * comma-separated "Interfaces" setting. It also shows the properties dialog and releases
 * interfaces on removal. WriteLdMainStartInit emits a serial server init for each Uart interface,
 * and WriteLDEndLadderScan emits a TCP server init after a scan when Ethernet is listed.
 * WriteLDStop_ResetCode emits the matching closes. Unlike the client side, no per-interface
 * variable is declared, and every init passes `&modbusSlaveTargetData`. A missing setting is
 * logged and the method returns false.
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

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Device whose emitted code runs Modbus servers (`modbusSerialInitServer`,
    /// `modbusTcpInitServer`).
    /// </summary>
    class ModbusSlave : Device
    {
        public ModbusSlave(PlchipDevice plchipDevice) : base(plchipDevice) { }

        #region Standard Plchip Functions

        /// <summary>
        /// True only when the form closes with OK.
        /// </summary>
        internal static Boolean DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            ModbusSlavePropertiesForm form = new ModbusSlavePropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return true;
            }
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
            plchipDevices.Parse(generateTargetCode, settings["Interfaces"], deviceTypeList.plchipConfig.selectedPlchipDevices);

            // Reassigned for each UART from its position in the "Bus" list before use.
            Int32 busIndex = -1;

            for (int i = 0; i < plchipDevices.Count; i++)
            {
                PlchipDevice plchipDev = plchipDevices.Values[i];

                // Case-insensitive prefix test, so "UART2" qualifies as well.
                if (plchipDev.Name.StartsWith("Uart", StringComparison.OrdinalIgnoreCase))
                {
                    DeviceSetting uartSettings = generateTargetCode.DeviceSettings.GetProperties(plchipDev.Name);
                    if (uartSettings == null)
                    {
                        generateTargetCode.WriteLogOut(String.Format("ERROR Finding Uart settings Modbus Slave Interface {0}", plchipDev.Name));
                        return false;
                    }

                    busIndex = deviceTypeList["Bus"].IndexOfKey(plchipDev.Name);

                    string slaveID;
                    // SlaveID, RTU and PktTxDelay are per-interface settings. The first one
                    // missing aborts the whole init.
                    if (!GetSetting(settings, plchipDev, "SlaveID", out slaveID))
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid SlaveID for Modbus Slave Interface {0}", plchipDev.Name));
                        return false;
                    }

                    string strRtu;
                    if (!GetSetting(settings, plchipDev, "RTU", out strRtu))
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid RTU/ASCII for Modbus Slave Interface {0}", plchipDev.Name));
                        return false;
                    }

                    string pktTxDelay;
                    if (!GetSetting(settings, plchipDev, "PktTxDelay", out pktTxDelay))
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid Packet Transmit Delay for Modbus Slave Interface {0}", plchipDev.Name));
                        return false;
                    }

                    // Only the exact text "True" selects RTU. Anything else selects ASCII.
                    Modbus.ModbusSerialMode modbusSerialMode = (strRtu == true.ToString()) ? Modbus.ModbusSerialMode.RTU : Modbus.ModbusSerialMode.ASCII;

                    // The bus descriptor comes last here, unlike the client call. For example,
                    // Uart1 with slave ID 1, baud 9600, delay 5 and bus index 2 emits
                    // `modbusSerialInitServer(1,<mode
                    // value>,1,9600,5,&modbusSlaveTargetData,fdBusDevices[2]);`.
                    generateTargetCode.Write(String.Format("modbusSerialInitServer({0},{1},{2},{3},{4},&modbusSlaveTargetData,fdBusDevices[{5}]);", slaveID, (uint)modbusSerialMode, plchipDev.Name.Substring(4), uartSettings["BaudRate"], pktTxDelay, busIndex));
                }
            }

            return true;
        }

        internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {

            // Code is emitted only in the post phase.
            if (!pre)
            {
                DeviceSetting settings = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);

                string interfacesString = null;

                if (settings.ContainsKey("Interfaces") == true)
                {
                    interfacesString = settings["Interfaces"];
                }

                if (interfacesString != null && interfacesString.Contains("Ethernet"))
                {
                    // The socket count is read directly from the key "Ethernet_NumTcpSockets"
                    // rather than through GetSetting.
                    if (settings.ContainsKey("Ethernet_NumTcpSockets") == false)
                    {
                        generateTargetCode.WriteLogOut(String.Format("Invalid Number of TCP Sockets for Modbus Slave Interface {0}", plchipDevice.Name));
                        return false;
                    }

                    // The server starts only when `__nEzEndLdScanReturn` is 1 or 3, with the
                    // configured socket count as its first argument.
                    generateTargetCode.Write(String.Format("if(__nEzEndLdScanReturn == {0} || __nEzEndLdScanReturn == {1}) modbusTcpInitServer({2},&modbusSlaveTargetData);", 1u, 3u, settings["Ethernet_NumTcpSockets"]));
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

            String strInterfaces = null;
            if (settings.ContainsKey("Interfaces") == true)
            {
                strInterfaces = settings["Interfaces"];
            }

            if (strInterfaces != null)
            {
                // Case-insensitive match on the whole list, so "Uart1" and "UART1" entries both
                // trigger the serial close.
                if (strInterfaces.IndexOf("Uart", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Emitted once whatever the number of Uart entries, since the server close
                    // takes no interface argument.
                    generateTargetCode.Write(string.Format("modbusSerialCloseServer();"));
                }

                // Case-sensitive, unlike the Uart test above.
                if (strInterfaces.Contains("Ethernet"))
                {
                    generateTargetCode.Write(string.Format("modbusTcpCloseServer();"));
                }
            }

            return true;
        }

        internal static Boolean RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
        {
            // Deletion is always allowed, and nothing is changed during the check.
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
                        plchipDevices.Parse(null, Interfaces, plchipConfig.selectedPlchipDevices);
                        foreach (KeyValuePair<String, PlchipDevice> pair in plchipDevices)
                        {
                            // Each listed interface's settings are removed from this device, and
                            // the interface is dropped from inUseDevices.
                            DeleteSettings(settings, pair.Value);

                            plchipConfig.inUseDevices.Remove(pair.Key);
                        }
                    }
                }
            }
            // Returns true on every path, even when no settings or interfaces exist.
            return true;
        }
        #endregion
    }
}
