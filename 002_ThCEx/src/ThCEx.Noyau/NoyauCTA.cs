/*
 * Simulates one air handling unit over time steps. It turns ventilation flows and outdoor
 * conditions into a supply air temperature and humidity, plus the fan, exchanger, mixing,
 * antifreeze, preheat, precool and humidification powers. m_init_cta and m_Calcul_Cfres set the
 * fan powers, exchanger effectiveness and leakage factor that every step reads. A step runs either
 * the full chain in m_CTA_DFH_ou_DAC, or m_DAV_Calcul_Mode1 followed by m_DAV_Calcul_Mode2, which
 * reads what mode 1 leaves. Stages pass results forward through fields: each outlet temperature
 * becomes the next inlet, and humidification writes the supply state that sets the next step's air
 * density. The last stage adds the powers, divided by 1000, to the linked generation networks at
 * [building, zone].
 */
using System;
using ThCEx;
using ThCEx.Moteur;
using ThCEx.Parametres;
using THCEX;

namespace ThCEx.Noyau
{
    internal class NoyauCTA
    {
        /// <summary>
        /// Input record for this unit. m_init_cta, the fan stages and m_DAV_Temp_Soufflage write
        /// back into it (exchanger nominal power, bypass mode, vent_dav, preheat and precool
        /// setpoints), so later reads see those changed values.
        /// </summary>
        private THCEX_CTA _donnees;
        /// <summary>
        /// Only Periode is read here: when it equals Etude, m_Calcul_Mensuelle_CTA also posts the
        /// auxiliary and fan powers to NoyauSorties.
        /// </summary>
        public ThCExParametresCTA Parametres{ get; set; }
        /// <summary>
        /// Specified return and supply volume flows; m_Fuites_Reseau multiplies fi_QvaRepSpec and
        /// fi_QvaSouSpec by ft_cfres to get the actual fI_Qvarep and fI_Qvasou.
        /// </summary>
        public double fi_QvaRepSpec;
        public double ft_QvaRepSpec;
        public double fi_QvaSouSpec;
        public double fi_QvaRepSpec_occ;
        public double fi_QvaSouSpec_occ;
        public double fi_QvaRepSpec_inoc;
        public double fi_QvaSouSpec_inoc;
        public double fi_QvaRepSpec_mini;
        public double fi_QvaSouSpec_mini;
        public double fi_QvaRepSpec_mini_inoc;
        public double fi_QvaSouSpec_mini_inoc;
        public double fi_QvaRepSpec_maxi;
        public double fi_QvaSouSpec_maxi;

        /// cle du bat surlequel est la CTA
        public int fT_cle_bat;
        /// <summary>
        /// Together with fT_cle_bat, indexes each linked network's [building, zone] energy arrays
        /// and the zone outputs.
        /// </summary>
        public int fT_cle_Zone;
        /// <summary>
        /// Copied from the input in m_init_cta and read by the flow, antifreeze, extraction, fan
        /// and humidification stages; it is 0 until that call.
        /// </summary>
        public int fT_TypeCta;
        /// <summary>
        /// Fan power used for ventilation system 1 in m_init_cta; it has to be set before that call
        /// or those fan powers come out as 0.
        /// </summary>
        public double ft_Pventilateur_conv;
        public bool fT_Presence_Gaz_fioul_liquide;
        public double ft_PCC100_partiel;
        public int Gestion_DAC_DAV 
        { 
            get { return _donnees.Gestion_DAC_DAV; }
        }
        /// <summary>
        /// When the supply profile is off, 0 picks the unoccupied fan power and 2 the occupied one;
        /// any other value leaves the fan power from before.
        /// </summary>
        public double fi_Fcvrl_dac_dav;
        /// <summary>
        /// Upstream return-air state. It sets the return density and is the recirculated air in
        /// mixing; the constructor and Clear seed it at 18 and 0.010.
        /// </summary>
        public double fi_TaamontRep;
        public double fi_WaamontRep;
        /// <summary>
        /// Return mass flow, stored with the opposite sign of fI_Qvarep; extraction takes its
        /// absolute value.
        /// </summary>
        public double fI_QmaRep;
        public double fI_QmaSou;
        public double fi_QmaAN;
        /// <summary>
        /// Supply temperature and humidity written by humidification at the end of a step; the next
        /// flow calculation uses them for supply density, and DAV mode 1 overwrites them with a
        /// target.
        /// </summary>
        public double fI_Tasou;
        public double fI_Wasou;
        /// <summary>
        /// Fresh-air fraction of the supply mass flow, set per unit type in m_CTA_debits.
        /// </summary>
        public double fi_Taux;
        /// <summary>
        /// Latent cooling power from the moisture removed at the precooling coil.
        /// </summary>
        public double fI_Platent;
        public double fI_Qvarep;
        public double fI_Qvasou;

        public double fi_besoin_groupe_DAC_DAV;

        public int fi_profil_ventil_prev;
        public int id 
        { 
            get { return _donnees.id; }
        }

        // profil des soufflages
        public int[] fT_PROFIL_FhsouCTA;
        /// <summary>
        /// Weekly profile of 53 entries indexed by Semaine-1, paired with the 168-entry hourly
        /// profile indexed by HeureLocaleSemaine-1. Wherever their product is 0, the stages take
        /// their off-profile branch.
        /// </summary>
        public int[] fT_PROFIL_FwsouCTA;

        public int TypeCTA 
        { 
            get { return _donnees.TypeCTA; } 
        }
        
        public int Id_reseau_Antigel 
        { 
            get { return _donnees.Id_reseau_Antigel; } 
        }

        public int Id_reseau_Humidification 
        { 
            get { return _donnees.Id_reseau_Humidification; } 
        }

        public int Id_reseau_Prechauffage 
        { 
            get { return _donnees.Id_reseau_Prechauffage; } 
        }

        public int Id_reseau_Refroidissement 
        { 
            get { return _donnees.Id_reseau_Refroidissement; } 
        }

