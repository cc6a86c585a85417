/*
 * Models a water distribution network and its emitters for one building zone, with separate
 * heating (_ch) and cooling (_fr) sides. m_Calcul_UL_Pcirc_ch/_fr size the network from nominal
 * power and area: flow, circulator power, UL products and reference power, and they feed
 * aggregates to an intermediate network if the generation has one. At each step,
 * m_Calcul_Pdis_emetteurs_ch/_fr read the season flags and outdoor temperature, derive supply and
 * return temperatures, and compute losses and circulator auxiliaries. They then add these into the
 * linked NoyauGeneration arrays and report to the shared NoyauSorties instance.
 */
using System;
using ThCEx.Moteur;
using ThCEx.Parametres;

namespace ThCEx.Noyau
{ 
    /// <summary>
    /// Contient les objets internes a THCE permettant les calculs nécessaires à la THCEX
    /// </summary>
    internal class NoyauReseauEauEmetteur
    {
        /// <summary>
        /// Input record that supplies every configuration value: insulation classes, distribution
        /// temperature class, circulator settings, network lengths and the Ind_VC_HVC indicator.
        /// </summary>
        private THCEX.THCEX_RESEAU_EAU_EMETTEUR _donnees;

        // données thce :
        private double fi_TetaD_fr;
        /// <summary>
        /// The cooling supply and return temperatures stay private. Unlike the heating pair, they
        /// are not passed on to the generation.
        /// </summary>
        private double fi_TetaR_fr;
        public double fI_Pdis_perdu_ch;         
        public double fI_Pdis_recuperable_ch;   
        public double fI_Cir_Caux_ch;           
        public double fi_TetaD_ch;              
        public double fi_TetaR_ch;              
        public double fI_Pdis_perdu_fr;         
        public double fI_Pdis_recuperable_fr;   
        public double fI_Cir_Caux_fr;           
        /// <summary>
        /// fi_Qvnom_fr, the UL values and fI_Pcirc_fr are written by m_Calcul_UL_Pcirc_fr and read
        /// by m_Calcul_Pdis_emetteurs_fr. If fi_Qvnom_fr is still 0, that method reports no losses
        /// and no auxiliary power.
        /// </summary>
        public double fi_Qvnom_fr;              
        public double fi_UL_int_fr;             
        public double fi_UL_ext_fr;             
        public double fI_Pcirc_fr;              
        /// <summary>
        /// The building and zone numbers index the generation's two-dimensional arrays directly, so
        /// they must lie within those arrays' bounds.
        /// </summary>
        public int ft_Num_BAT;                  
        public int ft_Num_zone;                 
        public double fi_Qvnom_ch;              
        public double fI_P50;                   
        public double fI_nbgdis_ch;             
        /// <summary>
        /// Row class 1 to 3 into NoyauConstantes.Temp_distrib_ch, derived from the record's wider
        /// Temp_distribution_ch at the start of m_Calcul_UL_Pcirc_ch.
        /// </summary>
        public int fT_Temp_distribution_ch;     
        public double fi_UL_int_ch;             
        public double fi_UL_ext_ch;             
        public double fI_Pcirc_ch;              
        public double fI_nbgdis_fr;             
        public double fI_Agdis_fr;              
        /// <summary>
        /// The fI_Ares values are read, never computed here. They must be set before sizing
        /// whenever the record's Lvc value is -1.
        /// </summary>
        public double fI_Ares_fr;               
        public double fI_P15;                   
        public double fI_Agdis_ch;              
        public double fI_Ares_ch;               
        public double ft_PCC100_partiel;        
        /// <summary>
        /// Generations that receive this network's demand and losses. Both calculation paths
        /// dereference them, so they must be assigned before any m_Calcul method runs; Clear sets
        /// them back to null.
        /// </summary>
        public NoyauGeneration fi_generation_ch;
        public NoyauGeneration fi_generation_fr;
        
          
        /// <summary>
        /// Supplies Periode, which zeroes all losses in summer, and TemperatureBaseChauffage, used
        /// by heating management mode 2.
        /// </summary>
        public ThCExParametresReseauEauEmetteur Parametres
        {
            get;
            set;
        }

        /// <summary>
        /// Only ValeurDirecte is read. It is the outdoor temperature used for external losses and
        /// for the heating supply law.
        /// </summary>
        public ThCExLienMoteur<double> TemperatureExterieure
        {
            get;
            set;
        }

        /// <summary>
        /// A ValeurAuPasDeTemps of 1 marks the cooling season as active for the current step; any
        /// other value zeroes the cooling losses.
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonRefroidissement
        {
            get;
            set;
        }

        public ThCExLienMoteur<int> FlagSaisonChauffe
        {
            get;
            set;
        }

        #region propriétés

