namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Wifi Device
    /// </summary>
    public class WiFi : Device
    {
        /// <summary>
        /// Initializes a new instance of the WiFi class.
        /// </summary>
        /// <param name="plchipDevice">current PlchipDevice object</param>
        public WiFi(PlchipDevice plchipDevice)
            : base(plchipDevice)
        {
        }
    }
}
