/*
 * Computes a zone's hygienic and specific airflow rates from its THCEX_VENTILATION record and, for
 * natural or hybrid conduits, solves a pressure balance for the conduit flow. The caller fills the
 * public inputs such as fT_Usage, ft_Hz, fI_roair, fI_Ti and fI_pib, then calls m_Init. m_Init
 * splits on residential versus other usage and on systeme_ventilation 1 (conventional
 * initial-building values) versus the declared Type_ventilation, and stores the results in the
 * public fT_/ft_ fields. For Type_ventilation 7 and 8 in dwellings, m_Init also loads conduit
 * geometry and coefficient tables. m_Debit_conduit_Qmcondalg then reads the exterior temperature
 * and wind links, bounds the wind pressure curve, and runs a bracketed root search on FVNAT to get
 * volume and mass flows. m_Gestion_Ventilation_Hybride can zero those flows, and Clear resets the
 * computed state between runs.
 */
using System;
using System.Linq;
using ThCEx.Moteur;
using THCEX;
using THCEX_ENUM;

namespace ThCEx.Noyau
{
    internal class NoyauVentilation
    {
        // Variables d'entrée
        private ThCExLienMoteur<double> _TemperatureExterieure;
        private ThCExLienMoteur<double> _VitesseVent;
        /// <summary>
        /// Input record given to the constructor and read by every calculation; it is never
        /// replaced afterwards.
        /// </summary>
        private THCEX_VENTILATION _donnees;


        // Variables Locales
        private double ft_Cdep;
        /// <summary>
        /// Weight of the peak regime in the 168-hour weekly averages of m_Init; set only when
        /// gestion is 0, 1 or 2, otherwise it keeps its previous or cleared value.
        /// </summary>
        private int fT_Dugb;
        /// <summary>
        /// Peak weight used only by Type_ventilation 8: 14 for MAISON, 28 for APPARTEMENT, and left
        /// untouched for other usages.
        /// </summary>
        private int fT_Dugbh;
        /// <summary>
        /// Factor applied to the occupied nominal rates of the non-residential declared method; set
        /// only when gestion is 3 to 6.
        /// </summary>
        private double fT_crdbnr;
        private double fT_Cdep_conv;
        /// <summary>
        /// Network coefficient looked up from NoyauConstantes.Kres by Type_reseau; it scales the
        /// leakage flow fT_MFUITES.
        /// </summary>
        private double fT_Kres;
        /// <summary>
        /// Parsed in parallel with fT_VitesseConduit: entry k gives the pressure coefficient at
        /// conduit velocity entry k, with the velocities scaled by wind speed over VeRef in m_DPext
        /// and m_VCONDMAX.
        /// </summary>
        private double[] fT_CextRef;
        private double[] fT_VitesseConduit;
        /// <summary>
        /// Conduit values set by INIT_VNAT_HYBRIDE and read by FVNAT: equivalent height, driving
        /// height, leakage flow and equivalent diameter.
        /// </summary>
        private double fT_HCONDEQ;
        private double fT_HMOT;
        private double fT_MFUITES;
        private double fT_DEQ;
        /// <summary>
        /// Table length minus one, set by m_VCONDMAX; m_DPext stops its search at this index, so
        /// m_VCONDMAX must run first.
        /// </summary>
        private int ft_nb_point;

        // Variables Publiques
        // Variables Sorties
        public int fT_Usage;
        // Débits et Puissances 
        public double fT_Q4pa_v;
        /// <summary>
        /// Set at the end of m_Init, from the m_Smea_conv table for systeme_ventilation 1 or copied
        /// from the input Meagr_v otherwise; fT_Q4pa_v is set by m_Q4pa_v or zeroed on the same
        /// split.
        /// </summary>
        public double fT_Meagr_v;
        public double fT_QvaSouSpec;
        public double ft_crdb_conv;
        public double ft_QvaRepSpec;
        public double ft_QvaSouspec_conv;
        public double ft_QvaRepspec_conv;
        /// <summary>
        /// Weekly-averaged extract rate for Type_ventilation 8, kept apart from ft_QvaRepSpec,
        /// which that type sets to zero.
        /// </summary>
        public double fT_QvaRepSpecHybride;
        /// <summary>
        /// Weekly-averaged vent flow; its sum with fT_MFUITES is the flow at which the fixed
        /// 20-unit loss term in FVNAT is reached.
        /// </summary>
        public double fT_QV_BOUCHEEQ;
        public double fT_QvaSouSpec_Occ; //Debit spécifique soufflage hygiénique 
        public double fT_QvaSouSpec_Occ_conv;
        public double fT_QvaSouSpec_Inoc; //Debit spécifique soufflage hygiénique inoccupé en l/(s.m²)
        public double fT_QvaRepSpec_Occ; //Debit spécifique reprise hygiénique
        public double fT_QvaRepSpec_Occ_conv;
        public double fT_QvaRepSpec_Inoc; //Debit spécifique reprise hygiénique inoccupé en l/(s.m²) 
        public double fT_QvasouSpec_maxi;
        public double fT_QvasouSpec_mini;
        public double fT_QvasouSpec_mini_inoc; //Debit spécifique soufflage nominal mini composant en l/(s.m²) (Mode Inoccupe)
        public double fT_QvaRepSpec_maxi;
        public double fT_QvaRepSpec_mini;
        public double fT_QvaRepSpec_mini_inoc; //Debit spécifique reprise nominal mini composant en l/(s.m²)  (Mode Inoccupe)
        public double fT_QvfenSou_occ;
        public double fT_QvfenSou_inoc;
        public double fT_QvfenRep_occ;
        public double fT_QvfenRep_inoc;
        /// <summary>
        /// Conventional fan-related value from the initial-method helpers, already multiplied by
        /// Agr_v.
        /// </summary>
        public double fT_P_ventil_conv;
        //Variables générales
        public double ft_Hz;
        /// <summary>
        /// Air density, indoor temperature and an added pressure term are read by FVNAT and
        /// m_DPext. They must be set before m_Debit_conduit_Qmcondalg, and Clear zeroes them.
        /// </summary>
        public double fI_roair;
        public double fI_Ti;
        public double fI_pib;
        /// <summary>
        /// Upper end of the tabulated wind-pressure curve, found by m_VCONDMAX; m_DPext
        /// interpolates up to it and switches to the DZeta quadratic beyond it.
        /// </summary>
        public double fi_VCOND_max;
        public double fi_DPCOND_max;
        //Variables hybrides
        public double fI_clerep;
        public double fI_clesou;
        public double fI_Qvasou;
        public double fI_QmaSou;
        public double fI_Tasou;
        public double fI_Wasou;
        public double fI_Qvarep;
        public double fI_QmaRep;
        /// <summary>
        /// Outputs of m_Debit_conduit_Qmcondalg: total signed conduit volume flow, its negative and
        /// positive parts, and the mass flow. m_Gestion_Ventilation_Hybride may reset all four to
        /// zero.
        /// </summary>
        public double fI_Qvcondalg;
        public double fI_QvcondExt;
        public double fI_QvcondEnt;
        public double fI_QmCondalg;

