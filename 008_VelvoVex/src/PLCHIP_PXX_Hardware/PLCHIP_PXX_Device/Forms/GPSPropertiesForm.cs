/*
 * Builds the GPS settings dialog with one UART choice, offered from the UARTs the configuration
 * already has selected and locked when allowChange is false.
 */
using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// GPS: the UART it reads ("Interface"); fixed when the target names it.
    /// </summary>
    internal class GPSPropertiesForm : PlainDevicePropertiesForm
    {
        internal GPSPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, TargetFunctionInfo targetFunctionInfo, bool allowChange)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            // Unlike the cellular form, this key is the singular "Interface".
            AddChoice("Interface", "UART:", SelectedDevices("Uart"), null, "Please select a UART").Enabled = allowChange;
        }
    }
}
