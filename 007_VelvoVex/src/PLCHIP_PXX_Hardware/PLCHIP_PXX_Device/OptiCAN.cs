/*
 * Generates the C source for the OptiCAN driver. It writes register tables and a block index into
 * the global definitions, the init and controller-attach calls at start-up, and the close call on
 * stop or reset. WriteGlobalVarDefs groups the project's CAN network variables by node into
 * nodeRegisters, then calls WriteNodeRegisters once per node to emit one register array each; node
 * 255 is written first and also carries the fixed local registers. The entry-writing overloads
 * append to a shared StringBuilder and depend on broadcastTypes, which exists only while
 * WriteGlobalVarDefs runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Design;
using Telvotec.LDDLL;
using Telvotec.Collections;
using LDVerify.Compile;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    class OptiCAN : Device
    {
        private VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_NodesRegisters nodeRegisters = null;
        private VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_BroadcastTypes broadcastTypes = null;

        public OptiCAN(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }

        /// <summary>
        /// Returns true only when the properties form closes with OK; any other dialog result gives
        /// false.
        /// </summary>
        internal static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.OptiCANPropertiesForm form = 
                new VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms.OptiCANPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (form.ShowDialog() == DialogResult.OK)
                return true;
            return false;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            DeviceSetting devSet = generateTargetCode.DeviceSettings.GetProperties("OptiCAN");
            // Missing OptiCAN settings or a missing NodeId stop generation with a log message
            // before the base step runs.
            if (devSet == null || !devSet.ContainsKey("NodeId"))
            {
                generateTargetCode.WriteLogOut("ERROR finding properties for OptiCAN, check project settings");
                return false;
            }
            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
                return false;
            //----- Declare Variables for OptiCAN Registers and Node States -----
            VarDefList vdl = new VarDefList(generateTargetCode.TargetFunctionInfo);
            List<VarDef> alVarDefs = new List<VarDef>();
            IntPtr ip = IntPtr.Zero;
            bool fIn = false;
            int nodeId;
            int regNum = -1;
            int brodType = -1;
            char bt = '\0';
            if (!int.TryParse(devSet["NodeId"], out nodeId))
            {
                generateTargetCode.WriteLogOut("ERROR Invalid NodeID");
                return false;
            }
            nodeRegisters = new VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_NodesRegisters();
            // Each collected variable is parsed by ParseAddrReg into fIn, regNum, brodType and bt,
            // and a parse failure aborts generation.
            vdl.FindVarDef_Network("CAN_", alVarDefs);
            for (int i = 0; i < alVarDefs.Count; i++)
            {
                if (!VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register.ParseAddrReg(alVarDefs[i], ref fIn, ref regNum, ref brodType, ref bt))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR Variable {0} contains invalid OptiCAN Register - {1}",alVarDefs[i].sName,alVarDefs[i].sNetworkAddrReg));
                    return false;
                }
                // A variable is skipped when brodType is 0x80 or more and either the low byte of
                // regNum is 0xFF or regNum equals this node's id. For example, with NodeId 5, a
                // variable with regNum 5 and brodType 0x80 is not added.
                if ((brodType >= 0x80) && (((regNum & 0xff) == 0xff) || regNum == nodeId))
                    continue;
                // The low byte of regNum becomes the node key, and a false result from Add aborts
                // generation.
                if (!nodeRegisters.Add(fIn, regNum & 0xff, brodType, bt, alVarDefs[i]))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR: Variable {0} with OptiCAN address {1} already added", alVarDefs[i].sName, alVarDefs[i].sNetworkAddrReg));
                    return false;
                }
            }
            broadcastTypes = new VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_BroadcastTypes();
            //----- Write OptiCAN Registers and Node States -----
            int nodeTotal = nodeRegisters.Count;
            if (nodeRegisters.ContainsKey(255))
                nodeTotal--;
            if (!WriteNodeRegisters(generateTargetCode, devSet, 255, nodeTotal > 0))
                return false;
            for (int i = 0; i < nodeRegisters.Count; i++)
                if (nodeRegisters.Keys[i] != 255)
                    WriteNodeRegisters(generateTargetCode, devSet, nodeRegisters.Keys[i], (i == nodeTotal - 1));
            //Write OptiCAN Register Block pointers
            generateTargetCode.Write("Driver_OptiCAN_RegisterBlock OptiCAN_RegisterBlocks[] = {");
            // Flag 0x80 (128) marks the final entry of a table. Node 255 gets it only when it is
            // the sole node; otherwise the entry at index nodeTotal - 1 gets it. For example, keys
            // 3, 7 and 255 at indices 0 to 2 give nodeTotal 2, so node 7 at index 1 is marked.
            generateTargetCode.Write(string.Format("   {{{0},0x{1:X2},OptiCAN_RegisterBlocks_{0}}}", 255, nodeTotal == 0 ? 128 : 0));
            for (int i = 0; i < nodeRegisters.Count; i++)
            {
                if (nodeRegisters.Keys[i] != 255)
                    generateTargetCode.Write(string.Format("  ,{{{0},0x{1:X2},OptiCAN_RegisterBlocks_{0}}}", nodeRegisters.Keys[i], (i == (nodeTotal - 1)) ? 128 : 0));
            }
            generateTargetCode.Write("};");
            broadcastTypes = null;
            return true;
        }

        
        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index))
                return false;
            DeviceSetting devSet = generateTargetCode.DeviceSettings.GetProperties("OptiCAN");
            if (devSet == null || !devSet.ContainsKey("SendHeartbeat") || !devSet.ContainsKey("Interfaces"))
            {
                generateTargetCode.WriteLogOut("ERROR finding properties for OptiCAN, check project settings");
                return false;
            }
            // Placeholder {1} (stNodeStatus or NULL) fills the second argument and {0} (true only
            // when the setting equals Boolean.TrueString) fills the last, so the C argument order
            // differs from the format argument order.
            generateTargetCode.Write(string.Format("Driver_OptiCAN_Init(OptiCAN_RegisterBlocks, {1}, false, {0});",
                                                   (devSet["SendHeartbeat"] == Boolean.TrueString) ? "true" : "false",
                                                   (generateTargetCode.IsLdObjectUsed(131086u)) ? "stNodeStatus" : "NULL"));
            // The controller is chosen by the position of the Interfaces setting among the Bus
            // devices, and that position becomes the fdBusDevices index.
            generateTargetCode.Write(string.Format("Driver_OptiCAN_AddCanCtrl(fdBusDevices[{0}]);", deviceTypeList["Bus"].IndexOfKey(devSet["Interfaces"])));
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (!base.WriteLDStop_ResetCode(generateTargetCode, index))
                return false;
            generateTargetCode.Write("Driver_OptiCAN_Close();");
            return true;
        }

        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, DeviceSetting devSet, int nodeId, bool fLastNode)
        {
            // Node 255 is written even with no collected registers, since it always carries the
            // fixed registers added below.
            if (nodeId != 255 && !nodeRegisters.ContainsKey(nodeId))
            {
                generateTargetCode.WriteLogOut(string.Format("OptiCAN Registers not found for node {0}", nodeId));
                return false;
            }
            uint[] brodcastTrigger = null;
            // Only node 255 builds trigger words: 12 words, each holding 16 two-bit fields, which
            // covers register numbers 0 to 191.
            if (nodeId == 255)
                brodcastTrigger = new uint[12];
            uint flags;
            VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register reg;
            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("Driver_OptiCAN_Register OptiCAN_RegisterBlocks_{0}[] = {{", nodeId));
            if (nodeRegisters.ContainsKey(nodeId))
            {
                VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Registers nodeRegisters_ = nodeRegisters[nodeId];
                for (int i = 0; i < nodeRegisters_.Count; i++)
                {
                    reg = nodeRegisters_.Values[i];
                    // Bit 0x01 is clear only for an input register whose variable is eIn, and 0x40
                    // marks non-input registers. 0x80 marks a node's last register, except on node
                    // 255, whose table ends with the node id entry instead. For example, an output
                    // with code C gets 0x01 | 0x40 | 0x04 = 0x45 and is written as {reg,0x45,0},.
                    if (reg.IsInput && reg.varDef.varType == enumVariableType.eIn)
                        flags = 0x00;
                    else
                        flags = 0x01;
                    if (!reg.IsInput)
                        flags |= 0x40;
                    if (nodeId != 255 && i == (nodeRegisters_.Count - 1))
                        flags |= 0x80;
                    flags |= broadcastTypes.GetBroadcastFlags(reg.broadcastType);
                    sb.Append(string.Format("{{{0},0x{1:X2},0}},", reg.registerNumber, flags)); //Regiser number, Flags, Value
                    if (nodeId == 255)
                    {
                        // Bits 2 and 3 of the flags become a two-bit field at position (register %
                        // 16) * 2 of word register / 16. For register 20 with code B, flags 12
                        // give 3, which sets 0x300 in word 1.
                        flags = (flags >> 2) & 0x03;
                        brodcastTrigger[reg.registerNumber / 16] = brodcastTrigger[reg.registerNumber / 16] |
                                                                   (flags << ((reg.registerNumber % 16) * 2));
                    }
                }
            }
            if (nodeId == 255)
            {
                // The three status registers are appended first, so their trigger bits are ORed
                // into the words before those words are written. Register 252 then holds word 0
                // and register 241 holds word 11 (word index is 252 minus the register number),
                // and the node id entry at 255 carries 0x80 as the table's final entry.
                if (!WriteNodeRegisters(generateTargetCode, ref sb, devSet, ref brodcastTrigger,
                                        VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register.Registers.CanRxErrors) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, devSet, ref brodcastTrigger,
                                        VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register.Registers.CanTxErrors) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, devSet, ref brodcastTrigger,
                                        VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register.Registers.NodeStatus) )
                    return false;
                //Write broadcast trigger registers
                if (!WriteNodeRegisters(generateTargetCode, ref sb, 241, 0, brodcastTrigger[11]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 242, 0, brodcastTrigger[10]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 243, 0, brodcastTrigger[9]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 244, 0, brodcastTrigger[8]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 245, 0, brodcastTrigger[7]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 246, 0, brodcastTrigger[6]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 247, 0, brodcastTrigger[5]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 248, 0, brodcastTrigger[4]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 249, 0, brodcastTrigger[3]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 250, 0, brodcastTrigger[2]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 251, 0, brodcastTrigger[1]) ||
                    !WriteNodeRegisters(generateTargetCode, ref sb, 252, 0, brodcastTrigger[0]) || //write out broadcast trigger registers
                    !WriteNodeRegisters(generateTargetCode, ref sb, 253, 0, devSet["BroadcastRate"]) || //write out broadcast rate register
                    !WriteNodeRegisters(generateTargetCode, ref sb, 254, 0, 0) ||    //error register                                
                    !WriteNodeRegisters(generateTargetCode, ref sb, 255, 0x80, devSet["NodeId"])) //node id register
                    return false;

            }
            sb.Append("};");
            generateTargetCode.Write(sb.ToString());
            return true;
        }

        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, DeviceSetting devSet, ref uint[] BrodcastTrigger, VelvoVex.PLCHIP_Hardware.PLCHIP_Device.OptiCAN_Register.Registers register)
        {
            string s;
            uint flags;
            // The setting named by the register's numeric value supplies the broadcast code in its
            // first character, and a missing setting aborts the table.
            if (!Device.GetSetting(devSet, plchipDevice, ((int)register).ToString(), out s))
            {
                generateTargetCode.WriteLogOut(string.Format("OptiCAN Register {0} not found for this node", (int)register));
                return false;
            }
            flags = broadcastTypes.GetBroadcastFlags(s[0]);
            // These status registers are always flagged 0x40, get value 0, and add their two
            // broadcast bits to the trigger words the same way collected registers do.
            flags |= 0x40;
            sb.Append(string.Format("{{{0},0x{1:X2},0}},", (int)register, flags)); //Regiser number, Flags, Value
            flags = (flags >> 2) & 0x03;
            BrodcastTrigger[((int)register) / 16] = BrodcastTrigger[((int)register) / 16] |
                                                    (flags << ((((int)register) % 16) * 2));
            return true;
        }

        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, int regNum, uint flags, uint value)
        { 
            // The value is written as hexadecimal text; for example, 10 becomes 0xA.
            return WriteNodeRegisters(generateTargetCode, ref sb, regNum, flags, string.Format("0x{0:X}", value));
        }

        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, int regNum, uint flags, string value)
        {
            // Appends one {register,flags,value}, initializer, with the flags as at least two hex
            // digits and the value text unchanged; this overload always returns true.
            sb.Append(string.Format("{{{0},0x{1:X2},{2}}},", regNum, flags, value)); //Regiser number, Flags, Value
            return true;
        }
    }
}
