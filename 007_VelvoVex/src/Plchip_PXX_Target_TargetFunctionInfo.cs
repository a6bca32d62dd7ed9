using System.Windows.Forms;
using Telvotec.EZLadder.Framework;
using Telvotec.EZLadder.Framework.Targets;
using VelvoVex.PLCHIP_PXX_Hardware;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Targets;

namespace VelvoVex
{
    /// <summary>
    /// The function information of a PLCHIP target: it sets up the chip configuration from the
    /// target's XML and opens the target properties.
    /// </summary>
    public class Plchip_PXX_Target_TargetFunctionInfo : Telvotec.LDDLL.TargetFunctionInfo
    {
        _PlchipConfig plchipConfig;

        public Plchip_PXX_Target_TargetFunctionInfo(LDData ldData, Target target) : base(ldData, target)
        {
            if (_Plchips.plchips == null)
            {
                _Plchips.plchips = new Plchips();
            }
            PLCHIP_PXX_Target plchipTarget = (PLCHIP_PXX_Target)target;
            DeviceSetting targetSetting = DeviceSettings.GetProperties("Target");
            string partNumber = targetSetting != null && targetSetting.ContainsKey("PartNumber") ? targetSetting["PartNumber"] : null;
            plchipTarget.InitDefaultTargetSettings(plchipTarget.Load(), this, ref plchipConfig, plchipTarget.Dcpn, partNumber);
        }

        public _PlchipConfig PlchipConfig
        {
            get { return plchipConfig; }
        }

        PlchipStTargetInformation stTargetInformation;

        /// <summary>
        /// The target's functions for the ST compiler, over this project's variables and chip
        /// configuration; the same object while the configuration stays, so a parse done for it
        /// is not repeated.
        /// </summary>
        public override ST_1131.Generator.Generator.ITargetInformation StTargetInformation
        {
            get
            {
                if (stTargetInformation == null || stTargetInformation.PlchipConfig != plchipConfig)
                    stTargetInformation = new PlchipStTargetInformation(LDData.IVarDefList) { PlchipConfig = plchipConfig };
                return stTargetInformation;
            }
        }

        /// <summary>
        /// Shows the TargetPropertiesForm; on close the queued variables go to the project.
        /// </summary>
        public override bool DisplayTargetProperties()
        {
            using (TargetPropertiesForm form = new TargetPropertiesForm())
            {
                form.Init(this, plchipConfig);
                bool accepted = form.ShowDialog() == DialogResult.OK;
                plchipConfig = form.PlchipConfig;
                if (plchipConfig != null)
                {
                    plchipConfig.TargetPropertiesClosed(this, accepted);
                }
                return accepted;
            }
        }
    }
}
