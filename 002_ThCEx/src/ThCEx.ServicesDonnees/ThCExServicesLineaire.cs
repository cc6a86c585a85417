using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
    /// <summary>
    /// Services permettant de convertir les elements Lineaire
    /// </summary>
    internal class ThCExServicesLineaire : ThCExServicesDonnees
    {
        private static ThCExServicesLineaire _instance;

        private ThCExServicesLineaire()
        {
        }

        /// <summary>
        /// Fournit l'instance partagee de ce service
        /// </summary>
        public static ThCExServicesLineaire InstancePartagee
        {
            get
            {
                // Created on first access, then the same instance is returned on every later call.
                if (_instance == null)
                {
                    _instance = new ThCExServicesLineaire();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cree un element lineaire a partir d'un element XML, et le renvoi
        /// </summary>
        public THCEX.THCEX_LINEAIRE CreeEntreeAPartirDe(XElement element)
        {
            // Reads the same child names that CreeXMLElementAPartirDe writes, so renaming one side
            // breaks the round trip. The name field comes from the "Name" element.
            return new THCEX.THCEX_LINEAIRE
                {
                    name = ObtientStringAPartirDe(element, "Name"),
                    Longueur = ObtientDoubleAPartirDe(element, "Longueur"),
                    Psi = ObtientDoubleAPartirDe(element, "Psi"),
                    Type_Lineaire_ref = ObtientIntAPartirDe(element, "Type_Lineaire_ref"),
                    b = ObtientDoubleAPartirDe(element, "b"),
                    ori = ObtientIntAPartirDe(element, "ori"),
                    S_op_c = ObtientDoubleAPartirDe(element, "S_op_c"),
                    S_op_e = ObtientDoubleAPartirDe(element, "S_op_e")
                };
        }

        /// <summary>
        /// Cree un element XML a partir d'un element lineaire, et le renvoi
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_LINEAIRE lineaire)
        {
            // Numbers are written through XmlConvert, so their format never depends on culture:
            // 0.5 stays "0.5", never "0,5".
            var element = new XElement("LINEAIRE");
            // Child order here is the order seen in the output.
            element.Add(new XElement("Name", lineaire.name));
            element.Add(new XElement("Longueur", lineaire.Longueur));
            element.Add(new XElement("Psi", lineaire.Psi));
            element.Add(new XElement("Type_Lineaire_ref", lineaire.Type_Lineaire_ref));
            element.Add(new XElement("b", lineaire.b));
            element.Add(new XElement("ori", lineaire.ori));
            element.Add(new XElement("S_op_c", lineaire.S_op_c));
            element.Add(new XElement("S_op_e", lineaire.S_op_e));
            return element;
        }
    }
}
