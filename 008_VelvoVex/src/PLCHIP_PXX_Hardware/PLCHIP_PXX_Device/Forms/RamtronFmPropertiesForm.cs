using System.Linq;
using Telvotec.LDDLL;
using Telvotec.EZLadder.Framework.Targets;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    /// <summary>
    /// FRAM (FM24XXX) on I2C: bus, part number (RamtronFmDevices), device select and retentive bytes.
    /// </summary>
    internal class RamtronFmPropertiesForm : PlainDevicePropertiesForm
    {
        internal RamtronFmPropertiesForm(_PlchipConfig plchipConfig, DeviceSetting deviceSetting, PlchipDevice plchipDevice)
            : base(plchipConfig, deviceSetting, plchipDevice)
        {
            AddChoice("Bus", "I2C bus:", SelectedDevices("I2C"), null, "Please select an I2C bus");
            // The part numbers offered are the keys of RamtronFmDevices.
            AddChoice("PartNumber", "Part number:", new RamtronFmDevices().Keys, null, "Please select the part number");
            // Device select takes 0 to 7.
            AddNumber("DeviceSelect", "Device select:", 0, 7, 0);
            // It takes 0 to 131072 bytes. These keys are not prefixed.
            AddNumber("NumRetenBytes", "Retentive bytes:", 0, 131072, 0);
        }
    }
}
