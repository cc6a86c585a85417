/*
 * Converts a THCEX_Paroi_opaque to and from a "PAROI_OPAQUE" XML element through one shared,
 * lazily created service instance. Reading and writing use the same eight tags, so both methods
 * must change together to keep a record readable after it is written.
 */
using System.Xml.Linq;


namespace ThCEx.ServicesDonnees
{
    class ThCExServicesParoiOpaque : ThCExServicesDonnees
    {
        // Constructure prive pour le singleton
        private ThCExServicesParoiOpaque() { }

        // Instance privee pour le singleton
        private static ThCExServicesParoiOpaque _instance;

        /// <summary>
        /// Service de gestion des donnees provenant des XMLs
        /// </summary>
        public static ThCExServicesParoiOpaque InstancePartagee
        {
            // Built on the first read; every later read returns that same object.
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesParoiOpaque();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cree une paroi a partir de l'entree par defaut
        /// </summary>
        /// <returns></returns>
        public THCEX.THCEX_Paroi_opaque CreeEntreeAPartirDe(XElement element)
        {
            // Several tags differ in case from their properties: Type_Paroi_Ref fills
            // Type_paroi_ref, B fills b, Ori fills ori and Name fills name, and XML tag names are
            // case-sensitive.
            THCEX.THCEX_Paroi_opaque paroi = new THCEX.THCEX_Paroi_opaque
            {
                name = ObtientStringAPartirDe(element, "Name"),
                Type_paroi_ref = ObtientIntAPartirDe(element, "Type_Paroi_Ref"),
                Surface = ObtientDoubleAPartirDe(element, "Surface"),
                b = ObtientDoubleAPartirDe(element, "B"),
                U = ObtientDoubleAPartirDe(element, "U"),
                ori = ObtientIntAPartirDe(element, "Ori"),
                S_op_c = ObtientDoubleAPartirDe(element, "S_op_c"),
                S_op_e = ObtientDoubleAPartirDe(element, "S_op_e"),
            };
            return paroi;
        }

        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_Paroi_opaque paroi)
        {
            // Children are written with exactly the tags read in CreeEntreeAPartirDe, including
            // the capitalised B, Ori and Type_Paroi_Ref.
            XElement xmlElementThCExEntreeParoiOpaque = new XElement("PAROI_OPAQUE");

            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Name", paroi.name));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Type_Paroi_Ref", paroi.Type_paroi_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Surface", paroi.Surface));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("B", paroi.b));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("U", paroi.U));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Ori", paroi.ori));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("S_op_c", paroi.S_op_c));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("S_op_e", paroi.S_op_e));
            return xmlElementThCExEntreeParoiOpaque;
        }
    }
}
