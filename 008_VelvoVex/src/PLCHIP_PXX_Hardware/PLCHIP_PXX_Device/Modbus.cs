/*
 * Generates C declarations, start-up and shutdown code for a Modbus master and a Modbus slave over
 * UART and Ethernet interfaces, and shows their property dialogs and handles their removal. Both
 * read a comma-separated "Interfaces" setting. UART entries get a serial client or server built
 * from their bus index, port number and baud rate, and Ethernet entries get a TCP client or
 * server. For the master, WriteGlobalVarDefs declares one modbusMasterTransport_ pointer per
 * entry, which WriteLdMainStartInit assigns and WriteLDStop_ResetCode closes, so all three must
 * produce the same interface names. RemoveDevice deletes each listed interface's settings and
 * takes it out of the in-use set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using LDVerify.Compile;
using Telvotec.EZLadder.Framework;
using Telvotec.LDDLL;
using Telvotec.Util;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class Modbus
    {
        public Modbus()
        {

        }

        /// <summary>
        /// Register formats for the master, each carrying its display text in a StringValue
        /// attribute.
        /// </summary>
        public enum ModbusMasterRegisterType
        {
            [StringValue("16 Bit")]
            Bit16,
            [StringValue("32 Bit LSB")]
            Bit32Lsb,
            [StringValue("32 Bit MSB")]
            Bit32Msb
        };
        /// <summary>
        /// Rtu is 1 and Ascii follows as 2; these numbers reach the generated init calls through
        /// the (uint) cast.
        /// </summary>
        internal enum ModbusSerialMode
        {
            Rtu=1,
            Ascii
        }
    }

    public class ModbusMaster : Device 
    {
        public ModbusMaster (PlchipDevice plchipDevice) :base( plchipDevice)
        { 
        }

        /// <summary>
        /// Returns true only if the master properties dialog closes with OK.
        /// </summary>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.ModbusMasterPropertiesForm ethernetPropertiesForm = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.ModbusMasterPropertiesForm(plchipConfig, deviceSetting, plchipDevice);

            if (ethernetPropertiesForm.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            String [] interfaces;

            // Settings are looked up under the fixed name "Modbus Master", while the other master
            // methods use plchipDevice.Name.
            DeviceSetting properties = generateTargetCode.DeviceSettings.GetProperties ("Modbus Master");
            // This check runs before the base call, so a missing settings entry or Interfaces key
            // writes nothing at all.
            if (properties == null || properties.ContainsKey ("Interfaces") == false)
            {
                generateTargetCode.WriteLogOut ("ERROR finding properties for ModbusMaster, check project settings");
                return false;
            }

            if (base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index) != true)
                return false;
          
            // Entries are used exactly as written. "Uart1,Ethernet" declares
            // modbusMasterTransport_Uart1 and modbusMasterTransport_Ethernet, and these must equal
            // the names that start-up assigns.
            interfaces = properties["Interfaces"].Split(',');            
            
          
            for (int i = 0; i < interfaces.Length; i++)
                generateTargetCode.Write (string.Format("void *modbusMasterTransport_{0};", interfaces [i]));
            
            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Emits one client initialisation per listed interface. Entries that start with
            // neither Uart nor Ethernet produce no code, and the first missing setting aborts with
            // false.
            DeviceSetting properties = ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);
            DeviceSetting ifSettings;
            PlchipDevice ifDevice;
            string responseTimeout, rtuMode;
            Modbus.ModbusSerialMode mode;
            PlchipDevices interfaceDevices = new PlchipDevices();

            if (properties == null)
            {
                generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                return false;
            }

            // Parse resolves the names in Interfaces to the selected PlchipDevice objects that the
            // loop walks.
            interfaceDevices.Parse (generateTargetCode, properties["Interfaces"], deviceTypeList.plchipConfig.selectedPlchipDevices);

            for(int i =0; i < interfaceDevices.Count; i++)
            {
                ifDevice = interfaceDevices.Values[i];                

                if (ifDevice.Name.StartsWith("Uart", StringComparison.OrdinalIgnoreCase))
                {
                    ifSettings = ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(ifDevice.Name);
                    if (ifSettings == null)
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR Finding Uart settings Modbus Master Interface {0}", ifDevice.Name));
                        return false;
                    }
                    // The interface's position in the Bus device list is its index into the
                    // generated fdBusDevices array.
                    int fdBusDeviceIndex = deviceTypeList["Bus"].IndexOfKey (ifDevice.Name);
                    // The timeout and the RTU flag are read per interface from the master's own
                    // settings, not from the UART's.
                    if (GetSetting(properties, ifDevice, "ResponseTimeout", out responseTimeout)==false)
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid Response Timeout for Modbus Master Interface {0}", ifDevice.Name));
                        return false;
                    }
                    if (GetSetting(properties, ifDevice, "RTU", out rtuMode)==false)
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid RTU/ASCII for Modbus Master Interface {0}", ifDevice.Name));
                        return false;
                    }
                    // Any RTU value other than "True", in any case, selects ASCII; "False" gives
                    // mode 2.
                    mode = rtuMode.Equals (bool.TrueString, StringComparison.OrdinalIgnoreCase) ? Modbus.ModbusSerialMode.Rtu:Modbus.ModbusSerialMode.Ascii;
                    // For Uart2 at bus index 0, with timeout 100, RTU true and baud 9600, this
                    // writes modbusMasterTransport_Uart2 =
                    // modbusSerialInitClient(100,1,fdBusDevices[0],2,9600); Substring(4) drops the
                    // four letters of "Uart" and leaves the port number.
                    generateTargetCode.Write (string.Format("modbusMasterTransport_{5} = modbusSerialInitClient({0},{1},fdBusDevices[{2}],{3},{4});"
                                                                                        , responseTimeout
                                                                                        ,(uint) mode
                                                                                        , fdBusDeviceIndex
                                                                                        , ifDevice.Name.Substring (4)
                                                                                        ,ifSettings["BaudRate"]
                                                                                        ,ifDevice.Name));

                }
                else if (ifDevice.Name.StartsWith("Ethernet", StringComparison.OrdinalIgnoreCase))
                {
                    // Ethernet has one timeout, looked up under the literal "Ethernet" rather than
                    // through the device object.
                    if (GetSetting (properties, "Ethernet", "ResponseTimeout", out responseTimeout)==false)
                    {
                        generateTargetCode.WriteLogOut("Invalid Response Timeout for Modbus Master Interface Ethernet");
                        return false;
                    }

                    // The assigned variable is always modbusMasterTransport_Ethernet, whatever the
                    // device's exact name.
                    generateTargetCode.Write(string.Format("modbusMasterTransport_{0} = modbusTcpInitClient({1});", "Ethernet", responseTimeout));

                }
            }           
            return true;
        }
        internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {   
            // The master emits nothing around the ladder scan, whether pre is true or false.
            return true;
        }
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            DeviceSetting properties = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (properties == null)
            {
                generateTargetCode.WriteLogOut(string.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
                return false;
            }
            // Unlike WriteGlobalVarDefs, a missing Interfaces key is not an error here; it just
            // leads to no close calls.
            String interfaces = null;
            if (properties.ContainsKey("Interfaces")) 
                interfaces = properties["Interfaces"];            
            if (interfaces != null)
            {
                String[] ifNames = interfaces.Split(',');
                for (int i = 0; i < ifNames.Length; i++)
                {
                    // The "UART" match ignores case, as start-up does when it matches "Uart".
                    if (ifNames[i].IndexOf("UART", StringComparison.OrdinalIgnoreCase) >= 0)
                        generateTargetCode.Write(string.Format("modbusSerialCloseClient(modbusMasterTransport_{0});", ifNames[i]));
                    // Ethernet is matched with case-sensitive Contains. Each close call uses the
                    // entry text as written, which is the same text WriteGlobalVarDefs declared.
                    if (ifNames[i].Contains("Ethernet"))
                        generateTargetCode.Write(string.Format("modbusTcpCloseClient(modbusMasterTransport_{0});", ifNames[i]));

                }
            }

            return true;
        }

        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // With checkOkDeleteOnly set, the method only confirms that deletion may proceed and
            // changes nothing.
            if (checkOkDeleteOnly) return true;
            if (deviceSetting.ContainsKey ("Interfaces"))
            {
                string interfaces = deviceSetting["Interfaces"];
                if (string.IsNullOrEmpty (interfaces) == false)
                {
                    PlchipDevices plchipDevices = new PlchipDevices();

                    // Parse is called without a generator, since no code is produced during
                    // removal.
                    plchipDevices.Parse(null, interfaces, plchipConfig.selectedPlchipDevices);
                    foreach (KeyValuePair<string, PlchipDevice> device in plchipDevices)
                    {
                        // Each interface has its master settings deleted and is removed from
                        // inUseDevices.
                        ModbusMaster.DeleteSettings(deviceSetting, device.Value);
                        plchipConfig.inUseDevices.Remove(device.Key);
                    }
                }
            }
            return true;
        }
    }

    public class ModbusSlave : Device
    {
        public ModbusSlave(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }

        /// <summary>
        /// Returns true only if the slave properties dialog closes with OK.
        /// </summary>
        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            Forms.ModbusSlavePropertiesForm modbusSlaveForm = new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.ModbusSlavePropertiesForm(plchipConfig , deviceSetting, plchipDevice);

            if (modbusSlaveForm.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            // Emits one server initialisation per listed interface. Serial and TCP servers both
            // receive &modbusSlaveTargetData, and the first missing setting aborts with false.
            DeviceSetting properties = ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(plchipDevice.Name);
            DeviceSetting ifSettings;
            PlchipDevice ifDevice;
            String responseTimeout;
            Modbus.ModbusSerialMode mode;
            String rtuMode, packetTxDelay;
            // The initial -1 is never used, because each UART pass overwrites it before the Write
            // call.
            int fdBusHandle = -1;

            if (properties == null)
            {
                generateTargetCode.WriteLogOut(string.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
                return false;
            }
            PlchipDevices interfaceDevices = new PlchipDevices();

            interfaceDevices.Parse(generateTargetCode, properties["Interfaces"], deviceTypeList.plchipConfig.selectedPlchipDevices);


            for (int i = 0; i < interfaceDevices.Count; i++)
            {
                ifDevice = interfaceDevices.Values[i];
                if (ifDevice.Name.StartsWith("Uart", StringComparison.OrdinalIgnoreCase))
                {
                    ifSettings = ((DeviceSettings)generateTargetCode.DeviceSettings).GetProperties(ifDevice.Name);
                    if (ifSettings == null)
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR Finding Uart settings Modbus Slave Interface {0}", ifDevice.Name));
                        return false;
                    }
                    // As in the master, the position in the Bus list becomes the fdBusDevices
                    // index.
                    fdBusHandle = deviceTypeList["Bus"].IndexOfKey(ifDevice.Name);
                    // The SlaveID value is read into responseTimeout and becomes the first
                    // argument of modbusSerialInitServer.
                    if (GetSetting(properties, ifDevice, "SlaveID", out responseTimeout) == false)
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid SlaveID for Modbus Slave Interface {0}", ifDevice.Name));
                        return false;
                    }
                    if (GetSetting(properties, ifDevice, "RTU", out rtuMode) == false)
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid RTU/ASCII for Modbus Slave Interface {0}", ifDevice.Name));
                        return false;
                    }
                    
                    // PktTxDelay is required as well; without it the whole method returns false.
                    if (GetSetting(properties, ifDevice, "PktTxDelay", out packetTxDelay) == false)
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid Packet Transmit Delay for Modbus Slave Interface {0}", ifDevice.Name));
                        return false;
                    }                    
                    mode = rtuMode.Equals(bool.TrueString, StringComparison.OrdinalIgnoreCase) ? Modbus.ModbusSerialMode.Rtu : Modbus.ModbusSerialMode.Ascii;
                    // For Uart1 at bus index 2, with SlaveID 5, RTU false, baud 19200 and delay 0,
                    // this writes
                    // modbusSerialInitServer(5,2,1,19200,0,&modbusSlaveTargetData,fdBusDevices[2]);
                    generateTargetCode.Write(string.Format("modbusSerialInitServer({0},{1},{2},{3},{4},&modbusSlaveTargetData,fdBusDevices[{5}]);"
                                                                        , responseTimeout
                                                                        , (uint)mode
                                                                        , ifDevice.Name.Substring (4)
                                                                        , ifSettings["BaudRate"]
                                                                        , packetTxDelay
                                                                        , fdBusHandle));

                }
                else if (ifDevice.Name.StartsWith("Ethernet", StringComparison.OrdinalIgnoreCase))
                {
                    // The TCP socket count is checked directly under the key
                    // Ethernet_NumTcpSockets, not through GetSetting.
                    if (!properties.ContainsKey("Ethernet_NumTcpSockets"))
                    {
                        generateTargetCode.WriteLogOut(string.Format("Invalid Number of TCP Sockets for Modbus Slave Interface {0}", plchipDevice.Name));
                        return false;
                    }
                    generateTargetCode.Write(string.Format("modbusTcpInitServer({0},&modbusSlaveTargetData);", properties["Ethernet_NumTcpSockets"]));
                }
            }

            return true;
        }
        internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
        {
            // The slave emits nothing around the ladder scan, whether pre is true or false.
            return true;
        }
        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            
            DeviceSetting properties = generateTargetCode.DeviceSettings.GetProperties(plchipDevice.Name);
            if (properties == null)
            {
                generateTargetCode.WriteLogOut(string.Format("ERROR Properties not found for {0}, check project settings", plchipDevice.Name));
                return false;
            }
            String interfaces = null;
            // A missing Interfaces key is not an error; it just produces no close calls.
            if (properties.ContainsKey("Interfaces"))
                interfaces = properties["Interfaces"];
            if (interfaces != null)
            {
                // The server close calls take no arguments, so at most one close per transport
                // type is emitted, however many interfaces are listed. "UART" is matched ignoring
                // case, as in the master.
                if(interfaces.IndexOf("UART", StringComparison.OrdinalIgnoreCase) >= 0)
                    generateTargetCode.Write(string.Format("modbusSerialCloseServer();"));
                // As in the master, the Ethernet match is case-sensitive.
                if(interfaces.Contains("Ethernet"))
                    generateTargetCode.Write(string.Format("modbusTcpCloseServer();"));

            }

            return true;
        }
        public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            // As for the master, checkOkDeleteOnly only confirms that deletion may proceed.
            if (checkOkDeleteOnly)
                return true;
            // A null deviceSetting is accepted here and leads straight to returning true.
            if (deviceSetting != null)
            {
                if (deviceSetting.ContainsKey("Interfaces"))
                {
                    string interfaces = deviceSetting["Interfaces"];
                    if (string.IsNullOrEmpty(interfaces) == false)
                    {
                        PlchipDevices plchipDevices = new PlchipDevices();

                        plchipDevices.Parse(null, interfaces, plchipConfig.selectedPlchipDevices);
                        foreach (KeyValuePair<string, PlchipDevice> device in plchipDevices)
                        {
                            // Each interface loses its slave settings and is removed from
                            // inUseDevices, in the same way as the master's removal.
                            ModbusSlave.DeleteSettings(deviceSetting, device.Value);
                            plchipConfig.inUseDevices.Remove(device.Key);
                        }
                    }
                }
            }
            return true;
        }
    }
}
