/*
 * Splits the heating, cooling and domestic hot water (ECS) loads of several buildings and zones
 * over a list of generators. At each time step it tracks intermediate-network distribution losses,
 * solar contributions and power clipping, and over the period it accumulates annual consumptions
 * and losses. m_Init sizes every per-building/per-zone array to nb × the largest zone count, then
 * m_init_ch_fr_ecs derives surface keys and m_init_cascade_ch derives the part-load shares of a
 * heating cascade. Each step then runs m_INIT_Pas_En_Cours to reset step values,
 * m_Energie_a_fournir to build per-zone demand keys, and
 * m_charge_perte_consommation_de_la_generation to allocate demand to generators and report to the
 * shared NoyauSorties instance. Keys, flags, the clipped power and a clipping counter are fields
 * that carry from one step to the next, and generator 0 is treated apart when it is a PACBE, FRIGO
 * or direct-Joule generator.
 */
using System;
using System.Linq;
using ThCEx.Moteur;
using ThCEx.Parametres;
using THCEX;


namespace ThCEx.Noyau
{
    /// <summary>
    /// Aggregates one generation set: it owns the generator list, the solar systems and an optional
    /// intermediate water network, and holds the per-building/per-zone arrays that carry demand,
    /// losses and keys between the setup, per-step and annual methods.
    /// </summary>
    class NoyauGeneration
    {
        /// <summary>
        /// Input record for this generation; its id, Ind_VC_HVC, Type_gestion, Gestion_Temperature
        /// and SOLAIRES_SYSTEMES drive the branches below.
        /// </summary>
        private THCEX_GENERATION _donnees;
        private NoyauReseauEauInter _reseauEauInter;
        private NoyauSolaireSystemsListe _systemesSolaires;
        private NoyauGenerateursListe _generateurs;
        /// <summary>
        /// Ratio of total nominal heating power to the summed PCC100 values, set in
        /// m_init_cascade_ch and copied to every cascade generator; it stays 0 when that sum is not
        /// positive.
        /// </summary>
        private double fT_CdimRef;
        /// <summary>
        /// Sum of fT_Pn_fr × Nb_identique over cooling generators, set once in m_Init and used as
        /// the denominator of proportional cooling shares and as the threshold for
        /// fi_Depassement_froid.
        /// </summary>
        private double fT_Pnom_totale_fr;
        /// <summary>
        /// Sum of fT_Pn × Nb_identique over heating generators; set in m_Init and recomputed each
        /// step in m_INIT_Pas_En_Cours from the generators whose Mode_production is a heating mode.
        /// </summary>
        private double fT_Pnom_totale_ch;
        private double fT_PCC100_Total_ch;
        private int fT_NB_Bat;
        private double fT_surf_ch_tot;
        private double fT_surf_fr_tot;
        /// <summary>
        /// Highest minimum temperature found over the generators, floored at 20 in
        /// m_Calcul_la_temperature_de_fonctionnement_de_la_génération_fin.
        /// </summary>
        private double fT_Tmin;
        /// <summary>
        /// Set in m_Init when solar system 0 is of Systeme 4 and a direct-Joule generator
        /// (effet_joule, subtype 1) exists; it suppresses ft_flag_direct_joule and the heating
        /// clipping block.
        /// </summary>
        private bool ft_is_PLANCHER_APPOINT_ELEC;
        /// <summary>
        /// Step accumulations of auxiliary consumption, primary energy, recovered, generation and
        /// storage losses; zeroed in m_INIT_Pas_En_Cours and filled in
        /// m_charge_perte_consommation_de_la_generation.
        /// </summary>
        private double fI_consommation_generation_Aux;
        private double fI_Energie_primaire_generation_Aux;
        private double fI_perte_recuperee;
        private double fI_perte_generation;
        private double fI_perte_stockages;
        /// <summary>
        /// Per [building, zone] arrays sized in m_Init; recovered losses are assigned each step,
        /// while storage losses are added to step after step.
        /// </summary>
        private double[,] fI_Qrecuperee_generation_an;
        private double[,] fI_Perte_totale_generation;
        private double[,] fI_Perte_totale_paroi_generateurs;
        private double[,] fI_Perte_totale_stockages_generateurs_an;
        private double[,] fI_conso_generation_ch;
        private double[,] fI_conso_generation_fr;
        private double[,] fI_conso_generation_aux;
        private double[,] fI_conso_generation_part_fr_Latent;
        /// <summary>
        /// Generation water temperature derived in the temperature method and copied to each
        /// generator's fT_T100 and fT_Twhg.
        /// </summary>
        private double fI_Twhg;
        /// <summary>
        /// Step totals of heating and cooling power to supply over all buildings and zones; they
        /// are the denominators of the demand keys fI_Cle_Bat_ch and fI_Cle_Bat_fr.
        /// </summary>
        private double fI_puis_a_fournir_Total_ch;
        private double fI_puis_a_fournir_Total_fr;
        /// <summary>
        /// 1 when the previous call of m_charge_perte_consommation_de_la_generation found any
        /// demand or clipped power, 0 otherwise; the temperature method uses it to choose a
        /// regulated temperature or a flat 20.
        /// </summary>
        private int fI_flag_marche;
        /// <summary>
        /// Month whose solar results were last computed; m_Init sets it to 1 and
        /// m_charge_perte_consommation_de_la_generation advances it after each call to
        /// m_Apport_solaire.
        /// </summary>
        private int fI_mois_1;
        /// <summary>
        /// Solar coverage fractions for ECS and heating: m_Init seeds them with 0.2 or 0, then
        /// m_Apport_solaire replaces them with the solar system's monthly results.
        /// </summary>
        private double fI_solaire_Fecs;
        private double fI_solaire_Fch;
        /// <summary>
        /// Solar losses and auxiliary values in power per step: monthly results from the solar
        /// system divided by 1000 and by the hours of the month in m_Apport_solaire.
        /// </summary>
        private double fI_solaire_ecs_Qdwsa;
        private double fI_solaire_ecs_Qgw;
        private double fI_solaire_ecs_Qgw_rec;
        private double fI_solaire_Cax;
        private double fI_fournie_par_solaire_ch;
        private double fI_fournie_par_solaire_ecs;
        /// <summary>
        /// Heating power above the nominal total that was cut at the previous step; it is added
        /// back to the demand at the next step.
        /// </summary>
        private double fi_Puiss_ecrete_ch;
        private double fi_Puiss_ecrete_fr;
        /// <summary>
        /// Countdown of steps set to 4 when fI_flag_phase_max_ch is 2; while it is above 0,
        /// clipping raises no alert.
        /// </summary>
        private int fi_Duree_max_ch;
        /// <summary>
        /// Monthly sums (index month−1) of heating and ECS demand before solar reduction;
        /// m_Apport_solaire hands them to the solar system, scaled by 1000.
        /// </summary>
        private double[] fI_puis_a_fournir_Total_ch_mois;
        private double[] fI_puis_a_fournir_Total_ecs_mois;
        /// <summary>
        /// Each zone's share of the step's total heating demand; it sums to 1 over all zones when
        /// fI_Flag_bat_ch is 1 and is all zeros otherwise.
        /// </summary>
        private double[,] fI_Cle_Bat_ch;
        /// <summary>
        /// 1 when the step's total heating demand is positive; it selects demand keys over surface
        /// keys and takes part in the denominator of
        /// m_Reattribution_Par_Batiment_generateur_autres.
        /// </summary>
        private int fI_Flag_bat_ch;
        private double[,] fI_Cle_Bat_fr;
        private int fI_Flag_bat_fr;
        /// <summary>
        /// Each zone's share of the total cooled or heated surface, computed once in
        /// m_init_ch_fr_ecs; it is the fallback key when a step has no demand.
        /// </summary>
        private double[,] fI_Cle_Zone_Surf_fr;
        private double[,] fI_Cle_Zone_Surf_ch;
        /// <summary>
        /// Reference to either the demand keys or the surface keys, chosen each step and passed to
        /// every generator's m_perte_conso_Horaire; it is the same array object, not a copy.
        /// </summary>
        private double[,] fi_cle_pac_ch;
        private double[,] fi_cle_pac_fr;
        private double[,] fI_En_a_fournir_ch;
        private double[,] fI_En_a_fournir_fr;
        private double[,] fI_En_a_fournir_fr_Latent;
        private bool fi_Depassement_froid;
        /// <summary>
        /// Heating and ECS totals saved after adding back the clipped power and before the solar
        /// reduction; they feed the monthly sums and the solar-supplied amounts.
        /// </summary>
        private double fi_puis_a_fournir_Total_init_ecs;
        private double fi_puis_a_fournir_Total_init_ch;
        /// <summary>
        /// Per-zone PCC100 values summed into fT_PCC100_Total_ch by m_init_cascade_ch; they are
        /// allocated in m_Init_reseau and filled from outside this class.
        /// </summary>
        public double[,] fi_PCC100_partiel;
        public double[,] fi_Q_recuperable;
        public double[,] fI_Surface_ch;
        public double[,] fI_Surface_fr;
        public double[,] fI_Platent;
        /// <summary>
        /// Required energies per [building, zone] for the current step; this class only zeroes them
        /// in m_INIT_Pas_En_Cours and reads them, so their values must be written by callers before
        /// m_Energie_a_fournir runs.
        /// </summary>
        public double[,] fI_En_Requis_ch;
        public double[,] fI_En_Requis_fr;
        public double[,] fI_En_Requis_fr_Latent;
        public double[,] fI_En_Requis_CTA_ch;
        public double[,] fI_En_Requis_CTA_fr;
        public double[,] fI_En_Requis_fr_CTA_latent;
        /// <summary>
        /// Per-zone distribution losses and circulator auxiliaries; m_Energie_a_fournir adds the
        /// intermediate network's share to them, weighted by surface.
        /// </summary>
        public double[,] fI_Pdis_perdu_ch;
        public double[,] fI_Pdis_recuperable_ch;
        public double[,] fI_Caux_Circ_ch;
        public double[,] fI_Pdis_perdu_fr;
        public double[,] fI_Pdis_recuperable_fr;
        public double[,] fI_Caux_Circ_fr;
        /// <summary>
        /// Highest supply temperature and lowest return temperature of the heating network seen
        /// since the last reset; the return minimum starts at 99999 so that the first Math.Min
        /// replaces it.
        /// </summary>
        public double fI_Tdep_max_ch;
        public double fI_Tret_min_ch;
        public int fI_flag_phase_max_ch;
        public int fI_flag_phase_max_fr;
        /// <summary>
        /// Per-month occupancy accumulator: m_Energie_a_fournir adds fI_Occ/24 at every step, and
        /// the result is handed to the solar system as fI_NjOcc.
        /// </summary>
        public double[] fI_TOcc_mois;
        public int fI_Occ;
        /// <summary>
        /// Per-zone share of the step's heating or cooling total, computed with the demand key or
        /// the surface key before it is split between generators.
        /// </summary>
        public double[,] fI_puis_a_fournir_Total_z_ch;
        public double[,] fI_puis_a_fournir_Total_z_fr;
        /// <summary>
        /// Value passed to each generator's annual gas/fuel consumption; it is set to 0 in m_Init
        /// and compared with fT_duree_vacances_usage when ECS recovered losses are spread.
        /// </summary>
        public int fI_durecs;
        public double[] fI_durecs_b_an;
        /// <summary>
        /// Annual recovered losses per building for heating and for cooling, added to by
        /// m_Repartition_pertes_Recuperees_ECS_an and read by m_Ratio_de_correction_an.
        /// </summary>
        public double[] fI_Qg_recuperees_B_ch_an;
        public double[] fI_Qg_recuperees_B_fr_an;
        /// <summary>
        /// True when at least one generator produces ECS; set by m_Mode_production_globale.
        /// </summary>
        public bool fT_ECS_Flag_prod_generation;
        private double fT_ECS_Pnom_generation;
        private int fI_ECS_Flag_bat_generation;
        /// <summary>
        /// Each zone's share of the step's ECS demand (Qw + Qdw), paired with
        /// fI_ECS_Flag_bat_generation in the same way as the heating keys.
        /// </summary>
        private double[,] fI_ECS_Cle_puiss_generation_z;
        public double[,] fI_ECS_Surf_z;
        private double fT_ECS_Surf_tot;
        private double[,] fI_ECS_Cle_surf_generation_z;
        /// <summary>
        /// ECS arrays follow one pattern: _z_h is the current step per [building, zone], _b_h the
        /// current step per building, _h the current step overall, and the _an forms are running
        /// sums of the same inputs.
        /// </summary>
        public double[,] fI_ECS_Qw_generation_z_h;
        public double[] fI_ECS_Qw_generation_b_h;
        public double fI_ECS_Qw_generation_h;
        public double[,] fI_ECS_Qw_generation_z_an;
        public double[] fI_ECS_Qw_generation_b_an;
        public double fI_ECS_Qw_generation_an;
        public double[,] fI_ECS_Qdw_generation_z_h;
        public double[] fI_ECS_Qdw_generation_b_h;
        public double fI_ECS_Qdw_generation_h;
        public double[,] fI_ECS_Qdw_generation_z_an;
        public double[] fI_ECS_Qdw_generation_b_an;
        public double fI_ECS_Qdw_generation_an;
        public double[,] fI_ECS_Qdwrec_generation_z_h;
        public double[] fI_ECS_Qdwrec_generation_b_h;
        public double fI_ECS_Qdwrec_generation_h;
        public double[,] fI_ECS_Qdwrec_generation_z_an;
        public double[] fI_ECS_Qdwrec_generation_b_an;
        public double fI_ECS_Qdwrec_generation_an;
        public double[,] fI_ECS_Qgw_generation_z_an;
        public double fI_ECS_Qgw_generation_an;
        public double[,] fI_ECS_Qgwrec_generation_z_an;
        public double fI_ECS_Qgwrec_generation_an;
        public double[,] fI_ECS_Puiss_generation_z_an;
        public double fI_ECS_Puiss_generation_an;
        /// <summary>
        /// True when an intermediate water network is attached; Clear sets it from ReseauEauInter
        /// being non-null, and the per-step methods test it before using _reseauEauInter.
        /// </summary>
        public bool fT_Reseau_Inter_Existe;
        /// <summary>
        /// Heated floor area divisor used to normalise all generator outputs in
        /// m_Calcul_Consommation_an; it is 0 after construction and must be set before that method
        /// runs.
        /// </summary>
        public double fT_Shon_ch;
        public double fT_Shon_fr;
        public double fT_Shon_ecs;
        /// <summary>
        /// Hour counts defaulting to 2760; fT_duree_vacances_usage is subtracted from fI_durecs
        /// when ECS distribution recovery is spread over buildings.
        /// </summary>
        public int fT_duree_vacances_max_an;
        public int fT_duree_vacances_usage;
        public int[,] fT_duree_vacances_usage_z;
        public double fT_Twm;
        /// <summary>
        /// Zone count of each building; every per-zone loop stops at ft_Nbzone[i], so array cells
        /// beyond a building's count stay unused.
        /// </summary>
        public int[] ft_Nbzone;
        public int ft_NbzoneMax;
        public int fT_occupation;
        public bool ft_flag_direct_joule;
        public bool ft_flag_reseau_ch;
        public bool ft_flag_PAC_CH;
        public bool ft_flag_Gaz_liquide_fioul;
        public bool ft_Flag_production_ch;
        public bool ft_Flag_production_fr;
        public int[,] fT_Duree_Hebdo_ecs_z;

