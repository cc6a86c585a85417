/*
 * Links the buildings and generations of a calculation and prepares them for each time step. The
 * constructor takes both lists from the project parameters and substitutes empty lists when they
 * are absent. m_RESEAUX_INIT_LIEN connects every ECS network, emitter water network and CTA to its
 * generation by matching ids, records building and zone indices, and fills each generation's
 * surface, SHON, occupation and vacation data. m_INIT_Pas_En_Cours then raises the shared output
 * flags, computes recovered heat per group, adds it to the shared outputs for the current month,
 * and initialises buildings and generations for the step.
 */
namespace ThCEx.Moteur
{
    using System;
    using System.Linq;
    using ThCEx.Noyau;

    /// <summary>
    /// Classe de base de tous les éléments du moteur de calcul projet/reference.
    /// Elle contient les batiments, les générations et les variables associées.
    /// </summary>
    abstract class ThCExElementMoteurProjet : ThCExElementMoteur
    {
        /// <summary>
        /// Constructeur de la classe de base des éléments du moteur projet/reference
        /// </summary>
        /// <param name="parametres">Paramètres projet contenant les batiments et les générations du moteur</param>
        public ThCExElementMoteurProjet(Parametres.ThCExParametresProjet parametres)
            : base(parametres)
        {
            // The Parametres property reads _parametres through an as-cast, so parametres must not
            // be null; null lists are replaced by empty ones so the loops below need no null
            // checks.
            if (Parametres.Batiments != null)
            {
                this.Batiments = Parametres.Batiments;
            }
            else
            {
                this.Batiments = new NoyauBatimentsListe();
            }
            if (Parametres.Generations != null)
            {
                this.Generations = Parametres.Generations;
            }
            else
            {
                this.Generations = new NoyauGenerationsListe();
            }
        }

        /// <summary>
        /// Les batiments enfants
        /// </summary>
        public NoyauBatimentsListe Batiments { get; private set; }

        /// <summary>
        /// Les générations enfants
        /// </summary>
        public NoyauGenerationsListe Generations { get; private set; }

        /// <summary>
        /// Récupération des paramètres projet courants
        /// </summary>
        private Parametres.ThCExParametresProjet Parametres
        {
            // The as-cast yields null for any other parameter type; the constructor only stores a
            // ThCExParametresProjet here.
            get { return _parametres as Parametres.ThCExParametresProjet; }
        }

        /// <summary>
        /// Le lien sur le mois du moteur parent
        /// </summary>    
        public ThCExLienMoteur<int> Mois { get; set; }


        /// <summary>
        /// Delegates to each building in list order.
        /// </summary>
        protected void m_Init_commun()
        {
            foreach (NoyauBatiment Bâtiment in this.Batiments)
            {
                Bâtiment.m_Calcule_ResistanceRC_de_mes_Zones();
            } //BAT
        }

