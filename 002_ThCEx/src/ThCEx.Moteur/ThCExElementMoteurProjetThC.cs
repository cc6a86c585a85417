/*
 * Runs a project-wide energy simulation in three phases. Demarre sets up shared output storage,
 * building numbering, generation and network links and per-generator result slots.
 * CalculePasDeTemps computes each step with buildings first, then each generation. Termine builds
 * annual results in a fixed order: building PVS, average flows, recovered losses and ratios, then
 * consumption, before the shared output instance derives its final indicators. Results are shared
 * through NoyauSorties.InstancePartagee and through arrays indexed by each building's position in
 * Batiments, so that order must stay stable between the phases.
 */
using System;
using System.Linq;
using ThCEx.Noyau;
using ThCEx.Parametres;
using ThCEx.Resultats;


namespace ThCEx.Moteur
{
    /// <summary>
    /// Classe gérant les différents calculs liés à l'énergie contenu dans un projet
    /// </summary>
    class ThCExElementMoteurProjetThC : ThCExElementMoteurProjet
    {
        #region Calculs d'énergie - Catégorie A
        /// <summary>
        /// Sized in m_INIT_PROJET as one 5 by 2 block per building, indexed by building position.
        /// </summary>
        double[, ,] s_o_debit;
        double[, ,] s_i_debit;
        #endregion
        /// <summary>
        /// Energie à fournir pour le chauffage
        /// </summary>
        double[] fI_Puiss_a_fournir_ch_B_an;
        /// <summary>
        /// Energie à fournir pour le froid
        /// </summary>
        double[] fI_Puiss_a_fournir_fr_B_an;
        /// <summary>
        /// Energie recuperée pour le chauffage
        /// </summary>
        double[] fI_Qg_recuperees_ch_B_an;
        /// <summary>
        /// Energie recuperée pour le froid
        /// </summary>
        double[] fI_Qg_recuperees_fr_B_an;
        /// <summary>
        /// Per-building ratios computed in m_Ratios_pertes_recuperees_b_an; the same array
        /// instances are handed to every generator rather than copied.
        /// </summary>
        double[] fi_R_recuperes_ch_B_an;
        double[] fi_R_recuperes_fr_B_an;


        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        /// <param name="parametres">Les parametres du projet</param>
        public ThCExElementMoteurProjetThC(ThCExParametresProjet parametres):base(parametres)
        {
        }
        /// <summary>
        /// Parametres du projet typés avec les classes propre à ThC
        /// </summary>
        private ThCExParametresProjet Parametres { get { return this._parametres as ThCExParametresProjet; } }
        /// <summary>
        /// Demarre la simulation
        /// </summary>
        public override void Demarre()
        {
            base.Demarre();
            // Project initialisation runs only after the base start has completed.
            this.m_INIT_PROJET();
        }
        /// <summary>
        /// Lance la simulation d'un pas de temps
        /// </summary>
        /// <param name="pasDeTemps">Le pas de temps</param>
        public override void CalculePasDeTemps(int pasDeTemps)
        {
            base.CalculePasDeTemps(pasDeTemps);

            // Per-step state is reset before any building or generation of this step is computed.
            m_INIT_Pas_En_Cours();

            // Every building is computed before any generation runs within the same step.
            foreach (var batiment in Batiments)
            {
                batiment.m_Calcule_Besoin_Consommation_Du_batiment();
            }

            foreach (var generation in Generations)
            {
                // For each generation, energy to supply is computed before its load, losses and
                // consumption.
                generation.m_Energie_a_fournir();

                generation.m_charge_perte_consommation_de_la_generation();

            }
        }
        /// <summary>
        /// Termine la simulation et lance les calculs qui en dependent
        /// </summary>
        public override void Termine()
        {
            base.Termine();

            // Each annual step below loops over all buildings or generations before the next step
            // begins.
            foreach (var batiment in Batiments)
            {
                batiment.m_Calcul_Annuel_PVS();
            }
            foreach (var batiment in Batiments)
            {
                foreach (var zone in batiment.Zones)
                {
                    // A zone's compilation runs before its groups' compilations, and the
                    // building-level compilation waits until all zones of all buildings are done.
                    zone.m_COMPILATION_Debits_moyens_Annuel_Groupe();
                    foreach (var groupe in zone.Groupes)
                    {
                        groupe.m_COMPILATION_Debits_moyens_Annuel_Groupe();
                    }
                }
            }
            foreach (var batiment in Batiments)
            {
                batiment.m_COMPILATION_Debits_moyens_Annuel_Groupe();
            }
            // Each generation's annual recovered losses must exist before
            // m_Ratios_pertes_recuperees_b_an sums fI_Qg_recuperees_B_ch_an and
            // fI_Qg_recuperees_B_fr_an.
            foreach (var generation in Generations)
            {
                generation.m_Calcul_pertes_recuperees_an();
            }
            this.m_Ratios_pertes_recuperees_b_an();

            // index is the generation's position in Generations, the same enumeration order in
            // which m_INIT_PROJET appended one result array per generation to
            // ProductionsGenerateurs.
            int index = 0;
            foreach (var generation in Generations)
            {
                generation.m_Sortie_EF_CHAUFFAGE_an();
                //gestion des generateurs
                generation.m_Calcul_Consommation_an(index);
                index++;
            }
            // The shared output computations run last, once every generation's annual consumption
            // has been produced.
            NoyauSorties.InstancePartagee.Calcul_C_Cep();
            NoyauSorties.InstancePartagee.Conversion_co2();
            NoyauSorties.InstancePartagee.Calcul_Cep_p(this.Parametres.CalculProjet);
            NoyauSorties.InstancePartagee.Calcul_Cep_max(this.Parametres.CalculProjet);
        }
        /// <summary>
        /// Initialisation generale du calcul sur le projet
        /// </summary>
        private void m_INIT_PROJET()
        {
            // Both arrays hold one 5 by 2 block per building.
            s_o_debit = new double[Batiments.Count, 5, 2];
            s_i_debit = new double[Batiments.Count, 5, 2];
            // This is the highest generation id, not a count: ids 1, 2 and 5 give 5. LINQ Max
            // throws InvalidOperationException when Generations is empty.
            int nbGeneration = this.Generations.Select(generation => generation.id).Max();
            // Highest CTA id across all zones of all buildings; it stays 0 when there is no CTA.
            int nbCTA = 0; ;
            foreach (var batiment in Batiments)
            {
                foreach (var zone in batiment.Zones)
                {
                    foreach (var CTA in zone.CTAs)
                    {
                        nbCTA = Math.Max(CTA.id, nbCTA);
                    }
                }
            }
            // The shared output is sized from these maxima and the zone and group counts before
            // any generation or building is initialised.
            NoyauSorties.InstancePartagee.m_Init(this.Batiments.Count,this.m_get_nbzone(),this.m_get_nbgroupe(),nbGeneration,nbCTA, this.Parametres.DateProjet, Parametres.ZoneClimatique);
            foreach (var generation in Generations)
            {
                generation.m_Init_Duree_vacances(this.Batiments.Count, this.m_get_nbzone());
                generation.m_Detection_systeme();
                // For each flagged generation, a DFH or DAC CTA is marked when its antigel,
                // humidification or preheating network id equals this generation's id. CTAs of
                // other types are set to false. An unmatched DFH or DAC CTA keeps its previous
                // value, so a mark set by an earlier generation stays true.
                if (generation.ft_flag_Gaz_liquide_fioul)
                {
                    foreach (var batiment in Batiments)
                    {
                        foreach (var zone in batiment.Zones)
                        {
                            foreach (var cta in zone.CTAs)
                            {
                                if ((cta.TypeCTA == Constantes.c_CTA_DFH) || (cta.TypeCTA == Constantes.c_CTA_DAC))
                                {
                                    if (cta.Id_reseau_Antigel == generation.id)
                                    {
                                        cta.fT_Presence_Gaz_fioul_liquide = true;
                                    }
                                    else if (cta.Id_reseau_Humidification == generation.id)
                                    {
                                        cta.fT_Presence_Gaz_fioul_liquide = true;
                                    }
                                    else if (cta.Id_reseau_Prechauffage == generation.id)
                                    {
                                        cta.fT_Presence_Gaz_fioul_liquide = true;
                                    }
                                }
                                else
                                {
                                    cta.fT_Presence_Gaz_fioul_liquide = false;
                                }
                            }
                        }
                    }
                }
            }

            // ft_Num_BAT becomes the zero-based position in Batiments, the index used as i_b
            // throughout this class.
            int i_b = 0;
            foreach (var batiment in Batiments)
            {
                batiment.ft_Num_BAT = i_b;
                batiment.m_INIT_BATIMENT();
                i_b++;
            }
            foreach (var generation in Generations)
            {
                // Generations are initialised only after every building has its number and its own
                // initialisation.
                generation.m_Init(this.Batiments.Count, this.m_create_matrice_zone());
            }
            // Network links are set after all generations are initialised and before the heating
            // cascades are initialised.
            this.m_RESEAUX_INIT_LIEN();

            foreach (var generation in Generations)
            {
                generation.m_init_cascade_ch();

                // One new result object per generator; the array is appended per generation in
                // enumeration order.
                ThCExResultatsGenerateur[] rsGeneration = new ThCExResultatsGenerateur[generation.Generateurs.Count];
                for (int i = 0; i < generation.Generateurs.Count; i++)
                {
                    rsGeneration[i] = new ThCExResultatsGenerateur();
                }
                NoyauSorties.InstancePartagee.ProductionsGenerateurs.Add(rsGeneration);
            }

            // Common initialisation is the last step.
            this.m_Init_commun();
        }
        /// <summary>
        /// Calcul des ratios liés aux pertes recuperées et les mettent dans les générateurs du projets
        /// </summary>
        private void m_Ratios_pertes_recuperees_b_an()
        {
            // First pass: total energy to supply per building, summed over every generator of
            // every generation and every zone of that building.
            fI_Puiss_a_fournir_ch_B_an = new double[Batiments.Count];
            fI_Puiss_a_fournir_fr_B_an = new double[Batiments.Count];
            int i_b = 0;
            foreach (var batiment in Batiments)
            {
                fI_Puiss_a_fournir_ch_B_an[i_b] = 0;
                fI_Puiss_a_fournir_fr_B_an[i_b] = 0;
                i_b++;
            }
            foreach (var generation in Generations)
            {
                foreach (var generateur in generation.Generateurs)
                {
                    i_b = 0;
                    foreach (var batiment in Batiments)
                    {
                        int i_z = 0;
                        foreach (var zone in batiment.Zones)
                        {
                            // Generator arrays are read as [building position, zone position], so
                            // each generator's array must cover every building and zone.
                            fI_Puiss_a_fournir_ch_B_an[i_b] += generateur.fI_puis_a_fournir_ch_z_an[i_b, i_z];
                            fI_Puiss_a_fournir_fr_B_an[i_b] += generateur.fI_puis_a_fournir_fr_z_an[i_b, i_z];
                            i_z++;
                        }
                        i_b++;
                    }
                }
            }
            // Second pass: total recovered losses per building, summed over all generations.
            fI_Qg_recuperees_ch_B_an = new double[Batiments.Count];
            fI_Qg_recuperees_fr_B_an = new double[Batiments.Count];
            i_b = 0;
            foreach (var batiment in Batiments)
            {
                fI_Qg_recuperees_ch_B_an[i_b] = 0;
                fI_Qg_recuperees_fr_B_an[i_b] = 0;
                i_b++;
            }
            foreach (var generation in Generations)
            {
                i_b = 0;
                foreach (var batiment in Batiments)
                {
                    fI_Qg_recuperees_ch_B_an[i_b] += generation.fI_Qg_recuperees_B_ch_an[i_b];
                    fI_Qg_recuperees_fr_B_an[i_b] += generation.fI_Qg_recuperees_B_fr_an[i_b];
                    i_b++;
                }
            }
            fi_R_recuperes_ch_B_an = new double[Batiments.Count];
            fi_R_recuperes_fr_B_an = new double[Batiments.Count];
            i_b = 0;
            foreach (var batiment in Batiments)
            {
                // Ratio = (supply − recovered) / supply. For example, supply 200 and recovered 50
                // give 0.75. A supply of zero or less sets the ratio to 0, which avoids a division
                // by zero.
                if (fI_Puiss_a_fournir_ch_B_an[i_b] > 0)
                {
                    fi_R_recuperes_ch_B_an[i_b] = (fI_Puiss_a_fournir_ch_B_an[i_b] - fI_Qg_recuperees_ch_B_an[i_b]) / fI_Puiss_a_fournir_ch_B_an[i_b];
                }
                else
                {
                    fi_R_recuperes_ch_B_an[i_b] = 0;
                }
                if (fI_Puiss_a_fournir_fr_B_an[i_b] > 0)
                {
                    fi_R_recuperes_fr_B_an[i_b] = (fI_Puiss_a_fournir_fr_B_an[i_b] - fI_Qg_recuperees_fr_B_an[i_b]) / fI_Puiss_a_fournir_fr_B_an[i_b];
                }
                else
                {
                    fi_R_recuperes_fr_B_an[i_b] = 0;
                }
                i_b++;
            }
            foreach (var generation in Generations)
            {
                foreach (var generateur in generation.Generateurs)
                {
                    // All generators receive the same two arrays by reference before each applies
                    // its own correction, so changes made through one generator are seen by all of
                    // them.
                    generateur.fi_R_recuperes_ch_B_an = this.fi_R_recuperes_ch_B_an;
                    generateur.fi_R_recuperes_fr_B_an = this.fi_R_recuperes_fr_B_an;
                    generateur.m_Correctif_ratio_recuperation_an();
                }
            }
        }
    }
}