        /// <summary>
        /// Paramètres
        /// </summary>
        public ThCExParametresGeneration Parametres { get; set; }

        /// <summary>
        /// Température extérieure
        /// </summary>
        public ThCExLienMoteur<double> TemperatureExterieure { get; set; }

        /// <summary>
        /// Pas de temps actuel
        /// </summary>
        public ThCExLienMoteur<int> TempsSimulation { get; set; }

        /// <summary>
        /// Mois courant
        /// </summary>
        public ThCExLienMoteur<int> Mois { get; set; }

        /// <summary>
        /// Jours dans le mois courant
        /// </summary>
        public ThCExLienMoteur<int[]> NombreDeJoursMois { get; set; }

        /// <summary>
        /// 1 si saison de chauffe
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonChauffe { get; set; }

        /// <summary>
        /// 1 si saison de refroidissement
        /// </summary>
        public ThCExLienMoteur<int> FlagSaisonRefroidissement { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public NoyauGeneration(THCEX_GENERATION donnees, ThCExParametresGeneration parametres)
        {
            // Stores the input record and parameters; generators and solar systems start as empty
            // lists to be filled before m_Init.
            this._donnees = donnees;
            Parametres = parametres;

            // On initialise : 
            // # la liste des systemes solaires
            // # la liste des générateurs 

            _systemesSolaires = new NoyauSolaireSystemsListe();

            // m_Init, m_Detection_systeme and the per-step methods index _generateurs[0] directly,
            // so the list needs at least one generator before they run.
            _generateurs = new NoyauGenerateursListe();

            // The network flag starts false even if ReseauEauInter is assigned later; only Clear
            // recomputes it.
            this.fT_Reseau_Inter_Existe = false;

            this.fT_Shon_ch = 0;
            this.fT_Shon_fr = 0;
            this.fT_Shon_ecs = 0;

            // Default hour values; m_Init_Duree_vacances applies the same 2760 to every building
            // and zone.
            this.fT_duree_vacances_max_an = 2760;
            this.fT_duree_vacances_usage = 2760;
        }

        /// <summary>
        /// Récupération du fameux Réseau EAU Intermédiaire
        /// </summary>
        public NoyauReseauEauInter ReseauEauInter { get { return _reseauEauInter; } set { _reseauEauInter = value; } }

        /// <summary>
        /// La liste polymorphe des générateurs
        /// </summary>
        public NoyauGenerateursListe Generateurs { get { return _generateurs; } }

        /// <summary>
        /// Les systèmes solaires.
        /// </summary>
        public NoyauSolaireSystemsListe SolairesSystemes { get { return _systemesSolaires; } }

        /// <summary>
        /// L'identifiant interne associé à ces données
        /// </summary>
        public int id { get { return _donnees.id; } }

        /// <summary>
        /// Allocates the per-building, per-zone usage durations as a value_b × value_z grid and
        /// sets every cell to 2760.
        /// </summary>
        public void m_Init_Duree_vacances(int value_b, int value_z)
        {
            fT_duree_vacances_usage_z = new int[value_b, value_z];
            for (int i = 0; i < value_b; i++)
            {
                for (int j = 0; j < value_z; j++)
                {
                    fT_duree_vacances_usage_z[i, j] = 2760;
                }
            }
        }

        /// <summary>
        /// Sizes all per-building arrays and initialises every generator for nb buildings;
        /// Nbzone_par_bat must hold at least one entry, since Max() throws on an empty array.
        /// Example: zone counts {3, 5} give ft_NbzoneMax 5 and 2 × 5 arrays, with building 0 using
        /// only columns 0–2.
        /// </summary>
        public void m_Init(int nb, int[] Nbzone_par_bat)
        {
            this.fI_durecs = 0;
            this.ft_Nbzone = Nbzone_par_bat;
            this.ft_NbzoneMax = Nbzone_par_bat.Max();
            // These arrays use ft_NbzoneMax, so it must be computed on the line before;
            // m_Init_reseau, called below, depends on it too.
            this.fI_Qrecuperee_generation_an = new double[nb, ft_NbzoneMax];
            this.fI_Perte_totale_generation = new double[nb, ft_NbzoneMax];
            this.fI_Perte_totale_paroi_generateurs = new double[nb, ft_NbzoneMax];
            this.fI_Perte_totale_stockages_generateurs_an = new double[nb, ft_NbzoneMax];
            this.fI_conso_generation_ch = new double[nb, ft_NbzoneMax];
            this.fI_conso_generation_fr = new double[nb, ft_NbzoneMax];
            this.fI_conso_generation_aux = new double[nb, ft_NbzoneMax];
            this.fI_conso_generation_part_fr_Latent = new double[nb, ft_NbzoneMax];
            this.fI_puis_a_fournir_Total_z_ch = new double[nb, ft_NbzoneMax];
            this.fI_ECS_Puiss_generation_z_an = new double[nb, ft_NbzoneMax];
            this.fI_puis_a_fournir_Total_z_fr = new double[nb, ft_NbzoneMax];

            this.fT_Duree_Hebdo_ecs_z = new int[nb, ft_NbzoneMax];

            this.fI_durecs_b_an = new double[nb];

            this.fI_puis_a_fournir_Total_ch_mois = new double[12];
            this.fI_puis_a_fournir_Total_ecs_mois = new double[12];

            this.fT_surf_ch_tot = 0;
            this.fT_ECS_Surf_tot = 0;
            this.fT_surf_fr_tot = 0;

            this.fI_Qg_recuperees_B_ch_an = new double[nb];
            this.fI_Qg_recuperees_B_fr_an = new double[nb];

            this.fT_NB_Bat = nb;
            int index = 0;
            // Each generator gets its position in the list as index, which the per-generator
            // initialisation receives together with the building and zone counts.
            foreach (NoyauGenerateur gen in _generateurs)
            {
                //pour l'accès à la base de donnée avec rowId
                gen.fT_cle_id_generation = _donnees.id;

                // The recovery rate fT_RrecGen is 0.6 when Ind_VC_HVC is 0 and 0 for any other
                // value.
                if (_donnees.Ind_VC_HVC == 0)
                {
                    gen.fT_RrecGen = 0.6;
                }
                else
                {
                    gen.fT_RrecGen = 0;
                }
                gen.m_init_generateur(index, nb, this.ft_NbzoneMax);
                index++;
            }

            // The production flags are set from each generator's fT_is_CH/FR/ECS before the
            // nominal sums below, which test the same properties.
            m_Mode_production_globale();
            fT_PCC100_Total_ch = 0;

            this.fT_Pnom_totale_ch = 0;
            this.fT_Pnom_totale_fr = 0;
            this.fT_ECS_Pnom_generation = 0;

            foreach (NoyauGenerateur gen in _generateurs)
            {
                if (gen.fT_is_CH == true)
                {
                    // Identical units count separately: a 24 kW generator with Nb_identique 2 adds
                    // 48 to the heating total.
                    this.fT_Pnom_totale_ch += gen.fT_Pn * gen.Nb_identique;
                };
                if (gen.fT_is_FR == true)
                {
                    this.fT_Pnom_totale_fr += gen.fT_Pn_fr * gen.Nb_identique;
                };
                if (gen.fT_is_ECS == true)
                {
                    this.fT_ECS_Pnom_generation += gen.fT_Pn * gen.Nb_identique;
                };
            }

            this.fi_Puiss_ecrete_ch = 0;
            this.fi_Puiss_ecrete_fr = 0;
            this.fi_Duree_max_ch = 0;

            // Allocates the network, demand, key and ECS arrays; it must follow the ft_NbzoneMax
            // assignment above.
            m_Init_reseau(nb);

            fI_TOcc_mois = new double[12];

            for (int u = 0; u < 12; u++)
            {
                this.fI_puis_a_fournir_Total_ch_mois[u] = 0;
                this.fI_puis_a_fournir_Total_ecs_mois[u] = 0;
                this.fI_TOcc_mois[u] = 0;
            }

            fI_Occ = 0;

            this.fI_mois_1 = 1;

            // With solar systems present, each system with a positive collector or water-heater
            // surface seeds the coverage fractions: Systeme below 3 gives ECS 0.2 and heating 0,
            // otherwise both 0.2. With several such systems the last one decides; with none, the
            // fields keep their previous values.
            if (_donnees.SOLAIRES_SYSTEMES.Count > 0)
            {
                foreach (NoyauSolaireSystem systeme in _systemesSolaires)
                {
                    systeme.m_Init();
                    if (systeme.Capteurs.Surface > 0 || systeme.ChauffeEaux.Surface > 0)
                    {
                        if (systeme.Systeme < 3)
                        {
                            this.fI_solaire_Fecs = 0.2;
                            this.fI_solaire_Fch = 0;
                        }
                        else
                        {
                            this.fI_solaire_Fch = 0.2;
                            this.fI_solaire_Fecs = 0.2;
                        }
                    }
                }
            }
            else
            {
                this.fI_solaire_Fecs = 0;
                this.fI_solaire_Fch = 0;
            }

            fI_solaire_ecs_Qdwsa = 0;
            fI_solaire_ecs_Qgw = 0;
            fI_solaire_ecs_Qgw_rec = 0;
            this.fI_solaire_Cax = 0;

            this.ft_is_PLANCHER_APPOINT_ELEC = false;
            // The floor-heating backup case only looks at solar system 0 being of Systeme 4 and at
            // generators typed effet_joule with subtype 1.
            if (_donnees.SOLAIRES_SYSTEMES.Count > 0)
            {
                if (_systemesSolaires[0].Systeme == 4)
                {
                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.fT_Type_generateur == e_Type_Generateur.effet_joule && gen.fT_Spe_Type_Generateur == 1)
                        {
                            ft_is_PLANCHER_APPOINT_ELEC = true;
                            // The matched generator's nominal power becomes 1E+30. The totals
                            // above were summed before this line, but m_INIT_Pas_En_Cours re-sums
                            // fT_Pn at each step and then includes it.
                            gen.fT_Pn = 1E+30;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decodes each generator's type code into a family and a subtype, then sets the
        /// system-wide flags. Its direct-Joule flag reads ft_is_PLANCHER_APPOINT_ELEC, which m_Init
        /// sets from fT_Type_generateur decoded here, so the results depend on which of the two
        /// runs first.
        /// </summary>
        public void m_Detection_systeme()
        {
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // Each generator sets its own production mode before its type is decoded.
                gen.m_mode_production();
                // The family is the type code divided by 100 and floored: 412 gives 4 and 1203
                // gives 12.
                gen.fT_Type_generateur = (e_Type_Generateur)((int)Math.Floor((double)(gen.Type_generateur / 100)));
                // The subtype is the remainder by 1000 for codes above 999 and by 100 otherwise:
                // 1203 gives 203 and 412 gives 12.
                if (gen.Type_generateur > 999)
                {
                    gen.fT_Spe_Type_Generateur = gen.Type_generateur % 1000;
                }
                else
                {
                    gen.fT_Spe_Type_Generateur = gen.Type_generateur % 100;
                }
            }
            this.ft_flag_direct_joule = false;
            // Direct Joule is flagged only without the floor-heating backup case, so a subtype 1
            // effet_joule generator counts as direct heating only outside that case.
            if (ft_is_PLANCHER_APPOINT_ELEC == false)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    if (gen.fT_Type_generateur == e_Type_Generateur.effet_joule && gen.fT_Spe_Type_Generateur == 1)
                    {
                        this.ft_flag_direct_joule = true;
                    }
                }
            }
            this.ft_flag_reseau_ch = false;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // A heat/cold network counts only when it serves heating or ECS.
                if (gen.fT_Type_generateur == e_Type_Generateur.reseau_chaleur_froid && (gen.fT_is_CH || gen.fT_is_ECS))
                {
                    this.ft_flag_reseau_ch = true;
                }
            }
            this.ft_flag_PAC_CH = false;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                if (gen.fT_Type_generateur == e_Type_Generateur.thermodynamique && gen.fT_is_CH)
                {
                    this.ft_flag_PAC_CH = true;
                }
            }
            this.ft_flag_Gaz_liquide_fioul = false;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // Any combustion-type family, or effet_joule with a subtype above 1, that serves
                // heating or ECS sets the combustion flag; m_init_cascade_ch and the allocation
                // branches test this flag.
                if (((gen.fT_Type_generateur == e_Type_Generateur.effet_joule && gen.fT_Spe_Type_Generateur > 1) || gen.fT_Type_generateur == e_Type_Generateur.air_chaud_gaz || gen.fT_Type_generateur == e_Type_Generateur.accumulateur_gaz || gen.fT_Type_generateur == e_Type_Generateur.chaudieres_bois || gen.fT_Type_generateur == e_Type_Generateur.chauffe_eau_gaz || gen.fT_Type_generateur == e_Type_Generateur.chaudiere_gaz_fioul || gen.fT_Type_generateur == e_Type_Generateur.radiateurs_gaz || gen.fT_Type_generateur == e_Type_Generateur.tubes_panneaux_radiants) && (gen.fT_is_CH || gen.fT_is_ECS))
                {
                    ft_flag_Gaz_liquide_fioul = true;
                }
            }
        }

        private void m_Ratio_de_correction_an()
        {
            // Runs over each building and each generator; a generator with no annual heating
            // demand in a building gets ratio 1. Every generator then applies its own correction
            // through m_Correctif_ratio_recuperation_an.
            for (int i4 = 0; i4 < fT_NB_Bat; i4++)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    double Qreq4 = NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_ch_z_an, i4);
                    if (Qreq4 > 0)
                    {
                        gen.fi_R_recuperes_ch_B_an[i4] = NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_ch_z_an, i4) - fI_Qg_recuperees_B_ch_an[i4] / Qreq4;
                    }
                    else
                    {
                        // A ratio of 1 leaves later consumptions, which are multiplied by this
                        // ratio in the thermodynamic branch, unchanged.
                        gen.fi_R_recuperes_ch_B_an[i4] = 1;
                    }
                }
            }

            for (int i5 = 0; i5 < fT_NB_Bat; i5++)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    double Qreq5 = NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_fr_z_an, i5);
                    if (Qreq5 > 0)
                    {
                        gen.fi_R_recuperes_fr_B_an[i5] = NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_fr_z_an, i5) - fI_Qg_recuperees_B_fr_an[i5] / NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_fr_z_an, i5);
                    }
                    else
                    {
                        // Same rule for cooling: with no annual cooling demand the ratio is 1.
                        gen.fi_R_recuperes_fr_B_an[i5] = 1;
                    }
                }
            }

            foreach (NoyauGenerateur gen in _generateurs)
            {
                gen.m_Correctif_ratio_recuperation_an();
            }
        }

        /// <summary>
        /// Computes annual storage and wall losses per generator, then spreads the recoverable part
        /// over buildings; nothing happens without heating or ECS production, or in the
        /// direct-Joule case.
        /// </summary>
        public void m_Calcul_pertes_recuperees_an()
        {
            if (ft_Flag_production_ch || this.fT_ECS_Flag_prod_generation)
            {
                if (!ft_flag_direct_joule)
                {

                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        switch (gen.fT_Type_generateur)
                        {
                            // Boiler-type, water-heater and wood families compute storage losses
                            // only when they serve ECS, and wall losses always, using the
                            // per-building ECS durations.
                            case e_Type_Generateur.chaudiere_gaz_fioul:
                            case e_Type_Generateur.chauffe_eau_gaz:
                            case e_Type_Generateur.chaudieres_bois:
                                if (gen.fT_is_ECS == true) gen.m_perte_stockages_an();
                                gen.m_perte_parois_an(fI_durecs_b_an);
                                break;
                            case e_Type_Generateur.air_chaud_gaz:
                            case e_Type_Generateur.tubes_panneaux_radiants:
                            case e_Type_Generateur.radiateurs_gaz:
                                if (gen.fT_is_ECS == true) gen.m_perte_stockages_an();
                                gen.m_perte_parois_an(fI_durecs_b_an);
                                break;
                            // effet_joule and gas accumulators compute only storage losses;
                            // families not listed here compute none.
                            case e_Type_Generateur.effet_joule:
                            case e_Type_Generateur.accumulateur_gaz:
                                gen.m_perte_stockages_an();
                                break;
                        }
                    }
                    // Spreading runs after every generator has its annual losses, since it reads
                    // fi_Qgw_ecs_an, fI_Qgw_rec_an and fi_Qgw_recupere_an.
                    m_Repartition_pertes_Recuperees_ECS_an();
                }
            }
        }

        /// <summary>
        /// Spreads each ECS generator's annual losses over zones in proportion to the zone's share
        /// of its annual ECS supply, then adds recovered losses per building for heating and
        /// cooling.
        /// </summary>
        private void m_Repartition_pertes_Recuperees_ECS_an()
        {
            for (int i0 = 0; i0 < fT_NB_Bat; i0++)
            {
                for (int i1 = 0; i1 < ft_Nbzone[i0]; i1++)
                {
                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.fT_is_ECS == true)
                        {
                            // The share uses the generator's total ECS supply over all zones.
                            // Example: 40 out of 200 gives 0.2; with no supply at all the zone's
                            // surface key is used instead.
                            double Rep = NoyauAides.SommeMatrice(gen.fI_puis_a_fournir_ecs_z_an);
                            if (Rep > 0)
                            {
                                Rep = gen.fI_puis_a_fournir_ecs_z_an[i0, i1] / Rep;
                            }
                            else
                            {
                                Rep = fI_ECS_Cle_surf_generation_z[i0, i1];
                            }
                            gen.fi_Qgw_ecs_Z_an[i0, i1] = gen.fi_Qgw_ecs_an * Rep;

                            gen.fI_Qgw_rec_Z_an[i0, i1] = gen.fI_Qgw_rec_an * Rep;

                            gen.fI_Qgw_recupere_Z_an[i0, i1] = gen.fi_Qgw_recupere_an * Rep;
                        }
                    }
                }
            }

            for (int i0 = 0; i0 < fT_NB_Bat; i0++)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    // Recovered losses for a building's heating are its recovered ECS losses
                    // scaled by the building factor Get_D_chauff_bat, plus the generator's
                    // recovered wall losses; they are added to, so repeated calls accumulate.
                    fI_Qg_recuperees_B_ch_an[i0] += NoyauSorties.InstancePartagee.Get_D_chauff_bat(i0) * NoyauAides.SommeMatriceRang(gen.fI_Qgw_recupere_Z_an, i0) + gen.fI_Qpar_recupere_B_an[i0];
                }
                // Distribution recovery is added only when fI_durecs exceeds the usage duration.
                // Example: durations 8760 and 2760 give 6000, and Qdwrec 600 adds factor ×
                // (6000/8760) × (600/6000).
                if (fI_durecs - fT_duree_vacances_usage > 0)
                {
                    fI_Qg_recuperees_B_ch_an[i0] += NoyauSorties.InstancePartagee.Get_D_chauff_bat(i0) * ((fI_durecs - fT_duree_vacances_usage) / 8760.0) * (fI_ECS_Qdwrec_generation_b_an[i0] / (fI_durecs - fT_duree_vacances_usage));
                }
            }

            for (int i1 = 0; i1 < fT_NB_Bat; i1++)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    // For cooling the same recovered ECS losses are scaled by Get_periode_refroid;
                    // wall losses are not added on this side.
                    fI_Qg_recuperees_B_fr_an[i1] += NoyauSorties.InstancePartagee.Get_periode_refroid(i1) * NoyauAides.SommeMatriceRang(gen.fI_Qgw_recupere_Z_an, i1);
                }

                if (fI_durecs - fT_duree_vacances_usage > 0)
                {
                    fI_Qg_recuperees_B_fr_an[i1] += NoyauSorties.InstancePartagee.Get_periode_refroid(i1) * ((fI_durecs - fT_duree_vacances_usage) / 8760.0) * (fI_ECS_Qdwrec_generation_b_an[i1] / (fI_durecs - fT_duree_vacances_usage));
                }
            }
        }

        /// <summary>
        /// Reports the annual heating supply per building, together with the generator's energy
        /// type, for every generator whose mode includes heating.
        /// </summary>
        public void m_Sortie_EF_CHAUFFAGE_an()
        {
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // Mode_production is cast to the enum; modes outside chauff, chauff_refroid and
                // chauff_ecs_cont report nothing here.
                e_Mode_Production e_Mode_Production0 = (e_Mode_Production)gen.Mode_production;
                switch (e_Mode_Production0)
                {
                    case e_Mode_Production.chauff:
                    case e_Mode_Production.chauff_refroid:
                    case e_Mode_Production.chauff_ecs_cont:
                        for (int i = 0; i < fT_NB_Bat; i++)
                        {
                            NoyauSorties.InstancePartagee.Add_Generation_EF_CH_KiloWatt(i, 0, gen.Energie_ch, NoyauAides.SommeMatriceRang(gen.fI_puis_a_fournir_ch_z_an, i));
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Computes annual consumptions and primary energy for all generators, then writes
        /// per-generator outputs into slot nbGeneration of the shared output tables.
        /// </summary>
        public void m_Calcul_Consommation_an(int nbGeneration)
        {
            if (this.ft_flag_direct_joule == true)
            {
                //on est dans le cas d'une effet joule direct, il n'y a pas de production chauffage


                _generateurs[0].m_Consommation_Energie_primaire_effet_joule_an();
                _generateurs[0].Energie_ch = 1;
                _generateurs[0].fT_Rconv_CH = 1;
            }
            else
            {
                if (ft_Flag_production_ch || this.fT_ECS_Flag_prod_generation == true)
                {
                    // Heating/ECS consumption is computed first, then the combustion auxiliaries
                    // for generators whose Type_generateur is not 9 and that do not serve cooling.
                    m_Calcul_Consommation_Autres_generateurs_ch_an();

                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.Type_generateur != 9 && gen.fT_is_FR != true)
                        {
                            gen.m_consommation_auxilliaires_GENERATEUR_COMBUSTION_ch_ecs_an();
                        }
                    }
                }

                if (ft_Flag_production_fr == true)
                {
                    m_Calcul_Consommation_Autres_generateurs_fr_an();
                }

                // Primary energy is computed after all consumptions of the step-less annual pass
                // are known.
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    gen.m_calcul_Energie_primaire_an();
                }
            }

            // i2 follows list order, so output slot i2 matches the generator at the same position.
            int i2 = 0;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // m_Sorties_an runs before the values are read back for the output tables.
                gen.m_Sorties_an();
                // Every value, including the ECS and cooling ones, is divided by fT_Shon_ch; with
                // fT_Shon_ch at 0 the double division gives infinity or NaN.
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionChaud.PuissanceAFournir = NoyauAides.SommeMatrice(gen.fI_puis_a_fournir_ch_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionChaud.Consommation = NoyauAides.SommeMatrice(gen.fI_consommation_ch_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionChaud.RendementConventionnel = gen.fT_Rconv_CH;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionECS.PuissanceAFournir = NoyauAides.SommeMatrice(gen.fI_puis_a_fournir_ecs_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionECS.Consommation = NoyauAides.SommeMatrice(gen.fI_consommation_ecs_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionECS.RendementConventionnel = gen.fT_Rconv_ECS;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionFroid.PuissanceAFournir = NoyauAides.SommeMatrice(gen.fI_puis_a_fournir_fr_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionFroid.Consommation = NoyauAides.SommeMatrice(gen.fI_consommation_fr_z_an) / fT_Shon_ch;
                NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i2].ProductionFroid.RendementConventionnel = gen.fT_Rconv_FR;
                i2++;
            }
        }

        /// <summary>
        /// Sets annual consumption and conventional efficiency for heating/ECS generators according
        /// to their family.
        /// </summary>
        private void m_Calcul_Consommation_Autres_generateurs_ch_an()
        {
            int nb1max;
            int nb2max;
            double energieFournie;
            double consomationTotale;
            //' variables temporaires

            foreach (NoyauGenerateur gen in _generateurs)
            {
                if (gen.fT_is_CH == true || gen.fT_is_ECS == true)
                {
                    switch (gen.fT_Type_generateur)
                    {
                        case e_Type_Generateur.effet_joule:
                        case e_Type_Generateur.chaudiere_gaz_fioul:
                        case e_Type_Generateur.air_chaud_gaz:
                        case e_Type_Generateur.tubes_panneaux_radiants:
                        case e_Type_Generateur.radiateurs_gaz:
                        case e_Type_Generateur.chauffe_eau_gaz:
                        case e_Type_Generateur.accumulateur_gaz:
                        case e_Type_Generateur.chaudieres_bois:

                            // Every combustion and effet_joule family uses the gas/fuel routine,
                            // which receives fI_durecs and the management type.
                            gen.m_Consommation_gaz_fioul_liquide_an(fI_durecs, _donnees.Type_gestion);

                            break;

                        case e_Type_Generateur.thermodynamique:

                            // A heat pump is handled only when its annual consumption COP is
                            // positive; otherwise its values are left as they are.
                            if (gen.fi_COP_CONSO_an > 0)
                            {

                                // GetUpperBound returns the last index, hence the inclusive loops.
                                nb1max = gen.fI_consommation_ch_z_an.GetUpperBound(0);
                                nb2max = gen.fI_consommation_ch_z_an.GetUpperBound(1);

                                consomationTotale = 0;
                                energieFournie = 0;
                                for (int nb1 = 0; nb1 <= nb1max; nb1++)
                                {
                                    for (int nb2 = 0; nb2 <= nb2max; nb2++)
                                    {
                                        // Each zone's consumption is scaled by its building's
                                        // recovery ratio before it is summed.
                                        gen.fI_consommation_ch_z_an[nb1, nb2] = gen.fI_consommation_ch_z_an[nb1, nb2] * gen.fi_R_recuperes_ch_B_an[nb1];

                                        // The efficiency adds the circulator consumption to the
                                        // denominator. Example: 300 supplied over 90 + 10 consumed
                                        // gives fT_Rconv_CH 3.
                                        consomationTotale += gen.fI_consommation_ch_z_an[nb1, nb2] + gen.fI_Consommation_Qcirg_z_an[nb1, nb2];
                                        energieFournie += gen.fI_puis_a_fournir_ch_z_an[nb1, nb2];

                                    }
                                }

                                gen.fT_Rconv_CH = energieFournie / consomationTotale;

                            }

                            break;

                        case e_Type_Generateur.reseau_chaleur_froid:

                            // Network-supplied heat has efficiency 1 for both heating and ECS.
                            gen.m_Consommation_Energie_reseau_chaleur_an();
                            gen.fT_Rconv_CH = 1;
                            gen.fT_Rconv_ECS = 1;

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For cooling, heat pumps with a positive EER_CONSO get fT_Rconv_FR = EER_EF / EER_CONSO,
        /// and networks compute their consumption; other families are untouched.
        /// </summary>
        private void m_Calcul_Consommation_Autres_generateurs_fr_an()
        {
            foreach (NoyauGenerateur gen in _generateurs)
            {
                if (gen.fT_is_FR == true)
                {
                    switch (gen.fT_Type_generateur)
                    {
                        case e_Type_Generateur.thermodynamique:
                            if (gen.fi_EER_CONSO_an > 0)
                            {

                                gen.fT_Rconv_FR = gen.fi_EER_EF_an / gen.fi_EER_CONSO_an;
                            }

                            break;
                        case e_Type_Generateur.reseau_chaleur_froid:

                            gen.m_Consommation_Energie_reseau_refroidissement_an();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Spreads the step's recovered and storage losses over zones using the demand keys when
        /// there is heating or ECS demand, else the surface keys.
        /// </summary>
        private void m_Reattribution_Par_Batiment_generateur_autres()
        {

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    // The recoverable distribution value per zone is the heating recoverable loss
                    // minus the cooling one.
                    fi_Q_recuperable[i, j] = fI_Pdis_recuperable_ch[i, j] - fI_Pdis_recuperable_fr[i, j];
                    if (fI_Flag_bat_ch == 1 || fI_ECS_Flag_bat_generation == 1)
                    {
                        // Demand keys are averaged over the active flags. Example: loss 10,
                        // heating key 0.3, ECS key 0.1 and both flags 1 give 10 × 0.4 / 2 = 2.
                        fI_Qrecuperee_generation_an[i, j] = fI_perte_recuperee * ((fI_Cle_Bat_ch[i, j] + fI_ECS_Cle_puiss_generation_z[i, j]) / (fI_Flag_bat_ch + fI_ECS_Flag_bat_generation));
                        fI_Perte_totale_stockages_generateurs_an[i, j] = fI_Perte_totale_stockages_generateurs_an[i, j] + fI_perte_stockages * ((fI_Cle_Bat_ch[i, j] + fI_ECS_Cle_puiss_generation_z[i, j]) / (fI_Flag_bat_ch + fI_ECS_Flag_bat_generation));
                    }
                    else if (fT_ECS_Surf_tot + fT_surf_ch_tot > 0)
                    {
                        fI_Qrecuperee_generation_an[i, j] = fI_perte_recuperee * ((fI_ECS_Surf_z[i, j] + fI_Surface_ch[i, j]) / (fT_ECS_Surf_tot + fT_surf_ch_tot));
                        fI_Perte_totale_stockages_generateurs_an[i, j] = fI_Perte_totale_stockages_generateurs_an[i, j] + fI_perte_stockages * ((fI_ECS_Surf_z[i, j] + fI_Surface_ch[i, j]) / (fT_ECS_Surf_tot + fT_surf_ch_tot));
                    }
                }
            }

        }

        /// <summary>
        /// For direct Joule heating, gives generator 0 the whole step heating demand of every zone
        /// and zeroes the zone's generation losses, recovered losses and ECS distribution values,
        /// so outputs show none.
        /// </summary>
        private void m_cumul_energie_fournir_effet_joule_direct()
        {
            for (int i4 = 0; i4 < fT_NB_Bat; i4++)
            {
                for (int i5 = 0; i5 < ft_Nbzone[i4]; i5++)
                {
                    _generateurs[0].fI_puis_a_fournir_ch_z_an[i4, i5] += fI_En_a_fournir_ch[i4, i5];

                    // Required energies are reported only in the MensuelAnnuel period mode, as in
                    // the other split methods.
                    if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                    {
                        NoyauSorties.InstancePartagee.Add_Energies_requises(i4, i5, 0, fI_En_a_fournir_ch[i4, i5]);
                    }

                    fi_Q_recuperable[i4, i5] = 0;

                    fI_Qrecuperee_generation_an[i4, i5] = 0;
                    fI_Perte_totale_generation[i4, i5] = 0;
                    fI_Perte_totale_paroi_generateurs[i4, i5] = 0;
                    fI_Perte_totale_stockages_generateurs_an[i4, i5] = 0;


                    fI_Pdis_recuperable_ch[i4, i5] = 0;
                    fI_Pdis_perdu_ch[i4, i5] = 0;


                    //ECS
                    fI_ECS_Qdw_generation_z_h[i4, i5] = 0;
                    // The per-building and overall ECS entries are zeroed inside the zone loop, so
                    // they end at 0 whatever the zone count.
                    fI_ECS_Qdw_generation_b_h[i4] = 0;
                    fI_ECS_Qdw_generation_h = 0;
                    fI_ECS_Qdw_generation_z_an[i4, i5] = 0;
                    fI_ECS_Qdw_generation_b_an[i4] = 0;
                    fI_ECS_Qdw_generation_an = 0;
                    fI_ECS_Qdwrec_generation_z_h[i4, i5] = 0;
                    fI_ECS_Qdwrec_generation_b_h[i4] = 0;
                    fI_ECS_Qdwrec_generation_h = 0;
                    fI_ECS_Qdwrec_generation_z_an[i4, i5] = 0;
                    fI_ECS_Qdwrec_generation_b_an[i4] = 0;
                    fI_ECS_Qdwrec_generation_an = 0;
                }
            }
        }

        /// <summary>
        /// Derives the generation water temperature from the generators' minimums and the mean
        /// temperature fT_Twm, then pushes it to each generator.
        /// </summary>
        public void m_Calcul_la_temperature_de_fonctionnement_de_la_génération_fin()
        {
            foreach (NoyauGenerateur gen in _generateurs)
            {
                // fT_Tmin keeps its earlier value as a floor, so it can only rise across calls
                // until Clear resets it.
                fT_Tmin = Math.Max(gen.fI_Tmin, fT_Tmin);
            }

            // Gestion_Temperature 1 lifts the minimum to the operating temperature; other values
            // keep a 20 floor and take the larger of minimum and fT_Twm.
            if (_donnees.Gestion_Temperature == 1)
            {
                fI_Twhg = Math.Max(fT_Twm, fT_Tmin);
                fI_Twhg = Math.Max(fI_Twhg, 20);
                fT_Tmin = fI_Twhg;
            }
            else
            {
                fT_Tmin = Math.Max(fT_Tmin, 20);
                fI_Twhg = Math.Max(fT_Tmin, fT_Twm);
            }

            double fI_Twhg_reg = 0;
            bool generateurGFL = false;

            foreach (NoyauGenerateur generateur in _generateurs)
            {
                if (generateur.fT_Type_generateur == e_Type_Generateur.reseau_chaleur_froid)
                {
                    generateurGFL = true;
                    break;
                }
            }

            // The regulated temperature is computed only when a heat/cold network generator
            // exists, and it is stored in each generator's fT_TWh_ss.
            if (generateurGFL)
            {
                if (fI_flag_marche == 1)
                {
                    if (_donnees.Gestion_Temperature == 1)
                    {
                        double Tmin_reg = 0;
                        foreach (NoyauGenerateur gen in _generateurs)
                        {
                            Tmin_reg = Math.Max(gen.fI_Tmin, Tmin_reg);
                        }

                        fI_Twhg_reg = Math.Max(fT_Tmin, fT_Twm);
                    }
                    else
                    {
                        // Outside management 1 the temperature follows outdoor temperature
                        // linearly: at the base temperature it equals fT_Twm and at 20 it equals
                        // 20. Example: fT_Twm 60, base −5, outdoor 7.5 gives 60 + 0.5 × (−40) =
                        // 40.
                        if (fI_flag_phase_max_ch == 2) fI_Twhg_reg = fT_Twm;
                        else fI_Twhg_reg = fT_Twm + (TemperatureExterieure.ValeurDirecte - Parametres.TemperatureBaseChauffage) / (20 - Parametres.TemperatureBaseChauffage) * (20 - fT_Twm);
                        fI_Twhg_reg = Math.Max(fT_Tmin, fI_Twhg_reg);
                    }
                    fI_Twhg_reg = Math.Max(fI_Twhg_reg, 20);
                }
                else
                {
                    // When the previous step had nothing to supply, the regulated temperature is
                    // set to 20.
                    fI_Twhg_reg = 20;
                }
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    gen.fT_TWh_ss = fI_Twhg_reg;
                }
            }

            foreach (NoyauGenerateur gen in _generateurs)
            {
                // Gestion_Temperature above 1 sets regulation to 1 on every generator, otherwise
                // 0.
                if (_donnees.Gestion_Temperature > 1)
                {
                    gen.fT_Regulation = 1;
                }
                else
                {
                    gen.fT_Regulation = 0;
                }
                gen.fT_T100 = fI_Twhg;
                gen.fI_Tmin = fT_Tmin;
                gen.fT_Twhg = fI_Twhg;
            }
        }

        /// <summary>
        /// Sets the three production flags by OR over the generators: one heating generator is
        /// enough for ft_Flag_production_ch.
        /// </summary>
        private void m_Mode_production_globale()
        {
            ft_Flag_production_ch = false;
            ft_Flag_production_fr = false;
            this.fT_ECS_Flag_prod_generation = false;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                if (gen.fT_is_CH == true)
                {
                    ft_Flag_production_ch = true;
                }
                if (gen.fT_is_FR == true)
                {
                    ft_Flag_production_fr = true;
                }
                if (gen.fT_is_ECS == true)
                {
                    fT_ECS_Flag_prod_generation = true;
                }
            }
        }

        /// <summary>
        /// Builds the heating cascade for combustion generators: sizing ratio, nominal shares,
        /// part-load shares for ten load bins and, from these, each generator's load rates and
        /// weights. Nothing is done without heating production or in the direct-Joule case.
        /// </summary>
        public void m_init_cascade_ch()
        {
            if (ft_Flag_production_ch && ft_flag_direct_joule == false)
            {

                // PCC100 values are added to fT_PCC100_Total_ch, which m_Init reset to 0, so a
                // second call adds them again.
                for (int i = 0; i <= fi_PCC100_partiel.GetUpperBound(0); i++)
                {
                    for (int j = 0; j <= fi_PCC100_partiel.GetUpperBound(1); j++)
                    {
                        fT_PCC100_Total_ch += fi_PCC100_partiel[i, j];
                    }
                }

                // The condition holds exactly when a combustion generator is present and heating
                // is produced.
                if (ft_flag_Gaz_liquide_fioul && ft_Flag_production_ch || (ft_flag_Gaz_liquide_fioul && ft_Flag_production_ch && ft_flag_PAC_CH))
                {
                    int startGen;
                    // A PACBE or FRIGO generator in first position is left out of the cascade,
                    // which then starts at index 1.
                    if (_generateurs[0].fT_is_PACBE || _generateurs[0].fT_is_FRIGO)
                    {
                        startGen = 1;
                    }
                    else
                    {
                        startGen = 0;
                    }

                    if (fT_PCC100_Total_ch > 0)
                    {
                        // Example: 100 kW nominal over 80 kW of PCC100 gives CdimRef 1.25; a ratio
                        // below 1 raises alert 12.
                        fT_CdimRef = fT_Pnom_totale_ch / fT_PCC100_Total_ch;
                        if (fT_CdimRef < 1)
                        {
                            NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                        }

                        for (int i = startGen; i < _generateurs.Count; i++)
                        {
                            _generateurs[i].fT_Cdimref_ch = fT_CdimRef;
                        }
                    }

                    for (int i = startGen; i < _generateurs.Count; i++)
                    {
                        e_Mode_Production e_Mode_Production0 = (e_Mode_Production)_generateurs[i].Mode_production;
                        switch (e_Mode_Production0)
                        {
                            case e_Mode_Production.chauff:
                            case e_Mode_Production.chauff_refroid:
                            case e_Mode_Production.chauff_ecs_cont:

                                if (fT_Pnom_totale_ch > 0)
                                {
                                    if (_generateurs[0].fT_is_PACBE == false && _generateurs[0].fT_is_FRIGO == false)
                                    {
                                        // Nominal share of each heating-mode generator. Example:
                                        // 60 kW out of 100 gives 0.6; when generator 0 is excluded
                                        // its power is removed from the denominator as well.
                                        _generateurs[i].fT_ratio_Pnom = ((double)(_generateurs[i].fT_Pn * _generateurs[i].Nb_identique) / fT_Pnom_totale_ch);
                                    }
                                    else
                                    {
                                        _generateurs[i].fT_ratio_Pnom = (_generateurs[i].fT_Pn * _generateurs[i].Nb_identique) / (fT_Pnom_totale_ch - _generateurs[0].fT_Pn * _generateurs[0].Nb_identique);
                                    }
                                }

                                break;
                        }
                        // Occupation and the Ind_VC_HVC value go to every cascade generator,
                        // whatever its mode.
                        _generateurs[i].m_occupation(fT_occupation);

                        _generateurs[i].fT_Ind_VC_HVC = _donnees.Ind_VC_HVC;
                    }

                    double[] part;
                    double[] pfCh = new double[10];

                    double[] refpart = new double[10];

                    for (int i = 0; i < 10; i++)
                    {
                        // The ten load bins are 0.05, 0.15, … 0.95; the load of each of the first
                        // nine is divided by CdimRef, and the last one is 0.95. Example: CdimRef 2
                        // gives 0.025 for the first bin. With CdimRef 0 all reference shares stay
                        // 0.
                        pfCh[i] = 0.05 + i * 0.1;
                        if (fT_CdimRef > 0)
                        {
                            if (i < 9)
                            {
                                refpart[i] = pfCh[i] / fT_CdimRef;
                            }
                            else
                            {
                                refpart[9] = 0.95;
                            }
                        }
                    }

                    switch (_donnees.Type_gestion)
                    {
                        // Management 0 splits each bin by unit count over the units of the listed
                        // modes. Example: 2 of 4 units gets half of every reference share.
                        case 0:
                            int nbGen = 0;
                            for (int i = startGen; i < _generateurs.Count; i++)
                            {
                                if (_generateurs[i].Mode_production == 1 || _generateurs[i].Mode_production == 3 || _generateurs[i].Mode_production == 4 || _generateurs[i].Mode_production == 4)
                                {
                                    nbGen += _generateurs[i].Nb_identique;
                                }
                            }
                            for (int i = startGen; i < _generateurs.Count; i++)
                            {
                                part = new double[10];
                                for (int j = 0; j < 10; j++)
                                {
                                    part[j] = refpart[j] * _generateurs[i].Nb_identique / nbGen;
                                }
                                _generateurs[i].fT_Part_Global_ch = part;
                            }
                            break;

                        // Management 1 fills generators in list order: each takes at most its
                        // nominal share of what remains in the bin. Example: shares 0.6 and 0.4 at
                        // the 0.95 bin give 0.6 then 0.35.
                        case 1:
                            {
                                double[] restant = new double[10];
                                for (int i = startGen; i < _generateurs.Count; i++)
                                {
                                    part = new double[10];
                                    for (int j = 0; j < 10; j++)
                                    {
                                        // The remainder starts from the reference shares only when
                                        // the first cascade generator is reached.
                                        if (i == startGen)
                                        {
                                            restant[j] = refpart[j];
                                        }
                                        part[j] = Math.Min(restant[j], _generateurs[i].fT_ratio_Pnom);
                                        restant[j] -= part[j];
                                    }
                                    _generateurs[i].fT_Part_Global_ch = part;
                                }
                                break;
                            }
                    }

                    double[] part_fourni;
                    double[] E_gen;

                    for (int i = startGen; i < _generateurs.Count; i++)
                    {
                        part_fourni = new double[10];
                        for (int j = 0; j < 10; j++)
                        {
                            // Part supplied is the generator's share over the bin's reference
                            // share, and 0 for an empty bin.
                            if (refpart[j] > 0)
                            {
                                part_fourni[j] = _generateurs[i].fT_Part_Global_ch[j] / refpart[j];
                            }
                            else
                            {
                                part_fourni[j] = 0;
                            }
                        }
                        _generateurs[i].fT_Part_Fourni_ch = part_fourni;

                        _generateurs[i].fT_Part_Global_totale_ch = 0;
                        E_gen = new double[10];
                        for (int j = 0; j < 10; j++)
                        {
                            // Bin energies weight the supplied parts by the generator's
                            // fT_coef_pond_ch; their sum is saved twice, with the _old copy later
                            // scaled by m_Part_a_fournir_THERMOFRIGOPOMPE.
                            E_gen[j] = _generateurs[i].fT_Part_Fourni_ch[j] * _generateurs[i].fT_coef_pond_ch[j];
                            _generateurs[i].fT_Part_Global_totale_ch += E_gen[j];
                        }
                        _generateurs[i].fT_Epartiel_ch = E_gen;
                        _generateurs[i].fT_Part_Global_totale_ch_old = _generateurs[i].fT_Part_Global_totale_ch;

                        var txchg = new double[10];
                        for (int j = 0; j < 10; j++)
                        {
                            // Load rate is share over nominal share, capped at 1 when there are
                            // several generators; a single generator is not capped, and zero
                            // nominal share gives 0.
                            if (_generateurs[i].fT_ratio_Pnom > 0)
                            {
                                if (_generateurs.Count > 1)
                                {
                                    txchg[j] = Math.Min(1, _generateurs[i].fT_Part_Global_ch[j] / _generateurs[i].fT_ratio_Pnom);
                                }
                                else
                                {
                                    txchg[j] = _generateurs[i].fT_Part_Global_ch[j] / _generateurs[i].fT_ratio_Pnom;
                                }
                            }
                            else
                            {
                                txchg[j] = 0;
                            }
                        }
                        _generateurs[i].fT_TxCharg_ch = txchg;

                        var r_gen = new double[10];
                        for (int j = 0; j < 10; j++)
                        {
                            // fT_R_generateur is each bin's share of the generator's total
                            // weighted energy, and 0 when that total is not positive.
                            if (_generateurs[i].fT_Part_Global_totale_ch > 0)
                            {
                                r_gen[j] = _generateurs[i].fT_Epartiel_ch[j] / _generateurs[i].fT_Part_Global_totale_ch;
                            }
                            else
                            {
                                r_gen[j] = 0;
                            }
                        }
                        _generateurs[i].fT_R_generateur = r_gen;
                    }

                    for (int i = startGen; i < _generateurs.Count; i++)
                    {
                        e_Mode_Production e_Mode_Production0 = (e_Mode_Production)_generateurs[i].Mode_production;
                        switch (e_Mode_Production0)
                        {
                            case e_Mode_Production.chauff:
                            case e_Mode_Production.chauff_refroid:
                            case e_Mode_Production.chauff_ecs_cont:

                                // Only heating-mode generators from startGen onward are marked as
                                // part of the combustion cascade.
                                _generateurs[i].fT_is_cascade_GFL = true;
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums zone surfaces into the three totals and derives each zone's surface share. The
        /// totals are added to, so this must run once after m_Init has reset them.
        /// </summary>
        public void m_init_ch_fr_ecs()
        {
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fT_surf_fr_tot += fI_Surface_fr[i, j];
                    fT_surf_ch_tot += fI_Surface_ch[i, j];
                    fT_ECS_Surf_tot += fI_ECS_Surf_z[i, j];
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    // A zero surface total gives zero keys instead of dividing. Example: 200 of
                    // 1000 m² heated gives a key of 0.2.
                    if (fT_surf_ch_tot > 0)
                    {
                        fI_Cle_Zone_Surf_ch[i, j] = fI_Surface_ch[i, j] / fT_surf_ch_tot;
                    }
                    else
                    {
                        fI_Cle_Zone_Surf_ch[i, j] = 0;
                    }

                    if (fT_ECS_Surf_tot > 0)
                    {
                        fI_ECS_Cle_surf_generation_z[i, j] = fI_ECS_Surf_z[i, j] / fT_ECS_Surf_tot;
                    }
                    else
                    {
                        fI_ECS_Cle_surf_generation_z[i, j] = 0;
                    }

                    if (fT_surf_fr_tot > 0)
                    {
                        fI_Cle_Zone_Surf_fr[i, j] = fI_Surface_fr[i, j] / fT_surf_fr_tot;
                    }
                    else
                    {
                        fI_Cle_Zone_Surf_fr[i, j] = 0;
                    }
                }
            }

        }

        /// <summary>
        /// Allocates the network, demand, loss, key and ECS arrays as nb × ft_NbzoneMax, and the
        /// per-building ECS arrays as nb; ft_NbzoneMax must be set first.
        /// </summary>
        public void m_Init_reseau(int nb)
        {

            fi_PCC100_partiel = new double[nb, ft_NbzoneMax];
            fi_Q_recuperable = new double[nb, ft_NbzoneMax];

            fI_Platent = new double[nb, ft_NbzoneMax];

            fI_En_Requis_ch = new double[nb, ft_NbzoneMax];
            fI_En_Requis_fr = new double[nb, ft_NbzoneMax];
            fI_En_Requis_fr_Latent = new double[nb, ft_NbzoneMax];

            fI_En_Requis_CTA_ch = new double[nb, ft_NbzoneMax];
            fI_En_Requis_CTA_fr = new double[nb, ft_NbzoneMax];
            fI_En_Requis_fr_CTA_latent = new double[nb, ft_NbzoneMax];

            fI_En_a_fournir_ch = new double[nb, ft_NbzoneMax];
            fI_En_a_fournir_fr = new double[nb, ft_NbzoneMax];
            fI_En_a_fournir_fr_Latent = new double[nb, ft_NbzoneMax];

            fI_ECS_Surf_z = new double[nb, ft_NbzoneMax];
            fI_Surface_ch = new double[nb, ft_NbzoneMax];
            fI_Surface_fr = new double[nb, ft_NbzoneMax];

            fI_Pdis_perdu_ch = new double[nb, ft_NbzoneMax];
            fI_Pdis_recuperable_ch = new double[nb, ft_NbzoneMax];
            fI_Caux_Circ_ch = new double[nb, ft_NbzoneMax];

            fI_Pdis_perdu_fr = new double[nb, ft_NbzoneMax];
            fI_Pdis_recuperable_fr = new double[nb, ft_NbzoneMax];
            fI_Caux_Circ_fr = new double[nb, ft_NbzoneMax];

            fI_Cle_Bat_ch = new double[nb, ft_NbzoneMax];
            fI_ECS_Cle_puiss_generation_z = new double[nb, ft_NbzoneMax];

            fI_Cle_Bat_fr = new double[nb, ft_NbzoneMax];

            fI_Cle_Zone_Surf_fr = new double[nb, ft_NbzoneMax];
            fI_Cle_Zone_Surf_ch = new double[nb, ft_NbzoneMax];
            fI_ECS_Cle_surf_generation_z = new double[nb, ft_NbzoneMax];

            fI_ECS_Qw_generation_z_h = new double[nb, ft_NbzoneMax];
            fI_ECS_Qw_generation_b_h = new double[nb];
            fI_ECS_Qw_generation_h = 0;
            fI_ECS_Qw_generation_z_an = new double[nb, ft_NbzoneMax];
            fI_ECS_Qw_generation_b_an = new double[nb];
            fI_ECS_Qw_generation_an = 0;
            fI_ECS_Qdw_generation_z_h = new double[nb, ft_NbzoneMax];
            fI_ECS_Qdw_generation_b_h = new double[nb];
            fI_ECS_Qdw_generation_h = 0;
            fI_ECS_Qdw_generation_z_an = new double[nb, ft_NbzoneMax];
            fI_ECS_Qdw_generation_b_an = new double[nb];
            fI_ECS_Qdw_generation_an = 0;
            fI_ECS_Qdwrec_generation_z_h = new double[nb, ft_NbzoneMax];
            fI_ECS_Qdwrec_generation_b_h = new double[nb];
            fI_ECS_Qdwrec_generation_h = 0;
            fI_ECS_Qdwrec_generation_z_an = new double[nb, ft_NbzoneMax];
            fI_ECS_Qdwrec_generation_b_an = new double[nb];
            fI_ECS_Qdwrec_generation_an = 0;
            fI_ECS_Qgw_generation_z_an = new double[nb, ft_NbzoneMax];
            fI_ECS_Qgw_generation_an = 0;
            fI_ECS_Qgwrec_generation_z_an = new double[nb, ft_NbzoneMax];
            fI_ECS_Qgwrec_generation_an = 0;

            // The key arrays are filled with 0 over all nb × ft_NbzoneMax cells.
            for (int i = 0; i < nb; i++)
            {
                for (int j = 0; j < ft_NbzoneMax; j++)
                {
                    fI_Cle_Bat_ch[i, j] = 0;
                    fI_ECS_Cle_puiss_generation_z[i, j] = 0;
                    fI_Cle_Bat_fr[i, j] = 0;
                }
            }
        }

        /// <summary>
        /// Resets the step. At simulation time 0 it first hands the weekly ECS durations to every
        /// storage, computes the operating temperature and, with a network, its heating and cooling
        /// UL values.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            if (TempsSimulation.ValeurDirecte == 0)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    foreach (NoyauStockageECS st in gen.StockagesECS)
                    {
                        // Every storage receives the same array reference, so later changes to
                        // fT_Duree_Hebdo_ecs_z show through it.
                        st.fT_Duree_Hebdo_ecs_z = fT_Duree_Hebdo_ecs_z;
                    }
                }

                m_Calcul_la_temperature_de_fonctionnement_de_la_génération_fin();

                if (fT_Reseau_Inter_Existe)
                {
                    if (fT_surf_ch_tot > 0)
                    {
                        // UL values are computed only for the sides that have heated or cooled
                        // surface, and m_Energie_a_fournir computes network losses only when they
                        // are positive.
                        _reseauEauInter.m_Calcul_UL_ch();
                    }
                    if (fT_surf_fr_tot > 0)
                    {
                        _reseauEauInter.m_Calcul_UL_fr();
                    }
                }
            }

            if (fT_Reseau_Inter_Existe)
            {
                _reseauEauInter.m_INIT_Pas_En_Cours();
            }

            this.fI_Tdep_max_ch = 0;
            // 99999 lets the first network return temperature become the minimum.
            this.fI_Tret_min_ch = 99999;

            // Heating nominal power is re-summed from the generators' current fT_Pn for
            // heating-mode generators, after each generator resets its own step.
            fT_Pnom_totale_ch = 0;
            foreach (NoyauGenerateur gen in _generateurs)
            {
                gen.m_INIT_Pas_En_Cours();

                e_Mode_Production e_Mode_Production1 = (e_Mode_Production)gen.Mode_production;
                switch (e_Mode_Production1)
                {
                    case e_Mode_Production.chauff:
                    case e_Mode_Production.chauff_refroid:
                    case e_Mode_Production.chauff_ecs_cont:
                        fT_Pnom_totale_ch += gen.fT_Pn * gen.Nb_identique;
                        break;
                }
            }

            fI_puis_a_fournir_Total_ch = 0;
            fI_puis_a_fournir_Total_fr = 0;
            fI_ECS_Puiss_generation_an = 0;
            fI_consommation_generation_Aux = 0;
            fI_Energie_primaire_generation_Aux = 0;
            fI_perte_recuperee = 0;
            fI_perte_generation = 0;
            fI_perte_stockages = 0;
            fI_flag_phase_max_ch = 0;

            // Only cells within each building's zone count are reset; these are the ones read by
            // the per-step methods.
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_Platent[i, j] = 0;
                    fI_En_Requis_ch[i, j] = 0;
                    fI_En_Requis_fr[i, j] = 0;
                    fI_En_a_fournir_ch[i, j] = 0;
                    fI_En_a_fournir_fr[i, j] = 0;
                    fI_En_Requis_fr_Latent[i, j] = 0;
                    fI_En_a_fournir_fr_Latent[i, j] = 0;
                    fi_Q_recuperable[i, j] = 0;
                    fI_En_Requis_CTA_fr[i, j] = 0;
                    fI_En_Requis_CTA_ch[i, j] = 0;
                    fI_En_Requis_fr_CTA_latent[i, j] = 0;
                    fI_Pdis_perdu_ch[i, j] = 0;
                    fI_Pdis_recuperable_ch[i, j] = 0;
                    fI_Caux_Circ_ch[i, j] = 0;
                    fI_Pdis_perdu_fr[i, j] = 0;
                    fI_Pdis_recuperable_fr[i, j] = 0;
                    fI_Caux_Circ_fr[i, j] = 0;
                    fI_ECS_Qw_generation_z_h[i, j] = 0;
                    fI_ECS_Qw_generation_b_h[i] = 0;
                    fI_ECS_Qdw_generation_z_h[i, j] = 0;
                    fI_ECS_Qdw_generation_b_h[i] = 0;
                    fI_ECS_Qdwrec_generation_z_h[i, j] = 0;
                    fI_ECS_Qdwrec_generation_b_h[i] = 0;
                }
            }

            fI_Occ = 0;

        }

        /// <summary>
        /// Builds the step's per-zone energies to supply and the demand keys. It adds network
        /// losses by surface share, sums the requirements, clears out-of-season values and computes
        /// heating, cooling and ECS keys.
        /// </summary>
        public void m_Energie_a_fournir()
        {

            if (fT_Reseau_Inter_Existe)
            {

                if (_reseauEauInter.fi_UL_ch > 0)
                {
                    // Network losses are computed only in the matching season and only when the
                    // network's UL is positive.
                    if (FlagSaisonChauffe.ValeurAuPasDeTemps > 0)
                    {
                        _reseauEauInter.m_Calcul_Pertes_Distribution_ch();
                    }
                }

                if (_reseauEauInter.fi_UL_fr > 0)
                {
                    if (FlagSaisonRefroidissement.ValeurAuPasDeTemps > 0)
                    {
                        _reseauEauInter.m_Calcul_Pertes_Distribution_fr();
                    }
                }

                for (int i = 0; i < fT_NB_Bat; i++)
                {
                    for (int j = 0; j < ft_Nbzone[i]; j++)
                    {
                        if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
                        {
                            if (fT_surf_ch_tot > 0)
                            {
                                // Network losses go to zones by heated surface. Example: 200 of
                                // 1000 m² with a 5 kW loss gives 1 kW.
                                fI_Pdis_perdu_ch[i, j] += fI_Surface_ch[i, j] * _reseauEauInter.fI_Pdis_perdu_ch / fT_surf_ch_tot;
                                fI_Pdis_recuperable_ch[i, j] += fI_Surface_ch[i, j] * _reseauEauInter.fI_Pdis_recuperable_ch / fT_surf_ch_tot;
                                fI_Caux_Circ_ch[i, j] += fI_Surface_ch[i, j] * _reseauEauInter.fI_Cir_Caux_ch / fT_surf_ch_tot;
                            }
                        }

                        if (FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                        {
                            if (fT_surf_fr_tot > 0)
                            {
                                fI_Pdis_perdu_fr[i, j] += fI_Surface_fr[i, j] * _reseauEauInter.fI_Pdis_perdu_fr / fT_surf_fr_tot;
                                fI_Pdis_recuperable_fr[i, j] += fI_Surface_fr[i, j] * _reseauEauInter.fI_Pdis_recuperable_fr / fT_surf_fr_tot;
                                fI_Caux_Circ_fr[i, j] += fI_Surface_fr[i, j] * _reseauEauInter.fI_Cir_Caux_fr / fT_surf_fr_tot;
                            }
                        }
                    }
                }
                fI_Tdep_max_ch = Math.Max(fI_Tdep_max_ch, _reseauEauInter.fi_TetaD_ch);
                fI_Tret_min_ch = Math.Min(fI_Tret_min_ch, _reseauEauInter.fi_TetaR_ch);
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    // Energy to supply is the air-handler need plus the zone need plus both kinds
                    // of distribution loss; latent cooling is kept apart.
                    fI_En_a_fournir_ch[i, j] = fI_En_Requis_CTA_ch[i, j] + fI_En_Requis_ch[i, j] + fI_Pdis_perdu_ch[i, j] + fI_Pdis_recuperable_ch[i, j];
                    fI_En_a_fournir_fr[i, j] = fI_En_Requis_CTA_fr[i, j] + fI_En_Requis_fr[i, j] + fI_Pdis_perdu_fr[i, j] + fI_Pdis_recuperable_fr[i, j];
                    fI_En_a_fournir_fr_Latent[i, j] = fI_En_Requis_fr_CTA_latent[i, j] + fI_Platent[i, j];
                }
            }

            int nbmois = Mois.ValeurDirecte;
            // Mois must run from 1 to 12, since it indexes the monthly arrays at month − 1.
            // Example: 24 steps with fI_Occ 1 add 1.0.
            fI_TOcc_mois[nbmois - 1] += fI_Occ / 24.0;

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    // Out-of-season values are zeroed after they are summed but before the totals,
                    // so the totals and keys only count in-season demand.
                    if (FlagSaisonChauffe.ValeurAuPasDeTemps == 0)
                    {
                        fI_En_a_fournir_ch[i, j] = 0;
                    }
                    if (FlagSaisonRefroidissement.ValeurAuPasDeTemps == 0)
                    {
                        fI_En_a_fournir_fr[i, j] = 0;
                        fI_En_a_fournir_fr_Latent[i, j] = 0;
                    }

                    fI_puis_a_fournir_Total_fr += fI_En_a_fournir_fr[i, j] + fI_En_a_fournir_fr_Latent[i, j];
                    fI_puis_a_fournir_Total_ch += fI_En_a_fournir_ch[i, j];
                    // The ECS step total counts Qw and Qdw of every zone as written by
                    // m_ECS_reseau_energie_pertes_recup.
                    fI_ECS_Puiss_generation_an += fI_ECS_Qw_generation_z_h[i, j] + fI_ECS_Qdw_generation_z_h[i, j];
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    // The flags depend only on the totals, so every zone gets the same flag value.
                    // Example: zone demands 3 and 7 give keys 0.3 and 0.7.
                    if (fI_puis_a_fournir_Total_ch > 0)
                    {
                        fI_Flag_bat_ch = 1;
                        fI_Cle_Bat_ch[i, j] = fI_En_a_fournir_ch[i, j] / fI_puis_a_fournir_Total_ch;
                    }
                    else
                    {
                        fI_Flag_bat_ch = 0;
                        fI_Cle_Bat_ch[i, j] = 0;
                    }

                    if (fI_puis_a_fournir_Total_fr > 0)
                    {
                        fI_Flag_bat_fr = 1;
                        fI_Cle_Bat_fr[i, j] = (double)(fI_En_a_fournir_fr[i, j] + fI_En_a_fournir_fr_Latent[i, j]) / fI_puis_a_fournir_Total_fr;
                    }
                    else
                    {
                        fI_Flag_bat_fr = 0;
                        fI_Cle_Bat_fr[i, j] = 0;
                    }

                    if (fI_ECS_Puiss_generation_an > 0)
                    {
                        fI_ECS_Flag_bat_generation = 1;
                        fI_ECS_Cle_puiss_generation_z[i, j] = (double)(fI_ECS_Qw_generation_z_h[i, j] + fI_ECS_Qdw_generation_z_h[i, j]) / fI_ECS_Puiss_generation_an;
                    }
                    else
                    {
                        fI_ECS_Flag_bat_generation = 0;
                        fI_ECS_Cle_puiss_generation_z[i, j] = 0;

                    }
                }
            }
        }

        /// <summary>
        /// Allocates the step's demand to generators. It adds back last step's clipped power,
        /// applies solar coverage, clips heating above nominal power, splits heating, ECS and
        /// cooling by the management type, runs each generator's step and spreads losses.
        /// </summary>
        public void m_charge_perte_consommation_de_la_generation()
        {

            if (this.ft_flag_direct_joule == true)
            {
                m_cumul_energie_fournir_effet_joule_direct();
            }
            else
            {
                // Power clipped at the previous step is added to this step's demand. Example: 3 kW
                // clipped plus 10 kW demand gives 13 kW.
                fI_puis_a_fournir_Total_fr += fi_Puiss_ecrete_fr;
                fI_puis_a_fournir_Total_ch += fi_Puiss_ecrete_ch;
                this.fi_puis_a_fournir_Total_init_ecs = fI_ECS_Puiss_generation_an;
                this.fi_puis_a_fournir_Total_init_ch = fI_puis_a_fournir_Total_ch;
                fI_puis_a_fournir_Total_ch_mois[this.Mois.ValeurDirecte - 1] += this.fi_puis_a_fournir_Total_init_ch;
                this.fI_puis_a_fournir_Total_ecs_mois[this.Mois.ValeurDirecte - 1] += this.fi_puis_a_fournir_Total_init_ecs;


                // Solar results are recomputed when the month advances; m_Apport_solaire reads the
                // index fI_mois_1 before it is moved to the current month.
                if (_donnees.SOLAIRES_SYSTEMES.Count > 0 && this.fI_mois_1 < this.Mois.ValeurDirecte)
                {
                    m_Apport_solaire();
                    this.fI_mois_1 = this.Mois.ValeurDirecte;
                }

                fI_puis_a_fournir_Total_ch *= (1 - fI_solaire_Fch);
                // ECS demand after solar. Example: 10 kW base, 1 kW solar loss, Fecs 0.2 and 0.5
                // kW backup loss give 11 × 0.8 + 0.5 = 9.3 kW.
                fI_ECS_Puiss_generation_an = (fi_puis_a_fournir_Total_init_ecs + fI_solaire_ecs_Qdwsa) * (1 - fI_solaire_Fecs) + fI_solaire_ecs_Qgw;
                fI_fournie_par_solaire_ch = fi_puis_a_fournir_Total_init_ch * fI_solaire_Fch;
                fI_fournie_par_solaire_ecs = fi_puis_a_fournir_Total_init_ecs * fI_solaire_Fecs;


                //Pour les générateurs autres que PAC et effèt joule direct
                if (_generateurs[0].fT_is_DRV == false && _generateurs[0].fT_is_PACBE == false && ft_is_PLANCHER_APPOINT_ELEC == false)
                {
                    // A peak phase (flag 2) starts a four-step window; during it clipping happens
                    // without an alert, and after it clipping raises alert 12.
                    if (fI_flag_phase_max_ch == 2)
                    {
                        fi_Duree_max_ch = 4;
                    }
                    else
                    {
                        fi_Duree_max_ch = Math.Max(0, fi_Duree_max_ch - 1);
                    }

                    if (fi_Duree_max_ch > 0)
                    {
                        if (fI_puis_a_fournir_Total_ch > fT_Pnom_totale_ch)
                        {
                            // Example: 120 kW demand against 100 kW nominal clips 20 kW, supplies
                            // 100 kW now and carries the 20 kW to the next step.
                            fi_Puiss_ecrete_ch = Math.Max(0, fI_puis_a_fournir_Total_ch - fT_Pnom_totale_ch);
                            fI_puis_a_fournir_Total_ch -= fi_Puiss_ecrete_ch;
                        }
                        else
                        {
                            fi_Puiss_ecrete_ch = 0;
                        }
                    }
                    else
                    {
                        if (fI_puis_a_fournir_Total_ch > fT_Pnom_totale_ch)
                        {
                            fi_Puiss_ecrete_ch = Math.Max(0, fI_puis_a_fournir_Total_ch - fT_Pnom_totale_ch);
                            fI_puis_a_fournir_Total_ch -= fi_Puiss_ecrete_ch;
                        }
                        else
                        {
                            fi_Puiss_ecrete_ch = 0;
                        }

                        if (fi_Puiss_ecrete_ch != 0)
                        {
                            NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                        }
                    }
                }

                if (fI_puis_a_fournir_Total_fr > fT_Pnom_totale_fr)
                {
                    fi_Depassement_froid = true;
                }
                else
                {
                    fi_Depassement_froid = false;
                }

                fI_flag_marche = 1;

                // The running flag drops to 0 only with no demand of any kind and no clipping; the
                // next step's temperature method reads it.
                if (fI_ECS_Flag_bat_generation == 0 && fI_Flag_bat_ch == 0 && fI_Flag_bat_fr == 0 && fi_Puiss_ecrete_ch == 0)
                {
                    fI_flag_marche = 0;
                }

                //Pour les générateurs PAC et effèt joule direct
                if (_generateurs[0].fT_is_PACBE)
                {
                    _generateurs[0].fI_puis_a_fournir_ch = fI_puis_a_fournir_Total_ch;
                    _generateurs[0].fI_puis_a_fournir_fr = fI_puis_a_fournir_Total_fr;
                    //'cumul pour avoir la puiss à fournir par zone + cumul énergie à fournir

                    m_PACBE_CUMUL_ENERGIE_REQUISE();
                }

                if (ft_Flag_production_ch == true)
                {

                    if (ft_flag_reseau_ch == true)
                    {
                        if (!_generateurs[0].fT_is_PACBE)
                        {
                            // Management 0 splits the total in proportion to nominal power; other
                            // values fill heating generators in list order up to Pn × Nb_identique
                            // and raise alert 12 if demand remains. Example: 150 kW over 100 and
                            // 80 kW units gives 100 then 50.
                            if (_donnees.Type_gestion == 0)
                            {
                                foreach (NoyauGenerateur gen in _generateurs)
                                {
                                    if (gen.fT_is_CH == true) gen.fI_puis_a_fournir_ch = fI_puis_a_fournir_Total_ch * ((gen.fT_Pn * gen.Nb_identique) / fT_Pnom_totale_ch);
                                }
                            }
                            else
                            {
                                double restant = fI_puis_a_fournir_Total_ch;
                                foreach (NoyauGenerateur gen in _generateurs)
                                {
                                    if (gen.fT_is_CH == true)
                                    {
                                        gen.fI_puis_a_fournir_ch = Math.Min(restant, gen.fT_Pn * gen.Nb_identique);
                                        restant = Math.Max(0, restant - gen.fT_Pn * gen.Nb_identique);
                                    }
                                }

                                if (restant > 0)
                                {
                                    NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                                }
                            }
                            // Shares are recomputed from the powers just assigned (bCalcPart
                            // true).
                            m_Repartitions_Energie_a_fournir_CH(true);
                        }

                    }
                    else if (ft_flag_PAC_CH && ft_flag_Gaz_liquide_fioul == false && !_generateurs[0].fT_is_PACBE)
                    {
                        if (_donnees.Type_gestion == 0)
                        {
                            foreach (NoyauGenerateur gen in _generateurs)
                            {
                                if (gen.fT_is_CH == true) gen.fI_puis_a_fournir_ch = fI_puis_a_fournir_Total_ch * ((gen.fT_Pn * gen.Nb_identique) / fT_Pnom_totale_ch);
                            }
                        }
                        else
                        {
                            double restant = fI_puis_a_fournir_Total_ch;
                            foreach (NoyauGenerateur gen in _generateurs)
                            {
                                if (gen.fT_is_CH == true)
                                {
                                    gen.fI_puis_a_fournir_ch = Math.Min(restant, gen.fT_Pn * gen.Nb_identique);
                                    restant = Math.Max(0, restant - gen.fT_Pn * gen.Nb_identique);
                                }
                            }

                            if (restant > 0)
                            {
                                NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                            }
                        }
                        m_Repartitions_Energie_a_fournir_CH(true);
                    }
                    else if (ft_flag_Gaz_liquide_fioul && !_generateurs[0].fT_is_PACBE && ft_flag_reseau_ch == false)
                    {

                        if (_generateurs[0].fT_is_FRIGO)
                        {
                            m_Part_a_fournir_THERMOFRIGOPOMPE();
                        }
                        m_Repartitions_Energie_a_fournir_CH(false);
                    }
                }

                if (this.fT_ECS_Flag_prod_generation == true && !_generateurs[0].fT_is_PACBE)
                {

                    if (_donnees.Type_gestion == 0)
                    {
                        // Management 0 gives each ECS generator its nominal share; alert 12 is
                        // raised if the summed power is below the stored ECS nominal total.
                        double nb = 0;
                        foreach (NoyauGenerateur gen in _generateurs)
                        {
                            if (gen.fT_is_ECS == true)
                            {
                                nb += gen.fT_Pn * gen.Nb_identique;
                                gen.fT_Part_Global_totale_ecs = (gen.fT_Pn * gen.Nb_identique) / fT_ECS_Pnom_generation;
                            }
                        }

                        if (nb < fT_ECS_Pnom_generation)
                        {
                            NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                        }
                    }
                    else
                    {
                        double restant = fI_ECS_Puiss_generation_an;
                        foreach (NoyauGenerateur gen in _generateurs)
                        {
                            if (gen.fT_is_ECS == true)
                            {
                                if (fI_ECS_Puiss_generation_an > 0)
                                {
                                    // Otherwise ECS generators are filled in order. Example: 30 kW
                                    // over two 20 kW units gives 20/30 then 10/30.
                                    gen.fT_Part_Global_totale_ecs = Math.Min(restant, gen.fT_Pn * gen.Nb_identique) / fI_ECS_Puiss_generation_an;
                                    restant = Math.Max(0, restant - gen.fT_Pn * gen.Nb_identique);
                                }
                                else
                                {
                                    gen.fT_Part_Global_totale_ecs = 0;
                                }
                            }
                        }

                        if (restant > 0)
                        {
                            NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                        }
                    }

                    m_Repartitions_Energie_a_fournir_ECS();
                }

                if (ft_Flag_production_fr == true && !_generateurs[0].fT_is_PACBE)
                {
                    // Cooling shares are proportional to nominal cooling power under management 0
                    // or when demand exceeds nominal power; otherwise modes 2 and 3 are filled in
                    // order.
                    if (_donnees.Type_gestion == 0 || fi_Depassement_froid == true)
                    {
                        foreach (NoyauGenerateur gen in _generateurs)
                        {
                            if (gen.fT_is_FR == true)
                            {
                                gen.fT_Part_Global_totale_fr = (gen.fT_Pn_fr * gen.Nb_identique) / fT_Pnom_totale_fr;
                            }
                        }
                    }
                    else
                    {
                        double restant = fI_puis_a_fournir_Total_fr;
                        foreach (NoyauGenerateur gen in _generateurs)
                        {
                            if (gen.Mode_production == 2 || gen.Mode_production == 3) //9/10/2011: Refroidissement=Pompe à chaleur ou mixte
                            {
                                if (fI_puis_a_fournir_Total_fr > 0)
                                {
                                    gen.fT_Part_Global_totale_fr = (Math.Min(restant, gen.fT_Pn_fr * gen.Nb_identique) / fI_puis_a_fournir_Total_fr);
                                    restant = Math.Max(0, restant - gen.fT_Pn_fr * gen.Nb_identique);
                                }
                                else
                                {
                                    gen.fT_Part_Global_totale_fr = 0;
                                }
                            }
                        }

                        if (restant > 0)
                        {
                            NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                        }
                    }

                    m_Repartitions_Energie_a_fournir_FR();
                }

                // The keys passed to generators are demand keys when there is demand, else surface
                // keys; the same choice is made for cooling.
                if (fI_Flag_bat_ch == 1)
                {
                    fi_cle_pac_ch = fI_Cle_Bat_ch;
                }
                else
                {
                    fi_cle_pac_ch = fI_Cle_Zone_Surf_ch;
                }

                if (fI_Flag_bat_fr == 1)
                {
                    fi_cle_pac_fr = fI_Cle_Bat_fr;
                }
                else
                {
                    fi_cle_pac_fr = fI_Cle_Zone_Surf_fr;
                }

                foreach (NoyauGenerateur gen in _generateurs)
                {
                    // With a PACBE generator 0, power assignment for the other generators runs
                    // once, right before generator 1's step, after generator 0 has computed its
                    // remaining demand.
                    if (gen != _generateurs[0] && gen == _generateurs[1] && _generateurs[0].fT_is_PACBE)
                    {
                        m_PACBE_ASSIGNATION_PUISSANCE();
                    }

                    gen.m_perte_conso_Horaire(ft_is_PLANCHER_APPOINT_ELEC, fi_cle_pac_ch, fi_cle_pac_fr, fI_ECS_Flag_bat_generation);
                }

                foreach (NoyauGenerateur gen in _generateurs)
                {
                    fI_consommation_generation_Aux += NoyauAides.SommeMatrice(gen.fI_Consommation_Qcirg_z);
                }

                // Solar ECS losses and auxiliaries are added once fI_mois_1 has moved past 1; the
                // auxiliary value is multiplied by NoyauConstantes.CEP_ELEC for the primary-energy
                // sum.
                if (_donnees.SOLAIRES_SYSTEMES.Count > 0 && fI_mois_1 > 1)
                {
                    fI_perte_recuperee += fI_solaire_ecs_Qgw_rec;
                    fI_perte_generation += fI_solaire_ecs_Qgw + fI_solaire_ecs_Qdwsa * (1 - fI_solaire_Fecs);
                    fI_perte_stockages += fI_solaire_ecs_Qgw;
                    fI_consommation_generation_Aux += fI_solaire_Cax;
                    fI_Energie_primaire_generation_Aux += fI_solaire_Cax * NoyauConstantes.CEP_ELEC;
                }

                // The zone split of recovered losses uses the loss sums gathered above, so it runs
                // last.
                m_Reattribution_Par_Batiment_generateur_autres();
            }
            // Outputs are written in MensuelAnnuel mode, in the direct-Joule case as well.
            if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
            {
                m_Sorties();
            }
        }

        /// <summary>
        /// Hands monthly demand and occupancy to solar system 0, runs its calculation, then reads
        /// its results for month fI_mois_1 and converts them to a mean power per step.
        /// </summary>
        public void m_Apport_solaire()
        {

            _systemesSolaires[0].fI_NjOcc = fI_TOcc_mois;

            for (int i = 0; i < 12; i++)
            {
                // Demands are multiplied by 1000 going in; results are divided by 1000 and by the
                // month's hours coming back. Example: 744000 over a 31-day month gives 744000 /
                // 1000 / 744 = 1.
                _systemesSolaires[0].fI_Q_ECS[i] = fI_puis_a_fournir_Total_ecs_mois[i] * 1000;
            }

            // Heating demand is passed only for Systeme above 2.
            if (_systemesSolaires[0].Systeme > 2)
            {
                for (int i = 0; i < 12; i++)
                {
                    _systemesSolaires[0].fI_Q_CH[i] = fI_puis_a_fournir_Total_ch_mois[i] * 1000;
                }
            }
            _systemesSolaires[0].fI_mois = this.fI_mois_1;

            _systemesSolaires[0].m_Conso_perte_auxilaire();

            fI_solaire_Fecs = _systemesSolaires[0].fI_F[this.fI_mois_1 - 1, 0];
            fI_solaire_Fch = _systemesSolaires[0].fI_F[this.fI_mois_1 - 1, 1];
            fI_solaire_ecs_Qdwsa = _systemesSolaires[0].fI_Qdwsa[this.fI_mois_1 - 1] / 1000 / (NombreDeJoursMois.ValeurDirecte[this.fI_mois_1 - 1] * 24);
            fI_solaire_ecs_Qgw = _systemesSolaires[0].fI_Qgw_appoint[this.fI_mois_1 - 1] / 1000 / (NombreDeJoursMois.ValeurDirecte[this.fI_mois_1 - 1] * 24);
            fI_solaire_ecs_Qgw_rec = _systemesSolaires[0].fI_Qgw_rec[this.fI_mois_1 - 1] / 1000 / (NombreDeJoursMois.ValeurDirecte[this.fI_mois_1 - 1] * 24);
            fI_solaire_Cax = _systemesSolaires[0].fI_Cax[this.fI_mois_1 - 1] / 1000 / (NombreDeJoursMois.ValeurDirecte[this.fI_mois_1 - 1] * 24);
        }

        /// <summary>
        /// For a thermo-frigo pump in first position, gives it the share its nominal power covers,
        /// capped at 1, and scales the other heating generators' cascade shares by what is left.
        /// Example: 20 kW against 50 kW demand gives 0.4, and the others keep 0.6 of their saved
        /// shares.
        /// </summary>
        private void m_Part_a_fournir_THERMOFRIGOPOMPE()
        {
            if (_generateurs[0].fT_is_CH == true)
            {
                if (fI_puis_a_fournir_Total_ch > 0)
                {
                    _generateurs[0].fT_Part_Global_totale_ch = (_generateurs[0].fT_Pn * _generateurs[0].Nb_identique) / fI_puis_a_fournir_Total_ch;
                    if (_generateurs[0].fT_Part_Global_totale_ch > 1)
                    {
                        _generateurs[0].fT_Part_Global_totale_ch = 1;
                    }
                }
                else
                {
                    _generateurs[0].fT_Part_Global_totale_ch = 0;
                }
            }
            for (int i = 1; i < _generateurs.Count; i++)
            {
                if (_generateurs[i].fT_is_CH == true)
                {
                    _generateurs[i].fT_Part_Global_totale_ch = (1 - _generateurs[0].fT_Part_Global_totale_ch) * _generateurs[i].fT_Part_Global_totale_ch_old;
                }
            }
        }

        /// <summary>
        /// Splits the step's heating total over zones by key, then over heating generators by
        /// share, and records the per-zone values and, in MensuelAnnuel mode, the annual sums and
        /// required energies.
        /// </summary>
        private void m_Repartitions_Energie_a_fournir_CH(bool bCalcPart)
        {
            if (bCalcPart)
            {
                foreach (NoyauGenerateur gen in _generateurs)
                {
                    if (gen.fT_is_CH == true)
                    {
                        if (fI_puis_a_fournir_Total_ch > 0)
                        {
                            // With bCalcPart each share is the generator's assigned power over the
                            // total. Example: 50 of 150 kW gives one third; a zero total gives 0.
                            gen.fT_Part_Global_totale_ch = gen.fI_puis_a_fournir_ch / fI_puis_a_fournir_Total_ch;
                        }
                        else
                        {
                            gen.fT_Part_Global_totale_ch = 0;
                        }
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_puis_a_fournir_Total_z_ch[i, j] = 0;
                    if (ft_Flag_production_ch == true)
                    {
                        if (fI_Flag_bat_ch == 1)
                        {
                            fI_puis_a_fournir_Total_z_ch[i, j] = fI_puis_a_fournir_Total_ch * fI_Cle_Bat_ch[i, j];
                        }
                        else
                        {
                            fI_puis_a_fournir_Total_z_ch[i, j] = fI_puis_a_fournir_Total_ch * fI_Cle_Zone_Surf_ch[i, j];
                        }
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.fT_is_CH == true)
                        {
                            gen.fI_puis_a_fournir_ch += fI_puis_a_fournir_Total_z_ch[i, j] * gen.fT_Part_Global_totale_ch;
                            // The per-zone value is overwritten each step, while the _an array
                            // keeps the running sum.
                            gen.fi_puis_a_fournir_ch_z[i, j] = fI_puis_a_fournir_Total_z_ch[i, j] * gen.fT_Part_Global_totale_ch;

                            if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                            {

                                gen.fI_puis_a_fournir_ch_z_an[i, j] += gen.fi_puis_a_fournir_ch_z[i, j];

                                NoyauSorties.InstancePartagee.Add_Energies_requises(i, j, 0, gen.fi_puis_a_fournir_ch_z[i, j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads the cooling total over zones by key and hands each zone's value to generators in
        /// modes 2 and 3 according to their cooling share.
        /// </summary>
        private void m_Repartitions_Energie_a_fournir_FR()
        {
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_puis_a_fournir_Total_z_fr[i, j] = 0;

                    if (fI_Flag_bat_fr == 1)
                    {
                        fI_puis_a_fournir_Total_z_fr[i, j] = fI_puis_a_fournir_Total_fr * fI_Cle_Bat_fr[i, j];
                    }
                    else
                    {
                        fI_puis_a_fournir_Total_z_fr[i, j] = fI_puis_a_fournir_Total_fr * fI_Cle_Zone_Surf_fr[i, j];
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.Mode_production == 2 || gen.Mode_production == 3)
                        {
                            gen.fI_puis_a_fournir_fr += fI_puis_a_fournir_Total_z_fr[i, j] * gen.fT_Part_Global_totale_fr;
                            gen.fI_puis_a_fournir_fr_z[i, j] = fI_puis_a_fournir_Total_z_fr[i, j] * gen.fT_Part_Global_totale_fr;


                            if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                            {

                                gen.fI_puis_a_fournir_fr_z_an[i, j] += gen.fI_puis_a_fournir_fr_z[i, j];

                                // Category 1 marks cooling in the required-energy output, as 0
                                // marks heating and 2 ECS elsewhere in this class.
                                NoyauSorties.InstancePartagee.Add_Energies_requises(i, j, 1, gen.fI_puis_a_fournir_fr_z[i, j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spreads the ECS total over zones with the demand key or the surface key, then over ECS
        /// generators by share; in MensuelAnnuel mode it also reports the final energy under
        /// category 2.
        /// </summary>
        private void m_Repartitions_Energie_a_fournir_ECS()
        {
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_ECS_Puiss_generation_z_an[i, j] = 0;

                    if (fT_ECS_Flag_prod_generation == true)
                    {
                        if (fI_ECS_Flag_bat_generation == 1)
                        {
                            fI_ECS_Puiss_generation_z_an[i, j] = fI_ECS_Puiss_generation_an * fI_ECS_Cle_puiss_generation_z[i, j];
                        }
                        else
                        {
                            fI_ECS_Puiss_generation_z_an[i, j] = fI_ECS_Puiss_generation_an * fI_ECS_Cle_surf_generation_z[i, j];
                        }
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    foreach (NoyauGenerateur gen in _generateurs)
                    {
                        if (gen.fT_is_ECS == true)
                        {
                            gen.fI_puis_a_fournir_ecs = gen.fI_puis_a_fournir_ecs + (fI_ECS_Puiss_generation_z_an[i, j] * gen.fT_Part_Global_totale_ecs);
                            gen.fI_puis_a_fournir_ecs_z[i, j] = (fI_ECS_Puiss_generation_z_an[i, j] * gen.fT_Part_Global_totale_ecs);

                            if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                            {

                                gen.fI_puis_a_fournir_ecs_z_an[i, j] += gen.fI_puis_a_fournir_ecs_z[i, j];

                                NoyauSorties.InstancePartagee.Add_Energies_requises(i, j, 2, gen.fI_puis_a_fournir_ecs_z[i, j]);


                                NoyauSorties.InstancePartagee.Add_Generation_EF_CH_KiloWatt(i, 2, gen.Energie_ch, gen.fI_puis_a_fournir_ecs_z[i, j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records one zone's ECS need, distribution loss and recovered loss for the current step.
        /// Zone values are overwritten, building and overall values are added so that several zones
        /// of a building add up, and the _an values keep running sums.
        /// </summary>
        public void m_ECS_reseau_energie_pertes_recup(int num_b, int num_z, double Qw, double Qdw, double Qdwrec)
        {
            fI_ECS_Qw_generation_z_h[num_b, num_z] = Qw;
            fI_ECS_Qw_generation_b_h[num_b] = fI_ECS_Qw_generation_b_h[num_b] + Qw;
            fI_ECS_Qw_generation_h += Qw;

            fI_ECS_Qw_generation_z_an[num_b, num_z] = fI_ECS_Qw_generation_z_an[num_b, num_z] + Qw;
            fI_ECS_Qw_generation_b_an[num_b] = fI_ECS_Qw_generation_b_an[num_b] + Qw;
            fI_ECS_Qw_generation_an += Qw;


            fI_ECS_Qdw_generation_z_h[num_b, num_z] = Qdw;
            fI_ECS_Qdw_generation_b_h[num_b] = fI_ECS_Qdw_generation_b_h[num_b] + Qdw;
            fI_ECS_Qdw_generation_h += Qdw;

            fI_ECS_Qdw_generation_z_an[num_b, num_z] = fI_ECS_Qdw_generation_z_an[num_b, num_z] + Qdw;
            fI_ECS_Qdw_generation_b_an[num_b] = fI_ECS_Qdw_generation_b_an[num_b] + Qdw;
            fI_ECS_Qdw_generation_an += Qdw;

            fI_ECS_Qdwrec_generation_z_h[num_b, num_z] = Qdwrec;
            fI_ECS_Qdwrec_generation_b_h[num_b] = fI_ECS_Qdwrec_generation_b_h[num_b] + Qdwrec;
            fI_ECS_Qdwrec_generation_h += Qdwrec;

            fI_ECS_Qdwrec_generation_z_an[num_b, num_z] = fI_ECS_Qdwrec_generation_z_an[num_b, num_z] + Qdwrec;
            fI_ECS_Qdwrec_generation_b_an[num_b] = fI_ECS_Qdwrec_generation_b_an[num_b] + Qdwrec;
            fI_ECS_Qdwrec_generation_an += Qdwrec;
        }

        /// <summary>
        /// Writes the step's syntheses per building and zone: requirements, solar supply and
        /// coverage bases, total generation losses, distribution auxiliaries and solar auxiliaries,
        /// each split with the same demand-or-surface key rule used for allocation.
        /// </summary>
        public void m_Sorties()
        {
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_requis_ch, fI_En_Requis_ch[i, j] + fI_En_Requis_CTA_ch[i, j]);
                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_requis_fr, fI_En_Requis_fr[i, j] + fI_En_Requis_CTA_fr[i, j]);
                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_requis_ecs, fI_ECS_Qw_generation_z_h[i, j] + fI_ECS_Qdw_generation_z_h[i, j]);

                    if (fI_Flag_bat_ch == 1)
                    {
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_solaire_energie_ch, fI_fournie_par_solaire_ch * fI_Cle_Bat_ch[i, j]);
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ch, fI_En_a_fournir_ch[i, j]);
                    }
                    else
                    {
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_solaire_energie_ch, fI_fournie_par_solaire_ch * fI_Cle_Zone_Surf_ch[i, j]);
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ch, fI_En_a_fournir_ch[i, j]);
                    }

                    if (fI_ECS_Flag_bat_generation == 1)
                    {
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_solaire_energie_ecs, (fI_fournie_par_solaire_ecs * fI_ECS_Cle_puiss_generation_z[i, j]));
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ecs, fI_ECS_Qw_generation_z_h[i, j] + fI_ECS_Qdw_generation_z_h[i, j]);
                    }
                    else
                    {
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_solaire_energie_ecs, (fI_fournie_par_solaire_ecs * fI_ECS_Cle_surf_generation_z[i, j]));
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ecs, fI_ECS_Qw_generation_z_h[i, j] + fI_ECS_Qdw_generation_z_h[i, j]);
                    }

                    if (fI_ECS_Flag_bat_generation == 1)
                    {
                        // The loss total adds both distribution losses, annual ECS distribution
                        // loss, generation loss and the zone's share of the solar ECS loss.
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_perte_totale_gene, fI_Pdis_perdu_fr[i, j] + fI_Pdis_recuperable_fr[i, j] + fI_Pdis_perdu_ch[i, j] + fI_Pdis_recuperable_ch[i, j] + fI_ECS_Qdw_generation_z_an[i, j] + fI_Perte_totale_generation[i, j] + fI_solaire_ecs_Qdwsa * fI_ECS_Cle_puiss_generation_z[i, j]);

                    }
                    else
                    {
                        NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_perte_totale_gene, fI_Pdis_perdu_fr[i, j] + fI_Pdis_recuperable_fr[i, j] + fI_Pdis_perdu_ch[i, j] + fI_Pdis_recuperable_ch[i, j] + fI_ECS_Qdw_generation_z_an[i, j] + fI_Perte_totale_generation[i, j] + fI_solaire_ecs_Qdwsa * fI_ECS_Cle_surf_generation_z[i, j]);

                    }

                    if (fI_Flag_bat_ch == 1)
                    {
                        NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 0, 3, fI_fournie_par_solaire_ch * fI_Cle_Bat_ch[i, j]);
                    }
                    else
                    {
                        NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 0, 3, fI_fournie_par_solaire_ch * fI_Cle_Zone_Surf_ch[i, j]);
                    }

                    if (fI_ECS_Flag_bat_generation == 1)
                    {
                        NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 2, 3, fI_fournie_par_solaire_ecs * fI_ECS_Cle_puiss_generation_z[i, j]);
                    }
                    else
                    {
                        NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 2, 3, fI_fournie_par_solaire_ecs * fI_ECS_Cle_surf_generation_z[i, j]);
                    }

                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 4, 0, fI_Caux_Circ_ch[i, j]);
                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_conso_aux_dist_ch, fI_Caux_Circ_ch[i, j]);

                    NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 4, 0, fI_Caux_Circ_fr[i, j]);
                    NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_conso_aux_dist_fr, fI_Caux_Circ_fr[i, j]);

                    // Solar auxiliaries are reported only when solar systems exist, split by the
                    // ECS key.
                    if (_donnees.SOLAIRES_SYSTEMES.Count > 0)
                    {
                        if (fI_ECS_Flag_bat_generation == 1)
                        {
                            NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 4, 0, fI_solaire_Cax * fI_ECS_Cle_puiss_generation_z[i, j]);
                            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_conso_aux_generation, fI_solaire_Cax * fI_ECS_Cle_puiss_generation_z[i, j]);
                        }
                        else
                        {
                            NoyauSorties.InstancePartagee.Add_KiloWatt_zone(i, j, 4, 0, fI_solaire_Cax * fI_ECS_Cle_surf_generation_z[i, j]);
                            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(i, NoyauSorties.InstancePartagee.synt_conso_aux_generation, fI_solaire_Cax * fI_ECS_Cle_surf_generation_z[i, j]);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// For a PACBE generator 0, spreads the heating and cooling totals over zones, reports
        /// them, and sets its per-zone and annual demand from its own totals with the demand keys.
        /// </summary>
        private void m_PACBE_CUMUL_ENERGIE_REQUISE()
        {
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_puis_a_fournir_Total_z_ch[i, j] = 0;
                    if (ft_Flag_production_ch == true)
                    {
                        if (fI_Flag_bat_ch == 1)
                        {
                            fI_puis_a_fournir_Total_z_ch[i, j] = fI_puis_a_fournir_Total_ch * fI_Cle_Bat_ch[i, j];
                        }
                        else
                        {
                            fI_puis_a_fournir_Total_z_ch[i, j] = fI_puis_a_fournir_Total_ch * fI_Cle_Zone_Surf_ch[i, j];
                        }
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                    {
                        NoyauSorties.InstancePartagee.Add_Energies_requises(i, j, 0, fI_puis_a_fournir_Total_z_ch[i, j]);
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    fI_puis_a_fournir_Total_z_fr[i, j] = 0;

                    if (fI_Flag_bat_fr == 1)
                    {
                        fI_puis_a_fournir_Total_z_fr[i, j] = fI_puis_a_fournir_Total_fr * fI_Cle_Bat_fr[i, j];
                    }
                    else
                    {
                        fI_puis_a_fournir_Total_z_fr[i, j] = fI_puis_a_fournir_Total_fr * fI_Cle_Zone_Surf_fr[i, j];
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    if (Parametres.Periode == ThCExParametresGeneration.ModesPeriodes.MensuelAnnuel)
                    {
                        NoyauSorties.InstancePartagee.Add_Energies_requises(i, j, 1, fI_puis_a_fournir_Total_z_fr[i, j]);
                    }
                }
            }

            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    if (_generateurs[0].fT_is_CH == true)
                    {
                        // The PACBE zone split uses fI_Cle_Bat_ch directly, so with no heating
                        // demand every zone gets 0.
                        _generateurs[0].fi_puis_a_fournir_ch_z[i, j] = _generateurs[0].fI_puis_a_fournir_ch * fI_Cle_Bat_ch[i, j];

                        _generateurs[0].fI_puis_a_fournir_ch_z_an[i, j] += _generateurs[0].fi_puis_a_fournir_ch_z[i, j];
                    }
                    if (_generateurs[0].fT_is_FR == true)
                    {
                        _generateurs[0].fI_puis_a_fournir_fr_z[i, j] = _generateurs[0].fI_puis_a_fournir_fr * fI_Cle_Bat_fr[i, j];

                        _generateurs[0].fI_puis_a_fournir_fr_z_an[i, j] += _generateurs[0].fI_puis_a_fournir_fr_z[i, j];
                    }
                }
            }
        }

        /// <summary>
        /// Shares between the other generators what the PACBE generator 0 could not supply,
        /// including its clipped part. Heating is clipped against the summed nominal power of all
        /// generators and filled in order; cooling is split in proportion when it exceeds nominal
        /// power, else in order.
        /// </summary>
        private void m_PACBE_ASSIGNATION_PUISSANCE()
        {
            double restant_ch = _generateurs[0].fi_PACBE_reste_fournir_ch + _generateurs[0].fi_Puiss_ecrete_PACBE_ch;
            double restant_fr = _generateurs[0].fi_PACBE_reste_fournir_fr;
            double pnom_ch = 0;
            double pnom_fr = 0;
            for (int i = 0; i < _generateurs.Count; i++)
            {
                pnom_ch += _generateurs[i].fT_Pn * _generateurs[i].Nb_identique;
                pnom_fr += _generateurs[i].fT_Pn_fr * _generateurs[i].Nb_identique;
            }

            //'calcul puiss ecreté = faire sauter  le delestage demande par la pac
            if (fI_flag_phase_max_ch == 2)
            {
                fi_Duree_max_ch = 4;
            }
            else
            {
                fi_Duree_max_ch = Math.Max(0, fi_Duree_max_ch - 1);
            }

            if (fi_Duree_max_ch > 0)
            {
                if (restant_ch > pnom_ch)
                {
                    _generateurs[0].fi_Puiss_ecrete_PACBE_ch = Math.Max(0, restant_ch - pnom_ch);
                    restant_ch -= _generateurs[0].fi_Puiss_ecrete_PACBE_ch;
                }
                else
                {
                    _generateurs[0].fi_Puiss_ecrete_PACBE_ch = 0;
                }
            }
            else
            {
                if (restant_ch > pnom_ch)
                {
                    _generateurs[0].fi_Puiss_ecrete_PACBE_ch = Math.Max(0, restant_ch - pnom_ch);
                    restant_ch -= _generateurs[0].fi_Puiss_ecrete_PACBE_ch;
                }
                else
                {
                    _generateurs[0].fi_Puiss_ecrete_PACBE_ch = 0;
                }

                if (_generateurs[0].fi_Puiss_ecrete_PACBE_ch != 0)
                {
                    NoyauSorties.InstancePartagee.m_Flag_ALERTE(12);
                }
            }

            bool fourni_fr = false;
            // Cooling above total nominal power is split by nominal share. Example: 120 kW over 60
            // and 40 kW units gives 72 and 48.
            if (pnom_fr < restant_fr)
            {
                fourni_fr = true;
                for (int i = 1; i < _generateurs.Count; i++)
                {
                    _generateurs[i].fI_puis_a_fournir_fr = restant_fr * (_generateurs[i].fT_Pn_fr * _generateurs[i].Nb_identique) / pnom_fr;
                }
            }

            // Heating is filled from generator 1 onward in list order, up to each generator's Pn ×
            // Nb_identique.
            for (int i = 1; i < _generateurs.Count; i++)
            {
                _generateurs[i].fI_puis_a_fournir_ch = Math.Min(restant_ch, _generateurs[i].fT_Pn * _generateurs[i].Nb_identique);
                restant_ch = Math.Max(0, restant_ch - _generateurs[i].fT_Pn * _generateurs[i].Nb_identique);

                if (!fourni_fr)
                {
                    _generateurs[i].fI_puis_a_fournir_fr = Math.Min(restant_fr, _generateurs[i].fT_Pn_fr * _generateurs[i].Nb_identique);
                    restant_fr = Math.Max(0, restant_fr - _generateurs[i].fT_Pn_fr * _generateurs[i].Nb_identique);
                }
            }

            for (int i = 1; i < _generateurs.Count; i++)
            {
                if (_generateurs[i].fT_is_CH)
                {
                    if (restant_ch > 0)
                    {
                        _generateurs[i].fT_Part_Global_totale_ch = (_generateurs[i].fI_puis_a_fournir_ch * _generateurs[i].Nb_identique) / restant_ch;
                    }
                    else
                    {
                        _generateurs[i].fT_Part_Global_totale_ch = 0;
                    }
                }
                if (_generateurs[i].fT_is_FR)
                {
                    if (restant_fr > 0)
                    {
                        _generateurs[i].fT_Part_Global_totale_fr = (_generateurs[i].fI_puis_a_fournir_fr * _generateurs[i].Nb_identique) / restant_fr;
                    }
                    else
                    {
                        _generateurs[i].fT_Part_Global_totale_fr = 0;
                    }
                }
            }

            // Per-zone values use the demand keys only, and the _an arrays keep the running sums.
            for (int i = 0; i < fT_NB_Bat; i++)
            {
                for (int j = 0; j < ft_Nbzone[i]; j++)
                {
                    for (int k = 1; k < _generateurs.Count; k++)
                    {
                        if (_generateurs[k].fT_is_CH == true)
                        {
                            _generateurs[k].fi_puis_a_fournir_ch_z[i, j] = _generateurs[k].fI_puis_a_fournir_ch * fI_Cle_Bat_ch[i, j];

                            _generateurs[k].fI_puis_a_fournir_ch_z_an[i, j] += _generateurs[k].fi_puis_a_fournir_ch_z[i, j];

                        }
                        if (_generateurs[k].fT_is_FR == true)
                        {
                            _generateurs[k].fI_puis_a_fournir_fr_z[i, j] = _generateurs[k].fI_puis_a_fournir_fr * fI_Cle_Bat_fr[i, j];

                            _generateurs[k].fI_puis_a_fournir_fr_z_an[i, j] += _generateurs[k].fI_puis_a_fournir_fr_z[i, j];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resets scalars and flags for a new run without reallocating arrays, and clears the
        /// network, solar systems and generators. Afterwards fI_mois_1 is 0, whereas m_Init sets it
        /// to 1.
        /// </summary>
        public void Clear()
        {
            fT_NB_Bat = 0;
            fT_Pnom_totale_fr = 0;
            fT_Pnom_totale_ch = 0;
            fT_ECS_Pnom_generation = 0;
            fT_NB_Bat = 0;
            fT_ECS_Surf_tot = 0;
            fT_surf_ch_tot = 0;
            fT_surf_fr_tot = 0;
            fT_Twm = 0;
            fT_Tmin = 0;
            fI_consommation_generation_Aux = 0;
            fI_Energie_primaire_generation_Aux = 0;
            fI_perte_recuperee = 0;
            fI_perte_generation = 0;
            fI_perte_stockages = 0;
            fI_Twhg = 0;
            fI_puis_a_fournir_Total_ch = 0;
            fI_puis_a_fournir_Total_fr = 0;
            fI_ECS_Puiss_generation_an = 0;
            fI_flag_marche = 0;
            fI_mois_1 = 0;
            fI_solaire_Fecs = 0;
            fI_solaire_Fch = 0;
            fI_solaire_ecs_Qdwsa = 0;
            fI_solaire_ecs_Qgw = 0;
            fI_solaire_ecs_Qgw_rec = 0;
            fI_solaire_Cax = 0;
            fI_fournie_par_solaire_ch = 0;
            fI_fournie_par_solaire_ecs = 0;
            fi_Puiss_ecrete_ch = 0;
            fi_Puiss_ecrete_fr = 0;
            fi_Duree_max_ch = 0;
            fI_Flag_bat_ch = 0;
            fI_ECS_Flag_bat_generation = 0;
            fI_Flag_bat_fr = 0;
            fI_Tdep_max_ch = 0;
            fI_Tret_min_ch = 0;
            fI_flag_phase_max_ch = 0;
            fI_flag_phase_max_fr = 0;
            fI_Occ = 0;
            fi_Depassement_froid = false;
            fi_puis_a_fournir_Total_init_ecs = 0;
            fi_puis_a_fournir_Total_init_ch = 0;
            // The network flag is recomputed here from the assigned ReseauEauInter.
            this.fT_Reseau_Inter_Existe = ReseauEauInter != null;
            fI_ECS_Qw_generation_h = 0;
            fI_ECS_Qw_generation_an = 0;
            fI_ECS_Qdw_generation_h = 0;
            fI_ECS_Qdw_generation_an = 0;
            fI_ECS_Qdwrec_generation_h = 0;
            fI_ECS_Qdwrec_generation_an = 0;
            fI_ECS_Qgw_generation_an = 0;
            fI_ECS_Qgwrec_generation_an = 0;
            ft_is_PLANCHER_APPOINT_ELEC = false;

            if (ReseauEauInter != null) ReseauEauInter.Clear();

            foreach (NoyauSolaireSystem systeme in _systemesSolaires)
                systeme.Clear();

            foreach (NoyauGenerateur gen in _generateurs)
                gen.Clear();
        }
    }

}
