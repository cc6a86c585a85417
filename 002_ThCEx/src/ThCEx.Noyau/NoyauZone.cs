/*
 * Runs one zone of an hourly thermal simulation. It turns the zone record and
 * NoyauConstantes.Usage_type into weekly occupancy, setpoint, gain, lighting, ECS and CTA
 * profiles, then drives the zone's groups, CTAs and ECS networks through each step. m_INIT_ZONE
 * pushes zone data into the children and picks the profiles, and m_INIT_Pas_En_Cours resets
 * per-step values and selects each CTA's specific flows. m_Calcule_Besoin_De_la_Zone then sets
 * group setpoints and gains, computes window, duct and CTA flows, solves the zone air-mass balance
 * for an inner pressure with ZBRENF, asks the groups for their needs and computes ECS. When
 * Parametres.Periode is 0 it also sums hourly Hv values, which
 * m_COMPILATION_Debits_moyens_Annuel_Groupe divides by 8760 and writes to NoyauSorties.
 */
using System;
using THCEX;
namespace ThCEx.Noyau
{
    /// <summary>
    /// Built from one THCEX_ZONE record and its parameters. The CTA, group and ECS lists start
    /// empty and are filled through their properties; every later pass walks them, so they must be
    /// complete before m_INIT_ZONE runs.
    /// </summary>
    internal class NoyauZone
    {
        /// <summary>
        /// Zone input record, read for usage, nu, hz, dwelling counts, programmer types and
        /// q4pasurf. In project calculations m_INIT_ZONE writes its Reduction_ecs back to 0.
        /// </summary>
        private THCEX_ZONE _donnees;
        private NoyauReseauxECSListe _reseauxECS;
        private NoyauGroupesListe _groupes;
        private NoyauCTAListe _ctas;
        /// <summary>
        /// Set in m_INIT_ZONE as 1 - Reduction_ecs / 100, so a reduction of 25 gives 0.75. It is
        /// forced to 1 when Parametres.CalculProjet is 1 or 2.
        /// </summary>
        public double fT_Ratio_reduction_ecs;
        /// <summary>
        /// Zone area. m_INIT_ZONE copies it into every group and ECS network; it is also passed to
        /// the groups' ECS calculation and divides the ventilation-system share in m_AtBat.
        /// </summary>
        public double ft_Az;
        /// <summary>
        /// Together with fT_cle_bat, forms the [building, zone] index into the NoyauSorties arrays
        /// and into the generators' per-zone ECS durations; both are also copied into each group.
        /// </summary>
        public int ft_NumeroZone;
        public int fT_cle_bat;
        public double fT_AZe;
        /// <summary>
        /// Filled by m_AtBat. fT_At_z and fT_AtBat_z are sums of group values, while
        /// fT_AtBat_z_autre_cas leaves out the part served by ventilation system 1 and scales the
        /// zone permeability in m_init_permea_zone.
        /// </summary>
        public double fT_AtBat_z;
        public double fT_AtBat_z_autre_cas;
        public double fT_At_z;
        /// <summary>
        /// Per-step ventilation values written by m_Calcul_Hv;
        /// m_COMPILATION_Debits_moyens_Annuel_Groupe overwrites them with annual means.
        /// </summary>
        public double fT_Hv_hors_permea;
        public double fT_Hv_total;
        /// <summary>
        /// ft_H is set only in m_COMPILATION_Debits_moyens_Annuel_Groupe as ft_Ht + fT_Hv_total and
        /// is handed to the groups by m_INIT_Emetteur. ft_Ht is the sum of the group ft_Ht_groupe
        /// values.
        /// </summary>
        public double ft_H;
        public double ft_Ht;
        public double ft_Ht_C_Cref;
        /// <summary>
        /// Running sums of fT_Hv_hors_permea and fT_Hv_total, with one addition per step that has
        /// Periode 0. Only Clear resets them.
        /// </summary>
        public double fT_Hv_hors_permea_moyen;
        public double ft_Hv_total_moyen;
        /// <summary>
        /// Sum of group volumes from m_INIT_ZONE. It divides the volume-weighted sums in
        /// m_Calcule_Temperature_moyenne_de_la_zone, so it must be non-zero by then.
        /// </summary>
        public double fT_volume;
        /// <summary>
        /// Hour counts chosen by usage in m_INIT_ZONE (non-zero only for usages 7 to 10) and copied
        /// into every ECS network.
        /// </summary>
        public int fT_duree_vacances_max_an_ecs;
        public int fT_duree_vacances_usage_ecs;
        /// <summary>
        /// Holds the per-area value from input or table until m_init_permea_zone turns it into a
        /// zone total. That total is split over the façade cells and reused by m_Init_PCC100.
        /// </summary>
        private double fT_Q4pa;
        /// <summary>
        /// Building height given to m_INIT_ZONE; m_Init_Pression_Exterieure_Equivalente uses it to
        /// choose the pressure-coefficient row Hbi.
        /// </summary>
        private double fT_hbat;
        /// <summary>
        /// Either 1 or 2, taken from usage-table row 11 (usage 2 takes it from Ind_TE instead). A
        /// value of 1 uses two façade columns of the [height, façade] arrays; 2 uses three.
        /// </summary>
        private int fT_It;
        /// <summary>
        /// Either 1 or 2, taken from usage-table row 12. A value of 1 puts all entry area on the
        /// lower height row and sets Htt to 1.5; 2 splits the area over both rows.
        /// </summary>
        private int fT_ihtt;
        /// <summary>
        /// Relance flags set by m_Relance; both go back to 0 in every occupied hour.
        /// </summary>
        private int fI_FlagRelance_ch;
        private int fI_FlagRelance_fr;
        /// <summary>
        /// Heating setpoint of the last group handled by m_GESTION_GROUPES or m_Relance.
        /// </summary>
        private double fI_Tcc;
        /// <summary>
        /// Latch shared by all DAC units of the zone and kept across steps. It is set to 1 when a
        /// DAC runs outside its profile because of a group need, and cleared by the other DAC
        /// branches and by m_INIT_ZONE.
        /// </summary>
        private int fI_FlagDAC_DAV;
        private int fT_Profil_Eclairage;
        private int fT_Profil_ventilation;
        /// <summary>
        /// Hourly (168) and weekly (53) 0/1 flags; an hour counts as occupied only when both are 1.
        /// After m_AFFECTATION_PROFILS these fields reference NoyauConstantes arrays, not the
        /// arrays allocated in the constructor.
        /// </summary>
        private int[] fT_OCCUPATION_Fhocc;
        private int[] fT_OCCUPATION_Fwocc;
        /// <summary>
        /// Weekly heating and cooling setpoint schedules (168 values, written in place), plus the
        /// reduced values used outside occupied weeks.
        /// </summary>
        private double[] fT_CONSIGNES_Tcc_semaine;
        private double fT_CONSIGNES_Tcc_reduit;
        private double[] fT_CONSIGNES_Tcf_semaine;
        private double fT_CONSIGNES_Tcf_reduit;
        /// <summary>
        /// Gain profiles. m_AFFECTATION_PROFILS points them at the same arrays as the occupancy
        /// flags, so gains follow occupancy hour by hour.
        /// </summary>
        private int[] fT_APPORTS_Fhappsens;
        private int[] fT_APPORTS_Fwappsens;
        private int[] fT_APPORTS_Fhapplat;
        private int[] fT_APPORTS_Fwapplat;
        /// <summary>
        /// Gains per unit of group area; the latent one is the table value divided by 1000.
        /// </summary>
        private double fT_APPORTS_AppSensUnit;
        private double fT_APPORTS_ApplatUnit;
        /// <summary>
        /// ECS factor and its hourly weights, read at the current hour and multiplied by nu in
        /// m_Calcule_ECS.
        /// </summary>
        private double fT_ECS_a;
        private double[] fT_ECS_ah;
        /// <summary>
        /// Relance lead times, compared with a count of hours to the next occupancy. The Monday
        /// value applies when JourDeLaSemaine is 1, the other value on every other day.
        /// </summary>
        private double fT_Relance_Lundi_ch;
        private double fT_Relance_Semaine_ch;
        private double fT_Relance_Lundi_fr;
        private double fT_Relance_Semaine_fr;
        /// <summary>
        /// Hourly lighting flags (written in place and scaled by usage-table row 4) and weekly
        /// flags, which share the occupancy array.
        /// </summary>
        private int[] fT_ECLAIRAGE_FhEcl;
        private int[] fT_ECLAIRAGE_FwEcl;
        /// <summary>
        /// Result of m_Init_PCC100, before any share is moved to a CTA.
        /// </summary>
        private double fT_PCC100;
        /// <summary>
        /// Volume-weighted mean indoor temperature and specific humidity of the groups. They also
        /// serve as fallback extract conditions in m_Affectation_CTA_Condition_Reprise.
        /// </summary>
        private double fI_Timoyenne;
        private double fI_Wimoyenne;
        /// <summary>
        /// Inner pressure found by m_Debit_Permea_Entree_Air; it is copied to every group at the
        /// start of the next step.
        /// </summary>
        private double fI_pib;
        /// <summary>
        /// Sum of the group fT_Meagr values, rebuilt in m_INIT_ZONE. It is split over the façades
        /// and divides the entry flows shared out to the groups.
        /// </summary>
        private double fI_SmeaTot;
        /// <summary>
        /// Flow-weighted mean temperature and humidity of the type 1 groups, given to type 2 groups
        /// as the conditions of the air they receive.
        /// </summary>
        private double fI_Timoy_Gr_entree;
        private double fI_Wimoy_Gr_entree;
        /// <summary>
        /// ECS energy and mass flow of the step, and the recoverable network losses. fi_Qw_rec is
        /// zeroed in m_INIT_Pas_En_Cours and summed over the networks.
        /// </summary>
        private double fi_Qw;
        private double fi_CECS;
        private double fi_Qw_rec;
        /// <summary>
        /// Total mass flows supplied and extracted by all CTAs; both enter the balance function f.
        /// </summary>
        private double fI_QmaTsouffle;
        private double fI_QmaTrepris;
        /// <summary>
        /// Arrays of 2 x 3 cells indexed [height, façade]: outdoor equivalent pressures, entry
        /// areas and permeability coefficients.
        /// </summary>
        private double[,] fI_Pe;
        private double[,] fI_Smea;
        private double[,] fI_Q4pait;
        /// <summary>
        /// Zone permeability (def) and entry (ent) mass flows, split into positive inflow (entr)
        /// and negative outflow (extr) parts. Every evaluation of f rewrites them.
        /// </summary>
        public double fI_Qmententr;
        private double fI_Qmentextr;
        public double fI_Qmdefentr;
        private double fI_Qmdefextr;
        /// <summary>
        /// Duct flows summed in m_ventilation_naturelle from type 7 ventilations and from hybrid
        /// type 8 ventilations working naturally; fI_QmCondalg enters f.
        /// </summary>
        private double fI_QmCondalg;
        private double fI_QvcondExt;
        private double fI_QvcondEnt;
        /// <summary>
        /// Occupancy flag of the last group processed by m_GESTION_GROUPES. Every group reads the
        /// same zone profiles, so it matches all of them.
        /// </summary>
        public int fI_Iocc;
        /// <summary>
        /// Hbi selects the building-height row of cp: 0 below 15, 1 from 15 to 50, 2 above. Htt is
        /// the height put into ch[0]. Both are set in m_Init_Pression_Exterieure_Equivalente.
        /// </summary>
        private int Hbi;
        private double Htt;
        private double[,] cp;
        private double[] ch;
        /// <summary>
        /// Air densities from Patm / Rv / (DeltaG + w) / (T + 273.5). Ro_i uses the zone means;
        /// Ro_e uses the outdoor links and is refreshed each step.
        /// </summary>
        private double Ro_i;
        private double Ro_e;
        /// <summary>
        /// Yearly occupied and unoccupied counts, copied from the first group when Periode is 0.
        /// </summary>
        private double fI_Nb_occ_an;
        private double fI_Nb_inocc_an;

        /// <summary>
        /// Zone parameters; CalculProjet, Periode and TemperatureBaseChauffage are read in this
        /// class.
        /// </summary>
        public Parametres.ThCExParametresZone Parametres
        {
            get; set;
        }

        /// <summary>
        /// Links to engine values. ValeurDirecte gives the current value, except for the season
        /// flags, which are read through ValeurAuPasDeTemps.
        /// </summary>
        public Moteur.ThCExLienMoteur<double> TemperatureExterieur
        {
            get; set;
        }

        public Moteur.ThCExLienMoteur<double> HumiditeSpecifique
        {
            get; set;
        }

        public Moteur.ThCExLienMoteur<double> TemperatureEauVille
        {
            get; set;
        }

        public Moteur.ThCExLienMoteur<double> VitesseVent
        {
            get; set;
        }

        /// <summary>
        /// Step counter; m_INIT_Pas_En_Cours computes the weekly ECS hours when it is 0.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> TempsSimulation
        {
            get; set;
        }
        /// <summary>
        /// Day of the week. A value of 1 selects the Monday relance leads, and the value enters the
        /// week-change test in m_Relance.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> JourDeLaSemaine
        {
            get; set;
        }

        /// <summary>
        /// Hour within the week, 1 to 168; every hourly profile is read at this value minus one.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> HeureLocaleSemaine
        {
            get; set;
        }

        /// <summary>
        /// Hour of the day, used only for the forced-extract windows of hybrid ventilation.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> HeureLocaleDuJour
        {
            get; set;
        }

        /// <summary>
        /// Week of the year, 1 to 53; weekly profiles are read at this value minus one.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> Semaine
        {
           
            get; set;
        }

        /// <summary>
        /// Season flags. When either is 1, DAC and DAV units may run outside their profile.
        /// </summary>
        public Moteur.ThCExLienMoteur<int> FlagSaisonRefroidissement
        {
            get; set;
        }
        
        public Moteur.ThCExLienMoteur<int> FlagSaisonChauffe
        {
            get; set;
        }

        /// <summary>
        /// Returns the list created in the constructor, so callers add members to the zone through
        /// it.
        /// </summary>
        public NoyauReseauxECSListe ReseauxECS
        {
            get { return this._reseauxECS; }
        }

        public NoyauGroupesListe Groupes
        {
            get { return this._groupes; }
        }

        public NoyauCTAListe CTAs
        {
            get { return this._ctas; }
        }

        /// <summary>
        /// Usage code of the zone, used throughout as the column index into
        /// NoyauConstantes.Usage_type.
        /// </summary>
        public int usage
        {
            get { return this._donnees.usage; }
        }

        /// <summary>
        /// Allocates the hourly (168) and weekly (53) arrays and the 2 x 3 façade arrays.
        /// m_AFFECTATION_PROFILS later replaces several of them with references to shared tables;
        /// the setpoint arrays and the hourly lighting array stay owned and are written in place.
        /// </summary>
        public NoyauZone(THCEX_ZONE donnnees, Parametres.ThCExParametresZone parametres)
        {
            this._donnees = donnnees;
            this.Parametres = parametres;
            this._ctas = new NoyauCTAListe();
            this._groupes = new NoyauGroupesListe();
            this._reseauxECS = new NoyauReseauxECSListe();
            // Row 0 and row 1 are the two heights; columns 0 to 2 are the façade types.
            this.fI_Pe = new double[2, 3];
            this.fI_Q4pait = new double[2, 3];
            this.fI_Smea = new double[2, 3];
            this.fT_OCCUPATION_Fhocc = new int[168];
            this.fT_OCCUPATION_Fwocc = new int[53];
            this.fT_CONSIGNES_Tcc_semaine = new double[168];
            this.fT_CONSIGNES_Tcf_semaine = new double[168];
            this.fT_APPORTS_Fhappsens = new int[168];
            this.fT_APPORTS_Fwappsens = new int[53];
            this.fT_APPORTS_Fhapplat = new int[168];
            this.fT_APPORTS_Fwapplat = new int[53];
            this.fT_ECS_ah = new double[168];
            this.fT_ECLAIRAGE_FhEcl = new int[168];
            this.fT_ECLAIRAGE_FwEcl = new int[53];
        }