        // reseau en liaison
        public NoyauGeneration fi_reseau_Antigel;
        /// <summary>
        /// Networks this unit draws from; any may be null, and then m_Calcul_Mensuelle_CTA posts
        /// nothing for that use.
        /// </summary>
        public NoyauGeneration fi_reseau_Prechauffage;
        public NoyauGeneration fi_reseau_Refroidissement;
        public NoyauGeneration fi_reseau_Humidification;
        public double prechauffage_Tcons
        {
            get { return _donnees.prechauffage_Tcons; } 
        }

        /// <summary>
        /// Occupied and unoccupied fan powers for supply and return, set in m_init_cta.
        /// </summary>
        private double ft_Pventilateur_sou_occ;
        private double ft_Pventilateur_sou_inoc;
        private double ft_Pventilateur_rep_occ;
        private double ft_Pventilateur_rep_inoc;
        /// <summary>
        /// Leakage factor on the specified flows; it is 0 until m_Calcul_Cfres runs, and again
        /// after Clear, which makes every flow 0.
        /// </summary>
        private double ft_cfres;

        // DATA OUT
        private double fi_PchauAg;
        private double fi_PEch;
        private double fi_Pmel;
        private double fi_PventRep;
        private double fi_PVentSou;
        private double fi_Pprechaud;
        private double fi_PpreRefroid;
        private double fi_PchaudHR;
        /// <summary>
        /// Return temperature after the return fan; extraction writes it before antifreeze,
        /// exchanger and mixing read it, so m_CTA_Extraction must precede them.
        /// </summary>
        private double fi_TsRep;
        private double fi_TsEch;
        private double fi_TsAg;
        private double fi_Tsmel;
        private double fi_wsmel;
        private double fi_TsSou;
        private double fi_Tsprechaud;
        private double fi_TspreRefroid;
        private double fi_WspreRefroid;

        // Calcul mode 2 : regime partiel
        private double fT_Echangeur_EffEch;

        // Connexion aux lien moteur
        public ThCExLienMoteur<double> TemperatureExterieure { get; set; }

        public ThCExLienMoteur<double> HumiditeSpecifique { get; set; }

        /// <summary>
        /// The profiles are indexed by these values minus 1, so hour and week must stay within
        /// 1..168 and 1..53, or the array access throws.
        /// </summary>
        public ThCExLienMoteur<int> HeureLocaleSemaine { get; set; }

        public ThCExLienMoteur<int> Semaine { get; set; }

        /// <summary>
        /// Season flags are read as 0 or 1 and also used as multipliers on the preheat and precool
        /// energy posted to networks.
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonChauffe { get; set; }

        public ThCExLienMoteur<int> FlagSaisonRefroidissement { get; set; }    
        
        #region Constructeur
        public NoyauCTA(THCEX_CTA donnees, ThCExParametresCTA parametres)
        {
            _donnees = donnees;
            Parametres = parametres;
            // Seed state of 18 degrees and 0.010 humidity, used by the first step's density and
            // mixing before any stage has written these fields.
            fi_TaamontRep = 18.0;
            fi_TsRep = 18.0;
            fi_WaamontRep = 0.010;
            fI_Tasou = 18.0;
            fI_Wasou = 0.010;

            this.m_InitTableau();
        }

        #endregion
        
        public void m_InitTableau()
        {
            // New arrays are all zero, so until they are filled every profile product is 0 and
            // every step takes the off-profile branches.
            fT_PROFIL_FhsouCTA = new int[168];
            fT_PROFIL_FwsouCTA = new int[53];
        }

        public void m_init_cta(int T_cle_bat, int T_cle_zone)
        {
            fT_cle_bat = T_cle_bat;
            fT_cle_Zone = T_cle_zone;
            fT_TypeCta = _donnees.TypeCTA;

            // System 2 takes its fan powers and effectiveness from the input. A simple-flow unit
            // puts the whole power on the return fan with no fresh air; any other type splits it
            // equally, e.g. 400 gives 200 supply and 200 return.
            if (_donnees.systeme_ventilation == 2)
            {
                if (fT_TypeCta == Constantes.c_CTA_SIMPLE_FLUX)
                {
                    ft_Pventilateur_rep_occ = _donnees.ventilateur_PUIS_occ;
                    ft_Pventilateur_rep_inoc = _donnees.ventilateur_PUIS_inoc;
                    ft_Pventilateur_sou_occ = 0.0;
                    ft_Pventilateur_sou_inoc = 0.0;
                    fi_Taux = 0.0;
                }
                else
                {
                    ft_Pventilateur_sou_occ = _donnees.ventilateur_PUIS_occ / 2.0;
                    ft_Pventilateur_sou_inoc = _donnees.ventilateur_PUIS_inoc / 2.0;
                    ft_Pventilateur_rep_occ = _donnees.ventilateur_PUIS_occ / 2.0;
                    ft_Pventilateur_rep_inoc = _donnees.ventilateur_PUIS_inoc / 2.0;
                }

                fT_Echangeur_EffEch = _donnees.Echangeur_EffEch;
            }

            // System 1 uses ft_Pventilateur_conv with the same split. An initial exchanger on a
            // unit type above 0 gets effectiveness 0.6, no nominal power and bypass mode 1;
            // otherwise there is no exchanger.
            if (_donnees.systeme_ventilation == 1)
            {
                if (fT_TypeCta > 0 && _donnees.Echangeur_initial == 1)
                {
                    fT_Echangeur_EffEch = 0.6;
                    _donnees.Echangeur_PEchNom = 0.0;
                    _donnees.Bypassage_Echangeur = 1;
                }
                else
                {
                    fT_Echangeur_EffEch = 0.0;
                    _donnees.Echangeur_PEchNom = 0.0;
                }

                if (fT_TypeCta == Constantes.c_CTA_SIMPLE_FLUX)
                {
                    ft_Pventilateur_rep_occ = ft_Pventilateur_conv;
                    ft_Pventilateur_rep_inoc = ft_Pventilateur_conv;
                    ft_Pventilateur_sou_occ = 0.0;
                    ft_Pventilateur_sou_inoc = 0.0;
                    fi_Taux = 0.0;
                }
                else
                {
                    ft_Pventilateur_sou_occ = ft_Pventilateur_conv / 2.0;
                    ft_Pventilateur_sou_inoc = ft_Pventilateur_conv / 2.0;
                    ft_Pventilateur_rep_occ = ft_Pventilateur_conv / 2.0;
                    ft_Pventilateur_rep_inoc = ft_Pventilateur_conv / 2.0;
                }
            }
            
            //Echangeur reset when D
            if (_donnees.systeme_ventilation == 2)
            {
                // Simple-flow and DAV units on system 2 then lose the effectiveness read above.
                // Systems other than 1 and 2 leave fan powers and effectiveness unchanged.
                if (fT_TypeCta == Constantes.c_CTA_SIMPLE_FLUX || fT_TypeCta == Constantes.c_CTA_DAV)
                {
                    fT_Echangeur_EffEch = 0.0;
                    _donnees.Echangeur_PEchNom = 0.0;
                }
            }
        }

