using System;
using Telvotec.Util;
namespace Telvotec.Communications.NxpLpc2xxxIsp
{
    /// <summary>
    /// Enumerated constants defining the infamous long list of instantiations of processors per Philips' ISP Programming Guide.
    /// </summary>
    public enum PartIdNumbers
    {
        /// <summary>
        /// LPC1111/101
        /// </summary>
        [StringValue("LPC1111/101")]
        [ProcessorCoreValue(ProcessorCore.CortexM0)]
        LPC1111_101 = 0x041E502B,
        /// <summary>
        /// LPC1111/102
        /// </summary>
        [StringValue("LPC1111/102")]
        [ProcessorCoreValue(ProcessorCore.CortexM0)]
        LPC1111_102 = 0x2516D02B,
        /// <summary>
        /// LPC11C22FBD48/301
        /// </summary>
        [StringValue("LPC11C22FBD48/301")]
        [ProcessorCoreValue(ProcessorCore.CortexM0)]
        LPC11C22_301 = 0x1431102B,
        /// <summary>
        /// LPC11C14FBD48/301
        /// </summary>
        [StringValue("LPC11C14FBD48/301")]
        [ProcessorCoreValue(ProcessorCore.CortexM0)]
        LPC11C14_301 = 0x1440102B,
        //LPC1751 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0
        /// <summary>
        /// LPC1751 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0
        /// </summary>
        [StringValue("LPC1751")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1751 = 0x25001110,
        //LPC1752 – single-chip 512kB/64kB, USB 2.0
        /// <summary>
        /// LPC1752 – single-chip 512kB/64kB, USB 2.0
        /// </summary>
        [StringValue("LPC1752")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1752 = 0x25001121,
        //LPC1754 – single-chip 512kB/64kB, MAC, USB 2.0
        /// <summary>
        /// LPC1754 – single-chip 512kB/64kB, MAC, USB 2.0
        /// </summary>
        [StringValue("LPC1754")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1754 = 0x25011722,
        //LPC1756 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1756 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1756")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1756 = 0x25011723,
        //LPC1758 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The Go
        /// <summary>
        /// LPC1758 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The Go
        /// </summary>
        [StringValue("LPC1758")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1758 = 0x25013F37,
        //LPC1764 – single-chip 256kB/32kB, USB 2.0
        /// <summary>
        /// LPC1764 – single-chip 256kB/32kB, USB 2.0
        /// </summary>
        [StringValue("LPC1764")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1764 = 0x26011922,
        //LPC1765 – single-chip 256kB/64kB, USB 2.0
        /// <summary>
        /// LPC1765 – single-chip 256kB/64kB, USB 2.0
        /// </summary>
        [StringValue("LPC1765")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1765 = 0x26013733,
        //LPC1766 – single-chip 256kB/32kB, MAC, USB 2.0
        /// <summary>
        /// LPC1766 – single-chip 256kB/32kB, MAC, USB 2.0
        /// </summary>
        [StringValue("LPC1766")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1766 = 0x26013F33,
        //LPC1768 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1768 – single-chip 512kB/64kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1768")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1768 = 0x26013F37,
        //LPC1774 – single-chip 256kB/32kB, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1774 – single-chip 256kB/32kB, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1774")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1774 = 0x27011132,
        //LPC1776 – single-chip 256kB/64kB, MAC, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1776 – single-chip 256kB/64kB, MAC, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1776")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1776 = 0x27191F43,
        //LPC1777 – single-chip, 512kB/96kB, MAC, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1777 – single-chip, 512kB/96kB, MAC, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1777")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1777 = 0x27193747,
        //LPC1778 – single-chip, 512kB/96kB, MAC, USB 2.0 with On-The-Go
        /// <summary>
        /// LPC1778 – single-chip, 512kB/96kB, MAC, USB 2.0 with On-The-Go
        /// </summary>
        [StringValue("LPC1778")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1778 = 0x27193F47,
        /// <summary>
        /// LPC1785 – 512kB/96kB, Infrared Data Association (IrDA), USB 2.0 with On-The-Go, SVG, LCD Controller, PCM
        /// </summary>
        [StringValue("LPC1785")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1785 = 0x281D1743,
        //LPC1786 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// <summary>
        /// LPC1786 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// </summary>
        [StringValue("LPC1786")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1786 = 0x281D1F43,
        //LPC1787 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// <summary>
        /// LPC1787 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// </summary>
        [StringValue("LPC1787")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1787 = 0x281D3747,
        //LPC1788 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// <summary>
        /// LPC1788 – single-chip, 512kB/96kB, CAN, MAC, USB 2.0 with On-The-Go, SVG, LCD, PCM
        /// </summary>
        [StringValue("LPC1788")]
        [ProcessorCoreValue(ProcessorCore.CortexM3)]
        LPC1788 = 0x281D3F47,
        //LPC2360 – single-chip 128KB/58KB, 10/100 Ethernet MAC, CAN, USB 2.0 with On-The-Go, External Memory Controller
        //Not Specified in the ISP Programing Guide
        
        //LPC2364 - single-chip 128kB/16kB, USB 2.0
        /// <summary>
        /// LPC2364 - single-chip 128kB/16kB, USB 2.0
        /// </summary>
        [StringValue("LPC2364")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2364 = 0x1600F902,
        //LPC2365 - single-chip 128kB/40kB, USB 2.0
        /// <summary>
        /// LPC2365 - single-chip 128kB/40kB, USB 2.0
        /// </summary>
        [StringValue("LPC2365")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2365 = 0x1600E823,
        //LPC2366 - single-chip 128kB/32kB, USB 2.0
        /// <summary>
        /// LPC2366 - single-chip 128kB/32kB, USB 2.0
        /// </summary>
        [StringValue("LPC2366")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2366 = 0x1600F923,
        //LPC2367 - single-chip 256kB/64kB USB 2.0
        /// <summary>
        /// LPC2367 - single-chip 256kB/64kB USB 2.0
        /// </summary>
        [StringValue("LPC2367")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2367 = 0x1600E825,
        //LPC2368 - single-chip 512 kB/58kB USB 2.0
        /// <summary>
        /// LPC2368 - single-chip 512 kB/58kB USB 2.0
        /// </summary>
        [StringValue("LPC2368")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2368 = 0x1600F925,
        //LPC2377 - single-chip 512kB/58kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller
        /// <summary>
        /// LPC2377 - single-chip 512kB/58kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller
        /// </summary>
        [StringValue("LPC2377")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2377 = 0x1700E825,
        //LPC2378 - single-chip 512kB/58kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// <summary>
        /// LPC2378 - single-chip 512kB/58kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// </summary>
        [StringValue("LPC2378")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2378 = 0x1700FD25,
        //LPC2387 - single-chip 512kB/98kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// <summary>
        /// LPC2387 - single-chip 512kB/98kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// </summary>
        [StringValue("LPC2387")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2387 = 0x1800F935,
        //LPC2388 - single-chip 512kB/68kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// <summary>
        /// LPC2388 - single-chip 512kB/68kB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller and optional Code protection
        /// </summary>
        [StringValue("LPC2388")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2388 = 0x1800FF35,
        //LPC2458 – single-chip 512KB/98KB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller
        /// <summary>
        /// LPC2458 – single-chip 512KB/98KB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, External Memory Controller
        /// </summary>
        [StringValue("LPC2458")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2458 = 0x1500FF35,
        //LPC2468 – single-chip 512KB/58KB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, SPI
        /// <summary>
        /// LPC2468 – single-chip 512KB/58KB, 10/100 Ethernet MAC, USB 2.0 with On-The-Go, SPI
        /// </summary>
        [StringValue("LPC2468")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2468 = 0x1600FF35,
        //LPC2478 – single-chip 512KB/98KB, 10/100 Ethernet MAC, USB 2 with On-The-Go
        /// <summary>
        /// LPC2478 – single-chip 512KB/98KB, 10/100 Ethernet MAC, USB 2 with On-The-Go
        /// </summary>
        [StringValue("LPC2478")]
        [ProcessorCoreValue(ProcessorCore.Arm7TMDI_S)]
        LPC2478 = 0x1701FF35,
        //LPC4088 – single-chip 512kB program flash /98kB data SRAM, 10/100 Ethernet MAC, USB 2 with On-The-Go, 256kB data Flash
        /// <summary>
        /// LPC4088 – single-chip 512kB program flash /98kB data SRAM, 10/100 Ethernet MAC, USB 2 with On-The-Go, 256kB data Flash
        /// </summary>
        [StringValue("LPC4088")]
        [ProcessorCoreValue(ProcessorCore.CortexM4)]
        LPC4088 = 0x481D3F47,

    }
}
