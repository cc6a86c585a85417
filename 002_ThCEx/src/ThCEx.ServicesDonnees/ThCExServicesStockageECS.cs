using System.Xml.Linq;
using ThCEx.ServicesDonnees;

namespace ThCEx.ServicesDonnees
{
    /// <summary>
    /// Services permettant de convertir les elements Stockage ECS
    /// </summary>
    internal class ThCExServicesStockageECS : ThCExServicesDonnees
    {
        private static ThCExServicesStockageECS _instance;

        private ThCExServicesStockageECS()
        {
        }

        /// <summary>
        /// Fournit l'instance partagee de ce service
        /// </summary>
        public static ThCExServicesStockageECS InstancePartagee
        {
            get
            {
                // Created on first access; later calls return the same instance.
                if (_instance == null)
                {
                    _instance = new ThCExServicesStockageECS();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Cree un element stockage ECS a partir d'un element XML, et le renvoi
        /// </summary>
        public THCEX.THCEX_STOCKAGE_ECS CreeEntreeAPartirDe(XElement element)
        {
            // Child names must match those written by CreeXMLElementAPartirDe so a saved element
            // reads back into the same fields.
            return new THCEX.THCEX_STOCKAGE_ECS
                {
                    name = ObtientStringAPartirDe(element, "Name"),
                    Vs = ObtientDoubleAPartirDe(element, "Vs"),
                    Cr = ObtientDoubleAPartirDe(element, "Cr"),
                    Nb_identique = ObtientIntAPartirDe(element, "Nb_identique"),
                    Type_stockage = ObtientIntAPartirDe(element, "Type_stockage")
                };
        }

        /// <summary>
        /// Cree un element XML a partir d'un element stockage ECS, et le renvoi
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_STOCKAGE_ECS stockageEcs)
        {
            // The root is named "STOCKAGE", not after the type; only the child elements carry
            // values.
            var element = new XElement("STOCKAGE");
            element.Add(new XElement("Name", stockageEcs.name));
            // Vs and Cr are doubles, written through XmlConvert so their format does not depend on
            // culture.
            element.Add(new XElement("Vs", stockageEcs.Vs));
            element.Add(new XElement("Cr", stockageEcs.Cr));
            element.Add(new XElement("Nb_identique", stockageEcs.Nb_identique));
            element.Add(new XElement("Type_stockage", stockageEcs.Type_stockage));
            return element;
        }
    }
}