        /// <summary>
        /// Full step chain: each stage reads fields the one before writes, so the order cannot
        /// change; the last call posts the results.
        /// </summary>
        public void m_CTA_DFH_ou_DAC()
        {
            // Debits de VENTILATION
            m_CTA_debits();
            // DEBUT EXTRACTION
            m_CTA_Extraction();
            // SOUFFLAGE ANTIGEL
            m_CTA_SOUFFLAGE_Antigel();
            // SOUFFLAGE ECHANGEUR
            m_CTA_SOUFFLAGE_Echangeur();
            // SOUFFLAGE BOITE DE MELANGE
            m_CTA_SOUFFLAGE_Boite_melange();
            // SOUFFLAGE VENTILATEUR
            m_CTA_SOUFFLAGE_Ventilateur();
            // SOUFLLAGE PRECHAUFFAGE
            m_CTA_SOUFFLAGE_Prechauffage();
            // CALCUL PRE-REFROIDISSESMENT
            m_CTA_SOUFFLAGE_Prerefroidissement();
            // CALCUL HUMIDIFICATION
            m_CTA_SOUFFLAGE_Humidification();
            // MENSUELLES CTA
            m_Calcul_Mensuelle_CTA();
        }

        /// <summary>
        /// Mass flows are the leak-corrected volume flows divided by 3600, times a density from
        /// pressure, Rv, humidity and absolute temperature. Supply density uses the last step's
        /// supply state, return density the upstream return state.
        /// </summary>
        private void m_CTA_debits()
        {
            // Calcul de la masse volumique de l'air
            double mass_cp;
            double temp_exterieur = TemperatureExterieure.ValeurDirecte;

            // Calcul des débits de fuites réseaux.
            m_Fuites_Reseau();

            mass_cp = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + fI_Wasou) / (fI_Tasou + 273.15);
            fI_QmaSou = fI_Qvasou / 3600 * mass_cp;
            mass_cp = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + fi_WaamontRep) / (fi_TaamontRep + 273.15);
            fI_QmaRep = -fI_Qvarep / 3600 * mass_cp;

