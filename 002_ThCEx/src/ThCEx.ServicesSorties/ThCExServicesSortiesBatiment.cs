/*
 * Turns one building's computed results into a Batiment XML element for the output report. The
 * public method writes the name, SHON and usage, then appends seven sections in a fixed order,
 * each built by a private method from fields of the building object. Only the primary energy and
 * loss sections also read the project, whose Calcul value decides which coefficients appear.
 * Per-use energy blocks are delegated to the shared energies output service, while single values
 * go through the inherited result helper after being formatted here. Most values get three
 * decimals; rates and summer comfort temperatures get two.
 */
using System.Linq;
using System.Xml.Linq;
using ThCEx.Sorties;

namespace ThCEx.ServicesSorties
{
    /// <summary>
    /// Service de consultation centralisée pour les sorties Batiment
    /// </summary>
    internal class ThCExServicesSortiesBatiment : ThCExServicesSorties
    {
        /// <summary>
        /// Single shared instance, built lazily by InstancePartagee; the private constructor means
        /// no other instance can be made from outside the class.
        /// </summary>
        private static ThCExServicesSortiesBatiment _instance;
        private ThCExServicesSortiesBatiment() { }

        /// <summary>
        /// Singleton
        /// </summary>
        public static ThCExServicesSortiesBatiment InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSortiesBatiment();
                }
                return _instance;
            }
        }

        #region Méthodes publiques

        /// <summary>
        /// Builds the complete Batiment element, and the section order here is the order the
        /// children appear in the output. Nom is trimmed, so a null name throws before anything is
        /// returned. The project is passed only to the primary energy and loss sections, the two
        /// that branch on it.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(ThCExSortiesBatiment batiment, ThCExSortiesProjet projet)
        {
            XElement element = new XElement("Batiment");
            element.Add(new XAttribute("Nom", batiment.Nom.Trim()));
            // SHON is handed to XAttribute as a double, so it is written in XML's invariant number
            // form and is not rounded to three decimals, unlike the formatted value the H section
            // writes for it.
            element.Add(new XAttribute("SHON", batiment.SHON));
            element.Add(new XAttribute("Unite_shon", "m²"));
            XElement usage = new XElement("Usage");
            usage.Add(new XAttribute("Valeur", batiment.Usage));
            usage.Add(new XAttribute("Definition", "Usage du bâtiment (règle des 90%)"));
            element.Add(usage);
            element.Add(CreeXMLPourEnergiePrimaire(batiment, projet));
            element.Add(CreeXMLPourEnergieFinale(batiment));
            element.Add(CreeXMLPourConfortEte(batiment));
            element.Add(CreeXMLPourENR(batiment));
            element.Add(CreeXMLPourDeperdition(batiment, projet));
            element.Add(CreeXMLPourH(batiment));
            element.Add(CreeXMLPourEnergiesRequises(batiment));

            return element;
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Writes Cep first, then the optional partial and maximum values, then three per-use
        /// blocks from the energies service, then four single posts. All are in kWh of primary
        /// energy per m² of SHON per year.
        /// </summary>
        private XElement CreeXMLPourEnergiePrimaire(ThCExSortiesBatiment batiment, ThCExSortiesProjet projet)
        {
            XElement epElement = new XElement("Energie_primaire");
            // ToString("0.000") rounds to three decimals using the current culture: 85.12345
            // becomes "85.123", or "85,123" under a French culture.
            epElement.Add(CreeXMLpourResultat("Cep", "Consommation conventionnelle d'énergie primaire",
                "kWh e.p./m² de shon/an", batiment.Cep.ToString("0.000")));
            // Cep_p and Cep_max appear only when Calcul is exactly 1 and Usage equals
            // "Résidentiel" character for character. Any other calculation mode or usage omits
            // both elements, including a different case or a missing accent.
            if (projet.Calcul == 1 && batiment.Usage == "Résidentiel")
            {
                epElement.Add(CreeXMLpourResultat("Cep_p", "Consommation conventionnelle d'énergie primaire partielle du batiment",
                    "kWh e.p./m² de shon/an", batiment.Cep_p.ToString("0.000")));
                epElement.Add(CreeXMLpourResultat("Cep_max", "Consommation conventionnelle d'énergie primaire maximale du batiment",
                    "kWh e.p./m² de shon/an", batiment.Cep_max.ToString("0.000")));
            }
            // Each per-use block is built by the shared energies service from the matching
            // building result, using the tag, definition and unit given here. The final energy
            // section repeats the same three calls with the final energy unit.
            epElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergiePrimaireChauffage, "Chauffage",
                "poste chauffage", "kWh e.p./m² de shon/an"));
            epElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergiePrimaireRefroidissement, "Refroidissement",
                "poste refroidissement", "kWh e.p./m² de shon/an"));
            epElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergiePrimaireECS, "ECS",
                "poste ECS", "kWh e.p./m² de shon/an"));
            epElement.Add(CreeXMLpourResultat("Production_locale_electricite", "poste photovoltaique",
                 "kWh e.p./m² de shon/an", batiment.EnergiePrimairePhotovoltaique.ToString("0.000")));
            epElement.Add(CreeXMLpourResultat("Aux_generation_distribution", "poste auxiliaires generations et distributions - electrique",
                "kWh e.p./m² de shon/an", batiment.EnergiePrimaireAuxiliaires.ToString("0.000")));
            epElement.Add(CreeXMLpourResultat("Aux_ventilation", "poste auxiliaires de ventilation",
                "kWh e.p./m² de shon/an", batiment.EnergiePrimaireVentilation.ToString("0.000")));
            epElement.Add(CreeXMLpourResultat("Eclairage", "poste eclairage",
                "kWh e.p./m² de shon/an", batiment.EnergiePrimaireEclairage.ToString("0.000")));

            return epElement;
        }

        /// <summary>
        /// Same layout as the primary energy section, with C in place of Cep and never any partial
        /// or maximum value, whatever the project. Units are final kWh per m² of SHON per year.
        /// </summary>
        private XElement CreeXMLPourEnergieFinale(ThCExSortiesBatiment batiment)
        {
            XElement efElement = new XElement("Energie_finale");
            efElement.Add(CreeXMLpourResultat("C", "kWh/m²de shon/an", batiment.C.ToString("0.000")));
            efElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergieFinaleChauffage, "Chauffage",
                "poste chauffage", "kWh/m² de shon/an"));
            efElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergieFinaleRefroidissement, "Refroidissement",
                "poste refroidissement", "kWh/m² de shon/an"));
            efElement.Add(ThCExServicesSortiesEnergies.InstancePartagee.CreeXMLElementAPartirDe(batiment.EnergieFinaleECS, "ECS",
                "poste ECS", "kWh/m² de shon/an"));
            efElement.Add(CreeXMLpourResultat("Production_locale_electricite", "poste photovoltaique",
                 "kWh/m² de shon/an", batiment.EnergieFinalePhotovoltaique.ToString("0.000")));
            efElement.Add(CreeXMLpourResultat("Aux_generation_distribution", "poste auxiliaires generations et distributions - electrique",
                 "kWh/m² de shon/an", batiment.EnergieFinaleAuxiliaires.ToString("0.000")));
            efElement.Add(CreeXMLpourResultat("Aux_ventilation", "poste auxiliaires de ventilation",
                "kWh/m² de shon/an", batiment.EnergieFinaleVentilation.ToString("0.000")));
            efElement.Add(CreeXMLpourResultat("Eclairage", "poste eclairage",
                "kWh/m² de shon/an", batiment.EnergieFinaleEclairage.ToString("0.000")));

            return efElement;
        }

        /// <summary>
        /// Writes one Zone per building zone and, inside it, one Groupe per group, walking both
        /// collections by index with Count and Item. A building with no zones gives an empty
        /// Confort_ete element.
        /// </summary>
        private XElement CreeXMLPourConfortEte(ThCExSortiesBatiment batiment)
        {
            XElement confortEteElement = new XElement("Confort_ete");
            for (int zone = 0; zone < batiment.Zones.Count; zone++)
            {
                ThCExSortiesZone sortieZone = batiment.Zones.Item(zone);
                XElement zoneElement = new XElement("Zone");
                // Zone and group names are trimmed, so a null name throws here.
                zoneElement.Add(new XAttribute("Nom", sortieZone.Nom.Trim()));
                for (int grp = 0; grp < sortieZone.Groupes.Count; grp++)
                {
                    ThCExSortiesGroupe sortieGrp = sortieZone.Groupes.Item(grp);
                    XElement grpElement = new XElement("Groupe");
                    grpElement.Add(new XAttribute("Nom", sortieGrp.Nom.Trim()));
                    grpElement.Add(new XAttribute("Categorie", sortieGrp.Categorie));

                    // The Tic temperature is printed only for groups whose category is exactly
                    // "CE1", with two decimals: 27.456 becomes "27.46". Every other category gets
                    // "-" instead, and the °C unit attribute is added in both cases.
                    if (sortieGrp.Categorie == "CE1")
                    {
                        grpElement.Add(new XAttribute("Tic", sortieGrp.Tic.ToString("0.00")));
                    }
                    else
                    {
                        grpElement.Add(new XAttribute("Tic", "-"));
                    }

                    grpElement.Add(new XAttribute("Unite", "°C"));
                    zoneElement.Add(grpElement);
                }
                confortEteElement.Add(zoneElement);
            }
            return confortEteElement;
        }

        /// <summary>
        /// Writes four coverage rates in percent and the local photovoltaic production, all with
        /// two decimals: a rate of 12.347 becomes "12.35".
        /// </summary>
        private XElement CreeXMLPourENR(ThCExSortiesBatiment batiment)
        {
            XElement enrElement = new XElement("ENR");
            enrElement.Add(CreeXMLpourResultat("Biomasse", "Taux de l'énergie biomasse", "%", batiment.TauxBiomasse.ToString("0.00")));
            enrElement.Add(CreeXMLpourResultat("Solaire_thermique_ecs", "Taux de couverture solaire ecs",
                "%", batiment.TauxSolaireThermiqueECS.ToString("0.00")));
            enrElement.Add(CreeXMLpourResultat("Solaire_thermique_ch", "Taux de couverture solaire chauffage",
                "%", batiment.TauxSolaireThermiqueChauffage.ToString("0.00")));
            enrElement.Add(CreeXMLpourResultat("Solaire_thermique", "Taux de couverture solaire chauffage et ecs",
                "%", batiment.TauxSolaireThermique.ToString("0.00")));
            enrElement.Add(CreeXMLpourResultat("Production_locale_electricite", "Photovoltaique",
                "kWh/m² e.p de shon/an", batiment.ProductionLocaleElectricite.ToString("0.00")));
            return enrElement;
        }

        /// <summary>
        /// Picks which transmission coefficients to write from projet.Calcul, then appends a
        /// Classification element listing the average coefficient and extent of each surface class
        /// and each linear class.
        /// </summary>
        private XElement CreeXMLPourDeperdition(ThCExSortiesBatiment batiment, ThCExSortiesProjet projet)
        {
            XElement depElement = new XElement("Deperdition");
            // Any Calcul above zero writes the building's Ubat; zero or a negative value writes
            // the reference and base coefficients instead. The primary energy section needs Calcul
            // to equal exactly 1, so Calcul 2 gives Ubat here but no Cep_p there.
            if (projet.Calcul > 0)
            {
                depElement.Add(CreeXMLpourResultat("Ubat", "Coefficient moyen de déperdition par les parois et les baies du bâtiment",
                    "W/m².K", batiment.Ubat.ToString("0.000")));
            }
            else
            {
                depElement.Add(CreeXMLpourResultat("Ubat_ref", "Coefficient de deperdition spécifique par transmission du bâtiment en référence",
                    "W/m².K", batiment.UbatRef.ToString("0.000")));

                depElement.Add(CreeXMLpourResultat("Ubat_base", "Coefficient de deperdition de base spécifique par transmission du bâtiment en référence",
                    "W/m².K", batiment.UbatBase.ToString("0.000")));
            }
            XElement classElement = new XElement("Classification");
            classElement.Add(new XAttribute("Definition", "Classification des deperditions moyennes du bâtiment"));
            // Surface classes are numbered from 1, so index 0 becomes classe_A1. SurfacesClasseA
            // is read with the same index and must hold at least as many entries as UMoyensClasseA
            // for each lookup to succeed.
            for (int i = 0; i < batiment.UMoyensClasseA.Count(); i++)
            {
                XElement elmt = new XElement("classe_A" + (i + 1));
                elmt.Add(CreeXMLpourResultat("U_moyen", "U moyen classe A" + (i + 1) + " tel que défini dans l'Article 21",
                    "W/m².K", batiment.UMoyensClasseA[i].ToString("0.000")));
                elmt.Add(CreeXMLpourResultat("Surface", "Surface",
                    "m²", batiment.SurfacesClasseA[i].ToString("0.000")));
                classElement.Add(elmt);
            }
            // Linear classes are numbered from 8: index 0 gives classe_L8, 1 gives L9 and 2 gives
            // L10. LongueursClasseL is read with the same index and needs at least as many entries
            // as PsiMoyensClasseL.
            for (int i = 0; i < batiment.PsiMoyensClasseL.Count(); i++)
            {
                XElement elmt = new XElement("classe_L" + (i + 8));
                // Only L8 to L10 get a class-specific Psi definition. From index 3 on, i + 8 is 11
                // or more, so classe_L11 and any later class share the generic definition.
                if (i + 8 < 11)
                {
                    elmt.Add(CreeXMLpourResultat("Psi_moyen", "Psi moyen classe L" + (i + 8) + " tel que défini dans l'Article 21",
                        "W/m.K", batiment.PsiMoyensClasseL[i].ToString("0.000")));
                }
                else
                {
                    elmt.Add(CreeXMLpourResultat("Psi_moyen", "Psi moyen linéaire autre, tel que défini dans l'Article 21",
                        "W/m.K", batiment.PsiMoyensClasseL[i].ToString("0.000")));
                }
                elmt.Add(CreeXMLpourResultat("Longueur", "Longueur",
                    "m", batiment.LongueursClasseL[i].ToString("0.000")));
                classElement.Add(elmt);
            }
            depElement.Add(classElement);
            return depElement;
        }

        /// <summary>
        /// Writes the building's SHON and four loss coefficients per m² of SHON. Then, for each
        /// zone, it writes the zone's useful surface and the same four coefficients per m² of that
        /// surface.
        /// </summary>
        private XElement CreeXMLPourH(ThCExSortiesBatiment batiment)
        {
            XElement hElement = new XElement("H");
            hElement.Add(new XAttribute("Definition", "Coefficient de déperditions énérgétiques du bâtiment ramené au m² de shon"));
            hElement.Add(CreeXMLpourResultat("Shon", "Shon du bâtiment",
                        "m² de Shon", batiment.SHON.ToString("0.000")));
            hElement.Add(CreeXMLpourResultat("Ht", "Déperditions de l'enveloppe du bâtiment",
                        "w/°k/m² de Shon", batiment.Ht.ToString("0.000")));
            hElement.Add(CreeXMLpourResultat("Hv_hors_permea", "Déperditions du à la ventilation hors permeabilité de l'enveloppe du bâtiment",
                        "w/°k/m² de Shon", batiment.HvHorsPermeabilite.ToString("0.000")));
            hElement.Add(CreeXMLpourResultat("Hv_total", "Déperditions totales du à la ventilation et à la perméabilité du bâtiment",
                        "w/°k/m² de Shon", batiment.HvTotal.ToString("0.000")));
            // H is read from the building object as is; this method does not compute the sum named
            // in the definition.
            hElement.Add(CreeXMLpourResultat("H", "Déperditions totales du bâtiment (HT + Hv_total)",
                        "w/°k/m² de Shon", batiment.H.ToString("0.000")));

            // Zones are visited in collection order, the same walk the summer comfort and required
            // energy sections use, so Zone elements appear in the same sequence in all three.
            for (int i = 0; i < batiment.Zones.Count; i++)
            {
                ThCExSortiesZone zone = batiment.Zones.Item(i);
                XElement zoneElement = new XElement("Zone");
                zoneElement.Add(new XAttribute("Nom", zone.Nom.Trim()));
                zoneElement.Add(CreeXMLpourResultat("S_utile", "Surface utile de la zone",
                            "m² de Su", zone.SurfaceUtile.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("Ht", "Déperditions de l'enveloppe de la zone",
                            "w/°k/m² de Su", zone.Ht.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("Hv_hors_permea", "Déperditions du à la ventilation hors permeabilité de l'enveloppe de la zone",
                            "w/°k/m² de Su", zone.HvHorsPermeabilite.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("Hv_total", "Déperditions totales du à la ventilation et à la perméabilité de la zone",
                            "w/°k/m² de Su", zone.HvTotal.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("H", "Déperditions totales de la zone (HT + Hv_total)",
                            "w/°k/m² de Su", zone.H.ToString("0.000")));
                hElement.Add(zoneElement);
            }

            return hElement;
        }

        /// <summary>
        /// Writes the building's required heating, cooling, hot water and lighting energies per m²
        /// of SHON. It then adds one Zone element per zone, with the same four values per m² of
        /// useful or living surface.
        /// </summary>
        private XElement CreeXMLPourEnergiesRequises(ThCExSortiesBatiment batiment)
        {
            XElement energiesRequises = new XElement("Energies_requises");
            energiesRequises.Add(CreeXMLpourResultat("Chauffage", "Energie nécessaire pour le chauffage ramenée au shon du bâtiment",
                "kW/m² de Shon", batiment.EnergieRequiseChauffage.ToString("0.000")));
            energiesRequises.Add(CreeXMLpourResultat("Refroidissement", "Energie nécessaire pour le refroidissement ramenée au shon du bâtiment",
                "kW/m² de Shon", batiment.EnergieRequiseRefroidissement.ToString("0.000")));
            energiesRequises.Add(CreeXMLpourResultat("ECS", "Energie nécessaire pour l'eau chaude sanitaire ramenée au shon du bâtiment",
                "kW/m² de Shon", batiment.EnergieRequiseECS.ToString("0.000")));
            energiesRequises.Add(CreeXMLpourResultat("Eclairage", "Consommation finale de l'eclairage ramenée au shon du bâtiment",
                "kW/m² de Shon", batiment.EnergieRequiseEclairage.ToString("0.000")));

            for (int i = 0; i < batiment.Zones.Count; i++)
            {
                ThCExSortiesZone zone = batiment.Zones.Item(i);
                XElement zoneElement = new XElement("Zone");
                // The zone name is trimmed here as well, so it matches the names written in the
                // summer comfort and H sections.
                zoneElement.Add(new XAttribute("Nom", zone.Nom.Trim()));
                zoneElement.Add(CreeXMLpourResultat("Chauffage", "Energie nécessaire pour le chauffage ramenée au surface utile ou habitable de la zone",
                    "kW/m² de Su", zone.EnergieRequiseChauffage.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("Refroidissement", "Energie nécessaire pour le refroidissement ramenée au surface utile ou habitable de la zone",
                    "kW/m² de Su", zone.EnergieRequiseRefroidissement.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("ECS", "Energie nécessaire pour l'eau chaude sanitaire ramenée au surface utile ou habitable de la zone",
                    "kW/m² de Su", zone.EnergieRequiseECS.ToString("0.000")));
                zoneElement.Add(CreeXMLpourResultat("Eclairage", "Consommation finale de l'eclairage ramenée au surface utile ou habitable de la zone",
                    "kW/m² de Su", zone.EnergieRequiseEclairage.ToString("0.000")));
                energiesRequises.Add(zoneElement);
            }

            return energiesRequises;
        }
        #endregion
    }
}
