/*
 * Generates the C source for an OptiCAN device and provides the static hooks for its properties
 * dialog, settings loading and removal. WriteGlobalVarDefs parses every CAN variable's address and
 * groups the variables by node in nodeRegisters. It then calls WriteNodeRegisters once per node to
 * emit a register array, and finally emits the block list that points at those arrays. Node 255 is
 * always written, and its array also carries the built-in registers and the packed
 * broadcast-trigger words. broadcastTypes exists only while WriteGlobalVarDefs runs, so
 * WriteNodeRegisters must not be called outside it.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Windows.Forms;

using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using Telvotec.Util;
using LDVerify.Compile;
using VelvoVex.PLCHIP_Hardware.PLCHIP_Device;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class OptiCAN : Device
    {
        public OptiCAN(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }

        #region DeviceOption_Properties
        /// <summary>
        /// Returns true only when the dialog closes with OK; cancel or any other result gives
        /// false.
        /// </summary>
        static public bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting,PlchipDevice plchipDevice)
        {
            Forms.OptiCANPropertiesForm optiCANPropertiesForm = new Forms.OptiCANPropertiesForm(plchipConfig, deviceSetting, plchipDevice);
            if (optiCANPropertiesForm.ShowDialog() == DialogResult.OK)
                return true;
            else
                return false;
        }

        /*********************************************************************/
        static public bool PlchipTargetLoadDeviceSettings(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, 
            DeviceSetting deviceSetting, PlchipDevice plchipDevice, XElement xmlDev,Dictionary<string, string> dictOpt)
        {
            // Keys handed to the loader; NodeId, BroadcastRate, SendHeartbeat and Interfaces are
            // read back from the device settings during code generation.
            string[] TagNames = { "Interfaces", "NodeId","BroadcastRate", "SendHeartbeat", "OptiCAN_189", "OptiCAN_190", "OptiCAN_191" };

            // Settings belonging to any other device name are not loaded, and false is returned.
            if (plchipDevice.Name == "OptiCAN")
                return plchipConfig.PlchipTargetLoadDeviceOptions(targetFunctionInfo, deviceSetting, plchipDevice, dictOpt, TagNames);
            return false;
        }
        #endregion

        /*********************************************************************/
        private OptiCAN_NodesRegisters nodeRegisters;
        /// <summary>
        /// Created just before the node arrays are written and set back to null after the block
        /// list, because WriteNodeRegisters reads it to turn broadcast codes into flag bits.
        /// </summary>
        private OptiCAN_BroadcastTypes broadcastTypes;

        /// <summary>
        /// Each failure is logged and returns false at once, so output written before it stays
        /// partial.
        /// </summary>
        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            DeviceSetting devSet = generateTargetCode.DeviceSettings.GetProperties("OptiCAN");
            // NodeId is needed both to filter out this device's own registers and as the value of
            // built-in register 255.
            if(devSet == null || !devSet.ContainsKey("NodeId"))
            {
                generateTargetCode.WriteLogOut("ERROR finding properties for OptiCAN, check project settings");
                return false;
            }

            if (!base.WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
                return false;

            VarDefList varDefList = new VarDefList(generateTargetCode.TargetFunctionInfo);

            List<VarDef> VarDefsCanList = new List<VarDef>();

            // These are reused on every loop pass and overwritten by ParseAddrReg through ref.
            bool fVarIsIn=false;
            int registerNumber = -1;
            int PollRateOrNode = -1;
            char broadcastType='\0';
            int NodeId;

            // A NodeId that is not an integer stops generation, because no filtering can be done
            // without it.
            if(!int.TryParse(devSet["NodeId"],out NodeId))
            {
                generateTargetCode.WriteLogOut("ERROR Invalid NodeID");
                return false;
            }
            nodeRegisters = new OptiCAN_NodesRegisters();
            // Fills VarDefsCanList using the "CAN_" filter; each entry is then parsed below.
            varDefList.FindVarDef_Network("CAN_", VarDefsCanList);
            for (int i = 0; i < VarDefsCanList.Count; i++)
            {
                if (!OptiCAN_Register.ParseAddrReg(VarDefsCanList[i], ref fVarIsIn, ref PollRateOrNode, ref registerNumber, ref broadcastType))
                {
                    generateTargetCode.WriteLogOut(string.Format("ERROR Variable {0} contains invalid OptiCAN Register - {1}", VarDefsCanList[i].sName, VarDefsCanList[i].sNetworkAddrReg));
                    return false;
                }

                // A variable is kept if its register is below 128, or if it targets a node other
                // than 255 and other than this device. For example, with NodeId 3, register 200 on
                // node 5 is kept, while register 200 on node 255 or node 3 is skipped. As a
                // result, only registers 0–127 ever reach node 255.
                if (registerNumber < 128 || ((PollRateOrNode & 0xFF) != 0xff && PollRateOrNode != NodeId))
                {
                    // Variables are grouped by the low byte of the node value, and Add returns
                    // false when the same address is added twice.
                    if (!nodeRegisters.Add(fVarIsIn, (PollRateOrNode & 0xFF), registerNumber, broadcastType, VarDefsCanList[i]))
                    {
                        generateTargetCode.WriteLogOut(string.Format("ERROR: Variable {0} with OptiCAN address {1} already added", VarDefsCanList[i].sName, VarDefsCanList[i].sNetworkAddrReg));
                        return false;
                    }
                }
            }

            broadcastTypes = new OptiCAN_BroadcastTypes();
            // count is the number of nodes other than 255 and decides which block-list entry gets
            // the 0x80 end marker.
            int count = nodeRegisters.Count;
            if (nodeRegisters.ContainsKey(255)) count--; // Don't count Node 255 as removed from list
            // Node 255 is written even with no variables, because it holds the built-in registers.
            if (!WriteNodeRegisters(generateTargetCode, devSet, 255, count>0)) // Always dedfine Node 255 for the built in registers <0-239> and 241-255>
                return false;
            for (int i = 0; i < nodeRegisters.Count; i++)
            {
                if (nodeRegisters.Keys[i] != 255)
                    WriteNodeRegisters(generateTargetCode, devSet, nodeRegisters.Keys[i], i == count - 1);
            }

            // Write Block List
            generateTargetCode.Write("Driver_OptiCAN_RegisterBlock OptiCAN_RegisterBlocks[] = {");
            // Node 255 comes first in the block list and is marked last (0x80) only when no other
            // node exists, e.g. "{255,0x80,OptiCAN_RegisterBlocks_255}".
            generateTargetCode.Write(string.Format("   {{{0},0x{1:X2},OptiCAN_RegisterBlocks_{0}}}", 255,count==0?128:0));
            for (int i = 0; i < nodeRegisters.Count; i++)
            {
                if(nodeRegisters.Keys[i] != 255)
                    generateTargetCode.Write(string.Format("  ,{{{0},0x{1:X2},OptiCAN_RegisterBlocks_{0}}}", nodeRegisters.Keys[i], i==count-1?128:0));
            }
            generateTargetCode.Write("};");
            broadcastTypes = null;
            
            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index,_PlchipConfig plchipConfig)
        {
            if (!base.WriteLdMainStartInit(generateTargetCode, deviceTypeList, index,plchipConfig))
                return false;

            DeviceSetting devSet = generateTargetCode.DeviceSettings.GetProperties("OptiCAN");
            if (devSet == null || !devSet.ContainsKey("SendHeartbeat") || !devSet.ContainsKey("Interfaces"))
            {
                generateTargetCode.WriteLogOut("ERROR finding properties for OptiCAN, check project settings");
                return false;
            }
            // The first placeholder is the heartbeat flag and the second is the status pointer;
            // only the exact text "True" turns the heartbeat on.
            generateTargetCode.Write(string.Format("Driver_OptiCAN_Init(OptiCAN_RegisterBlocks, {1}, false, {0});", devSet["SendHeartbeat"] == "True" ? "true" : "false",
                                                   generateTargetCode.IsLdObjectUsed(131086u) ? "stNodeStatus" : "NULL"));
            // The configured interface name is turned into its position in the "Bus" device list,
            // which picks the fdBusDevices entry.
            generateTargetCode.Write(string.Format("Driver_OptiCAN_AddCanCtrl(fdBusDevices[{0}]);",deviceTypeList["Bus"].IndexOfKey(devSet["Interfaces"])));
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            if (!base.WriteLDStop_ResetCode(generateTargetCode, index))
                return false;

            generateTargetCode.Write("Driver_OptiCAN_Close();");
            return true;
        }
        /// <summary>
        /// Emits the array OptiCAN_RegisterBlocks_{nodeId}. For node 255 it also collects
        /// broadcast-trigger bits, two per register, and appends the built-in registers 241–255
        /// that carry them.
        /// </summary>
        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, DeviceSetting devSet, int nodeId, bool fLastNode)
        {
            // Only node 255 may have no user registers.
            if (nodeId != 255 && !nodeRegisters.ContainsKey(nodeId))
            {
                generateTargetCode.WriteLogOut(string.Format("OptiCAN Registers not found for node {0}", nodeId));
                return false;
            }
            uint broadcastRegFlags,defaultValue;
            uint[] BroadcastTrigger=null;
            StringBuilder stringBuilderRegisters = new StringBuilder();
            if (nodeId == 255)
                BroadcastTrigger = new uint[12];
            stringBuilderRegisters.Append(string.Format("Driver_OptiCAN_Register OptiCAN_RegisterBlocks_{0}[] = {{",nodeId));
            if (nodeRegisters.ContainsKey(nodeId))
            {
                var registers = nodeRegisters[nodeId];
                for (int i = 0; i < registers.Count; i++)
                {
                    OptiCAN_Register register = registers.Values[i];
                    // Only an input with a Boolean variable is typed bool; every other case is
                    // typed float.
                    if (register.fIn && register.varDef.VarAttrib == enumVariableAttributes.Boolean)
                        broadcastRegFlags = 0;  // CH_DATA_TYPE_BOOL
                    else
                        broadcastRegFlags = 0x01;  // CH_DATA_TYPE_FLOAT
                    if (!register.fIn)
                        broadcastRegFlags |= 0x40;  // CH_FLAGS_OUTPUT

                    // Only the last register of a remote node gets 0x80; node 255 is ended by
                    // register 255 instead.
                    if (nodeId != 255 && i == registers.Count - 1)
                        broadcastRegFlags |= 0x80; // Make last channel for a node Write profile.
                    broadcastRegFlags |= (uint)broadcastTypes.GetBroadcastFlags(register.broadcastType);

                    defaultValue = 0u;
                    // Only inputs with a non-empty default get one; everything else defaults to 0.
                    if (register.fIn && !string.IsNullOrEmpty(register.varDef.sDefaultValue))
                    {
                        switch (register.varDef.VarAttrib)
                        {
                            case enumVariableAttributes.Integer:
                                Parse.TryParseUInt32(register.varDef.sDefaultValue, out defaultValue);
                                break;
                            case enumVariableAttributes.Timer:
                                TimerVarDef timerVarDef = register.varDef.pAttribSpecific as TimerVarDef;
                                if (timerVarDef != null && timerVarDef.TotalMilliSeconds != 0)
                                    defaultValue = (uint)(timerVarDef.TotalMilliSeconds / generateTargetCode.TargetFunctionInfo.TimeBase);
                                break;
                            case enumVariableAttributes.Real:
                                float floatValue;
                                if (float.TryParse(register.varDef.sDefaultValue, out floatValue))
                                    defaultValue = BitConverter.ToUInt32(BitConverter.GetBytes(floatValue), 0);
                                else
                                    defaultValue = 0;
                                break;
                        }
                    }
                    // Each entry is {register, flags, 0, default}, e.g. "{5,0x41,0,0},".
                    stringBuilderRegisters.Append(string.Format("{{{0},0x{1:X2},0,{2}}},", register.registerNumber, broadcastRegFlags, defaultValue));
                    if (nodeId == 255)
                    {
                        // Bits 2–3 of the flags are packed at position (register % 16) * 2 of word
                        // register / 16. For example, register 18 with flags 0x04 sets 0x10 in
                        // word 1.
                        broadcastRegFlags = (broadcastRegFlags >> 2) & 3;
                        BroadcastTrigger[register.registerNumber / 16] |= broadcastRegFlags << (register.registerNumber % 16) * 2;
                    }
                }
            }

            // For Node 255 we build the Built in Registers
            if (nodeId == 255)
            {
                // Built-in registers take their broadcast type from the device settings and also
                // add trigger bits.
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, devSet, ref BroadcastTrigger, OptiCAN_Register.Registers.CanRxErrors)) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, devSet, ref BroadcastTrigger, OptiCAN_Register.Registers.CanTxErrors)) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, devSet, ref BroadcastTrigger, OptiCAN_Register.Registers.NodeStatus)) return false;
                // Registers 241–252 carry the trigger words in reverse order, so 241 gets word 11
                // and 252 gets word 0.
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 241, 0, BroadcastTrigger[11])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 242, 0, BroadcastTrigger[10])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 243, 0, BroadcastTrigger[9])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 244, 0, BroadcastTrigger[8])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 245, 0, BroadcastTrigger[7])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 246, 0, BroadcastTrigger[6])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 247, 0, BroadcastTrigger[5])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 248, 0, BroadcastTrigger[4])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 249, 0, BroadcastTrigger[3])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 250, 0, BroadcastTrigger[2])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 251, 0, BroadcastTrigger[1])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 252, 0, BroadcastTrigger[0])) return false;
                // The broadcast rate setting text is copied into the C source as it stands.
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 253, 0, devSet["BroadcastRate"])) return false;
                if (!WriteNodeRegisters(generateTargetCode, ref stringBuilderRegisters, 254, 0, 0)) return false;
                // Register 255 carries the node id and the 0x80 flag, which ends node 255's array.
                if (!WriteNodeRegisters(generateTargetCode,ref stringBuilderRegisters,255,0x80, devSet["NodeId"]))return false;
            }
                        
            stringBuilderRegisters.Append("};");
            generateTargetCode.Write(stringBuilderRegisters.ToString());
            return true;
        }
        /// <summary>
        /// Looks up the setting for this register number and uses its first character as the
        /// broadcast type code. It then writes the register as an output with default 0 and ORs its
        /// trigger bits into the array.
        /// </summary>
        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, DeviceSetting devSet, ref uint []BrodcastTrigger, OptiCAN_Register.Registers register)
        {
            string prop;
            int regNum = (int)register;
            if (!GetSetting(devSet, plchipDevice, regNum.ToString(), out prop))
            {
                generateTargetCode.WriteLogOut(string.Format("OptiCAN Register {0} not found for this node", regNum));
                return false;
            }
            uint broadcastRegFlags = broadcastTypes.GetBroadcastFlags(prop[0]);
            broadcastRegFlags |= 0x40; // CH_FLAGS_OUTPUT
            sb.Append(string.Format("{{{0},0x{1:X2},0,0}},", regNum, broadcastRegFlags));
            broadcastRegFlags = (broadcastRegFlags >> 2) & 3;
            BrodcastTrigger[regNum / 16] |= broadcastRegFlags << (regNum % 16) * 2;
            return true;
        }
        /// <summary>
        /// Formats the value as hex, e.g. 255 becomes "0xFF".
        /// </summary>
        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, int regNum,uint flags, uint value)
        {
            return WriteNodeRegisters(generateTargetCode, ref sb, regNum, flags,string.Format("0x{0:X}",value));
        }
        private bool WriteNodeRegisters(GenerateCCode generateTargetCode, ref StringBuilder sb, int regNum, uint flags,string value)
        {
            sb.Append(string.Format("{{{0},0x{1:X2},0,{2}}},", regNum, flags,value));
            return true;
        }

        /// <summary>
        /// A check-only call allows deletion straight away; otherwise the interface name recorded
        /// for this device is removed from inUseDevices.
        /// </summary>
        static public bool RemoveDevice(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, bool checkOkDeleteOnly)
        {
            if (checkOkDeleteOnly)
                return true; // No need to check for deleting this device

            if (deviceSetting != null && deviceSetting.ContainsKey("Interfaces"))
            {
                plchipConfig.inUseDevices.Remove(deviceSetting["Interfaces"]);
            }
            return true;
        }
    }
}