        /// <summary>
        /// Runs the per-step initialisation: it raises the shared per-building heating and cooling
        /// flags and the per-generation heating flags, computes each group's recovered heat,
        /// initialises each building, adds the recovered heat to the shared monthly outputs, then
        /// initialises each generation. Mois must be set, and the shared building flag arrays need
        /// at least as many entries as there are buildings.
        /// </summary>
        protected void m_INIT_Pas_En_Cours()
        {
            // Initialisation
            //on utilise une copie (OptimisationAppelsProprietes)
            bool[] _Flag_D_ch_bat = NoyauSorties.InstancePartagee.fi_Flag_D_ch_bat;
            bool[] _Flag_D_fr = NoyauSorties.InstancePartagee.fi_Flag_D_fr;
            //---------------------------------------------------------------------------------------
            int ind_bat = 0;
            foreach (NoyauBatiment Bâtiment in this.Batiments)
            {//BAT
                // Flags are indexed by building position in Batiments, not by an id, so ind_bat
                // advances in the same order as in the later loops.
                _Flag_D_ch_bat[ind_bat] = true;
                _Flag_D_fr[ind_bat] = true;
                ind_bat++;
            }//BAT
            //--------------------------------------------------------
            NoyauSorties.InstancePartagee.fi_Flag_D_ch_bat = _Flag_D_ch_bat;
            NoyauSorties.InstancePartagee.fi_Flag_D_fr = _Flag_D_fr;
            // The same local is reused for the per-generation heating flags; every entry is set
            // true whatever the number of generations.
            _Flag_D_ch_bat = NoyauSorties.InstancePartagee.fi_Flag_D_Generation_ch;
            int Ind_G;
            for (Ind_G = 0; Ind_G < _Flag_D_ch_bat.Length; Ind_G++)
            {
                _Flag_D_ch_bat[Ind_G] = true;
            }
            NoyauSorties.InstancePartagee.fi_Flag_D_Generation_ch = _Flag_D_ch_bat;
            // Fixed at 1.0, so the multiplications below leave values unchanged.
            double ftp_PCC100_partiel=1.0;
            ind_bat = 0;
            foreach (NoyauBatiment Bâtiment in this.Batiments)
            { //BAT - Recherche de Q_Recup
                foreach (NoyauZone Zone in Bâtiment.Zones)
                {
                     foreach (NoyauGroupe grp in Zone.Groupes)
                     {
                         // Each group starts from its fan recovery, so the value is rebuilt every
                         // step instead of accumulating across steps.
                         grp.fI_FthRecup=grp.fI_FthRecup_ventilateur* ftp_PCC100_partiel;
                     foreach (NoyauGeneration gen in this.Generations)
                     { //EMS
                        // Each generation adds the sum of row ind_bat of its recoverable heat,
                        // times 1000, scaled by the group's area over the building's area.
                        // Example: row sum 2.0, AGr 50, ft_Abat 200 gives 2.0 × 1000 × 50 / 200 =
                        // 500, so with a fan recovery of 100 the group ends at 600. ft_Abat must
                        // be nonzero. The generations' values are read here before their own step
                        // initialisation below.
                        grp.fI_FthRecup = grp.fI_FthRecup + NoyauAides.SommeMatriceRang(gen.fi_Q_recuperable, ind_bat) * ftp_PCC100_partiel * 1000.0 * grp.AGr / Bâtiment.ft_Abat;
                     }; //EMS
                     }; //Group
                }; //POOL
            // Called after that building's groups have their recovered heat for this step.
            Bâtiment.m_INIT_Pas_En_Cours();
            ind_bat++;
            }//BAT - Recherche de Q_Recup
            ind_bat = 0;
            foreach (NoyauBatiment Bâtiment in this.Batiments)
            { //BAT - CUMUL de Q_Recup
                foreach (NoyauZone Zone in Bâtiment.Zones)
                {
                    foreach (NoyauGroupe grp in Zone.Groupes)
                        {
                          // Runs after all buildings have been initialised; each value is divided
                          // by 1000, so the 600 of the example above adds 0.6 to that building's
                          // entry for the month read from Mois.
                          NoyauSorties.InstancePartagee.Add_Perte_Recupere_kw(ind_bat, Mois.ValeurDirecte,grp.fI_FthRecup / 1000.0);
                        }//Group 
                }; //POOL
            ind_bat++;
            }//BAT - CUMUL de Q_Recup
            //-------------------------------------------------------------------------------------------
            foreach (NoyauGeneration gen in this.Generations)
            {
                // Generations are initialised last, after their recoverable heat has been read for
                // this step.
                gen.m_INIT_Pas_En_Cours();
            }//boucle sur toutes les generations
        }

        /// <summary>
        /// Largest zone count of any building; Enumerable.Max throws InvalidOperationException when
        /// there are no buildings. Example: buildings with 3 and 5 zones give 5.
        /// </summary>
        protected int m_get_nbzone()
        {
            return this.Batiments.Select(batiment => batiment.Zones.Count).Max();
        }

