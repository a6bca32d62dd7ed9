/*
 * Recursively moves an element and all its descendants that have no namespace into the given
 * namespace, leaving already-namespaced names and all attributes unchanged.
 */
using System.Xml.Linq;

namespace VelvoVex.PLCHIP_PXX_Hardware.PLCHIP_PXX_Device.Forms
{
    public static class XMLHelper
    {
        public static void SetDefaultXmlNamespace(this XElement xelem, XNamespace xmlns)
        {
            if (xelem.Name.NamespaceName == string.Empty)
                xelem.Name = xmlns + xelem.Name.LocalName;
            foreach (var e in xelem.Elements())
            {
                SetDefaultXmlNamespace(e, xmlns);
            }
        }
        
    }
}
