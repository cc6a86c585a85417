/*
 * Holds the values of one project window as settable properties that COM callers can use. The
 * class writes them out as one BAIE XML element whose children are named after the properties. It
 * does no checks or calculations of its own, so each value goes into the XML exactly as it was
 * set.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_BAIE_PROJET"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_BAIE_PROJET
    {
        public THCEXPROXY_BAIE_PROJET()
        {

        }

        public string name { get; set; }

        public int Type_baie { get; set; }

        public int Type_baie_ref { get; set; }

        public double Aparoi { get; set; }

        public int ori { get; set; }

        public int Ori_masque_oph { get; set; }

        public int IBR { get; set; }

        public double Sw_1 { get; set; }

        public double Tl_1 { get; set; }

        public double Sw_2 { get; set; }

        public double Tl_2 { get; set; }

        public double Sw_3_ref { get; set; }

        public double Tl_3_ref { get; set; }

        public double Anglemph { get; set; }

        public double Angleml { get; set; }

        public double U { get; set; }

        public double b { get; set; }

        public double Sw_1_ref { get; set; }

        public double Tl_1_ref { get; set; }

        public double Sw_2_ref { get; set; }

        public double Tl_2_ref { get; set; }
    
        /// <summary>
        /// Each call builds a new element with one child per property. The name property becomes
        /// the child "Name", with a capital N. Ori_masque_oph and IBR are written after Angleml,
        /// not in the order the properties are declared, so any reader that depends on order must
        /// follow this sequence. A null name gives an empty Name element. Doubles are written with
        /// XmlConvert, so the result is the same in every culture.
        /// </summary>
        public XElement CreeXML()
        {
            XElement BAIE = new XElement("BAIE");
            BAIE.Add(new XElement("Name", name));
            BAIE.Add(new XElement("Type_baie", Type_baie));
            BAIE.Add(new XElement("Type_baie_ref", Type_baie_ref));
            BAIE.Add(new XElement("Aparoi", Aparoi));
            BAIE.Add(new XElement("ori", ori));
            BAIE.Add(new XElement("Sw_1", Sw_1));
            BAIE.Add(new XElement("Tl_1", Tl_1));
            BAIE.Add(new XElement("Sw_2", Sw_2));
            BAIE.Add(new XElement("Tl_2", Tl_2));
            BAIE.Add(new XElement("Sw_3_ref", Sw_3_ref));
            BAIE.Add(new XElement("Tl_3_ref", Tl_3_ref));
            BAIE.Add(new XElement("Anglemph", Anglemph));
            BAIE.Add(new XElement("Angleml", Angleml));
            BAIE.Add(new XElement("Ori_masque_oph", Ori_masque_oph));
            BAIE.Add(new XElement("IBR", IBR));
            BAIE.Add(new XElement("U", U));
            BAIE.Add(new XElement("b", b));
            BAIE.Add(new XElement("Sw_1_ref", Sw_1_ref));
            BAIE.Add(new XElement("Tl_1_ref", Tl_1_ref));
            BAIE.Add(new XElement("Sw_2_ref", Sw_2_ref));
            BAIE.Add(new XElement("Tl_2_ref", Tl_2_ref));
            return BAIE;
        }
    }
}