        /// <summary>
        /// Exterior temperature link; its ValeurDirecte is read on each FVNAT evaluation and in
        /// m_Gestion_Ventilation_Hybride, so it must be assigned before those run.
        /// </summary>
        public ThCExLienMoteur<double> TemperatureExterieure
        {
            get { return _TemperatureExterieure; }
            set { _TemperatureExterieure = value; }
        }
        /// <summary>
        /// Wind speed link read by m_DPext, m_VCONDMAX and m_Gestion_Ventilation_Hybride; a zero
        /// speed makes every scaled table velocity zero.
        /// </summary>
        public ThCExLienMoteur<double> VitesseVent
        {
            get { return _VitesseVent; }
            set { _VitesseVent = value; }
        }

        /// <summary>
        /// Only stores the record; nothing is computed until m_Init.
        /// </summary>
        public NoyauVentilation(THCEX_VENTILATION donnees)
        {
            _donnees = donnees;
        }

        #region Propriétés simples
        public int systeme_ventilation
        {
            get { return _donnees.systeme_ventilation; }
        }
        public int Type_ventilation
        {
            get { return _donnees.Type_ventilation; }
        }
        public double QvaNomRep_occ
        {
            get { return _donnees.QvaNomRep_occ; }
        }
        public double QvaNomSou_occ
        {
            get { return _donnees.QvaNomSou_occ; }
        }
        public double QvaNomSou_mini
        {
            get { return _donnees.QvaNomSou_mini; }
        }
        public double QvRep_base
        {
            get { return _donnees.QvRep_base; }
        }
        public double Agr_v
        {
            get { return _donnees.Agr_v; }
        }
        public double b_equiv_v
        {
            get { return _donnees.b_equiv_v; }
        }
        public int Id_CTA
        {
            get { return _donnees.Id_CTA; }
        }
        public double QvRep_pointe
        {
            get { return _donnees.QvRep_pointe; }
        }
        #endregion

        /// <summary>
        /// Picks the leakage value fT_Q4pa_v. For MAISON or APPARTEMENT with an initial type below
        /// 12, Indicateur_etancheite 2 gives 2, 3 gives 1.7, and anything else gives 2.5. Dwellings
        /// with initial type 12 or more leave the field as it was. Other usages get 3.5 for
        /// indicator 5 and 3 otherwise.
        /// </summary>
        private void m_Q4pa_v()
        {
            if ((fT_Usage == (int)THC_TYPE_USAGE.MAISON) || (fT_Usage == (int)THC_TYPE_USAGE.APPARTEMENT))
            {
                if (_donnees.type_ventilation_initiale < 12)
                {
                    switch (_donnees.Indicateur_etancheite)
                    {
                        case 1:
                            fT_Q4pa_v = 2.5;
                            break;

                        case 2:
                            fT_Q4pa_v = 2;
                            break;

                        case 3:
                            fT_Q4pa_v = 1.7;
                            break;
                        default:
                            fT_Q4pa_v = 2.5;
                            break;
                    }
                }
            }
            else if (_donnees.Indicateur_etancheite == 5)
            {
                fT_Q4pa_v = 3.5;
            }
            else fT_Q4pa_v = 3;
        }

