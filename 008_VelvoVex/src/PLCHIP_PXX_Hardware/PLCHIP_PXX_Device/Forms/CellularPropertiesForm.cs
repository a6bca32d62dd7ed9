using System.Linq;
using System.Windows.Forms;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// Cellular modem: its UART ("Interfaces") and power pin ("CellPowerGpioPin"). When the target
    /// names them (allowChange false) they are shown fixed.
    /// </summary>
    internal class CellularPropertiesForm : PlainDevicePropertiesForm
    {
        readonly ComboBox comboBoxPin;

        internal CellularPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice, TargetFunctionInfo targetFunctionInfo, bool allowChange)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("Interfaces", "UART:", SelectedDevices("Uart"), null, "Please select a UART").Enabled = allowChange;
            comboBoxPin = AddChoice("CellPowerGpioPin", "Power GPIO pin:", new string[0], null, "Please set Power GPIO Pin.");
            plchipConfig.GetUnusedGpioPins(comboBoxPin, GetValue("CellPowerGpioPin"));
            comboBoxPin.Enabled = allowChange;
        }

        protected override bool OnOk()
        {
            // The power pin is an output of this device; the one it had before is freed.
            string oldPin = GetValue("CellPowerGpioPin");
            if (oldPin != comboBoxPin.Text)
            {
                if (oldPin != null)
                    plchipConfig.RemoveSelectedDevice(null, oldPin);
                plchipConfig.AddSelectedDevice(comboBoxPin.Text, enumVariableTypes.Output, false);
            }
            return true;
        }
    }
}
