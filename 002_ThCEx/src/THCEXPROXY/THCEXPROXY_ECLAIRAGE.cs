/*
 * Holds a name and four values as COM-settable properties. CreeXML turns them into an ECLAIRAGE
 * XML element.
 */
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_ECLAIRAGE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_ECLAIRAGE
    {
        public THCEXPROXY_ECLAIRAGE()
        {
        }

        public string name { get; set; }
        public double Pecl { get; set; }
        public double Part_Surfacique_Ecl { get; set; }
        public int Acces_E_N { get; set; }
        public int Gestion_Eclairage { get; set; }
        /// <summary>
        /// Each call builds a fresh element with one child per property in a fixed order. XElement
        /// writes the numbers in XML invariant format, so 0.5 becomes "0.5", and a null name gives
        /// an empty Name child.
        /// </summary>
        public System.Xml.Linq.XElement CreeXML()
        {
            System.Xml.Linq.XElement eEC = new System.Xml.Linq.XElement("ECLAIRAGE");
            eEC.Add(new System.Xml.Linq.XElement("Name", name));
            eEC.Add(new System.Xml.Linq.XElement("Pecl", Pecl));
            eEC.Add(new System.Xml.Linq.XElement("Part_Surfacique_Ecl", Part_Surfacique_Ecl));
            eEC.Add(new System.Xml.Linq.XElement("Acces_E_N", Acces_E_N));
            eEC.Add(new System.Xml.Linq.XElement("Gestion_Eclairage", Gestion_Eclairage));
            return eEC;
        }
    }
}
