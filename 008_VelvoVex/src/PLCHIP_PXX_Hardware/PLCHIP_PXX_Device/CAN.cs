/*
 * Bus-type device for the CAN controller; it adds nothing beyond its Bus base except the bit rates
 * it offers.
 */
using Irony.Parsing;
using Telvotec.LDDLL;
using System.Windows.Forms;
using Telvotec.EZLadder.Framework.LDObjs;
using Telvotec.EZLadder.Framework.Targets;
using Telvotec.EZLadder.Framework;
using LDVerify.Compile;
using Telvotec.Communications;
using VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms;


namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device
{
    public class CAN : Bus
    {
        public CAN(PlchipDevice plchipDevice) : base(plchipDevice)
        {
        }

        /// <summary>
        /// Each numeric value matches its StringValue text, e.g. BitRate_500K is 500.
        /// </summary>
        internal enum BitRate
        {
            [Telvotec.Util.StringValue("250K")]
            BitRate_250K = 250,
            [Telvotec.Util.StringValue("500K")]
            BitRate_500K = 500,
        }
    }
}
