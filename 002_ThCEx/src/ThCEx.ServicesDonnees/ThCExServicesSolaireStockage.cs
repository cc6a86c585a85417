/*
 * Converts one storage description between a SOLAIRE_STOCKAGE XML element and a
 * THCEX.THCEX_SOLAIRE_STOCKAGE object, through a single shared instance. Reading relies on the
 * typed helpers of ThCExServicesDonnees for each child element. Writing emits the same sixteen
 * children in the same order, so a written element reads back into the same fields.
 */
using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesSolaireStockage : ThCExServicesDonnees
    {
        #region Champs privés

        private static ThCExServicesSolaireStockage _instance;

        #endregion

        private ThCExServicesSolaireStockage()
        { }

        #region Propriétés

        /// <summary>
        /// Created on first access and reused afterwards; the private constructor leaves this
        /// property as the only way to get an instance.
        /// </summary>
        public static ThCExServicesSolaireStockage InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSolaireStockage();
                }

                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// The element's own name is not checked, so any element with these children is accepted;
        /// each property is filled from the child whose tag is given beside it.
        /// </summary>
        public THCEX.THCEX_SOLAIRE_STOCKAGE CreeEntreeAPartirDe(XElement element)
        {
            THCEX.THCEX_SOLAIRE_STOCKAGE lineSolaireStockage = new THCEX.THCEX_SOLAIRE_STOCKAGE();
            lineSolaireStockage.name = ObtientStringAPartirDe(element, "name");
            lineSolaireStockage.Vn = ObtientDoubleAPartirDe(element, "Vn");
            lineSolaireStockage.UA = ObtientDoubleAPartirDe(element, "UA");
            lineSolaireStockage.Cr = ObtientDoubleAPartirDe(element, "Cr");
            lineSolaireStockage.Type_stockage = ObtientIntAPartirDe(element, "Type_stockage");
            lineSolaireStockage.UA_ou_Cr = ObtientIntAPartirDe(element, "UA_ou_Cr");
            lineSolaireStockage.Fonctionnement_appoint = ObtientIntAPartirDe(element, "Fonctionnement_appoint");
            lineSolaireStockage.Nb_identique = ObtientIntAPartirDe(element, "Nb_identique");
            lineSolaireStockage.Appoint_integre = ObtientIntAPartirDe(element, "Appoint_integre");


            // Tag names here do not always match property names: Calcul_Faux reads "Calcul_faux"
            // and usage reads "Usage". The writer uses the same spellings, so a rename must be
            // made in both methods.
            lineSolaireStockage.Calcul_Faux = ObtientIntAPartirDe(element, "Calcul_faux");
            lineSolaireStockage.Faux = ObtientDoubleAPartirDe(element, "Faux");
            lineSolaireStockage.Vap = ObtientDoubleAPartirDe(element, "Vap");
            lineSolaireStockage.Ind_VC_HVC = ObtientIntAPartirDe(element, "Ind_VC_HVC");
            lineSolaireStockage.usage = ObtientIntAPartirDe(element, "Usage");
            lineSolaireStockage.Lsatot = ObtientDoubleAPartirDe(element, "Lsatot");
            lineSolaireStockage.Lsahvc = ObtientDoubleAPartirDe(element, "Lsahvc");

            return lineSolaireStockage;
        }

        /// <summary>
        /// Builds a new element from the object's current values; XElement formats the doubles and
        /// ints with XmlConvert, independent of the current culture.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_SOLAIRE_STOCKAGE solaireStockage)
        {
            XElement element = new XElement("SOLAIRE_STOCKAGE");
            element.Add(new XElement("name", solaireStockage.name));
            element.Add(new XElement("Vn", solaireStockage.Vn));
            element.Add(new XElement("UA", solaireStockage.UA));
            element.Add(new XElement("Cr", solaireStockage.Cr));
            element.Add(new XElement("Type_stockage", solaireStockage.Type_stockage));
            element.Add(new XElement("UA_ou_Cr", solaireStockage.UA_ou_Cr));
            element.Add(new XElement("Fonctionnement_appoint", solaireStockage.Fonctionnement_appoint));
            element.Add(new XElement("Nb_identique", solaireStockage.Nb_identique));
            element.Add(new XElement("Appoint_integre", solaireStockage.Appoint_integre));
            element.Add(new XElement("Calcul_faux", solaireStockage.Calcul_Faux));
            element.Add(new XElement("Faux", solaireStockage.Faux));
            element.Add(new XElement("Vap", solaireStockage.Vap));
            element.Add(new XElement("Ind_VC_HVC", solaireStockage.Ind_VC_HVC));
            element.Add(new XElement("Usage", solaireStockage.usage));
            element.Add(new XElement("Lsatot", solaireStockage.Lsatot));
            element.Add(new XElement("Lsahvc", solaireStockage.Lsahvc));
            return element;
        }
    }
}