        /// <summary>
        /// Largest group count of any zone in any building; returns 0 when there are no buildings
        /// or no zones, unlike m_get_nbzone.
        /// </summary>
        protected int m_get_nbgroupe()
        {
            int nbgroupe_max = 0;
            foreach (NoyauBatiment bat in this.Batiments)
            {
                foreach (NoyauZone zone in bat.Zones)
                {
                    if (nbgroupe_max < zone.Groupes.Count)
                    {
                        nbgroupe_max = zone.Groupes.Count;
                    }
                }
            }
            return nbgroupe_max;
        }

        /// <summary>
        /// Zone count per building, indexed by building position as in the other loops; buildings
        /// with 3 and 5 zones give {3, 5}, no buildings give an empty array.
        /// </summary>
        protected int[] m_create_matrice_zone()
        {
            int[] zone = new int[this.Batiments.Count];
            int index_bat = 0;
            foreach (NoyauBatiment bat in this.Batiments)
            {
                zone[index_bat] = bat.Zones.Count;
                index_bat++;
            }
            return zone;
        }

        /// <summary>
        /// Resolves each network's generation id against the generation list and fills the
        /// generation-side data from the zones it serves. Building and zone indices are positions
        /// in Batiments and Zones, so the generation arrays indexed by them must cover the building
        /// count by the largest zone count. Every link is tested against every generation, so
        /// several generations sharing an id all receive the data, and the network keeps a
        /// reference to the last one.
        /// </summary>
        protected void m_RESEAUX_INIT_LIEN()
        {
            #region 'Initialisation variables

            // SHON per building for each use; an entry becomes the building's shon once any of its
            // zones links to any generation for that use.
            double[] Shon_Bâtiments_FR = new double[Batiments.Count];
            double[] Shon_Bâtiments_ECS = new double[Batiments.Count];
            double[] Shon_Bâtiments_CH = new double[Batiments.Count];
            // Heating area per generation and usage column, the column taken from
            // NoyauConstantes.Usage_type[2, zone.usage]; only columns 1 to 3 are compared when
            // choosing the occupation.
            double[,] Surface_Usage = new double[Generations.Count, 4];
            // An entry turns true once an ECS network links to that generation; generations left
            // false get their vacation durations zeroed after the loop.
            bool[] Pas_de_Reseau = new bool[Generations.Count];

            int index_generation = 0;
            foreach (NoyauGeneration generation in this.Generations)
            {
                Pas_de_Reseau[index_generation] = false;
                index_generation++;
            }

            int index_bat = 0;

            #endregion

            foreach (NoyauBatiment batiment in this.Batiments)
            {
                int index_zone = 0;
                foreach (NoyauZone zone in batiment.Zones)
                {
                    // Recherche du réseau ECS correspondant
                    foreach (NoyauReseauECS reseau_ecs in zone.ReseauxECS)
                    {
                        index_generation = 0;
                        foreach (NoyauGeneration generation in this.Generations)
                        {
                            if (reseau_ecs.ID_generation_ecs == generation.id)
                            {
                                reseau_ecs.fi_generation_ecs = generation;
                                reseau_ecs.fT_cle_bat = index_bat;
                                reseau_ecs.fT_cle_Zone = index_zone;

                                // ECS area of the zone weighted by the network's ratio; it is
                                // assigned, not added, so a second ECS network of the same zone on
                                // the same generation replaces it.
                                generation.fI_ECS_Surf_z[index_bat, index_zone] = zone.ft_Az * reseau_ecs.ratio_ecs;

                                Shon_Bâtiments_ECS[index_bat] = batiment.shon;

                                //Durée vacance
                                reseau_ecs.fi_generation_ecs.fT_duree_vacances_usage_z[index_bat, index_zone] = reseau_ecs.fT_duree_vacances_usage_ecs;
                                // The generation keeps the smallest value over its current one and
                                // each linked network, so it can only decrease here; example: 30
                                // followed by a network at 20 gives 20.
                                reseau_ecs.fi_generation_ecs.fT_duree_vacances_max_an = Math.Min(reseau_ecs.fi_generation_ecs.fT_duree_vacances_max_an, reseau_ecs.fT_duree_vacances_max_an_ecs);
                                reseau_ecs.fi_generation_ecs.fT_duree_vacances_usage = Math.Min(reseau_ecs.fi_generation_ecs.fT_duree_vacances_usage, reseau_ecs.fT_duree_vacances_usage_ecs);

                                Pas_de_Reseau[index_generation] = true; // existence de Reseau
                            }
                            index_generation++;
                        }//EMS - ECS
                    }

                    foreach (NoyauGroupe groupe in zone.Groupes)
                    {
                        foreach (NoyauEmission ems in groupe.Emissions)
                        {
                            if (ems.ReseauEauEmetteur != null)
                            {
                                index_generation = 0;

                                foreach (NoyauGeneration generation in this.Generations)
                                {
                                    if (ems.ReseauEauEmetteur.Id_Generation_ch == generation.id)
                                    {
                                        ems.ReseauEauEmetteur.fi_generation_ch = generation;
                                        ems.ReseauEauEmetteur.ft_Num_BAT = index_bat;
                                        ems.ReseauEauEmetteur.ft_Num_zone = index_zone;

                                        // Assigned, so several emitters of one zone on the same
                                        // generation still give the zone area once, whereas
                                        // Surface_Usage and fi_PCC100_partiel below add once per
                                        // emitter.
                                        generation.fI_Surface_ch[index_bat, index_zone] = zone.ft_Az;

                                        Shon_Bâtiments_CH[index_bat] = batiment.shon;

                                        Surface_Usage[index_generation, NoyauConstantes.Usage_type[2, zone.usage]] += zone.ft_Az;

                                        // Ajoute la surface d'emission pour l'agrégation
                                        generation.fi_PCC100_partiel[index_bat, index_zone] += ems.ReseauEauEmetteur.ft_PCC100_partiel;
                                    }


                                    // Cooling is linked only for emitters whose Type_emetteur_fr
                                    // is positive; the building and zone indices written here
                                    // equal those written for heating, since both come from the
                                    // current zone.
                                    if (ems.Type_emetteur_fr > 0 && ems.ReseauEauEmetteur.Id_Generation_fr == generation.id)
                                    {
                                        ems.ReseauEauEmetteur.fi_generation_fr = generation;
                                        ems.ReseauEauEmetteur.ft_Num_BAT = index_bat;
                                        ems.ReseauEauEmetteur.ft_Num_zone = index_zone;

                                        generation.fI_Surface_fr[index_bat, index_zone] = zone.ft_Az;

                                        Shon_Bâtiments_FR[index_bat] = batiment.shon;
                                    }

                                    index_generation++;
                                }
                            }
                        }
                    }

                    // A CTA can feed one generation through several of its four ids; the heating
                    // or cooling area is set for each matching id, but fi_PCC100_partiel is added
                    // only once per CTA and generation.
                    foreach (NoyauCTA cta in zone.CTAs)
                    {
                        bool a_modifier = false;

                        foreach (NoyauGeneration generation in this.Generations)
                        {
                            // Reset for each generation so that a match with an earlier generation
                            // does not add PCC100 to this one.
                            a_modifier = false;
                            if (cta.Id_reseau_Antigel == generation.id)
                            {
                                a_modifier = true;
                                cta.fi_reseau_Antigel = generation;

                                generation.fI_Surface_ch[index_bat, index_zone] = zone.ft_Az;
                            }
                            if (cta.Id_reseau_Prechauffage == generation.id)
                            {
                                a_modifier = true;
                                cta.fi_reseau_Prechauffage = generation;

                                generation.fI_Surface_ch[index_bat, index_zone] = zone.ft_Az;

                            }
                            if (cta.Id_reseau_Refroidissement == generation.id)
                            {
                                a_modifier = true;
                                cta.fi_reseau_Refroidissement = generation;

                                generation.fI_Surface_fr[index_bat, index_zone] = zone.ft_Az;

                            }
                            if (cta.Id_reseau_Humidification == generation.id)
                            {
                                a_modifier = true;
                                cta.fi_reseau_Humidification = generation;

                                generation.fI_Surface_ch[index_bat, index_zone] = zone.ft_Az;
                            }

                            if (a_modifier)
                            {
                                generation.fi_PCC100_partiel[index_bat, index_zone] += cta.ft_PCC100_partiel;
                            }
                        }
                    }//cta

                    index_zone++;
                }//zone
                index_bat++;
            }//bat

            index_generation = 0;
            foreach (NoyauGeneration generation in this.Generations)
            {
                // Generations with no linked ECS network get every vacation duration set to zero,
                // overall and per zone.
                if (Pas_de_Reseau[index_generation] == false)
                {
                    generation.fT_duree_vacances_max_an = 0; // durée max des vacances annuelles
                    generation.fT_duree_vacances_usage = 0;
                    index_bat = 0;
                    foreach (NoyauBatiment batiment in this.Batiments)
                    {
                        int index_zone = 0;
                        foreach (NoyauZone zone in batiment.Zones)
                        {
                            generation.fT_duree_vacances_usage_z[index_bat, index_zone] = 0;
                            index_zone++;
                        }
                        index_bat++;
                    }
                }

                // The sums run over every building linked for that use to any generation, so every
                // generation receives the same three totals.
                generation.fT_Shon_ch = Shon_Bâtiments_CH.Sum(); // ok, synchronisé avec MATLAB le 05/09/2013
                generation.fT_Shon_fr = Shon_Bâtiments_FR.Sum(); // ok, synchronisé avec MATLAB le 05/09/2013
                generation.fT_Shon_ecs = Shon_Bâtiments_ECS.Sum(); // ok, synchronisé avec MATLAB le 05/09/2013

                // Occupation is the usage column with the strictly largest area; on ties the code
                // gives 2 when columns 1 and 2 are equal and 3 otherwise. Examples: areas (100,
                // 100, 50) give 2, (50, 100, 100) give 3, (100, 50, 100) give 3, all zero gives 2.
                if (Surface_Usage[index_generation, 1] > Surface_Usage[index_generation, 2] && Surface_Usage[index_generation, 1] > Surface_Usage[index_generation, 3])
                {
                    generation.fT_occupation = 1;
                }
                else if (Surface_Usage[index_generation, 2] > Surface_Usage[index_generation, 1] && Surface_Usage[index_generation, 2] > Surface_Usage[index_generation, 3])
                {
                    generation.fT_occupation = 2;
                }
                else if (Surface_Usage[index_generation, 3] > Surface_Usage[index_generation, 1] && Surface_Usage[index_generation, 3] > Surface_Usage[index_generation, 2])
                {
                    generation.fT_occupation = 3;
                }
                else if (Surface_Usage[index_generation, 1] == Surface_Usage[index_generation, 2])
                {
                    generation.fT_occupation = 2;
                }
                else if (Surface_Usage[index_generation, 3] == Surface_Usage[index_generation, 2])
                {
                    generation.fT_occupation = 3;
                }
                else if (Surface_Usage[index_generation, 3] == Surface_Usage[index_generation, 1])
                {
                    generation.fT_occupation = 3;
                }
                else
                {
                    generation.fT_occupation = 3;
                }

                // Called only after the SHON totals and occupation are set for this generation.
                generation.m_init_ch_fr_ecs();

                index_generation++;
            }

            foreach (NoyauGeneration generation in this.Generations)
            {
                // Generators take the generation's final vacation values, so this loop has to
                // follow the zeroing above.
                foreach (NoyauGenerateur gene in generation.Generateurs)
                {
                    gene.fT_duree_vacances_max_an = generation.fT_duree_vacances_max_an;
                    gene.fT_duree_vacances_usage = generation.fT_duree_vacances_usage;
                    gene.fT_duree_vacances_usage_z = generation.fT_duree_vacances_usage_z;
                }
            }
        }

    }//CLASS
}
