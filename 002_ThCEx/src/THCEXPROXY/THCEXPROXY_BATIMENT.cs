/*
 * Serialises a building to a BATIMENT XML element holding its name, HBat and SHON, then the XML of
 * each zone, then the XML of each PVS item. The constructor creates empty ZONES and PVS
 * collections, so CreeXML can loop over them unless a caller sets either property to null.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_BATIMENT")]
    public class THCEXPROXY_BATIMENT
    {
        public THCEXPROXY_BATIMENT()
        {
            ZONES = new THCEXPROXY_ZONES();
            PVS = new THCEXPROXY_PVS();
        }
        public string name { get; set; }
        public double hbat { get; set; }
        public double shon { get; set; }
        public THCEXPROXY_ZONES ZONES { get; set; }
        public THCEXPROXY_PVS PVS { get; set; }

        public XElement CreeXML()
        {
            XElement _monBat = new XElement("BATIMENT");
            // A null name adds nothing to the element, so the result is an empty Name element.
            _monBat.Add(new XElement("Name", name));
            _monBat.Add(new XElement("HBat", hbat));
            _monBat.Add(new XElement("SHON", shon));
            // All zones are written before any PV entry, and each child builds its own element
            // through its CreeXML.
            for (int i = 0; i < ZONES.Count; i++)
            {
                _monBat.Add(ZONES.Item(i).CreeXML());
            }
            for (int i = 0; i < PVS.Count; i++)
            {
                _monBat.Add(PVS.Item(i).CreeXML());
            }
            return _monBat;
        }
    }
}
