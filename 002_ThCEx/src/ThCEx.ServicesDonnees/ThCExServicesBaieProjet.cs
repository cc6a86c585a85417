/*
 * Converts a THCEX_BAIE_PROJET to and from a "BAIE" XML element through one shared service
 * instance. CreeEntreeAPartirDe fills each of the 21 properties from the child element with the
 * listed tag, using the inherited helpers for string, int and double, and CreeXMLElementAPartirDe
 * writes those same 21 tags back in the same order. Because reading and writing name the tags
 * one-for-one, renaming a tag on one side without the other breaks the round trip for that
 * property.
 */
using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesBaieProjet : ThCExServicesDonnees
    {
        // Constructure prive pour le singleton
        private ThCExServicesBaieProjet() { }

        // Instance privee pour le singleton
        private static ThCExServicesBaieProjet _instance;

        /// <summary>
        /// Service de gestion des donnees provenant des XMLs
        /// </summary>
        public static ThCExServicesBaieProjet InstancePartagee
        {
            // The instance is created on the first read, and every later read returns that same
            // object.
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesBaieProjet();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cree une baieProjet a partir de l'entree par defaut
        /// </summary>
        /// <returns></returns>
        public THCEX.THCEX_BAIE_PROJET CreeEntreeAPartirDe(XElement element)
        {
            // What a missing or unparsable child yields is decided by the inherited Obtient
            // helpers; the tag "Name" fills the lowercase name property, and all other tags match
            // their property names exactly, case included.
            THCEX.THCEX_BAIE_PROJET baieProjet = new THCEX.THCEX_BAIE_PROJET
            {
                name = ObtientStringAPartirDe(element, "Name"),
                Type_baie = ObtientIntAPartirDe(element, "Type_baie"),
                Type_baie_ref = ObtientIntAPartirDe(element, "Type_baie_ref"),
                Aparoi = ObtientDoubleAPartirDe(element, "Aparoi"),
                ori = ObtientIntAPartirDe(element, "ori"),
                Sw_1 = ObtientDoubleAPartirDe(element, "Sw_1"),
                Tl_1 = ObtientDoubleAPartirDe(element, "Tl_1"),
                Sw_2 = ObtientDoubleAPartirDe(element, "Sw_2"),
                Tl_2 = ObtientDoubleAPartirDe(element, "Tl_2"),
                Sw_3_ref = ObtientDoubleAPartirDe(element, "Sw_3_ref"),
                Tl_3_ref = ObtientDoubleAPartirDe(element, "Tl_3_ref"),
                Anglemph = ObtientDoubleAPartirDe(element, "Anglemph"),
                Angleml = ObtientDoubleAPartirDe(element, "Angleml"),
                Ori_masque_oph = ObtientIntAPartirDe(element, "Ori_masque_oph"),
                IBR = ObtientIntAPartirDe(element, "IBR"),
                U = ObtientDoubleAPartirDe(element, "U"),
                b = ObtientDoubleAPartirDe(element, "b"),
                Sw_1_ref = ObtientDoubleAPartirDe(element, "Sw_1_ref"),
                Tl_1_ref = ObtientDoubleAPartirDe(element, "Tl_1_ref"),
                Sw_2_ref = ObtientDoubleAPartirDe(element, "Sw_2_ref"),
                Tl_2_ref = ObtientDoubleAPartirDe(element, "Tl_2_ref"),
            };
            return baieProjet;
        }

        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_BAIE_PROJET baieProjet)
        {
            // The root is named "BAIE", and each child below carries the tag that
            // CreeEntreeAPartirDe reads for the same property.
            XElement xmlElementThCExEntreeParoiOpaque = new XElement("BAIE");

            // XElement turns each int or double into its text form, which the Obtient helpers must
            // parse back when the element is read again.
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Name", baieProjet.name));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Type_baie", baieProjet.Type_baie));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Type_baie_ref", baieProjet.Type_baie_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Aparoi", baieProjet.Aparoi));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("ori", baieProjet.ori));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Sw_1", baieProjet.Sw_1));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Tl_1", baieProjet.Tl_1));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Sw_2", baieProjet.Sw_2));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Tl_2", baieProjet.Tl_2));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Sw_3_ref", baieProjet.Sw_3_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Tl_3_ref", baieProjet.Tl_3_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Anglemph", baieProjet.Anglemph));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Angleml", baieProjet.Angleml));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Ori_masque_oph", baieProjet.Ori_masque_oph));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("IBR", baieProjet.IBR));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("U", baieProjet.U));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("b", baieProjet.b));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Sw_1_ref", baieProjet.Sw_1_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Tl_1_ref", baieProjet.Tl_1_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Sw_2_ref", baieProjet.Sw_2_ref));
            xmlElementThCExEntreeParoiOpaque.Add(new XElement("Tl_2_ref", baieProjet.Tl_2_ref));
            return xmlElementThCExEntreeParoiOpaque;
        }
    }
}
