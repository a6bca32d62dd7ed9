namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// I2C bus (the bus of the I2C EEPROMs); its code generation comes from the Bus base.
    /// </summary>
    public class I2C : Bus
    {
        public I2C(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }
    }
}
