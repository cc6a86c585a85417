/*
 * Wires the engine elements together by handing each consumer the same ThCExLienMoteur objects its
 * producers own. The calendar, weather, heating/cooling season manager and monthly calculations
 * supply links. The buildings' zones, groups, emitter networks, ventilations and CTAs receive
 * them, as do the generations with their generators, solar systems and intermediate networks. A
 * link is a class instance, so assignment shares it, and a value a producer writes during a time
 * step is what every consumer reads. Only the group season flags flow the other way, into the
 * manager's collections.
 */
namespace ThCEx.ServicesMoteur
{
    /// <summary>
    /// Contient des services traitant des informations moteur.
    /// </summary>
    class ThCExServicesMoteur
    {
        #region Champs privés

        private static ThCExServicesMoteur _instance;

        #endregion

        /// <summary>
        /// Initialise une nouvelle instance.
        /// </summary>
        private ThCExServicesMoteur()
        { }

        #region Propriétés

        /// <summary>
        /// Obtient l'instance partagée.
        /// </summary>
        public static ThCExServicesMoteur InstancePartagee
        {
            // Created on first access and then reused, behind a private constructor.
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesMoteur();
                }

                return _instance;
            }
        }

        #endregion

        #region Services

        /// <summary>
        /// The monthly calculations create no Mois or temperature links of their own, so their
        /// CalculePasDeTemps depends on the first three assignments here having been made.
        /// </summary>
        public void LieElementsMoteur(Moteur.ThCExElementMoteurProjet projet, 
            Moteur.ThCExElementMoteurCalendrier calendrier, 
            Moteur.ThCExElementMoteurMeteo meteo, 
            Moteur.ThCExElementMoteurGestionnaireChaudFroid gestionChaudFroid,
            Moteur.ThCExElementMoteurCalculsMensuels calculsMensuels)
        {
            calculsMensuels.Mois = calendrier.Mois;
            calculsMensuels.TemperatureEauVille = meteo.TemperatureEauVille;
            calculsMensuels.TemperatureExterieure = meteo.TemperatureExterieure;

            gestionChaudFroid.JourDeLAnnee = calendrier.JourDeLAnnee;
            gestionChaudFroid.TemperatureMoyenne28jours = meteo.TemperatureMoyenne28jours;

            // The project gets the same month link as the monthly calculations, so both see a
            // month change at the same step.
            projet.Mois = calendrier.Mois;
            foreach (Noyau.NoyauBatiment batiment in projet.Batiments)
            {
                foreach (Noyau.NoyauZone zone in batiment.Zones)
                {
                    zone.TemperatureExterieur = meteo.TemperatureExterieure;
                    zone.HumiditeSpecifique = meteo.HumiditeSpecifique;
                    zone.VitesseVent = meteo.VitesseVent;
                    zone.TemperatureEauVille = meteo.TemperatureEauVille;
                    zone.HeureLocaleSemaine = calendrier.HeureLocaleSemaine;
                    zone.Semaine = calendrier.Semaine;
                    zone.TempsSimulation = calendrier.TempsSimulation;

                    zone.JourDeLaSemaine = calendrier.JourDeLaSemaine;
                    zone.HeureLocaleDuJour = calendrier.HeureLocaleDuJour;

                    zone.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                    zone.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;

                    foreach (Noyau.NoyauGroupe groupe in zone.Groupes)
                    {
                        groupe.TemperatureExterieur = meteo.TemperatureExterieure;
                        groupe.HumiditeSpecifique = meteo.HumiditeSpecifique;
                        groupe.RayonnementDirectParoi = meteo.RayonnementDirectParoi;
                        groupe.RayonnementDiffusParoi = meteo.RayonnementDiffusParoi;
                        groupe.RayonnementReflechiParoi = meteo.RayonnementReflechiParoi;
                        groupe.Psi = meteo.Psi;
                        groupe.Gamma = meteo.Gamma;
                        groupe.Qer = meteo.Qer;
                        groupe.TempsSimulation = calendrier.TempsSimulation;



                        groupe.JourDeLaSemaine = calendrier.JourDeLaSemaine;
                        groupe.JourDeLAnnee = calendrier.JourDeLAnnee;
                        groupe.HeureDuJour = calendrier.HeureDuJour;
                        groupe.HeureLocaleDuJour = calendrier.HeureLocaleDuJour;

                        groupe.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                        groupe.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;

                        // Each group adds its own current-season flag links to the manager's
                        // collections, one entry per group in traversal order. This runs opposite
                        // to the other assignments, which feed the manager's flags down to the
                        // groups.
                        gestionChaudFroid.FlagsSaisonChauffe.Add(groupe.FlagSaisonChauffeEnCours);
                        gestionChaudFroid.FlagsSaisonRefroidissement.Add(groupe.FlagSaisonRefroidissementEnCours);

                        foreach (Noyau.NoyauEmission emission in groupe.Emissions)
                        {
                            emission.ReseauEauEmetteur.TemperatureExterieure = meteo.TemperatureExterieure;
                            emission.ReseauEauEmetteur.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                            emission.ReseauEauEmetteur.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;
                        }

                        foreach (Noyau.NoyauVentilation ventilation in groupe.Ventilations)
                        {
                            ventilation.TemperatureExterieure = meteo.TemperatureExterieure;
                            ventilation.VitesseVent = meteo.VitesseVent;
                        }
                    }

                    foreach (Noyau.NoyauCTA cta in zone.CTAs)
                    {
                        cta.TemperatureExterieure = meteo.TemperatureExterieure;
                        cta.HumiditeSpecifique = meteo.HumiditeSpecifique;
                        cta.HeureLocaleSemaine = calendrier.HeureLocaleSemaine;
                        cta.Semaine = calendrier.Semaine;
                        cta.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                        cta.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;
                    }
                }

                // This loop sits inside the building loop, so every generation is wired again for
                // each building with the same links. If projet.Batiments is empty, no generation
                // receives any link.
                foreach (Noyau.NoyauGeneration generation in projet.Generations)
                {
                    generation.TemperatureExterieure = meteo.TemperatureExterieure;
                    generation.TempsSimulation = calendrier.TempsSimulation;
                    generation.Mois = calendrier.Mois;
                    generation.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                    generation.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;
                    // The month-length array stays zero-filled for months not yet ended, because
                    // the monthly calculations write a slot only when the month changes or when
                    // the run ends. If each step is one hour, a 31-day month counts 744 steps and
                    // stores 744 / 24 = 31.
                    generation.NombreDeJoursMois = calculsMensuels.NombreDeJoursMois;


                    foreach (Noyau.NoyauGenerateur generateur in generation.Generateurs)
                    {
                        generateur.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                        generateur.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;
                    }

                    foreach (Noyau.NoyauSolaireSystem systemeSolaire in generation.SolairesSystemes)
                    {
                        systemeSolaire.NombreDeJoursMois = calculsMensuels.NombreDeJoursMois;
                        // Demarre of the monthly calculations allocates fresh arrays behind these
                        // shared links, so solar systems see each month's mean once that month
                        // closes.
                        systemeSolaire.TemperaturesEauVilleMoyennesMensuelles = calculsMensuels.TemperaturesEauVilleMoyennesMensuelles;
                        systemeSolaire.TemperaturesExterieuresMoyennesMensuelles = calculsMensuels.TemperaturesExterieureMoyennesMensuelles;
                    }

                    // Each generation's intermediate water network takes the outside temperature
                    // and both season flags directly, in addition to the generation itself.
                    generation.ReseauEauInter.TemperatureExterieure = meteo.TemperatureExterieure;
                    generation.ReseauEauInter.FlagSaisonChauffe = gestionChaudFroid.FlagSaisonChauffe;
                    generation.ReseauEauInter.FlagSaisonRefroidissement = gestionChaudFroid.FlagSaisonRefroidissement;
                }
            }
        }

        #endregion
    }
}
