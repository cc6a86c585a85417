/*
 * Maps THCEX_PV objects to and from PHOTOVOLTAIQUE XML elements through one shared instance.
 * CreeEntreeAPartirDe reads the same seven child names that CreeXMLElementAPartirDe writes, using
 * inherited helpers to parse each child.
 */
using System.Xml.Linq;

using THCEX;

namespace ThCEx.ServicesDonnees
{
    internal class ThCExServicesPV : ThCExServicesDonnees
    {
        private static ThCExServicesPV _instance;
        private ThCExServicesPV() { }
        public static ThCExServicesPV InstancePartagee
        {
            get
            {
                // The instance is created lazily on first access; the private constructor makes
                // this property the only way to get one from outside the class.
                if (_instance == null)
                {
                    _instance = new ThCExServicesPV();
                }
                return _instance;
            }
        }

        public THCEX.THCEX_PV CreeEntreeAPartirDe(XElement element)
        {
            return new THCEX_PV
            {
                name = this.ObtientStringAPartirDe(element, "Name"),
                RS = this.ObtientDoubleAPartirDe(element, "Rs"),
                RP = this.ObtientDoubleAPartirDe(element, "Rp"),
                S = this.ObtientDoubleAPartirDe(element, "S"),
                P0 = this.ObtientDoubleAPartirDe(element, "P0"),
                Orientation = this.ObtientIntAPartirDe(element, "Orientation"),
                inclinaison = this.ObtientIntAPartirDe(element, "Inclinaison")
            };
        }

        public XElement CreeXMLElementAPartirDe(THCEX_PV pv)
        {
            // This uses the same element layout as THCEXPROXY_PV.CreeXML, so both types produce
            // matching XML. A null pv.name gives an empty Name child, and a null pv throws
            // NullReferenceException.
            XElement t_element = new XElement("PHOTOVOLTAIQUE");
            t_element.Add(new XElement("Name", pv.name));
            t_element.Add(new XElement("Rs", pv.RS));
            t_element.Add(new XElement("Rp", pv.RP));
            t_element.Add(new XElement("S", pv.S));
            t_element.Add(new XElement("P0", pv.P0));
            t_element.Add(new XElement("Orientation", pv.Orientation));
            t_element.Add(new XElement("Inclinaison", pv.inclinaison));

            return t_element;
        }
    }
}