        /// <summary>
        /// Maps type_ventilation_initiale to the constant fT_Meagr_v; values outside 1 to 14 leave
        /// it unchanged.
        /// </summary>
        private void m_Smea_conv()
        {
            switch (_donnees.type_ventilation_initiale)
            {
                case 1:
                    fT_Meagr_v = 0;

                    break;

                case 2:
                    fT_Meagr_v = 4;

                    break;

                case 3:
                    fT_Meagr_v = 2;

                    break;

                case 4:
                    fT_Meagr_v = 2;

                    break;

                case 5:
                    fT_Meagr_v = 2;

                    break;

                case 6:
                    fT_Meagr_v = 2;

                    break;

                case 7:
                    fT_Meagr_v = 1.5;

                    break;

                case 8:
                    fT_Meagr_v = 0;

                    break;

                case 9:
                    fT_Meagr_v = 4;

                    break;

                case 10:
                    fT_Meagr_v = 3;

                    break;

                case 11:
                    fT_Meagr_v = 4;

                    break;

                case 12:
                case 14:
                    fT_Meagr_v = 0;

                    break;

                // Type 13 takes a per-usage coefficient with the same usage grouping as
                // m_METHODE_BATIMENT_INITIALE_NON_RESIDENTIEL; for example, usage 7 gives 5 and
                // usages 27 and 28 give 0.1.
                case 13:
                    switch (fT_Usage)
                    {
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 8:
                        case 11:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                            fT_Meagr_v = 3;
                            break;

                        case 7:
                            fT_Meagr_v = 5;
                            break;

                        case 9:
                        case 10:
                        case 12:
                        case 14:
                        case 15:
                        case 16:
                        case 17:
                        case 32:
                        case 33:
                        case 34:
                        case 35:
                            fT_Meagr_v = 8;
                            break;
                        case 13:
                        case 29:
                            fT_Meagr_v = 4;
                            break;

                        case 27:
                        case 28:
                            fT_Meagr_v = 0.1;
                            break;
                        default:
                            fT_Meagr_v = 3;
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Sets the multiplier ft_Cdep from Composant_ventilation: 0 gives 1.1, 1 gives 1.25, and 2
        /// takes the input cdep. Any other value keeps the previous multiplier.
        /// </summary>
        public void m_Calcul_Cdep()
        {
            switch (_donnees.Composant_ventilation)
            {
                case 0:
                    ft_Cdep = 1.1;
                    break;

                case 1:
                    ft_Cdep = 1.25;
                    break;

                case 2:
                    ft_Cdep = _donnees.cdep;
                    break;
            }
        }

        /// <summary>
        /// Fills the specific-rate outputs for the current fT_Usage, so fT_Usage must be set first.
        /// Each branch writes only its own fields; the others keep earlier or cleared values.
        /// </summary>
        public void m_Init()
        {
            // gestion 0 to 2 chooses the peak weight fT_Dugb and 3 to 6 chooses fT_crdbnr, so a
            // single call never sets both.
            switch (_donnees.gestion)
            {
                case 0:
                    fT_Dugb = 14;

                    break;

                case 1:
                    fT_Dugb = 7;

                    break;

                case 2:
                    fT_Dugb = (int)_donnees.Dugd;

                    break;

                case 3:
                    fT_crdbnr = 1;

                    break;

                case 4:
                    fT_crdbnr = 0.9;

                    break;

                case 5:
                    fT_crdbnr = 0.8;

                    break;

                case 6:
                    fT_crdbnr = _donnees.crdbnr;

                    break;
            }
            if (fT_Usage == (int)THC_TYPE_USAGE.MAISON)
            {
                fT_Dugbh = 14;
            }
            else if (fT_Usage == (int)THC_TYPE_USAGE.APPARTEMENT)
            {
                fT_Dugbh = 28;
            }
            // ft_Cdep must be known before the branches below, which multiply rates by it.
            m_Calcul_Cdep();

            if ((fT_Usage == (int)THC_TYPE_USAGE.MAISON) || (fT_Usage == (int)THC_TYPE_USAGE.APPARTEMENT))
            {
                if (_donnees.systeme_ventilation == 1)
                {
                    // Ventilation METHODE_BATIMENT_INITIALE
                    m_METHODE_BATIMENT_INITIALE_RESIDENTIEL();
                    // Conventional dwelling rates are factor × multiplier × a per-area rate
                    // already scaled by Agr_v. For example, initial type 2 with Agr_v 80 gives
                    // 1.30 × 1.25 × 96 = 156 for extract and 0 for supply.
                    fT_QvaSouSpec = ft_crdb_conv * fT_Cdep_conv * ft_QvaSouspec_conv;
                    ft_QvaRepSpec = ft_crdb_conv * fT_Cdep_conv * ft_QvaRepspec_conv;
                }
                else
                {
                    // Ventilation METHODE_BATIMENT_ACTUELLE
                    switch (_donnees.Type_ventilation)
                    {
                        case 5:
                            // Weekly average of peak and base rates over 168 hours, then
                            // multiplied by ft_Cdep. For example, peak 100, base 50 and fT_Dugb 14
                            // give (1400 + 7700) / 168 ≈ 54.17.
                            ft_QvaRepSpec = (_donnees.QvRep_pointe * fT_Dugb + _donnees.QvRep_base * (168 - fT_Dugb)) / 168.0;
                            fT_QvaSouSpec = 0;
                            ft_QvaRepSpec *= ft_Cdep;
                            break;

                        case 6:
                            ft_QvaRepSpec = (_donnees.QvRep_pointe * fT_Dugb + _donnees.QvRep_base * (168 - fT_Dugb)) / 168.0;
                            ft_QvaRepSpec *= ft_Cdep;
                            fT_QvaSouSpec = (_donnees.QvSou_pointe * fT_Dugb + _donnees.QvSou_base * (168 - fT_Dugb)) / 168.0;
                            fT_QvaSouSpec *= ft_Cdep;
                            break;

                        // Natural conduits have no mechanical extract. The averaged vent flow,
                        // network coefficient and velocity/pressure tables are loaded, and the
                        // conduit geometry derived, for later use by m_Debit_conduit_Qmcondalg.
                        case 7:

                            ft_QvaRepSpec = 0;
                            fT_QvaRepSpecHybride = 0;
                            fT_QV_BOUCHEEQ = (_donnees.QvBou_pointe * fT_Dugb + _donnees.QvBou_base * (168 - fT_Dugb)) / 168.0;
                            fT_Kres = NoyauConstantes.Kres[_donnees.Type_reseau];
                            fT_CextRef = NoyauAides.ChaineEnVecteurDouble(_donnees.CextRef);
                            fT_VitesseConduit = NoyauAides.ChaineEnVecteurDouble(_donnees.VitesseConduit);
                            INIT_VNAT_HYBRIDE();
                            break;

                        case 8:
                            ft_QvaRepSpec = 0;
                            // Hybrid case: the fan extract is averaged with fT_Dugbh instead of
                            // fT_Dugb and stored apart, while the vent flow still uses fT_Dugb.
                            fT_QvaRepSpecHybride = (_donnees.QvRep_pointe * fT_Dugbh + _donnees.QvRep_base * (168 - fT_Dugbh)) / 168.0 * ft_Cdep;
                            fT_QV_BOUCHEEQ = (_donnees.QvBou_pointe * fT_Dugb + _donnees.QvBou_base * (168 - fT_Dugb)) / 168.0;
                            fT_Kres = NoyauConstantes.Kres[_donnees.Type_reseau];
                            fT_CextRef = NoyauAides.ChaineEnVecteurDouble(_donnees.CextRef);
                            fT_VitesseConduit = NoyauAides.ChaineEnVecteurDouble(_donnees.VitesseConduit);
                            INIT_VNAT_HYBRIDE();
                            break;
                    }
                }
            }
            else
            {
                if (_donnees.systeme_ventilation == 1)
                {
                    // Ventilation METHODE_BATIMENT_INITIALE
                    m_METHODE_BATIMENT_INITIALE_NON_RESIDENTIEL();
                    // Conventional non-residential rates use the same factor × multiplier product
                    // for occupied periods, with no flow when unoccupied.
                    fT_QvaSouSpec_Occ = ft_crdb_conv * fT_Cdep_conv * fT_QvaSouSpec_Occ_conv;
                    fT_QvaSouSpec_Inoc = 0;
                    fT_QvaRepSpec_Occ = ft_crdb_conv * fT_Cdep_conv * fT_QvaRepSpec_Occ_conv;
                    fT_QvaRepSpec_Inoc = 0;
                }
                else
                {
                    // Ventilation METHODE_BATIMENT_ACTUELLE
                    switch (_donnees.Type_ventilation)
                    {
                        case 1:
                            fT_QvaSouSpec_Occ = 0;
                            fT_QvaSouSpec_Inoc = 0;
                            // fT_crdbnr reduces only the occupied rate; unoccupied rates are only
                            // multiplied by ft_Cdep.
                            fT_QvaRepSpec_Occ = fT_crdbnr * _donnees.QvaNomRep_occ * ft_Cdep;
                            fT_QvaRepSpec_Inoc = _donnees.QvaNomRep_inoc * ft_Cdep;

                            break;

                        case 2:
                            fT_QvaSouSpec_Occ = fT_crdbnr * _donnees.QvaNomSou_occ * ft_Cdep;
                            fT_QvaSouSpec_Inoc = _donnees.QvaNomSou_inoc * ft_Cdep;
                            fT_QvaRepSpec_Occ = fT_crdbnr * _donnees.QvaNomRep_occ * ft_Cdep;
                            fT_QvaRepSpec_Inoc = _donnees.QvaNomRep_inoc * ft_Cdep;

                            break;

                        case 3:
                            // Variable-flow case: maximum, minimum and unoccupied minimum supply
                            // rates, with extract set equal to supply.
                            fT_QvasouSpec_maxi = fT_crdbnr * _donnees.QvaNomSou_maxi * ft_Cdep;
                            fT_QvasouSpec_mini = fT_crdbnr * _donnees.QvaNomSou_mini * ft_Cdep;
                            fT_QvasouSpec_mini_inoc = fT_crdbnr * _donnees.QvaNomSou_mini_inoc * ft_Cdep;
                            fT_QvaRepSpec_maxi = fT_QvasouSpec_maxi;
                            fT_QvaRepSpec_mini = fT_QvasouSpec_mini;
                            fT_QvaRepSpec_mini_inoc = fT_QvasouSpec_mini_inoc;
                            break;

                        case 4:
                            // Window case: each flow is NoyauConstantes.Cfenb times the sum of
                            // nominal supply and extract, and the same value serves both
                            // directions.
                            fT_QvfenSou_occ = NoyauConstantes.Cfenb * (_donnees.QvaNomSou_occ + _donnees.QvaNomRep_occ);
                            fT_QvfenSou_inoc = NoyauConstantes.Cfenb * (_donnees.QvaNomSou_inoc + _donnees.QvaNomRep_inoc);
                            fT_QvfenRep_occ = fT_QvfenSou_occ;
                            fT_QvfenRep_inoc = fT_QvfenSou_inoc;
                            break;
                    }
                }
            }

            // Leakage and the Meagr value come from tables only for the conventional method;
            // otherwise leakage is zero and Meagr comes from the input.
            if (_donnees.systeme_ventilation == 1)
            {
                m_Q4pa_v();
                m_Smea_conv();
            }
            else
            {
                fT_Q4pa_v = 0;
                fT_Meagr_v = _donnees.Meagr_v;
            }
        }

        /// <summary>
        /// Sets the conventional occupied rate as a per-usage coefficient times Agr_v, with extract
        /// equal to supply, and sets the factors for initial types 12 to 14.
        /// </summary>
        private void m_METHODE_BATIMENT_INITIALE_NON_RESIDENTIEL()
        {
            // Calcul des extracts de base
            switch (fT_Usage)
            {
                case 3:
                case 4:
                case 5:
                case 6:
                case 8:
                case 11:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                    fT_QvaSouSpec_Occ_conv = 3 * _donnees.Agr_v;
                    break;

                case 7:
                    fT_QvaSouSpec_Occ_conv = 5 * _donnees.Agr_v;
                    break;

                case 9:
                case 10:
                case 12:
                case 14:
                case 15:
                case 16:
                case 17:
                case 32:
                case 33:
                case 34:
                case 35:
                    fT_QvaSouSpec_Occ_conv = 8 * _donnees.Agr_v;
                    break;
                case 13:
                case 29:
                    fT_QvaSouSpec_Occ_conv = 4 * _donnees.Agr_v;
                    break;

                case 27:
                case 28:
                    fT_QvaSouSpec_Occ_conv = 0.1 * _donnees.Agr_v;
                    break;
                default:
                    fT_QvaSouSpec_Occ_conv = 3 * _donnees.Agr_v;
                    break;
            }
            // Copied before the type switch, so type 13 zeroing the supply leaves the extract rate
            // intact.
            fT_QvaRepSpec_Occ_conv = fT_QvaSouSpec_Occ_conv;

            switch (_donnees.type_ventilation_initiale)
            {
                case 12:
                    ft_crdb_conv = 1.3;
                    fT_Cdep_conv = 1;
                    fT_P_ventil_conv = 0;
                    break;

                // Type 13 keeps extract only: the coefficient is saved in fT_P_ventil_conv before
                // supply is zeroed. For example, usage 7 and Agr_v 100 give rates of 500, then P =
                // 5 × 100 = 500 after the final line, supply 0 and extract 500.
                case 13:
                    ft_crdb_conv = 1.05;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = fT_QvaSouSpec_Occ_conv / _donnees.Agr_v;
                    fT_QvaSouSpec_Occ_conv = 0;
                    break;

                case 14:
                    ft_crdb_conv = 1.05;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = fT_QvaSouSpec_Occ_conv / _donnees.Agr_v;
                    break;
            }
            fT_P_ventil_conv *= _donnees.Agr_v;
        }

        /// <summary>
        /// Sets per-area conventional rates of 1.2 for extract (and for supply in types 1 and 8),
        /// with factor, multiplier and fan value per initial type 1 to 11, then scales them by
        /// Agr_v.
        /// </summary>
        private void m_METHODE_BATIMENT_INITIALE_RESIDENTIEL()
        {
            switch (_donnees.type_ventilation_initiale)
            {
                case 1:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 1.2;
                    ft_crdb_conv = 10.0 / 11;
                    fT_Cdep_conv = 1;
                    fT_P_ventil_conv = 0;
                    break;

                case 2:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.30;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 0;

                    break;

                case 3:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.15;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 4:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.0;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 5:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 0.75;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 6:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 0.85;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 7:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 0.65;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 8:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 1.2;
                    ft_crdb_conv = 1.0;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;

                case 9:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.30;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 0;
                    break;

                case 10:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.25;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 0.5;
                    break;

                case 11:
                    ft_QvaRepspec_conv = 1.2;
                    ft_QvaSouspec_conv = 0;
                    ft_crdb_conv = 1.15;
                    fT_Cdep_conv = 1.25;
                    fT_P_ventil_conv = 1;
                    break;
            }
            // Scaling comes last, so the per-type values above are per unit of Agr_v.
            fT_P_ventil_conv *= _donnees.Agr_v;
            ft_QvaRepspec_conv *= _donnees.Agr_v;
            ft_QvaSouspec_conv *= _donnees.Agr_v;
        }

        /// <summary>
        /// Derives conduit geometry for FVNAT: equivalent height as the mean of LHE and LHP,
        /// driving height, equivalent diameter and leakage flow. ft_Hz and fT_Usage must already be
        /// set.
        /// </summary>
        private void INIT_VNAT_HYBRIDE()
        {
            fT_HCONDEQ = 0.5 * (_donnees.LHE + _donnees.LHP);
            // HMOT -1 asks for a derived driving height: equivalent height plus 2 when row 12 of
            // the usage table marks the usage as residential, otherwise zone height plus 2.
            if (_donnees.HMOT == -1)
            {
                if (NoyauConstantes.Usage_type[12, fT_Usage] == 0) // Résidentiel
                {
                    fT_HMOT = fT_HCONDEQ + 2;
                }
                else
                {
                    fT_HMOT = ft_Hz + 2;
                }
            }
            else fT_HMOT = _donnees.HMOT;

            // 4 × area / perimeter gives the hydraulic diameter; for a 0.2 × 0.2 section, 0.16 /
            // 0.8 = 0.2.
            fT_DEQ = 4.0 * _donnees.AireCond / _donnees.PerimetreCond;
            // Leakage flow at 20 pressure units with exponent 0.65 (20^0.65 ≈ 7.0), multiplied by
            // height, perimeter, fT_Kres and 3600.
            fT_MFUITES = 3600.0 * Math.Pow(20, 0.65) * fT_HCONDEQ * _donnees.PerimetreCond * fT_Kres;
        }

        /// <summary>
        /// Bracketed root search on FVNAT in the ZEROIN style. b holds the best estimate with
        /// residual f, g the counterpoint with residual i of opposite sign, and a and e the
        /// previous estimate. Each pass tries a secant or inverse quadratic step and falls back to
        /// bisection when that step is unsuitable. On return b is the root estimate, Maxfn the
        /// number of FVNAT calls, and IER 0, 129 or 130.
        /// </summary>
        private void ZBRENFVNAT(ref double EPS, ref int NSIG, ref double a, ref double b, ref int Maxfn, ref int IER)
        {
            double c;
            double e;
            double f;
            double g;
            double i;
            double l;
            double p;
            double s;
            double v;
            double z;
            double ai;
            double @as;
            double by;
            double ce;
            double ch;
            int cp;
            var ff = false; ;
            var ef = false;
            var ffa = false;
            var ffb = false;
            var ffc = false;
            var ffd = false;
            var fff = false;

            IER = 0;
            // Relative tolerance from the number of significant digits; NSIG 2 gives 0.01. The two
            // evaluations at the interval ends count toward cp.
            s = Math.Pow(10, (-NSIG));
            cp = 2;
            v = a;
            e = FVNAT(v);
            v = b;
            f = FVNAT(v);
            g = 0;
            if (e * f > 0) //'' Si les 2 résultats ont le même signe la méthode de NEWTON ne sera pas convergente
            {
                fff = true;
            }
            if (!fff) //Signes différents donc cela peut fonctionner
            {
                do
                {
                    // Rebuilds the bracket: the counterpoint becomes the previous estimate, and
                    // both the current and previous step start at its full width.
                    g = a;
                    i = e;
                    l = b - g;
                    z = l;
                    do
                    {
                        // Keeps b as the end with the smaller residual by swapping it with g;
                        // after the swap a equals g, so the next step takes the secant form.
                        if (Math.Abs(i) < Math.Abs(f))
                        {
                            a = b;
                            b = g;
                            g = a;
                            e = f;
                            f = i;
                            i = e;
                        }
                        //Debut de l'algorithme ZEROIN
                        if (Math.Abs(b) > 0.1)
                        {
                            by = (int)(s * Math.Abs(b));
                        }
                        else
                        {
                            by = (int)(s * 0.1);
                        }
                        // by, computed just above, is the absolute tolerance: s times |b| (or 0.1
                        // when |b| is small), truncated to a whole number, so 0.01 × 250 gives 2.
                        // ai is the bisection step toward g.
                        ai = (g - b) * 0.5;
                        ffa = ffd = ffc = ff = false;

                        // Converged when the residual is within EPS or the bracket is within by.
                        if (Math.Abs(f) <= EPS)
                        {
                            ffa = true;
                        }

                        if (Math.Abs(g - b) <= by)
                        {
                            ffa = true;
                        }

                        // Evaluation budget reached; the loop ends and IER 129 is set below.
                        if (cp >= Maxfn)
                        {
                            ffd = true;
                        }

                        // Bisection is forced when the previous step was already below tolerance
                        // or the last step did not reduce the residual.
                        if (Math.Abs(z) < by)
                        {
                            ffc = true;
                        }

                        if (Math.Abs(e) <= Math.Abs(f))
                        {
                            ffc = true;
                        }
                        if (!ffa && !ffd && !ffc)
                        {
                            v = f / e;
                            // With only two distinct points the secant step is used; otherwise
                            // inverse quadratic interpolation runs through a, b and g. ce and ch
                            // are the numerator and denominator of the step.
                            if (a == g)
                            {
                                ce = (g - b) * v;
                                ch = 1 - v;
                            }
                            else
                            {
                                ch = e / i;
                                p = f / i;
                                @as = p - 1;
                                ce = v * ((g - b) * ch * (ch - p) - (b - a) * @as);
                                ch = (ch - 1) * @as * (v - 1);
                            }
                            // Normalises so that ce is non-negative and the step direction is
                            // carried by ch.
                            if (ce > 0)
                            {
                                ch = (-ch);
                            }
                            if (ce < 0)
                            {
                                ce = (-ce);
                            }
                            v = z;
                            z = l;
                            ff = false;

                            // The interpolated step is replaced by bisection if it would reach
                            // three quarters of the way to g or is not smaller than half the step
                            // two iterations back.
                            if (ce + ce >= 3 * ai * ch)
                            {
                                ffc = true;
                            }
                            if (ce + ce >= Math.Abs(v * ch))
                            {
                                ffc = true;
                            }
                            l = ce / ch;
                            ff = true;
                        }
                        if (ffc)
                        {
                            z = ai;
                            l = z;
                        }
                        if (ff || ffc)
                        {
                            a = b;
                            e = f;
                            c = l;
                            // A step smaller than half the tolerance is widened to exactly that
                            // size, toward g, so each evaluation moves b.
                            if (Math.Abs(c) <= 0.5 * by)
                            {

                                if (ai >= 0)
                                {
                                    c = Math.Abs(0.5 * by);
                                }
                                else
                                {
                                    c = (-Math.Abs(0.5 * by));
                                }
                            }
                            b = b + c;
                            v = b;
                            f = FVNAT(v);
                            cp++;
                            ef = false;
                            ffb = false;
                            // If the new residual has the same sign as the counterpoint's, the
                            // inner loop ends and the outer loop rebuilds the bracket around the
                            // previous estimate.
                            if (f * i > 0)
                            {
                                ffb = false;
                                ef = true;
                            }
                        }
                    }
                    while ((!ef) && ((!ffa) && (!ffd)));
                }
                while ((!ffb) && ((!ffa) && !ffd));
            }
            // Converged: a receives the counterpoint and Maxfn the evaluation count.
            if (ffa)
            {
                a = g;
                Maxfn = cp;
            }
            if (ffd)
            {
                IER = 129;
                a = g;
                Maxfn = cp;
            }
            // No sign change at the interval ends: no iteration ran, a and b stay as given, and
            // Maxfn becomes 2.
            if (fff)
            {
                IER = 130;
                Maxfn = cp;
            }
        }

        /// <summary>
        /// Residual for a conduit flow QVCOND_X: the wind term, a term growing with fT_HCONDEQ /
        /// fT_DEQ, a fixed-coefficient velocity term and the vent/leakage term, minus the
        /// temperature-driven term. Its zero is the flow that m_Debit_conduit_Qmcondalg seeks.
        /// </summary>
        private double FVNAT(double QVCOND_X)
        {
            double a;
            // Mean velocity through a circle of diameter fT_DEQ, with the flow divided by 3600.
            // The v × |v| products that follow keep the sign of the flow direction.
            double b = 4.0 * QVCOND_X / (3600 * NoyauConstantes.Pi * Math.Pow(fT_DEQ, 2));
            double c = 0.025 * (fT_HCONDEQ / fT_DEQ) * fI_roair * b * Math.Abs(b);
            double e = 0.575 * fI_roair * b * Math.Abs(b);
            // Equals 20 when the flow equals fT_QV_BOUCHEEQ + fT_MFUITES, and grows with the
            // square of the flow.
            double f = 20 * (QVCOND_X * Math.Abs(QVCOND_X) / Math.Pow(fT_QV_BOUCHEEQ + fT_MFUITES, 2));
            // Driving term: fT_HMOT × density × 9.81 × (indoor − exterior temperature) / 287, plus
            // fI_pib, so a warmer interior raises it.
            a = fT_HMOT * fI_roair * 9.81 * ((fI_Ti - TemperatureExterieure.ValeurDirecte) / 287) + fI_pib;
            return ((m_DPext(b) + c + e + f) - a);
        }

        /// <summary>
        /// Wind-related pressure for conduit velocity MyVCOND. Zero or reverse flow uses the first
        /// table coefficient; up to fi_VCOND_max the scaled table is linearly interpolated; above
        /// it a DZeta quadratic applies. m_VCONDMAX must have run first.
        /// </summary>
        private double m_DPext(double MyVCOND)
        {
            if (MyVCOND <= 0)
            {
                return 0.5 * fI_roair * fT_CextRef[0] * Math.Pow(VitesseVent.ValeurDirecte, 2);
            }
            else if (MyVCOND <= fi_VCOND_max)
            {
                // Finds the first point a whose scaled velocity reaches MyVCOND, stopping at
                // ft_nb_point, where fi_VCOND_max is used as the velocity. For example, with table
                // velocities 0, 1, 2, 3, wind equal to VeRef and MyVCOND 1.5, a stops at 2, so the
                // result lies halfway between the pressures of points 1 and 2.
                int a = 0;
                double b;
                do
                {
                    a = a + 1;
                    if (a == ft_nb_point)
                    {
                        b = fi_VCOND_max;
                    }
                    else
                    {
                        b = fT_VitesseConduit[a] * VitesseVent.ValeurDirecte / _donnees.VeRef;
                    }
                }
                while (!((b >= MyVCOND) || (a == ft_nb_point)));
                double c = fT_VitesseConduit[a - 1] * VitesseVent.ValeurDirecte / _donnees.VeRef;
                double e;
                double f = 0.5 * fI_roair * fT_CextRef[a - 1] * Math.Pow(VitesseVent.ValeurDirecte, 2);
                if (a < ft_nb_point)
                {
                    e = 0.5 * fI_roair * fT_CextRef[a] * Math.Pow(VitesseVent.ValeurDirecte, 2);
                }
                else
                {
                    e = fi_DPCOND_max;
                }
                return f + (MyVCOND - c) / (b - c) * (e - f);
            }
            else
            {
                // Beyond the tabulated range the pressure follows 0.5 × density × DZeta ×
                // velocity², the same curve m_VCONDMAX used to place fi_VCOND_max.
                return 0.5 * fI_roair * _donnees.DZeta * Math.Pow(MyVCOND, 2);
            }
        }

        /// <summary>
        /// Sets ft_nb_point and finds where the DZeta curve overtakes the wind pressure of point
        /// ft_nb_point − 1, trying multiples 2, 3, … up to 20 of that point's scaled velocity. For
        /// example, density 1.2, DZeta 1, scaled velocity 1 and wind pressure 5: multiple 2 gives
        /// 2.4 and 3 gives 5.4, so fi_VCOND_max is 3 and fi_DPCOND_max 5.4.
        /// </summary>
        private void m_VCONDMAX()
        {
            double a;
            double b;
            double c;
            int e;
            ft_nb_point = fT_VitesseConduit.Count() - 1;
            a = fT_VitesseConduit[ft_nb_point - 1] * VitesseVent.ValeurDirecte / _donnees.VeRef;
            c = fT_CextRef[ft_nb_point - 1] * 0.5 * fI_roair * Math.Pow(VitesseVent.ValeurDirecte, 2);
            e = 1;
            do
            {
                e = e + 1;
                b = 0.5 * fI_roair * _donnees.DZeta * Math.Pow(e * a, 2);
            }
            while (!((b > c) || (e == 20)));
            fi_VCOND_max = e * a;
            fi_DPCOND_max = b;
            return;
        }

        /// <summary>
        /// Conduit flow for the current time step: prepares the wind curve, solves FVNAT = 0 for
        /// one conduit, then scales by NbConduit. Requires m_Init with type 7 or 8, plus the public
        /// inputs and both links set.
        /// </summary>
        public void m_Debit_conduit_Qmcondalg()
        {
            m_VCONDMAX();
            int a;
            int b;
            int c;
            double e;
            double f;
            double g;
            double i;
            double l;
            // Search interval −1000 to 1000, EPS 0.01, two significant digits and at most 100
            // evaluations; the IER argument is reset to 0 by the search.
            e = (-1000);
            f = 1000;
            a = 100;
            g = 0.01;
            c = 2;
            b = 1;
            ZBRENFVNAT(ref g, ref c, ref e, ref f, ref a, ref b);
            // The root estimate comes back in f, which was passed as the search's b argument.
            i = f;
            FVNAT(i);
            l = (i * _donnees.NbConduit);
            // The sign is reversed, then split into negative and positive parts. For example, a
            // root of 50 with 2 conduits gives −100, QvcondExt −100, QvcondEnt 0 and a mass flow
            // of −100 × density / 3600, about −0.033 at density 1.2.
            fI_Qvcondalg = -l;
            fI_QvcondExt = Math.Min(0, fI_Qvcondalg);
            fI_QvcondEnt = Math.Max(0, fI_Qvcondalg);
            fI_QmCondalg = (-l) * fI_roair / 3600;
            return;
        }

        /// <summary>
        /// Only Type_ventilation 8 can return true. When the exterior is warmer than Thyb and wind
        /// is below Vhyb, the conduit flows are zeroed and false is returned. Every other type
        /// returns false without touching the flows.
        /// </summary>
        public bool m_Gestion_Ventilation_Hybride()
        {
            if (_donnees.Type_ventilation == 8)
            {
                if ((TemperatureExterieure.ValeurDirecte > _donnees.Thyb) && (VitesseVent.ValeurDirecte < _donnees.Vhyb))
                {
                    fI_Qvcondalg = 0;
                    fI_QvcondEnt = 0;
                    fI_QvcondExt = 0;
                    fI_QmCondalg = 0;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nominal extract rate without the Cdep or crdb factors. For systeme_ventilation 1 it is
        /// the conventional per-area value times Agr_v, set by m_Init; otherwise it is the input
        /// rate for the declared type, with unknown types giving 0.
        /// </summary>
        public double m_debit_Rep_hygienique()
        {
            if (_donnees.systeme_ventilation == 1)
            {
                if ((fT_Usage == (int)THC_TYPE_USAGE.MAISON) || (fT_Usage == (int)THC_TYPE_USAGE.APPARTEMENT))
                {
                    return ft_QvaRepspec_conv;
                }
                else return fT_QvaRepSpec_Occ_conv;
            }
            // Variable flow (3) returns the minimum supply rate and windows (4) the larger of
            // supply and extract; dwelling types 5 to 8 return base rates.
            switch (_donnees.Type_ventilation)
            {
                case 1:
                    return _donnees.QvaNomRep_occ;

                case 2:
                    return _donnees.QvaNomRep_occ;

                case 3:
                    return _donnees.QvaNomSou_mini;

                case 4:
                    return Math.Max(_donnees.QvaNomRep_occ, _donnees.QvaNomSou_occ);

                case 5:
                    return _donnees.QvRep_base;

                case 6:
                    return _donnees.QvRep_base;

                case 7:
                    return _donnees.QvBou_base;

                case 8:
                    return _donnees.QvBou_base;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Supply counterpart of m_debit_Rep_hygienique; extract-only types 1, 5, 7 and 8 return 0.
        /// </summary>
        public double m_debit_Sou_hygienique()
        {
            if (_donnees.systeme_ventilation == 1)
            {
                if ((fT_Usage == (int)THC_TYPE_USAGE.MAISON) || (fT_Usage == (int)THC_TYPE_USAGE.APPARTEMENT))
                {
                    return ft_QvaSouspec_conv;
                }
                else return fT_QvaSouSpec_Occ_conv;
            }
            switch (_donnees.Type_ventilation)
            {
                case 1:
                    return 0;

                case 2:
                    return _donnees.QvaNomSou_occ;

                case 3:
                    return _donnees.QvaNomSou_mini;

                case 4:
                    return Math.Max(_donnees.QvaNomRep_occ, _donnees.QvaNomSou_occ);

                case 5:
                    return 0;

                case 6:
                    return _donnees.QvSou_base;

                case 7:
                    return 0;

                case 8:
                    return 0;

                default: return 0;
            }
        }

        /// <summary>
        /// Resets computed values, the public inputs including fT_Usage, and the conduit tables, so
        /// m_Init must run again. The conventional *_conv values, fT_Q4pa_v and fT_Meagr_v are not
        /// reset and keep their last values until recomputed.
        /// </summary>
        public void Clear()
        {
            fT_Dugbh = 0;
            fT_Dugb = 0;
            fT_crdbnr = 0;
            ft_Cdep = 0;
            ft_QvaRepSpec = 0;
            fT_QvaSouSpec = 0;
            fT_QvaRepSpec_Occ = 0;
            fT_QvaSouSpec_Occ = 0; //Debit spécifique soufflage hygiénique 
            fT_QvaRepSpec_Inoc = 0; //Debit spécifique reprise hygiénique inoccupé
            fT_QvaSouSpec_Inoc = 0; //Debit spécifique soufflage hygiénique  inoccupé
            fT_QvaRepSpec_maxi = 0;
            fT_QvaRepSpec_mini = 0;
            fT_QvaRepSpec_mini_inoc = 0;
            fT_QvasouSpec_maxi = 0;
            fT_QvasouSpec_mini = 0;
            fT_QvasouSpec_mini_inoc = 0;
            fT_QvaRepSpecHybride = 0;
            fT_QvfenSou_occ = 0;
            fT_QvfenSou_inoc = 0;
            fT_QvfenRep_occ = 0;
            fT_QvfenRep_inoc = 0;
            fT_Usage = 0;
            ft_Hz = 0;
            fI_Ti = 0;
            fI_pib = 0;
            fI_roair = 0;
            fI_Qvcondalg = 0;
            fI_QmCondalg = 0;
            fI_QvcondExt = 0;
            fI_QvcondEnt = 0;
            fi_VCOND_max = 0;
            fi_DPCOND_max = 0;
            fT_QV_BOUCHEEQ = 0;
            fT_DEQ = 0;
            fT_Kres = 0;
            fT_CextRef = null;
            fT_VitesseConduit = null;
            ft_nb_point = 0;
            fT_HCONDEQ = 0;
            fT_HMOT = 0;
            fT_MFUITES = 0;
        }
    }
}
