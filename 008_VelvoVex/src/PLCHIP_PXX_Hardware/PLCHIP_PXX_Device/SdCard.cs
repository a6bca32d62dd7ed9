/*
 * Generates C++ for an SD card file system. It declares a global sdFatFs pointer, assigns it from
 * SdInit at startup and calls Deinit on stop or reset. None of these overrides calls the base
 * class or reads settings or the index. DisplayProperties returns true without showing a form.
 */
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.LDDLL;
using LDVerify.Compile;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class SdCard : Device
    {
        public SdCard(PlchipDevice plchipDevice) :
            base(plchipDevice)
        {
        }

        public static bool DisplayProperties(TargetFunctionInfo targetFunctionInfo, _PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
        {
            return true;
        }

        internal override bool WriteGlobalVarDefs(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index)
        {
            // The startup line assigns this same name, so both strings must change together.
            generateTargetCode.Write("EZLadder::FS::EZ_FS* sdFatFs;");
            return true;
        }

        internal override bool WriteLdMainStartInit(GenerateCCode generateTargetCode, DeviceTypeList deviceTypeList, int index, _PlchipConfig plchipConfig)
        {
            generateTargetCode.Write("sdFatFs = EZLadder::FS::EZ_FS::SdInit();");
            return true;
        }

        internal override bool WriteLDStop_ResetCode(GenerateCCode generateTargetCode, int index)
        {
            generateTargetCode.Write("EZLadder::FS::EZ_FS::Deinit();");
            return true;
        }

    }
}