       /// <summary>
       /// Lets every group compute its Tic, then saves the zone, group and CTA state so the next
       /// step starts from it.
       /// </summary>
       public void m_Calcule_Tic_zone_ThE()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_THE_Calcul_Tic_du_Groupe();
            this.m_SAUVEGARDE_Conditions_Zone_Pour_Pas_Suivant();
        }

        /// <summary>
        /// Computes ECS for the step and shares it over the networks. The volume is fT_ECS_a *
        /// fT_ECS_ah[hour] * nu in occupied hours, e.g. 17.7 * 0.05 * 4 = 3.54. The energy
        /// multiplies that volume by Row, CW and the gap between Tuw and the mains water
        /// temperature, and fi_CECS is the volume times Row / 3600.
        /// </summary>
        private void m_Calcule_ECS()
        {
            double volumeEcs;
            int heure = this.HeureLocaleSemaine.ValeurDirecte;
            int semaine = this.Semaine.ValeurDirecte;
            // Both flags are 0 or 1, so the product is 1 only in an occupied hour of an occupied
            // week; any other hour has no draw.
            if (this.fT_OCCUPATION_Fhocc[heure - 1] * this.fT_OCCUPATION_Fwocc[semaine - 1] == 1)
                volumeEcs = this.fT_ECS_a * this.fT_ECS_ah[heure - 1] * this._donnees.nu;
            else
                volumeEcs = 0.0;
            this.fi_Qw = NoyauConstantes.Row * NoyauConstantes.CW * volumeEcs * (NoyauConstantes.Tuw - this.TemperatureEauVille.ValeurDirecte);
            this.fi_CECS = volumeEcs * NoyauConstantes.Row / 3600.0;
            foreach (NoyauReseauECS reseauxEC in this._reseauxECS)
            {
                // Each network gets its ratio_ecs share of the zone energy, divided by 1000.
                reseauxEC.fi_Qw = this.fi_Qw * reseauxEC.ratio_ecs / 1000.0;
                // Network losses depend on fI_Iocc; their recoverable part is added into
                // fi_Qw_rec.
                reseauxEC.m_pertes_reseau_ecs(this.fI_Iocc);
                this.fi_Qw_rec += reseauxEC.fi_Qdw_rec;
                // Scans every emission of every group. Any positive heating request marks this
                // network's generator (whose id is 1-based, hence the - 1) as having heating
                // demand in NoyauSorties.
                bool demandeChauffage = false;
                foreach (NoyauGroupe noyauGroupe in this._groupes)
                {
                    foreach (NoyauEmission emission in noyauGroupe.Emissions)
                    {
                        if (emission.fI_PsensCHAreq > 0.0)
                        {
                            demandeChauffage = true;
                        }
                    }
                }
                if (demandeChauffage == true)
                {
                    NoyauSorties.InstancePartagee.Add_D_chauff_generation(reseauxEC.fi_generation_ecs.id - 1); 
                }
            }
        }