        public int Sans_Pertes_ch
        {
            get { return _donnees.Sans_Pertes_ch; }
        }

        public int Sans_Pertes_fr
        {
            get { return _donnees.Sans_Pertes_fr; }
        }

        public int Temp_distribution_fr
        {
            get { return _donnees.Temp_distribution_fr; }
        }

        public int Type_reseau_distribution_ch
        {
            get { return _donnees.Type_reseau_distribution_ch; }
        }

        public int Type_reseau_distribution_fr
        {
            get { return _donnees.Type_reseau_distribution_fr; }
        }

        public int Grand_volume
        {
            get { return _donnees.Grand_volume; }
        }

        /// <summary>
        /// The setters write back into the input record rather than into a field of this class.
        /// </summary>
        public int Id_Generation_ch
        {
            get 
            {
                return _donnees.Id_Generation_ch; 
            }
            set 
            {
                _donnees.Id_Generation_ch = value;
            }
        }

        public int Id_Generation_fr
        {
            get
            {
                return _donnees.Id_Generation_fr;
            }
            set 
            { 
                _donnees.Id_Generation_fr = value;
            }
        }
        
        #endregion

        /// <summary>
        /// Stores the record and parameters only. All computed fields stay at 0 until the sizing
        /// methods run.
        /// </summary>
        public NoyauReseauEauEmetteur(THCEX.THCEX_RESEAU_EAU_EMETTEUR donnees
            , ThCExParametresReseauEauEmetteur parametres)
        {
            _donnees = donnees;
            Parametres = parametres;
        }

        /// <summary>
        /// The new instance gets the same record, parameters and generation references, plus the
        /// listed sizing and step values. Its engine links, private cooling temperatures and
        /// ft_PCC100_partiel keep their default values, so the links must be assigned again before
        /// a step calculation.
        /// </summary>
        public NoyauReseauEauEmetteur Copy()
        {
            return new NoyauReseauEauEmetteur(_donnees, Parametres)
            {
                fI_Pdis_perdu_ch = fI_Pdis_perdu_ch,
                fI_Pdis_recuperable_ch = fI_Pdis_recuperable_ch,
                fI_Cir_Caux_ch = fI_Cir_Caux_ch,
                fi_TetaD_ch = fi_TetaD_ch,
                fi_TetaR_ch = fi_TetaR_ch,
                fI_Pdis_perdu_fr = fI_Pdis_perdu_fr,
                fI_Pdis_recuperable_fr = fI_Pdis_recuperable_fr,
                fI_Cir_Caux_fr = fI_Cir_Caux_fr,
                fi_Qvnom_fr = fi_Qvnom_fr,
                fi_UL_int_fr = fi_UL_int_fr,
                fi_UL_ext_fr = fi_UL_ext_fr,
                fI_Pcirc_fr = fI_Pcirc_fr,
                ft_Num_BAT = ft_Num_BAT,
                ft_Num_zone = ft_Num_zone,
                fi_Qvnom_ch = fi_Qvnom_ch,
                fI_P50 = fI_P50,
                fI_nbgdis_ch = fI_nbgdis_ch,
                fT_Temp_distribution_ch = fT_Temp_distribution_ch,
                fi_UL_int_ch = fi_UL_int_ch,
                fi_UL_ext_ch = fi_UL_ext_ch,
                fI_Pcirc_ch = fI_Pcirc_ch,
                fI_nbgdis_fr = fI_nbgdis_fr,
                fI_Agdis_fr = fI_Agdis_fr,
                fI_Ares_fr = fI_Ares_fr,
                fI_P15 = fI_P15,
                fI_Agdis_ch = fI_Agdis_ch,
                fI_Ares_ch = fI_Ares_ch,
                fi_generation_ch = fi_generation_ch,
                fi_generation_fr = fi_generation_fr
            };
        }

        /// <summary>
        /// Resets the step outputs, and sets every supply and return temperature to 20 rather than
        /// 0, so the values stay neutral if a step calculation leaves them untouched.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            fI_Pdis_perdu_ch = 0;
            fI_Pdis_recuperable_ch = 0;
            fI_Cir_Caux_ch = 0;
            fi_TetaD_ch = 20;
            fi_TetaR_ch = 20;

            fI_Pdis_recuperable_fr = 0;
            fI_Pdis_perdu_fr = 0;
            fI_Cir_Caux_fr = 0;
            fi_TetaD_fr = 20;
            fi_TetaR_fr = 20;
        }

