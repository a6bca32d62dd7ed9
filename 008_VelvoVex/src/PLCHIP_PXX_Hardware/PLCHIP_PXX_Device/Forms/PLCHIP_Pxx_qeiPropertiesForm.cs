using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Quadrature encoder interface: mode, inversions, index options, filters and maximum
    /// position, each kept as "&lt;device&gt;_&lt;name&gt;".
    /// </summary>
    internal class PLCHIP_Pxx_qeiPropertiesForm : PlainDevicePropertiesForm
    {
        internal PLCHIP_Pxx_qeiPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            // QEI.QuadMode: 0 = direction/clock (SIGMODE), 1 = quadrature, 2 = x4 (CAPMODE).
            AddChoice(Prefixed("QuadMode"), "Quadrature mode:", new[] { "0", "1", "2" }, "1", null);
            AddFlag(Prefixed("InvertDir"), "Invert direction:", false);
            AddFlag(Prefixed("InvertIdx"), "Invert index:", false);
            AddFlag(Prefixed("IdxResetCnt"), "Index resets count:", false);
            // "IdxG16".Substring(3) is "G16", so the label reads "Index on G16:".
            foreach (string pin in new[] { "IdxG16", "IdxG17", "IdxG18", "IdxG19" })
                AddFlag(Prefixed(pin), "Index on " + pin.Substring(3) + ":", false);
            // Each filter takes 0 to int.MaxValue, default 0.
            AddNumber(Prefixed("PhaFlt"), "PHA filter:", 0, int.MaxValue, 0);
            AddNumber(Prefixed("PhbFlt"), "PHB filter:", 0, int.MaxValue, 0);
            AddNumber(Prefixed("InxFlt"), "Index filter:", 0, int.MaxValue, 0);
            // This is text, not a number field, because the default 4294967295 is above
            // int.MaxValue. Its range is not checked here.
            AddText(Prefixed("MaxPos"), "Maximum position:", "4294967295", "Please set the maximum position");
        }
    }
}
