using System.Xml.Linq;
using ThCEx.Sorties;

namespace ThCEx.ServicesSorties
{
    class ThCExServicesSortiesEnergies : ThCExServicesSorties
    {
        private static ThCExServicesSortiesEnergies _instance;

        private ThCExServicesSortiesEnergies() : base()
        {
        }

        public static ThCExServicesSortiesEnergies InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSortiesEnergies();
                }                
                return _instance;
            }
        }

        /// <summary>
        /// For "Chauffage" and "ECS", solar is subtracted from the headline total but still
        /// reported in its own child. For example, a total of 120 with 20 solar gives 100.000 for
        /// Chauffage and 120.000 for any other name. The name match is exact and case-sensitive.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(ThCExSortiesEnergies energies, string nom, string definition, string unite)
        {
            // Attention la consommation solaire pour les postes chauffage et ecs contribue a la consommation des autres energies
            // Donc il faut le retirer de la consommation totale
            var total_consommation = energies.ConsommationTotale;

            // Si on prend le chauffage ou l'ecs, on doit retirer la consommation solaire de la consommation totale
            if (nom == "Chauffage" || nom == "ECS") total_consommation -= energies.ConsommationSolaire;
            // The "0.000" format rounds to three decimals. It uses the current culture, so the
            // decimal separator may be a comma.
            XElement xml_resultat = CreeXMLpourResultat(nom, definition, unite, total_consommation.ToString("0.000"));
            xml_resultat.Add(CreeXMLpourResultat("Electrique", definition, unite, energies.ConsommationElectrique.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("Gaz", definition, unite, energies.ConsommationGaz.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("Fioul", definition, unite, energies.ConsommationFioul.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("Solaire", definition, unite, energies.ConsommationSolaire.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("reseau_de_chaleur", definition, unite, energies.ConsommationReseauDeChaleur.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("bois", definition, unite, energies.ConsommationBois.ToString("0.000")));
            xml_resultat.Add(CreeXMLpourResultat("Autre_energie", definition, unite, energies.ConsommationAutre.ToString("0.000")));             
                        
            return xml_resultat;
        }
    }
}
