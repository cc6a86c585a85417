/*
 * COM-visible PV description that can serialise itself to a PHOTOVOLTAIQUE XML element, whose
 * child names match those read by ThCExServicesPV.CreeEntreeAPartirDe.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_PV")]
    public class THCEXPROXY_PV
    {
        public THCEXPROXY_PV()
        {
        }

        public string name { get; set; }
        public double RS { get; set; }
        public double RP { get; set; }
        public double S { get; set; }
        public double P0 { get; set; }
        public int Orientation { get; set; }
        public int inclinaison { get; set; }

        public XElement CreeXML()
        {
            // Children are added in a fixed order. LINQ to XML writes the numbers in
            // culture-invariant form, and a null name gives an empty Name element.
            XElement t_element = new XElement("PHOTOVOLTAIQUE");
            t_element.Add(new XElement("Name", name));
            t_element.Add(new XElement("Rs", RS));
            t_element.Add(new XElement("Rp", RP));
            t_element.Add(new XElement("S", S));
            t_element.Add(new XElement("P0", P0));
            t_element.Add(new XElement("Orientation", Orientation));
            t_element.Add(new XElement("Inclinaison", inclinaison));

            return t_element;
        }
    }
}