        /// <summary>
        /// Computes the cooling losses and auxiliaries for the current step, then always adds
        /// demand, latent load and losses into fi_generation_fr, even when those losses were forced
        /// to 0.
        /// </summary>
        public void m_Calcul_Pdis_emetteurs_fr(double fI_PsensREFreq, double fI_Platent, double Type_emetteur_fr)
        {
            double epsilon;

            // Losses are computed only while the cooling season is active and the record does not
            // mark the network as lossless; otherwise all three outputs are 0.
            if (FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1 && _donnees.Sans_Pertes_fr == 0)
            {
                // With no sensible demand, a circulator speed above 1 stops and produces no
                // auxiliary power or losses. Speeds 0 and 1 keep running, as computed below.
                if (fI_PsensREFreq == 0 && _donnees.Circulateur_vitesse_fr > 1)
                {
                    fI_Cir_Caux_fr = 0.0f;
                    fI_Pdis_perdu_fr = 0.0f;
                    fI_Pdis_recuperable_fr = 0.0f;
                }
                else if (fi_Qvnom_fr > 0)
                {
                    // Supply temperature comes from column 0 of the cooling table. Return
                    // temperature rises by demand over flow: with supply 7, demand 0.5 and flow
                    // 0.25, return is 9 and epsilon is 8.
                    fi_TetaD_fr = NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 0];
                    fi_TetaR_fr = fi_TetaD_fr + fI_PsensREFreq / Math.Max(fi_Qvnom_fr, 0.00001);
                    epsilon = (fi_TetaD_fr + fi_TetaR_fr) / 2;

                    // Indicator 0 gives only recoverable losses, and only while the mean water
                    // temperature is below 25. With UL 200 and epsilon 8, this gives 200 × 17 /
                    // 1000 = 3.4.
                    if (_donnees.Ind_VC_HVC == 0)
                    {
                        //effet sur le local
                        if (25 > epsilon)
                        {
                            fI_Pdis_recuperable_fr = fi_UL_int_fr * (25 - epsilon) / 1000.0f;
                            fI_Pdis_perdu_fr = 0;
                        }
                        else
                        {
                            fI_Pdis_recuperable_fr = 0;
                            fI_Pdis_perdu_fr = 0;

                        }
                    }
                    else
                    {
                        // For indicator 1, external losses are added. For any other value, both
                        // loss fields keep whatever they held before this call.
                        if (_donnees.Ind_VC_HVC == 1)
                        {
                            if (25 > epsilon)
                            {
                                fI_Pdis_recuperable_fr = fi_UL_int_fr * (25 - epsilon) / 1000.0f;
                            }
                            else
                            {
                                fI_Pdis_recuperable_fr = 0;
                            }
                            // External losses are not clamped, so they are negative whenever the
                            // outdoor temperature is below the mean water temperature.
                            fI_Pdis_perdu_fr = fi_UL_ext_fr * (TemperatureExterieure.ValeurDirecte - epsilon) / 1000.0f;
                        }
                    }

                    // Speeds 0 and 2 draw full circulator power; every other speed draws half of
                    // it. The /1000 scaling makes the value match what is passed to the KiloWatt
                    // outputs below.
                    if (_donnees.Circulateur_vitesse_fr == 0 || _donnees.Circulateur_vitesse_fr == 2)
                    {
                        fI_Cir_Caux_fr = fI_Pcirc_fr / 1000.0f;
                    }
                    else
                    {
                        fI_Cir_Caux_fr = fI_Pcirc_fr * 0.5f / 1000.0f;
                    }
                }
                else
                {
                    fI_Cir_Caux_fr = 0;
                    fI_Pdis_perdu_fr = 0;
                    fI_Pdis_recuperable_fr = 0;
                }
            }
            else
            {
                fI_Cir_Caux_fr = 0;
                fI_Pdis_perdu_fr = 0;
                fI_Pdis_recuperable_fr = 0;
            }

            // A summer weather period overrides everything above and zeroes all cooling losses.
            // Demand is still accumulated after this point.
            if (Parametres.Periode == PeriodeMeteo.Ete)
            {
                fI_Cir_Caux_fr = 0;
                fI_Pdis_perdu_fr = 0;
                fI_Pdis_recuperable_fr = 0;
            }

