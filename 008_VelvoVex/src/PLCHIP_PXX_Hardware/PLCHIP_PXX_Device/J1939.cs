/*
 * Generates the target source that sets up and runs a J1939 / NMEA 2000 CAN stack for the
 * configured CAN interfaces, and handles the device's properties dialog and removal.
 * WriteGlobalVarDefs reads the device settings and checks each "can" interface. It then emits
 * per-port tables and sized stack buffers inside a J1939 namespace, and writes EZLadder_J1939Init
 * and EZLadder_J1939Engine into an LD namespace. It also stores the port count and each port's bus
 * index and bit rate in instance fields, which WriteLdMainStartInit reads later, so
 * WriteGlobalVarDefs has to run first. Static include flags, shared by every instance, decide
 * which stack parts the generated code initializes and calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using System.Windows.Forms;
using LDVerify.Compile;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
   /// <summary>
   /// Overrides the Device generation hooks. Two of them share state through the instance fields
   /// canInitializationInfo and settingMaxCanPorts; the static flags below are shared by all J1939
   /// instances.
   /// </summary>
   public class J1939 : Device
   {
      public J1939(PlchipDevice plchipDevice)
         : base(plchipDevice)
      {
      }

      /// <summary>
      /// Feature switches for the generated stack. WriteGlobalVarDefs reassigns
      /// enableListenOnlyMode and includeAddressClaim; the others keep these initial values.
      /// WriteReplacementCode_defines emits each flag as a constant, and the two WriteFunctionCode
      /// methods use them to choose which stack calls to emit.
      /// </summary>
      static bool includeTxDM1 = false;
      static bool includeTxDM2 = false;
      static bool includeRxDM1 = false;
      static bool includeRxDM2 = false;
      /// <summary>
      /// includeTxDM3 is written out as a constant but is not one of the flags that lead to
      /// fnDiagnosticMessageInit.
      /// </summary>
      static bool includeTxDM3 = false;
      static bool includeTPRxBAM = true;
      static bool includeTPTxBAM = true;
      static bool includeTPRxCONNECT = true;
      static bool includeTPTxCONNECT = true;
      /// <summary>
      /// The two ETP flags only reach the generated constants; neither the init nor the engine
      /// writer tests them.
      /// </summary>
      static bool includeETPRxCONNECT = false;
      static bool includeETPTxCONNECT = false;
      /// <summary>
      /// This initializer does not carry into generation: WriteGlobalVarDefs reparses
      /// AddressClaimEnabled, and a missing or unparseable value sets the flag to false.
      /// </summary>
      static bool includeAddressClaim = true;
      static bool includeRequest = true;
      static bool includeAcknowledgment = true;
      static bool includeFastPacket = true;
      static bool includeRequestCommandAck = true;
      static bool includeTransmitPGNs = true;
      static bool enableListenOnlyMode = false;
      /// <summary>
      /// One row per "can" interface in the parsed "Interfaces" list, in order. Column 0 is the
      /// interface name, column 1 is its index in the "Bus" device list, and column 2 is the bit
      /// rate with the trailing K removed.
      /// </summary>
      string[,] canInitializationInfo = null;
      /// <summary>
      /// Count of "can" interfaces as text. WriteGlobalVarDefs sets it, and WriteLdMainStartInit
      /// then reads it.
      /// </summary>
      string settingMaxCanPorts = null;
      /// <summary>
      /// Opens the J1939 properties form modally and returns true only when it closes with OK; any
      /// other dialog result gives false.
      /// </summary>
      public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
      {
         J1939PropertiesForm dlg = new J1939PropertiesForm(plchipConfig, deviceSetting, plchipDevice, targetFunctionInfo);
         if (dlg.ShowDialog() == DialogResult.OK)
            return true;

         return false;
      }


      /// <summary>
      /// Emits the start-up calls in this order: the interrupt init with one (bus device, bit rate,
      /// CAN number) triple per port, then EZLadder_J1939Init, then the task start. It relies on
      /// settingMaxCanPorts and canInitializationInfo left by WriteGlobalVarDefs. If that method
      /// did not run, or failed before setting the count, Convert.ToByte(null) gives 0 and only the
      /// port-count argument is emitted.
      /// </summary>
      internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
      {
         // The base output comes first; a base failure stops here before any J1939 call is
         // written.
         if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
            return false;
         StringBuilder canInit = new StringBuilder("J1939::fnInterruptInit(J1939::ez_j1939_max_can_ports");
         // Each port adds ",fdBusDevices[bus],rate,number". With the single row {"CAN1","2","250"}
         // the output is
         // J1939::fnInterruptInit(J1939::ez_j1939_max_can_ports,fdBusDevices[2],250,1); a second
         // row {"CAN2","3","500"} would add ,fdBusDevices[3],500,2 before the ")".
         for (int i = 0; i < Convert.ToByte(settingMaxCanPorts); i++)
         {
            canInit.AppendFormat(",fdBusDevices[{0}],", canInitializationInfo[i, 1]);
            canInit.AppendFormat("{0},", canInitializationInfo[i, 2]);
            // TrimStart removes any leading run of the uppercase letters C, A and N, so "CAN1"
            // gives "1".
            canInit.AppendFormat("{0}", canInitializationInfo[i, 0].TrimStart(new char[] { 'C', 'A', 'N' }));
         }
         canInit.Append(");");
         generateTargetCode.Write(canInit.ToString());
         // EZLadder_J1939Init is the function WriteGlobalVarDefs emits into namespace LD. It is
         // called after the interrupt setup and before the task starts.
         generateTargetCode.Write("EZLadder_J1939Init();");
         generateTargetCode.Write("J1939::EZLadder_J1939StartTask();");

         return true;
      }


      /// <summary>
      /// Reads the J1939 settings and builds one entry per "can" interface in each J1939 and NMEA
      /// table. It then writes the tables, the buffer declarations and the two generated functions.
      /// A missing device setting, or a missing or invalid per-interface value, logs an error and
      /// returns false at once.
      /// </summary>
      internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
      {
         if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
            return false;
         DeviceSetting setting = generateTargetCode.DeviceSettings.GetProperties(this.plchipDevice.Name);
         if (setting == null)
         {
            generateTargetCode.WriteLogOut(String.Format("ERROR Finding Device Settings for: {0}, check device properties", plchipDevice.Name));
            return false;
         }
         // Each old_ variable stays null when GetSetting finds no value. Later, Convert.ToInt16
         // turns null into 0 and Boolean.TryParse turns it into false.
         string data;

         string old_GetData = null;

         string old_IncludeAddressClaim = null;

         string old_RxBufferSize = null;
         string old_RxParameterGroupsBufferSize = null;
         string old_RxParametersBufferSize = null;
         string old_RxBAMBufferSize = null;
         string old_RxConnectBufferSize = null;

         string old_TxBufferSize = null;
         string old_TxBAMBufferSize = null;
         string old_TxConnectBufferSize = null;
         string old_TxParameterGroupsBufferSize = null;
         string old_TxParametersBufferSize = null;

         // Cleared so that a failed run cannot leave the previous generation's port count for
         // WriteLdMainStartInit; it is assigned again only after every interface passes.
         settingMaxCanPorts = null;


         if (GetSetting(setting, "ListenOnly", out data))
            old_GetData = data;

         // TryParse writes the static flag even when it fails, so a missing or non-boolean
         // ListenOnly value sets enableListenOnlyMode to false. Parsing ignores case, so "true"
         // and "True" both set it.
         Boolean.TryParse(old_GetData, out enableListenOnlyMode);


         if (GetSetting(setting, "AddressClaimEnabled", out data))
            old_IncludeAddressClaim = data;

         // The same rule applies to address claim. A missing or unparseable value sets
         // includeAddressClaim to false, which drops fnAddressClaim from the generated engine;
         // fnAddressClaimInit is still emitted.
         Boolean.TryParse(old_IncludeAddressClaim, out includeAddressClaim);

         // Buffer sizes stay as text here and are converted with Convert.ToInt16 when the
         // declarations are written. At that point a non-numeric value throws FormatException and
         // one above 32767 throws OverflowException.
         if (GetSetting(setting, "RxBufferSize", out data))
            old_RxBufferSize = data;

         if (GetSetting(setting, "RxParameterGroupsBufferSize", out data))
            old_RxParameterGroupsBufferSize = data;

         if (GetSetting(setting, "RxParametersBufferSize", out data))
            old_RxParametersBufferSize = data;

         if (GetSetting(setting, "RxBAMBufferSize", out data))
            old_RxBAMBufferSize = data;

         if (GetSetting(setting, "RxConnectBufferSize", out data))
            old_RxConnectBufferSize = data;

         if (GetSetting(setting, "TxBufferSize", out data))
            old_TxBufferSize = data;

         if (GetSetting(setting, "TxBAMBufferSize", out data))
            old_TxBAMBufferSize = data;

         if (GetSetting(setting, "TxConnectBufferSize", out data))
            old_TxConnectBufferSize = data;

         if (GetSetting(setting, "TxParameterGroupsBufferSize", out data))
            old_TxParameterGroupsBufferSize = data;

         if (GetSetting(setting, "TxParametersBufferSize", out data))
            old_TxParametersBufferSize = data;



         // The parsed interface order sets the order of every emitted table and of the
         // canInitializationInfo rows.
         PlchipDevices canInterfaces = new PlchipDevices();
         canInterfaces.Parse(generateTargetCode, setting["Interfaces"], deviceTypeList.plchipConfig.selectedPlchipDevices);

         int busIndex = -1;
         // Counts only the interfaces whose names start with "can"; the others are skipped below.
         int canPort = 0;
         // Each table starts as an initializer prefix. The loop appends "value," per "can"
         // interface, and "};" is added after the loop, so two ports give for example
         // {J1939_PORT,NMEA_PORT,}; with a trailing comma, which C and C++ initializers accept.
         // The J1939 tables are extern const.
         StringBuilder CAN_PORT_TYPE = new StringBuilder("extern const U_8 CAN_PORT_TYPE[] = {");
         StringBuilder CAN_PORT_NUMBER = new StringBuilder("extern const U_8 CAN_PORT_NUMBER[] = {");
         StringBuilder PREFERRED_ADDRESS = new StringBuilder("extern const U_8 PREFERRED_ADDRESS[] = {");
         StringBuilder ADDRESS_CLAIM_START_ADDRESS = new StringBuilder("extern const U_8 ADDRESS_CLAIM_START_ADDRESS[] = {");
         StringBuilder ADDRESS_CLAIM_END_ADDRESS = new StringBuilder("extern const U_8 ADDRESS_CLAIM_END_ADDRESS[] = {");

         StringBuilder ARBITRARY_ADDRESS_CAPABLE = new StringBuilder("extern const U_8 J1939_ARBITRARY_ACCESS_CAPABLE[] = {");
         StringBuilder INDUSTRY_GROUP = new StringBuilder("extern const U_8 J1939_INDUSTRY_GROUP[] = {");

         StringBuilder VEHICAL_SYSTEM_INSTANCE = new StringBuilder("extern const U_8 VEHICAL_SYSTEM_INSTANCE[] = {");
         StringBuilder VEHICAL_SYSTEM = new StringBuilder("extern const U_8 VEHICAL_SYSTEM[] = {");
         StringBuilder RESERVED = new StringBuilder("extern const U_8 J1939_RESERVED[] = {");
         StringBuilder FUNCTION = new StringBuilder("extern const U_8 J1939_FUNCTION[] = {");
         StringBuilder FUNCTION_INSTANCE = new StringBuilder("extern const U_8 FUNCTION_INSTANCE[] = {");
         StringBuilder ECU_INSTANCE = new StringBuilder("extern const U_8 ECU_INSTANCE[] = {");
         StringBuilder MANUFACTURE_CODE = new StringBuilder("extern const U_16 J1939_MANUFACTURE_CODE[] = {");
         StringBuilder IDENTITY_NUMBER = new StringBuilder("extern const U_32 IDENTITY_NUMBER[] = {");

         // The NMEA tables are plain, non-const arrays that mirror J1939 tables filled from the
         // same settings: ArbitraryAddressCapable, IndustryGroup, VehicleSystemInstance to
         // SYSTEM_INSTANCE, VehicleSystem to DEVICE_CLASS, Function, FunctionInstance to
         // DEVICE_INSTANCE_HIGH, ECUInstance to DEVICE_INSTANCE_LOW, ManufacturersCode, and
         // IdentityNumber to UNIQUE_NUMBER. DOMINANT_BIT pairs with RESERVED. The preferred and
         // claim-range addresses have no NMEA counterpart.
         StringBuilder NMEA_ARBITRARY_ACCESS_CAPABLE = new StringBuilder("U_8 NMEA_ARBITRARY_ACCESS_CAPABLE[] = {");
         StringBuilder NMEA_INDUSTRY_GROUP = new StringBuilder("U_8 NMEA_INDUSTRY_GROUP[] = {");
         StringBuilder SYSTEM_INSTANCE = new StringBuilder("U_8 SYSTEM_INSTANCE[] = {");
         StringBuilder DEVICE_CLASS = new StringBuilder("U_8 DEVICE_CLASS[] = {");
         StringBuilder DOMINANT_BIT = new StringBuilder("U_8 DOMINANT_BIT[] = {");
         StringBuilder NMEA_FUNCTION = new StringBuilder("U_8 NMEA_FUNCTION[] = {");
         StringBuilder DEVICE_INSTANCE_HIGH = new StringBuilder("U_8 DEVICE_INSTANCE_HIGH[] = {");
         StringBuilder DEVICE_INSTANCE_LOW = new StringBuilder("U_8 DEVICE_INSTANCE_LOW[] = {");
         StringBuilder NMEA_MANUFACTURE_CODE = new StringBuilder("U_16 NMEA_MANUFACTURE_CODE[] = {");
         StringBuilder UNIQUE_NUMBER = new StringBuilder("U_32 UNIQUE_NUMBER[] = {");

         // The array is sized for every parsed interface, but rows are filled at canPort. When
         // some interfaces are not "can", the rows past the final count stay null;
         // WriteLdMainStartInit never reads them because it stops at settingMaxCanPorts.
         canInitializationInfo = new string[canInterfaces.Count, 3];
         for (int i = 0; i < canInterfaces.Count; i++)
         {
            PlchipDevice plchipDevice = canInterfaces.Values[i];
            // Interfaces whose names do not start with "can" add nothing to any table and take
            // no canInitializationInfo row.
            if (plchipDevice.Name.StartsWith("can", StringComparison.OrdinalIgnoreCase))
            {
               // The interface's position in the "Bus" device list becomes the fdBusDevices index
               // in the generated interrupt init call.
               busIndex = deviceTypeList["Bus"].IndexOfKey(plchipDevice.Name);
               string bitRate;
               if (!GetSetting(setting, plchipDevice, "BitRate", out bitRate))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Bitrate for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               // Only trailing K characters are removed, so "250K" becomes "250". Text that is
               // still not numeric makes Convert.ToInt32 throw FormatException instead of logging.
               // Only 250, 500 and 1000 pass; any other number logs and returns false.
               bitRate = bitRate.TrimEnd(new char[] { 'K' });
               if (Convert.ToInt32(bitRate) != 250 && Convert.ToInt32(bitRate) != 500 && Convert.ToInt32(bitRate) != 1000)
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Bitrate for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               // The row is filled only after the bit rate passes. It is indexed by canPort, not
               // i, so rows stay packed over the "can" interfaces only.
               canInitializationInfo[canPort, 0] = plchipDevice.Name;
               canInitializationInfo[canPort, 1] = busIndex.ToString();
               canInitializationInfo[canPort, 2] = bitRate;

               string canTypeDevice;
               if (!GetSetting(setting, plchipDevice, "J1939Device", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid device NMEA2000 or J1993 for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }

               Boolean canDevice;
               // Only text that parses to true, such as "True" or "true", marks a J1939 port.
               // "False" and unparseable text such as "yes" both give NMEA_PORT.
               if (Boolean.TryParse(canTypeDevice, out canDevice) && canDevice == true)
                  CAN_PORT_TYPE.Append("J1939_PORT,");
               else
                  CAN_PORT_TYPE.Append("NMEA_PORT,");

               // The port number is the interface's position among the "can" interfaces, not its
               // CAN number.
               CAN_PORT_NUMBER.Append(canPort.ToString() + ",");
               // canPort advances after this port's row and port number are recorded. A later
               // lookup failure still returns false before the count is published.
               canPort++;
               // The lookup key is PreferredAddresss exactly as written. This value and every
               // identity value below are copied verbatim as text into their tables, with no
               // conversion or range check.
               if (!GetSetting(setting, plchipDevice, "PreferredAddresss", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Preferred Address for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               PREFERRED_ADDRESS.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "ArbitraryAddressCapable", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Preferred Address for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               // The same ArbitraryAddressCapable text goes into both the J1939 and the NMEA table
               // at this port's position.
               ARBITRARY_ADDRESS_CAPABLE.Append(canTypeDevice + ",");
               NMEA_ARBITRARY_ACCESS_CAPABLE.Append(canTypeDevice + ",");


               if (!GetSetting(setting, plchipDevice, "AddressClaimStart", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Address Claim Start for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               ADDRESS_CLAIM_START_ADDRESS.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "AddressClaimStop", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Address Claim Stop for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               ADDRESS_CLAIM_END_ADDRESS.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "IndustryGroup", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Industry Group for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               INDUSTRY_GROUP.Append(canTypeDevice + ",");
               NMEA_INDUSTRY_GROUP.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "VehicleSystemInstance", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Vehicle System Instance for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               VEHICAL_SYSTEM_INSTANCE.Append(canTypeDevice + ",");
               SYSTEM_INSTANCE.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "VehicleSystem", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Vehicle System_Device Class for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               VEHICAL_SYSTEM.Append(canTypeDevice + ",");
               DEVICE_CLASS.Append(canTypeDevice + ",");

               // RESERVED and DOMINANT_BIT come from no setting; every port gets 0.
               RESERVED.Append("0,");
               DOMINANT_BIT.Append("0,");

               if (!GetSetting(setting, plchipDevice, "Function", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Function for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               FUNCTION.Append(canTypeDevice + ",");
               NMEA_FUNCTION.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "FunctionInstance", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Function Instance for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               FUNCTION_INSTANCE.Append(canTypeDevice + ",");
               DEVICE_INSTANCE_HIGH.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "ECUInstance", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid ECU Instance for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               ECU_INSTANCE.Append(canTypeDevice + ",");
               DEVICE_INSTANCE_LOW.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "ManufacturersCode", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Manufacturers Code for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               MANUFACTURE_CODE.Append(canTypeDevice + ",");
               NMEA_MANUFACTURE_CODE.Append(canTypeDevice + ",");

               if (!GetSetting(setting, plchipDevice, "IdentityNumber", out canTypeDevice))
               {
                  ((GenerateTargetCode)generateTargetCode).WriteLogOut(String.Format("Invalid Identity Number for J1939 Interface {0}", plchipDevice.Name));
                  return false;
               }
               IDENTITY_NUMBER.Append(canTypeDevice + ",");
               UNIQUE_NUMBER.Append(canTypeDevice + ",");
            }
         }
         // Set only after every interface has passed, so the count matches the filled
         // canInitializationInfo rows. With no "can" interfaces it is "0".
         settingMaxCanPorts = canPort.ToString();
         CAN_PORT_TYPE.Append("};");
         CAN_PORT_NUMBER.Append("};");
         PREFERRED_ADDRESS.Append("};");
         ADDRESS_CLAIM_START_ADDRESS.Append("};");
         ADDRESS_CLAIM_END_ADDRESS.Append("};");
         ARBITRARY_ADDRESS_CAPABLE.Append("};");
         INDUSTRY_GROUP.Append("};");
         VEHICAL_SYSTEM_INSTANCE.Append("};");
         VEHICAL_SYSTEM.Append("};");
         RESERVED.Append("};");
         FUNCTION.Append("};");
         FUNCTION_INSTANCE.Append("};");
         ECU_INSTANCE.Append("};");
         MANUFACTURE_CODE.Append("};");
         IDENTITY_NUMBER.Append("};");

         NMEA_ARBITRARY_ACCESS_CAPABLE.Append("};");
         NMEA_INDUSTRY_GROUP.Append("};");
         SYSTEM_INSTANCE.Append("};");
         DEVICE_CLASS.Append("};");
         DOMINANT_BIT.Append("};");
         NMEA_FUNCTION.Append("};");
         DEVICE_INSTANCE_HIGH.Append("};");
         DEVICE_INSTANCE_LOW.Append("};");
         NMEA_MANUFACTURE_CODE.Append("};");
         UNIQUE_NUMBER.Append("};");

         //J1939 or NMEA2000
         generateTargetCode.Write("}");
         // Everything from here to the next bare } is emitted inside namespace J1939, the scope
         // named by the J1939:: calls in the generated Init and Engine functions.
         generateTargetCode.Write("namespace J1939 {");
         generateTargetCode.Write(CAN_PORT_TYPE.ToString());
         generateTargetCode.Write(CAN_PORT_NUMBER.ToString());
         generateTargetCode.Write(PREFERRED_ADDRESS.ToString());
         generateTargetCode.Write(ADDRESS_CLAIM_START_ADDRESS.ToString());
         generateTargetCode.Write(ADDRESS_CLAIM_END_ADDRESS.ToString());
         generateTargetCode.Write(ARBITRARY_ADDRESS_CAPABLE.ToString());
         generateTargetCode.Write(INDUSTRY_GROUP.ToString());
         generateTargetCode.Write(VEHICAL_SYSTEM_INSTANCE.ToString());
         generateTargetCode.Write(VEHICAL_SYSTEM.ToString());
         generateTargetCode.Write(RESERVED.ToString());
         generateTargetCode.Write(FUNCTION.ToString());
         generateTargetCode.Write(FUNCTION_INSTANCE.ToString());
         generateTargetCode.Write(ECU_INSTANCE.ToString());
         generateTargetCode.Write(MANUFACTURE_CODE.ToString());
         generateTargetCode.Write(IDENTITY_NUMBER.ToString());

         generateTargetCode.Write(NMEA_ARBITRARY_ACCESS_CAPABLE.ToString());
         generateTargetCode.Write(NMEA_INDUSTRY_GROUP.ToString());
         generateTargetCode.Write(SYSTEM_INSTANCE.ToString());
         generateTargetCode.Write(DEVICE_CLASS.ToString());
         generateTargetCode.Write(DOMINANT_BIT.ToString());
         generateTargetCode.Write(NMEA_FUNCTION.ToString());
         generateTargetCode.Write(DEVICE_INSTANCE_HIGH.ToString());
         generateTargetCode.Write(DEVICE_INSTANCE_LOW.ToString());
         generateTargetCode.Write(NMEA_MANUFACTURE_CODE.ToString());
         generateTargetCode.Write(UNIQUE_NUMBER.ToString());


         // The flag constants are written after the ListenOnly and AddressClaimEnabled parses
         // above, so they carry this generation's values. Moving those parses below this call
         // would emit the values left from the previous run.
         WriteReplacementCode_defines(generateTargetCode);
         // Receives the count as text, so the emitted constant equals canPort, for example 2 for
         // two "can" interfaces.
         WriteReplacementCode_MaxCanPorts(settingMaxCanPorts, generateTargetCode);
         WriteReplacementCode_RxDataBufferSize(Convert.ToInt16(old_RxBufferSize), generateTargetCode);
         WriteReplacementCode_RxParametersBufferSize(Convert.ToInt16(old_RxParametersBufferSize), generateTargetCode);
         WriteReplacementCode_rxBamBufferSize(Convert.ToInt16(old_RxBAMBufferSize), generateTargetCode);
         WriteReplacementCode_rxConnectBufferSize(Convert.ToInt16(old_RxConnectBufferSize), generateTargetCode);
         // The RxParameterGroupsBufferSize setting sizes the acknowledgment buffer.
         WriteReplacementCode_rxAckBufferSize(Convert.ToInt16(old_RxParameterGroupsBufferSize), generateTargetCode);
         // The TxParametersBufferSize value is passed both here for the request list and two calls
         // below for the parameter buffer.
         WriteReplacementCode_txRequestBufferSize(Convert.ToInt16(old_TxParametersBufferSize), generateTargetCode);
         WriteReplacementCode_TxDataBufferSize(Convert.ToInt16(old_TxBufferSize), generateTargetCode);
         WriteReplacementCode_txParameterBufferSizes(Convert.ToInt16(old_TxParametersBufferSize), Convert.ToInt16(old_TxParameterGroupsBufferSize), generateTargetCode);
         WriteReplacementCode_txBamBufferSize(Convert.ToInt16(old_TxBAMBufferSize), generateTargetCode);
         WriteReplacementCode_txConnectBufferSize(Convert.ToInt16(old_TxConnectBufferSize), generateTargetCode);

         // Closes namespace J1939.
         generateTargetCode.Write("}");

         // Opens namespace LD for the two generated functions; this method writes no closing brace
         // for it.
         generateTargetCode.Write("namespace LD {");
         WriteFunctionCode_EZLadder_J1939Init(generateTargetCode);
         WriteFunctionCode_EZLadder_J1939Engine(generateTargetCode);
         return true;
      }


      /// <summary>
      /// Adds no output of its own; it returns the base result.
      /// </summary>
      internal override bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, int index, bool pre)
      {
          if (!base.WriteLDEndLadderScan(generateTargetCode, index, pre))
             return false;

         return true;
      }


      /// <summary>
      /// Writes the call that stops the J1939 task started in WriteLdMainStartInit, after the base
      /// stop/reset output.
      /// </summary>
      internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
      {
         if (!base.WriteLDStop_ResetCode(generateTargetCode, index))
            return false;

         generateTargetCode.Write("J1939::EZLadder_J1939StopTask();");

         return true;
      }


      /// <summary>
      /// Works in two modes. With checkOkDeleteOnly set, it only checks each interface under the
      /// J1939 "Interfaces" setting against the ladder with two object codes. The first one in use
      /// shows its location and makes the method return false; otherwise it returns true and
      /// nothing changes. Without the flag, every interface in deviceSetting's "Interfaces" has its
      /// settings deleted and is removed from inUseDevices.
      /// </summary>
      public static bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, Boolean checkOkDeleteOnly)
      {
         PlchipDevices deviceInterfaces = new PlchipDevices();
         // Both ContainsKey checks guard the indexers. If either key is absent the list stays
         // empty, and the check mode returns true.
         if (targetFunctionInfo.DeviceSettings.ContainsKey("J1939"))
            if (targetFunctionInfo.DeviceSettings["J1939"].ContainsKey("Interfaces"))
               deviceInterfaces.Parse(null, targetFunctionInfo.DeviceSettings["J1939"]["Interfaces"], plchipConfig.selectedPlchipDevices);

         if (checkOkDeleteOnly)
         {
            System.Drawing.Point Loc;
            foreach (PlchipDevice plcInterface in deviceInterfaces.Values)
            {
               // A return of 1 means the interface is used, and Loc holds where; the message shows
               // it as (X, Y).
               if (1 == LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131102u, plcInterface.Name, out Loc))
               {
                  MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})", Loc.X, Loc.Y, plcInterface.Name));
                  return false;
               }
               if (1 == LdObjInterface.IsDeviceUsed(targetFunctionInfo, 131103u, plcInterface.Name, out Loc))
               {
                  MessageBox.Show(String.Format("ERROR {2} is used at: ({0}, {1})", Loc.X, Loc.Y, plcInterface.Name));
                  return false;
               }
            }
            return true;
         }

         // Delete mode reparses from deviceSetting instead of using the list above. A missing or
         // empty "Interfaces" value deletes nothing and still returns true.
         if (deviceSetting.ContainsKey("Interfaces"))
         {
            string Interfaces = deviceSetting["Interfaces"];
            if (!String.IsNullOrEmpty(Interfaces))
            {
               PlchipDevices deviceInterfaces2 = new PlchipDevices();
               deviceInterfaces2.Parse(null, Interfaces, plchipConfig.selectedPlchipDevices);
               foreach (KeyValuePair<String, PlchipDevice> pair in deviceInterfaces2)
               {
                  // The pair's device is used to delete its settings, and the pair's key to remove
                  // the in-use entry.
                  Device.DeleteSettings(deviceSetting, pair.Value);
                  plchipConfig.inUseDevices.Remove(pair.Key);
               }
            }
         }

         return true;
      }

      #region Write Replacement data
      /// <summary>
      /// Emits the port-count constant and one array per port for the stack state: source
      /// addresses, old source addresses, stack state, unique numbers, claim timeouts, DM1 start
      /// flags, and the DM1 and DM2 fault-list pointers. Each array is exposed through a pointer to
      /// a temp_ backing array. maxCanPorts is concatenated into the text, so "2" gives const
      /// uint8_t ez_j1939_max_can_ports = 2;.
      /// </summary>
      private static void WriteReplacementCode_MaxCanPorts(string maxCanPorts, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(string.Format("  const uint8_t ez_j1939_max_can_ports = " + maxCanPorts + ";"));
         generateTargetCode.Write("uint8_t temp_gau8SourceAddress[ez_j1939_max_can_ports];");
         generateTargetCode.Write("uint8_t *gau8SourceAddress = temp_gau8SourceAddress;");

         generateTargetCode.Write("uint8_t temp_gau8OldSourceAddress[ez_j1939_max_can_ports];");
         generateTargetCode.Write("uint8_t *gau8OldSourceAddress = temp_gau8OldSourceAddress;");

         generateTargetCode.Write("uint8_t temp_gau8StackState[ez_j1939_max_can_ports];");
         generateTargetCode.Write("uint8_t *gau8StackState = temp_gau8StackState;");

         generateTargetCode.Write("uint32_t temp_u32UniqueNumber[ez_j1939_max_can_ports];");
         generateTargetCode.Write("uint32_t *u32UniqueNumber = temp_u32UniqueNumber;");

         generateTargetCode.Write("uint32_t temp_gau32AddressClaimTimeOut[ez_j1939_max_can_ports];");
         generateTargetCode.Write("uint32_t *gau32AddressClaimTimeOut = temp_gau32AddressClaimTimeOut;");

         generateTargetCode.Write("BOOLEAN temp_gaflDM1StartTx[ez_j1939_max_can_ports];");
         generateTargetCode.Write("BOOLEAN *gaflDM1StartTx = temp_gaflDM1StartTx;");

         generateTargetCode.Write("tTX_DM_FAULTS *temp_gpaDM1TxFaultList[ez_j1939_max_can_ports];");
         generateTargetCode.Write("tTX_DM_FAULTS **gpaDM1TxFaultList = temp_gpaDM1TxFaultList;");

         generateTargetCode.Write("tTX_DM_FAULTS *temp_gpaDM2TxFaultList[ez_j1939_max_can_ports];");
         generateTargetCode.Write("tTX_DM_FAULTS **gpaDM2TxFaultList = temp_gpaDM2TxFaultList;");
      }

      /// <summary>
      /// Emits the size constant and a backing array of that many tID_DATA. gstRxCANData gets its
      /// first three members set to 0 and its fourth pointing at the backing array. The size passes
      /// through a uint16_t cast; Convert.ToInt16 has already limited it to at most 32767.
      /// </summary>
      static void WriteReplacementCode_RxDataBufferSize(int rxDataBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint16_t ez_j1939_rx_data_buffer_size = (uint16_t){0};", rxDataBufferSize));
         generateTargetCode.Write("tID_DATA temp_idData[ez_j1939_rx_data_buffer_size];");

         generateTargetCode.Write("tRX_CAN_DATA gstRxCANData = {0, 0, 0, temp_idData};");
      }

      /// <summary>
      /// Unlike the other writers, the size goes straight into the array bounds rather than through
      /// a const, and the table-size variable is not const. The parameter-pointer table and the
      /// seen list have the same length, and receive_parameter_count and the first member of
      /// gstParameters start at 0.
      /// </summary>
      static void WriteReplacementCode_RxParametersBufferSize(int rxParametersBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("uint16_t receive_parameter_table_size = (uint16_t){0}; ", rxParametersBufferSize));
         generateTargetCode.Write(String.Format("tJ1939_RECEIVE_PARAMETER *temp_receive_parameter_table[{0}];", rxParametersBufferSize));
         generateTargetCode.Write("tJ1939_RECEIVE_PARAMETER **receive_parameter_table = temp_receive_parameter_table;");
         generateTargetCode.Write("uint8_t receive_parameter_count = 0;");

         generateTargetCode.Write(String.Format("U_16 temp_parameterSeen[{0}];", rxParametersBufferSize));
         generateTargetCode.Write("tJ1939_PARAMETERS_SEEN gstParameters = {0, temp_parameterSeen};");
      }

      /// <summary>
      /// The size goes through a uint8_t cast in the generated constant, which keeps the value
      /// modulo 256. For example, 300 becomes 44, and the backing array then has 44 entries.
      /// </summary>
      static void WriteReplacementCode_rxBamBufferSize(int rxBamBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_rx_ram_buffer_size = (uint8_t){0};", rxBamBufferSize));
         generateTargetCode.Write("tTP_CM_RX temp_gstTP_CM_BAM_Rx[ez_j1939_rx_ram_buffer_size];");

         generateTargetCode.Write("tTP_CM_RX *gstTP_CM_BAM_Rx = temp_gstTP_CM_BAM_Rx;");
      }

      /// <summary>
      /// Same 8-bit cast and constant-plus-backing-array pattern, for the transport receive
      /// connections.
      /// </summary>
      private static void WriteReplacementCode_rxConnectBufferSize(int rxConnectBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_rx_connect_buffer_size = (uint8_t){0};", rxConnectBufferSize));
         generateTargetCode.Write("tTP_CM_RX temp_gstTP_CM_Connect_Rx[ez_j1939_rx_connect_buffer_size];");

         generateTargetCode.Write("tTP_CM_RX *gstTP_CM_Connect_Rx = temp_gstTP_CM_Connect_Rx;");
      }

      /// <summary>
      /// Sizes the acknowledgment message buffer. The value comes from RxParameterGroupsBufferSize
      /// and, like the other 8-bit sizes, is kept modulo 256.
      /// </summary>
      private static void WriteReplacementCode_rxAckBufferSize(int rxAckBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_rx_ack_buffer_size = (uint8_t){0};", rxAckBufferSize));
         generateTargetCode.Write("tACK_MESSAGE temp_gstAckMessage[ez_j1939_rx_ack_buffer_size];");

         generateTargetCode.Write("tACK_MESSAGE *gstAckMessage = temp_gstAckMessage;");
      }

      /// <summary>
      /// A 16-bit constant, so every value Convert.ToInt16 accepts without error (0 to 32767)
      /// reaches the backing array unchanged.
      /// </summary>
      private static void WriteReplacementCode_TxDataBufferSize(int txDataBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint16_t ez_j1939_tx_data_buffer_size = (uint16_t){0};", txDataBufferSize));
         generateTargetCode.Write("tTX_ID_DATA temp_gstTxCANData[ez_j1939_tx_data_buffer_size];");

         generateTargetCode.Write("tTX_ID_DATA *gstTxCANData = temp_gstTxCANData;");
      }

      /// <summary>
      /// Writes both sizes and builds gstTxMessage with its first two members zeroed and the next
      /// two pointing at the parameter buffer and then the parameter-group buffer, in that order.
      /// </summary>
      private static void WriteReplacementCode_txParameterBufferSizes(int txParameterBufferSize, int txParameterGroupBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint16_t ez_j1939_tx_parameter_buffer_size = (uint16_t){0};", txParameterBufferSize));
         generateTargetCode.Write(String.Format("const uint16_t ez_j1939_tx_parameter_group_buffer_size = (uint16_t){0};", txParameterGroupBufferSize));
         generateTargetCode.Write("tPARAMETER_INFO temp_txParameterBuffer[ez_j1939_tx_parameter_buffer_size];");
         generateTargetCode.Write("tPARAMETER_GROUP_INFO temp_txParameterGroupBuffer[ez_j1939_tx_parameter_group_buffer_size];");
         generateTargetCode.Write("tTX_MESSAGE gstTxMessage = {0, 0, temp_txParameterBuffer, temp_txParameterGroupBuffer};");
      }

      /// <summary>
      /// Same 8-bit pattern, for the transmit BAM buffer.
      /// </summary>
      private static void WriteReplacementCode_txBamBufferSize(int txBamBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_tx_bam_buffer_size = (uint8_t){0};", txBamBufferSize));
         generateTargetCode.Write("tTP_CM_TX temp_gstTP_CM_BAM_Tx[ez_j1939_tx_bam_buffer_size];");

         generateTargetCode.Write("tTP_CM_TX *gstTP_CM_BAM_Tx = temp_gstTP_CM_BAM_Tx;");
      }

      /// <summary>
      /// Same 8-bit pattern, for the transmit connection buffer.
      /// </summary>
      private static void WriteReplacementCode_txConnectBufferSize(int txConnectBufferSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_tx_connect_buffer_size = (uint8_t){0};", txConnectBufferSize));
         generateTargetCode.Write("tTP_CM_TX temp_gstTP_CM_Connect_Tx[ez_j1939_tx_connect_buffer_size];");

         generateTargetCode.Write("tTP_CM_TX *gstTP_CM_Connect_Tx = temp_gstTP_CM_Connect_Tx;");
      }

      /// <summary>
      /// gstRxRequestList gets a leading 0 and a pointer to the request byte buffer; the size is
      /// the value the caller passes, here TxParametersBufferSize.
      /// </summary>
      private static void WriteReplacementCode_txRequestBufferSize(int txRequestBuffSize, GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint16_t ez_j1939_tx_request_buffer_size = (uint16_t){0};", txRequestBuffSize));
         generateTargetCode.Write("U_8 temp_u8Request[ez_j1939_tx_request_buffer_size];");

         generateTargetCode.Write("tRX_REQUEST_LIST gstRxRequestList = {0, temp_u8Request};");
      }

      /// <summary>
      /// Writes one constant per static flag with String.Format, so each takes the flag's current
      /// value in its .NET Boolean text form.
      /// </summary>
      private static void WriteReplacementCode_defines(GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TX_DM1 = {0};", includeTxDM1));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TX_DM2 = {0};", includeTxDM2));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_RX_DM1 = {0};", includeRxDM1));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_RX_DM2 = {0};", includeRxDM2));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TX_DM3 = {0};", includeTxDM3));

         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TP_CM_BAM_RX = {0};", includeTPRxBAM));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TP_CM_BAM_TX = {0};", includeTPTxBAM));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TP_CM_CONNECT_RX = {0};", includeTPRxCONNECT));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TP_CM_CONNECT_TX = {0};", includeTPTxCONNECT));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_ETP_CM_CONNECT_RX = {0};", includeETPRxCONNECT));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_ETP_CM_CONNECT_TX = {0};", includeETPTxCONNECT));

         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_ADDRESS_CLAIM = {0};", includeAddressClaim));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_REQUEST = {0};", includeRequest));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_ACKNOWLEDGMENT = {0};", includeAcknowledgment));

         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_FASTPACKET = {0};", includeFastPacket));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_REQUEST_COMMAND_ACK = {0};", includeRequestCommandAck));
         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_TRANSMIT_PGNS = {0};", includeTransmitPGNs));

         generateTargetCode.Write(String.Format("const uint8_t ez_j1939_define_LISTEN_ONLY = {0};", enableListenOnlyMode));
      }

      /// <summary>
      /// Builds EZLadder_J1939Init: four driver and engine inits are always written, then optional
      /// inits picked by the static flags. Diagnostic init follows any of TxDM1, TxDM2, RxDM1 or
      /// RxDM2, and transport init follows any of the four TP flags. fnAddressClaimInit is written
      /// whatever includeAddressClaim holds.
      /// </summary>
      static void WriteFunctionCode_EZLadder_J1939Init(GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write("void EZLadder_J1939Init(void){");
         generateTargetCode.Write("  J1939::fnTxRxDriverInit();");
         generateTargetCode.Write("  J1939::fnLoadIdInit();");
         generateTargetCode.Write("  J1939::fnCANEngineInit();");
         generateTargetCode.Write("  J1939::fnTxDataInit();");

         if (includeTxDM1 || includeTxDM2 || includeRxDM1 || includeRxDM2)
            generateTargetCode.Write("  J1939::fnDiagnosticMessageInit();");

         if (includeTPRxBAM || includeTPTxBAM || includeTPRxCONNECT || includeTPTxCONNECT)
            generateTargetCode.Write("  J1939::fnTransportProtocolInit();");

         if (includeFastPacket)
            generateTargetCode.Write("  J1939::fnFastPacketInit();");

         if (includeRequest)
            generateTargetCode.Write("  J1939::fnRequestInit();");

         generateTargetCode.Write("  J1939::fnAddressClaimInit();");

         if (includeAcknowledgment)
            generateTargetCode.Write("  J1939::fnAcknowledgmentInit();");

         if (includeRequestCommandAck)
            generateTargetCode.Write("  J1939::fnRequestCommandAckInit();");

         if (includeTransmitPGNs)
            generateTargetCode.Write("  J1939::fnTransmitPGNsInit();");

         generateTargetCode.Write("}");
      }

      /// <summary>
      /// Builds EZLadder_J1939Engine, one pass of the stack. Transmit and transmit checks come
      /// first, then the receive queue. The optional steps follow in fixed order: address claim,
      /// rx/tx request checks, acknowledgment, transport, NMEA fast-packet transmit and
      /// request-command-ack. Transport runs when any of the four TP flags is set.
      /// </summary>
      static void WriteFunctionCode_EZLadder_J1939Engine(GenerateCCode generateTargetCode)
      {
         generateTargetCode.Write("void EZLadder_J1939Engine(void){");
         generateTargetCode.Write("  J1939::fnTxData();");
         generateTargetCode.Write("  J1939::fnCheckTxData();");

         generateTargetCode.Write("  J1939::fnProcessRxQueue();");
         if (includeAddressClaim) generateTargetCode.Write("  J1939::fnAddressClaim();");
         if (includeRequest)
         {
            generateTargetCode.Write("  J1939::fnCheckRxRequest();");
            generateTargetCode.Write("  J1939::fnCheckTxRequest();");
         }

         if (includeAcknowledgment) generateTargetCode.Write("  J1939::fnRxAckMessage();");

         if (includeTPRxBAM || includeTPTxBAM || includeTPRxCONNECT || includeTPTxCONNECT)
            generateTargetCode.Write("  J1939::fnTransportProtocol();");

         if (includeFastPacket) generateTargetCode.Write("  J1939::fnCheckNMEATxData();");

         if (includeRequestCommandAck) generateTargetCode.Write("  J1939::fnCheckRequestCommandAck();");

         generateTargetCode.Write("}");
      }
      #endregion
   }
}
