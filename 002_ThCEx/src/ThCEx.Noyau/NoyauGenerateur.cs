/*
 * Holds the working state of one heat or cold generator in a building energy simulation. It wraps
 * an external generator record (`_donnees`) and its settings, and keeps per-step demands, yearly
 * per-building/per-zone totals and derived coefficients in public and private fields. The
 * per-building/per-zone arrays exist only after m_init_generateur has run, so that call must come
 * before the others. m_init_generateur sets the heating, cooling and ECS flags from the production
 * mode, splits the type code into a family and a sub-type, and runs that family's init routine.
 * Each time step then goes through m_INIT_Pas_En_Cours and m_perte_conso_Horaire, which add to
 * yearly totals only when the period is annual. Yearly methods turn those totals into
 * efficiencies, consumptions and primary energy, and the m_Sortie_* methods push them into the
 * shared NoyauSorties instance.
 */
namespace ThCEx.Noyau
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ThCEx.Moteur;
    using ThCEx.Parametres;

    /// <summary>Données du noyau à un instant T.</summary>
    internal class NoyauGenerateur
    {
        /// <summary>
        /// Source record behind the read-only properties. Several init methods also write into it
        /// (Nb_identique, Loi_eau_ch, Loi_eau_fr, Regulation_ch, Regulation_fr, Energie_fr), so any
        /// later read of those fields sees the adjusted values, not the values first supplied.
        /// </summary>
        THCEX.THCEX_GENERATEUR _donnees;

        /// <summary>
        /// Name du générateur
        /// </summary>
        public string name { get { return _donnees.name; } }
        /// <summary>
        /// Nb_identique du générateur
        /// </summary>
        public int Nb_identique { get { return _donnees.Nb_identique; } }
        /// <summary>
        /// Type générateur
        /// </summary>
        public int Type_generateur { get { return _donnees.Type_generateur; } }
        /// <summary>
        /// Type de mode de production du générateur 
        /// 0=chauffage
        /// 1=refroidissement
        /// 2=chauffage+refroidissement
        /// 3=chauffage+ecs_continu
        /// 4= ecs_continu
        /// </summary>
        public int Mode_production { get { return _donnees.Mode_production; } }
        /// <summary>
        /// Energie de chauffage
        /// </summary>
        public int Energie_ch { get { return _donnees.Energie_ch; } set { _donnees.Energie_ch = value; } }
        /// <summary>
        /// COP_Nominal
        /// </summary>
        public double Cop_nom { get { return _donnees.Cop_nom; } }
        /// <summary>
        /// EER_Nominal
        /// </summary>
        public double EER_nom { get { return _donnees.EER_nom; } }

        /// <summary>
        /// Storages filled from outside through StockagesECS. m_init_generateur indexes this list
        /// with the same index as _donnees.STOCKAGES_ECS, so it must hold at least as many entries,
        /// in the same order, before that call.
        /// </summary>
        NoyauStockagesECSListe _stockagesECS;
        /// <summary>
        /// Stockages d'ECS du générateur
        /// </summary>
        public List<NoyauStockageECS> StockagesECS { get { return _stockagesECS; } }

        /// <summary>
        /// Paramètres.
        /// </summary>
        public ThCExParametresGenerateur Parametres { get; set; }

        /// <summary>
        /// FLAG_SAISON_CH.
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonChauffe { get; set; }

        /// <summary>
        /// FLAG_SAISON_FR.
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonRefroidissement { get; set; }

        /// <summary>Initialise une nouvelle instance de la classe <see cref="NoyauGenerateur"/>.</summary>
        /// <param name="donnees">Données externes.</param>
        /// <param name="parametres">Paramétragee.</param>
        public NoyauGenerateur(THCEX.THCEX_GENERATEUR donnees, ThCExParametresGenerateur parametres)
        {
            // The record and the settings are only stored here. No per-building or per-zone array
            // is allocated yet; m_init_generateur does that, once the building and zone counts are
            // known.
            _donnees = donnees;
            this.Parametres = parametres;

            // The storage list starts empty. The yearly loss sums in m_perte_stockages_an stay
            // zero until storages are added.
            _stockagesECS = new NoyauStockagesECSListe();
            // Ten zero weights, one per load bin. m_Rendement_generation_CH_an can therefore index
            // the array even if m_occupation was never called or got a type other than 1, 2 or 3.
            // In that case every weighted delivered power is zero.
            this.fT_coef_pond_ch = new double[10];
        }

        /// <summary>
        /// 0/1 switch set by m_init_THERMODYN for floor emitters. It chooses which
        /// regulation-coefficient table applies to heating and cooling later in the same method.
        /// </summary>
        int fT_plancher;
        /// <summary>
        /// Heating multiplier chosen per emitter/compression code. When the seasonal-COP path is
        /// taken, it is recomputed as a bin-weighted COP ratio by
        /// m_Calcul_Thermodyn_Impact_air_eau_ext_ch.
        /// </summary>
        double ft_Impact_air_eau_ext_ch;

        /// <summary>
        /// IS_CH boolean true si chauffage
        /// </summary>
        public bool fT_is_CH;

        /// <summary>
        /// IS_FR boolean true si
        /// </summary>
        public bool fT_is_FR;

        /// <summary>
        /// IS_ECS boolean true si
        /// </summary>
        public bool fT_is_ECS;

        /// <summary>
        /// Cooling multiplier chosen per emitter/compression code. It is the last factor of
        /// fT_CEER.
        /// </summary>
        double ft_Impact_air_eau_ext_fr;

        /// <summary>
        /// Generateur en cascade sur des chaudiere gaz fioul
        /// </summary>
        public bool fT_is_cascade_GFL;

        /// <summary>
        /// Id du générateur dans la table
        /// </summary>
        public int fT_cle_id_generation;

        /// <summary>
        /// Ratio_Pnom (unité?)
        /// </summary>
        public double fT_ratio_Pnom; // unité?

        /// <summary>
        /// Cep (unité?)
        /// </summary>
        public double fT_Cep_ch; // unité?

        /// <summary>
        /// Cep (unité?)
        /// </summary>
        public double fT_Cep_fr; // unité?

        /// <summary>
        /// RrecGen (unité?)
        /// </summary>
        public double fT_RrecGen; // unité?

        /// <summary>
        /// 0 selects the fixed multiplier for heating. 1 selects the temperature-bin calculation
        /// built from the COP at -7 °C.
        /// </summary>
        int ft_COP_Saisonnier;
        /// <summary>
        /// COP at -7 with defrost, taken from the record or derived as 0.93 times the value without
        /// defrost.
        /// </summary>
        double ft_COP_m7_degiv;
        /// <summary>
        /// COP at -7 without defrost. It is the slope anchor above +7 in m_Calcul_fT_Ccop.
        /// </summary>
        double ft_COP_m7_ssdegiv;

        /// <summary>
        /// Pn (unité?)
        /// </summary>
        public double fT_Pn; // unité?

        /// <summary>
        /// Pn_fr (unité?)
        /// </summary>
        public double fT_Pn_fr; // unité?

        /// <summary>
        /// Share of rejected energy that can be reused. It is set to 0.8 at every step by
        /// m_INIT_Pas_En_Cours and zeroed by Clear. The DRV, frigo and PACBE branches of
        /// m_perte_conso_Horaire multiply by it.
        /// </summary>
        double ft_Ret;

        /// <summary>
        /// ratio_int (unité?)
        /// </summary>
        public double fT_ratio_int; // unité?

        /// <summary>
        /// T100 (unité?)
        /// </summary>
        public double fT_T100; // unité?

        /// <summary>
        /// Nominal efficiency copied from the record. It divides in most loss and efficiency
        /// formulas here, so a zero value turns them into double infinities or NaN. fT_ratio_int is
        /// computed only when it is positive.
        /// </summary>
        double fT_Rpn;

        /// <summary>
        /// Rconv_ECS (unité?)
        /// </summary>
        public double fT_Rconv_ECS;
        /// <summary>
        /// Standby loss copied from the record in m_init_generateur. m_init_Chaudieres_bois
        /// overwrites it afterwards with its own formula.
        /// </summary>
        double fT_QP0;
        /// <summary>
        /// Standby loss corrected to the ECS water temperature. It is set and used only inside
        /// m_Rendement_generation_ECS_an.
        /// </summary>
        double fT_Qp0_corr;
        /// <summary>
        /// Rconv_FR (unité?)
        /// </summary>
        public double fT_Rconv_FR;

        /// <summary>
        /// Load rate below which the boiler is treated as cycling. It is 0.15 for low-temperature
        /// or condensing boilers, otherwise the intermediate-power ratio.
        /// </summary>
        double fT_charge_min_rw;
        /// <summary>
        /// Set only by the gas/oil init for condensing sub-types. It is reset to false in
        /// m_init_generateur before the family init runs.
        /// </summary>
        bool fT_Condensation;
        /// <summary>
        /// Set only by the gas/oil init for low-temperature sub-types. It chooses the 0.001 × (40 −
        /// T) efficiency slope.
        /// </summary>
        bool fT_Basse_temperature;

        /// <summary>
        /// occupation (unité?)
        /// </summary>
        public int fT_occupation; // unité?

        /// <summary>
        /// duree_vacances_max_an (unité?)
        /// </summary>
        public int fT_duree_vacances_max_an; // unité?

        /// <summary>
        /// duree_vacances_usage (unité?)
        /// </summary>
        public int fT_duree_vacances_usage; // unité?

        /// <summary>
        /// duree_vacances_usage_z (unité?)
        /// </summary>
        public int[,] fT_duree_vacances_usage_z; // unité?

        /// <summary>
        /// duree_perte_arret (unité?)
        /// </summary>
        public double fT_duree_perte_arret; // unité?

        /// <summary>
        /// Rconv_CH (unité?)
        /// </summary>
        public double fT_Rconv_CH; // unité?

        /// <summary>
        /// Regulation (unité?)
        /// </summary>
        public int fT_Regulation; // unité?

        /// <summary>
        /// Intermediate heating power. Each family init sets it: from the record, as a fraction of
        /// Pn, or to zero.
        /// </summary>
        double fT_Pint_ch;

        /// <summary>
        /// Pcirg (unité?)
        /// </summary>
        public double fT_Pcirg; // unité?

        /// <summary>
        /// Type_generateur (unité?)
        /// </summary>
        public e_Type_Generateur fT_Type_generateur; // unité?

        /// <summary>
        /// First wood-boiler coefficient, read as a percentage of Pn in the QP0 formula.
        /// </summary>
        double fT_c5;
        /// <summary>
        /// Exponent applied to min(400, Pn) in the wood-boiler QP0 formula.
        /// </summary>
        double fT_c6;
        /// <summary>
        /// Multiplier on the radiant and radiator-heater losses in m_Rendement_generation_CH_an.
        /// </summary>
        double fT_maj;
        /// <summary>
        /// Per-bin consumed power (delivered power times relative consumption). Filled by
        /// m_Rendement_generation_CH_an.
        /// </summary>
        double[] fT_Pconso_pondere_fonctionnement_ch;
        /// <summary>
        /// Per-bin delivered power weighted by the occupation weights. Its sum is the numerator of
        /// fT_Rconv_CH.
        /// </summary>
        double[] fT_Pfournie_ponderee_ch;
        /// <summary>
        /// Midpoints of the ten load bins, from 0.05 to 0.95.
        /// </summary>
        double[] fT_charge_partielle_init_ch;

        /// <summary>
        /// Cdimref_ch (unité?)
        /// </summary>
        public double fT_Cdimref_ch; // unité?

        /// <summary>
        /// Pv (unité?)
        /// </summary>
        public double fT_Pv; // unité?

        /// <summary>
        /// Spe_Type_Generateur (unité?)
        /// </summary>
        public int fT_Spe_Type_Generateur; // unité?

        /// <summary>
        /// Twhg (unité?)
        /// </summary>
        public double fT_Twhg; // unité?

        /// <summary>
        /// is_PACBE (unité?)
        /// </summary>
        public bool fT_is_PACBE; // unité?

        /// <summary>
        /// is_DRV (unité?)
        /// </summary>
        public bool fT_is_DRV; // unité?

        /// <summary>
        /// is_FRIGO (unité?)
        /// </summary>
        public bool fT_is_FRIGO; // unité?

        /// <summary>
        /// PACBE_reste_fournir_ch (unité?)
        /// </summary>
        public double fi_PACBE_reste_fournir_ch; // unité?
        /// <summary>
        /// PACBE_reste_fournir_fr (unité?)
        /// </summary>
        public double fi_PACBE_reste_fournir_fr; // unité?
        /// <summary>
        /// Puiss_ecrete_PACBE_ch (unité?)
        /// </summary>
        public double fi_Puiss_ecrete_PACBE_ch; // unité?

        /// <summary>
        /// Heating COP multiplier. In project mode fi_COP_corr = fT_Ccop × Cop_nom.
        /// </summary>
        double fT_Ccop;
        /// <summary>
        /// Cooling EER multiplier. In project mode fi_EER_corr = fT_CEER × EER_nom.
        /// </summary>
        double fT_CEER;
        /// <summary>
        /// Heating electricity estimate from mode 1 of m_Consommation_Thermodyn. It is used only to
        /// decide the DRV/frigo split and is reset each step.
        /// </summary>
        double fi_conso_THERMODYN_ch;
        /// <summary>
        /// Cooling electricity estimate from mode 1. It feeds the rejected-heat sum n_fournie in
        /// m_perte_conso_Horaire.
        /// </summary>
        double fi_conso_THERMODYN_fr;
        /// <summary>
        /// Part of the heating zone demand that still needs compressor work after heat recovery. It
        /// is read by mode 2 of m_Consommation_Thermodyn and sized nbat × nbZone.
        /// </summary>
        double[,] fi_puis_a_fournir_DRV_ch_z;
        /// <summary>
        /// Part of the cooling zone demand still to be produced after heat recovery. It has the
        /// same shape and use as the heating counterpart.
        /// </summary>
        double[,] fi_puis_a_fournir_DRV_fr_z;
        /// <summary>
        /// TxCharg_ch (unité?)
        /// </summary>
        public double[] fT_TxCharg_ch; // unité?

        /// <summary>
        /// Part_Global_ch (unité?)
        /// </summary>
        public double[] fT_Part_Global_ch; // unité?

        /// <summary>
        /// Part_Fourni_ch (unité?)
        /// </summary>
        public double[] fT_Part_Fourni_ch; // unité?

        /// <summary>
        /// Epartiel_ch (unité?)
        /// </summary>
        public double[] fT_Epartiel_ch; // unité?

        /// <summary>
        /// R_generateur (unité?)
        /// </summary>
        public double[] fT_R_generateur; // unité?

        /// <summary>
        /// coef_pond_ch (unité?)
        /// </summary>
        public double[] fT_coef_pond_ch; // unité?

        /// <summary>
        /// Part_Global_totale_ecs (unité?)
        /// </summary>
        public double fT_Part_Global_totale_ecs; // unité?

        /// <summary>
        /// Part_Global_totale_ch (unité?)
        /// </summary>
        public double fT_Part_Global_totale_ch; // unité?

        /// <summary>
        /// Part_Global_totale_ch_old (unité?)
        /// </summary>
        public double fT_Part_Global_totale_ch_old; // unité?

        /// <summary>
        /// Part_Global_totale_fr (unité?)
        /// </summary>
        public double fT_Part_Global_totale_fr; // unité?

        /// <summary>
        /// Id (unité?)
        /// </summary>
        public int fT_Id; // unité?

        /// <summary>
        /// Ind_VC_HVC (unité?)
        /// </summary>
        public int fT_Ind_VC_HVC; // unité?

        /// <summary>
        /// Yearly sum of Joule-effect losses. For the sub-type 2 Joule generator it is later spread
        /// over the heating cells and added to their consumption.
        /// </summary>
        double fi_Qq_an;

        /// <summary>
        /// TWh_ss (unité?)
        /// </summary>
        public double fT_TWh_ss; // unité?

        /// <summary>
        /// I_Tmin (unité?)
        /// </summary>
        public double fI_Tmin; // unité?

        /// <summary>
        /// Qgw_ecs_an (unité?)
        /// </summary>
        public double fi_Qgw_ecs_an; // unité?
        /// <summary>
        /// Qgw_rec_an (unité?)
        /// </summary>
        public double fI_Qgw_rec_an; // unité?
        /// <summary>
        /// Qgw_recupere_an (unité?)
        /// </summary>
        public double fi_Qgw_recupere_an; // unité?

        /// <summary>
        /// Qgw_ecs_Z_an (unité?)
        /// </summary>
        public double[,] fi_Qgw_ecs_Z_an; // unité?
        /// <summary>
        /// Qgw_rec_Z_an (unité?)
        /// </summary>
        public double[,] fI_Qgw_rec_Z_an; // unité?
        /// <summary>
        /// Qgw_recupere_Z_an (unité?)
        /// </summary>
        public double[,] fI_Qgw_recupere_Z_an; // unité?

        /// <summary>
        /// Qss_an (unité?)
        /// </summary>
        public double fI_Qss_an; // unité?

        /// <summary>
        /// puis_a_fournir_fr (unité?)
        /// </summary>
        public double fI_puis_a_fournir_fr; // unité?

        /// <summary>
        /// puis_a_fournir_fr_z (unité?)
        /// </summary>
        public double[,] fI_puis_a_fournir_fr_z; // unité?

        /// <summary>
        /// puis_a_fournir_fr_z_an (unité?)
        /// </summary>
        public double[,] fI_puis_a_fournir_fr_z_an; // unité?

        /// <summary>
        /// puis_a_fournir_ch (unité?)
        /// </summary>
        public double fI_puis_a_fournir_ch; // unité?

        /// <summary>
        /// puis_a_fournir_ch_z (unité?)
        /// </summary>
        public double[,] fi_puis_a_fournir_ch_z; // unité?

        /// <summary>
        /// puis_a_fournir_ch_z_an (unité?)
        /// </summary>
        public double[,] fI_puis_a_fournir_ch_z_an; // unité?

        /// <summary>
        /// puis_a_fournir_ecs (unité?)
        /// </summary>
        public double fI_puis_a_fournir_ecs; // unité?

        /// <summary>
        /// puis_a_fournir_ecs_z (unité?)
        /// </summary>
        public double[,] fI_puis_a_fournir_ecs_z; // unité?

        /// <summary>
        /// puis_a_fournir_ecs_z_an (unité?)
        /// </summary>
        public double[,] fI_puis_a_fournir_ecs_z_an; // unité?

        /// <summary>
        /// consommation_ecs (unité?)
        /// </summary>
        public double fI_consommation_ecs; // unité?

        /// <summary>
        /// consommation_ch (unité?)
        /// </summary>
        public double fI_consommation_ch; // unité?

        /// <summary>
        /// consommation_fr (unité?)
        /// </summary>
        public double fI_consommation_fr; // unité?

        /// <summary>
        /// QPx (unité?)
        /// </summary>
        public double fI_QPx; // unité?

        /// <summary>
        /// consommation_ecs_z_an (unité?)
        /// </summary>
        public double[,] fI_consommation_ecs_z_an; // unité?

        /// <summary>
        /// consommation_ch_z_an (unité?)
        /// </summary>
        public double[,] fI_consommation_ch_z_an; // unité?

        /// <summary>
        /// consommation_fr_z_an (unité?)
        /// </summary>
        public double[,] fI_consommation_fr_z_an; // unité?

        /// <summary>
        /// Consommation_Qcirg_z (unité?)
        /// </summary>
        public double[,] fI_Consommation_Qcirg_z; // unité?
        /// <summary>
        /// Regulation coefficient (0.85 to 1.05) picked from Regulation_ch and the floor flag. It
        /// is one factor of fT_Ccop.
        /// </summary>
        double fT_regul_ch;

        /// <summary>
        /// Consommation_Qcirg_z_an (unité?)
        /// </summary>
        public double[,] fI_Consommation_Qcirg_z_an; // unité?
        /// <summary>
        /// Water-law factor: 1.05 when Loi_eau_ch is 1, else 1.
        /// </summary>
        double fT_eau_ch;
        /// <summary>
        /// COP at +3 °C, interpolated between the nominal COP and the COP at -7 and reduced by 4 %.
        /// </summary>
        double fT_cop_p3;

        /// <summary>
        /// Qpar_recupere_B_an (unité?)
        /// </summary>
        public double[] fI_Qpar_recupere_B_an; // unité?

        /// <summary>
        /// Qpar (unité?)
        /// </summary>
        public double fI_Qpar; // unité?

        /// <summary>
        /// Qg_recuperable (unité?)
        /// </summary>
        public double fI_Qg_recuperable; // unité?

        /// <summary>
        /// Qg (unité?)
        /// </summary>
        public double fi_Qg; // unité?

        /// <summary>
        /// Set only when an electric floor backup makes the consumption equal to the heating
        /// demand.
        /// </summary>
        double fi_conso_generateur;

        /// <summary>
        /// Energie_Primaire_ecs_an (unité?)
        /// </summary>
        public double fI_Energie_Primaire_ecs_an; // unité?

        /// <summary>
        /// Energie_Primaire_ch_an (unité?)
        /// </summary>
        public double fI_Energie_Primaire_ch_an; // unité?

        /// <summary>
        /// Energie_Primaire_fr_an (unité?)
        /// </summary>
        public double fI_Energie_Primaire_fr_an; // unité?

        /// <summary>
        /// Energie_Primaire_aux (unité?)
        /// </summary>
        public double fI_Energie_Primaire_aux; // unité?

        /// <summary>
        /// COP_corr (unité?)
        /// </summary>
        public double fi_COP_corr; // unité?

        /// <summary>
        /// EER_corr (unité?)
        /// </summary>
        public double fi_EER_corr; // unité?

        /// <summary>
        /// COP_EF_an (unité?)
        /// </summary>
        public double fi_COP_EF_an; // unité?

        /// <summary>
        /// COP_CONSO_an (unité?)
        /// </summary>
        public double fi_COP_CONSO_an; // unité?

        /// <summary>
        /// EER_CONSO_an (unité?)
        /// </summary>
        public double fi_EER_CONSO_an; // unité?

        /// <summary>
        /// EER_EF_an (unité?)
        /// </summary>
        public double fi_EER_EF_an; // unité?

        /// <summary>
        /// Secondary-side share in the network supply-temperature mix, taken from TbDss by
        /// exchanger type.
        /// </summary>
        double fT_Dss;
        /// <summary>
        /// Primary-side temperature of the network, taken from TbPertes_primaire by exchanger type.
        /// </summary>
        double fT_Tprs;
        /// <summary>
        /// Loss coefficient from TbDeperdition, indexed by exchanger type and insulation class.
        /// </summary>
        double fT_Bss;

        /// <summary>
        /// Fan flag set by the family inits. In m_perte_parois_an it chooses 0.75 instead of 0.5 as
        /// the share of QP0 counted as wall loss.
        /// </summary>
        bool fi_is_ventilateur;

        /// <summary>
        /// R_recuperes_ch_B_an (unité?)
        /// </summary>
        public double[] fi_R_recuperes_ch_B_an; // unité?
        /// <summary>
        /// R_recuperes_fr_B_an (unité?)
        /// </summary>
        public double[] fi_R_recuperes_fr_B_an; // unité?

        /// <summary>
        /// ECS_Qw_generateur_z_h (unité?)
        /// </summary>
        public double[,,] fI_ECS_Qw_generateur_z_h; // unité?
        /// <summary>
        /// ECS_Qw_generateur_z_an (unité?)
        /// </summary>
        public double[,] fI_ECS_Qw_generateur_z_an; // unité?
        /// <summary>
        /// ECS_Qw_generateur_h (unité?)
        /// </summary>
        public double[] fI_ECS_Qw_generateur_h; // unité?
        /// <summary>
        /// ECS_Qw_generateur_an (unité?)
        /// </summary>
        public double fI_ECS_Qw_generateur_an; // unité?

        /// <summary>
        /// ECS_Qdw_generateur_z_h (unité?)
        /// </summary>
        public double[,,] fI_ECS_Qdw_generateur_z_h; // unité?
        /// <summary>
        /// ECS_Qdw_generateur_z_an (unité?)
        /// </summary>
        public double[,] fI_ECS_Qdw_generateur_z_an; // unité?
        /// <summary>
        /// ECS_Qdw_generateur_h (unité?)
        /// </summary>
        public double[] fI_ECS_Qdw_generateur_h; // unité?
        /// <summary>
        /// ECS_Qdw_generateur_an (unité?)
        /// </summary>
        public double fI_ECS_Qdw_generateur_an; // unité?

        /// <summary>
        /// ECS_Qdwrec_generateur_z_h (unité?)
        /// </summary>
        public double[,,] fI_ECS_Qdwrec_generateur_z_h; // unité?
        /// <summary>
        /// ECS_Qdwrec_generateur_z_an (unité?)
        /// </summary>
        public double[,] fI_ECS_Qdwrec_generateur_z_an; // unité?
        /// <summary>
        /// ECS_Qdwrec_generateur_h (unité?)
        /// </summary>
        public double[] fI_ECS_Qdwrec_generateur_h; // unité?
        /// <summary>
        /// ECS_Qdwrec_generateur_an (unité?)
        /// </summary>
        public double fI_ECS_Qdwrec_generateur_an; // unité?

        /// <summary>
        /// ECS_Qgw_generateur_z_an (unité?)
        /// </summary>
        public double[,] fI_ECS_Qgw_generateur_z_an; // unité?
        /// <summary>
        /// ECS_Qgw_generateur_an (unité?)
        /// </summary>
        public double fI_ECS_Qgw_generateur_an; // unité?
        /// <summary>
        /// ECS_Qgwrec_generateur_z_an (unité?)
        /// </summary>
        public double[,] fI_ECS_Qgwrec_generateur_z_an; // unité?
        /// <summary>
        /// ECS_Qgwrec_generateur_an (unité?)
        /// </summary>
        public double fI_ECS_Qgwrec_generateur_an;

        /// <summary>
        /// Perte conso horaire
        /// </summary>
        /// <param name="ft_is_PLANCHER_APPOINT_ELEC">Un plancher chauffant est-il utilisé.</param>
        /// <param name="cle_bat_ch">Bâtiments cibles.</param>
        /// <param name="cle_bat_fr">Bâtiments cibles pour froid.</param>
        /// <param name="flag_demande_ecs">Flag de demande ECS.</param>
        public void m_perte_conso_Horaire(
            bool ft_is_PLANCHER_APPOINT_ELEC,
            double[,] cle_bat_ch,
            double[,] cle_bat_fr,
            int flag_demande_ecs)
        {
            // Hourly work depends on the generator family. Families not listed here (gas/oil
            // boilers, gas heaters, wood boilers, accumulators) add nothing per step in this
            // method.
            switch (this.fT_Type_generateur)
            {
                case e_Type_Generateur.effet_joule:
                    // With an electric floor backup, consumption is taken equal to the heating
                    // demand and no loss is added. Otherwise the Joule loss is computed and
                    // summed.
                    if (ft_is_PLANCHER_APPOINT_ELEC)
                    {
                        fi_conso_generateur = fI_puis_a_fournir_ch;
                    }
                    else
                    {
                        this.m_perte_GENERATEUR_EFFET_JOULE();
                    }
                    break;
                case e_Type_Generateur.reseau_chaleur_froid:
                    // A cooling-only network adds no secondary loss per step.
                    if (fT_is_CH || fT_is_ECS)
                    {
                        this.m_perte_RESEAU_CHALEUR(flag_demande_ecs);
                    }
                    break;
                case e_Type_Generateur.thermodynamique:
                    // DRV and frigo units can move heat between heating and cooling. Mode 1 first
                    // estimates each side's electricity without touching yearly totals, so the two
                    // demands can be compared.
                    if (this.fT_is_DRV || this.fT_is_FRIGO)
                    {
                        this.m_Consommation_Thermodyn(1);
                        // Heat available from the cooling side is the cooling demand plus the
                        // reusable share of its electricity. Example: cooling 10, electricity 3,
                        // ft_Ret 0.8 gives 12.4. A heating demand of 12 then takes the first
                        // branch.
                        double n_fournie = fI_puis_a_fournir_fr + ft_Ret * fi_conso_THERMODYN_fr;
                        if (n_fournie >= fI_puis_a_fournir_ch)
                        {
                            // -- Il y a de la chauffe donc on conserve l'énergie de frigo non valorisée
                            this.fi_conso_THERMODYN_ch = 0;
                            // Both mode-1 estimates only served the comparison. They are cleared
                            // before the real accounting in mode 2.
                            this.fi_conso_THERMODYN_fr = 0;

                            double[] vArrayPartChGen;
                            double reste_CH;
                            // A DRV covers all heating from recovered heat, so reste_CH is 0 and
                            // share 0. Mode 2 then counts no heating electricity. Only element 1
                            // of the array is read.
                            if (this.fT_is_DRV)
                            {
                                reste_CH = 0;
                                vArrayPartChGen = new double[2];
                                vArrayPartChGen[1] = 0;
                            }
                            else
                            {
                                // A frigo covers heating only up to its nominal power fT_Pn. The
                                // rest keeps needing compressor work. Example: demand 15, Pn 10
                                // gives reste 5 and share 1/3.
                                reste_CH = Math.Max(0, fI_puis_a_fournir_ch - this.fT_Pn);
                                // The guard avoids dividing by a zero heating demand; the share
                                // then stays 0.
                                if (fI_puis_a_fournir_ch > 0)
                                {
                                    vArrayPartChGen = new double[2];
                                    vArrayPartChGen[1] = reste_CH / fI_puis_a_fournir_ch;
                                }
                                else
                                {
                                    vArrayPartChGen = new double[2];
                                    vArrayPartChGen[1] = 0;
                                }
                            }

                            // Each cell's heating demand is scaled by the same share, so the
                            // mode-2 heating consumption covers only the uncovered part.
                            for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                            {
                                for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                {
                                    this.fi_puis_a_fournir_DRV_ch_z[bat, zn] = ((this.fi_puis_a_fournir_ch_z[bat, zn] * vArrayPartChGen[1]));
                                }
                            }

                            // The cooling side is produced in full, so its zone demand is copied
                            // whole. Array.Copy on two-dimensional arrays copies in row-major
                            // order; both arrays are nbat × nbZone.
                            Array.Copy(this.fI_puis_a_fournir_fr_z, this.fi_puis_a_fournir_DRV_fr_z, this.fI_puis_a_fournir_fr_z.Length);

                            // Mode 2 reads the two DRV arrays just filled. It must run after they
                            // are set.
                            this.m_Consommation_Thermodyn(2);
                            // The heat rejected beyond what heating used (n_fournie − reste_CH)
                            // goes to the auxiliaries as the rejected amount.
                            this.m_Consommation_auxiliaire_Thermodyn(cle_bat_ch, cle_bat_fr, n_fournie - reste_CH);
                        }
                        else
                        {
                            // -- Il n'y a pas de chauffe donc on conserve l'énergie de chauffage non valorisée
                            this.fi_conso_THERMODYN_ch = 0d;
                            // Heating is not covered by recovered heat here. The roles are
                            // swapped: heating is produced in full and only the cooling surplus is
                            // limited.
                            this.fi_conso_THERMODYN_fr = 0d;
                            double[] vArrayPartChGen;
                            double reste_FR;
                            if (this.fT_is_DRV)
                            {
                                reste_FR = 0;
                                vArrayPartChGen = new double[2];
                                vArrayPartChGen[1] = 0;
                            }
                            else
                            {
                                // Cooling beyond the nominal cooling power fT_Pn_fr is left as a
                                // share of the cooling zone demand. Example: demand 8, Pn_fr 6
                                // gives share 0.25.
                                reste_FR = Math.Max(0, fI_puis_a_fournir_fr - this.fT_Pn_fr);
                                if (fI_puis_a_fournir_fr > 0)
                                {
                                    vArrayPartChGen = new double[2];
                                    vArrayPartChGen[1] = reste_FR / fI_puis_a_fournir_fr;
                                }
                                else
                                {
                                    vArrayPartChGen = new double[2];
                                    vArrayPartChGen[1] = 0;
                                }
                            }

                            for (int bat = 0; bat <= fI_puis_a_fournir_fr_z.GetUpperBound(0); bat++)
                            {
                                for (int zn = 0; zn <= fI_puis_a_fournir_fr_z.GetUpperBound(1); zn++)
                                {
                                    this.fi_puis_a_fournir_DRV_fr_z[bat, zn] = (this.fI_puis_a_fournir_fr_z[bat, zn] * vArrayPartChGen[1]);
                                }
                            }

                            // Heating is produced in full, so its zone demand is copied whole into
                            // the DRV heating array before mode 2.
                            Array.Copy(this.fi_puis_a_fournir_ch_z, this.fi_puis_a_fournir_DRV_ch_z, this.fi_puis_a_fournir_ch_z.Length);
                            this.m_Consommation_Thermodyn(2);
                            // In this branch n_fournie is below the heating demand, so the amount
                            // passed is positive. It is the heating not covered by recovered heat.
                            this.m_Consommation_auxiliaire_Thermodyn(cle_bat_ch, cle_bat_fr, fI_puis_a_fournir_ch - n_fournie);
                        }
                    }
                    else if (this.fT_is_PACBE)
                    {
                        // A PACBE first counts its standard consumption (mode 0). This also
                        // refreshes fi_COP_corr and fi_EER_corr, which the remainders below use.
                        this.m_Consommation_Thermodyn();
                        // Heat rejected by cooling is the demand plus electricity, and heat drawn
                        // by heating is the demand minus electricity. Example: cooling 8 with EER
                        // 4 gives 10, heating 10 with COP 4 gives 7.5. Max(0.0001, …) keeps a zero
                        // COP or EER from dividing by zero.
                        double ReliquatFR = fI_puis_a_fournir_fr * (1 + 1 / Math.Max(0.0001, fi_EER_corr));
                        double ReliquatCH = fI_puis_a_fournir_ch * (1 - 1 / Math.Max(0.0001, fi_COP_corr));

                        // Only the smaller remainder can be exchanged, at the ft_Ret share.
                        // Example: min(7.5, 10) × 0.8 = 6, leaving 1.5 for heating and 4 for
                        // cooling.
                        double Reliquat = Math.Min(Math.Abs(ReliquatCH), Math.Abs(ReliquatFR)) * this.ft_Ret;
                        fi_PACBE_reste_fournir_ch = ReliquatCH - Reliquat;
                        fi_PACBE_reste_fournir_fr = ReliquatFR - Reliquat;
                        // The cooling remainder is passed to the auxiliaries and then dropped. The
                        // heating remainder stays in the public field for the caller.
                        this.m_Consommation_auxiliaire_Thermodyn(cle_bat_ch, cle_bat_fr, fi_PACBE_reste_fournir_fr);
                        fi_PACBE_reste_fournir_fr = 0;
                    }
                    else
                    {
                        // Every other thermodynamic generator gets the standard consumption, then
                        // auxiliaries with no rejected amount.
                        this.m_Consommation_Thermodyn();
                        this.m_Consommation_auxiliaire_Thermodyn(cle_bat_ch, cle_bat_fr);
                    }
                    break;
            }
        }

        /// <summary>
        /// Perte stockage génranteur.
        /// </summary>
        public void m_perte_stockages_an()
        {
            // The yearly storage sums are rebuilt from scratch, so calling this more than once
            // does not accumulate.
            fi_Qgw_ecs_an = 0;
            fI_Qgw_rec_an = 0;
            fi_Qgw_recupere_an = 0;

            if (this.fT_is_ECS)
            {
                // Each storage computes its own yearly losses using the longest holiday period.
                // Its gross, recoverable and recovered losses are multiplied by the number of
                // identical units. A generator without ECS keeps all three sums at zero.
                foreach (NoyauStockageECS si in _stockagesECS)
                {
                    si.m_Pertes_brutes_pertes_recuperables_an(fT_duree_vacances_max_an);
                    fi_Qgw_ecs_an += si.fI_Qgw_an * _donnees.Nb_identique;
                    fI_Qgw_rec_an += si.fI_Qgw_rec_an * _donnees.Nb_identique;
                    fi_Qgw_recupere_an += si.fi_Qgw_recupere_an * _donnees.Nb_identique;
                }
            }
        }

        /// <summary>Perte parois du générateur.</summary>
        /// <param name="durecs_b_an">durée ECS annnuelle.</param>
        public void m_perte_parois_an(double[] durecs_b_an)
        {
            double som_b_an;
            double x3;
            double Coef_pente_G = 0;
            double Coef_Deduction_G = 0;
            double D_G_ch_ecs = 0;
            double Qpar_an = 0;
            // Enumerable.Max throws on an empty array. durecs_b_an must hold at least one value
            // even when the ECS branch is not taken.
            double durecs_max = durecs_b_an.Max();

            // Code 0 computes wall losses. Code 1, and any other value, leaves the yearly loss at
            // zero.
            switch (fT_Ind_VC_HVC)
            {
                case 0:
                    // The share of QP0 counted as wall loss is 75 % with a fan and 50 % without.
                    if (fi_is_ventilateur)
                    {
                        this.fI_Qpar = fT_QP0 * 0.75;
                    }
                    else
                    {
                        this.fI_Qpar = fT_QP0 * 0.5;
                    }

                    // The x3 margin is 0.6 when the generator is maintained at temperature,
                    // otherwise 0.3.
                    if (_donnees.Maintenu == 1)
                    {
                        x3 = 0.6;
                    }
                    else
                    {
                        x3 = 0.3;
                    }

                    switch (this.fT_Type_generateur)
                    {
                        case e_Type_Generateur.chaudiere_gaz_fioul:
                        case e_Type_Generateur.chauffe_eau_gaz:
                        case e_Type_Generateur.chaudieres_bois:
                            if (this.fT_is_CH)
                            {
                                // Heating running time is capped by the generation's heating
                                // duration from the shared outputs (the 1-based id becomes a
                                // 0-based index). Example: demand 30000 over 2 units, x3 0.3, Pn
                                // 50 gives 15000 × 1.3 / 15 = 1300, below a duration of 5000.
                                Coef_pente_G = Math.Min(NoyauSorties.InstancePartagee.Get_D_chauff_generation(this.fT_cle_id_generation - 1), NoyauAides.SommeMatrice(this.fI_puis_a_fournir_ch_z_an) / _donnees.Nb_identique * (1 + x3) / (0.3 * fT_Pn));
                            }

                            if (this.fT_is_ECS)
                            {
                                if (_donnees.Maintenu == 1)
                                {
                                    // When maintained, the ECS running time is the heating
                                    // duration less the longest holiday. Otherwise it is scaled by
                                    // the share of the 8760-hour year with ECS in use. Negative
                                    // results are clamped to zero.
                                    Coef_Deduction_G = NoyauSorties.InstancePartagee.Get_D_chauff_generation(this.fT_cle_id_generation - 1) - fT_duree_vacances_max_an;
                                }
                                else
                                {
                                    Coef_Deduction_G = NoyauSorties.InstancePartagee.Get_D_chauff_generation(this.fT_cle_id_generation - 1) * (durecs_max - fT_duree_vacances_usage) / 8760;
                                }
                                if (Coef_Deduction_G < 0)
                                {
                                    Coef_Deduction_G = 0;
                                }
                            }

                            // For heating plus ECS both durations are summed but never exceed the
                            // heating duration. A single-use generator keeps only its own term.
                            if (fT_is_CH && fT_is_ECS)
                            {
                                D_G_ch_ecs = Math.Min(Coef_pente_G + Coef_Deduction_G, NoyauSorties.InstancePartagee.Get_D_chauff_generation(this.fT_cle_id_generation - 1));
                            }
                            else if (fT_is_CH)
                            {
                                D_G_ch_ecs = Coef_pente_G;
                            }
                            else if (fT_is_ECS)
                            {
                                D_G_ch_ecs = Coef_Deduction_G;
                            }

                            // The yearly wall loss is 0.48 × Qpar × running duration × number of
                            // identical units.
                            Qpar_an = 0.48 * this.fI_Qpar * (D_G_ch_ecs) * this._donnees.Nb_identique;
                            break;
                        // Air heaters, radiant tubes/panels and gas radiators count no wall loss.
                        case e_Type_Generateur.air_chaud_gaz:
                        case e_Type_Generateur.tubes_panneaux_radiants:
                        case e_Type_Generateur.radiateurs_gaz:
                            Qpar_an = 0;
                            break;
                    }
                    break;
                case 1:
                    Qpar_an = 0;
                    break;
            }

            if (fT_is_CH && fT_is_ECS)
            {
                // The wall loss is split over buildings in proportion to each building's demand.
                // Each building's row total, from SommeMatriceRang, is divided by som_b_an.
                // Example: rows 300 and 100 of 400, loss 40, give 30 and 10. With a zero total,
                // the array keeps its earlier values.
                som_b_an = NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an) + NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an);
                if (som_b_an > 0)
                {
                    for (int bat = 0; bat <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); bat++)
                    {
                        fI_Qpar_recupere_B_an[bat] = Qpar_an * (
                            NoyauAides.SommeMatriceRang(fI_puis_a_fournir_ecs_z_an, bat) + NoyauAides.SommeMatriceRang(this.fI_puis_a_fournir_ch_z_an, bat)) / som_b_an;
                    }
                }
            }
            else if (fT_is_CH)
            {
                // Heating-only: the split uses heating demand alone.
                som_b_an = NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an);
                if (som_b_an > 0)
                {
                    for (int bat = 0; bat <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); bat++)
                    {
                        fI_Qpar_recupere_B_an[bat] = Qpar_an *
                            NoyauAides.SommeMatriceRang(fI_puis_a_fournir_ch_z_an, bat) / som_b_an;
                    }
                }
            }
            else if (fT_is_ECS)
            {
                // ECS-only: the split uses ECS demand alone.
                som_b_an = NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an);
                if (som_b_an > 0)
                {
                    for (int bat = 0; bat <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(0); bat++)
                    {
                        fI_Qpar_recupere_B_an[bat] = Qpar_an *
                            NoyauAides.SommeMatriceRang(fI_puis_a_fournir_ecs_z_an, bat) / som_b_an;
                    }
                }
            }
        }

        /// <summary>
        /// Consommation auxiliaire du générateur.
        /// </summary>
        public void m_consommation_auxilliaires_GENERATEUR_COMBUSTION_ch_ecs_an()
        {
            // RRT 2018 : On considère le cas CH et ECS. Le cas du projet ECS est plus simple. On copie donc ici seulement le cas CH et ECS
            if (NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an) > 0)
            {
                // Auxiliary consumption is proportional to each cell's demand relative to Pn. It
                // is added (+=) to what the cell already holds, so a second call counts it twice.
                // Example: Pcirg 100, demand 5000, Pn 25 give 20.
                for (int k = 0; k <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); k++)
                {
                    for (int orientation = 0; orientation <= fI_puis_a_fournir_ch_z_an.GetUpperBound(1); orientation++)
                    {
                        this.fI_Consommation_Qcirg_z_an[k, orientation] += fT_Pcirg * fI_puis_a_fournir_ch_z_an[k, orientation] / fT_Pn / 1000;
                    }
                }
            }

            // ECS demand adds into the same auxiliary array, after heating.
            if (NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an) > 0)
            {
                for (int k = 0; k <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(0); k++)
                {
                    for (int orientation = 0; orientation <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(1); orientation++)
                    {
                        this.fI_Consommation_Qcirg_z_an[k, orientation] += fT_Pcirg * fI_puis_a_fournir_ecs_z_an[k, orientation] / fT_Pn / 1000;
                    }
                }
            }
        }

        /// <summary>
        /// Perte du générateur.
        /// </summary>
        void m_perte_GENERATEUR_EFFET_JOULE()
        {
            double Cer;
            // Sub-type 2 computes a standby loss from a loss coefficient Cer. A record value of -1
            // for cce selects the default 170 + 0.023 × Pn × 1000. Example: Pn 2 gives 216.
            if (2 == this.fT_Spe_Type_Generateur)
            {
                if (_donnees.cce == -1)
                {
                    Cer = 170 + 0.023 * this.fT_Pn * 1000;
                }
                else
                {
                    Cer = 1000 * _donnees.cce / 24;
                }
                // The loss grows with (ΔT/50)^1.25. Example: Cer 216, Twhg 70 give 216^1.25 / 1000
                // ≈ 0.83.
                this.fi_Qg = (Math.Pow(Cer * (this.fT_Twhg - 20) / 50, 1.25)) / 1000;
            }
            else if (3 == this.fT_Spe_Type_Generateur)
            {
                // Sub-type 3 has no loss. Other sub-types keep whatever fi_Qg already holds.
                this.fi_Qg = 0;
            }
            // The loss counts only during the heating season, since the engine's flag multiplies
            // it. It also scales with the number of units.
            this.fi_Qg = this.fi_Qg * _donnees.Nb_identique * FlagSaisonChauffe.ValeurAuPasDeTemps;
            // Only an annual run adds the step into the yearly sum used by
            // m_Consommation_gaz_fioul_liquide_CH_an.
            if (Parametres.Periode == typePeriodeParcours.Annuelle)
            {
                fi_Qq_an += this.fi_Qg;
            }
        }

        /// <summary>
        /// Init thermodynamique.
        /// </summary>
        public void m_init_THERMODYN()
        {
            double ft_Impact_air_eau_ext = 0;
            double eau_fr;

            // Every multiplier and switch is reset, so codes missing from the tables below leave 0
            // rather than a value from an earlier generator.
            fT_Part_Global_totale_fr = 1;
            fT_Pv = 0;
            this.ft_COP_Saisonnier = 0;
            this.ft_Impact_air_eau_ext_ch = 0;
            fT_plancher = 0;
            this.ft_Impact_air_eau_ext_fr = 0;
            fT_plancher = 0;

            // Sub-type 3 reads the Absorption code. Other sub-types read Compression_Chaud and
            // Compression_Froid, which have longer code lists.
            if (this.fT_Spe_Type_Generateur == 3)
            {
                e_Mode_Production modeProd = (e_Mode_Production)_donnees.Mode_production;

                // On this path the heating table applies only to heating or heating+cooling modes.
                // The other path tests fT_is_CH instead.
                if (modeProd == e_Mode_Production.chauff || modeProd == e_Mode_Production.chauff_refroid)
                {
                    switch (_donnees.Absorption)
                    {
                        // Code 0 also writes water law off and regulation 1 into the record. The
                        // regulation switch further down then reads those forced values.
                        case 0: // Sol-eau à eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            fT_plancher = 0;
                            _donnees.Regulation_ch = 1; // Nouvelle régulation en fonction de la température extérieur ou de retour

                            break;

                        case 1: // Sol-eau à eau capillaire (COP_sais)
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;

                        case 2: // Sol-eau à eau capillaire
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;

                        case 3: // Sol-Sol radiateur
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;

                        case 4: // Sol-Sol capillaire
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;

                        case 5: // Eau-Eau radiateur
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;

                        case 6: // Eau-Eau capillaire
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                    }
                }


                // The cooling table uses the same Absorption code as heating, so one code sets
                // both multipliers.
                if (this.fT_is_FR)
                {
                    switch (_donnees.Absorption)
                    {
                        // Code 0 forces the record's cooling water law off and regulation to 1,
                        // and clears the floor flag.
                        case 0: // Air-eau radiateur
                            this.ft_Impact_air_eau_ext_fr = 1;
                            _donnees.Loi_eau_fr = 0; // Loi d'eau
                            fT_plancher = 0;
                            _donnees.Regulation_fr = 1; // Nouvelle régulation en fonction de la température extérieur ou de retour
                            break;

                        case 1: // Air-eau capillaire
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 2: // Eau-eau capillaire
                            fT_plancher = 1;
                            _donnees.Loi_eau_fr = 0; // Loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 3: // Sol-Sol radiateur
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 4: // Sol-Sol capillaire
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 5: // Eau-Eau capillaire
                            fT_plancher = 1;
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 6: // Eau-Eau radiateur
                            fT_plancher = 1;
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                    }
                }
            }
            else
            {
                if (this.fT_is_CH)
                {
                    switch (_donnees.Compression_Chaud)
                    {
                        // Code 0 forces water law off and regulation 1 in the record and clears
                        // the floor flag. Later code uses those values for fT_regul_ch and
                        // fT_eau_ch.
                        case 0: // Air-Eau radiateur
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            fT_plancher = 0;
                            _donnees.Regulation_ch = 1; // Nouvelle régulation en fonction de la température extérieur ou de retour
                            break;

                        // COP_Saisonnier 1 sets the multiplier to 0 for now. It is replaced by the
                        // bin-weighted ratio once fT_eau_ch and fT_regul_ch are known.
                        case 1: // Air-Eau radiateur (COP_sais)
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;
                        case 2: // Eau-Eau radiateur 
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 3: // Eau/Glycol-Eau radiateur
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 4: // Air-Eau capillaire
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;
                        case 5: // Eau-Eau capillaire
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        // Floor emitter with seasonal COP: fT_plancher switches to the floor
                        // regulation table.
                        case 6: // Eau-Eau sol capillaire SP (COP_sais)
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;
                        case 7: // Eau-Eau sol capillaire
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 8: // Sol-Eau radiateur
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 9: // Sol/Glycol-Eau radiateur
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.05;
                            break;
                        case 10: // Sol-Sol radiateur
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 11: // Sol-Sol capillaire
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 12: // Sol-Eau sol capillaire
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 13: // Sol-Eau sol capillaire SP
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 14: // Eau-Eau capillaire SP
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 15: // Eau-Eau sol capillaire SP
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 16: // Sol-Eau radiateur SP
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1.1;
                            break;
                        case 17: // Sol-Eau capillaire SP (COP_sais)
                            _donnees.Loi_eau_ch = 0;    // loi d'eau
                            this.ft_COP_Saisonnier = 1;
                            this.ft_Impact_air_eau_ext_ch = 0;
                            break;
                        case 18: // Sol-Eau capillaire
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                        case 19: // Sol-Eau sol capillaire SP
                            fT_plancher = 1;
                            this.ft_COP_Saisonnier = 0;
                            this.ft_Impact_air_eau_ext_ch = 1;
                            break;
                    }
                }
                if (this.fT_is_FR)
                {
                    // Cooling codes have their own table, independent of Compression_Chaud. A
                    // heating code can set fT_plancher and a cooling code can then reset it.
                    switch (_donnees.Compression_Froid)
                    {
                        // Code 0 gives a 0.9 multiplier, forces water law off and regulation 1 in
                        // the record, and clears the floor flag.
                        case 0: // Air-Eau radiateur
                            this.ft_Impact_air_eau_ext_fr = 0.9;
                            _donnees.Loi_eau_fr = 0; // loi d'eau
                            fT_plancher = 0;
                            _donnees.Regulation_fr = 1; // Nouvelle régulation en fonction de la température extérieur ou de retour
                            break;
                        case 1: // Air-Eau radiateur (COP_sais)
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 2: // Eau-Eau radiateur 
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 3: // Eau/Glycol-Eau radiateur (surdim -10%)
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 0.9;
                            break;
                        case 4: // Air-Eau capillaire
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 5: // Eau-Eau capillaire
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 6: // Eau-Eau sol capillaire
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 7: // Eau-Eau sol capillaire
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.05;
                            break;
                        case 8: // Sol-Eau radiateur
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 9: // Sol-Eau capillaire
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 10: // Sol/Glycol-Eau radiateur
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 11: // Sol-Eau capillaire
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 12: // Sol-Eau radiateur
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 13: // Sol-Eau capillaire
                            _donnees.Loi_eau_fr = 0;    // loi d'eau
                            this.ft_Impact_air_eau_ext_fr = 1.1;
                            break;
                        case 14: // Sol-Eau sol capillaire
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                        case 15: // Sol-Eau sol capillaire SP
                            this.ft_Impact_air_eau_ext_fr = 1;
                            break;
                    }
                }
            }


            if (this.fT_is_CH)
            {
                // Heating coefficients are computed after both tables because they read
                // fT_plancher and the Regulation_ch and Loi_eau_ch values the tables may have
                // overwritten.
                this.fT_Pn = _donnees.Pnom;
                if (fT_plancher == 1)
                {
                    // Floor emitters use 0.95 / 1.05 / 1.05, others 0.85 / 0.95 / 1.05. A
                    // Regulation_ch outside 1–3 leaves fT_regul_ch at its earlier value.
                    switch (_donnees.Regulation_ch)
                    {
                        case 1: // Zone
                            this.fT_regul_ch = 0.95;
                            break;
                        case 2: // Poeche
                            this.fT_regul_ch = 1.05;
                            break;
                        case 3: // Poeche autonome
                            this.fT_regul_ch = 1.05;
                            break;
                    }
                }
                else
                {
                    switch (_donnees.Regulation_ch)
                    {
                        case 1: // Zone
                            this.fT_regul_ch = 0.85;
                            break;
                        case 2: // Poeche
                            this.fT_regul_ch = 0.95;
                            break;
                        case 3: // Poeche autonome
                            this.fT_regul_ch = 1.05;
                            break;
                    }
                }

                if (_donnees.Loi_eau_ch == 1)
                {
                    this.fT_eau_ch = 1.05;
                }
                else
                {
                    this.fT_eau_ch = 1;
                }

                if (this.ft_COP_Saisonnier == 0)
                {
                    // Fixed path: fT_Ccop = water law × regulation × emitter factor. Example: 1 ×
                    // 0.85 × 1.1 = 0.935.
                    this.fT_Ccop = this.fT_eau_ch * this.fT_regul_ch * this.ft_Impact_air_eau_ext_ch;
                }
                else
                {
                    // -1 in the record means no value for the COP at -7 with defrost. Then 80 % of
                    // the nominal COP is used without defrost, and 93 % of that with defrost.
                    // Example: COP 4 gives 3.2 and 2.976.
                    this.ft_COP_m7_degiv = _donnees.COP_m7_degiv;
                    if (_donnees.COP_m7_degiv == -1)
                    {
                        this.ft_COP_m7_ssdegiv = 0.8 * _donnees.Cop_nom;
                        this.ft_COP_m7_degiv = 0.93 * this.ft_COP_m7_ssdegiv;
                    }
                    else
                    {
                        // A given defrost value is converted back to the no-defrost COP with the
                        // same 0.93 ratio.
                        this.ft_COP_m7_ssdegiv = this.ft_COP_m7_degiv / 0.93;
                    }

                    // This must run after fT_eau_ch and fT_regul_ch are set, because it multiplies
                    // them into fT_Ccop.
                    this.m_Calcul_Thermodyn_Impact_air_eau_ext_ch();
                }
            }

            if (this.fT_is_FR)
            {
                this.fT_Pn_fr = _donnees.Pnom_fr;
                if (fT_plancher == 1)
                {
                    // The local variable holds the cooling regulation coefficient, with the same
                    // values as heating. It stays 0 when Regulation_fr is outside 1–3.
                    switch (_donnees.Regulation_fr)
                    {
                        case 1: // Zone
                            ft_Impact_air_eau_ext = 0.95;
                            break;
                        case 2: // Poeche
                            ft_Impact_air_eau_ext = 1.05;
                            break;
                        case 3: // Poeche autonome
                            ft_Impact_air_eau_ext = 1.05;
                            break;
                    }
                }
                else
                {
                    switch (_donnees.Regulation_fr)
                    {
                        case 1: // Zone
                            ft_Impact_air_eau_ext = 0.85;
                            break;
                        case 2: // Poeche
                            ft_Impact_air_eau_ext = 0.95;
                            break;
                        case 3: // Poeche autonome
                            ft_Impact_air_eau_ext = 1.05;
                            break;
                    }
                }

                if (_donnees.Loi_eau_fr == 1)
                {
                    eau_fr = 1.05;
                }
                else
                {
                    eau_fr = 1;
                }
                // fT_CEER = water law × regulation × emitter factor. Example: 1 × 0.95 × 1.1 =
                // 1.045.
                fT_CEER = eau_fr * ft_Impact_air_eau_ext * this.ft_Impact_air_eau_ext_fr;
            }

            // Outside project calculation the corrected COP and EER come straight from the record
            // instead of from the multipliers.
            if (Parametres.CalculProjet == 0)
            {
                fi_COP_corr = _donnees.COP_corr;
                fi_EER_corr = _donnees.EER_corr;
            }
        }

        /// <summary>
        /// Replaces the heating multiplier by the mean of COP(θ) / Cop_nom over eight temperature
        /// bins, weighted by the climate zone's bin weights. In H1, H2 and H3 the weights sum to 1.
        /// Any other zone gives 0.
        /// </summary>
        void m_Calcul_Thermodyn_Impact_air_eau_ext_ch()
        {
            // Bin midpoints 2.5 °C apart. Each falls inside exactly one band of
            // m_Calcul_Thermodyn_Coeff_theta.
            double[] Tint_moy_theta = new double[8] { -3.75, -1.25, 1.25, 3.75, 6.25, 8.75, 11.25, 13.75 }; // Température moyenne extérieure

            // COP at +3 is the straight line from the -7 defrost value to the nominal value at +7,
            // read at +3 and reduced by 4 %. Example: COP 4, -7 value 2.976 give 0.96 × 3.707 ≈
            // 3.56.
            this.fT_cop_p3 = 0.96 * ((_donnees.Cop_nom - this.ft_COP_m7_degiv) * -4 / 14 + _donnees.Cop_nom);
            this.ft_Impact_air_eau_ext_ch = 0;

            for (int ind_theta = 0; ind_theta < 8; ind_theta++)
            {
                // Each term is the bin's COP relative to nominal times the bin weight. The sum is
                // the seasonal COP ratio.
                this.ft_Impact_air_eau_ext_ch += m_Calcul_fT_Ccop(Tint_moy_theta[ind_theta]) *
                    m_Calcul_Thermodyn_Coeff_theta(Tint_moy_theta[ind_theta]) / _donnees.Cop_nom;
            }
            // The seasonal ratio takes the place of the fixed emitter factor in fT_Ccop.
            this.fT_Ccop = this.fT_eau_ch * this.fT_regul_ch * this.ft_Impact_air_eau_ext_ch;
        }

        /// <summary>
        /// Piecewise-linear COP curve, continuous at +3 and +7. Above +7 the slope runs toward the
        /// -7 no-defrost value. From +3 to +7 it joins fT_cop_p3 to the nominal value. Below +3 it
        /// joins the -7 defrost value to fT_cop_p3. Example: θ = -3.75 with 2.976 and 3.56 gives
        /// about 3.17.
        /// </summary>
        double m_Calcul_fT_Ccop(double theta)
        {
            if (theta >= 7)
            {
                return (_donnees.Cop_nom - this.ft_COP_m7_ssdegiv) / 14 * (theta - 7) + _donnees.Cop_nom;
            }
            else if (theta >= 3 && theta < 7)
            {
                return (_donnees.Cop_nom - this.fT_cop_p3) / 4 * (theta - 7) + _donnees.Cop_nom;
            }
            else
            {
                return (this.fT_cop_p3 - this.ft_COP_m7_degiv) / 10 * (theta + 7) + this.ft_COP_m7_degiv;
            }
        }

        double m_Calcul_Thermodyn_Coeff_theta(double theta)
        {
            // Only the first two characters of the climate zone are read. Substring throws if the
            // zone is shorter than two characters. Zones other than H1, H2 and H3, and
            // temperatures outside [-5, 15), give weight 0.
            switch (this.Parametres.ZoneClimatique.Substring(0, 2))
            {
                case "H1":
                    if (theta >= -5 && theta < -2.5)
                    {
                        return 0.03;
                    }
                    else if (theta >= -2.5 && theta < 0)
                    {
                        return 0.05;
                    }
                    else if (theta >= 0 && theta < 2.5)
                    {
                        return 0.2;
                    }
                    else if (theta >= 2.5 && theta < 5)
                    {
                        return 0.26;
                    }
                    else if (theta >= 5 && theta < 7.5)
                    {
                        return 0.24;
                    }
                    else if (theta >= 7.5 && theta < 10)
                    {
                        return 0.13;
                    }
                    else if (theta >= 10 && theta < 12.5)
                    {
                        return 0.07;
                    }
                    else if (theta >= 12.5 && theta < 15)
                    {
                        return 0.02;
                    }
                    break;

                case "H2":
                    if (theta >= -5 && theta < -2.5)
                    {
                        return 0;
                    }
                    else if (theta >= -2.5 && theta < 0)
                    {
                        return 0.05;
                    }
                    else if (theta >= 0 && theta < 2.5)
                    {
                        return 0.06;
                    }
                    else if (theta >= 2.5 && theta < 5)
                    {
                        return 0.17;
                    }
                    else if (theta >= 5 && theta < 7.5)
                    {
                        return 0.29;
                    }
                    else if (theta >= 7.5 && theta < 10)
                    {
                        return 0.27;
                    }
                    else if (theta >= 10 && theta < 12.5)
                    {
                        return 0.13;
                    }
                    else if (theta >= 12.5 && theta < 15)
                    {
                        return 0.03;
                    }
                    break;
                case "H3":
                    if (theta >= -5 && theta < -2.5)
                    {
                        return 0;
                    }
                    else if (theta >= -2.5 && theta < 0)
                    {
                        return 0;
                    }
                    else if (theta >= 0 && theta < 2.5)
                    {
                        return 0;
                    }
                    else if (theta >= 2.5 && theta < 5)
                    {
                        return 0.06;
                    }
                    else if (theta >= 5 && theta < 7.5)
                    {
                        return 0.2;
                    }
                    else if (theta >= 7.5 && theta < 10)
                    {
                        return 0.41;
                    }
                    else if (theta >= 10 && theta < 12.5)
                    {
                        return 0.26;
                    }
                    else if (theta >= 12.5 && theta < 15)
                    {
                        return 0.07;
                    }
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Consommations liées au générateur thermodynamique
        /// </summary>
        /// <param name="Mode_calcul">0 : Calcul standard, 1 : Évaluation de la consommation pour la priorisation, 2 : Calcul pour la DRV</param>
        public void m_Consommation_Thermodyn(int Mode_calcul)
        {
            // Heating runs only for generators flagged CH. The cooling block below runs
            // independently, so a heating+cooling unit does both.
            if (this.fT_is_CH)
            {
                // Project calculations rebuild the corrected COP from the multiplier. Other runs
                // take the record value.
                if (Parametres.CalculProjet == 1 || Parametres.CalculProjet == 2)
                {
                    this.fi_COP_corr = fT_Ccop * this._donnees.Cop_nom;
                }
                else
                {
                    this.fi_COP_corr = _donnees.COP_corr;
                }

                // The mode-1 estimate is set only when the zone matrix total exceeds
                // fI_puis_a_fournir_ch by more than 1. Otherwise the estimate keeps its previous
                // value, which m_INIT_Pas_En_Cours zeroed.
                if (Mode_calcul == 1) // pour la priorisation uniquement
                {
                    if (NoyauAides.SommeMatrice(fi_puis_a_fournir_ch_z) - fI_puis_a_fournir_ch > 1)
                    {
                        this.fi_conso_THERMODYN_ch = fI_puis_a_fournir_ch / Math.Max(0.0001, this.fi_COP_corr);
                    }
                }
                else if (Mode_calcul == 0)
                {
                    // Mode 0 adds each cell's heat / COP to the yearly consumption. It also keeps
                    // yearly totals of electricity and delivered heat. Example: 8 kWh at COP 3.74
                    // gives about 2.14 kWh.
                    if (Parametres.Periode == typePeriodeParcours.Annuelle)
                    {
                        for (int z = 0; z <= this.fi_puis_a_fournir_ch_z.GetUpperBound(0); z++)
                        {
                            for (int o = 0; o <= fi_puis_a_fournir_ch_z.GetUpperBound(1); o++)
                            {
                                fI_consommation_ch_z_an[z, o] += fi_puis_a_fournir_ch_z[z, o] / Math.Max(0.0001, this.fi_COP_corr);
                                fi_COP_CONSO_an += fi_puis_a_fournir_ch_z[z, o] / Math.Max(0.0001, fi_COP_corr);
                                fi_COP_EF_an += fi_puis_a_fournir_ch_z[z, o];
                            }
                        }
                    }
                }
                else if (Mode_calcul == 2)
                {
                    // Mode 2 counts electricity only for the uncovered DRV share. The delivered
                    // total still receives the full zone demand.
                    if (Parametres.Periode == typePeriodeParcours.Annuelle)
                    {
                        for (int z = 0; z <= this.fi_puis_a_fournir_DRV_ch_z.GetUpperBound(0); z++)
                        {
                            for (int o = 0; o <= this.fi_puis_a_fournir_DRV_ch_z.GetUpperBound(1); o++)
                            {
                                fI_consommation_ch_z_an[z, o] += this.fi_puis_a_fournir_DRV_ch_z[z, o] /
                                    Math.Max(0.0001, this.fi_COP_corr);
                                fi_COP_CONSO_an += this.fi_puis_a_fournir_DRV_ch_z[z, o]
                                    / Math.Max(0.0001, this.fi_COP_corr);
                                fi_COP_EF_an += fi_puis_a_fournir_ch_z[z, o];
                            }
                        }
                    }
                }
            }
            if (this.fT_is_FR)
            {
                // Same source choice as for the COP, using fT_CEER and EER_nom.
                if (Parametres.CalculProjet == 1 || Parametres.CalculProjet == 2)
                {
                    fi_EER_corr = fT_CEER * _donnees.EER_nom;
                }
                else
                {
                    fi_EER_corr = _donnees.EER_corr;
                }

                if (Mode_calcul == 1)// Pour la priorisation
                {
                    // Mode 1 for cooling has no threshold: the estimate is always replaced.
                    this.fi_conso_THERMODYN_fr = this.fI_puis_a_fournir_fr /
                        Math.Max(0.0001, this.fi_EER_corr);
                }
                else if (Mode_calcul == 0)
                {
                    // Annual accumulation for cooling also requires a positive aggregated cooling
                    // demand this step.
                    if (Parametres.Periode == typePeriodeParcours.Annuelle && this.fI_puis_a_fournir_fr > 0)
                    {
                        for (int z = 0; z <= this.fI_puis_a_fournir_fr_z.GetUpperBound(0); z++)
                        {
                            for (int o = 0; o <= this.fI_puis_a_fournir_fr_z.GetUpperBound(1); o++)
                            {
                                fI_consommation_fr_z_an[z, o] += fI_puis_a_fournir_fr_z[z, o] / Math.Max(0.0001, this.fi_EER_corr);
                                fi_EER_CONSO_an += fI_puis_a_fournir_fr_z[z, o] / Math.Max(0.0001, fi_EER_corr);
                                fi_EER_EF_an += fI_puis_a_fournir_fr_z[z, o];
                            }
                        }
                    }
                }
                else if (Mode_calcul == 2)
                {
                    // Mode 2 uses the DRV cooling share for electricity and the full cooling
                    // demand for the delivered total.
                    if (Parametres.Periode == typePeriodeParcours.Annuelle && this.fI_puis_a_fournir_fr > 0)
                    {
                        for (int z = 0; z <= this.fi_puis_a_fournir_DRV_fr_z.GetUpperBound(0); z++)
                        {
                            for (int o = 0; o <= this.fi_puis_a_fournir_DRV_fr_z.GetUpperBound(1); o++)
                            {
                                fI_consommation_fr_z_an[z, o] += this.fi_puis_a_fournir_DRV_fr_z[z, o] /
                                    Math.Max(0.0001, this.fi_EER_corr);
                                fi_EER_CONSO_an += this.fi_puis_a_fournir_DRV_fr_z[z, o] / Math.Max(0.0001, fi_EER_corr);
                                fi_EER_EF_an += fI_puis_a_fournir_fr_z[z, o];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Consommation et rejets du générateur thermodynamique
        /// </summary>
        public void m_Consommation_Thermodyn()
        {
            // Standard calculation, mode 0, the one that updates the yearly totals.
            this.m_Consommation_Thermodyn(0);
        }

        /// <summary>M#x19 - Perte réseau de chaleur.</summary>
        /// <param name="flag_demande_ecs">Flag de demande ECS ( 0 / 1 )</param>
        public void m_perte_RESEAU_CHALEUR(int flag_demande_ecs)
        {
            double Tsi;
            // Supply temperature mixes primary and secondary temperatures with weight fT_Dss. When
            // ECS is demanded the secondary side is taken at 70, otherwise at fT_TWh_ss. Example:
            // Dss 0.6, Tprs 105 with ECS give 63 + 28 = 91.
            if (flag_demande_ecs == 1)
            {
                Tsi = fT_Dss * fT_Tprs + (1 - fT_Dss) * 70;
            }
            else
            {
                Tsi = fT_Dss * fT_Tprs + (1 - fT_Dss) * fT_TWh_ss;
            }
            // Loss coefficient scales with the cube root of Pn / 1000. Example: Bss 4.9, Pn 1000
            // give 4.9.
            double P_C = fT_Bss * Math.Pow(fT_Pn / 1000, 0.3333333333333333);

            if (Parametres.Periode == typePeriodeParcours.Annuelle)
            {
                // Yearly secondary loss grows by coefficient × (Tsi − 20) / 1000 × number of
                // units. Example: 4.9 × 71 / 1000 ≈ 0.35.
                fI_Qss_an += P_C * (Tsi - 20) / 1000 * _donnees.Nb_identique;
            }
        }

        /// <summary>
        /// Consommation auxiliaire du générateur thermodynamique
        /// </summary>
        /// <param name="cle_bat_ch">Bâtiments cibles pour la chauffe.</param>
        /// <param name="cle_bat_fr">Bâtiments cibles pour le froid.</param>
        /// <param name="rejet_DRV_THERMO_PACBE">Rejets DRV/Thermo/PAC BE .</param>
        public void m_Consommation_auxiliaire_Thermodyn(
            double[,] cle_bat_ch,
            double[,] cle_bat_fr,
            double rejet_DRV_THERMO_PACBE)
        {
            // Load-rate offset for the auxiliary ratio: 1, 0.8 or 0.9 for sub-types 1 to 3,
            // otherwise 0.
            double taux_charge;
            switch (fT_Spe_Type_Generateur)
            {
                case 1:
                    taux_charge = 1;
                    break;
                case 2:
                    taux_charge = 0.8;
                    break;
                case 3:
                    taux_charge = 0.9;
                    break;
                default:
                    taux_charge = 0;
                    break;
            }

            // Standby electric share of nominal power: 1 % for sub-type 1, 0.4 % for all others.
            double f_Perte_puissance;
            switch (fT_Spe_Type_Generateur)
            {
                case 1:
                    f_Perte_puissance = 0.01;
                    break;
                default:
                    f_Perte_puissance = 0.004;
                    break;
            }

            switch ((e_Mode_Production)_donnees.Mode_production)
            {
                case e_Mode_Production.chauff:
                    // Heating-only units count external auxiliaries only for Auxiliaire_ext 2 in
                    // an annual run. Auxiliary power per unit heat is 0.08 × (COP − offset) / COP.
                    // Example: COP 4, offset 0.8, demand 10 give 0.64. The inner Max keeps COP −
                    // offset at least 0.001.
                    if (_donnees.Auxiliaire_ext == 2 && Parametres.Periode == typePeriodeParcours.Annuelle)
                    {
                        for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                        {
                            for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                            {
                                // This assigns the cell rather than adding, so it replaces what
                                // m_INIT_Pas_En_Cours left. Later blocks then add to it.
                                this.fI_Consommation_Qcirg_z[bat, zn] = cle_bat_ch[bat, zn] *
                                    FlagSaisonChauffe.ValeurAuPasDeTemps * fi_puis_a_fournir_ch_z[bat, zn] /
                                    Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                fi_COP_CONSO_an += cle_bat_ch[bat, zn] *
                                    FlagSaisonChauffe.ValeurAuPasDeTemps * fi_puis_a_fournir_ch_z[bat, zn] /
                                    Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                            }
                        }
                    }
                    break;
                case e_Mode_Production.refroid:
                    // Cooling-only units count auxiliaries for Auxiliaire_ext 1 or 2, in any
                    // period. The ratio is 0.08 × (EER + offset) / EER. Example: EER 3, offset
                    // 0.8, demand 10 give about 1.01. The loop bounds come from the heating array,
                    // which has the same shape.
                    if (_donnees.Auxiliaire_ext == 2 || _donnees.Auxiliaire_ext == 1)
                    {
                        for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                        {
                            for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                            {
                                this.fI_Consommation_Qcirg_z[bat, zn] = cle_bat_fr[bat, zn] * FlagSaisonRefroidissement.ValeurAuPasDeTemps * fI_puis_a_fournir_fr_z[bat, zn] /
                                    Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                fi_EER_CONSO_an += cle_bat_fr[bat, zn] * FlagSaisonRefroidissement.ValeurAuPasDeTemps * fI_puis_a_fournir_fr_z[bat, zn] /
                                    Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                            }
                        }
                    }
                    break;
                default:
                    // Combined and ECS modes. A frigo with Auxiliaire_ext 2 converts the rejected
                    // amount with the COP ratio and spreads it over cells using the mean of the
                    // heating and cooling keys.
                    if (this.fT_is_FRIGO && _donnees.Auxiliaire_ext == 2)
                    {
                        if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0 || FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                        {
                            if (Parametres.Periode == typePeriodeParcours.Annuelle)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        this.fI_Consommation_Qcirg_z[bat, zn] = ((cle_bat_ch[bat, zn] + cle_bat_fr[bat, zn]) / 2) *
                                                (rejet_DRV_THERMO_PACBE / Math.Max(0.0001, (this.fi_COP_corr /
                                                (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)))));
                                    }
                                }
                            }

                            // Yearly totals: with both seasons active the rejected share goes half
                            // to the COP total and half to the EER total. Otherwise it all goes to
                            // the active season.
                            if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0 && FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                            {
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    this.fi_COP_CONSO_an += rejet_DRV_THERMO_PACBE / 2 /
                                        Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                    this.fi_EER_CONSO_an += rejet_DRV_THERMO_PACBE / 2 / Math.Max(0.0001, this.fi_COP_corr /
                                        (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                }
                            }
                            else
                            {
                                if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0)
                                {
                                    if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                    {
                                        this.fi_COP_CONSO_an += rejet_DRV_THERMO_PACBE / Math.Max(0.0001,
                                            this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                    }
                                }
                                else
                                {
                                    if (FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                                    {
                                        if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                        {
                                            this.fi_EER_CONSO_an += rejet_DRV_THERMO_PACBE /
                                            Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (this.fT_is_PACBE && _donnees.Auxiliaire_ext == 1)
                    {
                        // A PACBE with Auxiliaire_ext 1 follows the same scheme, but every ratio
                        // uses the EER, including the part added to the COP total.
                        if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0 || FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                        {
                            if (Parametres.Periode == typePeriodeParcours.Annuelle)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] = ((cle_bat_ch[bat, zn] + cle_bat_fr[bat, zn]) / 2) *
                                            rejet_DRV_THERMO_PACBE / Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                    }
                                }
                            }

                            if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0 && FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                            {
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += rejet_DRV_THERMO_PACBE / 2 /
                                        Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                    this.fi_EER_CONSO_an += rejet_DRV_THERMO_PACBE / 2 /
                                        Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                }
                            }
                            else
                            {
                                if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0)
                                {
                                    if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                    {
                                        this.fi_COP_CONSO_an += rejet_DRV_THERMO_PACBE /
                                            Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                    }
                                }
                                else
                                {
                                    if (FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                                    {
                                        if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                        {
                                            this.fi_EER_CONSO_an += rejet_DRV_THERMO_PACBE /
                                                Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Any other combined unit adds a heating part (only for Auxiliaire_ext 2)
                        // and a cooling part, each weighted by its season flag. The cooling part
                        // uses +=, so with Auxiliaire_ext 1 it relies on the array having been
                        // zeroed for this step.
                        if (_donnees.Auxiliaire_ext == 2 || _donnees.Auxiliaire_ext == 1)
                        {
                            for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                            {
                                for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                {
                                    if (_donnees.Auxiliaire_ext == 2)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] = ((FlagSaisonChauffe.ValeurAuPasDeTemps * fi_puis_a_fournir_ch_z[bat, zn]) /
                                            Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge))));
                                    }
                                    fI_Consommation_Qcirg_z[bat, zn] += (fI_puis_a_fournir_fr_z[bat, zn] * FlagSaisonRefroidissement.ValeurAuPasDeTemps) /
                                        Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));

                                    if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                    {
                                        if (_donnees.Auxiliaire_ext == 2)
                                        {
                                            this.fi_COP_CONSO_an += (FlagSaisonChauffe.ValeurAuPasDeTemps * fi_puis_a_fournir_ch_z[bat, zn]) /
                                                Math.Max(0.0001, this.fi_COP_corr / (0.08 * (Math.Max(taux_charge + 0.001, this.fi_COP_corr) - taux_charge)));
                                        }
                                        fi_EER_CONSO_an += (fI_puis_a_fournir_fr_z[bat, zn] * FlagSaisonRefroidissement.ValeurAuPasDeTemps) / Math.Max(0.0001, this.fi_EER_corr / (0.08 * (this.fi_EER_corr + taux_charge)));
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            // Second block: standby consumption when the unit is in season but has nothing to
            // supply. It is number of units × key × flag × standby share × Pn / COP. Example: 1 ×
            // 1 × 1 × 0.004 × 10 / 4 = 0.01.
            switch ((e_Mode_Production)_donnees.Mode_production)
            {
                case e_Mode_Production.chauff:
                    if (fI_puis_a_fournir_ch == 0)
                    {
                        for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                        {
                            for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                            {
                                fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                    cle_bat_ch[bat, zn] * FlagSaisonChauffe.ValeurAuPasDeTemps * f_Perte_puissance * fT_Pn /
                                    Math.Max(0.0001, this.fi_COP_corr);
                            }
                        }
                        if (Parametres.Periode == typePeriodeParcours.Annuelle)
                        {
                            fi_COP_CONSO_an += _donnees.Nb_identique * FlagSaisonChauffe.ValeurAuPasDeTemps *
                                f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                        }
                    }
                    break;
                case e_Mode_Production.refroid:
                    // Cooling-only counterpart, using Pn_fr and the EER.
                    if (fI_puis_a_fournir_fr == 0)
                    {
                        for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                        {
                            for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                            {
                                fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                    cle_bat_fr[bat, zn] * FlagSaisonRefroidissement.ValeurAuPasDeTemps *
                                    f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                            }
                        }
                        if (Parametres.Periode == typePeriodeParcours.Annuelle)
                        {
                            this.fi_EER_CONSO_an += _donnees.Nb_identique * FlagSaisonRefroidissement.ValeurAuPasDeTemps *
                                f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                        }
                    }
                    break;
                case e_Mode_Production.chauff_refroid:
                    // For frigo, DRV and PACBE units, standby applies only when a season is on and
                    // both demands are zero. The heating flag takes precedence, so only one side
                    // is ever charged.
                    if (this.fT_is_FRIGO || this.fT_is_DRV || this.fT_is_PACBE)
                    {
                        if ((FlagSaisonChauffe.ValeurAuPasDeTemps == 1 || FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1) && (fI_puis_a_fournir_ch == 0 && fI_puis_a_fournir_fr == 0))
                        {
                            if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            cle_bat_ch[bat, zn] * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += _donnees.Nb_identique * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                }
                            }
                            else
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            cle_bat_fr[bat, zn] * f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    this.fi_EER_CONSO_an += _donnees.Nb_identique * f_Perte_puissance
                                        * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Other heating+cooling units charge each idle side separately, following
                        // the two season flags.
                        if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                        {
                            if (fI_puis_a_fournir_ch == 0)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            cle_bat_ch[bat, zn] * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += _donnees.Nb_identique * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                }
                            }
                            if (fI_puis_a_fournir_fr == 0)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            cle_bat_fr[bat, zn] * f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_EER_CONSO_an += _donnees.Nb_identique * f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                                }
                            }
                        }
                        else if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 0)
                        {
                            if (fI_puis_a_fournir_ch == 0)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            cle_bat_ch[bat, zn] * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += _donnees.Nb_identique * f_Perte_puissance * fT_Pn / Math.Max(0.0001, this.fi_COP_corr);
                                }
                            }
                        }
                        else if (FlagSaisonChauffe.ValeurAuPasDeTemps == 0 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                        {
                            if (fI_puis_a_fournir_fr == 0)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique * cle_bat_fr[bat, zn] *
                                            f_Perte_puissance * fT_Pn_fr / Math.Max(0.0001, this.fi_EER_corr);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_EER_CONSO_an += _donnees.Nb_identique * f_Perte_puissance * fT_Pn_fr /
                                        Math.Max(0.0001, this.fi_EER_corr);
                                }
                            }
                        }
                    }
                    break;
            }

            // Sub-type 3 adds 1 % of nominal power whenever there is demand, scaled by the season
            // flag.
            if (fT_Spe_Type_Generateur == 3)
            {
                switch ((e_Mode_Production)_donnees.Mode_production)
                {
                    case e_Mode_Production.chauff:
                        if (this.fI_puis_a_fournir_ch > 0)
                        {
                            for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                            {
                                for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                {
                                    fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique * cle_bat_ch[bat, zn] *
                                        0.010 * fT_Pn * FlagSaisonChauffe.ValeurAuPasDeTemps;
                                }
                            }
                            if (Parametres.Periode == typePeriodeParcours.Annuelle)
                            {
                                fi_COP_CONSO_an += 0.010 * fT_Pn * FlagSaisonChauffe.ValeurAuPasDeTemps;
                            }
                        }
                        break;
                    case e_Mode_Production.refroid:
                        if (fI_puis_a_fournir_fr > 0)
                        {
                            for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                            {
                                for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                {
                                    fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique * cle_bat_fr[bat, zn] *
                                        0.010 * fT_Pn_fr * FlagSaisonRefroidissement.ValeurAuPasDeTemps;
                                }
                            }
                            if (Parametres.Periode == typePeriodeParcours.Annuelle)
                            {
                                fi_EER_CONSO_an += _donnees.Nb_identique * 0.010 * fT_Pn_fr * FlagSaisonRefroidissement.ValeurAuPasDeTemps;
                            }
                        }
                        break;
                    case e_Mode_Production.chauff_refroid:
                        if (fI_puis_a_fournir_ch > 0 || fI_puis_a_fournir_fr > 0)
                        {
                            // With both seasons on, the cell gets 1 % of the mean of the two
                            // nominal powers, spread with the mean of the two keys.
                            if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique *
                                            ((cle_bat_ch[bat, zn] + cle_bat_fr[bat, zn]) / 2) * 0.010 *
                                            ((fT_Pn + fT_Pn_fr) / 2);
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += _donnees.Nb_identique * 0.010 * ((fT_Pn + fT_Pn_fr) / 2);
                                    fi_EER_CONSO_an += _donnees.Nb_identique * 0.010 * ((fT_Pn + fT_Pn_fr) / 2);
                                }
                            }
                            else
                            {
                                for (int bat = 0; bat <= fi_puis_a_fournir_ch_z.GetUpperBound(0); bat++)
                                {
                                    for (int zn = 0; zn <= fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                                    {
                                        fI_Consommation_Qcirg_z[bat, zn] += _donnees.Nb_identique * cle_bat_ch[bat, zn] *
                                            0.010 * fT_Pn * FlagSaisonChauffe.ValeurAuPasDeTemps +
                                            _donnees.Nb_identique * cle_bat_fr[bat, zn] * 0.010 * fT_Pn_fr *
                                            FlagSaisonRefroidissement.ValeurAuPasDeTemps;
                                    }
                                }
                                if (Parametres.Periode == typePeriodeParcours.Annuelle)
                                {
                                    fi_COP_CONSO_an += _donnees.Nb_identique * 0.010 * fT_Pn * FlagSaisonChauffe.ValeurAuPasDeTemps;
                                    fi_EER_CONSO_an += _donnees.Nb_identique * 0.010 * fT_Pn_fr *
                                        FlagSaisonRefroidissement.ValeurAuPasDeTemps;
                                }
                            }
                        }
                        break;
                }
            }

            // After all blocks, this step's per-cell auxiliary total is added to the yearly array,
            // in annual runs only. The per-step array must therefore be zeroed each step by
            // m_INIT_Pas_En_Cours.
            if (Parametres.Periode == typePeriodeParcours.Annuelle)
            {
                for (int z = 0; z <= this.fi_puis_a_fournir_ch_z.GetUpperBound(0); z++)
                {
                    for (int o = 0; o <= fi_puis_a_fournir_ch_z.GetUpperBound(1); o++)
                    {
                        this.fI_Consommation_Qcirg_z_an[z, o] += this.fI_Consommation_Qcirg_z[z, o];
                    }
                }
            }

        }

        /// <summary>
        /// Consommation auxiliaire du générateur thermodynamique
        /// </summary>
        /// <param name="cle_bat_ch">Bâtiments cibles pour la chauffe.</param>
        /// <param name="cle_bat_fr">Bâtiments cibles pour le froid.</param>
        public void m_Consommation_auxiliaire_Thermodyn(
            double[,] cle_bat_ch,
            double[,] cle_bat_fr)
        {
            // Calls the main overload with no rejected energy. That zero only matters in the frigo
            // and PACBE branches.
            m_Consommation_auxiliaire_Thermodyn(cle_bat_ch, cle_bat_fr, 0);
        }

        /// <summary>
        /// Init du chauffe eau gaz.
        /// </summary>
        public void m_init_chauffe_eau_gaz()
        {
            // Standby power from the record divided by 1000, as in the other family inits.
            this.fT_Pv = (_donnees.Pv) / 1000;
            // Sub-types other than 1 and 2 leave fI_Tmin and the fan flag unchanged.
            switch (this.fT_Spe_Type_Generateur)
            {
                case 1: // Instantané
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
                case 2: // Semi-instantané
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
            }
            this.fT_Pn = _donnees.Pnom;
            fT_Pint_ch = _donnees.Pint;
            this.fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init effet joule.
        /// </summary>
        public void m_Init_effet_joule()
        {
            // A sub-type 1 Joule generator is always counted as a single unit; the record is
            // overwritten.
            if (this.fT_Spe_Type_Generateur == 1) // Cuisinière
            {
                this._donnees.Nb_identique = 1;
            }

            // Pour 2 et 3 : Chauffe eau (2) et petit boiler (3)
            if (this.fT_Spe_Type_Generateur == 2 || this.fT_Spe_Type_Generateur == 3)
            {
                // Only sub-types 2 and 3 get a nominal power. Sub-type 1 keeps whatever fT_Pn
                // held.
                this.fT_Pn = _donnees.Pnom;
            }
        }

        /// <summary>
        /// Init chaudière eau gaz.
        /// </summary>
        public void m_init_generateur_Gaz_Fioul()
        {
            fT_Pv = (_donnees.Pv) / 1000;
            switch (fT_Spe_Type_Generateur)
            {
                // Condensing sub-types 1 and 2: a record with Standard = 1 gets a minimum return
                // temperature of 45, otherwise 50. They differ only in the fan flag.
                case 1: // À condensation bas et moyenne temperature
                    if (_donnees.Standard == 1)
                    {
                        fI_Tmin = 45;
                    }
                    else
                    {
                        fI_Tmin = 50;
                    }
                    fi_is_ventilateur = false;
                    break;
                case 2: // À condensation bas et moyenne temperature ventilateur
                    if (_donnees.Standard == 1)
                    {
                        fI_Tmin = 45;
                    }
                    else
                    {
                        fI_Tmin = 50;
                    }
                    fi_is_ventilateur = true;
                    break;
                // Low-temperature sub-types set the flag that chooses the 40 °C efficiency slope
                // and take a 35 °C minimum.
                case 3: // Basse température
                    this.fT_Basse_temperature = true;
                    fI_Tmin = 35;
                    fi_is_ventilateur = false;
                    break;
                case 4: // Basse température ventilateur
                    this.fT_Basse_temperature = true;
                    this.fi_is_ventilateur = true;
                    fI_Tmin = 35;
                    break;
                // Sub-types 5 and 6 set the condensing flag, which selects the 0.002 × (33 − T)
                // efficiency slope and the 0.15 minimum load.
                case 5: // Condensation (NGC)
                    fI_Tmin = 20;
                    fT_Condensation = true;
                    fi_is_ventilateur = false;
                    break;
                case 6: // Condensation (NGC) ventilateur
                    fI_Tmin = 20;
                    fT_Condensation = true;
                    fi_is_ventilateur = true;
                    break;
            }
            fT_Pn = _donnees.Pnom;
            // Intermediate power is 30 % of nominal. Example: Pn 40 gives 12, so fT_ratio_int
            // becomes 0.3 when Rpn is positive.
            this.fT_Pint_ch = 0.3 * fT_Pn;
            this.fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init radiateur gaz.
        /// </summary>
        public void m_init_radiateurs_gaz()
        {
            fT_Pv = (_donnees.Pv) / 1000;
            switch (fT_Spe_Type_Generateur)
            {
                // All four sub-types set the fan flag. They differ only in the loss multiplier
                // (1.02, 1.06, 1.04).
                case 1: // atmosphérique chambré
                    this.fT_maj = 1.02;
                    this.fi_is_ventilateur = true;
                    break;
                case 2: // atmospherique ouvert 
                    this.fT_maj = 1.02;
                    fi_is_ventilateur = true;
                    break;
                case 3: // à ventouse
                    this.fT_maj = 1.06;
                    this.fi_is_ventilateur = true;
                    break;
                case 4: // beta light chambré
                    this.fT_maj = 1.04;
                    this.fi_is_ventilateur = true;
                    break;
            }
            fI_Tmin = 20;
            fT_Pn = _donnees.Pnom;
            fT_Pint_ch = _donnees.Pint;
            fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init tube/panneaux rayonnant gaz.
        /// </summary>
        public void m_init_Tubes_panneaux_radiants()
        {
            /// Pas de variable PVeille
            fT_Pv = 0;
            // Staged burners carry a 1.06 loss multiplier, modulating ones 1. The fan flag follows
            // the ventilated sub-types.
            switch (fT_Spe_Type_Generateur)
            {
                case 1: // Atmosphérique 2 ou 3 allures
                    this.fT_maj = 1.06;
                    this.fi_is_ventilateur = false;
                    break;
                case 2: // Ventilé mode 2 ou 3 allures
                    this.fT_maj = 1.06;
                    this.fi_is_ventilateur = true;
                    break;
                case 3: // Atmosphérique moudulant 
                    this.fT_maj = 1;
                    this.fi_is_ventilateur = false;
                    break;
                case 4: // Ventilé modulant
                    this.fT_maj = 1;
                    this.fi_is_ventilateur = true;
                    break;
            }
            fI_Tmin = 20;
            fT_Pn = _donnees.Pnom;
            fT_Pint_ch = 0;
            fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init air/chaud gaz.
        /// </summary>
        public void m_init_air_chaud_gaz()
        {
            fT_Pv = 0;
            // Every listed sub-type uses a 20 °C minimum. Even codes have a fan.
            switch (fT_Spe_Type_Generateur)
            {
                case 1: // gaz
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
                case 2: // gaz ventilation
                    fI_Tmin = 20;
                    fi_is_ventilateur = true;
                    break;
                case 3: // gaz à ventouse
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
                case 4: // gaz  ventouse ventilé
                    fI_Tmin = 20;
                    fi_is_ventilateur = true;
                    break;
                case 5: //  gaz à ventouse condensation
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
                case 6: // gaz ventouse condensation ventilé
                    fI_Tmin = 20;
                    fi_is_ventilateur = true;
                    break;
                case 7: // gaz à ventouse modulant
                    fI_Tmin = 20;
                    fi_is_ventilateur = false;
                    break;
                case 8: // gaz ventouse modulant ventilé
                    fI_Tmin = 20;
                    fi_is_ventilateur = true;
                    break;
            }
            fT_Pn = _donnees.Pnom;
            // Intermediate power is half of nominal.
            fT_Pint_ch = 0.5 * this.fT_Pn;
            fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init accumulateur gaz.
        /// </summary>
        public void m_Init_Accumulateur_gaz()
        {
            // Gas accumulators use a 45 °C minimum and the record's standby power. Electric ones
            // use 20 °C and no standby power.
            switch (this.fT_Spe_Type_Generateur)
            {
                case 1: // Accu gaz
                    fI_Tmin = 45;
                    fT_Pv = (_donnees.Pv) / 1000;
                    break;
                case 2: // Accu gaz à condensation
                    fI_Tmin = 45;
                    fT_Pv = (_donnees.Pv) / 1000;
                    break;
                case 3: // Accu elec gaz
                    fI_Tmin = 20;
                    fT_Pv = 0;
                    break;
                case 4: // Accu elec à condensation
                    fI_Tmin = 20;
                    fT_Pv = 0;
                    break;
            }

            fT_Pn = _donnees.Pnom;
            fT_Pint_ch = _donnees.Pint;
            fT_Pcirg = _donnees.Pelec_Aux;

            foreach (NoyauStockageECS si in _stockagesECS)
            {
                // Storage types 5 and 6 take their loss coefficient from the generator record.
                // Storages of other types keep their own.
                if (si.Type_stockage == 5 || si.Type_stockage == 6)
                {
                    si.fT_Ce = _donnees.ce;
                }
            }
        }

        /// <summary>
        /// Init chaudière bois
        /// </summary>
        public void m_init_Chaudieres_bois()
        {
            this.fT_Pv = 0;
            this.fi_is_ventilateur = false;
            // Each sub-type sets the two coefficients of the standby-loss formula. Sub-types 4 to
            // 6 also set the fan flag.
            switch (this.fT_Spe_Type_Generateur)
            {
                case 1: // à bûches modulante
                    this.fT_c5 = 8;
                    this.fT_c6 = -0.27;
                    break;
                case 2: // déporté ou à bois bûches seulement
                    this.fT_c5 = 7;
                    this.fT_c6 = -0.3;
                    break;
                case 3: // déporté pellets
                    this.fT_c5 = 8.5;
                    this.fT_c6 = -0.4;
                    break;
                case 4: // Granulé à air pulsé ou ventilé bois
                    this.fT_c5 = 9;
                    this.fT_c6 = -0.28;
                    this.fi_is_ventilateur = true;
                    break;
                case 5: // pellets à air pulsé fioul
                    this.fT_c5 = 7.5;
                    this.fT_c6 = -0.31;
                    this.fi_is_ventilateur = true;
                    break;
                case 6: // Bûches à air pulsé ou ventilé fioul
                    this.fT_c5 = 8.5;
                    this.fT_c6 = -0.4;
                    this.fi_is_ventilateur = true;
                    break;
            }

            fI_Tmin = 20;
            fT_Pn = _donnees.Pnom;
            fT_Pint_ch = _donnees.Pmin;
            // Overrides the QP0 copied from the record in m_init_generateur, which runs first.
            // Powers above 400 use 400 in the power term. Example: sub-type 1, Pn 20 give 20 ×
            // 0.08 × 20^-0.27 ≈ 0.71.
            fT_QP0 = fT_Pn * (this.fT_c5 / 100) * Math.Pow(Math.Min(400, fT_Pn), fT_c6);
            fT_Pcirg = _donnees.Pelec_Aux;
        }

        /// <summary>
        /// Init réseau de chaleur/froid.
        /// </summary>
        public void m_init_Reseau_chaleur()
        {
            // Rows follow the exchanger type and columns the secondary insulation class. Both are
            // 1-based codes from 1 to 4; other values throw IndexOutOfRangeException.
            double[,] TbDeperdition = new double[,]{
                { 4.9, 4.4, 4.0, 3.5 },
                { 4.3, 3.9, 3.5, 3.1 },
                { 3.9, 3.5, 3.2, 2.8 },
                { 3.7, 3.3, 3.0, 2.6 }
            };

            /// Pas de variable PVeille
            this.fT_Pv = 0;
            // A network supplies its whole cooling and heating demand, so both global shares are
            // set to 1.
            fT_Part_Global_totale_fr = 1;

            // Primary temperature and secondary weight by exchanger type, same 1–4 indexing.
            int[] TbPertes_primaire = new int[4] { 105, 150, 110, 180 };
            double[] TbDss = new double[4] { 0.6, 0.4, 0.5, 0.4 };
            fT_Pn = _donnees.Pnom;
            fI_Tmin = 45;
            this.fT_Bss = TbDeperdition[_donnees.Type_echangeur - 1, _donnees.Classe_Isolation_secondaire - 1];
            this.fT_Tprs = TbPertes_primaire[_donnees.Type_echangeur - 1];
            this.fT_Dss = TbDss[_donnees.Type_echangeur - 1];

            // -1 in the record means no auxiliary power; 20 + 1.6 × Pn is used instead. Example:
            // Pn 100 gives 180.
            if (_donnees.Pelec_Aux == -1)
            {
                fT_Pcirg = 20 + 1.6 * fT_Pn;
            }
            else
            {
                fT_Pcirg = _donnees.Pelec_Aux;
            }

            // Only production modes 1 and 2 get a cooling nominal power.
            switch (_donnees.Mode_production)
            {
                case 1: // refroidissement
                case 2: // chauffage/climatisation
                    fT_Pn_fr = _donnees.Pnom_fr;
                    break;
            }
            fT_Part_Global_totale_ch = 1;


        }

        /// <summary>
        /// Spécifie le type de génrateur.
        /// </summary>
        public void m_mode_production()
        {
            // Flags are only raised here, never lowered, so they start from the default false.
            // Modes outside the enum raise none.
            switch ((e_Mode_Production)this._donnees.Mode_production)
            {
                case e_Mode_Production.chauff:
                    this.fT_is_CH = true;
                    break;
                case e_Mode_Production.refroid:
                    this.fT_is_FR = true;
                    break;
                case e_Mode_Production.chauff_refroid:
                    this.fT_is_CH = true;
                    this.fT_is_FR = true;
                    break;
                case e_Mode_Production.chauff_ecs_cont:
                    this.fT_is_CH = true;
                    this.fT_is_ECS = true;
                    break;
                case e_Mode_Production.ecs_cont:
                    this.fT_is_ECS = true;
                    break;
            }
        }

        /// <summary>
        /// Init des données du générateur (actualise les variables internes avec les données externes).
        /// </summary>
        /// <param name="id">Id (?) du générateur.</param>
        /// <param name="nbat">Nombre de bâtiments.</param>
        /// <param name="nbZone">Nombre de zones.</param>
        public void m_init_generateur(
            int id,
            int nbat,
            int nbZone)
        {
            // The id and yearly totals reset first, because the accumulation methods only ever add
            // to them.
            this.fT_Id = id;
            this.fi_Qq_an = 0;

            this.fi_COP_CONSO_an = 0;
            this.fi_EER_CONSO_an = 0;
            this.fi_EER_EF_an = 0;
            this.fi_COP_EF_an = 0;

            // The flags must be set before the family init, since m_init_THERMODYN and the share
            // logic read fT_is_CH and fT_is_FR.
            this.m_mode_production();

            // A zero cooling energy code is replaced by 1 so that c_CEP[Energie_fr − 1] never uses
            // index -1.
            if (_donnees.Energie_fr == 0)
            {
                _donnees.Energie_fr = 1;
            }

            // Ten slots, one per load bin, matching fT_charge_partielle_init_ch.
            this.fT_TxCharg_ch = new double[10];
            this.fT_Part_Global_ch = new double[10];
            this.fT_Part_Fourni_ch = new double[10];
            this.fT_Epartiel_ch = new double[10];
            this.fT_R_generateur = new double[10];

            // All zone arrays are nbat × nbZone and start at zero. Loops in other methods take
            // their bounds from these shapes.
            this.fi_puis_a_fournir_ch_z = new double[nbat, nbZone];
            this.fI_puis_a_fournir_ecs_z = new double[nbat, nbZone];
            this.fI_puis_a_fournir_ch_z_an = new double[nbat, nbZone];
            this.fI_puis_a_fournir_ecs_z_an = new double[nbat, nbZone];
            this.fI_puis_a_fournir_fr_z = new double[nbat, nbZone];
            this.fI_puis_a_fournir_fr_z_an = new double[nbat, nbZone];
            this.fi_puis_a_fournir_DRV_ch_z = new double[nbat, nbZone];
            this.fi_puis_a_fournir_DRV_fr_z = new double[nbat, nbZone];

            this.fI_Qgw_rec_Z_an = new double[nbat, nbZone];
            this.fi_Qgw_ecs_Z_an = new double[nbat, nbZone];
            this.fI_Qgw_recupere_Z_an = new double[nbat, nbZone];

            this.fi_R_recuperes_ch_B_an = new double[nbat];
            this.fi_R_recuperes_fr_B_an = new double[nbat];

            this.fI_Consommation_Qcirg_z_an = new double[nbat, nbZone];
            this.fI_Consommation_Qcirg_z = new double[nbat, nbZone];

            this.fI_consommation_ecs_z_an = new double[nbat, nbZone];
            this.fI_consommation_ch_z_an = new double[nbat, nbZone];
            this.fI_consommation_fr_z_an = new double[nbat, nbZone];
            this.fI_Qpar_recupere_B_an = new double[nbat];

            // Hourly arrays hold 8760 × nbat × nbZone doubles each. Example: 2 buildings × 5 zones
            // give 87,600 values, about 700 KB per array.
            this.fI_ECS_Qw_generateur_z_h = new double[8760, nbat, nbZone];
            this.fI_ECS_Qw_generateur_z_an = new double[nbat, nbZone];
            this.fI_ECS_Qw_generateur_h = new double[8760];
            this.fI_ECS_Qw_generateur_an = 0;

            this.fI_ECS_Qdw_generateur_z_h = new double[8760, nbat, nbZone];
            this.fI_ECS_Qdw_generateur_z_an = new double[nbat, nbZone];
            this.fI_ECS_Qdw_generateur_h = new double[8760];
            this.fI_ECS_Qdw_generateur_an = 0;

            this.fI_ECS_Qdwrec_generateur_z_h = new double[8760, nbat, nbZone];
            this.fI_ECS_Qdwrec_generateur_z_an = new double[nbat, nbZone];
            this.fI_ECS_Qdwrec_generateur_h = new double[8760];
            this.fI_ECS_Qdwrec_generateur_an = 0;

            this.fI_ECS_Qgw_generateur_z_an = new double[nbat, nbZone];
            this.fI_ECS_Qgw_generateur_an = 0;

            this.fI_ECS_Qgwrec_generateur_z_an = new double[nbat, nbZone];
            this.fI_ECS_Qgwrec_generateur_an = 0;

            // Efficiency and standby loss come from the record here. Family inits may then replace
            // QP0.
            this.fT_Rpn = _donnees.Rpn;
            this.fT_QP0 = _donnees.QP0;
            this.fT_Basse_temperature = false;
            this.fT_Condensation = false;

            this.fT_Part_Global_totale_ecs = 1;
            this.fT_Part_Global_totale_ch = 1;

            // The code's hundreds give the family (integer division). The sub-type is the
            // remainder by 1000 for codes above 999, else by 100. Example: 905 gives family 9,
            // sub-type 5; 1203 gives family 12, sub-type 203.
            this.fT_Type_generateur = (e_Type_Generateur)(_donnees.Type_generateur / 100);
            if (_donnees.Type_generateur > 999)
            {
                fT_Spe_Type_Generateur = _donnees.Type_generateur % 1000;
            }
            else
            {
                fT_Spe_Type_Generateur = _donnees.Type_generateur % 100;
            }

            switch (this.fT_Type_generateur)
            {
                case e_Type_Generateur.effet_joule:
                    this.m_Init_effet_joule();
                    break;
                case e_Type_Generateur.chaudiere_gaz_fioul:
                    this.m_init_generateur_Gaz_Fioul();
                    break;
                case e_Type_Generateur.air_chaud_gaz:
                    this.m_init_air_chaud_gaz();
                    break;
                case e_Type_Generateur.tubes_panneaux_radiants:
                    this.m_init_Tubes_panneaux_radiants();
                    break;
                case e_Type_Generateur.radiateurs_gaz:
                    this.m_init_radiateurs_gaz();
                    break;
                case e_Type_Generateur.chauffe_eau_gaz:
                    this.m_init_chauffe_eau_gaz();
                    break;
                case e_Type_Generateur.accumulateur_gaz:
                    this.m_Init_Accumulateur_gaz();
                    break;
                case e_Type_Generateur.chaudieres_bois:
                    this.m_init_Chaudieres_bois();
                    break;
                case e_Type_Generateur.thermodynamique:

                    // Fixed code pairs mark PACBE (9, 7), DRV (17, 13) and frigo (cooling 14 or
                    // 15). Each forces a single unit in the record before m_init_THERMODYN runs.
                    if (_donnees.Compression_Chaud == 9 && _donnees.Compression_Froid == 7)
                    {
                        this.fT_is_PACBE = true;
                        _donnees.Nb_identique = 1;
                    }
                    else
                    {
                        this.fT_is_PACBE = false;
                    }
                    if (_donnees.Compression_Chaud == 17 && _donnees.Compression_Froid == 13)
                    {
                        this.fT_is_DRV = true;
                        _donnees.Nb_identique = 1;
                    }
                    else
                    {
                        this.fT_is_DRV = false;
                    }
                    if (_donnees.Compression_Froid == 14 || _donnees.Compression_Froid == 15)
                    {
                        this.fT_is_FRIGO = true;
                        _donnees.Nb_identique = 1;
                    }
                    else
                    {
                        this.fT_is_FRIGO = false;
                    }
                    this.m_init_THERMODYN();
                    break;
                case e_Type_Generateur.reseau_chaleur_froid:
                    this.m_init_Reseau_chaleur();
                    break;
            }
            // The intermediate ratio is refreshed only when Rpn is positive. Otherwise it keeps
            // its earlier value. Example: Pint 12, Pn 40 give 0.3.
            if (this.fT_Rpn > 0)
            {
                fT_ratio_int = fT_Pint_ch / fT_Pn;
            }


            this.fI_Qss_an = 0;
            // Mode 2 gets no heating conversion factor. Every other mode indexes c_CEP with
            // Energie_ch − 1, so Energie_ch must be at least 1.
            switch (_donnees.Mode_production)
            {
                case 2:
                    this.fT_Cep_ch = 0;
                    break;
                default:
                    this.fT_Cep_ch = NoyauSorties.InstancePartagee.c_CEP[_donnees.Energie_ch - 1];
                    break;
            }

            // Only modes 2 and 3 get a cooling conversion factor. The code is at least 1 because
            // of the earlier substitution.
            switch (_donnees.Mode_production)
            {
                case 2:
                case 3:
                    this.fT_Cep_fr = NoyauSorties.InstancePartagee.c_CEP[_donnees.Energie_fr - 1];
                    break;
                default:
                    this.fT_Cep_fr = 0;
                    break;
            }

            this.fI_Energie_Primaire_ch_an = 0;
            this.fI_Energie_Primaire_ecs_an = 0;
            this.fI_Energie_Primaire_fr_an = 0;

            // For each record storage an alert 14 is raised when the generator is not an
            // accumulator but the storage type is above 4. The storage at the same index then
            // receives the current fT_RrecGen and initialises itself.
            for (int iv = 0; iv < _donnees.STOCKAGES_ECS.Count; iv++)
            {
                if (this.fT_Type_generateur != e_Type_Generateur.accumulateur_gaz
                    && _donnees.STOCKAGES_ECS.Item(iv).Type_stockage > 4)
                {
                    NoyauSorties.InstancePartagee.m_Flag_ALERTE(14);
                }

                this._stockagesECS[iv].fT_RrecGen = this.fT_RrecGen;
                this._stockagesECS[iv].m_Init();
            }
            this.fI_Energie_Primaire_aux = 0;
        }

        /// <summary>Occupation.</summary>
        /// <param name="T_occupation">Type d'occupation.</param>
        public void m_occupation(int T_occupation)
        {
            this.fT_occupation = T_occupation;

            // Each occupation type has ten bin weights that sum to 1. Any other type keeps the
            // previous array, which is ten zeros after construction.
            switch (this.fT_occupation)
            {
                case 1:
                    this.fT_coef_pond_ch = new double[]{
                        0.075, 0.2, 0.175, 0.125, 0.100, 0.075, 0.050, 0.025, 0.025, 0.150 };
                    break;
                case 2:
                    this.fT_coef_pond_ch = new double[]{
                        0.100, 0.2, 0.2, 0.15, 0.10, 0.075, 0.05, 0.025, 0.025, 0.075 };
                    break;
                case 3:
                    this.fT_coef_pond_ch = new double[]{
                        0.100, 0.25, 0.2, 0.15, 0.10, 0.100, 0.05, 0.025, 0.025, 0 };
                    break;
            }
        }

        /// <summary>
        /// Init au pas en cours.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            // The per-step auxiliary array is cleared first. m_Consommation_auxiliaire_Thermodyn
            // adds into it and copies it into the yearly total at the end of the step.
            for (int zn = 0; zn <= this.fI_Consommation_Qcirg_z.GetUpperBound(0); zn++)
            {
                for (int o = 0; o <= this.fI_Consommation_Qcirg_z.GetUpperBound(1); o++)
                {
                    this.fI_Consommation_Qcirg_z[zn, o] = 0;
                }
            }

            // The reusable share of rejected energy is restored to 0.8 at every step.
            this.ft_Ret = 0.8;

            // Per-step demands go back to zero. The caller refills them for the step before
            // m_perte_conso_Horaire.
            this.fI_puis_a_fournir_ch = 0;
            this.fI_puis_a_fournir_ecs = 0;
            this.fI_puis_a_fournir_fr = 0;
            this.fI_Qg_recuperable = 0;

            // Initialisation de la consommation énergétique.
            this.fI_consommation_ecs = 0;
            this.fI_consommation_fr = 0;
            this.fI_consommation_ch = 0;

            fI_Energie_Primaire_aux = 0;

            // These two storage-loss sums are also reset each step. m_perte_stockages_an rebuilds
            // them.
            this.fi_Qgw_ecs_an = 0;
            this.fI_Qgw_rec_an = 0;

            this.fi_conso_THERMODYN_fr = 0;
            this.fi_conso_THERMODYN_ch = 0;

            // Every storage resets its own per-step state too.
            foreach (NoyauStockageECS si in _stockagesECS)
            {
                si.m_INITIALISE_STOCKAGE_ECS_Pas_En_Cours();
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles.
        /// </summary>
        public void m_Sorties_an()
        {
            e_Mode_Production modeProduction = (e_Mode_Production)_donnees.Mode_production;

            // Heating results are sent for every mode that heats. Cooling and ECS results follow
            // their own modes, and auxiliaries are always sent.
            if (modeProduction == e_Mode_Production.chauff_ecs_cont ||
                modeProduction == e_Mode_Production.chauff_ecs_cont ||
                modeProduction == e_Mode_Production.chauff ||
                modeProduction == e_Mode_Production.chauff_refroid)
            {
                m_Sortie_chaud_an();
            }

            if (modeProduction == e_Mode_Production.chauff_refroid ||
                modeProduction == e_Mode_Production.refroid)
            {
                m_Sortie_refroid_an();
            }

            if (modeProduction == e_Mode_Production.chauff_ecs_cont ||
                modeProduction == e_Mode_Production.chauff_ecs_cont ||
                modeProduction == e_Mode_Production.ecs_cont ||
                modeProduction == e_Mode_Production.ecs_cont)
            {
                m_Sortie_ECS_an();
            }

            m_Sortie_Aux_an();
        }

        /// <summary>
        /// Gestion des sorties annuelles pour le CH.
        /// </summary>
        public void m_Sortie_chaud_an()
        {
            for (int bat = 0; bat <= fI_consommation_ch_z_an.GetUpperBound(0); bat++)
            {
                for (int zn = 0; zn <= fI_consommation_ch_z_an.GetUpperBound(1); zn++)
                {
                    // Category 0 stores heating consumption under the heating energy code
                    // (0-based). The building's synthesis receives the same amount.
                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(
                        bat,
                        zn,
                        0,
                        _donnees.Energie_ch - 1,
                        fI_consommation_ch_z_an[bat, zn]);

                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(
                        bat,
                        NoyauSorties.InstancePartagee.synt_conso_ch,
                        fI_consommation_ch_z_an[bat, zn]);

                }
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles pour le FR.
        /// </summary>
        public void m_Sortie_refroid_an()
        {
            for (int bat = 0; bat <= fI_consommation_fr_z_an.GetUpperBound(0); bat++)
            {
                for (int zn = 0; zn <= fI_consommation_fr_z_an.GetUpperBound(1); zn++)
                {
                    // Category 1 stores cooling under the cooling energy code.
                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(
                        bat,
                        zn,
                        1,
                        _donnees.Energie_fr - 1,
                        fI_consommation_fr_z_an[bat, zn]
                        );

                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(bat, NoyauSorties.InstancePartagee.synt_conso_fr, fI_consommation_fr_z_an[bat, zn]);
                }
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles pour l'ECS.
        /// </summary>
        public void m_Sortie_ECS_an()
        {
            for (int bat = 0; bat <= fI_consommation_ecs_z_an.GetUpperBound(0); bat++)
            {
                for (int zn = 0; zn <= fI_consommation_ecs_z_an.GetUpperBound(1); zn++)
                {
                    // Category 2 stores ECS under the heating energy code, since ECS shares the
                    // generator's fuel.
                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(
                        bat,
                        zn,
                        2,
                        _donnees.Energie_ch - 1,
                        fI_consommation_ecs_z_an[bat, zn]
                        );

                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(bat, NoyauSorties.InstancePartagee.synt_conso_ecs, fI_consommation_ecs_z_an[bat, zn]);
                }
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles pour les auxiliaires.
        /// </summary>
        void m_Sortie_Aux_an()
        {
            for (int bat = 0; bat <= fI_consommation_ecs_z_an.GetUpperBound(0); bat++)
            {
                for (int zn = 0; zn <= fI_consommation_ecs_z_an.GetUpperBound(1); zn++)
                {
                    // Category 4 stores the yearly auxiliary electricity under energy index 0. The
                    // loop takes its bounds from the ECS array, which has the same nbat × nbZone
                    // shape.
                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(
                        bat,
                        zn,
                        4,
                        0,
                        fI_Consommation_Qcirg_z_an[bat, zn]
                        );

                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(bat, NoyauSorties.InstancePartagee.synt_conso_aux_generation, fI_Consommation_Qcirg_z_an[bat, zn]);
                }
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles pour le réseau de chaleur/froid.
        /// </summary>
        public void m_Consommation_Energie_reseau_chaleur_an()
        {
            // The yearly network loss fI_Qss_an is split between heating and ECS by their share of
            // total demand. Each part is then spread over cells by cell share. With no demand at
            // all, the consumption arrays are left as they were.
            double zs_total = NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an) + NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an);
            if (zs_total > 0)
            {
                double new_part_ch = NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an) / zs_total;
                double new_part_ecs = NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an) / zs_total;

                if (fT_is_CH)
                {
                    double zs_ch = NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an);
                    if (zs_ch > 0)
                    {
                        for (int ik = 0; ik <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); ik++)
                        {
                            for (int orientation = 0; orientation <= fI_puis_a_fournir_ch_z_an.GetUpperBound(1); orientation++)
                            {
                                // Consumption is demand plus loss share. Example: heating 600, ECS
                                // 400, loss 50 give heating 30; a cell with 300 of 600 gets 300 +
                                // 15 = 315.
                                this.fI_consommation_ch_z_an[ik, orientation] =
                                    fI_puis_a_fournir_ch_z_an[ik, orientation] +
                                    fI_Qss_an * new_part_ch * fI_puis_a_fournir_ch_z_an[ik, orientation] / zs_ch;
                            }
                        }
                    }
                }
                if (fT_is_ECS)
                {
                    double zs_ecs = NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an);
                    if (zs_ecs > 0)
                    {
                        for (int ik = 0; ik <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(0); ik++)
                        {
                            for (int orientation = 0; orientation <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(1); orientation++)
                            {
                                this.fI_consommation_ecs_z_an[ik, orientation] = fI_puis_a_fournir_ecs_z_an[ik, orientation] +
                                    fI_Qss_an * new_part_ecs * fI_puis_a_fournir_ecs_z_an[ik, orientation] / zs_ecs;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gestion des sorties annuelles pour le réseau de froid.
        /// </summary>
        public void m_Consommation_Energie_reseau_refroidissement_an()
        {
            for (int ik = 0; ik <= fI_puis_a_fournir_fr_z_an.GetUpperBound(0); ik++)
            {
                for (int orientation = 0; orientation <= fI_puis_a_fournir_fr_z_an.GetUpperBound(1); orientation++)
                {
                    // Cooling networks carry no secondary loss here, so consumption equals demand.
                    this.fI_consommation_fr_z_an[ik, orientation] = fI_puis_a_fournir_fr_z_an[ik, orientation];
                }
            }
        }

        /// <summary>
        /// Calcule la consommation du gaz, fioul ou electricité annuelle.
        /// </summary>
        /// <param name="durecs">Durée ECS annuelle.</param>
        /// <param name="priorite">Priorité lors de la besoin énergétique.</param>
        public void m_Consommation_gaz_fioul_liquide_an(int durecs, int priorite)
        {
            // ECS is handled before heating. The sub-type 3 Joule generator has efficiency 1;
            // every other generator computes its ECS efficiency from the ECS duration.
            if (this.fT_is_ECS)
            {
                if (this.fT_Type_generateur == e_Type_Generateur.effet_joule && this.fT_Spe_Type_Generateur == 3)
                {
                    this.fT_Rconv_ECS = 1;
                }
                else
                {
                    this.m_Rendement_generation_ECS_an(durecs);
                }

                this.m_Consommation_gaz_fioul_liquide_ECS_an();
            }

            if (this.fT_is_CH)
            {
                // The sub-type 2 Joule generator has efficiency 1. Its standby loss is added
                // separately in m_Consommation_gaz_fioul_liquide_CH_an.
                if (fT_Type_generateur == e_Type_Generateur.effet_joule && this.fT_Spe_Type_Generateur == 2)
                {
                    this.fT_Rconv_CH = 1;
                }
                else
                {
                    this.m_Rendement_generation_CH_an(priorite);
                }

                this.m_Consommation_gaz_fioul_liquide_CH_an();
            }
        }

        /// <summary>
        /// Calcule la consommation du gaz, fioul ou electricité pour l'ECS.
        /// </summary>
        public void m_Consommation_gaz_fioul_liquide_ECS_an()
        {
            for (int bt = 0; bt <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(0); bt++)
            {
                for (int zn = 0; zn <= fI_puis_a_fournir_ecs_z_an.GetUpperBound(1); zn++)
                {
                    // ECS consumption is demand / efficiency plus the cell's storage losses. A
                    // zero efficiency, which happens with no ECS demand, leaves only the storage
                    // losses.
                    if (this.fT_Rconv_ECS > 0)
                    {
                        fI_consommation_ecs_z_an[bt, zn] = (fI_puis_a_fournir_ecs_z_an[bt, zn] / this.fT_Rconv_ECS) + this.fi_Qgw_ecs_Z_an[bt, zn];
                    }
                    else
                    {
                        fI_consommation_ecs_z_an[bt, zn] = this.fi_Qgw_ecs_Z_an[bt, zn];
                    }
                }
            }
        }

        /// <summary>
        /// Calcule la consommation du gaz, fioul ou electricité pour le chauffage.
        /// </summary>
        public void m_Consommation_gaz_fioul_liquide_CH_an()
        {
            // Holds each cell's share of the yearly Joule loss. It stays zero for every other
            // generator type.
            double[,] conso_QIV_bat_en_ECS_an = new double[
                fI_puis_a_fournir_ch_z_an.GetUpperBound(0) + 1, fI_puis_a_fournir_ch_z_an.GetUpperBound(1) + 1];

            if (this.fT_Type_generateur == e_Type_Generateur.effet_joule && this.fT_Spe_Type_Generateur == 2)
            {
                for (int bt = 0; bt <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); bt++)
                {
                    for (int zn = 0; zn <= fI_puis_a_fournir_ch_z_an.GetUpperBound(1); zn++)
                    {
                        if (NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an) > 0)
                        {
                            // The yearly Joule loss fi_Qq_an is spread by cell share and reported
                            // as total generator loss. Example: loss 20, cell 300 of 600 give 10.
                            conso_QIV_bat_en_ECS_an[bt, zn] = this.fi_Qq_an *
                                fI_puis_a_fournir_ch_z_an[bt, zn] / NoyauAides.SommeMatrice(fI_puis_a_fournir_ch_z_an);
                            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(
                                bt,
                                NoyauSorties.InstancePartagee.synt_perte_totale_gene,
                                conso_QIV_bat_en_ECS_an[bt, zn]);
                        }
                    }
                }



            }
            for (int bt = 0; bt <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); bt++)
            {
                for (int zn = 0; zn <= fI_puis_a_fournir_ch_z_an.GetUpperBound(1); zn++)
                {
                    if (fT_Rconv_CH > 0)
                    {
                        if (fT_Type_generateur ==
                            e_Type_Generateur.effet_joule && fT_Spe_Type_Generateur == 2)
                        {
                            // For that generator the cell's loss share is added before dividing by
                            // efficiency. Example: (10 + 300) / 1 = 310.
                            this.fI_consommation_ch_z_an[bt, zn] =
                                (conso_QIV_bat_en_ECS_an[bt, zn] + fI_puis_a_fournir_ch_z_an[bt, zn]) / this.fT_Rconv_CH;
                        }
                        else
                        {
                            fI_consommation_ch_z_an[bt, zn] = fI_puis_a_fournir_ch_z_an[bt, zn] / this.fT_Rconv_CH;
                        }
                    }
                    else
                    {
                        // A non-positive heating efficiency gives zero heating consumption.
                        fI_consommation_ch_z_an[bt, zn] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Calcule la consommation énergie primaire du gaz, fioul ou electricité.
        /// </summary>
        public void m_calcul_Energie_primaire_an()
        {
            // ECS uses the heating conversion factor because it burns the same energy. Example:
            // 1000 kWh × 2.58 = 2580.
            fI_Energie_Primaire_ecs_an = NoyauAides.SommeMatrice(fI_consommation_ecs_z_an) * fT_Cep_ch;
            fI_Energie_Primaire_ch_an = NoyauAides.SommeMatrice(fI_consommation_ch_z_an) * fT_Cep_ch;
            fI_Energie_Primaire_fr_an = NoyauAides.SommeMatrice(fI_consommation_fr_z_an) * fT_Cep_fr;
        }

        /// <summary>
        /// Calcule la consommation énergie primaire de l'effet joule.
        /// </summary>
        public void m_Consommation_Energie_primaire_effet_joule_an()
        {
            for (int bt = 0; bt <= this.fi_puis_a_fournir_ch_z.GetUpperBound(0); bt++)
            {
                for (int zn = 0; zn <= this.fi_puis_a_fournir_ch_z.GetUpperBound(1); zn++)
                {
                    // Joule heating consumption equals demand. Primary energy uses the fixed
                    // electricity factor instead of fT_Cep_ch.
                    this.fI_consommation_ch_z_an[bt, zn] = this.fI_puis_a_fournir_ch_z_an[bt, zn];
                }
            }
            fI_Energie_Primaire_ch_an = NoyauAides.SommeMatrice(fI_consommation_ch_z_an) * NoyauConstantes.CEP_ELEC;
        }


        /// <summary>
        /// Raz des valeurs du générateur.
        /// </summary>
        public void Clear()
        {
            // Scalars and flags return to zero. The allocated arrays keep their contents and size.
            this.ft_Impact_air_eau_ext_ch = 0;
            this.ft_Impact_air_eau_ext_fr = 0;
            this.ft_COP_Saisonnier = 0;
            this.fT_plancher = 0;
            this.ft_Ret = 0;
            this.fT_Cep_ch = 0;
            this.fT_Cep_fr = 0;
            this.fT_RrecGen = 0;
            this.fI_Tmin = 0;
            this.fT_Pn = 0;
            this.fT_Pn_fr = 0;
            this.fT_Pcirg = 0;
            // The record's unit count becomes 0, so results scaled by it are zero until the record
            // is set again. Methods that divide by it then divide by zero.
            this._donnees.Nb_identique = 0;
            this.fT_Type_generateur = 0;
            this.fT_Spe_Type_Generateur = 0;
            this.fT_Twhg = 0;
            this.fI_Qgw_rec_an = 0;
            this.fi_Qgw_ecs_an = 0;
            this.fi_Qgw_recupere_an = 0;

            this.fI_puis_a_fournir_fr = 0;
            this.fI_puis_a_fournir_ch = 0;
            this.fI_puis_a_fournir_ecs = 0;
            this.fI_consommation_ecs = 0;
            this.fI_consommation_ch = 0;
            this.fI_consommation_fr = 0;
            this.fI_QPx = 0;
            this.fI_Qpar = 0;
            this.fI_Qg_recuperable = 0;
            this.fi_Qg = 0;
            this.fi_conso_generateur = 0;
            this.fI_Energie_Primaire_ecs_an = 0;
            this.fI_Energie_Primaire_ch_an = 0;
            this.fI_Energie_Primaire_fr_an = 0;
            this.fI_Energie_Primaire_aux = 0;
            this.fI_ECS_Qw_generateur_an = 0;
            this.fI_ECS_Qdw_generateur_an = 0;
            this.fI_ECS_Qdwrec_generateur_an = 0;
            this.fI_ECS_Qgw_generateur_an = 0;
            this.fI_ECS_Qgwrec_generateur_an = 0;
            this.fT_Ccop = 0;
            this.fT_CEER = 0;
            this.fi_conso_THERMODYN_ch = 0;
            this.fi_conso_THERMODYN_fr = 0;
            this.fi_COP_corr = 0;
            this.fi_EER_corr = 0;
            this.fT_Dss = 0;
            this.fT_Tprs = 0;
            this.fT_Bss = 0;
            this.fT_regul_ch = 0;
            this.fT_eau_ch = 0;
            this.fT_cop_p3 = 0;
            this.fT_is_PACBE = false;
            this.fT_is_DRV = false;
            this.fT_is_FRIGO = false;
            this.fi_PACBE_reste_fournir_ch = 0;
            this.fi_PACBE_reste_fournir_fr = 0;
            this.fi_Puiss_ecrete_PACBE_ch = 0;
            // Each storage clears its own state as well.
            foreach (NoyauStockageECS si in this._stockagesECS)
            {
                si.Clear();
            }
        }

        /// <summary>
        /// Calcule le Rendement du générateur pour l'ECS.
        /// </summary>
        /// <param name="T_duree_ecs">Durée ECS annuelle .</param>
        /// <returns>Rendement du générateur pour l'ECS.</returns>
        public double m_Rendement_generation_ECS_an(int T_duree_ecs)
        {
            // ECS demand per identical unit, since the loss terms below are per unit.
            double zs_ecs = NoyauAides.SommeMatrice(fI_puis_a_fournir_ecs_z_an) / this._donnees.Nb_identique;
            switch (this.fT_Type_generateur)
            {
                // Wood boilers and gas water heaters use QP0 as measured. Other families correct
                // it to the ECS temperature: QP0 × ((T − 20) / 30)^1.25 / Rpn, with T 50 for
                // instantaneous and 70 otherwise. Example: QP0 0.2, T 70, Rpn 0.9 give about 0.42.
                case e_Type_Generateur.chaudieres_bois:
                    this.fT_Qp0_corr = this.fT_QP0;
                    break;
                case e_Type_Generateur.chauffe_eau_gaz:
                    this.fT_Qp0_corr = this.fT_QP0;
                    break;
                case e_Type_Generateur.accumulateur_gaz:
                default:
                    double fN_Tmin;
                    if (_donnees.instantannee == 1)
                    {
                        fN_Tmin = 50;
                    }
                    else
                    {
                        fN_Tmin = 70;
                    }
                    this.fT_Qp0_corr = this.fT_QP0 * Math.Pow((fN_Tmin - 20) / 30, 1.25) / this.fT_Rpn;
                    break;
            }

            double rend_conv;
            if (zs_ecs > 0)
            {
                if (this.fT_is_CH)
                {
                    if (_donnees.Maintenu == 1)
                    {
                        // Efficiency = 1 / (1 / Rpn + standby hours × loss / demand + idle hours ×
                        // Pv / demand). Combined heating units count half the standby power.
                        // Example: Rpn 0.9, loss 0.42 over 8760 h, demand 10000, Pv 0 give 1 /
                        // 1.48 ≈ 0.68.
                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            this.fT_Qp0_corr * (8760 - this.fT_duree_vacances_max_an) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * 0.5 * this.fT_Pv / zs_ecs);
                    }
                    else
                    {
                        // Without maintenance, standby counts only over the ECS hours outside
                        // holidays.
                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            this.fT_Qp0_corr * (T_duree_ecs - this.fT_duree_vacances_usage) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * 0.5 * this.fT_Pv / zs_ecs);
                    }
                }
                else if (this.fT_Type_generateur == e_Type_Generateur.accumulateur_gaz)
                {
                    if (_donnees.Maintenu == 1)
                    {
                        // Accumulators add the yearly storage losses from m_perte_stockages_an, so
                        // that method must run first. Both maintenance cases use the same formula.
                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            (this.fT_Qp0_corr * (8760 - this.fT_duree_vacances_max_an) + this.fi_Qgw_ecs_an) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * this.fT_Pv / zs_ecs);
                    }
                    else
                    {
                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            (this.fT_Qp0_corr * (8760 - this.fT_duree_vacances_max_an) + this.fi_Qgw_ecs_an) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * this.fT_Pv / zs_ecs);
                    }
                }
                else
                {
                    if (_donnees.Maintenu == 1)
                    {
                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            this.fT_Qp0_corr * (8760 - this.fT_duree_vacances_max_an) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * this.fT_Pv / zs_ecs);
                    }
                    else
                    {

                        rend_conv = 1 / (
                            1 / this.fT_Rpn +
                            this.fT_Qp0_corr * (T_duree_ecs - this.fT_duree_vacances_usage) / zs_ecs +
                            (8760 - T_duree_ecs - this.fT_duree_vacances_max_an + this.fT_duree_vacances_usage) * this.fT_Pv / zs_ecs);
                    }
                }
            }
            else
            {
                // Without ECS demand the efficiency is 0. The consumption step then counts storage
                // losses only.
                rend_conv = 0;
            }
            this.fT_Rconv_ECS = rend_conv;
            return rend_conv;
        }

        /// <summary>
        /// Calcule le Rendement du générateur pour le chauffage.
        /// </summary>
        /// <param name="priorite">Priorité de besoin énergétique.</param>
        public void m_Rendement_generation_CH_an(int priorite)
        {
            double fN_Qroup;
            double ft_Pveille_rw;
            double Pconso_dt;

            // Low-temperature and condensing boilers cycle below 15 % load. Others use their
            // intermediate-power ratio.
            if (this.fT_Basse_temperature || this.fT_Condensation)
            {
                this.fT_charge_min_rw = 0.15;
            }
            else
            {
                this.fT_charge_min_rw = fT_ratio_int;
            }

            // Standby loss is counted over 60 % of stop time when maintained, 30 % otherwise.
            if (_donnees.Maintenu == 1)
            {
                this.fT_duree_perte_arret = 0.6;
            }
            else
            {
                this.fT_duree_perte_arret = 0.3;
            }

            this.fT_charge_partielle_init_ch = new double[]{
                0.05, 0.15, 0.25, 0.35, 0.45, 0.55, 0.65, 0.75, 0.85, 0.95
            };

            double[] Charg_part_tab = new double[10];

            // A cascade takes its load rates and bin weights from arrays filled by the caller. It
            // overwrites the occupation weights.
            if (this.fT_is_cascade_GFL)
            {
                for (int i = 0; i < 10; i++)
                {
                    Charg_part_tab[i] = this.fT_TxCharg_ch[i];
                    this.fT_coef_pond_ch[i] = this.fT_R_generateur[i];
                }
            }
            else
            {
                // The first nine bins are divided by the oversizing ratio; the last stays at 0.95.
                // Example: Cdimref 1.5 turns 0.05 into 0.033 and 0.85 into 0.567.
                for (int i = 0; i < 9; i++)
                {
                    Charg_part_tab[i] = this.fT_charge_partielle_init_ch[i] / this.fT_Cdimref_ch;
                }
                Charg_part_tab[9] = this.fT_charge_partielle_init_ch[9];
            }

            double[] Temp_sortie_eau_cond = new double[10];
            for (int i = 0; i < 10; i++)
            {
                // Outlet temperature falls linearly with load from T100 toward 20 °C, scaled by
                // fT_Regulation and never below fI_Tmin. Example: T100 70, regulation 1, load 0.5
                // give 45; Tmin 50 gives 50.
                Temp_sortie_eau_cond[i] = Math.Max(fI_Tmin, fT_T100 - (1 - Charg_part_tab[i]) * this.fT_Regulation * (fT_T100 - 20));
            }

            double[] Pfourni_eau = new double[10];
            switch (this.fT_Type_generateur)
            {
                case e_Type_Generateur.chaudiere_gaz_fioul:
                    for (int i = 0; i < 10; i++)
                    {
                        // Gas/oil boilers get a temperature-corrected standby loss per bin. Other
                        // families keep QP0 flat.
                        Pfourni_eau[i] = this.fT_QP0 * Math.Pow((Temp_sortie_eau_cond[i] - 20) / 30, 1.25) / this.fT_Rpn;
                    }
                    break;
                case e_Type_Generateur.chaudieres_bois:
                    for (int i = 0; i < 10; i++)
                    {
                        Pfourni_eau[i] = this.fT_QP0;
                    }
                    break;

                default:
                    for (int i = 0; i < 10; i++)
                    {
                        Pfourni_eau[i] = this.fT_QP0;
                    }
                    break;
            }

            double[] R_generator_distrib_rw = new double[10];

            switch (this.fT_Type_generateur)
            {
                case e_Type_Generateur.chaudiere_gaz_fioul:
                    if (this.fT_Condensation)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            // Intermediate-load efficiency improves as the outlet temperature
                            // drops below the reference. Example: condensing, Rpint 0.95, 45 °C
                            // give 0.95 − 0.024 = 0.926.
                            R_generator_distrib_rw[i] = _donnees.Rpint + 0.002 * (33 - Temp_sortie_eau_cond[i]);
                        }
                    }
                    else if (this.fT_Basse_temperature)
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            R_generator_distrib_rw[i] = _donnees.Rpint + 0.001 * (40 - Temp_sortie_eau_cond[i]);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 10; i++)
                        {
                            R_generator_distrib_rw[i] = _donnees.Rpint + 0.001 * (50 - Temp_sortie_eau_cond[i]);
                        }
                    }
                    break;
                case e_Type_Generateur.tubes_panneaux_radiants:
                case e_Type_Generateur.radiateurs_gaz:
                    // Radiant tubes and gas radiators derive one efficiency from the standby share
                    // of QP0 + Pn. Example: QP0 1, Pn 19 give Rpn / 1.117.
                    double g1 = fT_QP0 / (fT_QP0 + fT_Pn);

                    for (int i = 0; i < 10; i++)
                    {
                        R_generator_distrib_rw[i] = fT_Rpn / (1 + g1 * 2.3333333333333335);
                    }
                    break;

                case e_Type_Generateur.air_chaud_gaz:
                default:
                    for (int i = 0; i < 10; i++)
                    {
                        R_generator_distrib_rw[i] = _donnees.Rpint;
                    }
                    break;
            }

            double[] Portee_nomi = new double[10];
            for (int i = 0; i < 10; i++)
            {
                // Losses at intermediate power, (1 − R) × Pint / R. Example: R 0.926, Pint 12 give
                // about 0.96.
                Portee_nomi[i] = (1 - R_generator_distrib_rw[i]) * fT_Pint_ch / R_generator_distrib_rw[i];
            }

            double[] R_distrib_rw_elec = new double[10];
            if (this.fT_Type_generateur == e_Type_Generateur.chaudiere_gaz_fioul)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Full-load efficiency for gas/oil adds 0.001 per degree below 70.
                    R_distrib_rw_elec[i] = this.fT_Rpn + 0.001 * (70 - Temp_sortie_eau_cond[i]);
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    R_distrib_rw_elec[i] = this.fT_Rpn;
                }
            }

            double[] Portee_nomi_elec = new double[10];
            for (int i = 0; i < 10; i++)
            {
                Portee_nomi_elec[i] = (1 - R_distrib_rw_elec[i]) * _donnees.Pnom / R_distrib_rw_elec[i];
            }

            double[] Portee_min = new double[10];
            if (this.fT_Type_generateur != e_Type_Generateur.radiateurs_gaz &&
               this.fT_Type_generateur != e_Type_Generateur.tubes_panneaux_radiants)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Minimum-load losses scale the intermediate losses by charge_min / ratio_int.
                    // Radiant types skip this and keep zeros.
                    Portee_min[i] = Portee_nomi[i] * this.fT_charge_min_rw / this.fT_ratio_int;
                }
            }

            double[] Preel_rw = new double[10];
            for (int i = 0; i < 10; i++)
            {
                // Actual output per bin is the load rate times nominal power.
                Preel_rw[i] = Charg_part_tab[i] * _donnees.Pnom;
            }

            double[] Phelp = new double[10];
            if (this.fT_Type_generateur == e_Type_Generateur.radiateurs_gaz ||
               this.fT_Type_generateur == e_Type_Generateur.tubes_panneaux_radiants)
            {
                for (int i = 0; i < 10; i++)
                {
                    // Radiant types add a fixed proportion of output as losses, multiplied by
                    // fT_maj and floored at zero.
                    Phelp[i] = this.fT_maj * (1 - this.fT_Rpn) * Preel_rw[i] / this.fT_Rpn;
                    if (Phelp[i] < 0)
                    {
                        Phelp[i] = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    // Losses are interpolated in three regimes: below minimum load (from a QP0
                    // share toward Portee_min, using 15 % of it under 30 % load), between minimum
                    // and intermediate load, and from intermediate toward nominal.
                    if (Charg_part_tab[i] < this.fT_charge_min_rw)
                    {
                        if (Charg_part_tab[i] < 0.3)
                        {
                            Phelp[i] = 0.15 * Pfourni_eau[i] +
                                Charg_part_tab[i] * (Portee_min[i] - 0.15 * Pfourni_eau[i]) / this.fT_charge_min_rw;
                        }
                        else
                        {
                            Phelp[i] = Pfourni_eau[i] +
                                Charg_part_tab[i] * (Portee_min[i] - Pfourni_eau[i]) / this.fT_charge_min_rw;
                        }
                    }
                    else if (Charg_part_tab[i] < this.fT_ratio_int)
                    {
                        Phelp[i] = Portee_min[i] + (Portee_nomi[i] - Portee_min[i]) * (Charg_part_tab[i] - this.fT_charge_min_rw) / (this.fT_ratio_int - this.fT_charge_min_rw);
                    }
                    else
                    {
                        Phelp[i] = Portee_nomi_elec[i];
                        Phelp[i] = Phelp[i] - Portee_nomi[i];
                        Phelp[i] = Phelp[i] * (Charg_part_tab[i] - this.fT_ratio_int);
                        Phelp[i] = Phelp[i] / (1 - this.fT_ratio_int);
                        Phelp[i] = Phelp[i] + Portee_nomi[i];
                    }
                }
            }
            double[] Pcons_ch = new double[10];

            for (int i = 0; i < 10; i++)
            {
                if (Preel_rw[i] == 0)
                {
                    Pcons_ch[i] = 0;
                }
                else
                {
                    // Relative consumption per bin, (output + losses) / output. Zero-output bins
                    // give 0.
                    Pcons_ch[i] = (Preel_rw[i] + Phelp[i]) / Preel_rw[i];
                }
            }

            this.fT_Pfournie_ponderee_ch = new double[10];
            for (int i = 0; i < 10; i++)
            {
                // Output per bin weighted by the bin's share of operating time.
                this.fT_Pfournie_ponderee_ch[i] = _donnees.Pnom * Charg_part_tab[i] * this.fT_coef_pond_ch[i];
            }

            this.fT_Pconso_pondere_fonctionnement_ch = new double[10];
            for (int i = 0; i < 10; i++)
            {
                this.fT_Pconso_pondere_fonctionnement_ch[i] = this.fT_Pfournie_ponderee_ch[i] * Pcons_ch[i];
            }

            double Pfournie = 0;
            for (int i = 0; i < 10; i++)
            {
                Pfournie += this.fT_Pfournie_ponderee_ch[i];
            }

            double Pconso_fonctionnement = 0;
            for (int i = 0; i < 10; i++)
            {
                Pconso_fonctionnement += this.fT_Pconso_pondere_fonctionnement_ch[i];
            }

            // A generator maintained for ECS already pays its standby in the ECS efficiency, so
            // heating counts none. Otherwise gas/oil correct QP0 to Tmin.
            if (_donnees.Maintenu == 1 && this.fT_is_ECS)
            {
                fN_Qroup = 0;
            }
            else
            {
                if (this.fT_Type_generateur == e_Type_Generateur.chaudiere_gaz_fioul)
                {
                    fN_Qroup = this.fT_QP0 / this.fT_Rpn * Math.Pow((fI_Tmin - 20) / 30, 1.25);
                }
                else
                {
                    fN_Qroup = this.fT_QP0;
                }
            }

            ft_Pveille_rw = fN_Qroup * this.fT_duree_perte_arret;


            // Heating efficiency = weighted output / (weighted consumption + 15 % of standby +
            // Pv). The maintained-ECS case has no standby term. Example: output 100, consumption
            // 110, standby 2, Pv 0 give 100 / 110.3 ≈ 0.907.
            Pconso_dt = Pconso_fonctionnement;
            if (this.fT_is_ECS)
            {
                if (_donnees.Maintenu == 1)
                {
                    if (Pconso_dt + fT_Pv != 0)
                    {
                        this.fT_Rconv_CH = Pfournie / (Pconso_dt + fT_Pv);
                    }
                    else
                    {
                        this.fT_Rconv_CH = 0;
                    }
                }
                else
                {
                    if (Pconso_dt + ft_Pveille_rw + 1 * fT_Pv != 0)
                    {
                        this.fT_Rconv_CH = Pfournie / (Pconso_dt + 0.15 * ft_Pveille_rw + 1 * fT_Pv);
                    }
                    else
                    {
                        this.fT_Rconv_CH = 0;
                    }
                }
            }
            else
            {
                if (_donnees.Maintenu == 1)
                {
                    if (Pconso_dt + ft_Pveille_rw + 1 * fT_Pv != 0)
                    {
                        this.fT_Rconv_CH = Pfournie / (Pconso_dt + 0.15 * ft_Pveille_rw + 1 * fT_Pv);
                    }
                    else
                    {
                        this.fT_Rconv_CH = 0;
                    }
                }
                else
                {
                    if (Pconso_dt + ft_Pveille_rw + 1 * fT_Pv != 0)
                    {
                        this.fT_Rconv_CH = Pfournie / (Pconso_dt + 0.15 * ft_Pveille_rw + 1 * fT_Pv);
                    }
                    else
                    {
                        this.fT_Rconv_CH = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Correctif du ratio de récupération.
        /// </summary>
        public void m_Correctif_ratio_recuperation_an()
        {
            // Yearly heating and cooling demands are multiplied in place by each building's
            // recovery ratio. Each call multiplies again. Example: 0.9 applied twice gives 0.81.
            for (int ik = 0; ik <= fI_puis_a_fournir_ch_z_an.GetUpperBound(0); ik++)
            {
                for (int orientation = 0; orientation <= fI_puis_a_fournir_ch_z_an.GetUpperBound(1); orientation++)
                {
                    fI_puis_a_fournir_ch_z_an[ik, orientation] = fI_puis_a_fournir_ch_z_an[ik, orientation] * fi_R_recuperes_ch_B_an[ik];
                    fI_puis_a_fournir_fr_z_an[ik, orientation] = fI_puis_a_fournir_fr_z_an[ik, orientation] * fi_R_recuperes_fr_B_an[ik];
                }
            }
        }


    }
}