            // The building is counted in its cooling period whenever sensible plus latent demand
            // is positive during the active season, independent of the loss branch taken.
            if ((fI_PsensREFreq + fI_Platent) > 0 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                NoyauSorties.InstancePartagee.Add_periode_refroidissement(ft_Num_BAT);

            // Generation arrays are summed into, so each emitter sharing a generation, building
            // and zone adds its own share.
            this.fi_generation_fr.fI_En_Requis_fr[ft_Num_BAT, ft_Num_zone] = this.fi_generation_fr.fI_En_Requis_fr[ft_Num_BAT, ft_Num_zone] + fI_PsensREFreq;
            this.fi_generation_fr.fI_Platent[ft_Num_BAT, ft_Num_zone] = this.fi_generation_fr.fI_Platent[ft_Num_BAT, ft_Num_zone] + fI_Platent;

            this.fi_generation_fr.fI_Pdis_perdu_fr[ft_Num_BAT, ft_Num_zone] = this.fi_generation_fr.fI_Pdis_perdu_fr[ft_Num_BAT, ft_Num_zone] + fI_Pdis_perdu_fr;
            this.fi_generation_fr.fI_Pdis_recuperable_fr[ft_Num_BAT, ft_Num_zone] = this.fi_generation_fr.fI_Pdis_recuperable_fr[ft_Num_BAT, ft_Num_zone] + fI_Pdis_recuperable_fr;
            this.fi_generation_fr.fI_Caux_Circ_fr[ft_Num_BAT, ft_Num_zone] = this.fi_generation_fr.fI_Caux_Circ_fr[ft_Num_BAT, ft_Num_zone] + fI_Cir_Caux_fr;

            // An intermediate network, if the generation has one, also receives the cooling
            // demand, but not the losses.
            if (fi_generation_fr.fT_Reseau_Inter_Existe == true)
            {
                this.fi_generation_fr.ReseauEauInter.fI_En_Requis_fr += fI_PsensREFreq;
            }

            // The same auxiliary value is reported twice: to zone channel 4 and to the building's
            // cooling distribution auxiliaries summary.
            NoyauSorties.InstancePartagee.Add_KiloWatt_zone(ft_Num_BAT, ft_Num_zone, 4, 0, fI_Cir_Caux_fr);
            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(ft_Num_BAT, NoyauSorties.InstancePartagee.synt_conso_aux_dist_fr, fI_Cir_Caux_fr);
        }
    
        /// <summary>
        /// Heating counterpart of the cooling step. It derives supply and return temperatures with
        /// one of three management modes, computes losses and auxiliaries, and updates the
        /// generation's totals and its temperature extremes.
        /// </summary>
        public void m_Calcul_Pdis_emetteurs_ch(double fI_PsensCHAreq, int Type_emetteur_ch) 
        {
            double cpEau;
            double a;
            double NTU;
            double k;
            double epsilon = 0;

            if ( FlagSaisonChauffe.ValeurAuPasDeTemps == 1 && _donnees.Sans_Pertes_ch == 0) 
            {
                if (fI_PsensCHAreq == 0 && _donnees.Circulateur_vitesse_ch > 1) 
                {
                    fI_Cir_Caux_ch = 0.0f;
                    fI_Pdis_perdu_ch = 0.0f;
                    fI_Pdis_recuperable_ch = 0.0f;
                }
                else if (fi_Qvnom_ch > 0) 
                {
                    // Gestion_Dis_ch selects the supply law. For a value other than 1 to 3, the
                    // temperatures keep their previous values and epsilon stays 0, so the clamped
                    // losses below come out as 0.
                    switch (_donnees.Gestion_Dis_ch) 
                    {
                        case 1:
                            double Temp_Corps_chauffant;
                            // Emitter temperature scales 50 by demand over fI_P50 raised to 1/n
                            // for the emitter type; at demand equal to fI_P50 it is exactly 50.
                            Temp_Corps_chauffant = 50f * Math.Pow(fI_PsensCHAreq / fI_P50, 1 / NoyauConstantes.Coef_n[Type_emetteur_ch - 1]);
                            cpEau = 1.163;
                            a = fI_PsensCHAreq / (fI_nbgdis_ch * (cpEau * fi_Qvnom_ch));
                            // With x = a / emitter temperature, this equals 20 + a / (1 − e^−x).
                            // For small x, that is about 20 + emitter temperature + a/2, so the
                            // return temperature below is about a/2 lower and the mean is about 20
                            // + emitter temperature.
                            fi_TetaD_ch = 20 +  (a * Math.Exp(a / Math.Max(0.00001, Temp_Corps_chauffant))) / Math.Max(0.00001, Math.Exp(a / Math.Max(0.00001, Temp_Corps_chauffant)) - 1);
                            fi_TetaR_ch = fi_TetaD_ch - a;

                            cpEau = 1.163;
                            k = fi_Qvnom_ch;
                            epsilon = (fi_TetaD_ch + fi_TetaR_ch) / 2;
                            break;

                        case 2:
                            // Linear law: with table value 60, base −7 and outdoor 4, supply is 60
                            // − 40 × 11/22 = 40. It reaches 20 at an outdoor temperature of 15 and
                            // never goes below 20.
                            fi_TetaD_ch = Math.Max(20f, NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 3] - (NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 3] - 20) * (TemperatureExterieure.ValeurDirecte - Parametres.TemperatureBaseChauffage) / (15 - Parametres.TemperatureBaseChauffage));
                            NTU = fi_TetaD_ch - 20;
                            cpEau = 1.163;
                            k = fi_Qvnom_ch;
                            // Return temperature drops by demand over flow; the 0.00001 floor
                            // avoids dividing by zero.
                            fi_TetaR_ch = fi_TetaD_ch - fI_PsensCHAreq /  Math.Max(k, 0.00001);
                            epsilon = (fi_TetaD_ch + fi_TetaR_ch) / 2;
                            break;

                        case 3:
                            // Mode 3 holds supply at the table value whatever the outdoor
                            // temperature.
                            fi_TetaD_ch = NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 3];
                            NTU = fi_TetaD_ch - 20;
                            cpEau = 1.163;
                            k = fi_Qvnom_ch;
                            fi_TetaR_ch = fi_TetaD_ch - fI_PsensCHAreq / Math.Max(k, 0.00001);
                            epsilon = (fi_TetaD_ch + fi_TetaR_ch) / 2;
                            break;          
                    }   
                    // Heating losses are clamped at 0, unlike the unclamped external cooling
                    // losses. Indicator 0 gives only recoverable losses above 20.
                    if(_donnees.Ind_VC_HVC == 0)
                    {
                        fI_Pdis_recuperable_ch = Math.Max(0, fi_UL_int_ch * (epsilon - 20) / 1000.0f);
                        fI_Pdis_perdu_ch = 0;
                    }
                    else 
                    {
                        // For any indicator other than 0 or 1, both loss fields keep their values
                        // from before this call.
                        if (_donnees.Ind_VC_HVC == 1)
                        {
                            fI_Pdis_recuperable_ch = Math.Max(0, fi_UL_int_ch * (epsilon - 20) / 1000.0f);
                            fI_Pdis_perdu_ch = Math.Max(0, fi_UL_ext_ch * (epsilon - TemperatureExterieure.ValeurDirecte) / 1000.0f);
                        }
                    }