            // Simple flow gets 0 and DFH 1; DAC depends on TypeRegul and DAV on the profile. Any
            // other TypeRegul or unit type leaves fi_Taux from before.
            switch(fT_TypeCta)
            {
                case Constantes.c_CTA_SIMPLE_FLUX:
                    fi_Taux = 0;
                    break;
                case Constantes.c_CTA_DFH:
                    fi_Taux = 1;
                    break;
                case Constantes.c_CTA_DAC:
                    if(_donnees.TypeRegul ==1) // TempExt 
                    {
                        // Outside the Tenc_DAC..Tenf_DAC band the fraction is the minimum
                        // B_melange_TauxAN (0 off-profile); inside it ramps. Example: TauxAN 0.2
                        // with outdoors at mid-band gives 0.2 + 0.8*0.5 = 0.6 on-profile and 0.5
                        // off-profile.
                        if(temp_exterieur < NoyauConstantes.Tenc_DAC || temp_exterieur > NoyauConstantes.Tenf_DAC)
                        {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = 0;
                            }
                            else
                            {
                                fi_Taux = _donnees.B_melange_TauxAN; // % Air neuf
                            }
                        }
                        else
                        {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = (temp_exterieur - NoyauConstantes.Tenc_DAC) / (NoyauConstantes.Tenf_DAC - NoyauConstantes.Tenc_DAC);
                            }
                            else
                            {
                                fi_Taux = _donnees.B_melange_TauxAN + (1 - _donnees.B_melange_TauxAN) * (temp_exterieur - NoyauConstantes.Tenc_DAC) /
                                (NoyauConstantes.Tenf_DAC - NoyauConstantes.Tenc_DAC);
                            }
                        }
                    }
                    else if(_donnees.TypeRegul == 2) //EnthalpieExt
                    {
                        // Below the band: minimum rate; inside: the same ramp. Above Tenf_DAC:
                        // full fresh air while outdoor air is cooler than return air, the minimum
                        // once it is not. Exactly Tenf_DAC takes the ramp, which gives 1 there.
                        if(temp_exterieur < NoyauConstantes.Tenc_DAC)
	                    {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = 0;
                            }
                            else
                            {
                                fi_Taux = _donnees.B_melange_TauxAN; 
                            }
	                    }
                        else if(temp_exterieur >= NoyauConstantes.Tenc_DAC && temp_exterieur <= NoyauConstantes.Tenf_DAC)
	                    {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1]*fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = (temp_exterieur - NoyauConstantes.Tenc_DAC) / (NoyauConstantes.Tenf_DAC - NoyauConstantes.Tenc_DAC);
                            }
                            else
                            {
                                fi_Taux = _donnees.B_melange_TauxAN + (1-_donnees.B_melange_TauxAN)*(temp_exterieur-NoyauConstantes.Tenc_DAC) / 
                                (NoyauConstantes.Tenf_DAC - NoyauConstantes.Tenc_DAC);
                            }
	                    }
                        else if(temp_exterieur > NoyauConstantes.Tenf_DAC && temp_exterieur < fi_TaamontRep)
	                    {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = 0;
                            }
                            else
                            {
                                fi_Taux = 1;
                            }
	                    }
                        else if(temp_exterieur >= NoyauConstantes.Tenf_DAC && temp_exterieur >= fi_TaamontRep)
                        {
                            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                            {
                                fi_Taux = 0;
                            }
                            else
                            {
                                fi_Taux = _donnees.B_melange_TauxAN;
                            }
                        }
                    }
                    break;
                case Constantes.c_CTA_DAV:
                    //Calcul Vent DAV en DAV
                    if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
                    {
                        fi_Taux = 0;
                    }
                    else
                    {
                        fi_Taux = 1;
                    }
                    break;
            }

            // This fresh-air flow is what mixing and antifreeze use, and what DAV mode 2 treats as
            // its minimum.
            fi_QmaAN = fi_Taux * fI_QmaSou;
        }

        /// <summary>
        /// Antifreeze heating ahead of the exchanger. Tsout is the lowest allowed exhaust
        /// temperature; -100 switches protection off for DAV, DAC and for any unit without fresh
        /// air.
        /// </summary>
        private void m_CTA_SOUFFLAGE_Antigel()
        {
            double Tsout = 0.0;

            switch (fT_TypeCta)
            {
                case Constantes.c_CTA_SIMPLE_FLUX:
                case Constantes.c_CTA_DFH:
                    Tsout = 0.0;

                    if(fi_QmaAN == 0)
                    {
                        Tsout = -100;
                    }
                    break;
                case Constantes.c_CTA_DAV:
                    Tsout = -100;
                    break;
                case Constantes.c_CTA_DAC:
                    Tsout = -100;
                    break;
            }

            // TsEchNom is the inlet T for which TsRep - eff*(TsRep - T) equals Tsout. Example:
            // TsRep 20, eff 0.6, Tsout 0 give -13.3, so air at -15 is heated to -13.3. With eff 0,
            // the 1e-7 floor puts TsEchNom far below any outdoor value.
            double TsEchNom = fi_TsRep + (Tsout-fi_TsRep)/Math.Max(0.0000001, fT_Echangeur_EffEch);

            fi_TsAg = Math.Max(TemperatureExterieure.ValeurDirecte, TsEchNom);

            // Calcul des consommations auxiliaires de l'antigel
            fi_PchauAg = fi_QmaAN*Math.Max(0.0, fi_TsAg-TemperatureExterieure.ValeurDirecte)*NoyauConstantes.CpAir;
        }

        private void m_CTA_SOUFFLAGE_Echangeur()
        {
            // Bypass mode 1 skips the exchanger outside the heating season, and mode 2 above 15
            // degrees outdoors. Otherwise air moves toward TsRep by the effectiveness, e.g. -5
            // with TsRep 20 and eff 0.6 gives 10.
            if(_donnees.Bypassage_Echangeur == 1 && FlagSaisonChauffe.ValeurAuPasDeTemps == 0)
            {
                fi_PEch = 0;
                fi_TsEch = fi_TsAg;
            }
            else if(_donnees.Bypassage_Echangeur == 2 && TemperatureExterieure.ValeurDirecte > 15.0)
            {
                fi_PEch = 0;
                fi_TsEch = fi_TsAg;
            }
            else
            {
                fi_PEch = _donnees.Echangeur_PEchNom;
                fi_TsEch = fi_TsAg + fT_Echangeur_EffEch*(fi_TsRep-fi_TsAg);
            }
        }

        private void m_CTA_SOUFFLAGE_Boite_melange()
        {
            // DAV skips antifreeze and exchanger, so fresh air enters the mix at outdoor
            // temperature.
            if(_donnees.TypeCTA == Constantes.c_CTA_DAV)
            {
                fi_TsEch = TemperatureExterieure.ValeurDirecte;
            }

            // At 0.1 or less supply flow, the mix is taken as fresh air at outdoor humidity with
            // no box power, so nothing is weighted by a near-zero flow.
            if(fI_QmaSou <= 0.1)
            {
                fi_Tsmel = fi_TsEch;
                fi_wsmel = HumiditeSpecifique.ValeurDirecte;
                fi_Pmel = 0.0;
            }
            else
            {
                // Mass-weighted mix of fresh air at fi_TsEch and recirculated air at fi_TsRep,
                // e.g. supply 1, fresh 0.3, 5 and 20 degrees give (1.5 + 14) / 1 = 15.5.
                fi_Tsmel = (fi_TsEch*fi_QmaAN + fi_TsRep*(fI_QmaSou-fi_QmaAN))/Math.Max(0.01, fI_QmaSou);
                fi_wsmel = (HumiditeSpecifique.ValeurDirecte*fi_QmaAN + fi_WaamontRep*(fI_QmaSou-fi_QmaAN))/Math.Max(0.01, fI_QmaSou);
                fi_Pmel = _donnees.B_melange_P_aux;
            }
        }

        /// <summary>
        /// Part cta_Ratio_ventilateur of the return fan power heats the return flow: TsRep =
        /// TaamontRep + ratio*P/(|QmaRep|*CpAir). With no return flow P is 0, and TsRep equals
        /// TaamontRep.
        /// </summary>
        private void m_CTA_Extraction()
        {
            // Calcul des consommations électriques du ventilateur de reprise
            if(fT_TypeCta != Constantes.c_CTA_DAV)
            {
                // A DAV unit keeps the vent_dav value already in the input; every other type has
                // it forced to 1, here and in the supply fan stage.
                _donnees.vent_dav = 1.0;
            }
            if(fI_Qvarep != 0)
            {
                if(fT_PROFIL_FwsouCTA[ Semaine.ValeurDirecte-1 ]*fT_PROFIL_FhsouCTA[ HeureLocaleSemaine.ValeurDirecte-1 ] == 0)
                {
                    if(fi_Fcvrl_dac_dav == 0)
                    {
                        fi_PventRep = ft_Pventilateur_rep_inoc * _donnees.vent_dav;
                    }
                    if(fi_Fcvrl_dac_dav == 2)
                    {
                        fi_PventRep = ft_Pventilateur_rep_occ * _donnees.vent_dav;
                    }
                }
                else
                {
                    fi_PventRep = ft_Pventilateur_rep_occ * _donnees.vent_dav;
                }
            }
            else
            {
                fi_PventRep = 0;
            }

            // Calcul de la temperature de soufflage dans le conduit de reprise.
            fi_TsRep = fi_TaamontRep + NoyauConstantes.cta_Ratio_ventilateur*fi_PventRep / Math.Max(0.000001, Math.Abs(fI_QmaRep*NoyauConstantes.CpAir));
        }

        /// <summary>
        /// Supply fan power follows the same profile and fi_Fcvrl_dac_dav rules as the return fan;
        /// its heat share raises the mixed temperature unless supply flow is 0.1 or less.
        /// </summary>
        private void m_CTA_SOUFFLAGE_Ventilateur()
        {
            // Calcul des consommations électriques du ventilateur de soufflage
            if(fI_Qvasou != 0)
            {
                if(fT_TypeCta != Constantes.c_CTA_DAV)
                {
                    _donnees.vent_dav = 1.0;
                }
                if(fT_PROFIL_FwsouCTA[ Semaine.ValeurDirecte-1 ]*fT_PROFIL_FhsouCTA[ HeureLocaleSemaine.ValeurDirecte-1 ] == 0)
                {
                    if(fi_Fcvrl_dac_dav == 0)
                    {
                        fi_PVentSou = ft_Pventilateur_sou_inoc * _donnees.vent_dav;
                    }
                    if(fi_Fcvrl_dac_dav == 2)
                    {
                        fi_PVentSou = ft_Pventilateur_sou_occ * _donnees.vent_dav;
                    }
                }
                else
                {
                    fi_PVentSou = ft_Pventilateur_sou_occ * _donnees.vent_dav;
                }
            }
            else
            {
                fi_PVentSou = 0;
            }

            // Calcul de la temperature de soufflage dans le ventilateur de soufflage.
            if(fI_QmaSou <= 0.1)
            {
                fi_TsSou = fi_Tsmel;
            }
            else
            {
                fi_TsSou = fi_Tsmel + NoyauConstantes.cta_Ratio_ventilateur*fi_PVentSou/Math.Max(0.00001, fI_QmaSou*NoyauConstantes.CpAir);
            }
        }

        /// <summary>
        /// In heating season at 12 degrees or below, the outlet is the setpoint capped at 20 but
        /// never below the inlet. The power lifts TsSou to the setpoint, e.g. 10 to 18 at flow 1
        /// gives 8*CpAir. Above 12, the power keeps its earlier value from the step.
        /// </summary>
        private void m_CTA_SOUFFLAGE_Prechauffage()
        {
            //Calcul la mise en route du prechauffage
            if(FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
            {
                if(TemperatureExterieure.ValeurDirecte <= 12)
                {
                    // Calcul de la temperature de soufflage apres prechauffage
                    fi_Tsprechaud = Math.Max(Math.Min(20.0, _donnees.prechauffage_Tcons), fi_TsSou);

                    // Calcul des consommations auxiliaires du prechauffage
                    fi_Pprechaud = fI_QmaSou*NoyauConstantes.CpAir*(Math.Max(_donnees.prechauffage_Tcons, fi_TsSou)-fi_TsSou);
                }
                else
                {
                    fi_Tsprechaud = fi_TsSou;
                }
            }
            else
            {
                fi_Tsprechaud = fi_TsSou;
                fi_Pprechaud = 0;
            }
        }

        /// <summary>
        /// Cooling season only. Wbatt is the fraction of inlet air that, mixed with air at the coil
        /// temperature, meets the setpoint; e.g. inlet 10 above the coil and setpoint 5 above gives
        /// 0.5. The other part dries toward coil saturation, so tau_pulv is 0 or negative.
        /// </summary>
        private void m_CTA_SOUFFLAGE_Prerefroidissement()
        {
            double Wbatt;
            double tau_pulv;
            double Wsat_batt;

            // Calcul de la mise en route du prerefroidissement
            if(FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
            {
                // calcul de l'humidité saturante a la temperature de la batterie du prerefroidissement
                Wsat_batt = Math.Exp(18.8161 - 4110.34/(NoyauConstantes.prerefroidissement_Tbatt+235))/1000;

                Wbatt = System.Math.Min(1.0, (_donnees.prerefroidissement_Tcons - NoyauConstantes.prerefroidissement_Tbatt)/
                Math.Max(0.000001, (fi_Tsprechaud - NoyauConstantes.prerefroidissement_Tbatt)));

                // Calcul de la quantite d'eau condensee
                tau_pulv = Math.Min(Wsat_batt-fi_wsmel, 0.0)*(1-Wbatt);

                // Calcul des puissances nécessaires au prerefroidissement
                fi_TspreRefroid = fi_Tsprechaud - Math.Max(0.0, (fi_Tsprechaud-_donnees.prerefroidissement_Tcons));
                fi_WspreRefroid = fi_wsmel + tau_pulv;
                // Outlet is the lower of inlet and setpoint. Sensible power is flow times CpAir
                // times that drop; latent power is flow times Hfg times the moisture removed.
                fi_PpreRefroid = Math.Abs(fI_QmaSou*(NoyauConstantes.CpAir*(fi_TspreRefroid-fi_Tsprechaud)));
                fI_Platent = fI_QmaSou*(NoyauConstantes.Hfg*Math.Abs(tau_pulv));

                // DAV cancels precooling at or below the preheat setpoint, which DAV mode 1
                // rewrites to -100 or Tcprechaud_DAV.
                if(_donnees.TypeCTA == Constantes.c_CTA_DAV)
                {
                    if(TemperatureExterieure.ValeurDirecte <= _donnees.prechauffage_Tcons)
                    {
                        fi_TspreRefroid = fi_Tsprechaud;
                        fi_WspreRefroid = fi_wsmel;
                        fi_PpreRefroid = 0.0;
                        fI_Platent = 0.0;
                    }
                }
            }
            else
            {
                fi_TspreRefroid = fi_Tsprechaud;
                fi_WspreRefroid = fi_wsmel;
                fi_PpreRefroid = 0.0;
                fI_Platent = 0.0;
            }
        }

        /// <summary>
        /// Humidity is raised to humidificateur_wcons when below it, at flow*Hfg*deficit; e.g.
        /// 0.004 to 0.006 costs flow*Hfg*0.002. DAV humidifies only below Tenc, and other unit
        /// types leave fI_Wasou unchanged.
        /// </summary>
        private void m_CTA_SOUFFLAGE_Humidification()
        {
            // Calcul des consos de l'humidification
            fI_Tasou = fi_TspreRefroid;

            switch(fT_TypeCta)
            {
                case Constantes.c_CTA_SIMPLE_FLUX:
                case Constantes.c_CTA_DFH:
                case Constantes.c_CTA_DAC:
                    fI_Wasou = fi_WspreRefroid + Math.Max(0.0, _donnees.humidificateur_wcons-fi_WspreRefroid);
                    fi_PchaudHR = fI_QmaSou*NoyauConstantes.Hfg*Math.Max(0.0, _donnees.humidificateur_wcons-fi_WspreRefroid);
                    break;
                case Constantes.c_CTA_DAV:
                    if(TemperatureExterieure.ValeurDirecte < NoyauConstantes.Tenc)
                    {
                        fI_Wasou = fi_WspreRefroid + Math.Max(0.0, _donnees.humidificateur_wcons-fi_WspreRefroid);
                        fi_PchaudHR = fI_QmaSou*NoyauConstantes.Hfg*Math.Max(0.0, _donnees.humidificateur_wcons-fi_WspreRefroid);
                    }
                    else
                    {
                        fI_Wasou = fi_WspreRefroid;
                        fi_PchaudHR = 0;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds this step's powers, divided by 1000, to each linked network, so a second call in
        /// one step counts them twice. Heating networks get departure at least 35 and return at
        /// most 20; preheat and precool are weighted by the season flags.
        /// </summary>
        public void m_Calcul_Mensuelle_CTA()
        {
            double Pchaud_total, Prefroid_total;

            Pchaud_total = 0.0;
            Prefroid_total = 0.0;

            if(fi_reseau_Antigel != null)
            {
                fi_reseau_Antigel.fI_En_Requis_CTA_ch[fT_cle_bat,fT_cle_Zone] += fi_PchauAg/1000.0;
                fi_reseau_Antigel.fI_Tdep_max_ch = Math.Max(fi_reseau_Antigel.fI_Tdep_max_ch, 35);
                fi_reseau_Antigel.fI_Tret_min_ch = Math.Min(fi_reseau_Antigel.fI_Tret_min_ch, 20);
                Pchaud_total += fi_PchauAg;
            }

            if(fi_reseau_Prechauffage != null)
            {
                fi_reseau_Prechauffage.fI_En_Requis_CTA_ch[fT_cle_bat,fT_cle_Zone] += FlagSaisonChauffe.ValeurAuPasDeTemps*fi_Pprechaud/1000.0;
                fi_reseau_Prechauffage.fI_Tdep_max_ch = Math.Max(fi_reseau_Prechauffage.fI_Tdep_max_ch, 35);
                fi_reseau_Prechauffage.fI_Tret_min_ch = Math.Min(fi_reseau_Prechauffage.fI_Tret_min_ch, 20);
                Pchaud_total += fi_Pprechaud*FlagSaisonChauffe.ValeurAuPasDeTemps;
            }

            if(fi_reseau_Refroidissement != null)
            {
                fi_reseau_Refroidissement.fI_En_Requis_CTA_fr[fT_cle_bat,fT_cle_Zone] += FlagSaisonRefroidissement.ValeurAuPasDeTemps*fi_PpreRefroid/1000.0;
                fi_reseau_Refroidissement.fI_En_Requis_fr_CTA_latent[fT_cle_bat,fT_cle_Zone] += FlagSaisonRefroidissement.ValeurAuPasDeTemps*fI_Platent/1000.0;
                Prefroid_total += (fi_PpreRefroid+fI_Platent)*FlagSaisonRefroidissement.ValeurAuPasDeTemps;
            }

            if(fi_reseau_Humidification != null)
            {
                fi_reseau_Humidification.fI_En_Requis_CTA_ch[fT_cle_bat,fT_cle_Zone] += fi_PchaudHR/1000.0;
                Pchaud_total += fi_PchaudHR;
                fi_reseau_Humidification.fI_Tdep_max_ch = Math.Max(fi_reseau_Humidification.fI_Tdep_max_ch, 35);
                fi_reseau_Humidification.fI_Tret_min_ch = Math.Min(fi_reseau_Humidification.fI_Tret_min_ch, 20);
            }

            // In the study period, mixing-box and exchanger powers go to the zone and building
            // totals as generation auxiliaries, and both fans together go to ventilation.
            if (Parametres.Periode == ThCExCalcPeriode.Etude)
            {
                // 4 : auxiliaires de generation, 3 : ventilation
                NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat,fT_cle_Zone,4, 0, fi_Pmel);
                NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_aux_generation, fi_Pmel);
                NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat,fT_cle_Zone,4, 0, fi_PEch);
                NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_aux_generation, fi_PEch);
                NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat,fT_cle_Zone,3, 0, fi_PVentSou+fi_PventRep);
                NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_aux_autres, fi_PVentSou+fi_PventRep);
                NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_vent_centraux, fi_PVentSou+fi_PventRep);
            }
        }

        /// <summary>
        /// Zeroes the eight power outputs, so that branches which assign no power this step report
        /// 0 rather than the last step's value.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            fi_PchauAg = 0.0;
            fi_PEch = 0.0;
            fi_Pmel = 0.0;
            fi_PventRep = 0.0;
            fi_PVentSou = 0.0;
            fi_Pprechaud = 0.0;
            fi_PpreRefroid = 0.0;
            fi_PchaudHR = 0.0;
        }

        /// <summary>
        /// Actual flows are the specified flows times ft_cfres, e.g. 1000 with 1.05 gives 1050.
        /// </summary>
        public void m_Fuites_Reseau()
        {
            fI_Qvasou = ft_cfres*fi_QvaSouSpec;
            fI_Qvarep = ft_cfres*fi_QvaRepSpec;
        }

        /// <summary>
        /// System 1 gives 1.10. Otherwise Type_reseau 3 and 4 give 1.05, 7 gives 1.10, 8 gives
        /// 1.30, and 0, 1, 2, 5 and 6 give 1.0; any other value leaves ft_cfres unchanged.
        /// </summary>
        public void m_Calcul_Cfres()
        {
            if(_donnees.systeme_ventilation == 1)
            {
                ft_cfres = 1.10;
            }
            else
            {
                switch(_donnees.Type_reseau)
                {
                    case 0:
                        //- Sans Réglage
                        ft_cfres = 1.0;
                        break;
                    case 1:
                        // Prisatique
                        ft_cfres = 1.0;
                        break;
                    case 2:
                        // Manuel
                        ft_cfres = 1.0;
                        break;
                    case 3:
                        // monoperformant
                        ft_cfres = 1.05;
                        break;
                    case 4:
                        // Biperformant
                        ft_cfres = 1.05;
                        break;
                    case 5:
                        // Variable
                        ft_cfres = 1.0;
                        break;
                    case 6:
                        // Proportionnelle
                        ft_cfres = 1.0;
                        break;
                    case 7:
                        ft_cfres = 1.10;
                        break;
                    case 8:
                        ft_cfres = 1.30;
                        break;
                }
            }
        }

        /// <summary>
        /// DAV first pass: computes the flows and the fresh-air minimum, then the supply target and
        /// setpoints that m_DAV_Calcul_Mode2 reads.
        /// </summary>
        public void m_DAV_Calcul_Mode1()
        {
            /* MODE 1 :
             * - Calcul Debit MV
             * - Calcul Temperature de soufflage
             * */
            this.m_CTA_debits();
            this.m_DAV_Temp_Soufflage();
        }
        
        private void m_DAV_Temp_Soufflage()
        {
            double temp_exterieur = TemperatureExterieure.ValeurDirecte;

            // Alert 2 is raised when the incoming preheat setpoint is not below the precool one;
            // this check reads both before they are overwritten.
            if(_donnees.prechauffage_Tcons >= _donnees.prerefroidissement_Tcons)
            {
                // Message d'erreur
                NoyauSorties.InstancePartagee.m_Flag_ALERTE(2);
            }

            // -100 and 100 put the setpoints out of reach, so preheat and precool add nothing
            // unless the outdoor thresholds below set real DAV setpoints.
            _donnees.prechauffage_Tcons = -100;
            _donnees.prerefroidissement_Tcons = 100;

            if(temp_exterieur <= NoyauConstantes.Tenc_DAV)
            {
                _donnees.prechauffage_Tcons = NoyauConstantes.Tcprechaud_DAV;
            }

            if(temp_exterieur >= NoyauConstantes.TextTan_DAV)
            {
                _donnees.prerefroidissement_Tcons = NoyauConstantes.Tcprerefroid_DAV;
            }

            // The four outdoor bands in each branch cover every temperature, so exactly one target
            // is set per profile state.
            if(fT_PROFIL_FwsouCTA[Semaine.ValeurDirecte-1] * fT_PROFIL_FhsouCTA[HeureLocaleSemaine.ValeurDirecte-1] == 0)
            {
                if(temp_exterieur <= NoyauConstantes.Tenc_DAV)
                {
                    fI_Tasou = fi_TaamontRep;
                    fI_Wasou = fi_WaamontRep;
                }
                if(temp_exterieur > NoyauConstantes.Tenc_DAV && temp_exterieur <= NoyauConstantes.TextTan_DAV)
                {
                    // Off-profile ramp: the target is TextTan_DAV at TextTan_DAV, and it grows by
                    // TaamontRep - Tcprechaud_DAV as outdoors falls toward Tenc_DAV.
                    fI_Tasou = NoyauConstantes.TextTan_DAV + (fi_TaamontRep-NoyauConstantes.Tcprechaud_DAV)*(NoyauConstantes.TextTan_DAV - TemperatureExterieure.ValeurDirecte)/(NoyauConstantes.TextTan_DAV - NoyauConstantes.Tenc_DAV);
                    fI_Wasou = fi_WaamontRep;
                }
                if(temp_exterieur > NoyauConstantes.TextTan_DAV && temp_exterieur <= NoyauConstantes.Textref_DAV)
                {
                    fI_Tasou = NoyauConstantes.Tcprerefroid_DAV;
                    fI_Wasou = HumiditeSpecifique.ValeurDirecte;
                }
                if(temp_exterieur > NoyauConstantes.Textref_DAV)
                {
                    fI_Tasou = NoyauConstantes.Tcprerefroid_DAV;
                    fI_Wasou = fi_WaamontRep;
                }
            }
            else
            {
                if(temp_exterieur <= NoyauConstantes.Tenc_DAV)
                {
                    fI_Tasou = NoyauConstantes.Tcprechaud_DAV;
                    fI_Wasou = fi_WaamontRep;
                }
                if(temp_exterieur > NoyauConstantes.Tenc_DAV && temp_exterieur <= NoyauConstantes.TextTan_DAV)
                {
                    fI_Tasou = NoyauConstantes.TextTan_DAV;
                    fI_Wasou = fi_WaamontRep;
                }
                if(temp_exterieur > NoyauConstantes.TextTan_DAV && temp_exterieur <= NoyauConstantes.Textref_DAV)
                {
                    fI_Tasou = NoyauConstantes.Tcprerefroid_DAV;
                    fI_Wasou = HumiditeSpecifique.ValeurDirecte;
                }
                if(temp_exterieur > NoyauConstantes.Textref_DAV)
                {
                    fI_Tasou = NoyauConstantes.Tcprerefroid_DAV;
                    fI_Wasou = fi_WaamontRep;
                }
            }
        }

        /// <summary>
        /// Recomputes the mass flows from the mode 1 target. For DAV, the fresh-air flow ramps from
        /// the minimum to all supply between Tenc_DAV and TextTan_DAV, e.g. 0.2 to 1 at mid-ramp
        /// gives 0.6. Exactly Tenc_DAV gets the minimum, and other unit types keep fi_QmaAN.
        /// </summary>
        public void m_DAV_Calcul_Debit_reel_Air_Neuf()
        {
            double mass_cp_s;
            double mass_cp_e;
            double temp_exterieur;
            double QmaAN;

            temp_exterieur = TemperatureExterieure.ValeurDirecte;

            this.m_Fuites_Reseau();
            mass_cp_s = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + fI_Wasou) / (fI_Tasou +273.15);
            fI_QmaSou = fI_Qvasou / 3600 * mass_cp_s;
            mass_cp_e = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + fi_WaamontRep) / (fi_TaamontRep +273.15);
            fI_QmaRep = -fI_Qvarep / 3600 * mass_cp_e;
            
            QmaAN = 0.0;
            if(fT_TypeCta == Constantes.c_CTA_DAV)
            {
                if(temp_exterieur < NoyauConstantes.Tenc_DAV)
                {
                    QmaAN = fi_QmaAN;
                }
                else if(temp_exterieur > NoyauConstantes.Tenc_DAV && temp_exterieur <= NoyauConstantes.TextTan_DAV)
                {
                    QmaAN = fi_QmaAN + (fI_QmaSou - fi_QmaAN) * (TemperatureExterieure.ValeurDirecte - NoyauConstantes.Tenc_DAV) / (NoyauConstantes.TextTan_DAV - NoyauConstantes.Tenc_DAV);
                }
                else if(temp_exterieur > NoyauConstantes.TextTan_DAV && temp_exterieur <= NoyauConstantes.Textref_DAV)
                {
                    QmaAN = fI_QmaSou;
                }
                else
                {
                    QmaAN = fi_QmaAN;
                }

                fi_QmaAN = QmaAN;
            }
        }

        /// <summary>
        /// DAV second pass: the same stages as the full chain without antifreeze and exchanger,
        /// using the fresh-air flow just recomputed.
        /// </summary>
        public void m_DAV_Calcul_Mode2()
        {
            // Debits de ventilation
            this.m_DAV_Calcul_Debit_reel_Air_Neuf();
            this.m_CTA_Extraction();
            // SOUFFLAGE BOITE DE MELANGE
            this.m_CTA_SOUFFLAGE_Boite_melange();
            // SOUFFLAGE VENTILATEUR
            this.m_CTA_SOUFFLAGE_Ventilateur();
            // SOUFLLAGE PRECHAUFFAGE
            this.m_CTA_SOUFFLAGE_Prechauffage();
            // CALCUL PRE-REFROIDISSESMENT
            this.m_CTA_SOUFFLAGE_Prerefroidissement();
            // CALCUL HUMIDIFICATION
            this.m_CTA_SOUFFLAGE_Humidification();
            // MENSUELLES CTA
            this.m_Calcul_Mensuelle_CTA();
        }
        
        #region Mise a 0 du noyau CTA
        /// <summary>
        /// Réinitialisation du NoyauCTA
        /// </summary>
        public void Clear()
        {
            // Mise à 0 des variables du NoyauCTA
            ft_Pventilateur_sou_occ = 0.00;
            ft_Pventilateur_sou_inoc = 0.00;
            ft_Pventilateur_rep_occ = 0.00;
            ft_Pventilateur_rep_inoc = 0.00;
            // ft_cfres at 0 makes every flow 0 until m_Calcul_Cfres runs again.
            ft_cfres = 0.00;
            fi_QvaRepSpec = 0.00;
            ft_QvaRepSpec = 0.00;
            fi_QvaSouSpec = 0.00;
            fi_QvaRepSpec_occ = 0.00;
            fi_QvaSouSpec_occ = 0.00;
            fi_QvaRepSpec_inoc = 0.00;
            fi_QvaSouSpec_inoc = 0.00;
            fi_QvaRepSpec_mini = 0.00;
            fi_QvaSouSpec_mini = 0.00;
            fi_QvaRepSpec_mini_inoc = 0.00;
            fi_QvaSouSpec_mini_inoc = 0.00;
            fi_QvaRepSpec_maxi = 0.00;
            fi_QvaSouSpec_maxi = 0.00;

            // cle du bat surlequel est la CTA
            fT_cle_bat = 0;
            fi_Fcvrl_dac_dav = 0.00;
            fi_TaamontRep = 0.00;
            fi_WaamontRep = 0.00;
            fI_QmaRep = 0.00;
            fI_QmaSou = 0.00;
            fi_QmaAN = 0.00;
            fI_Tasou = 0.00;
            fI_Wasou = 0.00;

            fi_PchauAg = 0.00;
            fi_PEch = 0.00;
            fi_Pmel = 0.00;
            fi_PventRep = 0.00;
            fi_PVentSou = 0.00;
            fi_Pprechaud = 0.00;
            fi_PpreRefroid = 0.00;
            fi_PchaudHR = 0.00;
            fi_TsRep = 0.00;
            fi_TsEch = 0.00;
            fi_TsAg = 0.00;
            fi_Tsmel = 0.00;
            fi_wsmel = 0.00;
            fi_TsSou = 0.00;
            fi_Tsprechaud = 0.00;
            fi_TspreRefroid = 0.00;
            fi_WspreRefroid = 0.00;
            fi_Taux = 0.00;
            fI_Platent = 0.00;
            fI_Qvarep = 0.00;
            fI_Qvasou = 0.00;
            fi_besoin_groupe_DAC_DAV = 0.00;
            fi_profil_ventil_prev = 0;

            // The constructor's seed state is restored after zeroing; fT_cle_Zone, fT_TypeCta,
            // fT_Echangeur_EffEch and ft_Pventilateur_conv are left unchanged.
            fi_TaamontRep = 18.0;
            fi_TsRep = 18.0;

            fi_WaamontRep = 0.010;
            fI_Tasou = 18.0;
            fI_Wasou = 0.010;

            // Network links are dropped, so nothing is posted to networks until they are assigned
            // again.
            fi_reseau_Antigel = null;
            fi_reseau_Prechauffage = null;
            fi_reseau_Refroidissement = null;
            fi_reseau_Humidification = null;

            // Fresh zeroed profiles replace the old ones and must be refilled before the next
            // step.
            this.m_InitTableau();
        }
        #endregion

    }
}
