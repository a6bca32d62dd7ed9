/*
 * Declares the TargetOptions overloads that read and write a target's bootloader options. The bool
 * forms give their packet error through an out parameter, and the write forms return it.
 */
namespace Telvotec.Communications.TelvotecBootloader
{
    /// <summary>
    /// Reading and writing a target's bootloader options (TargetOptions packet).
    /// </summary>
    public interface ITelvotecPacketTargetOptions
    {
        /// <summary>
        /// In the options form, a data version of 1 selects the Ethernet setup pair below, and any
        /// other version selects the whole-block pair.
        /// </summary>
        bool TargetOptions(out TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedOptions, out uint bootloaderDataVersion, out TargetCommunications.enumPacketError pktErr);
        bool TargetOptions(out TelvotecBootloaderEthernetSetup ethSetup, out TargetCommunications.enumPacketError pktErr);
        TargetCommunications.enumPacketError TargetOptions(TelvotecBootloaderEthernetSetup ethSetup);
        bool TargetOptions(TelvotecBootloaderPacket.enumTelvotecBootloaderSupportedTargetOptions supportedTargetOptions, out TelvotecBootloaderAllOptions setup, out TargetCommunications.enumPacketError pktErr);
        TargetCommunications.enumPacketError TargetOptions(TelvotecBootloaderAllOptions setup);
    }
}
