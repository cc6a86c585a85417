/*
 * Gathers the inputs of one generator record as COM-settable properties, together with a nested
 * collection of storage records. CreeXML serializes all of this into a single GENERATEUR element.
 * Scalar properties become one child element each, and after them come the elements produced by
 * each storage record's own CreeXML, in list order. A caller fills the properties, adds any
 * storage records, and then asks for the XML.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_GENERATEUR")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_GENERATEUR
    {
        public THCEXPROXY_GENERATEUR()
        {
	        // The collection is created up front so CreeXML can read its Count straight away. A
	        // generator with no storage records therefore serializes with no storage children.
	        STOCKAGES_ECS = new THCEXPROXY_STOCKAGES_ECS();
        }

        public string name { get; set; }
        public int Energie_ch { get; set; }
        public int Energie_fr { get; set; }
        public int Nb_identique { get; set; }
        public int Mode_production { get; set; }
        public int Type_generateur { get; set; }
        public double Pnom { get; set; }
        public double Pnom_fr { get; set; }
        public double QP0 { get; set; }
        public double Pelec_Aux { get; set; }
        public int Standard { get; set; }
        public double Pv { get; set; }
        public double Rpn { get; set; }
        public double Rpint { get; set; }
        public int instantannee { get; set; }
        public int Maintenu { get; set; }
        public double Pint { get; set; }
        public double Pmin { get; set; }
        public double cce { get; set; }
        public double ce { get; set; }
        public int Regulation_ch { get; set; }
        public int Regulation_fr { get; set; }
        public int Loi_eau_ch { get; set; }
        public int Loi_eau_fr { get; set; }
        public double COP_m7_degiv { get; set; }
        public double Cop_nom { get; set; }
        public double EER_nom { get; set; }
        public double COP_corr { get; set; }
        public double EER_corr { get; set; }
        public double Auxiliaire_ext { get; set; }
        public int Type_echangeur { get; set; }
        public int Classe_Isolation_secondaire { get; set; }
        
        /// <summary>
        /// These are the nested records whose XML is appended after all scalar children.
        /// </summary>
        public THCEXPROXY_STOCKAGES_ECS STOCKAGES_ECS { get; set; }

        public int Absorption { get; set; }

        public int Compression_Chaud { get; set; }

        public int Compression_Froid { get; set; }
        
        /// <summary>
        /// Every scalar property is written exactly once, in this order, which differs from the
        /// declaration order. Most element names repeat the property names, but two change case.
        /// Type_generateur is written as "Type_Generateur" and Cop_nom as "COP_nom", so any reader
        /// must look for those exact names. Doubles and ints are written in XML invariant format,
        /// and a null name yields an empty Name element.
        /// </summary>
        public XElement CreeXML()
        {
            XElement eGE = new XElement("GENERATEUR");
            eGE.Add(new XElement("Name", name));
            eGE.Add(new XElement("Energie_ch", Energie_ch));
            eGE.Add(new XElement("Energie_fr", Energie_fr));
            eGE.Add(new XElement("Mode_production", Mode_production));
            eGE.Add(new XElement("Type_Generateur", Type_generateur));
            eGE.Add(new XElement("Pnom", Pnom));
            eGE.Add(new XElement("Pnom_fr", Pnom_fr));
            eGE.Add(new XElement("QP0", QP0));
            eGE.Add(new XElement("Pelec_Aux", Pelec_Aux));
            eGE.Add(new XElement("Rpn", Rpn));
            eGE.Add(new XElement("Pint", Pint));
            eGE.Add(new XElement("Pmin", Pmin));
            eGE.Add(new XElement("ce", ce));
            eGE.Add(new XElement("Pv", Pv));
            eGE.Add(new XElement("Standard", Standard));
            eGE.Add(new XElement("Maintenu", Maintenu));
            eGE.Add(new XElement("Rpint", Rpint));
            eGE.Add(new XElement("instantannee", instantannee));
            eGE.Add(new XElement("cce", cce));
            eGE.Add(new XElement("Regulation_ch", Regulation_ch));
            eGE.Add(new XElement("Regulation_fr", Regulation_fr));
            eGE.Add(new XElement("Absorption", Absorption));
            eGE.Add(new XElement("Compression_Chaud", Compression_Chaud));
            eGE.Add(new XElement("Compression_Froid", Compression_Froid));
            eGE.Add(new XElement("Loi_eau_ch", Loi_eau_ch));
            eGE.Add(new XElement("Loi_eau_fr", Loi_eau_fr));
            eGE.Add(new XElement("COP_m7_degiv", COP_m7_degiv));
            eGE.Add(new XElement("COP_nom", Cop_nom));
            eGE.Add(new XElement("EER_nom", EER_nom));
            eGE.Add(new XElement("COP_corr", COP_corr));
            eGE.Add(new XElement("EER_corr", EER_corr));
            eGE.Add(new XElement("Auxiliaire_ext", Auxiliaire_ext));
            eGE.Add(new XElement("Nb_identique", Nb_identique));
            eGE.Add(new XElement("Type_echangeur", Type_echangeur));
            eGE.Add(new XElement("Classe_Isolation_secondaire", Classe_Isolation_secondaire));
            // Each storage record's element is appended under GENERATEUR in index order. For
            // example, two records give two extra children after Classe_Isolation_secondaire.
            for (int i=0; i<STOCKAGES_ECS.Count; i++)
            {
	            eGE.Add(STOCKAGES_ECS.Item(i).CreeXML());
            }
            return eGE;
        }
    }
}
