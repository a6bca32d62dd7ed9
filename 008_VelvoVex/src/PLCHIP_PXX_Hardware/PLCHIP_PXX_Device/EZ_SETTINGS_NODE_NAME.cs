namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    /// <summary>
    /// Names of the device settings that the device classes share, used through ToString().
    /// </summary>
    public enum EZ_SETTINGS_NODE_NAME
    {
        Interfaces,
        Options,
    }

    /// <summary>
    /// Names of the DeviceTypeList groups, used through ToString().
    /// </summary>
    public enum EZ_DEVICE_NAMES
    {
        Bus,
    }
}
