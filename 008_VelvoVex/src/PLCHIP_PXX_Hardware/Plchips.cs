using System.Reflection;
using System.Xml;

namespace VelvoVex.PLCHIP_PXX_Hardware
{
    /// <summary>
    /// The chip database behind _Plchips: reads the PLCHIP elements of the embedded Plchips.xml,
    /// and on demand the Device elements that list a chip's DCPN.
    /// </summary>
    public class Plchips : _Plchips
    {
        const string resourceName = "VelvoVex.PLCHIP_PXX_Hardware.Plchips.xml";

        public Plchips()
        {
            using (XmlReader xml = Open())
            {
                while (xml.ReadToFollowing("PLCHIP"))
                {
                    Plchip plchip = new Plchip();
                    plchip.LoadPlchip(xml);
                    this[plchip.Dcpn] = plchip;
                }
            }
        }

        /// <summary>
        /// Loads the chip's devices once; later calls keep the same PlchipDevice objects, which the
        /// selected devices and used pins refer to.
        /// </summary>
        public override bool LoadPlchipDevices(string dcpn)
        {
            if (!ContainsKey(dcpn))
                return false;
            Plchip plchip = this[dcpn];
            if (plchip.SupportedPlchipDevices != null)
                return true;

            PlchipDevices devices = new PlchipDevices();
            using (XmlReader xml = Open())
            {
                while (xml.ReadToFollowing("Device"))
                {
                    PlchipDevice device = new PlchipDevice();
                    if (device.Load(dcpn, xml))
                        devices.Add(device);
                }
            }
            plchip.SupportedPlchipDevices = devices;
            return true;
        }

        static XmlReader Open()
        {
            return XmlReader.Create(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName), new XmlReaderSettings { IgnoreComments = true });
        }
    }
}