        /// <summary>
        /// Hourly needs pass; each call reads fields set by earlier ones. Setpoints and gains come
        /// first, then the mean indoor state, window and duct flows, CTA keys and CTA calculations,
        /// the air balance, group needs, real DAV flows, ECS, the second DAV mode and the extract
        /// conditions.
        /// </summary>
        public void m_Calcule_Besoin_De_la_Zone()
        {
           
            this.m_GESTION_GROUPES();
            // Gives fI_Timoyenne and Ro_i, which the outdoor pressures and the flow laws of the
            // balance need.
            this.m_Calcule_Temperature_moyenne_de_la_zone();
            this.m_ventilation_fenetre();
            this.m_ventilation_naturelle();
            // Keys must exist before the CTA calculations and
            // m_CTA_Debit_massique_des_Groupes_et_de_la_zone, which multiply CTA flows by them.
            this.m_CTA_CLE_Ventilation();
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                switch (noyauCta.fT_TypeCta)
                {
                    case Constantes.c_CTA_SIMPLE_FLUX:
                    case Constantes.c_CTA_DFH:
                    case Constantes.c_CTA_DAC:
                        noyauCta.m_CTA_DFH_ou_DAC();
                        break;
                    case Constantes.c_CTA_DAV:
                        noyauCta.m_DAV_Calcul_Mode1();
                        break;
                }
                // Redistributes flows after each CTA. The pass after the last CTA leaves the
                // totals fI_QmaTsouffle and fI_QmaTrepris that f uses.
                this.m_CTA_Debit_massique_des_Groupes_et_de_la_zone();
            }
            // Needs the duct flows from m_ventilation_naturelle and the CTA totals from the loop
            // above.
            this.m_Bilan_Aeraulique_zone();
            // Runs on each group once the balance has set its exchanged flows, before the needs
            // are computed.
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_DROITE_GROUPE();
            
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                noyauGroupe.m_Calcule_Besoin_du_Groupe();
                // Every CTA receives this group's heating minus cooling need. Each group
                // overwrites the value, so after the loop it holds the last group's value, which
                // the next step's m_Calcule_DEBIT_SPEC_CTA reads.
                foreach (NoyauCTA noyauCta in this._ctas)
                    noyauCta.fi_besoin_groupe_DAC_DAV = noyauGroupe.fI_EnRequis_ch - noyauGroupe.fI_EnRequis_fr;
            }
            // m_DAV_DEBITS_REELS itself walks every DAV unit and is invoked once here for each DAV
            // unit.
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                if (noyauCta.fT_TypeCta == Constantes.c_CTA_DAV)
                    this.m_DAV_DEBITS_REELS();
            }
            // Runs after the group needs because it reads the emissions' heating requests.
            this.m_Calcule_ECS();
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                // Emitter balances come first, then each group's ECS share from the zone totals.
                noyauGroupe.m_Calcule_bilan_hydrique_Energie_Emetteurs_du_Groupe();
                noyauGroupe.m_Calcule_ECS_du_Groupe(this.fi_CECS, this.fi_Qw, this.ft_Az);
            }
            {
                // The second DAV mode changes CTA flows, so the group flows are redistributed only
                // when a DAV exists; the extract conditions then use the current group
                // temperatures.
                bool presenceDav = false;
                foreach (NoyauCTA noyauCta in this._ctas)
                {
                    if (noyauCta.fT_TypeCta == Constantes.c_CTA_DAV)
                    {
                        noyauCta.m_DAV_Calcul_Mode2();
                        presenceDav = true;
                    }
                }

                if (presenceDav == true)
                {
                    this.m_CTA_Debit_massique_des_Groupes_et_de_la_zone();
                }
                this.m_Affectation_CTA_Condition_Reprise();
                // Monthly values and the yearly counts are taken only when Periode is 0; reading
                // _groupes[0] needs at least one group.
                if (this.Parametres.Periode == 0)
                {
                    foreach (NoyauGroupe noyauGroupe in this._groupes)
                        noyauGroupe.m_Calcul_Mensuelle_Groupe();
                    this.fI_Nb_inocc_an = this._groupes[0].fI_Nb_inocc_an;
                    this.fI_Nb_occ_an = this._groupes[0].fI_Nb_occ_an;
                    this.m_SAUVEGARDE_Conditions_Zone_Pour_Pas_Suivant();
                }
                // Hv is accumulated only in this case, one addition per step.
                if (this.Parametres.Periode == 0)
                {
                    m_Calcul_Hv();
                }

            }
        }

        /// <summary>
        /// Computes the step's ventilation transfer from CTA fresh-air flows, window supply flows
        /// and the entry and permeability inflows. Mass inflows become volumes per hour through *
        /// 3600 / Ro_ref; fresh air is multiplied by CpAir and the volume flows by 0.34.
        /// </summary>
        private void m_Calcul_Hv()
        {
            double debitSoufflageCtas, debitFenetres;
            double debitAirNeufCtas = 0.0;
            double debitEntreesAir = this.fI_Qmententr * 3600.0 / NoyauConstantes.Ro_ref;
            double debitPermea = this.fI_Qmdefentr * 3600.0 / NoyauConstantes.Ro_ref;
            debitSoufflageCtas = 0.0;
            foreach (NoyauCTA noyauCta in this._ctas)
                debitSoufflageCtas += noyauCta.fI_Qvasou;
            debitFenetres = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    {
                        // Window supply takes the occupied value when fI_Iocc is 1 and the
                        // unoccupied value otherwise.
                        if (this.fI_Iocc == 1)
                            debitFenetres += noyauVentilation.fT_QvfenSou_occ;
                        else
                            debitFenetres += noyauVentilation.fT_QvfenSou_inoc;
                    }
            }
            foreach (NoyauCTA noyauCta in this._ctas)
                debitAirNeufCtas += noyauCta.fi_QmaAN;
            // The value without permeability; the total adds the permeability inflow on top of it.
            this.fT_Hv_hors_permea = debitAirNeufCtas * NoyauConstantes.CpAir + 0.34 * (debitFenetres + debitEntreesAir);
            this.fT_Hv_total = this.fT_Hv_hors_permea + 0.34 * debitPermea;
            // Sums read later by m_COMPILATION_Debits_moyens_Annuel_Groupe.
            this.fT_Hv_hors_permea_moyen += this.fT_Hv_hors_permea;
            this.ft_Hv_total_moyen += this.fT_Hv_total;
        }

        /// <summary>
        /// Divides the step sums by 8760, the hours of a 365-day year, so the means hold only when
        /// exactly one step per hour was accumulated. It then sets ft_H and publishes both means
        /// under [fT_cle_bat, ft_NumeroZone].
        /// </summary>
        public void m_COMPILATION_Debits_moyens_Annuel_Groupe()
        {
            this.fT_Hv_hors_permea = this.fT_Hv_hors_permea_moyen / 8760.0;
            this.fT_Hv_total = this.ft_Hv_total_moyen / 8760.0;
            this.ft_H = this.ft_Ht + this.fT_Hv_total;
            NoyauSorties.InstancePartagee.ZoneHvsHorsPermeabilite[this.fT_cle_bat, this.ft_NumeroZone] = this.fT_Hv_hors_permea;
            NoyauSorties.InstancePartagee.ZoneHvsTotal[this.fT_cle_bat, this.ft_NumeroZone] = this.fT_Hv_total;
        }

        /// <summary>
        /// Saves each group's state and stores each CTA's profile value for the current hour in
        /// fi_profil_ventil_prev, which the next step's DAC and DAV choice reads.
        /// </summary>
        public void m_SAUVEGARDE_Conditions_Zone_Pour_Pas_Suivant()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_SAUVEGARDE_Conditions_Groupe_Pour_Pas_Suivant();
            foreach (NoyauCTA noyauCta in this._ctas)
                noyauCta.fi_profil_ventil_prev = noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1];
        }

        /// <summary>
        /// Fixed RC resistances and pnc/pnf values are computed group by group.
        /// </summary>
        public void m_Calcule_ResistanceRC_de_mes_Groupes()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                noyauGroupe.m_Calcule_ResistancesRC_Fixes();
                noyauGroupe.m_calcul_pnc_pnf();
            }
        }

        /// <summary>
        /// Per-step reset; it must run before m_Calcule_Besoin_De_la_Zone. At step 0 with Periode 0
        /// it first computes the weekly ECS hours, then refreshes Ro_e from the current outdoor
        /// temperature and humidity.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            if (this.TempsSimulation.ValeurDirecte == 0 && this.Parametres.Periode == 0)
                this.m_Calcule_duree_hebdo_ecs();
            this.Ro_e = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + this.HumiditeSpecifique.ValeurDirecte) / (this.TemperatureExterieur.ValeurDirecte + 273.5);
            // Zeroed here because m_Calcule_ECS only adds to it.
            this.fi_Qw_rec = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                // The pressure from the previous step's balance, or 0 after Clear on the first
                // step.
                noyauGroupe.fI_pib = this.fI_pib;
                noyauGroupe.m_INIT_Pas_En_Cours();
            }
            foreach (NoyauCTA noyauCta in this._ctas)
                noyauCta.m_INIT_Pas_En_Cours();
            // CTAs are initialised first, then the specific flows for the current hour are chosen.
            this.m_Calcule_DEBIT_SPEC_CTA();
            foreach (NoyauReseauECS reseauxEC in this._reseauxECS)
                reseauxEC.m_INIT_Pas_En_Cours();
        }

        public void m_THE_Condition_initiale()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_THE_Condition_initiale();
        }

        /// <summary>
        /// One-time zone setup. It expects the lists filled and fT_cle_bat, ft_NumeroZone and ft_Az
        /// set. It pushes zone data into the groups, derives the ECS factor, façade count, height
        /// type and relance leads, assigns profiles, CTAs, emitters and pressure coefficients, then
        /// configures the ECS networks.
        /// </summary>
        public void m_INIT_ZONE(double c_hbat)
        {
            this.fT_Ratio_reduction_ecs = 1.0 - this._donnees.Reduction_ecs / 100.0;
            // Project calculations drop the ECS reduction and also reset the input value.
            if (this.Parametres.CalculProjet == 1 || this.Parametres.CalculProjet == 2)
            {
                this.fT_Ratio_reduction_ecs = 1.0;
                this._donnees.Reduction_ecs = 0;
            }
            this.fT_hbat = c_hbat;
            this.fI_SmeaTot = 0.0;
            this.fT_volume = 0.0;
            // Zone values go into each group before m_INIT_GROUPE so the group setup sees them;
            // fT_Meagr and fT_Vol are read after it.
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                noyauGroupe.fT_cle_bat = this.fT_cle_bat;
                noyauGroupe.fT_cle_Zone = this.ft_NumeroZone;
                noyauGroupe.ft_Az = this.ft_Az;
                noyauGroupe.fT_Usage = this._donnees.usage;
                noyauGroupe.ft_Hz = this._donnees.hz;
                noyauGroupe.fT_Ind_TE = this._donnees.Ind_TE;
                noyauGroupe.m_INIT_GROUPE();
                this.fI_SmeaTot += noyauGroupe.fT_Meagr;
                this.fT_volume += noyauGroupe.fT_Vol;
            }
            // nu per dwelling for usages 1 and 2; with no positive dwelling count, and for other
            // usages, it is 1.
            double nuParLogement;
            if (this._donnees.usage == 1 && this._donnees.nb_maison > 0)
                nuParLogement = this._donnees.nu / this._donnees.nb_maison;
            else if (this._donnees.usage == 2 && this._donnees.nb_Logement > 0)
                nuParLogement = this._donnees.nu / this._donnees.nb_Logement;
            else
                nuParLogement = 1.0;
            switch (this._donnees.usage)
            {
                case 1:
                case 2:
                    // Example with 30 per dwelling: (470.9 * ln 30 - 1075) / 30 = (470.9 * 3.401 -
                    // 1075) / 30 ≈ 17.55. At 27 the formula gives about 17.67, next to the flat
                    // 17.7 used below 27.
                    if (nuParLogement >= 27.0)
                    {
                        this.fT_ECS_a = (470.9 * Math.Log(nuParLogement) - 1075.0) / nuParLogement;
                        break;
                    }
                    this.fT_ECS_a = 17.7;
                    break;
                default:
                    // Other usages read row 5 of the usage table directly.
                    this.fT_ECS_a = NoyauConstantes.Usage_type[5, this._donnees.usage];
                    break;
            }
            // Table values other than 0 and 1 leave fT_It unchanged.
            switch (NoyauConstantes.Usage_type[11, this._donnees.usage])
            {
                case 0:
                    this.fT_It = 1;
                    break;
                case 1:
                    this.fT_It = 2;
                    break;
            }
            // Usage 2 ignores the table: Ind_TE 1 gives 2, any other value gives 1.
            if (this._donnees.usage == 2)
            {
                if (this._donnees.Ind_TE == 1)
                    this.fT_It = 2;
                else
                    this.fT_It = 1;
            }
            switch (NoyauConstantes.Usage_type[12, this._donnees.usage])
            {
                case 0:
                    this.fT_ihtt = 1;
                    break;
                case 1:
                    this.fT_ihtt = 2;
                    break;
            }
            // Programmer types 1 to 3 read row type - 1; column 1 holds the Monday lead and column
            // 0 the lead for other days. Type 4 gives no relance; other values keep the previous
            // leads (0 after Clear).
            switch (this._donnees.TypeProgrammateur_ch)
            {
                case 1:
                    this.fT_Relance_Lundi_ch = NoyauConstantes.duree_relance_ch[0, 1];
                    this.fT_Relance_Semaine_ch = NoyauConstantes.duree_relance_ch[0, 0];
                    break;
                case 2:
                    this.fT_Relance_Lundi_ch = NoyauConstantes.duree_relance_ch[1, 1];
                    this.fT_Relance_Semaine_ch = NoyauConstantes.duree_relance_ch[1, 0];
                    break;
                case 3:
                    this.fT_Relance_Lundi_ch = NoyauConstantes.duree_relance_ch[2, 1];
                    this.fT_Relance_Semaine_ch = NoyauConstantes.duree_relance_ch[2, 0];
                    break;
                case 4:
                    this.fT_Relance_Lundi_ch = 0.0;
                    this.fT_Relance_Semaine_ch = 0.0;
                    break;
            }
            // Cooling has no type 4 case; other values keep the previous leads.
            switch (this._donnees.TypeProgrammateur_fr)
            {
                case 1:
                    this.fT_Relance_Lundi_fr = NoyauConstantes.duree_relance_fr[0, 1];
                    this.fT_Relance_Semaine_fr = NoyauConstantes.duree_relance_fr[0, 0];
                    break;
                case 2:
                    this.fT_Relance_Lundi_fr = NoyauConstantes.duree_relance_fr[1, 1];
                    this.fT_Relance_Semaine_fr = NoyauConstantes.duree_relance_fr[1, 0];
                    break;
                case 3:
                    this.fT_Relance_Lundi_fr = NoyauConstantes.duree_relance_fr[2, 1];
                    this.fT_Relance_Semaine_fr = NoyauConstantes.duree_relance_fr[2, 0];
                    break;
            }
            // Profiles are assigned before m_init_cta and m_Init_CTA_DEBIT_SPEC because they set
            // the CTAs' profile arrays. The pressure setup needs fT_It, fT_ihtt and fT_hbat from
            // above.
            this.m_AFFECTATION_PROFILS();
            this.m_init_cta();
            this.m_INIT_Emetteur();
            this.m_Init_Pression_Exterieure_Equivalente();
            this.m_Init_CTA_DEBIT_SPEC();
            // Fixed hour counts for usages 7 to 10; all other usages get 0.
            switch (this._donnees.usage)
            {
                case 7:
                    this.fT_duree_vacances_max_an_ecs = 2760;
                    this.fT_duree_vacances_usage_ecs = 0;
                    break;
                case 8:
                    this.fT_duree_vacances_max_an_ecs = 2760;
                    this.fT_duree_vacances_usage_ecs = 575;
                    break;
                case 9:
                    this.fT_duree_vacances_max_an_ecs = 2760;
                    this.fT_duree_vacances_usage_ecs = 164;
                    break;
                case 10:
                    this.fT_duree_vacances_max_an_ecs = 2760;
                    this.fT_duree_vacances_usage_ecs = 329;
                    break;
                default:
                    this.fT_duree_vacances_max_an_ecs = 0;
                    this.fT_duree_vacances_usage_ecs = 0;
                    break;
            }
            // Each network gets its area share before m_Init, e.g. Az 200 with ratio_ecs 0.25
            // gives 50.
            foreach (NoyauReseauECS reseauxEC in this._reseauxECS)
            {
                reseauxEC.fT_Usage = this._donnees.usage;
                reseauxEC.fT_duree_vacances_usage_ecs = this.fT_duree_vacances_usage_ecs;
                reseauxEC.fT_duree_vacances_max_an_ecs = this.fT_duree_vacances_max_an_ecs;
                reseauxEC.ft_Az = this.ft_Az;
                reseauxEC.ft_Az_ecs = this.ft_Az * reseauxEC.ratio_ecs;
                reseauxEC.m_Init();
            }
            // Clears the DAC latch so the first step starts with it off.
            this.fI_FlagDAC_DAV = 0;
        }

        /// <summary>
        /// Returns 2 for the usages listed and 3 for every other usage.
        /// </summary>
        private double m_SmeaTot_conv_nr()
        {
            switch (this._donnees.usage)
            {
                case 3:
                case 4:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                    return 2.0;
                default:
                    return 3.0;
            }
        }

        /// <summary>
        /// An input of 99 selects usage-table row 10 divided by 10; any other input is used as
        /// given. The value is then scaled by fT_AtBat_z_autre_cas and each group's fT_Q4pa_gr is
        /// added, e.g. 1.2 * 500 + 30 = 630. m_AtBat must have run first.
        /// </summary>
        public void m_init_permea_zone()
        {
            if (this._donnees.q4pasurf == 99.0)
                this.fT_Q4pa = NoyauConstantes.Usage_type[10, this._donnees.usage] / 10.0;
            else
                this.fT_Q4pa = this._donnees.q4pasurf;
            double q4paGroupes = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                q4paGroupes += noyauGroupe.fT_Q4pa_gr;
            this.fT_Q4pa = this.fT_Q4pa * this.fT_AtBat_z_autre_cas + q4paGroupes;
        }

        /// <summary>
        /// Spreads each CTA's supply and extract mass flows over its linked ventilations with
        /// fI_clesou and fI_clerep, and converts them to m³/h with the density of the supply air or
        /// of the group air. It then rebuilds each group's totals, with supply temperature and
        /// humidity weighted by mass.
        /// </summary>
        public void m_CTA_Debit_massique_des_Groupes_et_de_la_zone()
        {
            this.fI_QmaTrepris = 0.0;
            this.fI_QmaTsouffle = 0.0;
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                foreach (NoyauGroupe noyauGroupe in this._groupes)
                {
                    noyauGroupe.fI_QmaSou = 0.0;
                    noyauGroupe.fI_QmaRep = 0.0;
                    // Ideal-gas densities for this CTA and group pair, using T + 273.15.
                    double roSoufflage = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + noyauCta.fI_Wasou) / (noyauCta.fI_Tasou + 273.15);
                    double roReprise = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + noyauGroupe.fI_Wi) / (noyauGroupe.fI_Ti + 273.15);
                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    {
                        if (noyauVentilation.Id_CTA == noyauCta.id)
                        {
                            // A CTA supply of 0.5 with key 0.3 gives 0.15, and the volume flow is
                            // 0.15 * 3600 / roSoufflage.
                            noyauVentilation.fI_QmaSou = noyauCta.fI_QmaSou * noyauVentilation.fI_clesou;
                            noyauVentilation.fI_Qvasou = noyauVentilation.fI_QmaSou * 3600.0 / roSoufflage;
                            noyauVentilation.fI_Tasou = noyauCta.fI_Tasou;
                            noyauVentilation.fI_Wasou = noyauCta.fI_Wasou;
                            noyauVentilation.fI_QmaRep = noyauCta.fI_QmaRep * noyauVentilation.fI_clerep;
                            noyauVentilation.fI_Qvarep = noyauVentilation.fI_QmaRep * 3600.0 / roReprise;
                        }
                    }
                }
                // Zone totals summed per CTA for the balance function f.
                this.fI_QmaTrepris += noyauCta.fI_QmaRep;
                this.fI_QmaTsouffle += noyauCta.fI_QmaSou;
            }
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                double sommeTasouQm = 0.0;
                double sommeWasouQm = 0.0;
                // Group totals are rebuilt from its ventilations. Two supplies of 0.2 at 18 and
                // 0.1 at 24 give (3.6 + 2.4) / 0.3 = 20.
                noyauGroupe.fi_QvaSouffle = 0.0;
                noyauGroupe.fI_QmaSou = 0.0;
                noyauGroupe.fi_QvaRepris = 0.0;
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                {

                    noyauGroupe.fi_QvaSouffle += noyauVentilation.fI_Qvasou;
                    noyauGroupe.fI_QmaSou += noyauVentilation.fI_QmaSou;
                    noyauGroupe.fi_QvaRepris += noyauVentilation.fI_Qvarep;
                    noyauGroupe.fI_QmaRep += noyauVentilation.fI_QmaRep;
                    sommeTasouQm += noyauVentilation.fI_Tasou * noyauVentilation.fI_QmaSou;
                    sommeWasouQm += noyauVentilation.fI_Wasou * noyauVentilation.fI_QmaSou;
                }
                // Below 1e-4 of total supply, -99 and 0 mark a group with no supply and avoid
                // dividing by a near-zero flow.
                if (noyauGroupe.fI_QmaSou <= 1.0 / 10000.0)
                {
                    noyauGroupe.fI_Tasou = -99.0;
                    noyauGroupe.fI_Wasou = 0.0;
                }
                else
                {
                    noyauGroupe.fI_Tasou = sommeTasouQm / noyauGroupe.fI_QmaSou;
                    noyauGroupe.fI_Wasou = sommeWasouQm / noyauGroupe.fI_QmaSou;
                }
            }
        }

        /// <summary>
        ///   Routine de relance
        /// </summary>
        private void m_Relance(NoyauGroupe groupe)
        {
            // For programmer type 3, the Monday heating lead falls linearly from 3 at the base
            // temperature to 0 at 15, capped at 3 and rounded half to even. With a base of -7 the
            // slope is -3/22 and b ≈ 2.05, so 0 °C gives 2 and -7 °C gives 3.
            if (this._donnees.TypeProgrammateur_ch == 3)
            {
                double start = -3.0 / (15.0 - this.Parametres.TemperatureBaseChauffage);
                double b = -(15.0 * start);
                this.fT_Relance_Lundi_ch = Math.Round(Math.Min(3.0, this.TemperatureExterieur.ValeurDirecte * start + b), 0);
            }

            // No relance in occupied hours.
            if (this.fI_Iocc == 1)
            {
                this.fI_FlagRelance_ch = 0;
                this.fI_FlagRelance_fr = 0;
            }
            else
            {
                // Pas de relance si la semaine est off (inoccupée sans relance sur l'ingénierie)
                if (this.fT_OCCUPATION_Fwocc[this.Semaine.ValeurDirecte - 1] == 1)
                {
                    // The lead for the current day: Monday when JourDeLaSemaine is 1.
                    double dureeRelance;
                    if (1 == this.JourDeLaSemaine.ValeurDirecte)
                    {
                        dureeRelance = this.fT_Relance_Lundi_ch;
                    }
                    else
                    {
                        dureeRelance = this.fT_Relance_Semaine_ch;
                    }
                    // Counts hours from the current one to the next occupied hour without passing
                    // hour 168. At hour 30 with the first occupied hour at 33 the count is 3. If
                    // no occupied hour remains, the count becomes 168.
                    int heuresAvantOccupation = 0;
                    bool occupationTrouvee = false;
                    while (heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte != 169 && !occupationTrouvee)
                    {
                        if (this.fT_OCCUPATION_Fhocc[heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - 1] == 1)
                        {
                            occupationTrouvee = true;
                        }
                        else
                        {
                            ++heuresAvantOccupation;
                        }
                    }
                    if (!occupationTrouvee)
                    {
                        heuresAvantOccupation = 168;
                    }
                    // Relance starts when the next occupancy is within the lead: a count of 3
                    // starts with a lead of 3 but not with a lead of 2.
                    if (heuresAvantOccupation <= dureeRelance)
                    {
                        this.fI_FlagRelance_ch = 1;
                        int semaineConsigne;
                        // When count + HeureLocaleSemaine - 24 * JourDeLaSemaine reaches 23, the
                        // weekly flag of Semaine + 1 is used for the target setpoint; otherwise
                        // the current week's flag is used.
                        if (heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - this.JourDeLaSemaine.ValeurDirecte * 24 >= 23)
                        {
                            if (fT_OCCUPATION_Fwocc[this.Semaine.ValeurDirecte - 1] == 0)
                            {
                                this.fI_FlagRelance_ch = 0;
                            }
                            semaineConsigne = Semaine.ValeurDirecte + 1;
                        }
                        else
                        {
                            semaineConsigne = Semaine.ValeurDirecte;
                        }
                        if (this.fI_FlagRelance_ch == 1)
                        {
                            // The relance setpoint is the schedule value at the target hour when
                            // the target week is occupied, and never below the reduced value.
                            double a = this.fT_CONSIGNES_Tcc_semaine[heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - 1] * fT_OCCUPATION_Fwocc[semaineConsigne - 1];
                            double b = this.fT_CONSIGNES_Tcc_reduit;
                            groupe.fI_Ticc = Math.Max(a, b);
                            groupe.fI_Tcc = groupe.fI_Ticc;
                            this.fI_Tcc = groupe.fI_Tcc;
                        }
                    }
                }
                // Cooling repeats the same search with the cooling leads; its setpoint is the
                // schedule value in an occupied target week and the reduced value otherwise.
                if (this.fT_OCCUPATION_Fwocc[this.Semaine.ValeurDirecte - 1] == 1)
                {
                    double dureeRelance;
                    if (1 == this.JourDeLaSemaine.ValeurDirecte)
                    {
                        dureeRelance = this.fT_Relance_Lundi_fr;
                    }
                    else
                    {
                        dureeRelance = this.fT_Relance_Semaine_fr;
                    }
                    int heuresAvantOccupation = 0;
                    bool occupationTrouvee = false;
                    while (heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte != 169 && !occupationTrouvee)
                    {
                        if (fT_OCCUPATION_Fhocc[heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - 1] == 1)
                        {
                            occupationTrouvee = true;
                        }
                        else
                        {
                            ++heuresAvantOccupation;
                        }
                    }
                    if (!occupationTrouvee)
                    {
                        heuresAvantOccupation = 168;
                    }
                    if (heuresAvantOccupation <= dureeRelance)
                    {
                        this.fI_FlagRelance_fr = 1;
                        int semaineConsigne;
                        if (heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - this.JourDeLaSemaine.ValeurDirecte * 24 >= 23)
                        {
                            if (fT_OCCUPATION_Fwocc[this.Semaine.ValeurDirecte - 1] == 0)
                            {
                                this.fI_FlagRelance_fr = 0;
                            }
                            semaineConsigne = Semaine.ValeurDirecte + 1;
                        }
                        else
                        {
                            semaineConsigne = Semaine.ValeurDirecte;
                        }
                        if (this.fI_FlagRelance_fr == 1)
                        {
                            double a = this.fT_CONSIGNES_Tcf_semaine[heuresAvantOccupation + this.HeureLocaleSemaine.ValeurDirecte - 1] * fT_OCCUPATION_Fwocc[semaineConsigne - 1];
                            double b = this.fT_CONSIGNES_Tcf_reduit * (1 - this.fT_OCCUPATION_Fwocc[semaineConsigne - 1]);
                            groupe.fI_Ticf = a + b;
                            groupe.fI_Tcf = groupe.fI_Ticf;
                        }
                    }
                }
            }
            // Only the heating relance flag is handed to the group.
            groupe.fi_Flag_relance_ch = this.fI_FlagRelance_ch;
        }

        /// <summary>
        /// Sets each group's occupancy, lighting, default setpoints and gains for the current hour.
        /// m_Relance may raise the setpoints before the group builds its equivalent setpoint.
        /// </summary>
        private void m_GESTION_GROUPES()
        {
            foreach (var noyauGroupe in _groupes)
            {
               
                noyauGroupe.fI_Iocc = fT_OCCUPATION_Fwocc[Semaine.ValeurDirecte - 1] *
                              fT_OCCUPATION_Fhocc[HeureLocaleSemaine.ValeurDirecte - 1];
                fI_Iocc = noyauGroupe.fI_Iocc;
                noyauGroupe.fI_IEcl = fT_ECLAIRAGE_FwEcl[Semaine.ValeurDirecte - 1] * fT_ECLAIRAGE_FhEcl[HeureLocaleSemaine.ValeurDirecte - 1];


                    // In an unoccupied week the schedule term is 0, so Math.Max returns the
                    // reduced value; in an occupied week it takes the higher of the schedule and
                    // the reduced value.
                    double consigneCh = fT_CONSIGNES_Tcc_semaine[HeureLocaleSemaine.ValeurDirecte - 1] *
                                  fT_OCCUPATION_Fwocc[Semaine.ValeurDirecte - 1];
                    double consigneChReduite = fT_CONSIGNES_Tcc_reduit;
                    noyauGroupe.fI_Ticc = Math.Max(consigneCh, consigneChReduite);
                    noyauGroupe.fI_Tcc = noyauGroupe.fI_Ticc;
                    fI_Tcc = noyauGroupe.fI_Tcc;

                // The weekly flag is 0 or 1, so exactly one term is non-zero: the schedule in an
                // occupied week, the reduced value otherwise.
                double consigneFr = fT_CONSIGNES_Tcf_semaine[HeureLocaleSemaine.ValeurDirecte - 1] * 
                    fT_OCCUPATION_Fwocc[Semaine.ValeurDirecte - 1];
                double consigneFrReduite = fT_CONSIGNES_Tcf_reduit * (1 - this.fT_OCCUPATION_Fwocc[this.Semaine.ValeurDirecte - 1]);
                noyauGroupe.fI_Ticf = consigneFr + consigneFrReduite;
                noyauGroupe.fI_Tcf = noyauGroupe.fI_Ticf;



                // Must follow the defaults above and precede m_Consigne_equivalente, which uses
                // the final setpoints.
                m_Relance(noyauGroupe);
                noyauGroupe.m_Consigne_equivalente();
                // Gains are hour flag * week flag * unit * group area, e.g. 1 * 1 * 5 * 100 = 500,
                // and 0 outside occupancy.
                noyauGroupe.fI_AppSens = fT_APPORTS_Fhappsens[HeureLocaleSemaine.ValeurDirecte - 1] * fT_APPORTS_Fwappsens[Semaine.ValeurDirecte - 1] * fT_APPORTS_AppSensUnit * noyauGroupe.AGr;
                noyauGroupe.fI_Applat = fT_APPORTS_Fhapplat[HeureLocaleSemaine.ValeurDirecte - 1] * fT_APPORTS_Fwapplat[Semaine.ValeurDirecte - 1] * fT_APPORTS_ApplatUnit * noyauGroupe.AGr;
            }
        }

        /// <summary>
        /// Volume-weighted means: 100 m³ at 20 and 300 m³ at 24 give (2000 + 7200) / 400 = 23.
        /// </summary>
        private void m_Calcule_Temperature_moyenne_de_la_zone()
        {
            this.fI_Timoyenne = 0.0;
            this.fI_Wimoyenne = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                this.fI_Timoyenne += noyauGroupe.fI_Ti * noyauGroupe.fT_Vol;
                this.fI_Wimoyenne += noyauGroupe.fI_Wi * noyauGroupe.fT_Vol;
            }
            this.fI_Timoyenne /= this.fT_volume;
            this.fI_Wimoyenne /= this.fT_volume;
            this.Ro_i = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + this.fI_Wimoyenne) / (this.fI_Timoyenne + 273.5);
        }

        /// <summary>
        /// Needs fT_It and fT_ihtt from m_INIT_ZONE, the zone total fT_Q4pa from
        /// m_init_permea_zone, and fI_SmeaTot. It first clears all six cells, so cells outside the
        /// chosen pattern stay at 0.
        /// </summary>
        public void m_init_repartition_permea_entree_air_façade()
        {
            int iHauteur = 0;
            int iFacade;
            for (; iHauteur < 2; ++iHauteur)
            {
                iFacade = 0;
                for (; iFacade < 3; ++iFacade)
                {
                    fI_Q4pait[iHauteur, iFacade] = 0.0;
                    fI_Smea[iHauteur, iFacade] = 0.0;
                }
            }
            // With two façades the total is split over four cells, e.g. 600 gives 150 each; with
            // three façades it is split over six cells, giving 100 each.
            if (fT_It == 1)
            {
                iHauteur = 0;
                for (; iHauteur < 2; ++iHauteur)
                {
                    iFacade = 0;
                    for (; iFacade < 2; ++iFacade)
                    {
                        fI_Q4pait[iHauteur, iFacade] = this.fT_Q4pa / 4.0;
                    }
                }
            }
            else
            {
                iHauteur = 0;
                for (; iHauteur < 2; ++iHauteur)
                {
                    iFacade = 0;
                    for (; iFacade < 3; ++iFacade)
                    {
                        fI_Q4pait[iHauteur, iFacade] = this.fT_Q4pa / 6.0;
                    }
                }
            }
            // Height type 1 puts all entry area on the lower row, split by façade count (120 gives
            // 60 or 40 per cell); type 2 puts a sixth in each of the six cells (20 each).
            if (this.fT_ihtt == 1)
            {
                if (this.fT_It == 1)
                {
                    iFacade = 0;
                    for (; iFacade < 2; ++iFacade)
                    {
                        fI_Smea[0, iFacade] = this.fI_SmeaTot / 2.0;
                        fI_Smea[1, iFacade] = 0.0;
                    }
                }
                else
                {
                    iFacade = 0;
                    for (; iFacade < 3; ++iFacade)
                    {
                        fI_Smea[0, iFacade] = this.fI_SmeaTot / 3.0;
                        fI_Smea[1, iFacade] = 0.0;
                    }
                }
            }
            else
            {
                iFacade = 0;
                for (; iFacade < 3; ++iFacade)
                {
                    fI_Smea[0, iFacade] = this.fI_SmeaTot / 6.0;
                    fI_Smea[1, iFacade] = this.fI_SmeaTot / 6.0;
                }
            }
        }

        /// <summary>
        /// Searches the inner pressure in -100..100, stopping when |f(b)| &lt;= 0.01, with two
        /// significant digits and at most 100 evaluations of f. fI_pib takes b whatever IER
        /// reports; when f has the same sign at both ends, ZBRENF leaves b at 100.
        /// </summary>
        private void m_Debit_Permea_Entree_Air()
        {
            double a = -100.0;
            double b = 100.0;
            int maxfn = 100;
            double eps = 0.01;
            int nsig = 2;
            int ier = 1;
            ZBRENF(eps, nsig, ref a, ref b, ref maxfn, ref ier);
            fI_pib = b;
            // Each f evaluation rewrites the flow fields, and the last evaluation inside ZBRENF
            // need not be at b, so f runs once more to leave flows matching fI_pib.
            f(fI_pib);
        }

        /// <summary>
        /// Permeability flows are shared by ft_p_Agr_permea and entry flows by fT_Meagr /
        /// fI_SmeaTot. A group with 30 of 120 gets a quarter; the 0.01 floor keeps a zero total
        /// from dividing by zero.
        /// </summary>
        private void m_Repartition_Debits_Par_Groupe()
        {
            foreach (NoyauGroupe noyauGroupe in _groupes)
            {
                noyauGroupe.fI_Qmdefentr = this.fI_Qmdefentr * noyauGroupe.ft_p_Agr_permea;
                noyauGroupe.fI_Qmdefextr = this.fI_Qmdefextr * noyauGroupe.ft_p_Agr_permea;
                noyauGroupe.fI_Qmententr = this.fI_Qmententr * noyauGroupe.fT_Meagr / Math.Max(0.01, this.fI_SmeaTot);
                noyauGroupe.fI_Qmentextr = this.fI_Qmentextr * noyauGroupe.fT_Meagr / Math.Max(0.01, this.fI_SmeaTot);
            }
        }

        /// <summary>
        /// Type 1 groups are weighted by their total throughput to build mean conditions. Type 2
        /// groups get a received flow and those mean conditions, while other groups keep the
        /// defaults of 20 and 0.01 for the received air.
        /// </summary>
        private void m_Debit_Entre_Groupes()
        {
            this.fI_Timoy_Gr_entree = 0.0;
            this.fI_Wimoy_Gr_entree = 0.0;
            double debitTotal = 0.0;
            double debitRecupereTotal = 0.0;
            double debitPonderation = 0.0;
            double[] debitsGroupes = new double[_groupes.Count];
            int iGroupe = 0;
            foreach (NoyauGroupe noyauGroupe in _groupes)
            {
                noyauGroupe.fI_QmaParext = noyauGroupe.fI_Qmdefentr + noyauGroupe.fI_Qmententr;
                noyauGroupe.fI_Qmarecu = 0.0;
                noyauGroupe.fI_Tarecu = 20.0;
                noyauGroupe.fI_Warecu = 0.01;
                if (noyauGroupe.TypeGroupe == 1)
                {
                    // Throughput is the sum of six flows, clipped at 0, and serves as the weight.
                    debitsGroupes[iGroupe] = Math.Max(0.0, noyauGroupe.fI_QmaSou + noyauGroupe.fI_QmaRep + noyauGroupe.fI_Qmdefentr + noyauGroupe.fI_Qmdefextr + noyauGroupe.fI_Qmententr + noyauGroupe.fI_Qmentextr);
                    this.fI_Timoy_Gr_entree += noyauGroupe.fI_Ti * debitsGroupes[iGroupe];
                    this.fI_Wimoy_Gr_entree += noyauGroupe.fI_Wi * debitsGroupes[iGroupe];
                    debitPonderation += debitsGroupes[iGroupe];
                    debitTotal += debitsGroupes[iGroupe];
                }
                else if (noyauGroupe.TypeGroupe == 2)
                {
                  
                    // Supply minus the other flows, floored at 0: a supply of 0.3 against 0.1 of
                    // other flows gives 0.2.
                    noyauGroupe.fI_Qmarecu = Math.Max(0.0, -(noyauGroupe.fI_QmaRep + noyauGroupe.fI_Qmdefentr + noyauGroupe.fI_Qmdefextr + noyauGroupe.fI_Qmententr + noyauGroupe.fI_Qmentextr) + noyauGroupe.fI_QmaSou);
                    debitRecupereTotal += noyauGroupe.fI_Qmarecu;
                }
                ++iGroupe;
            }
            // The 1e-4 floor keeps the division finite; with no type 1 flow the sums are 0, so the
            // means become 0.
            this.fI_Timoy_Gr_entree /= Math.Max(0.0001, debitPonderation);
            this.fI_Wimoy_Gr_entree /= Math.Max(0.0001, debitPonderation);
            foreach (NoyauGroupe noyauGroupe in _groupes)
            {
                if (noyauGroupe.TypeGroupe == 2)
                {
                    noyauGroupe.fI_Tarecu = this.fI_Timoy_Gr_entree;
                    noyauGroupe.fI_Warecu = this.fI_Wimoy_Gr_entree;
                
                }
            }
        }

        /// <summary>
        /// Setup for the outdoor pressures: clears Pe, then sets Htt, Hbi, ch and the Hbi row of
        /// cp.
        /// </summary>
        private void m_Init_Pression_Exterieure_Equivalente()
        {
            int iHauteur;
            int iFacade = 0;
            for (; iFacade < 3; ++iFacade)
            {
                iHauteur = 0;
                for (; iHauteur < 2; ++iHauteur)
                {
                    fI_Pe[iHauteur, iFacade] = 0.0;
                }
            }
            // Height type 1 uses 1.5; otherwise half the zone height capped at 15, so hz 30 gives
            // 7.5 and hz 8 gives 4.
            if (this.fT_ihtt == 1)
            {
                Htt = 1.5;
            }
            else
            {
                Htt = Math.Min(this._donnees.hz, 15.0) / 2.0;
            }
            // Both 15 and 50 fall in row 1.
            if (this.fT_hbat < 15.0)
            {
                Hbi = 0;
            }
            else if (this.fT_hbat >= 15.0 && this.fT_hbat <= 50.0)
            {
                Hbi = 1;
            }
            else
            {
                Hbi = 2;
            }
            // Only the lower row gets a height, so the temperature term of Pe vanishes on the
            // upper row.
            ch = new double[2];
            ch[0] = Htt;
            ch[1] = 0.0;
            // Only row Hbi is filled: from Cplnt for two façades with height type 1, from Cplt for
            // three façades.
            cp = new double[3, 3];
            if (this.fT_ihtt == 1)
            {
                if (this.fT_It == 1)
                {
                    iFacade = 0;
                    for (; iFacade < 2; ++iFacade)
                    {
                        cp[Hbi, iFacade] = NoyauConstantes.Cplnt[Hbi, iFacade];
                    }
                }
                else
                {
                    iFacade = 0;
                    for (; iFacade < 3; ++iFacade)
                    {
                        cp[Hbi, iFacade] = NoyauConstantes.Cplt[Hbi, iFacade];
                    }
                }
            }
            else
            {
                iFacade = 0;
                for (; iFacade < 3; ++iFacade)
                {
                    cp[Hbi, iFacade] = NoyauConstantes.Cplt[Hbi, iFacade];
                }
            }
        }

        /// <summary>
        ///   Calcul des pressions extérieures équivalentes à l'unité sur chaque type de façade.
        /// </summary>
        private void m_Calcule_Pression_Exterieure_Equivalente()
        {
            // Each cell gets Ro_Pe * (0.5 * cp * (0.9 * wind)² - ch * (Timoyenne - Text) * g /
            // T_pe). A wind of 5 gives 4.5² = 20.25; a warmer inside lowers Pe on the lower row
            // only.
            int iHauteur;
            if (this.fT_ihtt == 1 && this.fT_It == 1)
            {
                int iFacade = 0;
                for (; iFacade < 2; ++iFacade)
                {
                    iHauteur = 0;
                    for (; iHauteur < 2; ++iHauteur)
                    {
                        fI_Pe[iHauteur, iFacade] = NoyauConstantes.Ro_Pe * (0.5 * cp[Hbi, iFacade] * Math.Pow(0.9 * this.VitesseVent.ValeurDirecte, 2.0) - ch[iHauteur] * (this.fI_Timoyenne - this.TemperatureExterieur.ValeurDirecte) * NoyauConstantes.g / NoyauConstantes.T_pe);
                    }
                }
            }
            else
            {
                // The third façade column is filled only in the three-façade case; otherwise it
                // keeps 0 from the setup.
                int iFacade = 0;
                for (; iFacade < 3; ++iFacade)
                {
                    iHauteur = 0;
                    for (; iHauteur < 2; ++iHauteur)
                    {
                        fI_Pe[iHauteur, iFacade] = NoyauConstantes.Ro_Pe * (0.5 * cp[Hbi, iFacade] * Math.Pow(0.9 * this.VitesseVent.ValeurDirecte, 2.0) - ch[iHauteur] * (this.fI_Timoyenne - this.TemperatureExterieur.ValeurDirecte) * NoyauConstantes.g / NoyauConstantes.T_pe);
                    }
                }
            }
        }
        /// <summary>
        ///   Calcul bilan aéraulique sur la zone
        /// </summary>
        public void m_Bilan_Aeraulique_zone()
        {
            // Pressures from the current temperatures and wind come first, then the pressure
            // solve, then the group shares and the flows between groups.
            this.m_Calcule_Pression_Exterieure_Equivalente();
            this.m_Debit_Permea_Entree_Air();
            this.m_Repartition_Debits_Par_Groupe();
            this.m_Debit_Entre_Groupes();
        }
        /// <summary>
        ///   Cette sous-routine recherche une racine d'une fonction réelle f(x) 
        ///   dans un intervalle donné. 
        ///   L'algorithme appliqué est la méthode de l'interpolation inverse due à Brent.
        /// </summary>
        private void ZBRENF(double EPS, int NSIG, ref double a, ref double b, ref int Maxfn, ref int IER)
        {
            // Brent root search. b and num4 hold the best point and its f; a and num3 the previous
            // point; num1 and num2 the counterpoint, whose f has the opposite sign to num4. num5
            // counts evaluations and starts at 2 for the two end points.
            double num1 = 0.0;
            double num2;
            double num3;
            double num4;
            int num5;
            double num6;
            double num7;
            double num10;
            double num11;
            double num12;
            double num13;
            double num14;
            double num15;
            bool flag1 = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            double num17;
            double num18;
            const double num22 = 0.0;
            const double num23 = 0.5;
            const double num24 = 1.0, num25 = 3.0, num26 = 10.0;
            IER = 0;
            num1 = 0.0;
            // 10 to the power -NSIG, 0.01 for NSIG 2.
            double num27 = Math.Pow(num26, -NSIG);
            num5 = 2;
            num6 = a;
            num3 = f(num6);
            num6 = b;
            num4 = f(num6);
            // With the same sign at both ends there is no bracket: flag7 skips the loops and gives
            // IER 130.
            if (num3 * num4 > num22)
                flag7 = true;
            if (!flag7)
            {
                do
                {
                    // Outer loop: the counterpoint is reset to a, and the previous steps are set
                    // to the whole interval.
                    num1 = a;
                    num2 = num3;
                    num10 = b - num1;
                    num18 = num10;
                    do
                    {
                        //Valeur absolue
                        if (Math.Abs(num2) < Math.Abs(num4))
                        {
                            // Swaps so that b always holds the smaller |f|.
                            a = b;
                            b = num1;
                            num1 = a;
                            num3 = num4;
                            num4 = num2;
                            num2 = num3;
                        }
                        if (Math.Abs(b) > 0.1)
                        {
                            // The int cast truncates: with NSIG 2 the tolerance is 0 unless |b| >=
                            // 100, so convergence then rests on |f(b)| <= EPS or on the evaluation
                            // cap.
                            num17 = (int)(num27 * Math.Abs(b));
                        }
                        else
                            num17 = (int)(num27 * 0.1);
                        // Half the distance from b to the counterpoint, i.e. the bisection step.
                        num12 = (num1 - b) * num23;
                        flag5 = false;
                        flag4 = false;
                        flag6 = false;
                        flag3 = false;
                        // flag5 marks convergence, flag4 the evaluation cap, and flag6 forces
                        // bisection when the previous step was too small or a has an |f| no larger
                        // than b's.
                        if (Math.Abs(num4) <= EPS)
                            flag5 = true;
                        //Valeur absolue
                        if (Math.Abs(num1 - b) <= num17)
                            flag5 = true;
                        if (num5 >= Maxfn)
                            flag4 = true;
                        //Valeur absolue
                        if (Math.Abs(num18) < num17)
                            flag6 = true;
                        //Valeur absolue
                        if (Math.Abs(num3) <= Math.Abs(num4))
                            flag6 = true;
                        if (!(flag5 || flag4 || flag6))
                        {
                            // With s = f(b) / f(a): secant when a is the counterpoint, otherwise
                            // inverse quadratic interpolation, giving the step as num13 / num14.
                            num6 = num4 / num3;
                            if (a == num1)
                            {
                                num13 = (num1 - b) * num6;
                                num14 = num24 - num6;
                            }
                            else
                            {
                                num14 = num3 / num2;
                                num7 = num4 / num2;
                                num11 = num7 - num24;
                                num13 = num6 * ((num1 - b) * num14 * (num14 - num7) - (b - a) * num11);
                                num14 = (num14 - num24) * num11 * (num6 - num24);
                            }
                            // Moves the sign into num14 so that num13 is never negative.
                            if (num13 > num22)
                                num14 = -num14;
                            if (num13 < num22)
                                num13 = -num13;
                            num6 = num18;
                            num18 = num10;
                            flag3 = false;
                            // The interpolated step is rejected for bisection when it is not below
                            // three times the half-interval (times num14) or not below the step
                            // before last (times num14).
                            if (num13 + num13 >= num25 * num12 * num14)
                                flag6 = true;
                            if (num13 + num13 >= Math.Abs(num6 * num14))
                                flag6 = true;
                            num10 = num13 / num14;
                            flag3 = true;
                        }
                        if (flag6)
                        {
                            num18 = num12;
                            num10 = num18;
                        }
                        if (flag3 || flag6)
                        {
                            // a takes the old b, and the step is at least half the tolerance
                            // toward the counterpoint; b then moves and f is evaluated.
                            a = b;
                            num3 = num4;
                            num15 = num10;
                            //Valeur absolue
                            if (Math.Abs(num15) <= num23 * num17)
                            {
                                if (num12 >= num22)
                                    num15 = Math.Abs(num23 * num17);
                                else
                                    num15 = -Math.Abs(num23 * num17);
                            }
                            b = b + num15;
                            num6 = b;
                            num4 = f(num6);
                            num5 = num5 + 1;
                            flag2 = false;
                            flag1 = false;
                            // When the new f(b) has the same sign as the counterpoint, flag2 ends
                            // the inner loop and the outer loop rebuilds the bracket from a. flag1
                            // is never set true, so the outer loop ends only on flag5 or flag4.
                            if (num4 * num2 > num22)
                            {
                                flag1 = false;
                                flag2 = true;
                            }
                        }
                    } while (!(flag2 || flag5 || flag4));
                } while (!(flag1 || flag5 || flag4));
            }
            // On exit a holds the counterpoint and Maxfn the number of evaluations; IER is 129
            // when the cap was hit.
            if (flag5)
            {
                a = num1;
                Maxfn = num5;
            }
            if (flag4)
            {
                IER = 129;
                a = num1;
                Maxfn = num5;
            }
            if (flag7)
            {
                IER = 130;
                Maxfn = num5;
            }
        }

        /// <summary>
        ///   Fonction f(x) dont on cherche la racine.
        /// </summary>
        private double f(double X)
        {
            // Signed sum of permeability, entry, CTA and duct mass flows; ZBRENF looks for the
            // pressure X where it is 0. Each call also rewrites fI_Qmdef* and fI_Qment*.
            return (m_QMDEFALG(X) + m_QMENTALG(X)) + (fI_QmaTsouffle + fI_QmaTrepris) + fI_QmCondalg;
        }

        /// <summary>
        ///   Calcul de Qmdef pour X donné
        /// </summary>
        private double m_QMDEFALG(double fI_pib)
        {
            // The parameter hides the field of the same name. For each of the six cells, a
            // positive Pe - X gives an inflow at Ro_e and a negative one an outflow at Ro_i, of
            // size Q4pait * (|dp| / 4)^(2/3). With 100 at dp 32 the size is 100 * 8^(2/3) = 400,
            // before density.
            double qmDefTotal = 0.0;
            double qmDef = 0.0;
            double qmDefSortant = 0.0;
            double qmDefEntrant = 0.0;
            double deltaP;
            double[,] debitsFacades = new double[2, 3];
            double qvDef = 0.0;
            fI_Qmdefextr = 0.0;
            fI_Qmdefentr = 0.0;
            for (int iHauteur = 0; iHauteur < 2; ++iHauteur)
            {
                for (int iFacade = 0; iFacade < 3; ++iFacade)
                {
                    deltaP = fI_Pe[iHauteur, iFacade] - fI_pib;
                    if (deltaP < 0.0)
                    {
                        qvDef = -fI_Q4pait[iHauteur, iFacade] * Math.Pow(Math.Abs(deltaP) / 4.0, 0.6666666666666666);
                        qmDef = qvDef * Ro_i;
                        debitsFacades[iHauteur, iFacade] = qmDef;
                    }
                    else
                    {
                        qvDef = fI_Q4pait[iHauteur, iFacade] * Math.Pow(Math.Abs(deltaP) / 4.0, 0.6666666666666666);
                        qmDef = qvDef * Ro_e;
                        debitsFacades[iHauteur, iFacade] = qmDef;
                    }
                    // Inflow and outflow parts are kept apart for the zone fields.
                    qmDefSortant = Math.Min(0.0, qmDef);
                    qmDefEntrant = Math.Max(0.0, qmDef);
                    qmDefTotal += qmDef;
                    fI_Qmdefentr += qmDefEntrant;
                    fI_Qmdefextr += qmDefSortant;
                }
            }
            // The flows are divided by 3600, going from per hour to per second.
            qmDefTotal /= 3600.0;
            fI_Qmdefentr /= 3600.0;
            fI_Qmdefextr /= 3600.0;
            return qmDefTotal;
        }

        /// <summary>
        ///   Calcul de Qment pour X donné
        /// </summary>
        private double m_QMENTALG(double fI_pib)
        {
            // Entry flows per cell for pressure X, with four regimes on dp = Pe - X, scaled by the
            // square root of density times Ro_ref and split into inflow and outflow.
            double qmEntTotal = 0.0;
            double qvEnt = 0.0;
            double qmEnt = 0.0;
            double qmEntSortant = 0.0;
            double qmEntEntrant = 0.0;
            double[,] debitsFacades = new double[2, 3];
            fI_Qmentextr = 0.0;
            fI_Qmententr = 0.0;
            double deltaP;
            for (int iHauteur = 0; iHauteur < 2; ++iHauteur)
            {
                for (int iFacade = 0; iFacade < 3; ++iFacade)
                {
                    deltaP = fI_Pe[iHauteur, iFacade] - fI_pib;
                    if (deltaP < 0.0)
                    {
                        // For dp < 0, -dp / |dp| is 1, so the flow is -1.1 * Smea * sqrt(|dp| /
                        // 20) at Ro_i.
                        qvEnt = -1.1 * fI_Smea[iHauteur, iFacade] * (-deltaP / Math.Abs(deltaP)) * Math.Pow(Math.Abs(deltaP) / 20.0, 0.5);
                        qmEnt = qvEnt * Math.Pow(Ro_i, 0.5) * Math.Pow(NoyauConstantes.Ro_ref, 0.5);
                        debitsFacades[iHauteur, iFacade] = qmEnt;
                    }
                    else if (deltaP >= 24.78)
                    {
                        // From dp 24.78 on, the flow grows linearly: dp 80 gives 0.6 * Smea + 1.15
                        // * Smea = 1.75 * Smea.
                        qvEnt = 0.6 * fI_Smea[iHauteur, iFacade] * (deltaP / 80.0) + 92.0 * fI_Smea[iHauteur, iFacade] / 80.0;
                        qmEnt = qvEnt * Math.Pow(Ro_e, 0.5) * Math.Pow(NoyauConstantes.Ro_ref, 0.5);
                        debitsFacades[iHauteur, iFacade] = qmEnt;
                    }
                    else if (deltaP == 0.0)
                    {
                        // A separate zero case avoids 0 / 0 in the sign factor dp / |dp|.
                        qvEnt = 0.0;
                        qmEnt = 0.0;
                        debitsFacades[iHauteur, iFacade] = qmEnt;
                    }
                    else
                    {
                        // Between 0 and 24.78 the square-root law holds: dp 5 gives 1.1 * Smea *
                        // 0.5 = 0.55 * Smea.
                        qvEnt = 1.1 * fI_Smea[iHauteur, iFacade] * (deltaP / Math.Abs(deltaP)) * Math.Pow(Math.Abs(deltaP) / 20.0, 0.5);
                        qmEnt = qvEnt * Math.Pow(Ro_e, 0.5) * Math.Pow(NoyauConstantes.Ro_ref, 0.5);
                        debitsFacades[iHauteur, iFacade] = qmEnt;
                    }
                    qmEntSortant = Math.Min(0.0, qmEnt);
                    qmEntEntrant = Math.Max(0.0, qmEnt);
                    debitsFacades[iHauteur, iFacade] = qmEnt;
                    qmEntTotal += qmEnt;
                    fI_Qmententr += qmEntEntrant;
                    fI_Qmentextr += qmEntSortant; 
                }
            }
            qmEntTotal /= 3600.0;
            fI_Qmententr /= 3600.0;
            fI_Qmentextr /= 3600.0;
            // Only writes a message; the value is still returned and used.
            if (double.IsNaN(fI_Qmententr) || double.IsInfinity(fI_Qmententr))
                Console.WriteLine("fI_Qmententr is NaN or Infinity");

            return qmEntTotal;
        }

        /// <summary>
        /// Each CTA's extract conditions are the sums of group Ti and Wi weighted by fI_clerep over
        /// its linked ventilations, which is a weighted mean when the keys sum to 1. A linked
        /// ventilation with key 0 resets both sums to the zone means, and later linked ventilations
        /// add onto those.
        /// </summary>
        public void m_Affectation_CTA_Condition_Reprise()
        {
            double a, b;
            foreach (var noyauCta in this._ctas)
            {
                a = 0.0;
                b = 0.0;

                foreach (var noyauGroupe in _groupes )
                foreach (var ventilation in noyauGroupe.Ventilations)
                {
                    if (noyauCta.id == ventilation.Id_CTA)
                    {
                        if (ventilation.fI_clerep != 0)
                        {
                            a += noyauGroupe.fI_Ti * ventilation.fI_clerep;
                            b += noyauGroupe.fI_Wi * ventilation.fI_clerep;
                        }
                        else
                        {
                            a = fI_Timoyenne;
                            b = fI_Wimoyenne;
                        }

                    }
                }
                noyauCta.fi_TaamontRep = a;
                noyauCta.fi_WaamontRep = b;
            }


        }

        /// <summary>
        ///   Affectatrion des profils de consigne, d'occupation, de ventilation, d'apports internes
        ///   et d'éclairage à l'usage de la zone
        /// </summary>
        private void m_AFFECTATION_PROFILS()
        {
            // Assigns the hourly and weekly profiles selected by the usage-table rows of this
            // zone's usage.
            int[] profilConsigne;
            // Row 2 picks the hourly occupancy: 3 long, 2 medium, 1 short. Other values keep the
            // constructor's all-zero array, i.e. never occupied.
            switch (NoyauConstantes.Usage_type[2, _donnees.usage])
            {
                case 3:
                    this.fT_OCCUPATION_Fhocc = NoyauConstantes.Fhocc_occupation_long;
                    break;
                case 2:
                    this.fT_OCCUPATION_Fhocc = NoyauConstantes.Fhocc_occupation_moyen;
                    break;
                case 1:
                    this.fT_OCCUPATION_Fhocc = NoyauConstantes.Fhocc_occupation_court;
                    break;
            }
            // Row 3 picks one of the two weekly occupancy tables.
            switch (NoyauConstantes.Usage_type[3, _donnees.usage])
            {
                case 0:
                    this.fT_OCCUPATION_Fwocc = NoyauConstantes.Fwocc_occupation_hors_enseignement;
                    break;
                case 1:
                    this.fT_OCCUPATION_Fwocc = NoyauConstantes.Fwocc_occupation_enseignement;
                    break;
            }
            // These assign array references, so gains and occupancy read the same arrays.
            this.fT_APPORTS_Fhappsens = this.fT_OCCUPATION_Fhocc;
            this.fT_APPORTS_Fwappsens = this.fT_OCCUPATION_Fwocc;
            this.fT_APPORTS_AppSensUnit = NoyauConstantes.Usage_type[8, _donnees.usage];
            this.fT_APPORTS_Fhapplat = this.fT_OCCUPATION_Fhocc;
            this.fT_APPORTS_Fwapplat = this.fT_OCCUPATION_Fwocc;
            // Sensible gain unit from row 8; latent unit from row 9 divided by 1000.
            this.fT_APPORTS_ApplatUnit = NoyauConstantes.Usage_type[9, _donnees.usage] / 1000.0;

            // Index array for the setpoint tables; its values are 1-based entries into them.
            switch (NoyauConstantes.Usage_type[2, _donnees.usage])
            {
                case 3:
                    profilConsigne = NoyauConstantes.Fhocc_profil_consigne_long;
                    break;
                case 2:
                    profilConsigne = NoyauConstantes.Fhocc_profil_consigne_moyen;
                    break;
                case 1:
                    profilConsigne = NoyauConstantes.Fhocc_profil_consigne_court;
                    break;
                default:
                    profilConsigne = new int[169];
                    break;
            }
            int index;
            // Row 6 selects the setpoint table. Programmer type 4 uses entry 1 for every hour and
            // for the reduced value, so there is no setback; otherwise each hour maps through the
            // index array and the reduced value is entry 2. Other row 6 values leave the schedule
            // as it was.
            switch (NoyauConstantes.Usage_type[6, _donnees.usage])
            {
                case 3:
                    if (_donnees.TypeProgrammateur_ch == 4)
                    {
                        for (index = 0; index < 168; ++index)
                        {
                            this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Eleve[1];
                        }
                        this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Eleve[1];
                        break;
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Eleve[profilConsigne[index] - 1];
                    }
                    this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Eleve[2];
                    break;
                case 2:
                    if (_donnees.TypeProgrammateur_ch == 4)
                    {
                        for (index = 0; index < 168; ++index)
                        {
                            this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Moyen[1];
                        }
                        this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Moyen[1];
                        break;
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Moyen[profilConsigne[index] - 1];
                    }
                    this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Moyen[2];
                    break;
                case 1:
                    if (_donnees.TypeProgrammateur_ch == 4)
                    {
                        for (index = 0; index < 168; ++index)
                        {
                            this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Reduit[1];
                        }
                        this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Reduit[1];
                        break;
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_CONSIGNES_Tcc_semaine[index] = NoyauConstantes.Consigne_conventionnelle_chauffage_Reduit[profilConsigne[index] - 1];
                    }
                    this.fT_CONSIGNES_Tcc_reduit = NoyauConstantes.Consigne_conventionnelle_chauffage_Reduit[2];
                    break;
            }
            // Cooling programmer 3 holds entry 1 all week. Usages 1 and 2 read one cooling table
            // and the others the _Autre table, while the reduced value always comes from the first
            // table.
            if (_donnees.TypeProgrammateur_fr == 3)
            {
                for (index = 0; index < 168; ++index)
                {
                    if (_donnees.usage == 1 || _donnees.usage == 2)
                        this.fT_CONSIGNES_Tcf_semaine[index] = NoyauConstantes.Consigne_conventionnelle_refroidissement[1];
                    else
                        this.fT_CONSIGNES_Tcf_semaine[index] = NoyauConstantes.Consigne_conventionnelle_refroidissement_Autre[1];
                }
                this.fT_CONSIGNES_Tcf_reduit = NoyauConstantes.Consigne_conventionnelle_refroidissement[1];
            }
            else
            {
                for (index = 0; index < 168; ++index)
                {
                    if (_donnees.usage == 1 || _donnees.usage == 2)
                        this.fT_CONSIGNES_Tcf_semaine[index] = NoyauConstantes.Consigne_conventionnelle_refroidissement[profilConsigne[index] - 1];
                    else
                        this.fT_CONSIGNES_Tcf_semaine[index] = NoyauConstantes.Consigne_conventionnelle_refroidissement_Autre[profilConsigne[index] - 1];
                }
                this.fT_CONSIGNES_Tcf_reduit = NoyauConstantes.Consigne_conventionnelle_refroidissement[2];
            }
            // Row 13 picks the ECS hourly weights; other values keep the constructor's zeros, i.e.
            // no ECS draw.
            switch (NoyauConstantes.Usage_type[13, _donnees.usage])
            {
                case 1:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_Logement;
                    break;
                case 2:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_Etab_Sanit;
                    break;
                case 3:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_self_1_repas;
                    break;
                case 4:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_self_2_repas;
                    break;
                case 5:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_hotellerie;
                    break;
                case 6:
                    this.fT_ECS_ah = NoyauConstantes.Fhocc_ecs_sportif;
                    break;
            }
            // Usages 32 and 33 take the Fhocc_ventilation_moyen_cuisine hourly profile for every
            // CTA.
            if (_donnees.usage == 32 || _donnees.usage == 33)
            {
                foreach (NoyauCTA noyauCta in this._ctas)
                    noyauCta.fT_PROFIL_FhsouCTA = NoyauConstantes.Fhocc_ventilation_moyen_cuisine;
            }
            else if (_donnees.usage == 32 || _donnees.usage == 33)
            {
                foreach (NoyauCTA noyauCta in this._ctas)
                    noyauCta.fT_PROFIL_FhsouCTA = NoyauConstantes.Fhocc_ventilation_court_cuisine;
            }
            else
            {
                // Every other usage takes its CTA hourly profile from row 2, and the weekly
                // profile is the occupancy array.
                this.fT_Profil_ventilation = NoyauConstantes.Usage_type[2, _donnees.usage];
                foreach (NoyauCTA noyauCta in this._ctas)
                {
                    switch (this.fT_Profil_ventilation)
                    {
                        case 3:
                            noyauCta.fT_PROFIL_FhsouCTA = NoyauConstantes.Fhocc_ventilation_long;
                            break;
                        case 2:
                            noyauCta.fT_PROFIL_FhsouCTA = NoyauConstantes.Fhocc_ventilation_moyen;
                            break;
                        case 1:
                            noyauCta.fT_PROFIL_FhsouCTA = NoyauConstantes.Fhocc_ventilation_court;
                            break;
                    }
                    noyauCta.fT_PROFIL_FwsouCTA = this.fT_OCCUPATION_Fwocc;
                }
            }
            // Product of rows 2 and 4: row 2 = 2 with row 4 = 1 gives 2, the medium profile; row 4
            // = 0 gives 0, no lighting. Products outside 0 to 3 leave the hourly flags as they
            // were.
            this.fT_Profil_Eclairage = NoyauConstantes.Usage_type[2, _donnees.usage] * NoyauConstantes.Usage_type[4, _donnees.usage];
            int[] profilEclairage = new int[168];
            switch (this.fT_Profil_Eclairage)
            {
                case 3:
                    for (index = 0; index < 168; ++index)
                    {
                        profilEclairage[index] = NoyauConstantes.Fhocc_eclairage_long[index];
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_ECLAIRAGE_FhEcl[index] = profilEclairage[index] * NoyauConstantes.Usage_type[4, _donnees.usage];
                    }
                    break;
                case 2:
                    for (index = 0; index < 168; ++index)
                    {
                        profilEclairage[index] = NoyauConstantes.Fhocc_eclairage_moyen[index];
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_ECLAIRAGE_FhEcl[index] = profilEclairage[index] * NoyauConstantes.Usage_type[4, _donnees.usage];
                    }
                    break;
                case 1:
                    for (index = 0; index < 168; ++index)
                    {
                        profilEclairage[index] = NoyauConstantes.Fhocc_eclairage_court[index];
                    }
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_ECLAIRAGE_FhEcl[index] = profilEclairage[index] * NoyauConstantes.Usage_type[4, _donnees.usage];
                    }
                    break;
                case 0:
                    for (index = 0; index < 168; ++index)
                    {
                        this.fT_ECLAIRAGE_FhEcl[index] = 0;
                    }
                    break;
            }
            // Lighting weeks share the occupancy array.
            this.fT_ECLAIRAGE_FwEcl = this.fT_OCCUPATION_Fwocc;
        }

        /// <summary>
        ///   Calcule la durée hebdomadaire pendant laquelle engendre l'usage engendre des besoins d'eau chaude.
        ///   A appliquer pour chaque groupe de la zone
        /// </summary>
        public void m_Calcule_duree_hebdo_ecs()
        {
            // Counts the hours of the week with a positive ECS weight; 70 hours give 70 * 52 =
            // 3640 per year. Each linked generator keeps the largest value over the zones, both in
            // total and per building.
            int nbHeuresEcs = 0;
            int index;
            for (index = 0; index < 168; ++index)
            {
                if (fT_ECS_ah[index] > 0.0)
                    ++nbHeuresEcs;
            }
            foreach (NoyauReseauECS reseauxEC in this._reseauxECS)
            {
                reseauxEC.fi_generation_ecs.fT_Duree_Hebdo_ecs_z[this.fT_cle_bat, this.ft_NumeroZone] = nbHeuresEcs;
                reseauxEC.fi_generation_ecs.fI_durecs = Math.Max(nbHeuresEcs * 52, reseauxEC.fi_generation_ecs.fI_durecs);

                reseauxEC.fi_generation_ecs.fI_durecs_b_an[this.fT_cle_bat] = Math.Max(reseauxEC.fi_generation_ecs.fI_durecs_b_an[this.fT_cle_bat], nbHeuresEcs * 52);
            }
        }

        /// <summary>
        /// Adds each linked ventilation's conventional fan power onto the CTA's current value
        /// (nothing here zeroes it first), then runs the CTA's own setup and m_Calcul_Cfres.
        /// </summary>
        private void m_init_cta()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                {
                    foreach (NoyauCTA noyauCta in this._ctas)
                    {
                        if (noyauCta.id == noyauVentilation.Id_CTA)
                            noyauCta.ft_Pventilateur_conv += noyauVentilation.fT_P_ventil_conv;
                    }
                }
            }
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                noyauCta.m_init_cta(this.fT_cle_bat, this.ft_NumeroZone);
                noyauCta.m_Calcul_Cfres();
            }
        }


        /// <summary>
        /// Resets the group min/max flows and the CTA specific totals, then sums the linked
        /// ventilations into each CTA.
        /// </summary>
        private void m_Init_CTA_DEBIT_SPEC()
        {
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                noyauGroupe.fi_QvaSouffle_mini = 0.0;
                noyauGroupe.fi_QvaRepris_mini = 0.0;
                noyauGroupe.fi_QvaSouffle_mini_inoc = 0.0;
                noyauGroupe.fi_QvaRepris_mini_inoc = 0.0;

                noyauGroupe.fi_QvaSouffle_maxi = 0.0;
                noyauGroupe.fi_QvaRepris_maxi = 0.0;
            }
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                noyauCta.fi_QvaSouSpec = 0.0;
                noyauCta.fi_QvaRepSpec = 0.0;
                noyauCta.fi_QvaSouSpec_occ = 0.0;
                noyauCta.fi_QvaRepSpec_occ = 0.0;
                noyauCta.fi_QvaSouSpec_inoc = 0.0;
                noyauCta.fi_QvaRepSpec_inoc = 0.0;

                foreach (NoyauGroupe noyauGroupe in this._groupes)
                {
                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    {
                        if (noyauVentilation.Id_CTA == noyauCta.id)
                        {
                            // Usages 1 and 2 keep a single total and skip hybrid type 8
                            // ventilations, whose extract m_ventilation_naturelle adds each step.
                            // ft_QvaRepSpec keeps this base so m_Calcule_DEBIT_SPEC_CTA can
                            // restore it.
                            if (this._donnees.usage == 1 || this._donnees.usage == 2)
                            {
                                if (noyauVentilation.Type_ventilation != 8)
                                {
                                    noyauCta.fi_QvaSouSpec += noyauVentilation.fT_QvaSouSpec;
                                    noyauCta.ft_QvaRepSpec = noyauCta.fi_QvaRepSpec + noyauVentilation.ft_QvaRepSpec;
                                    noyauCta.fi_QvaRepSpec = noyauCta.ft_QvaRepSpec;
                                }
                            }
                            else
                            {
                                // Simple flux, DFH and DAC units sum occupied and unoccupied
                                // totals. DAV units sum minimum totals into the CTA and the group,
                                // and maximum supply and extract into the group.
                                switch (noyauCta.fT_TypeCta)
                                {
                                    case Constantes.c_CTA_SIMPLE_FLUX:
                                    case Constantes.c_CTA_DFH:
                                    case Constantes.c_CTA_DAC:
                                        noyauCta.fi_QvaSouSpec_occ += noyauVentilation.fT_QvaSouSpec_Occ;
                                        noyauCta.fi_QvaRepSpec_occ += noyauVentilation.fT_QvaRepSpec_Occ;
                                        noyauCta.fi_QvaSouSpec_inoc += noyauVentilation.fT_QvaSouSpec_Inoc;
                                        noyauCta.fi_QvaRepSpec_inoc += noyauVentilation.fT_QvaRepSpec_Inoc;

                                        break;
                                    case Constantes.c_CTA_DAV:
                                        noyauCta.fi_QvaSouSpec_mini += noyauVentilation.fT_QvasouSpec_mini;
                                        noyauCta.fi_QvaRepSpec_mini += noyauVentilation.fT_QvaRepSpec_mini;
                                        noyauCta.fi_QvaSouSpec_mini_inoc += noyauVentilation.fT_QvasouSpec_mini_inoc;
                                        noyauCta.fi_QvaRepSpec_mini_inoc += noyauVentilation.fT_QvaRepSpec_mini_inoc;

                                        noyauGroupe.fi_QvaSouffle_mini += noyauVentilation.fT_QvasouSpec_mini;
                                        noyauGroupe.fi_QvaRepris_mini += noyauVentilation.fT_QvaRepSpec_mini;
                                        noyauGroupe.fi_QvaSouffle_mini_inoc += noyauVentilation.fT_QvasouSpec_mini_inoc;
                                        noyauGroupe.fi_QvaRepris_mini_inoc += noyauVentilation.fT_QvaRepSpec_mini_inoc;

                                        noyauGroupe.fi_QvaSouffle_maxi += noyauVentilation.fT_QvasouSpec_maxi;
                                        noyauGroupe.fi_QvaRepris_maxi += noyauVentilation.fT_QvaRepSpec_maxi;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses each CTA's specific flows for the current hour. fi_Fcvrl_dac_dav is 1 when the
        /// CTA profile is on, 2 when a DAC or DAV runs off-profile, and 0 otherwise.
        /// </summary>
        private void m_Calcule_DEBIT_SPEC_CTA()
        {
           
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                noyauCta.fi_Fcvrl_dac_dav = 0.0;
                
                // Usages 1 and 2 restore the base extract, dropping the hybrid additions of the
                // previous step.
                if (this._donnees.usage == 1 || this._donnees.usage == 2)
                    noyauCta.fi_QvaRepSpec = noyauCta.ft_QvaRepSpec;
                else
                {
                    switch (noyauCta.fT_TypeCta)
                    {
                        case Constantes.c_CTA_SIMPLE_FLUX:
                        case Constantes.c_CTA_DFH:
                            // Profile on gives occupied totals; profile off gives unoccupied
                            // totals.
                            if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_occ;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_occ;
                                noyauCta.fi_Fcvrl_dac_dav = 1.0;
                            }
                            else
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_inoc;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_inoc;
                                noyauCta.fi_Fcvrl_dac_dav = 0.0;
                            }
                            break;
                        // DAC off-profile: with Gestion_DAC_DAV 1 it runs in any heating or
                        // cooling season. Otherwise, in season, the first hour after the profile
                        // and any hour with no group need and the latch clear use unoccupied
                        // totals. Any other hour runs occupied totals and sets the latch; out of
                        // season the CTA stops.
                        case Constantes.c_CTA_DAC:
                            if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_occ;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_occ;
                                this.fI_FlagDAC_DAV = 0;
                                noyauCta.fi_Fcvrl_dac_dav = 1.0;
                            }
                            else if (noyauCta.Gestion_DAC_DAV == 1)
                            {
                                if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 || FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                                {
                                    noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_occ;
                                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_occ;
                                    noyauCta.fi_Fcvrl_dac_dav = 2.0;
                                }
                                else
                                {
                                    noyauCta.fi_QvaSouSpec = 0.0;
                                    noyauCta.fi_QvaRepSpec = 0.0;
                                    noyauCta.fi_Fcvrl_dac_dav = 0.0;
                                }
                            }
                            else if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 || FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                            {
                                if (noyauCta.fi_profil_ventil_prev == 1)
                                {
                                    noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_inoc;
                                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_inoc;
                                    this.fI_FlagDAC_DAV = 0;
                                    noyauCta.fi_Fcvrl_dac_dav = 0.0;
                                }
                                else if (noyauCta.fi_besoin_groupe_DAC_DAV == 0.0 && this.fI_FlagDAC_DAV == 0)
                                {
                                    noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_inoc;
                                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_inoc;
                                    this.fI_FlagDAC_DAV = 0;
                                    noyauCta.fi_Fcvrl_dac_dav = 0.0;
                                }
                                else
                                {
                                    noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_occ;
                                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_occ;
                                    this.fI_FlagDAC_DAV = 1;
                                    noyauCta.fi_Fcvrl_dac_dav = 2.0;
                                }
                            }
                            else
                            {
                                noyauCta.fi_QvaSouSpec = 0.0;
                                noyauCta.fi_QvaRepSpec = 0.0;
                                noyauCta.fi_Fcvrl_dac_dav = 0.0;
                            }
                            break;
                        // DAV follows the DAC pattern with minimum flows, except that an
                        // off-profile hour with no need and the latch clear stops the CTA.
                        case Constantes.c_CTA_DAV:
                            if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_mini;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_mini;
                                noyauCta.fi_Fcvrl_dac_dav = 1.0;
                            }
                            else if (noyauCta.Gestion_DAC_DAV == 1)
                            {
                                if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1 || FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
                                {
                                    noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_mini_inoc;
                                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_mini_inoc;
                                    noyauCta.fi_Fcvrl_dac_dav = 2.0;
                                }
                                else
                                {
                                    noyauCta.fi_QvaSouSpec = 0.0;
                                    noyauCta.fi_QvaRepSpec = 0.0;
                                    noyauCta.fi_Fcvrl_dac_dav = 0.0;
                                }
                            }
                            else if (noyauCta.fi_profil_ventil_prev == 1)
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_mini_inoc;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_mini_inoc;
                                noyauCta.fi_Fcvrl_dac_dav = 0.0;
                            }
                            else if (noyauCta.fi_besoin_groupe_DAC_DAV == 0.0 && this.fI_FlagDAC_DAV == 0)
                            {
                                noyauCta.fi_QvaSouSpec = 0.0;
                                noyauCta.fi_QvaRepSpec = 0.0;
                                noyauCta.fi_Fcvrl_dac_dav = 0.0;
                            }
                            else
                            {
                                noyauCta.fi_QvaSouSpec = noyauCta.fi_QvaSouSpec_mini;
                                noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaRepSpec_mini;
                                noyauCta.fi_Fcvrl_dac_dav = 2.0;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///   Calcule les facteurs de ventilations des groupes pour les GDV
        /// </summary>
        private void m_CTA_CLE_Ventilation()
        {
            // Each key is the ventilation's specific flow over the CTA total: 300 of 1200 gives
            // 0.25. A zero CTA total gives a key of 0.
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                foreach (NoyauGroupe noyauGroupe in this._groupes)
                {
                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    {
                        if (noyauVentilation.Id_CTA == noyauCta.id)
                        {
                            // Usages 1 and 2 use the single totals built in m_Init_CTA_DEBIT_SPEC.
                            if (this._donnees.usage == 1 || this._donnees.usage == 2)
                            {
                                if (noyauCta.fi_QvaSouSpec == 0.0)
                                    noyauVentilation.fI_clesou = 0.0;
                                else
                                    noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec / noyauCta.fi_QvaSouSpec;
                                if (noyauCta.fi_QvaRepSpec == 0.0)
                                    noyauVentilation.fI_clerep = 0.0;
                                else
                                    noyauVentilation.fI_clerep = noyauVentilation.ft_QvaRepSpec / noyauCta.fi_QvaRepSpec;
                            }
                            else
                            {
                                switch (noyauCta.fT_TypeCta)
                                {
                                    case Constantes.c_CTA_SIMPLE_FLUX:
                                    case Constantes.c_CTA_DFH:
                                        // Profile on gives occupied shares, off gives unoccupied
                                        // shares, matching the totals chosen in
                                        // m_Calcule_DEBIT_SPEC_CTA.
                                        if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                                        {
                                            if (noyauCta.fi_QvaSouSpec == 0.0)
                                                noyauVentilation.fI_clesou = 0.0;
                                            else
                                                noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec_Occ / noyauCta.fi_QvaSouSpec;
                                            if (noyauCta.fi_QvaRepSpec == 0.0)
                                                noyauVentilation.fI_clerep = 0.0;
                                            else
                                                noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_Occ / noyauCta.fi_QvaRepSpec;
                                            break;
                                        }
                                        if (noyauCta.fi_QvaSouSpec == 0.0)
                                            noyauVentilation.fI_clesou = 0.0;
                                        else
                                            noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec_Inoc / noyauCta.fi_QvaSouSpec;
                                        if (noyauCta.fi_QvaRepSpec == 0.0)
                                            noyauVentilation.fI_clerep = 0.0;
                                        else
                                            noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_Inoc / noyauCta.fi_QvaRepSpec;
                                        break;
                                    case Constantes.c_CTA_DAC:
                                        if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                                        {
                                            if (noyauCta.fi_QvaSouSpec == 0.0)
                                                noyauVentilation.fI_clesou = 0.0;
                                            else
                                                noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec_Occ / noyauCta.fi_QvaSouSpec;
                                            if (noyauCta.fi_QvaRepSpec == 0.0)
                                                noyauVentilation.fI_clerep = 0.0;
                                            else
                                                noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_Occ / noyauCta.fi_QvaRepSpec;
                                            break;
                                        }
                                        // DAC off-profile: when the CTA runs on its unoccupied
                                        // totals, it uses unoccupied shares; otherwise it uses
                                        // occupied shares.
                                        if (noyauCta.fi_QvaSouSpec == noyauCta.fi_QvaSouSpec_inoc)
                                        {
                                            if (noyauCta.fi_QvaSouSpec == 0.0)
                                                noyauVentilation.fI_clesou = 0.0;
                                            else
                                                noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec_Inoc / noyauCta.fi_QvaSouSpec;
                                            if (noyauCta.fi_QvaRepSpec == 0.0)
                                                noyauVentilation.fI_clerep = 0.0;
                                            else
                                                noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_Inoc / noyauCta.fi_QvaRepSpec;
                                            break;
                                        }
                                        if (noyauCta.fi_QvaSouSpec == 0.0)
                                            noyauVentilation.fI_clesou = 0.0;
                                        else
                                            noyauVentilation.fI_clesou = noyauVentilation.fT_QvaSouSpec_Occ / noyauCta.fi_QvaSouSpec;
                                        if (noyauCta.fi_QvaRepSpec == 0.0)
                                            noyauVentilation.fI_clerep = 0.0;
                                        else
                                            noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_Occ / noyauCta.fi_QvaRepSpec;
                                        break;
                                    case Constantes.c_CTA_DAV:
                                        // DAV keys come from the minimum totals, not from the flow
                                        // selected for the step.
                                        if (noyauCta.fT_PROFIL_FhsouCTA[this.HeureLocaleSemaine.ValeurDirecte - 1] * noyauCta.fT_PROFIL_FwsouCTA[this.Semaine.ValeurDirecte - 1] == 1)
                                        {
                                            if (noyauCta.fi_QvaSouSpec_mini == 0.0)
                                                noyauVentilation.fI_clesou = 0.0;
                                            else
                                                noyauVentilation.fI_clesou = noyauVentilation.fT_QvasouSpec_mini / noyauCta.fi_QvaSouSpec_mini;
                                            if (noyauCta.fi_QvaRepSpec_mini == 0.0)
                                                noyauVentilation.fI_clerep = 0.0;
                                            else
                                                noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_mini / noyauCta.fi_QvaRepSpec_mini;
                                            break;
                                        }
                                        if (noyauCta.fi_QvaSouSpec_mini_inoc == 0.0)
                                            noyauVentilation.fI_clesou = 0.0;
                                        else
                                            noyauVentilation.fI_clesou = noyauVentilation.fT_QvasouSpec_mini_inoc / noyauCta.fi_QvaSouSpec_mini_inoc;
                                        if (noyauCta.fi_QvaRepSpec_mini_inoc == 0.0)
                                            noyauVentilation.fI_clerep = 0.0;
                                        else
                                            noyauVentilation.fI_clerep = noyauVentilation.fT_QvaRepSpec_mini_inoc / noyauCta.fi_QvaRepSpec_mini_inoc;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        ///   Initialisation des émetteurs de la zone.
        /// </summary>
        public void m_INIT_Emetteur()
        {
            // Sets up each group's emitters with ft_H. Type 2 groups then take from the main group
            // the emitters they lack.
            NoyauEmission emissionFroid, emissionChaud;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_INIT_Emetteur(this.ft_H);
            double surfaceMax = 0.0;
            int iGroupePrincipal = 0;
            int iGroupe = 0;
            // The main group is the type 1 group with the largest AGr; with no type 1 group it
            // stays at index 0.
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                if (noyauGroupe.TypeGroupe == 1 && noyauGroupe.AGr > surfaceMax)
                {
                    surfaceMax = noyauGroupe.AGr;
                    iGroupePrincipal = iGroupe;
                }
                ++iGroupe;
            }
            foreach (NoyauGroupe _group in this._groupes)
            {
                if (_group.TypeGroupe == 2)
                {
                    // A type 2 group without a cold emitter takes the main group's Ind_CE1_CE2.
                    if (!_group.fT_Flag_Emetteur_froid)
                        _group.Ind_CE1_CE2 = this._groupes[iGroupePrincipal].Ind_CE1_CE2;
                    // The group zeroes its own cooling ratios and adds copies of the main group's
                    // emissions with their heating parts zeroed. The flag then turns true, so a
                    // later call copies nothing more.
                    if (!_group.fT_Flag_Emetteur_froid && this._groupes[iGroupePrincipal].fT_Flag_Emetteur_froid)
                    {
                        foreach (NoyauEmission emission in _group.Emissions)
                            emission.ratio_emission_fr = 0.0;
                        _group.fT_Flag_Emetteur_froid = true;
                        foreach (NoyauEmission emission in this._groupes[iGroupePrincipal].Emissions)
                        {
                            emissionFroid = emission.Copy();
                            _group.Emissions.Add(emissionFroid);
                            emissionFroid.ReseauEauEmetteur.Id_Generation_ch = 0;
                            emissionFroid.fT_Dtvsch = 0.0;
                            emissionFroid.Dtvtch = 0.0;
                            emissionFroid.ratio_emission_ch = 0.0;
                            emissionFroid.Type_emetteur_ch = 0;
                        }
                    }
                    // The heating case is independent of the main group's hot flag: copies get
                    // their cooling parts zeroed, and the flag blocks repeat copies.
                    if (!_group.fT_Flag_Emetteur_chaud)
                    {
                        foreach (NoyauEmission emission in _group.Emissions)
                            emission.ratio_emission_ch = 0.0;
                        _group.fT_Flag_Emetteur_chaud = true;
                        foreach (NoyauEmission emission in this._groupes[iGroupePrincipal].Emissions)
                        {
                            emissionChaud = emission.Copy();
                            _group.Emissions.Add(emissionChaud);
                            emissionChaud.ReseauEauEmetteur.Id_Generation_fr = 0;
                            emissionChaud.fT_Dtvsfr = 0.0;
                            emissionChaud.fT_Dtvtfr = 0.0;
                            emissionChaud.ratio_emission_fr = 0.0;
                            emissionChaud.Type_emetteur_fr = 0;
                        }
                    }
                }
            }
        }
       

        /// <summary>
        ///   Initialise le débit d'air réel parcourant les CTA si la zone comporte un DAV
        /// </summary>
        private void m_DAV_DEBITS_REELS()
        {
            // For each DAV unit, builds each group's real supply from the emissions tied to it. A
            // heating request takes the maximum supply share, converted with roSoufflage / 3600. A
            // cooling request takes the current share plus a flow from the request, CpAir and Ti -
            // Tasou. Otherwise the current share is taken; each matching emission adds its own
            // term.
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                double a = 0.0;

                if (noyauCta.fT_TypeCta == Constantes.c_CTA_DAV)
                {
                    double roSoufflage = NoyauConstantes.Patm / NoyauConstantes.Rv / (NoyauConstantes.DeltaG + noyauCta.fI_Wasou) / (noyauCta.fI_Tasou + 273.15);
                    foreach (NoyauGroupe noyauGroupe in this._groupes)
                    {
                        double qmChauffage = 0.0;
                        double qmRefroidissement = 0.0;
                        double qmSansBesoin = 0.0;
                        double qmBesoinFroid = 0.0;
                        double qmGroupe = 0.0;
                        int nbEmissionsDav = 0;
                        foreach (NoyauEmission emission in noyauGroupe.Emissions)
                        {
                            if (emission.id_DAV == noyauCta.id)
                              {
                                emission.fI_QmarecircBatt = 0.0;
                                ++nbEmissionsDav;
                                if (emission.fI_PsensCHAreq > 0.0)
                                {
                                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                                    {
                                        if (noyauVentilation.Id_CTA == noyauCta.id)
                                        {
                                            qmChauffage += (noyauGroupe.fi_QvaSouffle_maxi * noyauVentilation.fI_clesou * roSoufflage / 3600.0);
                                        }
                                    }
                                }
                                else if (emission.fI_PsensREFreq > 0.0)
                                {
                                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                                    {
                                        if (noyauVentilation.Id_CTA == noyauCta.id)
                                            qmRefroidissement += noyauGroupe.fI_QmaSou * noyauVentilation.fI_clesou;
                                    }
                                    qmBesoinFroid = emission.fI_PsensREFreq / 1.0 / NoyauConstantes.CpAir * (noyauGroupe.fI_Ti - noyauCta.fI_Tasou) / 3600.0;
                                    qmRefroidissement += qmBesoinFroid;
                                }
                                else
                                {
                                    foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                                    {
                                        if (noyauVentilation.Id_CTA == noyauCta.id)
                                            qmSansBesoin += noyauGroupe.fI_QmaSou * noyauVentilation.fI_clesou;
                                    }
                                }
                            }
                        }
                        // The recirculated flow per emission is (qmGroupe - group supply) / count.
                        // The division runs only for matching emissions, so the count is at least
                        // 1.
                        qmGroupe = qmRefroidissement + qmChauffage + qmSansBesoin;
                        foreach (NoyauEmission emission in noyauGroupe.Emissions)
                        {
                            if (emission.id_DAV == noyauCta.id)
                            emission.fI_QmarecircBatt = (qmGroupe - noyauGroupe.fI_QmaSou) / nbEmissionsDav;
                        }
                        a += qmGroupe;
                    }
                    // CTA volume flow = total mass * 3600 / roSoufflage; extract is set equal to
                    // supply.
                    noyauCta.fi_QvaSouSpec = a * 3600.0 / roSoufflage;
                    noyauCta.fi_QvaRepSpec = noyauCta.fi_QvaSouSpec;
                }
            }
        }

        /// <summary>
        ///   Gestion des ventilations naturelles des façades.
        /// </summary>
        private void m_ventilation_fenetre()
        {
            // Each group computes its own window flows.
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_Calcul_debit_fenetre();
        }

        /// <summary>
        ///   Calcul les débits dans les ventilateurs de conduits
        /// </summary>
        private void m_ventilation_naturelle()
        {
            //Débits nuls dans conduits
            this.fI_QmCondalg = 0.0;
            this.fI_QvcondExt = 0.0;
            this.fI_QvcondEnt = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                //Débits à 0 dans le groupe 
                noyauGroupe.fI_QmCondalg = 0.0;
                noyauGroupe.fI_Qvcondalg = 0.0;
                noyauGroupe.fI_QvcondExt = 0.0;
                noyauGroupe.fI_QvcondEnt = 0.0;
                // Ventilation duct flows are zeroed, then rebuilt only for types 7 and 8.
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                {
                    noyauVentilation.fI_QmCondalg = 0.0;
                    noyauVentilation.fI_Qvcondalg = 0.0;
                    noyauVentilation.fI_QvcondEnt = 0.0;
                    noyauVentilation.fI_QvcondExt = 0.0;
                    switch (noyauVentilation.Type_ventilation)
                    {
                        //Ventilation naturelle par conduit
                        case 7:
                            noyauVentilation.m_Debit_conduit_Qmcondalg();
                            noyauGroupe.fI_QmCondalg += noyauVentilation.fI_QmCondalg;
                            noyauGroupe.fI_Qvcondalg += noyauVentilation.fI_Qvcondalg;
                            this.fI_QmCondalg += noyauVentilation.fI_QmCondalg;
                            noyauGroupe.fI_QvcondExt += noyauVentilation.fI_QvcondExt;
                            this.fI_QvcondExt += noyauVentilation.fI_QvcondExt;
                            noyauGroupe.fI_QvcondEnt += noyauVentilation.fI_QvcondEnt;
                            this.fI_QvcondEnt += noyauVentilation.fI_QvcondEnt;
                            break;
                        //Ventilation hybride
                        case 8:
                            bool repriseForcee = false;
                            // Equal base and peak extract give no forced extract.
                            if (noyauVentilation.QvRep_base == noyauVentilation.QvRep_pointe)
                            {
                                repriseForcee = false;
                            }
                            else
                            {
                                // Usage 1 forces extract at hours 11–12 and 18–19, other usages at
                                // 11–13 and 18–20, bounds included. Hour 13 forces only when usage
                                // is not 1.
                                if (this._donnees.usage == 1)
                                {
                                    //if horloge est entre 11h et 12h ou entre 18h 19h alors passe en rep forcée
                                    //Pointe ajustable pour logements
                                    if (HeureLocaleDuJour.ValeurDirecte >= 11 && HeureLocaleDuJour.ValeurDirecte <= 12)
                                        repriseForcee = true;
                                    if (HeureLocaleDuJour.ValeurDirecte >= 18 && HeureLocaleDuJour.ValeurDirecte <= 19)
                                        repriseForcee = true;
                                }
                                else
                                {
                                    //if horloge est entre 11h et 13h ou entre 18h 20h alors passe en rep forcée
                                    if (HeureLocaleDuJour.ValeurDirecte >= 11 && HeureLocaleDuJour.ValeurDirecte <= 13)
                                        repriseForcee = true;
                                    if (HeureLocaleDuJour.ValeurDirecte >= 18 && HeureLocaleDuJour.ValeurDirecte <= 20)
                                        repriseForcee = true;
                                }
                            }

                            // Without forced extract, m_Gestion_Ventilation_Hybride picks duct
                            // operation (duct flows added, extract 0) or mechanical operation
                            // (hybrid extract added to the CTA).
                            if (!repriseForcee)
                            {

                                //Gestion Ventilation en rep base et ouvertures/Cumul ventilation par conduit
                                if (noyauVentilation.m_Gestion_Ventilation_Hybride())
                                {
                                    noyauVentilation.m_Debit_conduit_Qmcondalg();
                                    noyauGroupe.fI_QmCondalg += noyauVentilation.fI_QmCondalg;
                                    noyauGroupe.fI_Qvcondalg += noyauVentilation.fI_Qvcondalg;
                                    this.fI_QmCondalg += noyauVentilation.fI_QmCondalg;
                                    noyauGroupe.fI_QvcondExt += noyauVentilation.fI_QvcondExt;
                                    this.fI_QvcondExt += noyauVentilation.fI_QvcondExt;
                                    noyauGroupe.fI_QvcondEnt += noyauVentilation.fI_QvcondEnt;
                                    this.fI_QvcondEnt += noyauVentilation.fI_QvcondEnt;
                                    //Affectation débit base rep à cta.sous-prog==NONE
                                    noyauVentilation.ft_QvaRepSpec = 0.0;
                                }
                                else
                                {
                                    //Affectation débit rep forcee à cta.sous-prog==NONE
                                    noyauVentilation.ft_QvaRepSpec = noyauVentilation.fT_QvaRepSpecHybride;

                                    // Adds to the CTA extract; m_Calcule_DEBIT_SPEC_CTA reassigns
                                    // that value at the start of each step for the CTA types it
                                    // handles.
                                    foreach (NoyauCTA noyauCta in this._ctas)
                                    {
                                        if (noyauVentilation.Id_CTA == noyauCta.id)
                                            noyauCta.fi_QvaRepSpec += noyauVentilation.ft_QvaRepSpec;
                                    }

                                }
                            }
                            else
                            {
                                //Affectation débit rep forcee à cta.sous-prog==NONE
                                noyauVentilation.ft_QvaRepSpec = noyauVentilation.fT_QvaRepSpecHybride;
                                foreach (NoyauCTA noyauCta in this._ctas)
                                {
                                    if (noyauVentilation.Id_CTA == noyauCta.id)
                                        noyauCta.fi_QvaRepSpec += noyauVentilation.ft_QvaRepSpec;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets the zone scalars and accumulators, then clears the groups, networks and CTAs.
        /// Profile arrays and lists are kept.
        /// </summary>
        public void Clear()
        {
            this.fT_Ratio_reduction_ecs = 0.0;
            this.ft_Az = 0.0;
            this.ft_NumeroZone = 0;
            this.fT_cle_bat = 0;
            this.fT_AZe = 0.0;
            this.fT_Q4pa = 0.0;
            this.fT_hbat = 0.0;
            this.fT_It = 0;
            this.fT_ihtt = 0;
            this.fI_FlagRelance_ch = 0;
            this.fI_FlagRelance_fr = 0;
            this.fI_Tcc = 0.0;
            this.fI_FlagDAC_DAV = 0;
            this.fT_volume = 0.0;
            this.fT_Profil_Eclairage = 0;
            this.fT_Profil_ventilation = 0;
            this.fT_CONSIGNES_Tcc_reduit = 0.0;
            this.fT_CONSIGNES_Tcf_reduit = 0.0;
            this.fT_APPORTS_AppSensUnit = 0.0;
            this.fT_APPORTS_ApplatUnit = 0.0;
            this.fT_ECS_a = 0.0;
            this.fT_Relance_Lundi_ch = 0.0;
            this.fT_Relance_Semaine_ch = 0.0;
            this.fT_Relance_Lundi_fr = 0.0;
            this.fT_Relance_Semaine_fr = 0.0;
            this.fI_Timoyenne = 0.0;
            this.fI_Wimoyenne = 0.0;
            this.fI_pib = 0.0;
            this.fI_SmeaTot = 0.0;
            this.fI_Timoy_Gr_entree = 0.0;
            this.fI_Wimoy_Gr_entree = 0.0;
            this.fi_Qw = 0.0;
            this.fi_CECS = 0.0;
            this.fi_Qw_rec = 0.0;
            this.fI_QmaTsouffle = 0.0;
            this.fI_QmaTrepris = 0.0;
            this.fI_Qmententr = 0.0;
            this.fI_Qmentextr = 0.0;
            this.fI_Qmdefentr = 0.0;
            this.fI_Qmdefextr = 0.0;
            this.fI_QmCondalg = 0.0;
            this.fI_QvcondExt = 0.0;
            this.fI_QvcondEnt = 0.0;
            this.fI_Iocc = 0;
            this.Hbi = 0;
            this.Htt = 0.0;
            this.Ro_i = 0.0;
            this.Ro_e = 0.0;
            this.fI_Nb_occ_an = 0.0;
            this.fI_Nb_inocc_an = 0.0;
            this.fT_Hv_hors_permea_moyen = 0.0;
            this.ft_Hv_total_moyen = 0.0;
            // Set after the zeroing, so the means start at 1 and 0.01 rather than 0.
            this.fI_Timoyenne = 1.0;
            this.fI_Wimoyenne = 0.01;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.Clear();
            foreach (NoyauReseauECS reseauxEC in this._reseauxECS)
                reseauxEC.Clear();
            foreach (NoyauCTA noyauCta in this._ctas)
                noyauCta.Clear();
        }


        /// <summary>
        ///   Calcul des surfaces du bâtiment
        /// </summary>
        public void m_AtBat()
        {
            // Sums group areas, then removes the part of fT_AtBat_z served by ventilation system
            // 1, weighted by Agr_v / ft_Az. A group with 400 and Agr_v 50 in a 200 zone removes
            // 100.
            this.fT_At_z = 0.0;
            this.fT_AtBat_z = 0.0;
            this.fT_AtBat_z_autre_cas = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                // The usage is set before m_At_Groupe reads it.
                noyauGroupe.fT_Usage = this._donnees.usage;
                this.fT_At_z += noyauGroupe.m_At_Groupe();
                this.fT_AtBat_z += noyauGroupe.fT_ATbat_groupe;
            }
            double atBatSystemeVentilation1 = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                {
                    switch (noyauVentilation.systeme_ventilation)
                    {
                        case 1:
                            atBatSystemeVentilation1 += noyauGroupe.fT_ATbat_groupe * noyauVentilation.Agr_v / this.ft_Az;
                            break;
                    }
                }
            }
            this.fT_AtBat_z_autre_cas = this.fT_AtBat_z - atBatSystemeVentilation1;
        }

        /// <summary>
        ///   Calcul des coefficients (Ubat) pour les façades non métalliques des groupes. 
        /// </summary>
        public void m_init_ubat()
        {
            // Groups set their own Ubat first, so the zone Ht sums up-to-date group values.
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                noyauGroupe.m_init_ubat();
            this.m_Calcul_Ht_zone();
        }

        /// <summary>
        ///   Calcul le Ht de la zone
        /// </summary>
        public void m_Calcul_Ht_zone()
        {
            // ft_Ht_C_Cref copies ft_Ht only in project calculations or when Periode is 0.
            this.ft_Ht = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
                this.ft_Ht += noyauGroupe.ft_Ht_groupe;
            if (this.Parametres.CalculProjet == 1 || this.Parametres.CalculProjet == 2 || this.Parametres.Periode == 0)
                this.ft_Ht_C_Cref = this.ft_Ht;
        }

        /// <summary>
        ///   Calcul la puissance corrigée Hiver
        /// </summary>
        public void m_Init_PCC100()
        {
            // Sums hygienic extract and supply over all ventilations; their difference drives the
            // correction below.
            double qvRepHygienique = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    qvRepHygienique += noyauVentilation.m_debit_Rep_hygienique();
            }
            double qvSouHygienique = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    qvSouHygienique += noyauVentilation.m_debit_Sou_hygienique();
            }
            double qvDesequilibre = qvRepHygienique - qvSouHygienique;
            // Only the extract flow enters the hygienic term.
            double hvHygienique = 0.34 * qvRepHygienique;
            double meaTotal = 0.0;
            foreach (NoyauGroupe noyauGroupe in this._groupes)
            {
                foreach (NoyauVentilation noyauVentilation in noyauGroupe.Ventilations)
                    meaTotal += noyauVentilation.fT_Meagr_v * noyauVentilation.Agr_v;
            }
            double deltaT = 0.0;
            // ΔT is the gap between entry 1 of the table picked by row 6 and the base temperature,
            // e.g. 19 and -7 give 26. Other row values leave ΔT and hence PCC100 at 0.
            switch (NoyauConstantes.Usage_type[6, _donnees.usage])
            {
                case 1:
                    deltaT = Math.Abs(NoyauConstantes.Consigne_conventionnelle_chauffage_Reduit[1] - this.Parametres.TemperatureBaseChauffage);
                    break;
                case 2:
                    deltaT = Math.Abs(NoyauConstantes.Consigne_conventionnelle_chauffage_Moyen[1] - this.Parametres.TemperatureBaseChauffage);
                    break;
                case 3:
                    deltaT = Math.Abs(NoyauConstantes.Consigne_conventionnelle_chauffage_Eleve[1] - this.Parametres.TemperatureBaseChauffage);
                    break;
            }
            // Equivalent leakage is fT_Q4pa plus 0.45 times the sum of Meagr_v * Agr_v.
            double q4paEquivalent = fT_Q4pa + 0.45 * meaTotal;
            double num8 = 1.0;
            // With num8 = 1 and num9 = 3, the wind term is a constant factor: (0.75 * 9)^0.667 ≈
            // 3.57, so qvVent ≈ 0.275 * q4paEquivalent.
            double num9 = num8 * 3.0;
            // Example: ΔT 26 and hz 3 give 78^0.667 ≈ 18.3, so qvTirage ≈ 0.267 * q4paEquivalent.
            double qvTirage = 0.0146 * q4paEquivalent * Math.Pow(deltaT * this._donnees.hz, 0.667);
            double qvVent = 0.0769 * q4paEquivalent * Math.Pow(0.75 * Math.Pow(num9 * num8, 2.0), 0.667);
            double qvInfiltration;
            // The larger of the two terms plus a cross term; the check skips the division when
            // leakage is 0.
            if (q4paEquivalent > 0.0)
                qvInfiltration = Math.Max(qvTirage, qvVent) + 0.14 * qvVent * qvTirage / q4paEquivalent;
            else
                qvInfiltration = Math.Max(qvTirage, qvVent);
            double qvCorrection;
            // Extract above supply lowers infiltration, weighted by 1/2 for stack and 2/3 for
            // wind.
            if (qvTirage + qvVent > 0.0)
                qvCorrection = -qvDesequilibre * (qvTirage / 2.0 + 2.0 * qvVent / 3.0) / (qvTirage + qvVent);
            else
                qvCorrection = 0.0;
            // Clipped so the permeability flow is never negative.
            double qvPermea = Math.Max(0.0, qvInfiltration + qvCorrection);
            double hvPermea = 0.34 * qvPermea;
            // The sum of transmission, hygienic and permeability terms times ΔT, divided by 1000.
            this.fT_PCC100 = (this.ft_Ht + hvHygienique + hvPermea) * deltaT / 1000.0;
            double fI_PCC100g = fT_PCC100;
            // A DFH or DAC unit with fT_Presence_Gaz_fioul_liquide takes the hygienic part, and
            // the groups then get only Ht plus permeability. Every such unit receives the same
            // hygienic share.
            foreach (NoyauCTA noyauCta in this._ctas)
            {
                if (noyauCta.TypeCTA == Constantes.c_CTA_DFH || noyauCta.TypeCTA == Constantes.c_CTA_DAC )
                {
                    if (noyauCta.fT_Presence_Gaz_fioul_liquide)
                    {
                       

                        noyauCta.ft_PCC100_partiel = hvHygienique * deltaT / 1000.0;
                        fI_PCC100g = (ft_Ht + hvPermea) * deltaT / 1000.0;
                    }
                }
            }
            m_Repartition_PCC100(fI_PCC100g);
        }

        /// <summary>
        /// Each emission's network gets value * ratio_emission_ch / number of groups, e.g. 12 * 0.5
        /// / 3 = 2. The split is by group count, not area.
        /// </summary>
        private void m_Repartition_PCC100(double PCC100_GROUPE)
        {
            double nbGroupes;
            nbGroupes = (this._groupes.Count);
                
                foreach (NoyauGroupe noyauGroupe in this._groupes)
                {
                    foreach (NoyauEmission noyauEmission in noyauGroupe.Emissions)
                    {
                        noyauEmission.ReseauEauEmetteur.ft_PCC100_partiel = PCC100_GROUPE * noyauEmission.ratio_emission_ch / nbGroupes;
                    }
                }
        }

    }
}
