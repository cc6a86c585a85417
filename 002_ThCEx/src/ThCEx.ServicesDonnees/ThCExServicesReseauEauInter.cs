/*
 * Converts a THCEX_Reseau_eau_INTER entry to and from XML through one shared instance that is
 * created lazily. Reading builds the object from the given element, using the base-class helpers
 * for text, integer and floating-point values. Writing emits a RESEAU_INTER element with one child
 * per field. Both directions use the same tag names, so a change to one method needs the matching
 * change in the other.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesReseauEauInter : ThCExServicesDonnees
    {
        #region Singleton
        /// <summary>
        /// Stays null until InstancePartagee is first read, then holds the single instance returned
        /// to every later caller.
        /// </summary>
        private static ThCExServicesReseauEauInter _instance;

        public static ThCExServicesReseauEauInter InstancePartagee
        {
            get
            {
                // The first access creates the instance; later accesses skip this branch and reuse
                // it.
                if (_instance == null)
                {
                    _instance = new ThCExServicesReseauEauInter();
                }
                return _instance;
            }
        }
        /// <summary>
        /// Private, so InstancePartagee is the only way to get an instance.
        /// </summary>
        private ThCExServicesReseauEauInter()
        {
            ;
        }
        #endregion

        #region Méthodes Publiques
        /// <summary>
        /// Méthode permettant de créer l'entrée du réseau à partir de l'élément xml passé en paramètre
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public THCEX_Reseau_eau_INTER CreeEntreeAPartirDe(XElement element)
        {
            // The two circulator power values are read as doubles, and every other field except
            // name is read as an integer. The lowercase circulateur_puissance fields take their
            // values from capitalised tags, the same tags the writer emits.
            THCEX_Reseau_eau_INTER reseauEauInter = new THCEX_Reseau_eau_INTER()
            {
                name = ObtientStringAPartirDe(element, "Name"),

                ClasseIsolant_ch = ObtientIntAPartirDe(element, "ClasseIsolant_ch"),
                ClasseIsolant_fr = ObtientIntAPartirDe(element, "ClasseIsolant_fr"),
                Circulateur_presence_ch = ObtientIntAPartirDe(element, "Circulateur_presence_ch"),
                Circulateur_presence_fr = ObtientIntAPartirDe(element, "Circulateur_presence_fr"),
                circulateur_puissance_ch = ObtientDoubleAPartirDe(element, "Circulateur_puissance_ch"),
                circulateur_puissance_fr = ObtientDoubleAPartirDe(element, "Circulateur_puissance_fr"),
                Circulateur_vitesse_ch = ObtientIntAPartirDe(element, "Circulateur_vitesse_ch"),
                Circulateur_vitesse_fr = ObtientIntAPartirDe(element, "Circulateur_vitesse_fr"),
                Gestion_Dis_ch = ObtientIntAPartirDe(element, "Gestion_Dis_ch"),
                Lt_ch = ObtientIntAPartirDe(element, "Lt_ch"),
                Lt_fr = ObtientIntAPartirDe(element, "Lt_fr")
            };

            return reseauEauInter;
        }

        /// <summary>
        /// Méthode permettant de créer l'élément xml à partir du tab de rE inter passé en paramètre
        /// </summary>
        /// <param name="reseauEauInter"></param>
        /// <returns></returns>
        public XElement CreeXMLElementAPartirDe(THCEX_Reseau_eau_INTER reseauEauInter)
        {
            // Children are added in the same order and with the same tag names that
            // CreeEntreeAPartirDe reads, including "Name" for the name field.
            XElement element = new XElement("RESEAU_INTER");

            element.Add(new XElement("Name", reseauEauInter.name));
            element.Add(new XElement("ClasseIsolant_ch", reseauEauInter.ClasseIsolant_ch));
            element.Add(new XElement("ClasseIsolant_fr", reseauEauInter.ClasseIsolant_fr));
            element.Add(new XElement("Circulateur_presence_ch", reseauEauInter.Circulateur_presence_ch));
            element.Add(new XElement("Circulateur_presence_fr", reseauEauInter.Circulateur_presence_fr));
            element.Add(new XElement("Circulateur_puissance_ch", reseauEauInter.circulateur_puissance_ch));
            element.Add(new XElement("Circulateur_puissance_fr", reseauEauInter.circulateur_puissance_fr));
            element.Add(new XElement("Circulateur_vitesse_ch", reseauEauInter.Circulateur_vitesse_ch));
            element.Add(new XElement("Circulateur_vitesse_fr", reseauEauInter.Circulateur_vitesse_fr));
            element.Add(new XElement("Gestion_Dis_ch", reseauEauInter.Gestion_Dis_ch));
            element.Add(new XElement("Lt_ch", reseauEauInter.Lt_ch));
            element.Add(new XElement("Lt_fr", reseauEauInter.Lt_fr));

            return element;
        }
        #endregion
    }
}
