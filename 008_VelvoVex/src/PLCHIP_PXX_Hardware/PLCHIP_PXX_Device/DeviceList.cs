/*
 * Holds the device add-ons of one kind, sorted by device name, and fans each code-generation stage
 * out to them. Add builds a Device subclass by reflection from the PlchipDevice's ClassName. Each
 * Write method calls its stage on every entry in sorted order, passes the entry's position as
 * index, and returns false at the first entry that fails, skipping the rest.
 */
using System;
using System.Collections.Generic;
using LDVerify.Compile;
using Telvotec.LDDLL;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework;
using System.Reflection;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class DeviceList : SortedList<string, Device>
    {
        /// <summary>
        /// Returns false, adding nothing, on a duplicate name, a ClassName with no matching type in
        /// this namespace of the executing assembly, a type that isn't a Device, or any exception,
        /// which is swallowed. For example, ClassName Cellular resolves to
        /// VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Cellular.
        /// </summary>
        internal bool Add(PlchipDevice plchipDevice)
        {
            if (ContainsKey(plchipDevice.Name))
            {
                return false;
            }

            try
            {
                string className = string.Format("{0}.{1}",
                    this.GetType().Namespace, plchipDevice.ClassName);

                Type type = Assembly.GetExecutingAssembly().GetType(className);

                if (type == null)
                {
                    return false;
                }

                // A type lacking a public constructor with a single PlchipDevice parameter throws
                // here and ends in the catch.
                object retV = Activator.CreateInstance(type, new object[] { plchipDevice });

                Device device;
                if (retV == null)
                {
                    return false;
                }

                device = retV as Device;
                if (device != null)
                {
                    Add(plchipDevice.Name, device);
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        internal bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList)
        {
            // index is the position in the sorted list, so adding a device whose name sorts
            // earlier shifts the index passed to every later one.
            for (int index = 0; index < this.Count; index++)
            {
                if (!Values[index].WriteGlobalVarDefs(generateTargetCode, deviceTypeList, index))
                {
                    return false;
                }
            }
            return true;
        }

        internal bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, _PlchipConfig plchipConfig)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (!Values[index].WriteLdMainStartInit(generateTargetCode, deviceTypeList, index, plchipConfig))
                {
                    return false;
                }
            }
            return true;
        }

        internal bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (!Values[index].WriteLDStop_ResetCode(generateTargetCode, index))
                {
                    return false;
                }
            }
            return true;
        }

        internal bool WriteLDEndLadderScan(GenerateCCode generateTargetCode, bool pre)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (!Values[index].WriteLDEndLadderScan(generateTargetCode, index, pre))
                {
                    return false;
                }
            }
            return true;
        }

        internal bool WriteFunctions(GenerateCCode generateTargetCode)
        {
            for (int index = 0; index < this.Count; index++)
            {
                if (!Values[index].WriteFunctions(generateTargetCode, index))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
