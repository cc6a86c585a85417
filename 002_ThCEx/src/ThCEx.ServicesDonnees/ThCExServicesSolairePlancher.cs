/*
 * Converts a SOLAIRE_PLANCHER record between its THCEX object form and an XML element, through one
 * lazily created shared instance. CreeEntreeAPartirDe reads four child values with the inherited
 * string, double and int readers, and CreeXMLElementAPartirDe writes the same four tag names back.
 * Both methods must keep identical tag spellings, or a written element no longer reads back into
 * the same record.
 */
using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
    /// <summary>
    /// Service de consultation centralisée pour les données de type SolairePlancher
    /// </summary>
    internal class ThCExServicesSolairePlancher : ThCExServicesDonnees
    {
        /// <summary>
        /// Created on the first read of InstancePartagee and reused afterwards; the private
        /// constructor keeps other code from building another instance.
        /// </summary>
        private static ThCExServicesSolairePlancher _instance;
        private ThCExServicesSolairePlancher() { }

        /// <summary>
        /// Singleton
        /// </summary>
        public static ThCExServicesSolairePlancher InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSolairePlancher();
                }
                return _instance;
            }
        }

        #region Méthodes publiques

        public THCEX.THCEX_SOLAIRE_PLANCHER CreeEntreeAPartirDe(XElement element)
        {
            THCEX.THCEX_SOLAIRE_PLANCHER entree = new THCEX.THCEX_SOLAIRE_PLANCHER()
            {
                name = ObtientStringAPartirDe(element, "name"),
                PLANCHER_A = ObtientDoubleAPartirDe(element, "PLANCHER_A"),
                PLANCHER_D = ObtientIntAPartirDe(element, "PLANCHER_D"),
                PLANCHER_E = ObtientIntAPartirDe(element, "PLANCHER_E")
            };
            return entree;
        }

        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_SOLAIRE_PLANCHER solairePlancher)
        {
            // Uses the same lowercase name tag the reader looks for. XElement writes the int and
            // double values in XML's invariant text form, so the decimal separator does not depend
            // on the culture.
            XElement entree = new XElement("SOLAIRE_PLANCHER");
            entree.Add(new XElement("name", solairePlancher.name));
            entree.Add(new XElement("PLANCHER_A", solairePlancher.PLANCHER_A));
            entree.Add(new XElement("PLANCHER_D", solairePlancher.PLANCHER_D));
            entree.Add(new XElement("PLANCHER_E", solairePlancher.PLANCHER_E));
            return entree;
        }
        #endregion
    }
}