                    if (_donnees.Circulateur_vitesse_ch == 0 || _donnees.Circulateur_vitesse_ch == 2)
                    {
                        fI_Cir_Caux_ch = fI_Pcirc_ch / 1000.0f;
                    }
                    else 
                    {
                        fI_Cir_Caux_ch = (fI_Pcirc_ch * 0.5f) / 1000.0f;
                    }

                }
                else
                {
                    fI_Cir_Caux_ch = 0;
                    fI_Pdis_perdu_ch = 0;
                    fI_Pdis_recuperable_ch = 0;
                }
            }
            else
            {
                fI_Cir_Caux_ch = 0;
                fI_Pdis_perdu_ch = 0;
                fI_Pdis_recuperable_ch = 0;
            }

            if (Parametres.Periode == PeriodeMeteo.Ete)
            {
                fI_Cir_Caux_ch = 0;
                fI_Pdis_perdu_ch = 0;
                fI_Pdis_recuperable_ch = 0;
            }

            // A heating day is counted for the building and for the generation, whose shared index
            // is its id minus 1.
            if (fI_PsensCHAreq > 0 && FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
            {
                NoyauSorties.InstancePartagee.Add_D_chauff_bat(ft_Num_BAT);
                NoyauSorties.InstancePartagee.Add_D_chauff_generation((this.fi_generation_ch.id - 1));
            }

            this.fi_generation_ch.fI_En_Requis_ch[ft_Num_BAT, ft_Num_zone] = this.fi_generation_ch.fI_En_Requis_ch[ft_Num_BAT, ft_Num_zone] + fI_PsensCHAreq;
            this.fi_generation_ch.fI_Pdis_perdu_ch[ft_Num_BAT, ft_Num_zone] = this.fi_generation_ch.fI_Pdis_perdu_ch[ft_Num_BAT, ft_Num_zone] + fI_Pdis_perdu_ch;
            this.fi_generation_ch.fI_Pdis_recuperable_ch[ft_Num_BAT, ft_Num_zone] = this.fi_generation_ch.fI_Pdis_recuperable_ch[ft_Num_BAT, ft_Num_zone] + fI_Pdis_recuperable_ch;
            // The generation keeps the highest supply and lowest return temperature across all its
            // emitters. The temperatures pass through even when losses were zeroed.
            this.fi_generation_ch.fI_Tdep_max_ch = Math.Max(fi_generation_ch.fI_Tdep_max_ch, fi_TetaD_ch);
            this.fi_generation_ch.fI_Tret_min_ch = Math.Min(fi_generation_ch.fI_Tret_min_ch, fi_TetaR_ch);

            if (fi_generation_ch.fT_Reseau_Inter_Existe == true)
            {
                this.fi_generation_ch.ReseauEauInter.fI_En_Requis_ch += fI_PsensCHAreq;
            }

            NoyauSorties.InstancePartagee.Add_KiloWatt_zone(ft_Num_BAT, ft_Num_zone, 4, 0, fI_Cir_Caux_ch);
            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(ft_Num_BAT, NoyauSorties.InstancePartagee.synt_conso_aux_dist_ch, fI_Cir_Caux_ch);
        }

        /// <summary>
        /// Sizes the cooling network from the emitter ratio, area and nominal power. It sets group
        /// count, flow, UL values, circulator power and fI_P15, and feeds the intermediate network
        /// when one exists.
        /// </summary>
        public void m_Calcul_UL_Pcirc_fr(int Type_emetteur_fr, double ratio_emission_fr, double c_AGr, double fT_Pnf, int fT_Usage) 
        { 
            double Pcirc_spec; 
            double DeltaPem; 
            
            double L_Int; 
            double L_Ext; 
            double PA; 

            Pcirc_spec = 0;

            DeltaPem = 0;
            fi_Qvnom_fr = 0;
            L_Ext = 0;
            L_Int = 0;
            // One distribution group per 400 of emitting area, with at least one: PA 500 gives
            // 1.25 groups of 400, while PA 200 gives 1 group of 200.
            PA = ratio_emission_fr * c_AGr;

            fI_nbgdis_fr = Math.Max(1, PA / 400);
            fI_Agdis_fr = PA / fI_nbgdis_fr;
            // L_Int and L_Ext are table coefficients a + b·x^0.4, where x is nominal power per
            // group, scaled by the table's columns 3 and 1. They differ from the lowercase L_int
            // and L_ext set below only by letter case.
            L_Int = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_int_fr - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_int_fr - 1, 1] * Math.Pow((fT_Pnf / fI_nbgdis_fr) * ratio_emission_fr * NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 3] / NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 1], 0.4);
            L_Ext = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ext_fr - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ext_fr - 1, 1] * Math.Pow((fT_Pnf / fI_nbgdis_fr) * ratio_emission_fr * NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 3] / NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 1], 0.4);
            double L_int = 0;
            double L_ext = 0;
            double PA_tot = 0;
            // A length of −1 in the record means it is derived from area × fI_Ares_fr; any other
            // value is used as given.
            if (_donnees.Lvc_fr == -1)
            {
                L_ext = PA * fI_Ares_fr;
            }
            else
            {
                L_ext = _donnees.Lvc_fr;
            }
            // Indicator 0 sets the inner length to 0, which also makes fi_UL_ext_fr 0. Otherwise
            // the inner length is 10% of the outer: outer 100 gives 10, and a total of 110.
            if (_donnees.Ind_VC_HVC == 0)
            {
                L_int = 0;
                PA_tot = L_ext;
            }
            else
            {
                L_int = 0.1 * L_ext;
                PA_tot = L_ext + L_int;
            }
            fi_UL_ext_fr = L_int * L_Ext; 
            fi_UL_int_fr = L_ext * L_Int;  

            // Nominal flow is power × 1000 × ratio divided by 1163 times column 2 of the cooling
            // table.
            fi_Qvnom_fr = (fT_Pnf * 1000) * ratio_emission_fr / (1163 * NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 2]); 
            
            if (_donnees.Circulateur_presence_fr == 1) 
            { 
                // A circulator power of −1 selects the standard sizing; any other value is taken
                // as the circulator power directly.
                if (_donnees.circulateur_puissance_fr == -1) 
                {
                    // la puissance du circulateur froid est -1    
                    // on est sur le cas standard 
                    Pcirc_spec = 5.0 * NoyauConstantes.Fcot_fr[_donnees.Type_reseau_distribution_fr - 1] * (_donnees.NBN + Math.Pow((fI_Agdis_fr / _donnees.NBN), 0.5)); 
                    // Specific pressure is capped by the total length computed above.
                    Pcirc_spec = Math.Min(PA_tot, Pcirc_spec);
                    DeltaPem = 0.15 * Pcirc_spec + NoyauConstantes.DeltaPem_fr[Type_emetteur_fr - 1]; 
                    // Each group draws at least 30, so with 1.25 groups the circulator power is
                    // never below 37.5.
                    fI_Pcirc_fr = (Math.Max(30, 6.44 * Math.Pow((DeltaPem * fi_Qvnom_fr / fI_nbgdis_fr), 0.676))) * fI_nbgdis_fr; 
                } 
                else 
                { 
                    fI_Pcirc_fr = _donnees.circulateur_puissance_fr; 
                } 
            } 
                else 
                { 
                    fI_Pcirc_fr = 0; 
                } 

            fI_P15 = fT_Pnf * ratio_emission_fr * NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 3] / (NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 1] / 15); 
            // calcul si générateur intermédiaire
            if (this.fi_generation_fr.fT_Reseau_Inter_Existe == true)
            {
                // Intermediate network aggregates combine emitters: it keeps the largest NBN and
                // pressure drop, the smallest distribution class, and sums of area, flow, fI_P15
                // and weighted power.
                this.fi_generation_fr.ReseauEauInter.fi_NBN = Math.Max(this.fi_generation_fr.ReseauEauInter.fi_NBN, _donnees.NBN);
                this.fi_generation_fr.ReseauEauInter.fi_PnXSurpXRatem_fr += fT_Pnf * ratio_emission_fr * NoyauConstantes.Temp_distrib_fr[_donnees.Temp_distribution_fr - 1, 3];
                this.fi_generation_fr.ReseauEauInter.fI_T_dis_Min_fr = Math.Min(this.fi_generation_fr.ReseauEauInter.fI_T_dis_Min_fr, _donnees.Temp_distribution_fr);
                this.fi_generation_fr.ReseauEauInter.fi_A_fr += PA;
                this.fi_generation_fr.ReseauEauInter.fi_DeltaPnom_fr = Math.Max(this.fi_generation_fr.ReseauEauInter.fi_DeltaPnom_fr, DeltaPem);
                this.fi_generation_fr.ReseauEauInter.fi_Qvnom_fr += fi_Qvnom_fr;
                this.fi_generation_fr.ReseauEauInter.fI_P15 += this.fI_P15;
            }
        }

        /// <summary>
        /// Heating sizing. It has the same structure as cooling, plus mapping the distribution
        /// class, computing fI_P50, and raising the generation's fT_Twm.
        /// </summary>
        public void m_Calcul_UL_Pcirc_ch(int Type_emetteur_ch, double ratio_emission_ch, double c_AGr, double fT_Pnc, int fT_Usage) 
        { 
            double Pcirc_spec; 
            double DeltaPem; 
            
            double L_Int; 
            double L_Ext; 
            double PA; 

            // Record classes up to 3 map to 1, 4 to 6 map to 2, and 7 and above map to 3; 0 or
            // negative values also map to 1.
            if (_donnees.Temp_distribution_ch < 4)
            {
                fT_Temp_distribution_ch = 1;
            }
            else
            {
                if (_donnees.Temp_distribution_ch > 3 && _donnees.Temp_distribution_ch < 7) 
                {
                    fT_Temp_distribution_ch = 2;
                }
                else 
                {
                    fT_Temp_distribution_ch = 3;
                }
            }

            Pcirc_spec = 0;
            DeltaPem = 0;
            fi_Qvnom_ch = 0;
            L_Ext = 0;
            L_Int = 0;
            PA = ratio_emission_ch * c_AGr;
            fI_nbgdis_ch = Math.Max(1, PA / 400);
            fI_Agdis_ch = PA / fI_nbgdis_ch;

            // Heating uses columns 2 and 0 of Temp_distrib_ch here, whereas cooling uses columns 3
            // and 1 of its own table.
            L_Int = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_int_ch - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_int_ch - 1, 1] * Math.Pow((fT_Pnc / fI_nbgdis_ch) * ratio_emission_ch * NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 2] / NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 0], 0.4);
            L_Ext = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ext_ch - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ext_ch - 1, 1] * Math.Pow((fT_Pnc / fI_nbgdis_ch) * ratio_emission_ch * NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 2] / NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 0], 0.4);
            double L_int = 0;
            double L_ext = 0;
            double PA_tot = 0;
            if (_donnees.Lvc_ch == -1)
            {
                L_ext = PA * fI_Ares_ch;
            }
            else
            {
                L_ext = _donnees.Lvc_ch;
            }
            if (_donnees.Ind_VC_HVC == 0)
            {
                L_int = 0;
                PA_tot = L_ext;
            }
            else
            {
                L_int = 0.1 * L_ext;
                PA_tot = L_ext + L_int;
            }
            fi_UL_ext_ch = L_int * L_Ext;
            fi_UL_int_ch = L_ext * L_Int;
            // Heating flow uses column 1 of the heating table as its divisor.
            fi_Qvnom_ch = (fT_Pnc * 1000) * ratio_emission_ch / (1163 * NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 1]);

            if (_donnees.Circulateur_presence_ch == 1) 
            {
                if (_donnees.circulateur_puissance_ch == -1)
                {
                    // la puissance du circulateur chauffage est -1
                    // on est sur le cas standard
                    Pcirc_spec = 5f * NoyauConstantes.Fcot[_donnees.Type_reseau_distribution_ch - 1] * (_donnees.NBN + Math.Pow(fI_Agdis_ch / _donnees.NBN, 0.5d)); 
                    Pcirc_spec = Math.Min(PA_tot, Pcirc_spec);
                    DeltaPem = 0.15 * Pcirc_spec + NoyauConstantes.DeltaPem[Type_emetteur_ch - 1];
                    fI_Pcirc_ch = (Math.Max(30, 6.44 * Math.Pow((DeltaPem * fi_Qvnom_ch / fI_nbgdis_ch), 0.676))) * fI_nbgdis_ch; 
                } 
                else
                {
                    fI_Pcirc_ch = _donnees.circulateur_puissance_ch;
                } 
            } 
            else 
            { 
                fI_Pcirc_ch = 0; 
            }
    
            // fI_P50 rescales power to an emitter temperature of 50 through the exponent −n. It is
            // the reference that mode 1 of the step calculation divides demand by.
            fI_P50 = fT_Pnc * ratio_emission_ch * NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 2] * Math.Pow((NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 0] / 50), -NoyauConstantes.Coef_n[Type_emetteur_ch - 1]);
    
            // Switches on the record's raw class, not the mapped class. fT_Twm only ever rises,
            // and any value outside 1 to 9 leaves it unchanged.
            switch (_donnees.Temp_distribution_ch)
            {
                case 1: 
                case 6: 
                    this.fi_generation_ch.fT_Twm = Math.Max(this.fi_generation_ch.fT_Twm, 60); 
                    break; 
                case 2: 
                case 3: 
                    this.fi_generation_ch.fT_Twm = Math.Max(fi_generation_ch.fT_Twm, 35); 
                    break; 
                case 5: 
                case 8: 
                case 9: 
                    this.fi_generation_ch.fT_Twm = Math.Max(this.fi_generation_ch.fT_Twm, 70);
                    break; 
                case 4: 
                case 7: 
                    this.fi_generation_ch.fT_Twm = Math.Max(fi_generation_ch.fT_Twm, 80);
		            break; 
                        
            }

            // calcul si générateur intermédiaire
            if (this.fi_generation_ch.fT_Reseau_Inter_Existe == true)
            {
                // Besides the aggregates shared with cooling, Tp50Xn accumulates n × fI_P50, so
                // dividing it by the summed fI_P50 gives a power-weighted n.
                this.fi_generation_ch.ReseauEauInter.fi_NBN = Math.Max(this.fi_generation_ch.ReseauEauInter.fi_NBN, _donnees.NBN);
                this.fi_generation_ch.ReseauEauInter.fi_PnXSurpXRatem_ch += fT_Pnc * ratio_emission_ch * NoyauConstantes.Temp_distrib_ch[fT_Temp_distribution_ch - 1, 2];
                this.fi_generation_ch.ReseauEauInter.fI_T_dis_Max_ch = Math.Max(this.fi_generation_ch.ReseauEauInter.fI_T_dis_Max_ch, fT_Temp_distribution_ch);
                this.fi_generation_ch.ReseauEauInter.fi_A_ch += PA;
                this.fi_generation_ch.ReseauEauInter.fi_DeltaPnom_ch = Math.Max(this.fi_generation_ch.ReseauEauInter.fi_DeltaPnom_ch, DeltaPem);
                this.fi_generation_ch.ReseauEauInter.fi_Qvnom_ch += fi_Qvnom_ch;
                this.fi_generation_ch.ReseauEauInter.fI_P50 += this.fI_P50;
                this.fi_generation_ch.ReseauEauInter.Tp50Xn += NoyauConstantes.Coef_n[Type_emetteur_ch - 1] * this.fI_P50;
            }
        }

        /// <summary>
        /// Zeroes every sizing and step value and detaches both generations, leaving the
        /// parameters, the record and ft_Num_zone unchanged. The instance must be re-linked and
        /// re-sized before any further calculation.
        /// </summary>
        public void Clear() 
        {
            ft_Num_BAT = 0;
            fI_nbgdis_ch = 0.0;
            fI_Agdis_ch = 0.0;
            fI_Ares_ch = 0.0;
            fI_P50 = 0.0;
            fi_Qvnom_ch = 0.0;
            fi_UL_int_ch = 0.0;
            fi_UL_ext_ch = 0.0;
            fI_Pcirc_ch = 0.0;
            fI_Pdis_perdu_ch = 0.0;
            fI_Pdis_recuperable_ch = 0.0;
            fI_Cir_Caux_ch = 0.0;
            fi_TetaD_ch = 0.0;
            fi_TetaR_ch = 0.0;
            fI_nbgdis_fr = 0.0;
            fI_Agdis_fr = 0.0;
            fI_Ares_fr = 0.0;
            fI_P15 = 0.0;
            fi_Qvnom_fr = 0.0;
            fi_UL_int_fr = 0.0;
            fi_UL_ext_fr = 0.0;
            fI_Pcirc_fr = 0.0;
            fI_Pdis_perdu_fr = 0.0;
            fI_Pdis_recuperable_fr = 0.0;
            fI_Cir_Caux_fr = 0.0;
            fi_TetaD_fr = 0.0;
            fi_TetaR_fr = 0.0;
            fi_generation_ch = null;
            fi_generation_fr = null;
        }

    }
}
