/*
 * Builds the GENERATION results element, with one GENERATEUR child per generator named by its
 * trimmed Nom. Each child holds a heating, hot-water or cooling block for each production mode the
 * generator has. Every figure goes through CreeXMLpourResultat, inherited from
 * ThCExServicesSorties, with a key, a French label, a unit and a text value. The class is a lazily
 * created singleton reached through InstancePartagee.
 */
using System;
using System.Xml.Linq;
using ThCEx.Sorties;

namespace ThCEx.ServicesSorties
{
    internal class ThCExServicesSortiesGeneration : ThCExServicesSorties
    {
        private static ThCExServicesSortiesGeneration _instance;
        
        private ThCExServicesSortiesGeneration(){}

        public static ThCExServicesSortiesGeneration InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSortiesGeneration();
                }

                return _instance;
            }
        }

        public XElement CreeXMLElementAPartirDe(ThCExSortiesGeneration generation)
        {
            XElement element = new XElement("GENERATION");
            // Nom is trimmed, so it must not be null; leading and trailing spaces never reach the
            // output.
            element.Add(new XAttribute("Nom", generation.Nom.Trim()));

            for (int cpt = 0; cpt < generation.Generateurs.Count; cpt++ )
            {
                ThCExSortiesGenerateur generateur = generation.Generateurs.Item(cpt);

                XElement element_g = new XElement("GENERATEUR");
                element_g.Add(new XAttribute("Nom", generateur.Nom.Trim()));

                // A generator with none of the three flags set still appears, as an empty
                // GENERATEUR element carrying only its Nom attribute.
                if (generateur.ProductionChaud)
                {
                    element_g.Add(CreeXMLpourResultat("Type_energie_ch", "Type d'energie utilisée par le générateur", "-", generateur.TypeEnergieChauffage));

                    XElement element_ch = new XElement("Chauffage");
                    // Values are formatted with exactly three decimals in the current culture, so
                    // 12.3456 becomes 12.346 and 5 becomes 5.000. The decimal separator follows
                    // the machine's regional settings, unlike the invariant formatting XElement
                    // applies to raw numbers.
                    element_ch.Add(CreeXMLpourResultat("Energie_requise", "Energie finale à fournir", "kWh/m2 de shon", generateur.EnergieRequiseChauffage.ToString("0.000")));
                    element_ch.Add(CreeXMLpourResultat("Energie_consommee", "Energie finale consommée", "kWh/m2 de shon", generateur.EnergieConsommeeChauffage.ToString("0.000")));
                    element_ch.Add(CreeXMLpourResultat("Efficacite", "Efficacité (rendement ou COP)", "-", generateur.EfficaciteChauffage.ToString("0.000")));
                    element_g.Add(element_ch);
                }

                if (generateur.ProductionECS)
                {
                    // Type_energie_ch is written once per generator: by the heating block when
                    // heat is produced, otherwise here. This way a generator producing both heat
                    // and hot water does not get it twice.
                    if (!generateur.ProductionChaud)
                    {
                        element_g.Add(CreeXMLpourResultat("Type_energie_ch", "Type d'energie utilisée par le générateur", "-", generateur.TypeEnergieChauffage));
                    } 
                    
                    XElement element_ecs = new XElement("ECS");
                    element_ecs.Add(new XAttribute("Definition", "Fonctionnement pour l'eau chaude sanitaire"));
                    element_ecs.Add(CreeXMLpourResultat("Energie_requise", "Energie finale à fournir", "kWh/m2 de shon", generateur.EnergieRequiseECS.ToString("0.000")));
                    element_ecs.Add(CreeXMLpourResultat("Energie_consommee", "Energie finale consommée", "kWh/m2 de shon", generateur.EnergieConsommeeECS.ToString("0.000")));
                    element_ecs.Add(CreeXMLpourResultat("Efficacite", "Efficacité (rendement ou COP)", "-", generateur.EfficaciteECS.ToString("0.000")));
                    element_g.Add(element_ecs);
                }

                if (generateur.ProductionFroid)
                {
                    // Cooling uses its own energy type key, Type_energie_fr, so it can sit beside
                    // Type_energie_ch in the same generator element.
                    element_g.Add(CreeXMLpourResultat("Type_energie_fr", "Type d'energie utilisée par le générateur pour le refroidissement", "-", generateur.TypeEnergieFroid));

                    XElement element_fr = new XElement("Refroidissement");
                    element_fr.Add(new XAttribute("Definition", "Fonctionnement pour le refroidissement"));
                    element_fr.Add(CreeXMLpourResultat("Energie_requise", "Energie finale à fournir", "kWh/m2 de shon", generateur.EnergieRequiseRefroidissement.ToString("0.000")));
                    element_fr.Add(CreeXMLpourResultat("Energie_consommee", "Energie finale consommée", "kWh/m2 de shon", generateur.EnergieConsommeeRefroidissement.ToString("0.000")));
                    element_fr.Add(CreeXMLpourResultat("Efficacite", "Efficacité (rendement ou COP)", "-", generateur.EfficaciteRefroidissement.ToString("0.000")));
                    element_g.Add(element_fr);
                }

                element.Add(element_g);
            }

            return (element);
        }
    }
}
