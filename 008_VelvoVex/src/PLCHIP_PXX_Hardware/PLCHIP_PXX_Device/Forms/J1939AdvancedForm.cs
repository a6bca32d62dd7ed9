/*
 * Adds one text row per direction and buffer kind, ten rows in all, each keyed by both names.
 */
using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// J1939 buffer sizes; empty keeps the built-in size.
    /// </summary>
    internal class J1939AdvancedForm : PlainDevicePropertiesForm
    {
        internal J1939AdvancedForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            Text = plchipDevice.Name + " Advanced";
            // Example: Rx with the empty name gives key "RxBufferSize" labelled "Rx message
            // buffer:", and Tx with BAM gives "TxBAMBufferSize".
            foreach (string dir in new[] { "Rx", "Tx" })
                foreach (string buffer in new[] { "", "ParameterGroups", "Parameters", "BAM", "Connect" })
                    AddText(dir + buffer + "BufferSize", dir + " " + (buffer.Length == 0 ? "message" : buffer) + " buffer:", null, null);
        }
    }
}
