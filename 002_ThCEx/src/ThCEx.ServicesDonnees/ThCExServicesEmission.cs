/*
 * Converts THCEX_EMISSION objects to and from EMISSION XML elements. CreeEntreeAPartirDe reads
 * each named child through helpers inherited from ThCExServicesDonnees. CreeXMLElementAPartirDe
 * writes the same names back, so the two methods must stay in step for a round trip. The optional
 * water distribution network is handed to ThCExServicesReseauEauEmetteur in both directions. The
 * class is a lazily created singleton reached through InstancePartagee.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    internal class ThCExServicesEmission : ThCExServicesDonnees
    {
        /// <summary>
        /// Created on first access to InstancePartagee and reused after that; the private
        /// constructor keeps other code from making more.
        /// </summary>
        private static ThCExServicesEmission _instance;
        
        private ThCExServicesEmission(){}

        public static ThCExServicesEmission InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesEmission();
                }

                return _instance;
            }
        }

        public THCEX_EMISSION CreeEntreeAPartirDe(XElement element)
        {
            THCEX_EMISSION emission = new THCEX_EMISSION();
            emission.name = this.ObtientStringAPartirDe(element, "Name");
            emission.Type_emetteur_fr = this.ObtientIntAPartirDe(element, "Type_emetteur_fr");
            emission.Type_emetteur_ch = this.ObtientIntAPartirDe(element, "Type_emetteur_ch");
            emission.TypeRegulation_fr = this.ObtientIntAPartirDe(element, "TypeRegulation_fr");
            emission.Type_Gest_Ventilateur= this.ObtientIntAPartirDe(element, "Type_Gest_Ventilateur");
            // Several XML names differ in case from their properties: Ratio_emission_ch and
            // Ratio_emission_fr start with a capital R, Hauteur_locaux with a capital H, and Name
            // with a capital N. The writer uses the same capitalised names.
            emission.ratio_emission_ch = this.ObtientDoubleAPartirDe(element, "Ratio_emission_ch");
            emission.ratio_emission_fr = this.ObtientDoubleAPartirDe(element, "Ratio_emission_fr");
            emission.classe_variation_spatiale_ch = this.ObtientIntAPartirDe(element, "classe_variation_spatiale_ch");
            emission.Dtvsch = this.ObtientDoubleAPartirDe(element, "Dtvsch");
            emission.classe_variation_spatiale_fr = this.ObtientIntAPartirDe(element, "classe_variation_spatiale_fr");
            emission.Dtvsfr = this.ObtientDoubleAPartirDe(element, "Dtvsfr");
            emission.variation_temporelle_ch = this.ObtientIntAPartirDe(element, "variation_temporelle_ch");
            emission.Dtvtch = this.ObtientDoubleAPartirDe(element, "Dtvtch");
            emission.variation_temporelle_fr = this.ObtientIntAPartirDe(element, "variation_temporelle_fr");
            emission.Dtvtfr = this.ObtientDoubleAPartirDe(element, "Dtvtfr");
            emission.hauteur_locaux = this.ObtientIntAPartirDe(element, "Hauteur_locaux");
            emission.Xb = this.ObtientDoubleAPartirDe(element, "Xb");
            emission.ventilateur_PUIS = this.ObtientDoubleAPartirDe(element, "ventilateur_PUIS");
            emission.id_DAV = this.ObtientIntAPartirDe(element, "id_DAV");
            // The network is optional: with no RESEAU_DISTRIBUTION child, RESEAU keeps whatever
            // value a new THCEX_EMISSION has. If several such children exist, Element returns only
            // the first.
            if (element.Element("RESEAU_DISTRIBUTION") != null)
            {
                emission.RESEAU = ThCExServicesReseauEauEmetteur.InstancePartagee.CreeEntreeAPartirDe(element.Element("RESEAU_DISTRIBUTION"));
            }

            return (emission);
        }

        /// <summary>
        /// Writes the fields under the same names and in the same order that the reader looks them
        /// up.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_EMISSION emission)
        {
            XElement element = new XElement("EMISSION");
            element.Add(new XElement("Name", emission.name));
            element.Add(new XElement("Type_emetteur_fr", emission.Type_emetteur_fr));
            element.Add(new XElement("Type_emetteur_ch", emission.Type_emetteur_ch));
            element.Add(new XElement("TypeRegulation_fr", emission.TypeRegulation_fr));
            element.Add(new XElement("Type_Gest_Ventilateur", emission.Type_Gest_Ventilateur));
            element.Add(new XElement("Ratio_emission_ch", emission.ratio_emission_ch));
            element.Add(new XElement("Ratio_emission_fr", emission.ratio_emission_fr));
            element.Add(new XElement("classe_variation_spatiale_ch", emission.classe_variation_spatiale_ch));
            element.Add(new XElement("Dtvsch", emission.Dtvsch));
            element.Add(new XElement("classe_variation_spatiale_fr", emission.classe_variation_spatiale_fr));
            element.Add(new XElement("Dtvsfr", emission.Dtvsfr));
            element.Add(new XElement("variation_temporelle_ch", emission.variation_temporelle_ch));
            element.Add(new XElement("Dtvtch", emission.Dtvtch));
            element.Add(new XElement("variation_temporelle_fr", emission.variation_temporelle_fr));
            element.Add(new XElement("Dtvtfr", emission.Dtvtfr));
            element.Add(new XElement("Hauteur_locaux", emission.hauteur_locaux));
            element.Add(new XElement("Xb", emission.Xb));
            element.Add(new XElement("ventilateur_PUIS", emission.ventilateur_PUIS));
            element.Add(new XElement("id_DAV", emission.id_DAV));
            // A null network adds no child at all, so reading this output back finds no
            // RESEAU_DISTRIBUTION and leaves RESEAU unset.
            if (emission.RESEAU != null)
            {
                element.Add(ThCExServicesReseauEauEmetteur.InstancePartagee.CreeXMLElementAPartirDe(emission.RESEAU));
            }

            return (element);
        }
    }
}
