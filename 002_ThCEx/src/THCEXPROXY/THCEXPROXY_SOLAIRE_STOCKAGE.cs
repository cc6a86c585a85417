/*
 * COM-visible data object for a named storage entry whose settable properties CreeXML turns into a
 * SOLAIRE_STOCKAGE XML element with one child per property. CreeXML reads the properties at call
 * time and builds a new element on each call, so changes made afterwards need another call.
 */
namespace THCEXPROXY
{
    using System.Runtime.InteropServices;
    using System.Xml.Linq;

    [ProgId("THCEXPROXY_SOLAIRE_STOCKAGE"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_SOLAIRE_STOCKAGE
    {
        public THCEXPROXY_SOLAIRE_STOCKAGE()
        {
        }

        public string name { get; set; }

        public double Vn { get; set; }

        public double UA { get; set; }

        public double Cr { get; set; }

        public int Type_stockage { get; set; }

        public int UA_ou_Cr { get; set; }

        public int Appoint_integre { get; set; }

        public int Calcul_Faux { get; set; }

        public int Fonctionnement_appoint { get; set; }

        public int Nb_identique { get; set; }

        public double Faux { get; set; }

        public double Vap { get; set; }

        public int Ind_VC_HVC { get; set; }

        public int usage { get; set; }

        public double Lsatot { get; set; }

        public double Lsahvc { get; set; }

        /// <summary>
        /// Child order differs from declaration order: Fonctionnement_appoint and Nb_identique come
        /// before Appoint_integre. Calcul_Faux is written under the tag Calcul_faux and usage under
        /// Usage, so readers matching exact tag names must use these spellings.
        /// </summary>
        public XElement CreeXML()
        {
            XElement element = new XElement("SOLAIRE_STOCKAGE");
            // LINQ to XML ignores null content, so a null name yields an empty name element rather
            // than a missing one.
            element.Add(new XElement("name", name));
            // LINQ to XML formats numbers with XmlConvert, so output does not depend on the
            // current culture; for example 2.5 is always written as 2.5.
            element.Add(new XElement("Vn", Vn));
            element.Add(new XElement("UA", UA));
            element.Add(new XElement("Cr", Cr));
            element.Add(new XElement("Type_stockage", Type_stockage));
            element.Add(new XElement("UA_ou_Cr", UA_ou_Cr));
            element.Add(new XElement("Fonctionnement_appoint", Fonctionnement_appoint));
            element.Add(new XElement("Nb_identique", Nb_identique));
            element.Add(new XElement("Appoint_integre", Appoint_integre));
            element.Add(new XElement("Calcul_faux", Calcul_Faux));
            element.Add(new XElement("Faux", Faux));
            element.Add(new XElement("Vap", Vap));
            element.Add(new XElement("Ind_VC_HVC", Ind_VC_HVC));
            element.Add(new XElement("Usage", usage));
            element.Add(new XElement("Lsatot", Lsatot));
            element.Add(new XElement("Lsahvc", Lsahvc));
            return element;
        }
    }
}
