using System;
using System.Linq;
using ThCEx;
using ThCEx.Moteur;
using ThCEx.Parametres;

namespace ThCEx.Noyau
{
	/// <summary>
	/// Owns the group's component lists and its whole per-step state. Methods pass almost nothing
	/// as arguments; they read and write the fields below, so each field is both an output of one
	/// method and an input of the next.
	/// </summary>
	class NoyauGroupe
	{
		public int ft_FreeFile;
		/// <summary>
		/// Sum over the ventilations of fT_Meagr_v times each ventilation's area Agr_v, built in
		/// m_INIT_GROUPE and reset to zero there first.
		/// </summary>
		public double fT_Meagr;
		public double ft_p_Agr_permea;
		/// <summary>
		/// Run settings read throughout: CalculProjet picks project values (1 or 2, or any positive
		/// value in m_Ubat) against reference values (0), Periode picks the winter or summer
		/// branches, and ZoneClimatique picks the reference tables and the default emitter
		/// direction.
		/// </summary>
		public ThCEx.Parametres.ThCExParametresGroupe Parametres { get; set; }
		/// <summary>
		/// Engine links read through ValeurDirecte for the current step. Only the two
		/// season-in-progress links are created in the constructor, so the owner must assign all
		/// the others before any per-step method runs.
		/// </summary>
		public ThCExLienMoteur<double> TemperatureExterieur { get; set; }
		public ThCExLienMoteur<double> HumiditeSpecifique { get; set; }
		public ThCExLienMoteur<int> TempsSimulation { get; set; }
		public ThCExLienMoteur<int> JourDeLaSemaine { get; set; }
		public ThCExLienMoteur<int> JourDeLAnnee { get; set; }
		public ThCExLienMoteur<int> HeureDuJour { get; set; }
		public ThCExLienMoteur<int> HeureLocaleDuJour { get; set; }
		/// <summary>
		/// Per-orientation solar arrays indexed by a wall's ori minus one, so a wall with ori 1
		/// reads element 0 and a horizontal wall with ori 5 reads element 4.
		/// </summary>
		public ThCExLienMoteur<double[]> RayonnementDirectParoi { get; set; }
		public ThCExLienMoteur<double[]> RayonnementDiffusParoi { get; set; }
		public ThCExLienMoteur<double[]> RayonnementReflechiParoi { get; set; }
		/// <summary>
		/// Handed to every wall this group creates, so all walls read the same engine links rather
		/// than their own copies.
		/// </summary>
		public ThCExLienMoteur<double> Psi { get; set; }
		public ThCExLienMoteur<double> Gamma { get; set; }
		public ThCExLienMoteur<double> Qer { get; set; }
		/// <summary>
		/// Season flags read through ValeurAuPasDeTemps; they multiply the emitter powers and the
		/// operating hour counts and decide whether fan power is applied in
		/// m_Calcule_Debit_air_Conso_ventilateur_des_Emetteurs.
		/// </summary>
		public ThCExLienMoteur<int> FlagSaisonChauffe { get; set; }
		public ThCExLienMoteur<int> FlagSaisonRefroidissement { get; set; }
		/// <summary>
		/// Written by this group: cleared at the start of each step in m_INIT_Pas_En_Cours and set
		/// again by m_periode_chaud_froid_28j from the 28-day average need.
		/// </summary>
		public ThCExLienMoteur<int> FlagSaisonRefroidissementEnCours { get; set; }
		public ThCExLienMoteur<int> FlagSaisonChauffeEnCours { get; set; }


		#region variables privees
		/// <summary>
		/// Input record of the group; AGr, the inertia classes, the real facade and roof surfaces
		/// and the night ventilation values are read from it, and Ind_CE1_CE2 and Clear write back
		/// into it.
		/// </summary>
		THCEX.THCEX_GROUPE _donnees;
		NoyauBaiesProjetListe _baies;
		NoyauEclairagesListe _eclairages;
		NoyauEmissionsListe _emissions;
		NoyauVentilationsListe _ventilations;
		NoyauLineairesListe _lineaires;
		NoyauParoisOpaquesListe _paroisOpaques;
		/// <summary>
		/// Wall list rebuilt by the window-assignment methods: one wall per window first, then five
		/// opaque walls appended by m_affecte_parois_projet. The summer opening calculation reads
		/// the first fT_Nb_baie entries as windows, so that order must be kept.
		/// </summary>
		NoyauParoisListe _parois;

		/// <summary>
		/// Set from the inertia class in m_INIT_GROUPE as a per-area value times AGr times 1000;
		/// the mass update in m_Calcule_Temperatures_RC_CALCTNET divides it by 3600, and
		/// m_Patch_RC_Hgem_negatif may replace it.
		/// </summary>
		double fT_Cm;                     /* Capacite thermique interne des parois */
		double fT_Am;                  /* Surface de la paroi interne */
		/// <summary>
		/// Read only by m_THE_Dti here, where it is divided by 1000.
		/// </summary>
		double fT_Cms;                 /* Capacite thermique interne des parois DEBUT */
		/// <summary>
		/// Sum of AGr shares of the lighting zones whose Acces_E_N is 1; a value of zero switches
		/// daylight off in m_Calcule_Einat_Groupe_2005.
		/// </summary>
		double fT_Aeclnat;             /* Ouverture pour eclairage naturel */

		/// <summary>
		/// Total nominal ventilation flow summed in m_INIT_GROUPE; multiplied by 0.34 it adds an
		/// air term to fT_Rc_H.
		/// </summary>
		double fT_Qnomtot;

		/// <summary>
		/// Constant term under the square root of the window flow formula, 0.001 or 0.01 depending
		/// on the usage table and fT_Ind_TE.
		/// </summary>
		double fT_ctnt;
		/// <summary>
		/// Maximum opening ratio, the usage-table value divided by 100, so a table value of 30
		/// gives 0.3.
		/// </summary>
		double fT_Rouvmax;

		/// <summary>
		/// Reference U-value table indexed by reference wall, bridge or window type;
		/// m_UBAT_Remplissage_ai fills it with twelve entries whose first and last are zero.
		/// </summary>
		double[] fT_matrice_ai; /*	coef deperdition surfacique */
		/// <summary>
		/// Nominal cooling and heating powers in kW from m_calcul_pnc_pnf, used to size the emitter
		/// networks at step zero.
		/// </summary>
		double fT_Pnf;
		double fT_Pnc;

		/// <summary>
		/// Real facade and roof surfaces, read from the input record only in winter reference runs,
		/// where they cap the window areas in m_Surface_paroies_baies; zero otherwise.
		/// </summary>
		double fT_S_farid;              /* Surf reelles des facades */
		double fT_S_baiefarid;          /* Surf reelles des baies en  facade */
		double fT_S_plancherHaut_reno;  /* Surf reelles de plancher haut */
		double fT_S_baie_plancherHaut_reno;  /* Surf reelles de baies en plancher haut */


		/// <summary>
		/// Fixed network conductances, rebuilt by m_Calcule_ResistancesRC_Fixes. fT_RC_Htl is only
		/// ever set to zero in this class, so every formula that uses it sees zero.
		/// </summary>
		double fT_RC_Htl;           //'H3	(W/K)
		double fT_RC_Hth;           //'H4	transmission thermique hors baie (W/K)
		double fT_Apinterne_groupe; //'Ac	surface totale des parois en contact avec l'air du local interne
		double fT_RC_hrs;           //'hre	convection+rayonnement exterieur pur les parois impactees par les apports solaires (flux instationnaires intrinseques) (W/m2/K) 
		double fT_RC_his;           //'his	convection+rayonnement interieur pure(W / m2 / K) 
		double fT_RC_Hgis;          //'H9	interieur(W/K)
		double fT_RC_Hgem;          //'H5	transmission thermique des baies (W/K)
		double fT_RC_Ptop;          //'RC_Ptop	level of radiation for operation temperature calculation(Finck (7-7))
		double fT_RC_Prm;           //'RC_Prm    part of the solar flux which affects not the nodes (11-39)
		double fT_RC_Prmd;          //'RC_Prmd    part of the solar flux through windows which affects not the nodes (11-39)
		double fT_RC_Prsd;          //'RC_Prsd    part of the solar flux through windows which affects the nodes (11-38)

		/// <summary>
		/// Air exchange conductance, equivalent incoming mass flow times moist air heat capacity,
		/// rebuilt each step in m_Calcule_ResistancesRC_Variables.
		/// </summary>
		double fI_Hgei;            //'H6	Resistance air/air (H6)(W/K)
		/// <summary>
		/// Window conductance, total window area times the group window U value.
		/// </summary>
		double fT_Htw_Pn;          //'H4	Resistance totale des baies (H4) (W/K)
		/// <summary>
		/// Temperature drop from m_THE_Dti, subtracted from the operative temperature in the summer
		/// comfort update.
		/// </summary>
		double fi_dti;             //'dti    saut de temperature de l'operation

		/// <summary>
		/// Moist air densities from Patm, Rv, DeltaG, moisture and absolute temperature. The
		/// interior value is refreshed at step start and after the humidity balance and converts
		/// mass flows back to volume flows in the monthly sums.
		/// </summary>
		double Roair_int;          //'densité de l'air intérieur
		double Roair_ext;          //'densité de l'air exterieur

		/// <summary>
		/// Slope and intercept of the line Fsysc = A * Ti + B fitted in m_FLOCAL; m_Calcule_besoin
		/// and the summer root search both evaluate it.
		/// </summary>
		double fI_AGROUPE;     /* pente de la droite */
		double fI_BGROUPE;     /* origine  de la droite */

		/// <summary>
		/// Set by m_Calcule_ECS_du_Groupe and cleared at each step start; no other method in this
		/// class reads them.
		/// </summary>
		double fi_Qw_gr;       /*  besoin pour la ECS du groupe en W */
		double fi_CECS_gr;     /* besoin pour la ECS du groupe en W */

		/// <summary>
		/// System power injected at the air node, positive for heating and negative for cooling;
		/// fI_Fsysc_b keeps the raw need and fI_Fsysc_f the need after cooling is dropped when no
		/// cold emitter exists.
		/// </summary>
		double fI_Fsysc;       /*pour calcul Tin si egal a 0 */
		double fI_Fsysr;
		double fI_Fsysc_b;     /*avec la perte au dos*/
		double fI_Fsysc_f;
		double fI_Einat_gr;    /* einat du groupe que corrige Tin */
		double fI_Fintc;       /* Fint du groupe que corrige Tin */
		double fI_Fintr;       /* Fint du groupe que corrige Tin */
		/// <summary>
		/// Mass temperature at the end of the step, copied into fI_Tmini by
		/// m_SAUVEGARDE_Conditions_Groupe_Pour_Pas_Suivant.
		/// </summary>
		double fI_TMFIN;
		/// <summary>
		/// Operative temperature, a fT_RC_Ptop-weighted mix of surface and air temperature.
		/// </summary>
		double fI_TOP;

		double fI_Ch_ecl_Gr;   /* puissance électrique pour l'eclairage du groupe */

		double fI_Pventil;
		/// <summary>
		/// Mean hourly heating and cooling need over the 28 stored days, recomputed at hour 1.
		/// </summary>
		double fi_Chmoy_28j;
		double fi_Frmoy_28j;

		/// <summary>
		/// Ring of 28 daily need totals; days 1 to 28 fill their own slot, and later days shift the
		/// array left and write the last slot.
		/// </summary>
		double[] fi_besointmp_ch = new double[28];
		double[] fi_besointmp_fr = new double[28];
		/// <summary>
		/// Running totals of the current day's heating and cooling need, reset at hour 1 and stored
		/// at hour 24.
		/// </summary>
		double tmp_jour_ch;
		double tmp_jour_fr;


		/* Variables locales */
		/* End Module Globals */

		double fI_Aouvete;
		/// <summary>
		/// Opening ratio ramping from 0 at 20 °C to 1 at 24 °C of the previous operative
		/// temperature; fI_Aouvete is the resulting open area.
		/// </summary>
		double fI_Rouvete;
		/// <summary>
		/// Operative temperature saved at step start, before this step's solves change fI_TOP.
		/// </summary>
		double fI_TOP_prev;
		double fI_Qv_ouvete;
		/// <summary>
		/// Night ventilation ratio, the same 20 to 24 °C ramp applied to the trial air temperature
		/// of the root search.
		/// </summary>
		double fI_Rsurvete;
		double fi_Qv_survete;	/* Debit de ventilation pour la surventillation */
		double fI_Qv_ete;    /* Debit de ventilation pendant les périodes d'ouverture */
		double fI_Qma_ete;
		/// <summary>
		/// Opening coefficient of the window being summed; kept as a field but only read inside the
		/// loop that sets it.
		/// </summary>
		double fi_cpr;

		double fI_Hges;		//'H5	interne (W/K)
		/// <summary>
		/// Moisture content of the previous step, the starting point of the humidity balance and of
		/// the air density in several methods.
		/// </summary>
		double fI_wiprev;

		double fI_Tin;		//'Tin	temperature initiale de l'air interieur (°C)
		double fI_Tic;		//'Tic	temperature intérieur convective thermique equivalente(°C)

		double fI_Prs;		//'pri	proportion  part of total convective flux (W/K)

		/// <summary>
		/// Set to fI_Applat divided by 3600, so a latent gain given per hour becomes a per-second
		/// moisture source.
		/// </summary>
		double fI_PWint;   		//'PWint    internal mass flux debit de masse interne     

		double fI_FeclC;   		//'FeclC    fraction convective   du flux d'eclairage (W)
		double fI_FeclR;   		//'FeclR    fraction ra(yonnement du flux d'eclairage (W)

		double fI_Teieq;   		//'Teieq    temperature air exterieur + renouvellement + casneaux +infiltrasion apres recuperation de chaleur
		double fI_Weieq;   		//'Weieq    teneur en eau équivalent pour cette temperature

		/// <summary>
		/// Sum of all incoming mass flows: leakage, supply-only inlets, supply, heat recovery and
		/// window supply.
		/// </summary>
		double fI_Qmaeieq; 		//'Qmaeieq  debit de masse air équivalent exterieur

		double fI_TM;			//'temperature moyenne des parois interieures!
		double fI_TS;			//'temperature de surface ponderee de l'ensemble des parois interieures!
		double fI_TRM;			//'Temperature radiante moyenne des parois interieures!


		public double fT_S_oph_c;       /* Facteur solaire  ou longueur equivalente de surface opaque horizontale  en climatisation */
		public double fT_S_oph_e;       /* Facteur solaire  ou longueur equivalente de surface opaque horizontale  en chauffage */
		public double fT_S_opv_c;       /* Facteur solaire ou longueur equivalente de surface opaque verticale  en climatisation */
		public double fT_S_opv_e;       /* Facteur solaire  ou longueur equivalente de surface opaque verticale  en chauffage */

		/// <summary>
		/// Set in m_INIT_Emetteur from the emitter types: false when no emitter has a cooling (or
		/// heating) type. The Emetteur flags gate the needs and the recirculated flow; the Presence
		/// flags are the same values, and Clear sets them to false.
		/// </summary>
		public bool fT_Flag_Emetteur_chaud;
		public bool fT_Flag_Emetteur_froid;
		public bool fT_Flag_Presence_Emetteur_chaud;
		public bool fT_Flag_Presence_Emetteur_froid;
		public double ft_Az;        /*        timestep of calculation in hours */
		public int fT_cle_Zone;
		public int fT_cle_bat;
		/// <summary>
		/// Number of window walls at the front of _parois; fT_ipmax adds the five opaque walls
		/// appended after them.
		/// </summary>
		public int fT_Nb_baie;      /*   nb de baie used for walls  */
		public int fT_ipmax;
		/// <summary>
		/// Set to 3 times AGr in m_INIT_GROUPE; it also sizes the test power 10 * fT_Vol used in
		/// m_FLOCAL.
		/// </summary>
		public double fT_Vol;       /* Volume interne du groupe */
		public int fT_Em_Count;     /* nombre d'emetteurs   */
		/// <summary>
		/// Usage code; values below 3 take separate branches throughout (lighting power share,
		/// nominal flow, shade position, network loss tables), and it indexes columns of
		/// NoyauConstantes.Usage_type.
		/// </summary>
		public int fT_Usage;
		public double ft_Hz;
		/// <summary>
		/// Total loss coefficient: opaque conductance plus window conductance plus fT_Qnomtot times
		/// 0.34; it feeds the nominal powers and m_THE_Dti.
		/// </summary>
		public double fT_Rc_H;      /* DTU */

		public int fT_Ind_TE;         /* indicaeur de spécification de solution TE: 0 si pas de spécification 1 si spécification*/

		public double fT_RC_Hgms;
		public double fT_Ap_ver_gr;/*     surface parois en contact avec l'exterieur verticale (m2) */
		public double fT_Ap_horiz_gr;/*     surface parois en contact avec l'exterieur horizontale  toiture (m2) */
		public double fT_Ap_op_plancherbas_gr;/*     surface parois en contact avec plancher bas (m2) */
		public double fT_Ap_baie_hor_gr;/*     surface baies en contact avec l'exterieur horizontale */
		public double fT_Ap_baie_ver_gr;/*     surface baies en contact avec l'exterieur verticale */
		/// <summary>
		/// Total window area, horizontal plus vertical, after any cap from the real surfaces.
		/// </summary>
		public double fT_AT_baie_gr;
		public double fT_AT_groupe;  /*   surface totale des parois + des baies */
		/// <summary>
		/// Envelope area without low floors; fT_AT_groupe adds them and is the area Ubat is applied
		/// to.
		/// </summary>
		public double fT_ATbat_groupe;
		public double ft_Ubat_groupe;/*     Ubat du groupe pour Tinit*/
		/// <summary>
		/// Area-weighted window U value and the opaque U value left over once window losses are
		/// removed from Ubat, both from m_Ubat.
		/// </summary>
		public double fT_Ubat_baie_groupe;
		public double fT_Ubat_op_groupe;
		public double ft_Ht_groupe;/*     H3 du groupe pour Tinit*/
		public double fT_AT_op_groupe;
		public double fT_p_Agr;




		public double fT_b_equiv;  /* ventilation statique de nuit */

		/// <summary>
		/// Leakage flow summed over ventilations in m_INIT_GROUPE, each scaled by envelope area and
		/// by its share of AGr.
		/// </summary>
		public double fT_Q4pa_gr;



		public double fi_QvaSouffle;             /*  debit  soufflage variable apres calcul ventilation impose par l'US*/
		public double fi_QvaRepris;              /*  debit  reprise variable apres calcul ventilation impose par l'US*/

		public double fi_QvaSouffle_mini;             /*  debit  soufflage variable  mini impose par l'US*/
		public double fi_QvaSouffle_mini_inoc;             /*  debit  soufflage variable mini impose par l'US en periode inoccupe */
		public double fi_QvaSouffle_maxi;            /*  debit  soufflage variable maxi impose par l'US */
		public double fi_QvaRepris_mini;          /*  debit  reprise variable  mini impose par l'US */
		public double fi_QvaRepris_mini_inoc;          /*  debit  reprise variable mini impose par l'US en periode inoccupe */
		public double fi_QvaRepris_maxi;         /*  debit  reprise variable maxi impose par l'US */


		/// <summary>
		/// Temperature of air entering through supply-only inlets: outdoor air in summer, otherwise
		/// a mix of interior and outdoor set by fT_b_equiv.
		/// </summary>
		public double fi_Tnc;
		public double fI_AppSens;        /*scenario sensible interne */
		public double fI_Applat;         /* scenario latent interne */

		/// <summary>
		/// Occupancy flag, 1 when occupied and 0 when not; the monthly sums use it and 1 minus it
		/// as multipliers, so each step falls in exactly one of the two sums.
		/// </summary>
		public int fI_Iocc;       /*pour calcul Tin si egal a 0 */
		/// <summary>
		/// Lighting-on flag, multiplied into each zone's lighting power.
		/// </summary>
		public int fI_IEcl;       /*pour calcul Tin si egal a 0 */

		public double fI_Ticc;       /*température de consigne chaud pour la zone*/
		public double fI_Ticf;       /*température de consigne froid pour la zone */
		/// <summary>
		/// Heating and cooling set points compared with the free temperature in m_Calcule_besoin;
		/// m_Consigne_equivalente adds emitter offsets onto their current values.
		/// </summary>
		public double fI_Tcc;        /* température de consigne chaud pour la zone*/
		public double fI_Tcf;        /*température de consigne froid pour la zone */

		public double fI_Tarecu;     /* Temperature all en aval de la recuperatiion de chaleur */
		public double fI_Warecu;     /* Teneur en eau all  en aval de la recuperatiion de chaleur */
		public double fI_Qmarecu;    /*debit de masse Recu  en aval de la recuperatiion de chaleur*/
		public double fI_Tasou;      /* Temperature du soufflage  */
		public double fI_Wasou;      /* Teneur en eau du soufflageq  */
		public double fI_QmaSou;     /* Qm de soufflage */
		public double fI_QmaParext;  /* Qm du debit traversant (en testant l'existence de soufflage ou de reprise)  */



		public double fI_Qmdefentr;  /*debit de masse entrant dans le permeauble a l'air resultant des defauts d'etancheite        */
		public double fI_Qmdefextr;  /*debit de masse sortant dans le permeauble a l'air resultant des defauts d'etancheite        */
		public double fI_Qmententr;  /*debit de masse entrant de ventilation de type simple flux entree                                */
		public double fI_Qmentextr;  /*debit de masse entrant de ventilation de type simple flux extraction                            */
		public double fI_QmafenSou;  /*debit de masse entrant de ventilation de type hybride ouvrants lies au soufflage               */
		public double fI_QmafenRep;  /*debit de masse entrant de ventilation de type hybride ouvrants lies à la reprise               */
		public double fI_QmCondalg;
		public double fI_Qvcondalg;
		public double fI_QvcondExt;  /*debit de masse entrant de ventilation par condensation (cas 4 du catalogue)                    */
		public double fI_QvcondEnt;  /*debit de masse entrant de ventilation par condensation (cas 6 du catalogue)                    */
		public double fI_QvfenSou;   /*debit d'air entrant de ventilation de type hybride ouvrants lies au soufflage                  */
		/// <summary>
		/// Running sums of flows in m3/h during the year, turned into means per step by
		/// m_COMPILATION_Debits_moyens_Annuel_Groupe.
		/// </summary>
		public double fI_QvdefEnt_moy_occ;
		public double fI_QvdefExt_moy_occ;
		public double fI_QventEnt_moy_occ;
		public double fI_QventExt_moy_occ;
		public double fI_QvafenSou_moy_occ;
		public double fI_QvafenRep_moy_occ;
		public double fI_QvaSou_moy_occ;
		public double fI_Qvarep_moy_occ;
		public double fI_QvCondEnt_moy_occ;
		public double fI_QvCondExt_moy_occ;
		public double fI_QvdefEnt_moy_inoc;
		public double fI_QvdefExt_moy_inoc;
		public double fI_QventEnt_moy_inoc;
		public double fI_QventExt_moy_inoc;
		public double fI_QvafenSou_moy_inoc;
		public double fI_QvafenRep_moy_inoc;
		public double fI_QvaSou_moy_inoc;
		public double fI_Qvarep_moy_inoc;
		public double fI_QvCondEnt_moy_inoc;
		public double fI_QvCondExt_moy_inoc;

		/* Variables locales */
		public double fI_Ti;		//'température intérieure d'air(°C)
		public double fI_Wi;		//'Teneur en eau(kg d'eau/kg d'air sec)
		/// <summary>
		/// Summer comfort temperature output: 20 after m_INIT_GROUPE, 9999 when the group is not in
		/// the summer case, otherwise tracked by m_ThE_Determine_Tic_groupe.
		/// </summary>
		public double fI_Tic_ThE;	// consigne chaud+froid*/

		/// <summary>
		/// Heating and cooling powers requested from the emitters including back losses; the
		/// humidity balance picks which emitters count by which of the two is nonzero.
		/// </summary>
		public double fI_EnRequis_ch;
		public double fI_EnRequis_fr;

		public double fI_QmaRep;

		/// <summary>
		/// Latent power summed over the cooling emitters counted in the humidity balance.
		/// </summary>
		public double fI_plat;

		public int fi_Flag_relance_ch; /* =1 si le besoin de chauffage en debut de pas de temps permet de relancer le generateur de chauffage (regulation ouverture boucle)*/

		public double fI_FthRecup;          /*Recuperation en W*/
		public double fI_FthRecup_ventilateur;          /*Recuperation en W*/

		/// <summary>
		/// Mass temperature at step start: fI_TMFIN of the previous step, 18 at construction, or 26
		/// after m_THE_Condition_initiale.
		/// </summary>
		public double fI_Tmini;      /*	Temperature d'attaque en debut de calcul */
		public double fI_Fsl;     		//'SH1	sum of Fsli(solar global flux admitted to parois) (W)
		public double fI_Fsh;     		//'SH2	sum of Fshi(solar black                flux admitted to parois) (W)
		public double fI_Fsd;     		//'SH3	sum of Fsdi(fraction of solar flux through windows which directly goes to the AIR) (W)
		public double fI_Fsvl;    		//'SH4	sum of Fsvli(fraction of solar flux through windows which directly goes to the AIR) (W)
		public int fI_Nbh_ch;  /* Nb d heures de fonctionnement en chauffage */
		public int fI_Nbh_fr;  /* Nb d heures de fonctionnement en refroidissement */
		/// <summary>
		/// Copied to each ventilation in m_Calcul_debit_fenetre.
		/// </summary>
		public double fI_pib;
		public double fI_Nb_occ_an;/* Nb d annees d'occupation */
		public double fI_Nb_inocc_an;/* Nb d annees d'inoccupation des locauux */

		#endregion

		/// <summary>
		/// Each property returns the list object itself, not a copy, so callers add components
		/// through it; Parois returns whichever list the last window-assignment method built.
		/// </summary>
		public NoyauEmissionsListe Emissions { get { return _emissions; } }
		public NoyauVentilationsListe Ventilations { get { return _ventilations; } }
		public NoyauParoisOpaquesListe ParoisOpaques { get { return _paroisOpaques; } }
		public NoyauBaiesProjetListe Baies { get { return _baies; } }
		public NoyauLineairesListe Lineaires { get { return _lineaires; } }
		public NoyauParoisListe Parois { get { return _parois; } }
		public NoyauEclairagesListe Eclairages { get { return _eclairages; } }
		/// <summary>
		/// Group floor area; it scales volume, inertia, lighting and most per-area values, and
		/// several methods divide by it.
		/// </summary>
		public double AGr { get { return _donnees.AGr; } }
		public int TypeGroupe { get { return _donnees.TypeGroupe; } }
		/// <summary>
		/// Writes through to the input record; m_THE_Calcul_Tic_du_Groupe runs the summer
		/// calculation only when it is 1.
		/// </summary>
		public int Ind_CE1_CE2 { get { return _donnees.Ind_CE1_CE2; } set { _donnees.Ind_CE1_CE2 = value; } }

		/// <summary>
		/// Creates empty component lists and the two season-in-progress links, and starts
		/// temperatures at 18 °C and moisture at 0.01 so the first step has a previous state to
		/// start from. The other engine links stay null until the owner assigns them.
		/// </summary>
		public NoyauGroupe(THCEX.THCEX_GROUPE donnees, ThCExParametresGroupe parametres)
		{
			this._donnees = donnees;
			this.Parametres = parametres;
			this.FlagSaisonChauffeEnCours = new ThCExLienMoteur<int>();
			this.FlagSaisonRefroidissementEnCours = new ThCExLienMoteur<int>();

			this._baies = new NoyauBaiesProjetListe();
			this._eclairages = new NoyauEclairagesListe();
			this._emissions = new NoyauEmissionsListe();
			this._lineaires = new NoyauLineairesListe();
			this._parois = new NoyauParoisListe();
			this._paroisOpaques = new NoyauParoisOpaquesListe();
			this._ventilations = new NoyauVentilationsListe();

			// Both emitter flags start true so no need is dropped before m_INIT_Emetteur has
			// counted the emitter types.
			this.fT_Flag_Emetteur_froid = true;
			this.fT_Flag_Emetteur_chaud = true;
			this.fT_Ap_ver_gr = 0;/*     surface parois en contact avec l'exterieur verticale (m2) */
			this.fT_Ap_horiz_gr = 0;/*     surface parois en contact avec l'exterieur horizontale  toiture (m2) */
			this.fT_Ap_op_plancherbas_gr = 0;/*     surface parois en contact avec plancher bas (m2) */
			this.fT_Ap_baie_hor_gr = 0;/*     surface baies en contact avec l'exterieur horizontale */
			this.fT_Ap_baie_ver_gr = 0;/*     surface baies en contact avec l'exterieur verticale */
			this.fT_cle_Zone = 0;
			this.fT_Nb_baie = 0;      /*   nb de baie used for walls  */
			this.fT_ipmax = 0;
			this.fT_p_Agr = 0;
			this.fT_Cm = 0;                     /* Capacite thermique interne des parois */
			this.fT_Cms = 0;                 /* Capacite thermique interne des parois DEBUT */
			this.fT_Am = 0;                  /* Surface de la paroi interne */
			this.fT_Vol = 0;       /* Volume interne du groupe */
			this.fT_Aeclnat = 0;             /* Ouverture pour eclairage naturel */
			this.fT_RC_Htl = 0;           //'H3	(W/K)
			this.fT_RC_Hth = 0;           //'H4	transmission thermique hors baie (W/K)
			this.fT_Apinterne_groupe = 0; //'Ac	surface totale des parois en contact avec l'air du local interne
			this.fT_RC_hrs = 0;           //'hre	convection+rayonnement exterieur pur les parois impactees par les apports solaires (flux instationnaires intrinseques) (W/m2/K) 
			this.fT_RC_his = 0;           //'his	convection+rayonnement interieur pure(W / m2 / K) 
			this.fT_RC_Hgis = 0;          //'H9	interieur(W/K)
			this.fT_RC_Hgms = 0;
			this.fT_RC_Hgem = 0;          //'H5	transmission thermique des baies (W/K)
			this.fT_RC_Ptop = 0;          //'RC_Ptop	level of radiation for operation temperature calculation(Finck (7-7))
			this.fT_RC_Prm = 0;           //'RC_Prm    part of the solar flux which affects not the nodes (11-39)
			this.fT_RC_Prmd = 0;           //'RC_Prmd    part of the solar flux through windows which affects not the nodes (11-39)
			this.fT_RC_Prsd = 0;           //'RC_Prsd    part of the solar flux through windows which affects the nodes (11-38)
			this.fT_Rc_H = 0;      /* DTU */
			this.fI_AppSens = 0;   /*scenario sensible interne */
			this.fI_Applat = 0;    /* scenario latent interne */
			this.fI_Tarecu = 0;    /* Temperature all en aval de la recuperatiion de chaleur */
			this.fI_Warecu = 0;    /* Teneur en eau all  en aval de la recuperatiion de chaleur */
			this.fI_Qmarecu = 0;   /*debit de masse Recu  en aval de la recuperatiion de chaleur*/
			this.fI_Tasou = 0;     /* Temperature du soufflage  */
			this.fI_Wasou = 0;     /* Teneur en eau du soufflageq  */
			this.fI_QmaSou = 0;    /* Qm de soufflage */
			this.fI_QmaParext = 0; /* Qm du debit traversant (en testant l'existence de soufflage ou de reprise)  */
			this.fI_FthRecup = 0;          /*Recuperation en W*/
			this.fI_FthRecup_ventilateur = 0;          /*Recuperation en W*/
			this.fI_Fsysc = 0;
			this.fI_Fsysc_f = 0;
			this.fI_Fsysc_b = 0;
			this.fI_Fsysr = 0;
			this.fI_QmaRep = 0;
			// Starting state for the first step; Clear ends by writing these same values.
			this.fI_Ti = 18;
			this.fI_Wi = 0.01;
			this.fI_Tin = 18;
			this.fI_TMFIN = 18;
			this.fI_TM = 18;	/*temperature moyenne des parois pour le pas precedent */
			this.fI_TS = 18;	/*temperature des surfaces  pour le pas precedent */
			this.fI_TRM = 18;	/*temperature radiante moyenne des parois pour le pas precedent */
			this.fI_Ti = 18;
			this.fI_Wi = 0.01;
			this.fI_Tcc = 0;  /* température de consigne froid pour la zone */
			this.fI_Tcf = 0;
			this.fI_Teieq = 18;
			this.fI_Weieq = 0.01;
			this.fI_Tmini = 18;
			this.fI_wiprev = 0.01;
			this.fI_Hgei = 0;
			this.fI_Hges = 0;
			this.fI_Prs = 0;
			this.fI_Fsl = 0;
			this.fI_Fsh = 0;
			this.fI_Fsd = 0;
			this.fI_Fsvl = 0;
			this.fI_Fintc = 0;
			this.fI_Fintr = 0;
			this.fI_AGROUPE = 0;
			this.fI_BGROUPE = 0;
			this.fI_PWint = 0;
			this.fI_Qmaeieq = 0;
			this.fI_Iocc = 0;       /*pour calcul Tin si egal a 0 */
			this.fI_Einat_gr = 0;    /* einat du groupe que corrige Tin */
			this.fI_IEcl = 0;       /*pour calcul Tin si egal a 0 */
			this.fI_Ch_ecl_Gr = 0;   /* puissance électrique pour l'eclairage du groupe */
			this.fI_FeclC = 0;
			this.fI_FeclR = 0;
			this.fI_Nb_occ_an = 0;/* Nb d annees d'occupation */
			this.fI_Nb_inocc_an = 0;/* Nb d annees d'inoccupation des locauux */
			this.fI_Nbh_ch = 0;  /* Nb d heures de fonctionnement en chauffage */
			this.fI_Nbh_fr = 0;  /* Nb d heures de fonctionnement en refroidissement */
			this.fI_QvdefEnt_moy_occ = 0;
			this.fI_QvdefExt_moy_occ = 0;
			this.fI_QventEnt_moy_occ = 0;
			this.fI_QventExt_moy_occ = 0;
			this.fI_QvafenSou_moy_occ = 0;
			this.fI_QvafenRep_moy_occ = 0;
			this.fI_QvaSou_moy_occ = 0;
			this.fI_Qvarep_moy_occ = 0;
			this.fI_QvCondEnt_moy_occ = 0;
			this.fI_QvCondExt_moy_occ = 0;
			this.fI_QvdefEnt_moy_inoc = 0;
			this.fI_QvdefExt_moy_inoc = 0;
			this.fI_QventEnt_moy_inoc = 0;
			this.fI_QventExt_moy_inoc = 0;
			this.fI_QvafenSou_moy_inoc = 0;
			this.fI_QvafenRep_moy_inoc = 0;
			this.fI_QvaSou_moy_inoc = 0;
			this.fI_Qvarep_moy_inoc = 0;
			this.fI_QvCondEnt_moy_inoc = 0;
			this.fI_QvCondExt_moy_inoc = 0;

			// Fresh 28-day buffers, the same size as the field initialisers above.
			this.fi_besointmp_ch = new double[28];
			this.fi_besointmp_fr = new double[28];

		}

		/// <summary>
		/// Tracks the summer comfort value from the operative temperature. At step zero it starts
		/// from fI_TOP; afterwards the listed usage codes keep the maximum of fI_TOP and the stored
		/// value on weekday 7, and all other codes do so on weekday 5 while occupied. Reference
		/// runs then raise it to at least 26, e.g. a tracked 24.3 becomes 26, while project runs
		/// keep 24.3.
		/// </summary>
		public void m_ThE_Determine_Tic_groupe()
		{
			if (this.TempsSimulation.ValeurDirecte == 0)
				this.fI_Tic_ThE = this.fI_TOP;
			switch (this.fT_Usage)
			{
				case 1:
				case 2:
				case 3:
				case 8:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
					if (this.JourDeLaSemaine.ValeurDirecte == 7)
						this.fI_Tic_ThE = Math.Max(this.fI_TOP, this.fI_Tic_ThE);
					break;
				default:
					if (this.JourDeLaSemaine.ValeurDirecte == 5 && fI_Iocc == 1)
						this.fI_Tic_ThE = Math.Max(this.fI_TOP, this.fI_Tic_ThE);
					break;
			}
			if (this.Parametres.CalculProjet == 0)
				this.fI_Tic_ThE = Math.Max(26, this.fI_Tic_ThE);
		}

		/// <summary>
		/// Rebuilds the constant network terms from envelope areas and U values. It needs
		/// fT_AT_op_groupe, fT_Ubat_op_groupe, fT_AT_baie_gr, fT_Qnomtot and fT_Am to be set first,
		/// so it belongs after m_At_Groupe, m_Ubat and m_INIT_GROUPE.
		/// </summary>
		public void m_Calcule_ResistancesRC_Fixes()
		{
			// Start from zero so nothing from an earlier build survives into this one.
			fT_Htw_Pn = 0;
			this.fT_RC_Htl = 0;
			this.fT_RC_Hth = 0;
			fT_RC_hrs = 0;
			fT_RC_his = 0;
			fT_RC_Hgis = 0;
			fT_RC_Hgms = 0;
			fT_RC_Hgem = 0;
			fT_RC_Ptop = 0;
			fT_RC_Prm = 0;
			fT_RC_Prmd = 0;
			fT_RC_Prsd = 0;
			fT_Rc_H = 0;


			// Opaque and window conductances, e.g. 200 m2 of opaque wall at 0.4 gives 80 W/K;
			// together with 0.34 times the nominal flow they make fT_Rc_H.
			this.fT_RC_Hth = this.fT_AT_op_groupe * this.fT_Ubat_op_groupe;
			fT_Htw_Pn = this.fT_AT_baie_gr * this.fT_Ubat_baie_groupe;
			fT_Rc_H = fT_RC_Hth + fT_Htw_Pn + (fT_Qnomtot) * 0.34;

			// Internal exchange area is 4.5 times the floor area, e.g. AGr 100 gives 450 m2.
			this.fT_Apinterne_groupe = 4.5 * _donnees.AGr;
			this.fT_RC_hrs = 1.2 * NoyauConstantes.hri;
			this.fT_RC_his = NoyauConstantes.hci + fT_RC_hrs;
			// Weight of the surface temperature in the operative temperature, from the convective
			// and radiative coefficients.
			this.fT_RC_Ptop = (0.5) * (1 + NoyauConstantes.hci / this.fT_RC_hrs);
			// Conductance between air and surface nodes over the internal exchange area.
			this.fT_RC_Hgis = this.fT_Apinterne_groupe / ((1 / NoyauConstantes.hci) - (1 / this.fT_RC_his));
			this.fT_RC_Hgms = this.fT_RC_his * this.fT_Am;
			// Window-side conductance as the series remainder of Hth after removing Hgms; both are
			// floored at 0.00001 so zero areas stay finite. When Hgms is smaller than Hth the
			// result is negative.
			this.fT_RC_Hgem = 1 / (1 / Math.Max(0.00001, this.fT_RC_Hth) - 1 / Math.Max(0.00001, this.fT_RC_Hgms));
			// A non-positive value means his * Am is below Hth; the patch replaces fT_Am and fT_Cm
			// and rebuilds everything by calling this method again, so the rest of this pass is
			// skipped.
			if (this.fT_RC_Hgem <= 0)
			{
				this.m_Patch_RC_Hgem_negatif();
				return;
			}

			// Shares of radiative gains reaching the mass node and the surface node; Prmd and Prsd
			// take window area out of the denominator.
			this.fT_RC_Prm = fT_Am / this.fT_Apinterne_groupe;
			this.fT_RC_Prmd = fT_Am / (this.fT_Apinterne_groupe - fT_AT_baie_gr);
			this.fT_RC_Prsd = (this.fT_Apinterne_groupe - fT_Am - fT_AT_baie_gr - this.fT_RC_Htl / fT_RC_his) / (this.fT_Apinterne_groupe - fT_AT_baie_gr);
		}
		/// <summary>
		/// Resizes the mass node so his * Am lands just above Hth, and picks a new Cm that keeps
		/// the node's combined response to a 24-hour cycle, then reruns
		/// m_Calcule_ResistancesRC_Fixes, whose sign test then passes.
		/// </summary>
		private void m_Patch_RC_Hgem_negatif()
		{
			double l_aux;
			double l_Hth_prime;
			double l_Am_prime;
			double l_Cm_prime;
			// Inverse of Hth minus a tiny margin; inverting it again gives a value just above Hth,
			// so his * Am' exceeds Hth and Hgem comes out large and positive on the rerun.
			l_Hth_prime = 1 / this.fT_RC_Hth - 0.0000001;
			l_aux = 1 / (this.fT_RC_his * l_Hth_prime);
			l_Am_prime = l_aux;
			double l_inv_Cm_c3, l_inv_Am_c3, l_inv_Am_prime_c3, l_storage, l_inv_pulsation_C;
			// Angular frequency of a 24-hour cycle in rad/s.
			double l_pi = NoyauConstantes.Pi * 2 / 86400/*période du jour*/;
			l_inv_Cm_c3 = 1 / (System.Math.Pow(this.fT_Cm * l_pi, 2));
			l_inv_Am_c3 = 1 / (System.Math.Pow(this.fT_RC_his * this.fT_Am, 2));
			l_inv_Am_prime_c3 = 1 / (System.Math.Pow(this.fT_RC_his * l_Am_prime, 2));
			// Keeps 1 / (Cm * w)^2 + 1 / (his * Am)^2 unchanged when Am is replaced by Am', so the
			// new capacity absorbs the change in area.
			l_storage = 1 / (System.Math.Sqrt((l_inv_Cm_c3 + l_inv_Am_c3 - l_inv_Am_prime_c3)));
			l_inv_pulsation_C = l_storage / l_pi;
			l_Cm_prime = l_inv_pulsation_C;

			this.fT_Am = l_Am_prime;
			this.fT_Cm = l_Cm_prime;
			this.m_Calcule_ResistancesRC_Fixes();
		}


		/// <summary>
		/// Nominal heating power in kW against a 20 °C interior, e.g. fT_Rc_H of 150 W/K with a
		/// base temperature of -7 gives 150 * 27 / 1000 = 4.05 kW.
		/// </summary>
		public void m_calcul_pnc_pnf()
		{
			this.fT_Pnc = fT_Rc_H * (20 - Parametres.TemperatureBaseChauffage) / 1000;
			// Cooling power uses a fixed 9 K difference plus area and window terms, e.g. 150 W/K,
			// AGr 100 and 20 m2 of windows give 1.35 + 3 + 5 = 9.35 kW.
			this.fT_Pnf = fT_Rc_H * 9 / 1000 + 0.03 * _donnees.AGr + 0.25 * fT_AT_baie_gr;
		}

		/// <summary>
		/// Per-step gains and network pass: clears solar and internal sums, mixes the incoming air,
		/// sets each wall's incident solar, then shading, daylight, lighting, internal gains,
		/// variable conductances, absorbed solar and finally the power line. Each stage reads
		/// fields set by the one before, so the order must stay.
		/// </summary>
		public void m_DROITE_GROUPE()
		{
			fI_Fsl = 0;
			fI_Fsh = 0;
			fI_Fsd = 0;
			fI_Fsvl = 0;
			fI_Fintc = 0;
			fI_Fintr = 0;

			// Must run before m_Calcule_ResistancesRC_Variables, which reads the fI_Qmaeieq and
			// fI_Weieq set here.
			this.m_EQUIVAERO();

			foreach (var l_paroi in this._parois)
			{
				// ori indexes the weather arrays from 1, so a wall with ori 0 or beyond the array
				// length would throw.
				l_paroi.fI_DRP = this.RayonnementDirectParoi.ValeurDirecte[l_paroi.ori - 1];
				l_paroi.fI_DFP = this.RayonnementDiffusParoi.ValeurDirecte[l_paroi.ori - 1];
				l_paroi.fI_RRP = this.RayonnementReflechiParoi.ValeurDirecte[l_paroi.ori - 1];
				// Types 3 and 4 are the window walls made by CopyBaie; they compute their own
				// shading factors, while opaque walls take factors of 1.
				if (l_paroi.fT_Ityp == 3 || l_paroi.fT_Ityp == 4)
					l_paroi.m_MASQUES_baie_Degre_mp_ml();
				else
				{
					l_paroi.fI_FFDir = 1;
					l_paroi.fI_FFDiff = 1;
				}
				// Incident radiation: direct and diffuse scaled by their shading factors, plus
				// reflected unscaled.
				l_paroi.fI_Isr = l_paroi.fI_DRP * l_paroi.fI_FFDir + l_paroi.fI_DFP * l_paroi.fI_FFDiff + l_paroi.fI_RRP;

			}


			// Shading and lighting come before m_Calcule_APPORT_INTERNE, which reads the lighting
			// fractions set here.
			this.m_PROTECTION_SOLAIRE_ECLAIRAGE_2005();
			this.m_Calcule_APPORT_INTERNE();
			this.m_Calcule_ResistancesRC_Variables();
			this.m_Calcule_Flux_solaire_Groupe();
			// Last, because m_FLOCAL solves the network with every input prepared above.
			this.m_FLOCAL();
		}

		/// <summary>
		/// Rebuilds the step-dependent conductances: air exchange from the equivalent mass flow,
		/// the surface-node conductance from fT_RC_Htl and window conductance, and the share of
		/// radiative gains reaching the surface node.
		/// </summary>
		private void m_Calcule_ResistancesRC_Variables()
		{
			fI_Hgei = 0;
			this.fI_Hges = 0;
			this.fI_Prs = 0;
			this.fI_Hgei = fI_Qmaeieq * (NoyauConstantes.CpAir + NoyauConstantes.CpVap * fI_Weieq);
			this.fI_Hges = fT_RC_Htl + fT_Htw_Pn;
			this.fI_Prs = (this.fT_Apinterne_groupe - fT_Am - fI_Hges / fT_RC_his) / (this.fT_Apinterne_groupe);
		}

		/// <summary>
		/// Shade positions first, since daylight reads fI_plin, then lighting, which reads the
		/// daylight index.
		/// </summary>
		private void m_PROTECTION_SOLAIRE_ECLAIRAGE_2005()
		{
			this.m_POSITION_PROTECTION_SOLAIRE();
			this.m_Calcule_Einat_Groupe_2005();
			this.m_Calcule_Eclairage_Groupe();
		}

		/// <summary>
		/// Moisture balance per emitter: each emitter sees its share of incoming air and internal
		/// moisture plus its own recirculated flow held at saturation, and interior moisture moves
		/// exponentially toward the mixed value over the step. When the path crosses saturation,
		/// the crossing time is found and the moisture above saturation becomes latent power.
		/// Results are weighted by emission ratio into fI_Wi, and the active direction decides
		/// which emitters count.
		/// </summary>
		public void m_calcule_Bilan_hydrique()
		{
			double l_air_dens;   /* APPEL R0                     {kg/m3}*/
			double l_wsat;       /* Teneur en eau a saturation   { kg/ kg air sec }*/
			double l_Qenr;       /* Debit d'air neuf + air recircule {kg/s}*/
			double l_Wentr;      /* Teneur en eau de l'air entrant { kg/ kg air sec }*/
			double l_S_iso;      /* Terme source {kg/s}*/
			double l_Tau;        /* Constante de temps {h}*/
			double l_Temps;      /*duree du pas de temps de calcul {h}*/
			double l_WF;         /* Teneur en eau finale */
			double l_Wi;         /* Teneur en eau obtenue pour l'emetteur */
			double l_loss;
			double l_plat = 0;

			this.fI_plat = 0;
			this.fI_Wi = 0;

			// Air density from the previous moisture and the current air temperature.
			l_air_dens = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + this.fI_wiprev) * (this.fI_Ti + 273.15));

			double fi_Tsat = 0;
			foreach (var l_emission in this._emissions)
			{
				// Emitters with id_DAV 0 saturate at their cooling coil temperature when the need
				// is negative and at the constant heating temperature otherwise; the others use
				// the previous moisture as saturation, so neither crossing branch runs and they
				// give no latent power.
				if (l_emission.id_DAV == 0)
				{
					if (fI_Fsysc_f < 0)
						fi_Tsat = l_emission.fI_Tsat_fr;
					else
						fi_Tsat = NoyauConstantes.Tsat_ch;
					// Converts the saturation temperature to a saturation moisture through the
					// exponential expression, divided by 1000.
					l_emission.fi_Wsat = Math.Exp(18.8161 - 4110.34 / (fi_Tsat + 235)) / 1000;
				}
				else
				{
					l_emission.fi_Wsat = this.fI_wiprev;
				}

				l_plat = 0;
				l_wsat = l_emission.fi_Wsat;
				l_Qenr = l_emission.fI_QmarecircBatt;
				double l_ratio_emission;
				// Emission ratio follows the active direction; with neither power set, zone codes
				// GUY, REU, GUA and MAR default to cooling and the rest to heating, and a zero
				// ratio then falls back to the cooling ratio floored at 1.
				if (l_emission.fI_PsensREF != 0)
					l_ratio_emission = l_emission.ratio_emission_fr;
				else
					if (l_emission.fI_PsensCHA != 0)
						l_ratio_emission = l_emission.ratio_emission_ch;
					else
					{
						switch (this.Parametres.ZoneClimatique)
						{
							case "GUY":
							case "REU":
							case "GUA":
							case "MAR":
								l_ratio_emission = l_emission.ratio_emission_fr;
								break;
							default:
								l_ratio_emission = l_emission.ratio_emission_ch;
								break;
						}
						if (l_ratio_emission == 0)
							l_ratio_emission = Math.Max(1, l_emission.ratio_emission_fr);
					}

				// Incoming air share, floored so the mixed value below never divides by zero when
				// no air enters.
				l_Wentr = Math.Max(0.0000001, this.fI_Qmaeieq) * l_ratio_emission;
				// Gap between the mixed moisture of incoming air, internal moisture and
				// recirculated saturated air, and the previous moisture.
				l_S_iso = (this.fI_Weieq * l_Wentr + this.fI_PWint * l_ratio_emission + l_Qenr * l_wsat) / (Math.Max(0.000001, l_Wentr + l_Qenr)) - this.fI_wiprev;
				// Number of air changes of the emitter's share of volume in one hour; 3600 turns
				// the kg/s flow into kg/h.
				l_Temps = 3600 * (l_Wentr + l_Qenr) / (l_air_dens * fT_Vol * Math.Max(0.01, l_ratio_emission));
				l_Tau = 1.0;
				// Default result when saturation is not crossed: exponential approach over the
				// whole step with Tau 1.
				l_Wi = fI_wiprev + l_S_iso * (1 - Math.Exp(-l_Temps * l_Tau));

				// Starting above saturation: if the path stays above, the mean moisture excess
				// times the recirculated flow and 2.501e6 gives latent power; if it drops below,
				// Tau becomes the share of the step spent above, found from 1 - exp(-Temps * Tau)
				// = (wsat - wiprev) / S.
				if (this.fI_wiprev > l_wsat)
				{
					l_Wi = this.fI_wiprev + l_S_iso * (1 - Math.Exp(-l_Temps * l_Tau));
					if (l_Wi > l_wsat)
					{
						l_WF = this.fI_wiprev + l_S_iso * (1 - (1 - Math.Exp(-l_Temps * l_Tau)) / (l_Temps * l_Tau));
						l_plat = (2.501e6 * l_Qenr) * (l_WF - l_wsat);
					}
					if (l_Wi < l_wsat)
					{
						l_loss = 1 - (l_wsat - this.fI_wiprev) / l_S_iso;
						if (l_loss > 0)
						{
							l_Tau = -Math.Log(l_loss) / l_Temps;
							l_WF = this.fI_wiprev + l_S_iso * (1 - (1 - Math.Exp(-l_Temps * l_Tau)) / (l_Temps * l_Tau));
							l_plat = (2.501e6 * l_Qenr * l_Tau) * (l_WF - l_wsat);

							// After the crossing only fresh air and internal moisture act,
							// starting from saturation, for the remaining 1 - Tau of the step.
							l_S_iso = (this.fI_Weieq * l_Wentr + this.fI_PWint * l_ratio_emission) / (Math.Max(0.000001, l_Wentr)) - l_wsat;
							l_Temps = 3600 * (l_Wentr) / (l_air_dens * fT_Vol * (l_ratio_emission));
							l_Wi = l_wsat + l_S_iso * (1 - Math.Exp(-l_Temps * (1 - l_Tau)));
						}
					}
				}
				// Starting below saturation: recirculation is left out until the path reaches
				// saturation; if it does, the rest of the step runs with recirculation from
				// saturation and yields latent power on the share 1 - Tau.
				if (this.fI_wiprev < l_wsat)
				{
					l_S_iso = (this.fI_Weieq * l_Wentr + this.fI_PWint * l_ratio_emission) / (Math.Max(0.000001, l_Wentr)) - this.fI_wiprev;
					l_Temps = 3600 * (l_Wentr) / (l_air_dens * fT_Vol * System.Math.Max(0.01, l_ratio_emission));
					l_Tau = 1;
					l_Wi = fI_wiprev + l_S_iso * (1 - Math.Exp(-l_Temps * l_Tau));

					if (l_Wi < l_wsat)
					{
						l_WF = this.fI_wiprev + l_S_iso * (1 - (1 - Math.Exp(-l_Temps * l_Tau)) / (l_Temps * l_Tau));
					}
					if (l_Wi > l_wsat)
					{
						l_loss = 1 - (l_wsat - this.fI_wiprev) / l_S_iso;
						if (l_loss > 0)
						{
							l_Tau = -Math.Log(l_loss) / l_Temps;
							l_S_iso = (this.fI_Weieq * l_Wentr + this.fI_PWint * l_ratio_emission + l_Qenr * l_wsat) / (Math.Max(0.000001, l_Wentr + l_Qenr)) - l_wsat;
							l_Temps = 3600 * (l_Wentr + l_Qenr) / (l_air_dens * fT_Vol * l_ratio_emission);
							l_WF = l_wsat + l_S_iso * (1 - (1 - Math.Exp(-l_Temps * (1 - l_Tau))) / l_Temps / (1 - l_Tau));
							l_plat = (2.501e6 * l_Qenr) * (1 - l_Tau) * (l_WF - l_wsat);
							l_Wi = l_wsat + l_S_iso * (1 - Math.Exp(-l_Temps * (1 - l_Tau)));
						}
					}
				}


				// Cooling need takes precedence: only cooling emitters add moisture and latent
				// power. With a heating need only heating emitters add moisture, and with no need
				// the zone code decides as above.
				if (fI_EnRequis_fr != 0)
				{
					if (l_emission.Type_emetteur_fr > 0)
					{
						this.fI_Wi = this.fI_Wi + l_Wi * l_ratio_emission;
						this.fI_plat = this.fI_plat + l_plat;
					}
				}
				else
				{
					if (fI_EnRequis_ch != 0)
					{
						if (l_emission.Type_emetteur_ch > 0)
						{
							this.fI_Wi = this.fI_Wi + l_Wi * l_ratio_emission;
						}
					}
					else
					{
						switch (this.Parametres.ZoneClimatique)
						{
							case "GUY":
							case "REU":
							case "GUA":
							case "MAR":
								if (l_emission.Type_emetteur_fr > 0)
								{
									this.fI_Wi = this.fI_Wi + l_Wi * l_ratio_emission;
								}
								break;
							default:
								if (l_emission.Type_emetteur_ch > 0)
								{
									this.fI_Wi = this.fI_Wi + l_Wi * l_ratio_emission;
								}
								break;
						}
					}
				}
				// Every emitter stores its latent power, including those not counted in the group
				// totals.
				l_emission.fI_Platent = l_plat;

			}

		}

		/// <summary>
		/// Splits sensible internal gains by NoyauConstantes.RatioConv into convective and
		/// radiative parts, adds the matching lighting halves, and turns the hourly latent gain
		/// into a per-second moisture source.
		/// </summary>
		private void m_Calcule_APPORT_INTERNE()
		{
			double l_fint_cv;		//'Fint	local Q scenario final en partie convective(W)
			double l_fint_ra;		//'Fint	local Q scenario final en partie radiative(W)

			l_fint_cv = fI_AppSens * NoyauConstantes.RatioConv;
			l_fint_ra = fI_AppSens * (1 - NoyauConstantes.RatioConv);

			this.fI_Fintc = fI_FeclC + l_fint_cv;
			this.fI_Fintr = fI_FeclR + l_fint_ra;
			this.fI_PWint = fI_Applat / 3600;
		}

		/// <summary>
		/// Daylight index summed over walls: each wall's weighted radiation times 100, times a
		/// ratio of light transmission and area against 4.5 times the daylight area times 0.75,
		/// blended between the two transmission states by the shade position fI_plin.
		/// </summary>
		private void m_Calcule_Einat_Groupe_2005()
		{
			double l_somme = 0;
			foreach (var l_paroi in this._parois)
			{
				double fI_RDP = 100 * l_paroi.fI_DRP * l_paroi.fI_FFDir;
				double fI_RDF = 100 * l_paroi.fI_DFP * l_paroi.fI_FFDiff;
				double fI_RRS = 100 * l_paroi.fI_RRP;
				// Diffuse radiation counts fully, direct at 0.2 and reflected at 0.6.
				double fI_RTE1 = fI_RDF + 0.2 * fI_RDP + 0.6 * fI_RRS;
				double l_Fjour;        /* flux sur intérieur de l'écran (m2.Lux)/st² */
				double l_Fjour_2;      /* flux sur verre simple */

				if (this.fT_Aeclnat != 0)
				{
					// The 0.001 floor guards the division; a zero daylight area skips it
					// altogether and gives no daylight.
					l_Fjour = 1.8 * l_paroi.fT_Tl_1 * l_paroi.Aparoi / Math.Max(0.001, 4.5 * this.fT_Aeclnat * 0.75);
					l_Fjour_2 = 1.8 * l_paroi.fT_Tl_2 * l_paroi.Aparoi / Math.Max(0.001, 4.5 * this.fT_Aeclnat * 0.75);
				}
				else
				{
					l_Fjour = 0;
					l_Fjour_2 = 0;
				}
				l_somme = l_somme + (l_Fjour * (1 - l_paroi.fI_plin) + l_Fjour_2 * l_paroi.fI_plin) * fI_RTE1;
			}
			this.fI_Einat_gr = l_somme;
		}

		/// <summary>
		/// Shade position per wall: fully down (1) all summer, up (0) for usages below 3, and when
		/// occupied otherwise 0.001 times incident radiation capped at 0.5, e.g. 300 W/m2 gives
		/// 0.3. With usage 3 or more and no occupancy the previous value stays.
		/// </summary>
		private void m_POSITION_PROTECTION_SOLAIRE()
		{
			foreach (var l_paroi in this._parois)
			{
				if (this.Parametres.Periode == PeriodeMeteo.Ete)
					l_paroi.fI_plin = 1;
				else
					if (this.fT_Usage < 3)
					l_paroi.fI_plin = 0;
				else
						if (fI_Iocc == 1)
					l_paroi.fI_plin = Math.Min(0.5, 0.001 * l_paroi.fI_Isr);
			}
		}

		/// <summary>
		/// Lighting power per zone: Pecl times area share times AGr times fT_C1, reduced by a
		/// daylight factor for zones with Acces_E_N 1, and counted only when fI_IEcl is set. Half
		/// of the total is convective and half radiative.
		/// </summary>
		private void m_Calcule_Eclairage_Groupe()
		{
			int l_type_gest_elec = 0;
			double l_Einnat = 0;
			double l_gest_ouv_naturel = 0;
			double l_pourcentage_pilotage; /* pourcentage de pilotage de l'éclairage */
			double l_Ch_ecl_Gr;
			this.fI_Ch_ecl_Gr = 0;

			double l_coef_usage;
			foreach (var l_eclairage in this._eclairages)
			{
				l_type_gest_elec = l_eclairage.Acces_E_N;
				l_Einnat = l_eclairage.fT_Einatref;
				l_coef_usage = l_eclairage.fT_C34ref;
				// Daylight factor is 1 up to 100, falls linearly to fT_C34ref at the reference
				// illuminance, then to 0 at 2800, and stays 0 above. E.g. reference 500 and C34
				// 0.4 at 300: -0.0015 * 300 + 1.15 = 0.7. Any other access type keeps the factor
				// left by the previous zone.
				switch (l_type_gest_elec)
				{
					case 1:
						if (this.fI_Einat_gr <= 100)
							l_gest_ouv_naturel = 1;
						else
							if (this.fI_Einat_gr > 100 && this.fI_Einat_gr <= l_Einnat)
								l_gest_ouv_naturel = (1 - l_coef_usage) / (100 - l_Einnat) * this.fI_Einat_gr + 1 - 100 * (1 - l_coef_usage) / (100 - l_Einnat);
						else
								if (this.fI_Einat_gr > l_Einnat && this.fI_Einat_gr <= 2800)
							l_gest_ouv_naturel = l_coef_usage / (l_Einnat - 2800) * this.fI_Einat_gr + l_coef_usage * 2800 / (2800 - l_Einnat);
						else
							l_gest_ouv_naturel = 0;

						break;
					case 2:
						l_gest_ouv_naturel = 1;
						break;
					case 3:
						l_gest_ouv_naturel = 1;
						break;

				}
				l_pourcentage_pilotage = l_eclairage.Pecl;
				l_Ch_ecl_Gr = l_pourcentage_pilotage * l_eclairage.Part_Surfacique_Ecl * this._donnees.AGr * l_eclairage.fT_C1 * l_gest_ouv_naturel;

				this.fI_Ch_ecl_Gr += l_Ch_ecl_Gr * this.fI_IEcl;
			}

			double l_Act;
			double l_act_Ce;
			l_act_Ce = 0.5;
			l_Act = l_act_Ce;
			this.fI_FeclC = l_Act * this.fI_Ch_ecl_Gr;
			this.fI_FeclR = (1 - l_Act) * this.fI_Ch_ecl_Gr;




		}

		/// <summary>
		/// Mixes all incoming air streams into one equivalent stream: mass flows add, moisture is
		/// mass-weighted, and the temperature comes from the mass-weighted enthalpy converted back
		/// at the mixed moisture.
		/// </summary>
		private void m_EQUIVAERO()
		{
			double l_Hv;                   /* (kg/mm3)*/
			double l_equiv_air_T2;
			double l_toto_H2Ogcorr;
			double l_toto_H2Og;

			double TEXT = this.TemperatureExterieur.ValeurDirecte;
			double l_hum_spe = this.HumiditeSpecifique.ValeurDirecte;

			// With no incoming air the 0.0001 floors give zero moisture and 0 °C, which carries no
			// weight because the exchange conductance is then zero.
			fI_Qmaeieq = fI_Qmdefentr + fI_Qmententr + fI_QmaSou + fI_Qmarecu + fI_QmafenSou;
			fI_Weieq = ((fI_Qmdefentr + fI_Qmententr) * l_hum_spe + (fI_Qmarecu * fI_Warecu) + (fI_QmaSou * fI_Wasou) + (fI_QmafenSou * l_hum_spe)) / Math.Max(0.0001, fI_Qmaeieq);

			l_Hv = (NoyauConstantes.CpAir + NoyauConstantes.CpVap * l_hum_spe) * TEXT + NoyauConstantes.Hfg * l_hum_spe;
			// Supply-only inlet air is outdoor air in summer; otherwise it is warmed toward the
			// interior by fT_b_equiv, e.g. Ti 20, outdoor 0 and b 0.25 give 15 °C.
			if (this.Parametres.Periode == PeriodeMeteo.Ete)
				fi_Tnc = TEXT;
			else
				fi_Tnc = fI_Ti - fT_b_equiv * (fI_Ti - TEXT);
			l_toto_H2Ogcorr = (NoyauConstantes.CpAir + NoyauConstantes.CpVap * l_hum_spe) * fi_Tnc + NoyauConstantes.Hfg * l_hum_spe;
			l_toto_H2Og = (NoyauConstantes.CpAir + NoyauConstantes.CpVap * l_hum_spe) * TEXT + NoyauConstantes.Hfg * l_hum_spe;
			double l_Hsou;   	 /* Enthalpie soufflage */
			double l_Hrec;   	 /* Enthalpie récup */
			l_Hrec = (NoyauConstantes.CpAir + NoyauConstantes.CpVap * fI_Warecu) * fI_Tarecu + NoyauConstantes.Hfg * fI_Warecu;
			l_Hsou = (NoyauConstantes.CpAir + NoyauConstantes.CpVap * fI_Wasou) * fI_Tasou + NoyauConstantes.Hfg * fI_Wasou;

			l_equiv_air_T2 = (l_Hv * fI_Qmdefentr + l_toto_H2Ogcorr * fI_Qmententr + l_Hrec * fI_Qmarecu + l_Hsou * fI_QmaSou + l_toto_H2Og * fI_QmafenSou) / Math.Max(0.0001, fI_Qmaeieq);
			this.fI_Teieq = (l_equiv_air_T2 - NoyauConstantes.Hfg * fI_Weieq) / (NoyauConstantes.CpAir + NoyauConstantes.CpVap * fI_Weieq);
		}

		/// <summary>
		/// Asks each wall to compute its solar fluxes and adds them into the four group sums used
		/// by the network.
		/// </summary>
		private void m_Calcule_Flux_solaire_Groupe()
		{
			fI_Fsl = 0;
			fI_Fsh = 0;
			fI_Fsd = 0;
			fI_Fsvl = 0;

			foreach (var l_paroi in this._parois)
			{
				l_paroi.m_Calcule_Flux_solaire_paroi();
				fI_Fsl = fI_Fsl + l_paroi.fI_Fsl;
				fI_Fsh = fI_Fsh + l_paroi.fI_Fsh;
				fI_Fsd = fI_Fsd + l_paroi.fI_Fsd;
				fI_Fsvl = fI_Fsvl + l_paroi.fI_Fsvl;
			}

		}

		/// <summary>
		/// Fits the power line: a first solve with no system power gives the free temperature
		/// fI_Tin, a second with 10 * fT_Vol W gives fI_Tic, and slope and intercept follow. E.g.
		/// volume 300: 3000 W raising Ti from 16 to 19 gives A = 1000 W/K and B = -16000, so
		/// holding 20 °C needs 4000 W.
		/// </summary>
		private void m_FLOCAL()
		{
			/* Calcul de Tic */

			this.fI_Fsysc = 0;
			this.fI_Fsysr = 0;
			// Both solves start from the same fI_Tmini; the second leaves fI_TMFIN, fI_TS and
			// fI_TOP at test-power values until m_Calcule_Besoin_du_Groupe solves again.
			this.m_Calcule_Temperatures_RC_CALCTNET();
			this.fI_Tin = fI_Ti;
			this.fI_Fsysc = 10 * fT_Vol;
			this.m_Calcule_Temperatures_RC_CALCTNET();
			this.fI_Tic = fI_Ti;
			this.fI_AGROUPE = 10 * fT_Vol / (this.fI_Tic - this.fI_Tin);
			this.fI_BGROUPE = 10 * fT_Vol - fI_AGROUPE * this.fI_Tic;
			// Reset so later solves see no test power until m_Calcule_besoin sets the real one.
			this.fI_Fsysc = 0;
		}

		/// <summary>
		/// Solves the group network for one step: outdoor, solar, internal and system terms are
		/// gathered into numerators, the mass temperature is advanced by a step that is half old
		/// and half new, and surface, air and operative temperatures follow from the mean mass
		/// temperature.
		/// </summary>
		private void m_Calcule_Temperatures_RC_CALCTNET()
		{

			double l_Nume1, l_Nume2, l_Nume3, l_Nume4, l_Nume5, l_Nume6, l_Deno;
			double l_Hgi;                   /* H6 + 1/(1/Hgio+1/his) (W/K)*/
			double l_Deno3;     /*  denominateurs analogues */

			double TEXT = this.TemperatureExterieur.ValeurDirecte;


			// Outdoor temperature raised by absorbed solar over the conductances; the 0.00001
			// floors keep empty groups finite.
			l_Nume1 = TEXT + fI_Fsl / Math.Max(0.00001, fI_Hges);
			l_Nume2 = TEXT + fI_Fsh * (1 / Math.Max(0.00001, fT_RC_Hgem) + 1 / Math.Max(0.00001, this.fT_RC_Hgms));
			// Convective inputs to the air node: solar going straight to air, internal convective
			// gains, system power and heat recovery.
			l_Nume3 = fI_Fsvl + NoyauConstantes.Fsa * fI_Fsd + fI_Fintc + fI_Fsysc + fI_FthRecup;   /*ajout Fsvl + Fsa*Fsd ici pour un calcul avec ACTE}*/
			l_Nume4 = fT_RC_Prsd * (1 - NoyauConstantes.Fsa) * fI_Fsd + this.fI_Prs * fI_Fintr + this.fI_Prs * fI_Fsysr;
			l_Nume5 = fT_RC_Prmd * (1 - NoyauConstantes.Fsa) * fI_Fsd + fT_RC_Prm * fI_Fintr + fT_RC_Prm * fI_Fsysr;

			// Series of the air exchange conductance and the air-surface conductance.
			l_Hgi = 1 / (1 / Math.Max(0.00001, this.fI_Hgei) + 1 / Math.Max(0.00001, this.fT_RC_Hgis));
			l_Deno = l_Hgi + fI_Hges;
			l_Deno3 = 1 / (1 / l_Deno + 1 / this.fT_RC_Hgms);

			l_Nume6 = l_Nume5 + this.fT_RC_Hgem * l_Nume2 + l_Deno3 * (l_Nume4 + this.fI_Hges * l_Nume1 + l_Hgi * (l_Nume3 / Math.Max(0.00001, this.fI_Hgei) + fI_Teieq)) / Math.Max(0.00001, l_Deno);


			// fT_Cm / 3600 is the capacity per 3600 s step, e.g. Cm 8e6 J/K, Tmini 20, combined
			// conductance 500 W/K and Nume6 12000 W give (20 * 1972 + 12000) / 2472 ≈ 20.8 °C.
			this.fI_TMFIN = (this.fI_Tmini * (this.fT_Cm / 3600 - 0.5 * (l_Deno3 + this.fT_RC_Hgem)) + l_Nume6) / (this.fT_Cm / 3600 + 0.5 * (l_Deno3 + this.fT_RC_Hgem));
			this.fI_TM = 0.5 * (this.fI_TMFIN + this.fI_Tmini);
			this.fI_TS = (this.fT_RC_Hgms * this.fI_TM + l_Nume4 + this.fI_Hges * l_Nume1 + l_Hgi * (fI_Teieq + l_Nume3 / Math.Max(0.00001, fI_Hgei))) / Math.Max(0.00001, this.fT_RC_Hgms + fI_Hges + l_Hgi);
			this.fI_Ti = (fT_RC_Hgis * this.fI_TS + this.fI_Hgei * fI_Teieq + l_Nume3) / Math.Max(0.00001, this.fT_RC_Hgis + this.fI_Hgei);


			// Operative temperature, and the mean radiant temperature that makes the operative the
			// average of air and radiant.
			this.fI_TOP = fT_RC_Ptop * this.fI_TS + (1 - fT_RC_Ptop) * fI_Ti;
			this.fI_TRM = 2 * fI_TOP - fI_Ti;

		}

		/// <summary>
		/// Start-of-step reset: clears season flags, window and summer flows and ECS values, resets
		/// each emitter, sizes the networks at step zero, recomputes both air densities and saves
		/// the last operative temperature for the summer opening ratio.
		/// </summary>
		public void m_INIT_Pas_En_Cours()
		{
			/* Initialisation des variables des groupes */
			this.FlagSaisonChauffeEnCours.ValeurDirecte = 0;
			// The season-in-progress flags are set again later in the step by
			// m_periode_chaud_froid_28j.
			this.FlagSaisonRefroidissementEnCours.ValeurDirecte = 0;


			this.fI_QmafenSou = 0; /* Qm de soufflage */
			this.fI_QvfenSou = 0;
			this.fI_QmafenRep = 0; /* Qm du debit traversant (en testant l'existence de soufflage ou de reprise)  */

			this.fi_Qv_survete = 0;	/* debit de surventillation */
			this.fI_Qv_ouvete = 0;	/* debit d ouverture 'hors associe a la securite' */
			this.fI_Qv_ete = 0;	/* debit perm + renouv 'hors associe a la securite' */
			this.fI_Qma_ete = 0;	/* debit d'air equivalent (20°C HR50)*/

			this.fi_CECS_gr = 0;
			this.fi_Qw_gr = 0;

			foreach (var l_emission in this._emissions)
			{
				l_emission.m_INIT_Pas_En_Cours();
			}
			// Network sizing reads fT_Pnc and fT_Pnf, so m_calcul_pnc_pnf must have run before the
			// first step.
			if (this.TempsSimulation.ValeurDirecte == 0)
				this.m_Init_Reseau_Emetteur_ch();

			this.Roair_int = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + this.fI_Wi) * (this.fI_Ti + 273.15));
			this.Roair_ext = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + this.HumiditeSpecifique.ValeurDirecte) * (this.TemperatureExterieur.ValeurDirecte + 273.15));
			this.fI_TOP_prev = this.fI_TOP;
		}

		/// <summary>
		/// Passes interior state to each ventilation and adds the window flows of type 4 systems,
		/// occupied or unoccupied: supply as positive mass with outdoor density, extraction as
		/// negative mass with interior density, volume per hour divided by 3600. It adds onto sums
		/// zeroed by m_INIT_Pas_En_Cours, so that reset must come first.
		/// </summary>
		public void m_Calcul_debit_fenetre()
		{


			foreach (var l_ventilation in this._ventilations)
			{
				l_ventilation.fI_pib = this.fI_pib;
				l_ventilation.fI_Ti = this.fI_Ti;
				l_ventilation.fI_roair = this.Roair_int;
				if (l_ventilation.Type_ventilation == 4)
				{
					if (this.fI_Iocc == 1)
					{
						this.fI_QmafenSou = this.fI_QmafenSou + l_ventilation.fT_QvfenSou_occ * this.Roair_ext / 3600;
						this.fI_QvfenSou = this.fI_QvfenSou + l_ventilation.fT_QvfenSou_occ;
						this.fI_QmafenRep = this.fI_QmafenRep - l_ventilation.fT_QvfenRep_occ * this.Roair_int / 3600;
					}
					else
					{
						this.fI_QmafenSou = this.fI_QmafenSou + l_ventilation.fT_QvfenSou_inoc * this.Roair_ext / 3600;
						this.fI_QvfenSou = this.fI_QvfenSou + l_ventilation.fT_QvfenSou_inoc;
						this.fI_QmafenRep = this.fI_QmafenRep - l_ventilation.fT_QvfenRep_inoc * this.Roair_int / 3600;
					}
				}
			}
		}




		/// <summary>
		/// Chooses which window values are copied into walls: project values for CalculProjet 1 or
		/// 2, otherwise winter reference values, or summer reference values for any other period.
		/// </summary>
		private void m_Init_BAIES()
		{

			if (this.Parametres.CalculProjet == 1 || this.Parametres.CalculProjet == 2)
				this.m_affecte_Baies_du_projet();
			else
				switch (this.Parametres.Periode)
				{
					case PeriodeMeteo.Hiver: this.m_affecte_Baies_valeurs_reference_Cepref(); break;
					default: this.m_affecte_Baies_valeurs_reference_Ticref(); break;
				}
		}

		/// <summary>
		/// Picks the reference U table from the first two characters of the zone code: H1 and H2
		/// use the lower set, H3 uses the lower set only above 800 m altitude, and every other code
		/// the higher set. A zone code shorter than two characters makes Substring throw.
		/// </summary>
		private void m_UBAT_Remplissage_ai()
		{
			switch (this.Parametres.ZoneClimatique.Substring(0, 2))
			{
				case "H1":
				case "H2":
					this.fT_matrice_ai = new double[] { 0, 0.36, 0.2, 0.27, 0.27, 1.5, 2.1, 1.8, 0.5, 0.9, 0.9, 0 };
					break;
				case "H3":
					if (this.Parametres.Altitude <= 800)
						this.fT_matrice_ai = new double[] { 0, 0.4, 0.25, 0.27, 0.36, 1.5, 2.3, 2.1, 0.5, 0.9, 0.9, 0 };
					else
						this.fT_matrice_ai = new double[] { 0, 0.36, 0.2, 0.27, 0.27, 1.5, 2.1, 1.8, 0.5, 0.9, 0.9, 0 };
					break;
				default:
					this.fT_matrice_ai = new double[] { 0, 0.4, 0.25, 0.27, 0.36, 1.5, 2.3, 2.1, 0.5, 0.9, 0.9, 0 };
					break;
			}
		}

		/// <summary>
		/// Group Ubat. Project runs divide summed window AU, opaque AU and bridge losses by total
		/// area. Reference runs give each wall, bridge and window its table value, scaled by the
		/// ratios from m_Surface_paroies_baies. The window U and then the opaque U follow, the
		/// latter as what remains of Ubat * AT after window losses, over opaque area.
		/// </summary>
		public void m_Ubat()
		{
			this.m_UBAT_Remplissage_ai();
			if (this.Parametres.CalculProjet > 0)
			{
				this.ft_Ubat_groupe = (this._baies.AU + this._paroisOpaques.AU + this._lineaires.Lpsi) / (this._paroisOpaques.Surface + this._baies.Surface);
			}
			else
			{
				double l_Au_brut = 0;
				double l_S_brut = 0;
				l_S_brut = this._baies.Surface + this._paroisOpaques.Surface;
				foreach (var l_paroi_opq in this._paroisOpaques)
				{
					l_Au_brut = l_Au_brut + l_paroi_opq.Surface * this.fT_matrice_ai[l_paroi_opq.Type_paroi_ref] * l_paroi_opq.fT_Ratio_op_ver * l_paroi_opq.fT_Ratio_op_hor;
				}
				foreach (var l_lineaire in this._lineaires)
				{
					l_Au_brut = l_Au_brut + l_lineaire.Longueur * this.fT_matrice_ai[l_lineaire.Type_Lineaire_ref];
				}
				foreach (var l_BaieProjet in this._baies)
				{
					// Windows of reference type 6 with Type_baie 1 use 5.8 instead of the table
					// value.
					if (l_BaieProjet.Type_baie_ref == 6 && l_BaieProjet.Type_baie == 1)
						l_Au_brut = l_Au_brut + l_BaieProjet.Aparoi * l_BaieProjet.fT_ratio_baie_ver * 5.8 * l_BaieProjet.fT_ratio_baie_hor;
					else
						l_Au_brut = l_Au_brut + l_BaieProjet.Aparoi * l_BaieProjet.fT_ratio_baie_ver * l_BaieProjet.fT_ratio_baie_hor * this.fT_matrice_ai[l_BaieProjet.Type_baie_ref];
				}
				// With zero area the previous Ubat is kept.
				if (l_S_brut > 0)
					this.ft_Ubat_groupe = l_Au_brut / l_S_brut;
			}

			{	//Traitement de fT_Ubat_baie_groupe
				if (this.Parametres.CalculProjet > 0)
				{
					if (this._baies.Surface > 0)
						this.fT_Ubat_baie_groupe = this._baies.AU / this._baies.Surface;
				}
				else
				{
					double l_AuSansMur = 0, l_Usans_mur = 0;
					foreach (var l_baie in this.Baies)
					{
						if (l_baie.Type_baie_ref == 6 && l_baie.Type_baie == 1)
						{
							l_AuSansMur = l_AuSansMur + l_baie.Aparoi * l_baie.fT_ratio_baie_ver * 5.8;
							l_Usans_mur = l_Usans_mur + l_baie.Aparoi * l_baie.fT_ratio_baie_ver;
						}
						else
						{
							l_AuSansMur = l_AuSansMur + l_baie.Aparoi * l_baie.fT_ratio_baie_ver * this.fT_matrice_ai[l_baie.Type_baie_ref];
							l_Usans_mur = l_Usans_mur + l_baie.Aparoi * l_baie.fT_ratio_baie_ver; ;
						}
					}
					if (l_Usans_mur > 0)
						this.fT_Ubat_baie_groupe = l_AuSansMur / l_Usans_mur;
				}

				// E.g. Ubat 0.5 on 300 m2 with windows at U 2 on 40 m2 leaves (150 - 80) / 260 ≈
				// 0.27 for the opaque part; with no opaque area the previous value stays.
				if ((this.fT_Ap_ver_gr + this.fT_Ap_horiz_gr + this.fT_Ap_op_plancherbas_gr) > 0)
					this.fT_Ubat_op_groupe = (this.ft_Ubat_groupe * this.fT_AT_groupe - this.fT_Ubat_baie_groupe * (this.fT_Ap_baie_hor_gr + this.fT_Ap_baie_ver_gr)) / (this.fT_Ap_ver_gr + this.fT_Ap_horiz_gr + this.fT_Ap_op_plancherbas_gr);
			}
		}


		/// <summary>
		/// Splits the envelope into vertical and horizontal window and opaque areas, with ori 5
		/// meaning horizontal, caps window area in winter reference runs against the real facade
		/// and roof surfaces, then writes on each wall and window the ratio of kept area to raw
		/// area so later sums scale every element.
		/// </summary>
		public void m_Surface_paroies_baies() //'aussi appele par le bouton reinit du form pour balayer les surfaces entre projet de reno et projet neuf
		{
			double l_somme = 0;


			this.fT_Ap_horiz_gr = 0;
			this.fT_Ap_baie_hor_gr = 0;

			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori == 5)
				{
					this.fT_Ap_baie_hor_gr = this.fT_Ap_baie_hor_gr + l_baie.Aparoi;
				}
			}

			this.fT_Ap_ver_gr = 0;
			this.fT_Ap_baie_ver_gr = 0;
			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori != 5)
				{
					this.fT_Ap_baie_ver_gr = this.fT_Ap_baie_ver_gr + l_baie.Aparoi;
				}
			}

			// Winter reference run: vertical window area beyond half the real facade is removed,
			// e.g. facade 100 with 60 m2 of windows removes 10; otherwise the real surfaces are
			// zeroed.
			if (this.Parametres.CalculProjet == 0 && this.Parametres.Periode == PeriodeMeteo.Hiver)
			{

				this.fT_S_farid = this._donnees.S_farid;                                        /* Surf reelles des facades */
				this.fT_S_baiefarid = this._donnees.S_baiefarid;                                /* Surf reelles des baies en  facade */
				if (this.fT_S_baiefarid > 0.5 * this.fT_S_farid)
					this.fT_Ap_baie_ver_gr = this.fT_Ap_baie_ver_gr + 0.5 * this.fT_S_farid - this.fT_S_baiefarid;
			}
			else
			{
				this.fT_S_farid = 0;             /* Surf reelles des facades */
				this.fT_S_baiefarid = 0;         /* Surf reelles des baies en  facade */
			}
			// Alert 1 when the real facade windows exceed the window area kept; alert 13 below is
			// the roof counterpart.
			if (this.fT_S_baiefarid > this.fT_Ap_baie_ver_gr)
				NoyauSorties.InstancePartagee.m_Flag_ALERTE(1);


			if (this.Parametres.CalculProjet == 0 && this.Parametres.Periode == PeriodeMeteo.Hiver)
			{
				this.fT_S_plancherHaut_reno = this._donnees.S_plancherHaut_reno;              /* Surf reelles de plancher haut */
				this.fT_S_baie_plancherHaut_reno = this._donnees.S_baie_plancherHaut_reno;      /* Surf reelles de baies en plancher haut */

				// Roof windows are capped at a tenth of the real roof.
				if (this.fT_S_baie_plancherHaut_reno > 0.1 * this.fT_S_plancherHaut_reno)
					this.fT_Ap_baie_hor_gr = this.fT_Ap_baie_hor_gr + 0.1 * this.fT_S_plancherHaut_reno - this.fT_S_baie_plancherHaut_reno;
			}
			else
			{
				this.fT_S_plancherHaut_reno = 0;             /* Surf reelles de plancher haut */
				this.fT_S_baie_plancherHaut_reno = 0;         /* Surf reelles de baies en plancher haut */
			}
			if (this.fT_S_baie_plancherHaut_reno > this.fT_Ap_baie_hor_gr)
				NoyauSorties.InstancePartagee.m_Flag_ALERTE(13);

			// Vertical opaque area is walls of types 1 and 5 plus raw vertical windows minus kept
			// vertical windows, so any window area removed by the cap is counted as opaque wall.
			this.fT_Ap_ver_gr = 0;
			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 1:
					case 5:
						this.fT_Ap_ver_gr = this.fT_Ap_ver_gr + l_paroi_op.Surface;
						break;
				}
			}

			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori != 5)
				{
					this.fT_Ap_ver_gr = this.fT_Ap_ver_gr + l_baie.Aparoi;
				}
			}

			this.fT_Ap_ver_gr = this.fT_Ap_ver_gr - fT_Ap_baie_ver_gr;

			this.fT_Ap_horiz_gr = 0;
			this.fT_Ap_op_plancherbas_gr = 0;

			// Types 2 and 3 are horizontal opaque surfaces and type 4 low floors.
			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 2:
					case 3:
						this.fT_Ap_horiz_gr = this.fT_Ap_horiz_gr + l_paroi_op.Surface;
						break;
					case 4:
						this.fT_Ap_op_plancherbas_gr = this.fT_Ap_op_plancherbas_gr + l_paroi_op.Surface;
						break;
				}
			}

			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori == 5)
				{
					this.fT_Ap_horiz_gr = this.fT_Ap_horiz_gr + l_baie.Aparoi;
				}
			}

			this.fT_Ap_horiz_gr = this.fT_Ap_horiz_gr - fT_Ap_baie_hor_gr;

			// Ratio of horizontal opaque area after the transfer to its raw sum, written on each
			// type 2 or 3 wall; it stays 0 when there are none.
			l_somme = 0;
			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 2:
					case 3:
						l_somme = l_somme + l_paroi_op.Surface;
						break;
				}
			}
			if (l_somme > 0)
			{
				l_somme = this.fT_Ap_horiz_gr / l_somme;
			}
			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 2:
					case 3:
						l_paroi_op.fT_Ratio_op_hor = l_somme;
						break;
				}
			}

			// Window ratios are kept area over raw area, so they are 1 when nothing was capped.
			l_somme = 0;
			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori == 5)
				{
					l_somme = l_somme + l_baie.Aparoi;
				}
			}

			if (l_somme > 0)
				l_somme = this.fT_Ap_baie_hor_gr / l_somme;
			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori == 5)
				{
					l_baie.fT_ratio_baie_hor = l_somme;
				}
			}

			l_somme = 0;
			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 1:
					case 5:
						l_somme = l_somme + l_paroi_op.Surface;
						break;
				}
			}
			if (l_somme > 0)
				l_somme = fT_Ap_ver_gr / l_somme;

			foreach (var l_paroi_op in this._paroisOpaques)
			{
				switch (l_paroi_op.Type_paroi_ref)
				{
					case 1:
					case 5:
						l_paroi_op.fT_Ratio_op_ver = l_somme;
						break;
				}
			}

			l_somme = 0;
			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori != 5)
				{
					l_somme = l_somme + l_baie.Aparoi;
				}
			}
			if (l_somme > 0)
				l_somme = fT_Ap_baie_ver_gr / l_somme;
			foreach (var l_baie in this._baies)
			{
				if (l_baie.ori != 5)
				{
					l_baie.fT_ratio_baie_ver = l_somme;
				}
			}
		}

		/// <summary>
		/// Recomputes surfaces, then the totals: envelope without low floors, envelope with them,
		/// opaque total and window total; returns fT_AT_groupe.
		/// </summary>
		public double m_At_Groupe()
		{

			this.m_Surface_paroies_baies();

			this.fT_ATbat_groupe = fT_Ap_baie_hor_gr + fT_Ap_baie_ver_gr + fT_Ap_ver_gr + fT_Ap_horiz_gr;                            //'[m2] Surface totale 
			this.fT_AT_groupe = fT_ATbat_groupe + fT_Ap_op_plancherbas_gr;                                              //'[m2] Surface totale 

			this.fT_AT_op_groupe = this.fT_Ap_ver_gr + this.fT_Ap_horiz_gr + this.fT_Ap_op_plancherbas_gr;                                     //'Surface opaques pour les calculs thermiques
			this.fT_AT_baie_gr = this.fT_Ap_baie_hor_gr + this.fT_Ap_baie_ver_gr;                                              //'Surface totale des baies

			return this.fT_AT_groupe;

		}

		/// <summary>
		/// Ubat must come first, since m_HT multiplies it by fT_AT_groupe.
		/// </summary>
		public void m_init_ubat()
		{
			m_Ubat();
			m_HT();
		}

		/// <summary>
		/// Appends five opaque walls after the window walls: orientations 1 to 4 with a quarter of
		/// the vertical opaque area each, and a horizontal one with the roof area. All take the
		/// group opaque U and the _c mean solar factor of their kind, and zero light transmission.
		/// </summary>
		private void m_affecte_parois_projet()
		{
			for (int i = 0; i < this.fT_ipmax - this.fT_Nb_baie; i++)
			{
				NoyauParoi l_Paroi = new NoyauParoi();
				l_Paroi.Psi = this.Psi;
				l_Paroi.Gamma = this.Gamma;
				l_Paroi.Qer = this.Qer;
				this._parois.Add(l_Paroi);

				l_Paroi.ori = i + 1;
				if (l_Paroi.ori == 1)
					l_Paroi.name = "Paroi opaque verticale Nord";
				if (l_Paroi.ori == 2)
					l_Paroi.name = "Paroi opaque verticale Sud";
				if (l_Paroi.ori == 3)
					l_Paroi.name = "Paroi opaque verticale Ouest";
				if (l_Paroi.ori == 4)
					l_Paroi.name = "Paroi opaque verticale Est";
				if (l_Paroi.ori == 5)
					l_Paroi.name = "Paroi opaque horizontale";

				if (l_Paroi.ori < 5)
				{
					l_Paroi.Aparoi = 0.25 * this.fT_Ap_ver_gr;
					l_Paroi.U = this.fT_Ubat_op_groupe;
					l_Paroi.Sw_1 = this.fT_S_opv_c;
				}
				else
				{
					l_Paroi.Aparoi = this.fT_Ap_horiz_gr;
					l_Paroi.U = this.fT_Ubat_op_groupe;
					l_Paroi.Sw_1 = this.fT_S_oph_c;
				}
				l_Paroi.Sw_2 = l_Paroi.Sw_1;
				l_Paroi.fT_Sw_1 = l_Paroi.Sw_1;
				l_Paroi.fT_Sw_2 = l_Paroi.Sw_1;
				l_Paroi.fT_Up_1 = l_Paroi.U;
				l_Paroi.fT_Up_2 = l_Paroi.U;

				l_Paroi.Tl_1 = 0;
				l_Paroi.Tl_2 = 0;
				l_Paroi.fT_Tl_1 = 0;
				l_Paroi.fT_Tl_2 = 0;

			}
		}
		/// <summary>
		/// Group loss coefficient: total envelope area times Ubat.
		/// </summary>
		public void m_HT()
		{
			this.ft_Ht_groupe = this.fT_AT_groupe * this.ft_Ubat_groupe;
		}
		/// <summary>
		/// Area-weighted mean solar factors of opaque walls, split horizontal (ori 5) and vertical,
		/// for both seasons. Bridges add factor times length to the numerators only, and a mean
		/// stays a raw sum when its area is zero.
		/// </summary>
		private void m_Facteur_solaire_moyen()
		{
			double fT_Acom;
			double fT_Acom_e = 0;

			fT_Acom = 0;
			this.fT_S_oph_c = 0;
			this.fT_S_opv_c = 0;
			this.fT_S_opv_e = 0;
			this.fT_S_oph_e = 0;

			foreach (var l_paroi in this._paroisOpaques)
			{
				if (l_paroi.ori == 5)
				{
					this.fT_S_oph_c = this.fT_S_oph_c + l_paroi.fT_S_oph_c * l_paroi.Surface;
					this.fT_S_oph_e = this.fT_S_oph_e + l_paroi.fT_S_oph_e * l_paroi.Surface;
					fT_Acom = fT_Acom + l_paroi.Surface;
				}
				else
				{
					this.fT_S_opv_c = this.fT_S_opv_c + l_paroi.fT_S_opv_c * l_paroi.Surface;
					this.fT_S_opv_e = this.fT_S_opv_e + l_paroi.fT_S_opv_e * l_paroi.Surface;
					fT_Acom_e = fT_Acom_e + l_paroi.Surface;
				}
			}

			foreach (var l_lineaire in this._lineaires)
			{
				this.fT_S_oph_c = this.fT_S_oph_c + l_lineaire.fT_S_oph_c * l_lineaire.Longueur;
				this.fT_S_opv_c = this.fT_S_opv_c + l_lineaire.fT_S_opv_c * l_lineaire.Longueur;
				this.fT_S_oph_e = this.fT_S_oph_e + l_lineaire.fT_S_oph_e * l_lineaire.Longueur;
				this.fT_S_opv_e = this.fT_S_opv_e + l_lineaire.fT_S_opv_e * l_lineaire.Longueur;
			}
			if (fT_Acom > 0)
			{
				this.fT_S_oph_c = this.fT_S_oph_c / fT_Acom;
				this.fT_S_oph_e = this.fT_S_oph_e / fT_Acom;
			}
			if (fT_Acom_e > 0)
			{
				this.fT_S_opv_c = this.fT_S_opv_c / fT_Acom_e;
				this.fT_S_opv_e = this.fT_S_opv_e / fT_Acom_e;
			}
		}

		/// <summary>
		/// Shared setup: mean solar factors, window walls from the chosen values, opaque walls,
		/// then each wall's own init.
		/// </summary>
		public void m_Init_commun()
		{
			this.m_Facteur_solaire_moyen();


			this.m_Init_BAIES();                //routine a appeler  si changement de batiment ou appel initial
			// Read right after the window pass, so it counts window walls only.
			this.fT_Nb_baie = this._parois.Count;
			this.fT_ipmax = this.fT_Nb_baie + 5;
			this.m_affecte_parois_projet();
			foreach (var l_paroi in this._parois)
			{
				l_paroi.m_Init_Paroi();
			}
		}

		/// <summary>
		/// One-time group setup: initialises opaque walls and bridges, builds the walls, sums
		/// nominal ventilation flow, leakage, night ventilation share and daylight area, then sets
		/// volume, inertia, opening constants and the usage-based table values.
		/// </summary>
		public void m_INIT_GROUPE()
		{
			/* initialisatio  des parois */
			foreach (var l_paroi_opaque in this._paroisOpaques)
			{
				l_paroi_opaque.m_Init();
			}

			foreach (var l_lineaire in this._lineaires)
			{
				l_lineaire.m_Init();
			}


			this.m_Init_commun();


			this.fi_Chmoy_28j = 0;
			this.fi_Frmoy_28j = 0;
			this.fT_Em_Count = this._emissions.Count; //les émetteurs sont chargés lors de la première version, donc le count est correct.

			// Nominal flow by system: system 1 uses specified flows times a coefficient; otherwise
			// each type adds its own flow, and types 7 and 8 each add 2 * Agr_v once, however many
			// such ventilations exist.
			this.fT_Qnomtot = 0.0;
			{
				bool l_simple_flux_statique_calcul_deja_affecte = false;
				bool l_simple_flux_hygro_calcul_deja_affecte = false;
				/* initialisation  des ventilations */
				foreach (var l_ventilation in this._ventilations)
				{
					l_ventilation.fT_Usage = this.fT_Usage;
					l_ventilation.ft_Hz = this.ft_Hz;
					l_ventilation.m_Init();

					if (l_ventilation.systeme_ventilation == 1)
					{
						if (this.fT_Usage < 3)
							this.fT_Qnomtot = this.fT_Qnomtot + Math.Max(l_ventilation.ft_QvaRepspec_conv, l_ventilation.ft_QvaSouspec_conv) * l_ventilation.ft_crdb_conv;
						else
							this.fT_Qnomtot = this.fT_Qnomtot + Math.Max(l_ventilation.fT_QvaRepSpec_Occ_conv, l_ventilation.fT_QvaSouSpec_Occ_conv) * l_ventilation.ft_crdb_conv;
					}
					else
					{
						switch (l_ventilation.Type_ventilation)
						{
							case 1:
								this.fT_Qnomtot = this.fT_Qnomtot + l_ventilation.QvaNomRep_occ;
								break;
							case 2:
							case 4:
								this.fT_Qnomtot = this.fT_Qnomtot + l_ventilation.QvaNomSou_occ;
								break;
							case 3:
								this.fT_Qnomtot = this.fT_Qnomtot + l_ventilation.QvaNomSou_mini;
								break;
							case 5:
							case 6:
								this.fT_Qnomtot = this.fT_Qnomtot + l_ventilation.QvRep_base;
								break;
							case 7:
								if (l_simple_flux_statique_calcul_deja_affecte == false)
								{
									this.fT_Qnomtot = this.fT_Qnomtot + 2 * l_ventilation.Agr_v;
									l_simple_flux_statique_calcul_deja_affecte = true;
								}
								break;
							case 8:
								if (l_simple_flux_hygro_calcul_deja_affecte == false)
								{
									this.fT_Qnomtot = this.fT_Qnomtot + 2 * l_ventilation.Agr_v;
									l_simple_flux_hygro_calcul_deja_affecte = true;
								}
								break;
						}
					}

				}

				this.fT_b_equiv = 0;
				this.fT_Meagr = 0;

				foreach (var l_ventilation in this._ventilations)
				{
					this.fT_Q4pa_gr = this.fT_Q4pa_gr + l_ventilation.fT_Q4pa_v * fT_ATbat_groupe * l_ventilation.Agr_v / this._donnees.AGr;
					this.fT_Meagr = this.fT_Meagr + l_ventilation.fT_Meagr_v * l_ventilation.Agr_v;
					// Area-weighted share of night ventilation, e.g. two ventilations at 0.4 and
					// 0, each on half of AGr, give 0.2.
					this.fT_b_equiv = this.fT_b_equiv + l_ventilation.b_equiv_v * l_ventilation.Agr_v / this._donnees.AGr;
				}

				/* initialisation  des eclairages */
				this.fT_Aeclnat = 0;
				foreach (var l_eclairage in this._eclairages)
				{
					l_eclairage.fT_Usage = this.fT_Usage;
					// Usages below 3 force the lighting power share to NoyauConstantes.Pecl_res
					// before the lighting init.
					if (this.fT_Usage < 3)
						l_eclairage.Pecl = NoyauConstantes.Pecl_res;
					l_eclairage.m_init_eclairage();

					if (l_eclairage.Acces_E_N == 1)
						this.fT_Aeclnat = this.fT_Aeclnat + l_eclairage.Part_Surfacique_Ecl * this._donnees.AGr;
				}

				this.fT_Vol = 3 * this._donnees.AGr;

				// Inertia classes 1 to 5 give a fixed per-area capacity times 1000 and an exchange
				// area; class 6 takes both from the input record. Any other class leaves the
				// previous values.
				switch (this._donnees.classeInertie)
				{
					case 1:
						this.fT_Cm = 80 * this._donnees.AGr * 1000;
						this.fT_Am = 2.5 * this._donnees.AGr;
						break;
					case 2:
						this.fT_Cm = 110 * this._donnees.AGr * 1000;
						this.fT_Am = 2.5 * this._donnees.AGr;
						break;
					case 3:
						this.fT_Cm = 165 * this._donnees.AGr * 1000;
						this.fT_Am = 2.5 * this._donnees.AGr;
						break;
					case 4:
						this.fT_Cm = 260 * this._donnees.AGr * 1000;
						this.fT_Am = 3 * this._donnees.AGr;
						break;
					case 5:
						this.fT_Cm = 370 * this._donnees.AGr * 1000;
						this.fT_Am = 3.5 * this._donnees.AGr;
						break;
					case 6:
						this.fT_Cm = this._donnees.Cm * this._donnees.AGr * 1000;
						this.fT_Am = this._donnees.Am * this._donnees.AGr;
						break;
				}
				// Sequential inertia: classes 0 and 1 reuse fT_Cm, 2 to 4 use fixed values and 5
				// the input record.
				switch (this._donnees.classeInertie_seq)
				{
					case 0:
						this.fT_Cms = this.fT_Cm;
						break;
					case 1:
						this.fT_Cms = this.fT_Cm;
						break;
					case 2:
						this.fT_Cms = 250 * this._donnees.AGr * 1000;
						break;
					case 3:
						this.fT_Cms = 500 * this._donnees.AGr * 1000;
						break;
					case 4:
						this.fT_Cms = 850 * this._donnees.AGr * 1000;
						break;
					case 5:
						this.fT_Cms = this._donnees.Cms * this._donnees.AGr * 1000;
						break;
				}

				// Row 14 of the usage table picks the opening constant and row 15 the maximum
				// opening percent; usage 2 overrides the constant from fT_Ind_TE.
				switch (NoyauConstantes.Usage_type[14, fT_Usage])
				{
					case 0:
						this.fT_ctnt = 0.001;
						break;
					case 1:
						this.fT_ctnt = 0.01;
						break;
				}

				if (fT_Usage == 2 && fT_Ind_TE == 0)
					this.fT_ctnt = 0.001;
				else
				if (fT_Usage == 2 && fT_Ind_TE == 1)
					this.fT_ctnt = 0.01;
				this.fT_Rouvmax = NoyauConstantes.Usage_type[15, fT_Usage] / 100.0;
				this.fI_Tic_ThE = 20;
			}
		}
		/// <summary>
		/// Replaces the wall list with one wall per window carrying the window's own values.
		/// </summary>
		public void m_affecte_Baies_du_projet()
		{
			this._parois = new NoyauParoisListe();
			foreach (var l_baie_p in this._baies)
			{
				var l_paroi = new NoyauParoi();
				l_paroi.Psi = this.Psi;
				l_paroi.Gamma = this.Gamma;
				l_paroi.Qer = this.Qer;
				this._parois.Add(l_paroi);
				CopyBaie(ref l_paroi, l_baie_p);
			}
		}

		/// <summary>
		/// Winter reference: the same copy, then type 3 walls take the first two reference solar
		/// and light values, and type 4 walls use Sw_1 for both states.
		/// </summary>
		public void m_affecte_Baies_valeurs_reference_Cepref()
		{
			this._parois = new NoyauParoisListe();
			foreach (var l_baie_p in this._baies)
			{
				var l_paroi = new NoyauParoi();
				l_paroi.Psi = this.Psi;
				l_paroi.Gamma = this.Gamma;
				l_paroi.Qer = this.Qer;
				this._parois.Add(l_paroi);
				CopyBaie(ref l_paroi, l_baie_p);
				if (l_paroi.fT_Ityp == 3)
				{
					l_paroi.Sw_1 = l_baie_p.Sw_1_ref;
					l_paroi.Sw_2 = l_baie_p.Sw_2_ref;
					l_paroi.Tl_1 = l_baie_p.Tl_1_ref;
					l_paroi.Tl_2 = l_baie_p.Tl_2_ref;
				}
				else
				{
					l_paroi.Sw_1 = l_baie_p.Sw_1;
					l_paroi.Sw_2 = l_baie_p.Sw_1;
				}
			}
		}

		/// <summary>
		/// Summer reference: type 3 walls take the third reference values for both states and keep
		/// their masking angles; type 4 walls take only the third solar value.
		/// </summary>
		private void m_affecte_Baies_valeurs_reference_Ticref()
		{
			this._parois = new NoyauParoisListe();
			foreach (var l_baie_p in this._baies)
			{
				var l_paroi = new NoyauParoi();
				l_paroi.Psi = this.Psi;
				l_paroi.Gamma = this.Gamma;
				l_paroi.Qer = this.Qer;
				this._parois.Add(l_paroi);
				CopyBaie(ref l_paroi, l_baie_p);
				if (l_paroi.fT_Ityp == 3)
				{
					l_paroi.Sw_1 = l_baie_p.Sw_3_ref;
					l_paroi.Sw_2 = l_baie_p.Sw_3_ref;
					l_paroi.Tl_1 = l_baie_p.Tl_3_ref;
					l_paroi.Tl_2 = l_baie_p.Tl_3_ref;
					l_paroi.Angleml = l_baie_p.Angleml;
					l_paroi.Anglemph = l_baie_p.Anglemph;
				}
				else
				{
					l_paroi.Sw_2 = l_baie_p.Sw_3_ref;
					l_paroi.Sw_1 = l_baie_p.Sw_3_ref;
				}
			}
		}

		/// <summary>
		/// Copies geometry, solar, light, masking and U values into the wall; reference window type
		/// 5 becomes wall type 4 and every other type becomes 3.
		/// </summary>
		private void CopyBaie(ref NoyauParoi clone, NoyauBaieProjet baie)
		{
			clone.name = baie.name;
			clone.Aparoi = baie.Aparoi;
			clone.ori = baie.ori;
			clone.Sw_1 = baie.Sw_1;
			clone.Tl_1 = baie.Tl_1;
			clone.Sw_2 = baie.Sw_2;
			clone.Tl_2 = baie.Tl_2;
			clone.Anglemph = baie.Anglemph;
			clone.Angleml = baie.Angleml;
			clone.IBR = baie.IBR;
			clone.Ori_masque_oph = baie.Ori_masque_oph;
			clone.fT_Up_1 = baie.U;
			clone.U = baie.U;
			clone.fT_Up_2 = baie.U;
			if (baie.Type_baie_ref == 5)
				clone.fT_Ityp = 4;
			else
				clone.fT_Ityp = 3;
		}

		/// <summary>
		/// Root search on f between AXX and BXX that mixes interpolation and bisection: each pass
		/// keeps a bracket [BXX, c] with a sign change, BXX as the best estimate, and falls back to
		/// halving when the interpolated step is poor. On exit BXX holds the root and Maxfn the
		/// number of evaluations; IER is 129 when the evaluation limit is hit and 130 when the ends
		/// do not bracket a root.
		/// </summary>
		private void ZBRENF(double EPS, int NSIG, ref double AXX, ref double BXX, ref int Maxfn, ref int IER)
		{

			double a;
			double b;
			double c = 0;
			double fc;
			double d;
			double e;
			double p;
			double q;
			double r;
			double s;
			double m;
			double sf;
			double tol;
			int eps_calcul_char_relance;
			double XXAC;
			bool DELSGNL = false;
			bool GOTO_440 = false;
			bool GOTO_625 = false;
			bool IU3 = false;
			bool IU4 = false;
			bool IU5 = false;
			bool PAS_DE_CHANGEMENT_SIGNE = false;
			double EE = 0.0;
			double E = 0.5;
			double EPSSTRIDEDROITE = 1.0;
			double ITER_EPS = 3.0;
			double BASE_EPS = 10.0;
			double EPS_relatif;
			IER = 0;
			// Relative tolerance 10^-NSIG, so NSIG 2 gives 0.01.
			EPS_relatif = Math.Pow(BASE_EPS, -NSIG);
			eps_calcul_char_relance = 2;
			XXAC = AXX;
			a = f(XXAC);
			XXAC = BXX;
			b = f(XXAC);

			// Same sign at both ends: no iteration runs and IER becomes 130.
			if (a * b > EE)
				PAS_DE_CHANGEMENT_SIGNE = true;

			if (!PAS_DE_CHANGEMENT_SIGNE)
			{
				do
				{
					c = AXX;
					fc = a;
					d = BXX - c;
					e = d;
					do
					{
						// Swap so that BXX is the end with the smaller residual.
						if (Math.Abs(fc) < Math.Abs(b))
						{
							AXX = BXX;
							BXX = c;
							c = AXX;
							a = b;
							b = fc;
							fc = a;
						}
						if (Math.Abs(BXX) > 0.1)
							tol = (int)(EPS_relatif * Math.Abs(BXX));
						else
							tol = (int)(EPS_relatif * 0.1);
						// Half the bracket, signed toward c.
						m = (c - BXX) * E;
						GOTO_440 = false;
						IU3 = false;
						IU4 = false;
						IU5 = false;
						// Converged when the residual is within EPS or the bracket is within tol.
						if (Math.Abs(b) <= EPS)
							GOTO_440 = true;
						if (Math.Abs(c - BXX) <= tol)
							GOTO_440 = true;
						if (eps_calcul_char_relance >= Maxfn)
							IU3 = true;
						if (Math.Abs(e) < tol)
							IU4 = true;
						if (Math.Abs(a) <= Math.Abs(b))
							IU4 = true;

						// Interpolate: a secant step when only two points are known (AXX equals
						// c), inverse quadratic otherwise.
						if (!GOTO_440 && !IU3 && !IU4)
						{
							p = b / a;
							if (AXX == c)
							{
								s = (c - BXX) * p;
								q = EPSSTRIDEDROITE - p;
							}
							else
							{
								q = a / fc;
								r = b / fc;
								sf = r - EPSSTRIDEDROITE;

								s = p * ((c - BXX) * q * (q - r) - (BXX - AXX) * sf);
								q = (q - EPSSTRIDEDROITE) * sf * (p - EPSSTRIDEDROITE);
							}
							if (s > EE)
								q = -q;
							if (s < EE)
								s = -s;
							p = e;
							e = d;
							IU5 = false;
							// Reject the step if it reaches past three quarters of the bracket or
							// exceeds half the step before last; bisection is used instead.
							if (s + s >= ITER_EPS * m * q)
								IU4 = true;
							if (s + s >= Math.Abs(p * q))
								IU4 = true;
							d = s / q;
							IU5 = true;
						}
						if (IU4)
						{
							e = m;
							d = e;
						}
						if (IU5 || IU4)
						{
							AXX = BXX;
							a = b;
							s = d;
							// Steps shorter than half of tol are stretched to that length toward
							// c.
							if (Math.Abs(s) <= E * tol)
							{
								if (m >= 0)
									s = Math.Abs(E * tol);
								else
									s = -Math.Abs(E * tol);
							}
							BXX = BXX + s;
							XXAC = BXX;
							b = f(XXAC);
							eps_calcul_char_relance = eps_calcul_char_relance + 1;

							GOTO_625 = false;
							DELSGNL = false;
							// If the new point has the same sign as c, the outer loop restarts the
							// bracket from the previous point; otherwise the inner loop continues.
							if (b * fc > EE)
							{
								DELSGNL = false;
								GOTO_625 = true;
							}
						}
					} while (!GOTO_625 && !GOTO_440 && !IU3);
				} while (!DELSGNL && !GOTO_440 && !IU3);
			}
			if (GOTO_440)
			{
				AXX = c;
				Maxfn = eps_calcul_char_relance;
			}
			if (IU3)
			{
				IER = 129;
				AXX = c;
				Maxfn = eps_calcul_char_relance;
			}
			if (PAS_DE_CHANGEMENT_SIGNE)
			{
				IER = 130;
				Maxfn = eps_calcul_char_relance;
			}
		}

		/// <summary>
		/// Gap between the power line and the power brought by summer window and night ventilation
		/// at air temperature X; it is zero where ventilation alone holds the group at X.
		/// </summary>
		private double f(double X)
		{
			return m_ThE_FL(X) - m_ThE_FPfroid(X);
		}

		/// <summary>
		/// Adds each emitter's spatial and time offsets, weighted by emission ratio, onto the
		/// heating and cooling set points. Without cold emitters the cooling point becomes 25 plus
		/// offsets when occupied, else 100; in summer it is always 100. Finally cooling is kept at
		/// least 0.001 above heating.
		/// </summary>
		public void m_Consigne_equivalente()
		{
			foreach (var l_emission in this._emissions)
			{
				this.fI_Tcc = this.fI_Tcc + (l_emission.fT_Dtvsch + l_emission.fT_Dtvtch) * l_emission.ratio_emission_ch;
				if (fT_Flag_Emetteur_froid)
					this.fI_Tcf = this.fI_Tcf + (l_emission.fT_Dtvsfr + l_emission.fT_Dtvtfr) * l_emission.ratio_emission_fr;
				else
					if (fI_Iocc == 1)
					this.fI_Tcf = 25 + (l_emission.fT_Dtvsfr + l_emission.fT_Dtvtfr) * l_emission.ratio_emission_fr;
				else
						this.fI_Tcf = 100;
				if (this.Parametres.Periode == PeriodeMeteo.Ete)
					this.fI_Tcf = 100;

			}
			if (this.fI_Tcf < this.fI_Tcc)
				this.fI_Tcf = this.fI_Tcc + 0.001;
		}

		/// <summary>
		/// Carries the end-of-step mass temperature and moisture into the next step's starting
		/// values; call after the step's last network solve and humidity balance.
		/// </summary>
		public void m_SAUVEGARDE_Conditions_Groupe_Pour_Pas_Suivant()
		{
			this.fI_Tmini = this.fI_TMFIN;
			this.fI_wiprev = this.fI_Wi;
		}

		/// <summary>
		/// Per-step accumulation: winter lighting power goes to output slot 5, each mass flow
		/// becomes m3/h with interior density and is added to the occupied or unoccupied sum by
		/// fI_Iocc, and the matching step counter is incremented.
		/// </summary>
		public void m_Calcul_Mensuelle_Groupe()
		{
			if (this.Parametres.Periode == PeriodeMeteo.Hiver)
			{
				NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat, fT_cle_Zone, 5, 0, fI_Ch_ecl_Gr);
			}
			/* Calcul des consommations */
			this.fI_QvdefEnt_moy_occ = this.fI_QvdefEnt_moy_occ + this.fI_Qmdefentr / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QvdefExt_moy_occ = this.fI_QvdefExt_moy_occ + this.fI_Qmdefextr / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QventEnt_moy_occ = this.fI_QventEnt_moy_occ + this.fI_Qmententr / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QventExt_moy_occ = this.fI_QventExt_moy_occ + this.fI_Qmentextr / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QvafenSou_moy_occ = this.fI_QvafenSou_moy_occ + this.fI_QmafenSou / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QvafenRep_moy_occ = this.fI_QvafenRep_moy_occ + this.fI_QmafenRep / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_QvaSou_moy_occ = this.fI_QvaSou_moy_occ + this.fI_QmaSou / this.Roair_int * 3600 * this.fI_Iocc;
			this.fI_Qvarep_moy_occ = this.fI_Qvarep_moy_occ + this.fI_QmaRep / this.Roair_int * 3600 * this.fI_Iocc;
			// Condensation flows are already volume flows and are added unchanged.
			this.fI_QvCondEnt_moy_occ = this.fI_QvCondEnt_moy_occ + this.fI_QvcondEnt * this.fI_Iocc;
			this.fI_QvCondExt_moy_occ = this.fI_QvCondExt_moy_occ + this.fI_QvcondExt * this.fI_Iocc;

			// Unoccupied sums use 1 - fI_Iocc, so with a 0 or 1 flag each step lands in exactly
			// one set.
			this.fI_QvdefEnt_moy_inoc = this.fI_QvdefEnt_moy_inoc + this.fI_Qmdefentr / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QvdefExt_moy_inoc = this.fI_QvdefExt_moy_inoc + this.fI_Qmdefextr / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QventEnt_moy_inoc = this.fI_QventEnt_moy_inoc + this.fI_Qmententr / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QventExt_moy_inoc = this.fI_QventExt_moy_inoc + this.fI_Qmentextr / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QvafenSou_moy_inoc = this.fI_QvafenSou_moy_inoc + this.fI_QmafenSou / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QvafenRep_moy_inoc = this.fI_QvafenRep_moy_inoc + this.fI_QmafenRep / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QvaSou_moy_inoc = this.fI_QvaSou_moy_inoc + this.fI_QmaSou / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_Qvarep_moy_inoc = this.fI_Qvarep_moy_inoc + this.fI_QmaRep / this.Roair_int * 3600 * (1 - this.fI_Iocc);
			this.fI_QvCondEnt_moy_inoc = this.fI_QvCondEnt_moy_inoc + this.fI_QvcondEnt * (1 - this.fI_Iocc);
			this.fI_QvCondExt_moy_inoc = this.fI_QvCondExt_moy_inoc + this.fI_QvcondExt * (1 - this.fI_Iocc);

			switch (this.fI_Iocc)
			{
				case 0:
					fI_Nb_inocc_an = fI_Nb_inocc_an + 1;
					break;
				case 1:
					fI_Nb_occ_an = fI_Nb_occ_an + 1;
					break;
			}
		}

		/// <summary>
		/// Turns the sums into means per occupied and per unoccupied step; it divides in place, so
		/// it must run once, after the last step.
		/// </summary>
		public void m_COMPILATION_Debits_moyens_Annuel_Groupe()
		{
			this.fI_QvdefEnt_moy_occ = this.fI_QvdefEnt_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvdefExt_moy_occ = this.fI_QvdefExt_moy_occ / this.fI_Nb_occ_an;
			this.fI_QventEnt_moy_occ = this.fI_QventEnt_moy_occ / this.fI_Nb_occ_an;
			this.fI_QventExt_moy_occ = this.fI_QventExt_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvafenSou_moy_occ = this.fI_QvafenSou_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvafenRep_moy_occ = this.fI_QvafenRep_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvaSou_moy_occ = this.fI_QvaSou_moy_occ / this.fI_Nb_occ_an;
			this.fI_Qvarep_moy_occ = this.fI_Qvarep_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvCondEnt_moy_occ = this.fI_QvCondEnt_moy_occ / this.fI_Nb_occ_an;
			this.fI_QvCondExt_moy_occ = this.fI_QvCondExt_moy_occ / this.fI_Nb_occ_an;

			this.fI_QvdefEnt_moy_inoc = this.fI_QvdefEnt_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvdefExt_moy_inoc = this.fI_QvdefExt_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QventEnt_moy_inoc = this.fI_QventEnt_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QventExt_moy_inoc = this.fI_QventExt_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvafenSou_moy_inoc = this.fI_QvafenSou_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvafenRep_moy_inoc = this.fI_QvafenRep_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvaSou_moy_inoc = this.fI_QvaSou_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_Qvarep_moy_inoc = this.fI_Qvarep_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvCondEnt_moy_inoc = this.fI_QvCondEnt_moy_inoc / this.fI_Nb_inocc_an;
			this.fI_QvCondExt_moy_inoc = this.fI_QvCondExt_moy_inoc / this.fI_Nb_inocc_an;
		}

		/// <summary>
		/// Need pass: picks system power from the line and set points, solves the network again so
		/// temperatures match that power, updates the 28-day season tracking, then splits the need
		/// across emitters.
		/// </summary>
		public void m_Calcule_Besoin_du_Groupe()
		{
			this.m_Calcule_besoin();                          //Appel du cacul du besoin au niveau groupe
			m_Calcule_Temperatures_RC_CALCTNET();                     //	Call m_CALCTNET
			m_periode_chaud_froid_28j();                         /*  Recuperation de la periode de chaud ou froid*/
			m_Calcule_Energie_requise_par_les_Emetteurs_avec_perte_au_dos();
		}

		/// <summary>
		/// Emitter pass: recirculated flow and fan power first, since the humidity balance reads
		/// fI_QmarecircBatt, then network loads, which read the latent power, then interior density
		/// from the new moisture.
		/// </summary>
		public void m_Calcule_bilan_hydrique_Energie_Emetteurs_du_Groupe()
		{

			m_Calcule_Debit_air_Conso_ventilateur_des_Emetteurs();  /* Calcul deb recircul emetteur et conso ventilateur et energie requise */
			m_calcule_Bilan_hydrique();   /* appel met a jour la composante eau humidite et plat et le  debit de masse de l air */
			m_Energie_requise_par_reseau();                  /* Calcul de l'energie requise par le reseau en charge a l'emetteur */
			this.Roair_int = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + this.fI_Wi) * (this.fI_Ti + 273.15));
		}

		//Cal_Consommation_ECS_Gr
		public void m_Calcule_ECS_du_Groupe(double fi_CECS, double fi_Qw, double ft_Az)
		{

			/* Calcul ECS */
			this.fi_CECS_gr = fi_CECS * 3600 * this._donnees.AGr / (ft_Az);
			// Both values are scaled by AGr over the step length ft_Az, and the first also by
			// 3600.
			this.fi_Qw_gr = fi_Qw * this._donnees.AGr / (ft_Az);

		}

		/// <summary>
		/// Per emitter: raises the heating generator's phase flag to 2 on a relaunch or to 1 when
		/// heat is requested, sends the heating load in kW to the heating network when the heating
		/// ratio is positive, and sends cooling loads for id_DAV 0 emitters.
		/// </summary>
		private void m_Energie_requise_par_reseau()
		{
			double l_ratio_emission;

			foreach (var l_emission in _emissions)
			{
				l_ratio_emission = l_emission.ratio_emission_ch;

				/*Emetteur a mettre à jour pour les émetteurs mixtes débit d'air chaud et PAC*/
				if (l_emission.Type_emetteur_ch > 0)
				{
					if (fi_Flag_relance_ch == 1)
					{
						// Math.Max only raises the flag, so a higher phase already set on that
						// generator is kept.
						l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch = Math.Max(2, l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch);
					}
					else
					{
						if (l_emission.fI_PsensCHAreq > 0)
						{
							l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch = Math.Max(1, l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch);
						}
						else
						{
							l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch = Math.Max(0, l_emission.ReseauEauEmetteur.fi_generation_ch.fI_flag_phase_max_ch);
						}
					}
					if (l_ratio_emission > 0.0)
						l_emission.ReseauEauEmetteur.m_Calcul_Pdis_emetteurs_ch(l_emission.fI_PsensCHAreq / 1000.0, l_emission.Type_emetteur_ch);
				}
				// Cooling loads go only to id_DAV 0 emitters with a cooling type and positive
				// ratio, with the latent power from the humidity balance, so that balance must run
				// first.
				if (l_emission.id_DAV == 0 && l_emission.Type_emetteur_fr > 0 && l_emission.ratio_emission_fr > 0)
					l_emission.ReseauEauEmetteur.m_Calcul_Pdis_emetteurs_fr(l_emission.fI_PsensREFreq / 1000.0, l_emission.fI_Platent / 1000.0, l_emission.Type_emetteur_fr);

			}
		}

		/// <summary>
		/// Need from the line: zero while the free temperature lies strictly between the set
		/// points, else the line's power at the heating point below or the cooling point above,
		/// e.g. A 1000, B -16000, Tin 16 and Tcc 19 give 3000 W. At exactly a set point the zero
		/// left by m_FLOCAL stays.
		/// </summary>
		private void m_Calcule_besoin()
		{
			if (this.fI_Tin > this.fI_Tcc && this.fI_Tin < this.fI_Tcf)
			{
				this.fI_Fsysc = 0;
			}
			else
			{
				if (this.fI_Tin < this.fI_Tcc)
					this.fI_Fsysc = (this.fI_Tcc * this.fI_AGROUPE + this.fI_BGROUPE);
				if (this.fI_Tin > this.fI_Tcf)
					this.fI_Fsysc = (this.fI_Tcf * this.fI_AGROUPE + this.fI_BGROUPE);
			}
			fI_Fsysc_b = fI_Fsysc;   //'besoin parfait pour calcul cep
			this.fI_Fsysc_f = 0;
			// Heating need always passes; cooling need passes only when a cold emitter exists.
			if (this.fI_Fsysc > 0)
			{
				this.fI_Fsysc_f = this.fI_Fsysc;
			}
			else
			{
				if (this.fI_Fsysc < 0)
				{
					if (fT_Flag_Emetteur_froid)//'s'il y a un emetteur froid alors l'etat est conserve
						this.fI_Fsysc_f = this.fI_Fsysc;
					else
						this.fI_Fsysc_f = 0;
				}
			}
		}

		/// <summary>
		/// Splits the need across emitters by emission ratio, scaled by the season flag, then adds
		/// back losses Xb to get required powers and group totals. Emitters with a zero ratio for
		/// the active direction keep their previous values. Each emitter's back loss goes to the
		/// building loss summary.
		/// </summary>
		private void m_Calcule_Energie_requise_par_les_Emetteurs_avec_perte_au_dos()
		{
			fI_EnRequis_ch = 0;
			fI_EnRequis_fr = 0;
			foreach (var l_emission in this._emissions)
			{
				if (this.fI_Fsysc_f < 0)
				{
					if (l_emission.ratio_emission_fr != 0)
					{
						l_emission.fI_PsensREF = Math.Abs(this.fI_Fsysc_f) * l_emission.ratio_emission_fr * this.FlagSaisonRefroidissement.ValeurAuPasDeTemps;
						l_emission.fI_PsensCHA = 0;
					}
				}
				else if (this.fI_Fsysc_f > 0)
				{
					if (l_emission.ratio_emission_ch != 0)
					{
						l_emission.fI_PsensCHA = Math.Abs(this.fI_Fsysc_f) * l_emission.ratio_emission_ch * this.FlagSaisonChauffe.ValeurAuPasDeTemps;
						l_emission.fI_PsensREF = 0;
					}
				}
				else
				{
					l_emission.fI_PsensREF = 0;
					l_emission.fI_PsensCHA = 0;
				}
				// Emitter type 7 gets no back loss.
				if (l_emission.Type_emetteur_ch == 7)
					l_emission.Xb = 0;

				if (this.fI_Fsysc_f < 0)
				{
					if (l_emission.ratio_emission_fr != 0)
					{
						l_emission.fI_PsensREFreq = l_emission.fI_PsensREF + l_emission.fI_PsensREF * l_emission.Xb;
						l_emission.fI_PsensCHAreq = 0;
						fI_EnRequis_fr = fI_EnRequis_fr + l_emission.fI_PsensREFreq;
					}
				}
				else if (fI_Fsysc_f > 0)
				{
					if (l_emission.ratio_emission_ch != 0)
					{
						l_emission.fI_PsensCHAreq = l_emission.fI_PsensCHA + l_emission.fI_PsensCHA * l_emission.Xb;
						l_emission.fI_PsensREFreq = 0;
						fI_EnRequis_ch = fI_EnRequis_ch + l_emission.fI_PsensCHAreq;
					}
				}
				else
				{
					l_emission.fI_PsensREFreq = 0;
					l_emission.fI_PsensCHAreq = 0;
					l_emission.fI_PsensREF = 0;
					l_emission.fI_PsensCHA = 0;
				}
				// Summer zeroing runs inside the loop and also clears the group need, so later
				// emitters fall into the no-need branch.
				if (this.Parametres.Periode == PeriodeMeteo.Ete)
				{
					this.fI_Fsysc_f = 0;
					this.fI_Fsysc_b = 0;
					this.fI_Fsysc = 0;
					l_emission.fI_PsensREFreq = 0;
					l_emission.fI_PsensCHAreq = 0;
					l_emission.fI_PsensREF = 0;
					l_emission.fI_PsensCHA = 0;

					fI_EnRequis_fr = 0;
					fI_EnRequis_ch = 0;
				}
				NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_perte_totale_gene, l_emission.fI_PsensREF * l_emission.Xb + l_emission.fI_PsensCHA * l_emission.Xb);
			}
			// Hour counts use the need left after any summer zeroing.
			this.m_cumul_heure_fonctionnement_chaud_froid_emetteurs();
		}

		/// <summary>
		/// For id_DAV 0 emitters: recirculated flow through the coil, either from the cooling power
		/// and coil temperature gap or a fixed 15 m3/h per m2 of share, then scaled by the fan
		/// management factor in the matching season, with fan power accumulated. Other emitters get
		/// no fan power.
		/// </summary>
		public void m_Calcule_Debit_air_Conso_ventilateur_des_Emetteurs()
		{
			double l_Gest_VENT = 0;      //'Gi 0 toujours en Fonc, 1 defonc si pas demande
			double l_air_dens;  //'APPEL R0  {kg/m3}
			double l_ratio_gest_ventilateur;   /*Geste_VENT*/
			double l_conso_ventil_emetteur = 0;  /*pour ecs vapeur eau*/
			fI_FthRecup_ventilateur = 0;
			fI_Pventil = 0;
			l_air_dens = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + fI_wiprev) * (fI_Ti + 273.15));


			foreach (var l_emission in _emissions)
			{
				if (l_emission.id_DAV == 0)
				{
					if (this.fI_Fsysc_f < 0)
					{
						if (l_emission.ratio_emission_fr != 0 && fT_Flag_Emetteur_froid)
						{
							if (l_emission.TypeRegulation_fr == 0)
							{
								// Regulation 0: the flow that carries the cooling power across the
								// gap between air and coil temperature, e.g. 2000 W with Ti 26 and
								// coil 12 gives 2000 / (CpAir * 14).
								l_emission.fI_QmarecircBatt = Math.Abs(l_emission.fI_PsensREF / (NoyauConstantes.CpAir * (fI_Ti - l_emission.fI_Tsat_fr)));
							}
							else if (l_emission.TypeRegulation_fr == 1)
							{
								l_emission.fI_QmarecircBatt = _donnees.AGr * l_emission.ratio_emission_fr * 15.0 * l_air_dens / 3600.0;
								// Regulation 1: the flow is fixed, and the coil temperature is set
								// so that flow times CpAir times the gap equals the power.
								l_emission.fI_Tsat_fr = fI_Ti - l_emission.fI_PsensREF / (l_emission.fI_QmarecircBatt * NoyauConstantes.CpAir);
							}
						}
						else
						{
							l_emission.fI_QmarecircBatt = 0;
						}
					}
					else if (this.fI_Fsysc_f > 0)
					{
						if (l_emission.ratio_emission_ch != 0 && fT_Flag_Emetteur_chaud)
						{
							l_emission.fI_QmarecircBatt = _donnees.AGr * l_emission.ratio_emission_ch * 15.0 * l_air_dens / 3600.0;
						}
						else
						{
							l_emission.fI_QmarecircBatt = 0;
						}
					}
					else
					{
						l_emission.fI_QmarecircBatt = 0;
					}
					// Fan management: 0 off, 1 always on, 2 on unless there is no need and no
					// occupancy, 3 at half in that same on case.
					switch (l_emission.Type_Gest_Ventilateur)
					{
						case 0: l_Gest_VENT = 0; break;
						case 1: l_Gest_VENT = 1; break;
						case 2:
							if (fI_Fsysc_f == 0 && fI_Iocc == 0)
								l_Gest_VENT = 0;
							else
								l_Gest_VENT = 1;
							break;
						case 3:
							if (fI_Fsysc_f == 0 && fI_Iocc == 0)
								l_Gest_VENT = 0;
							else
								l_Gest_VENT = 0.5;
							break;
					}

					l_ratio_gest_ventilateur = l_Gest_VENT;

					// Dual emitters run in either season, single ones only in theirs; outside the
					// season flow and fan power are not scaled here.
					if (l_emission.Type_emetteur_fr > 0 && l_emission.Type_emetteur_ch > 0)
					{
						if (FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1 || FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
						{
							l_emission.fI_Pventil = l_emission.fT_ventilateur_PUIS * l_ratio_gest_ventilateur;
							l_emission.fI_QmarecircBatt = l_emission.fI_QmarecircBatt * l_ratio_gest_ventilateur;
							fI_Pventil = fI_Pventil + l_emission.fI_Pventil;
						}
					}
					else
						if (l_emission.Type_emetteur_ch > 0)
					{
						if (FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
						{
							l_emission.fI_Pventil = l_emission.fT_ventilateur_PUIS * l_ratio_gest_ventilateur;
							l_emission.fI_QmarecircBatt = l_emission.fI_QmarecircBatt * l_ratio_gest_ventilateur;
							fI_Pventil = fI_Pventil + l_emission.fI_Pventil;
						}
					}
					else
							if (l_emission.Type_emetteur_fr > 0)
					{
						if (FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
						{
							l_emission.fI_Pventil = l_emission.fT_ventilateur_PUIS * l_ratio_gest_ventilateur;
							l_emission.fI_QmarecircBatt = l_emission.fI_QmarecircBatt * l_ratio_gest_ventilateur;
							fI_Pventil = fI_Pventil + l_emission.fI_Pventil;
						}
					}
					if (this.Parametres.Periode == PeriodeMeteo.Ete)
					{
						l_emission.fI_Pventil = 0;
						fI_Pventil = 0;
					}
					else
					{
						// Recovered fan heat from the running group fan total.
						l_conso_ventil_emetteur = fI_Pventil * NoyauConstantes.emetteur_Ratio_ventilateur;
					}
					if (this.Parametres.Periode == PeriodeMeteo.Hiver)
						l_emission.m_Calcul_Mensuelle_Emission_aux();

				}
				else
				{
					l_emission.fI_Pventil = 0;
					l_conso_ventil_emetteur = fI_Pventil * NoyauConstantes.emetteur_Ratio_ventilateur;
				}
				// Written on every pass, so the last emitter's pass decides the value left after
				// the loop.
				this.fI_FthRecup_ventilateur = l_conso_ventil_emetteur;
			}
		}

		/// <summary>
		/// Adds the season flag to the heating or cooling hour count when the matching need exists
		/// and that emitter kind is present.
		/// </summary>
		public void m_cumul_heure_fonctionnement_chaud_froid_emetteurs()
		{
			if (this.fI_Fsysc_f < 0 && this.fT_Flag_Emetteur_froid)
				this.fI_Nbh_fr = this.fI_Nbh_fr + this.FlagSaisonRefroidissement.ValeurAuPasDeTemps;

			if (this.fI_Fsysc_f > 0 && this.fT_Flag_Emetteur_chaud)
				this.fI_Nbh_ch = this.fI_Nbh_ch + this.FlagSaisonChauffe.ValeurAuPasDeTemps;
		}

		/// <summary>
		/// Per emitter: init, zone keys, fan power and management aligned, temperature offsets from
		/// input or tables, the cooling or heating part disabled when its type is 0, and network
		/// loss coefficients. Then the group flags come from the counts, and coil temperatures are
		/// set.
		/// </summary>
		public void m_INIT_Emetteur(double t_H)
		{
			foreach (var l_emission in _emissions)
			{
				l_emission.m_INIT_Emetteur();
			}

			int l_compt_chaud = 0;
			int l_compt_froid = 0;
			foreach (var l_emission in _emissions)
			{
				l_emission.fT_cle_Zone = fT_cle_Zone;
				l_emission.fT_cle_bat = fT_cle_bat;

				// Fan power and management are tied: management 0 zeroes the power, and zero power
				// forces management 0.
				if (l_emission.Type_Gest_Ventilateur == 0)
					l_emission.fT_ventilateur_PUIS = 0;

				if (l_emission.fT_ventilateur_PUIS == 0)
					l_emission.Type_Gest_Ventilateur = 0;


				switch (l_emission.classe_variation_spatiale_ch)
				{
					case 0:
						l_emission.fT_Dtvsch = l_emission.Dtvsch;
						break;
					case 1:
						// Table rows by class 1 to 3, columns by room height starting at 1.
						l_emission.fT_Dtvsch = NoyauConstantes.DT_spatiale_ch[0, l_emission.hauteur_locaux - 1];
						break;
					case 2:
						l_emission.fT_Dtvsch = NoyauConstantes.DT_spatiale_ch[1, l_emission.hauteur_locaux - 1];
						break;
					case 3:
						l_emission.fT_Dtvsch = NoyauConstantes.DT_spatiale_ch[2, l_emission.hauteur_locaux - 1];
						break;
				}

				switch (l_emission.classe_variation_spatiale_fr)
				{
					case 0:
						l_emission.fT_Dtvsfr = l_emission.Dtvsfr;
						break;
					case 1:
						l_emission.fT_Dtvsfr = NoyauConstantes.DT_spatiale_fr[0, l_emission.hauteur_locaux - 1];
						break;
					case 2:
						l_emission.fT_Dtvsfr = NoyauConstantes.DT_spatiale_fr[1, l_emission.hauteur_locaux - 1];
						break;
					case 3:
						l_emission.fT_Dtvsfr = NoyauConstantes.DT_spatiale_fr[2, l_emission.hauteur_locaux - 1];
						break;
				}


				switch (l_emission.variation_temporelle_ch)
				{
					case 0:
						l_emission.fT_Dtvtch = l_emission.Dtvtch;
						break;
					case 1:
						l_emission.fT_Dtvtch = NoyauConstantes.DT_temporelle_ch[0];
						break;
					case 2:
						l_emission.fT_Dtvtch = NoyauConstantes.DT_temporelle_ch[1];
						break;
					// Time-variation class 3 keeps the input value like class 0; the cooling table
					// has no class 5 or 6.
					case 3:
						l_emission.fT_Dtvtch = l_emission.Dtvtch;
						break;
					case 4:
						l_emission.fT_Dtvtch = NoyauConstantes.DT_temporelle_ch[3];
						break;
					case 5:
						l_emission.fT_Dtvtch = NoyauConstantes.DT_temporelle_ch[4];
						break;
					case 6:
						l_emission.fT_Dtvtch = NoyauConstantes.DT_temporelle_ch[5];
						break;
				}

				switch (l_emission.variation_temporelle_fr)
				{
					case 0:
						l_emission.fT_Dtvtfr = l_emission.Dtvtfr;
						break;
					case 1:
						l_emission.fT_Dtvtfr = NoyauConstantes.DT_temporelle_fr[0];
						break;
					case 2:
						l_emission.fT_Dtvtfr = NoyauConstantes.DT_temporelle_fr[1];
						break;
					case 3:
						l_emission.fT_Dtvtfr = l_emission.Dtvtfr;
						break;
					case 4:
						l_emission.fT_Dtvtfr = NoyauConstantes.DT_temporelle_fr[2];
						break;
				}

				// An emitter without a cooling type counts as heating-only and loses its cooling
				// offsets and ratio; the heating case mirrors this.
				if (l_emission.Type_emetteur_fr == 0)
				{
					l_emission.fT_Dtvtfr = 0;
					l_emission.fT_Dtvsfr = 0;
					l_emission.ratio_emission_fr = 0;
					l_compt_chaud++;
				}

				if (l_emission.Type_emetteur_ch == 0)
				{
					l_emission.fT_Dtvtch = 0;
					l_emission.fT_Dtvsch = 0;
					l_emission.ratio_emission_ch = 0;
					l_compt_froid++;
				}

				if (l_emission.Type_emetteur_fr > 0
					&& l_emission.ReseauEauEmetteur.Sans_Pertes_fr == 0)
				{
					// Loss coefficient column: 0 for usages below 3, otherwise 1 or 2 by
					// Grand_volume.
					if (this.fT_Usage < 3)
						l_emission.ReseauEauEmetteur.fI_Ares_fr = NoyauConstantes.Ares_fr[l_emission.ReseauEauEmetteur.Type_reseau_distribution_fr - 1, 0];
					else if (l_emission.ReseauEauEmetteur.Grand_volume == 0)
						l_emission.ReseauEauEmetteur.fI_Ares_fr = NoyauConstantes.Ares_fr[l_emission.ReseauEauEmetteur.Type_reseau_distribution_fr - 1, 1];
					else
						l_emission.ReseauEauEmetteur.fI_Ares_fr = NoyauConstantes.Ares_fr[l_emission.ReseauEauEmetteur.Type_reseau_distribution_fr - 1, 2];
				}

				// Resolved offsets replace the input offsets, so a later call with class 0 reuses
				// them.
				l_emission.Dtvsch = l_emission.fT_Dtvsch;
				l_emission.Dtvtch = l_emission.fT_Dtvtch;
				l_emission.Dtvsfr = l_emission.fT_Dtvsfr;
				l_emission.Dtvtfr = l_emission.fT_Dtvtfr;
			}



			// All emitters heating-only disables cooling, all cooling-only disables heating; with
			// no emitters both counts equal zero and both flags become false.
			if (l_compt_chaud == _emissions.Count)
			{
				this.fT_Flag_Emetteur_froid = false;
				fT_Flag_Presence_Emetteur_froid = false;
			}
			else
			{
				this.fT_Flag_Emetteur_froid = true;
				fT_Flag_Presence_Emetteur_froid = true;
			}

			if (l_compt_froid == _emissions.Count)
			{
				this.fT_Flag_Emetteur_chaud = false;
				fT_Flag_Presence_Emetteur_chaud = false;
			}
			else
			{
				this.fT_Flag_Emetteur_chaud = true;
				fT_Flag_Presence_Emetteur_chaud = true;
			}

			foreach (var l_emission in _emissions)
			{

				// Cooling coil temperature: regulation 0 reads the distribution temperature table
				// plus 2; regulation 1 leaves it to the flow calculation, and without cooling it
				// is set to 40.
				if (l_emission.ratio_emission_fr != 0 && fT_Flag_Emetteur_froid)
				{
					if (l_emission.TypeRegulation_fr == 0)
					{
						if (l_emission.ReseauEauEmetteur.Sans_Pertes_fr == 0)
							l_emission.fI_Tsat_fr = NoyauConstantes.Temp_distrib_fr[l_emission.ReseauEauEmetteur.Temp_distribution_fr - 1, 0] + 2;
						else
							l_emission.fI_Tsat_fr = NoyauConstantes.Temp_distrib_fr[0, 0] + 2;
					}
				}
				else
				{
					l_emission.fI_Tsat_fr = 40;
				}

				if (l_emission.Type_emetteur_ch > 0
					&& l_emission.ReseauEauEmetteur.Sans_Pertes_ch == 0)
				{
					if (this.fT_Usage < 3)
						l_emission.ReseauEauEmetteur.fI_Ares_ch = NoyauConstantes.Ares[l_emission.ReseauEauEmetteur.Type_reseau_distribution_ch - 1, 0];
					else if (l_emission.ReseauEauEmetteur.Grand_volume == 0)
						l_emission.ReseauEauEmetteur.fI_Ares_ch = NoyauConstantes.Ares[l_emission.ReseauEauEmetteur.Type_reseau_distribution_ch - 1, 1];
					else
						l_emission.ReseauEauEmetteur.fI_Ares_ch = NoyauConstantes.Ares[l_emission.ReseauEauEmetteur.Type_reseau_distribution_ch - 1, 2];
				}
			}
		}

		/// <summary>
		/// At step zero, sizes heating and cooling networks for id_DAV 0 emitters with losses, from
		/// the nominal powers.
		/// </summary>
		private void m_Init_Reseau_Emetteur_ch()
		{
			foreach (var l_emission in _emissions)
			{
				if (l_emission.id_DAV == 0)
				{
					if (l_emission.Type_emetteur_ch > 0
						&& l_emission.ReseauEauEmetteur.Sans_Pertes_ch == 0)
						l_emission.ReseauEauEmetteur.m_Calcul_UL_Pcirc_ch(
							l_emission.Type_emetteur_ch,
							l_emission.ratio_emission_ch,
							_donnees.AGr,
							fT_Pnc,
							fT_Usage);

					if (l_emission.Type_emetteur_fr > 0
						&& l_emission.ReseauEauEmetteur.Sans_Pertes_fr == 0)
						l_emission.ReseauEauEmetteur.m_Calcul_UL_Pcirc_fr(
							l_emission.Type_emetteur_fr,
							l_emission.ratio_emission_fr,
							_donnees.AGr,
							fT_Pnf,
							fT_Usage);
				}
			}
		}

		/// <summary>
		/// Season tracking: sums the day's positive and negative needs, stores the day at hour 24,
		/// averages the stored days at hour 1, and sets the in-progress flags: during days 1 to 28
		/// by zone code, later when the mean per m2 exceeds the thresholds.
		/// </summary>
		public void m_periode_chaud_froid_28j()
		{
			if (HeureDuJour.ValeurDirecte == 1)
			{
				tmp_jour_ch = 0;
				tmp_jour_fr = 0;
			}
			if (fI_Fsysc_f > 0)
				tmp_jour_ch = tmp_jour_ch + fI_Fsysc_f;

			if (fI_Fsysc_f < 0)
				tmp_jour_fr = tmp_jour_fr - fI_Fsysc_f;
			if (HeureDuJour.ValeurDirecte == 24)
			{
				// Days 1 to 28 fill their own slot; from day 29 the buffer shifts left so slot 27
				// always holds the newest day.
				if (JourDeLAnnee.ValeurDirecte <= 28)
				{
					fi_besointmp_ch[JourDeLAnnee.ValeurDirecte - 1] = tmp_jour_ch;
					fi_besointmp_fr[JourDeLAnnee.ValeurDirecte - 1] = tmp_jour_fr;
				}
				else
				{
					for (int i = 0; i < 27; i++)
					{
						fi_besointmp_ch[i] = fi_besointmp_ch[i + 1];
						fi_besointmp_fr[i] = fi_besointmp_fr[i + 1];
					}
					fi_besointmp_ch[27] = tmp_jour_ch;
					fi_besointmp_fr[27] = tmp_jour_fr;
				}
			}
			if (HeureDuJour.ValeurDirecte == 1)
			{
				fi_Chmoy_28j = 0;
				fi_Frmoy_28j = 0;

				// Mean hourly need over 28 days, e.g. a steady 48000 Wh per day gives 28 * 48000 /
				// 24 / 28 = 2000 W.
				for (int i = 0; i < 28; i++)
				{
					fi_Chmoy_28j = fi_Chmoy_28j + fi_besointmp_ch[i] / 24 / 28;
					fi_Frmoy_28j = fi_Frmoy_28j + fi_besointmp_fr[i] / 24 / 28;
				}
			}
			if (JourDeLAnnee.ValeurDirecte <= 28)
			{

				switch (Parametres.ZoneClimatique)
				{
					case "GUY":
					case "REU":
					case "GUA":
					case "MAR":
						this.FlagSaisonRefroidissementEnCours.ValeurDirecte = 1;
						break;
					default:
						this.FlagSaisonChauffeEnCours.ValeurDirecte = 1;
						break;
				}
			}
			else
			{
				// Both flags can be set in the same step.
				if (fi_Chmoy_28j / _donnees.AGr > NoyauConstantes.Valeur_seuil_ch)
				{
					this.FlagSaisonChauffeEnCours.ValeurDirecte = 1;
				}

				if (fi_Frmoy_28j / _donnees.AGr > NoyauConstantes.Valeur_seuil_fr)
				{
					this.FlagSaisonRefroidissementEnCours.ValeurDirecte = 1;
				}
			}
		}


		/// <summary>
		/// Summer free-running solve: open area first, then the root search between 0 and 50 °C for
		/// the air temperature where ventilation matches the power line, then a final network solve
		/// with that ventilation power as system power.
		/// </summary>
		private void m_ThE_calcul_Qv_ete()
		{
			this.m_ThE_calcul_Rouvete_Aouvete();
			int ITER_MAX;
			int IER;
			double X0 = 0;
			double F0 = 50;
			ITER_MAX = 100;
			double CONV = 0.01;
			int nb_bits_mantisse = 2;
			IER = 1;
			this.ZBRENF(CONV, nb_bits_mantisse, ref X0, ref F0, ref ITER_MAX, ref IER);

			// F0 holds the root on return.
			fI_Ti = F0;
			double l_Q = m_ThE_FPfroid(F0);

			// Ventilation power becomes the system power, so the final solve gives temperatures
			// with windows open.
			this.fI_Fsysc = l_Q;
			this.fI_Fsysr = 0;
			this.m_Calcule_Temperatures_RC_CALCTNET();
		}

		/// <summary>
		/// Window flow in m3/h: 1800 times open area times opening ratio times the square root of
		/// fT_ctnt plus 0.0035 * Httf * temperature gap, e.g. area 2, ratio 1, ctnt 0.01, Httf 2
		/// and a 5 K gap give 1800 * 2 * 0.212 ≈ 764.
		/// </summary>
		private void m_ThE_calcul_Qv_ouvete(double X)
		{
			fI_Qv_ouvete = 1800 * fI_Aouvete * fI_Rouvete * Math.Pow(fT_ctnt + 0.0035 * _donnees.Httf * Math.Abs(this.TemperatureExterieur.ValeurDirecte - X), (0.5));
		}

		/// <summary>
		/// Night ventilation ratio ramps from 0 at 20 °C to 1 at 24 °C, e.g. 22 gives 0.5, and
		/// applies only for local hours 23 to 8 and when the input flow is nonzero.
		/// </summary>
		private void m_ThE_calcul_Qv_survete(double X)
		{
			if (X <= 20)
				this.fI_Rsurvete = 0;
			if (X >= 24)
				this.fI_Rsurvete = 1;
			if (X > 20 && X < 24)
				this.fI_Rsurvete = (X - 20) / 4;
			if (_donnees.Qv_survetedis != 0)
			{
				if (HeureLocaleDuJour.ValeurDirecte > 22 || HeureLocaleDuJour.ValeurDirecte <= 8)
				{
					this.fi_Qv_survete = fI_Rsurvete * _donnees.Qv_survetedis;
				}
				else
				{
					this.fI_Rsurvete = 0;
					this.fi_Qv_survete = 0;
				}
			}
			else
			{
				this.fI_Rsurvete = 0;
				this.fi_Qv_survete = 0;
			}
		}

		/// <summary>
		/// Open area for the step: ratio from the previous operative temperature. For the listed
		/// usages each window's area times its IBR table coefficient for the time band (up to 5, 6
		/// to 7, 8 to 18, after 18) times the maximum opening; other usages use coefficient 1 when
		/// occupied, and the input area with ratio 1 when not.
		/// </summary>
		private void m_ThE_calcul_Rouvete_Aouvete()
		{
			int i;
			fI_Aouvete = 0;
			if (this.fI_TOP_prev < 20)
				this.fI_Rouvete = 0;
			else
				if (this.fI_TOP_prev > 24)
				this.fI_Rouvete = 1;
			else
				this.fI_Rouvete = (this.fI_TOP_prev - 20) / 4;

			switch (fT_Usage)
			{
				case 1:
				case 2:
				case 3:
				case 5:
				case 6:
				case 8:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
				case 23:
				case 24:
				case 25:
					// Windows are the first fT_Nb_baie walls, as built by m_Init_commun.
					for (i = 0; i < this.fT_Nb_baie; i++)
					{
						if (this.HeureDuJour.ValeurDirecte <= 5)
						{
							this.fi_cpr = NoyauConstantes.Cpr[_parois[i].IBR - 1, 0];
						}
						else
						if (5 < this.HeureDuJour.ValeurDirecte && this.HeureDuJour.ValeurDirecte <= 7)
						{
							this.fi_cpr = NoyauConstantes.Cpr[_parois[i].IBR - 1, 1];
						}
						else
							if (7 < this.HeureDuJour.ValeurDirecte && this.HeureDuJour.ValeurDirecte <= 18)
						{
							this.fi_cpr = NoyauConstantes.Cpr[_parois[i].IBR - 1, 2];
						}
						else
								if (18 < this.HeureDuJour.ValeurDirecte)
						{
							this.fi_cpr = NoyauConstantes.Cpr[_parois[i].IBR - 1, 0];
						}
						fI_Aouvete = fI_Aouvete + this.fi_cpr * fT_Rouvmax * _parois[i].Aparoi;
					}
					break;
				default:
					if (fI_Iocc == 1)
					{
						this.fi_cpr = 1;
						for (i = 0; i < fT_Nb_baie; i++)
						{
							fI_Aouvete = fI_Aouvete + this.fi_cpr * fT_Rouvmax * _parois[i].Aparoi;
						}
					}
					else
					{
						this.fi_cpr = 0;
						this.fI_Rouvete = 1;
						this.fI_Aouvete = _donnees.Aouvete;
					}

					break;

			}

		}








		/// <summary>
		/// Summer comfort update, only when Ind_CE1_CE2 is 1: free-running solve, operative
		/// temperature lowered by fi_dti, peak tracking, then state saved; otherwise the value is
		/// 9999.
		/// </summary>
		public void m_THE_Calcul_Tic_du_Groupe()
		{ //  on module le consigne de chauffage mais on a pas assez de donnees de carac machines pour en deduire le statut occupé ou non.
			//donc on ne peut que suppose puis sur une qqsconque valeur on identifie le fait qu'il s'agit du statut occupe comme etant le dp de chauffage a 7am (statut de debut de journée!)
			if (_donnees.Ind_CE1_CE2 == 1)
			{//'Mise a jour du Tic de chaque groupe
				this.m_ThE_calcul_Qv_ete();//         'Determination deb instant +temp pour trouver debit equiv
				this.fI_TOP = this.fI_TOP - this.fi_dti;
				this.m_ThE_Determine_Tic_groupe();
				m_SAUVEGARDE_Conditions_Groupe_Pour_Pas_Suivant();

			}
			else
			{
				this.fI_Tic_ThE = 9999;
			}
		}

		/// <summary>
		/// Summer initial conditions: rebuilds the walls, starts the mass at 26 °C with no heat
		/// recovery and computes fi_dti.
		/// </summary>
		public void m_THE_Condition_initiale()
		{
			this.m_Init_commun();


			this.fI_Tmini = 26;
			this.fI_FthRecup = 0;
			this.m_THE_Dti();
		}

		/// <summary>
		/// Drop from the sequential gap: giave from sequential capacity over total losses, beta
		/// from the mass conductance, and the result 0.75 times the gap times one minus the
		/// square-root ratio. With beta 0 the ratio is 1 and the drop is 0.
		/// </summary>
		public void m_THE_Dti()
		{
			// 'calcul du tau_1 de debut de decroissance du saut de temperature op-air si vent// debit= debit du local + equivalent qmair...si flag=1
			double giave = 0.278 * (fT_Cms / 1000) / Math.Max(0.0001, fT_Rc_H);
			double beta = 1 / (1 + 1 / (fT_RC_Hgms) * fT_Rc_H);
			fi_dti = 0.75 * Parametres.EcartSequentiel * (1 - Math.Pow((1 + 0.000476 * giave * giave * (1 - beta) * (1 - beta)) / (1 + 0.000476 * giave * giave), 0.5));
		}

		/// <summary>
		/// Power the line needs to hold air temperature X, in float precision.
		/// </summary>
		private float m_ThE_FL(double X)
		{
			return (float)(this.fI_AGROUPE * X + this.fI_BGROUPE);
		}

		/// <summary>
		/// Sets window and night flows at X, keeps the larger, converts it to mass with outdoor
		/// density and returns the heat it brings: positive when outdoor air is warmer than X.
		/// </summary>
		private float m_ThE_FPfroid(double X)
		{
			m_ThE_calcul_Qv_ouvete(X);
			m_ThE_calcul_Qv_survete(X);
			fI_Qv_ete = Math.Max(fI_Qv_ouvete, fi_Qv_survete);
			double l_air_dens = NoyauConstantes.Patm / (NoyauConstantes.Rv * (NoyauConstantes.DeltaG + this.HumiditeSpecifique.ValeurDirecte) * (this.TemperatureExterieur.ValeurDirecte + 273.15));
			fI_Qma_ete = fI_Qv_ete * l_air_dens / 3600;

			return (float)(fI_Qma_ete * NoyauConstantes.CpAir * (this.TemperatureExterieur.ValeurDirecte - X));
		}


		/// <summary>
		/// Resets the group for reuse: sums, flows and network terms to zero, then the
		/// constructor's starting state; empties the wall list and clears lighting, emitter and
		/// ventilation items while keeping them in their lists. Window, opaque wall and bridge
		/// lists are left as they are.
		/// </summary>
		public void Clear()
		{
			this.fT_Flag_Emetteur_froid = true;
			this.fT_Flag_Emetteur_chaud = true;
			this.fT_Flag_Presence_Emetteur_chaud = false;
			this.fT_Flag_Presence_Emetteur_froid = false;
			this.fT_cle_Zone = 0;
			this.fT_cle_bat = 0;
			this.fT_Nb_baie = 0;
			this.fT_ipmax = 0;
			this.fT_p_Agr = 0;
			this.fT_Cm = 0;
			this.fT_Am = 0;
			this.fT_Cms = 0;
			this.fT_Aeclnat = 0;
			this.fT_Qnomtot = 0;
			this.fT_ctnt = 0;
			this.fT_Rouvmax = 0;
			this.fT_Vol = 0;
			this.fT_Em_Count = 0;
			this.fT_Usage = 0;
			this.ft_Hz = 0;
			this.fT_Rc_H = 0;
			this.fT_Ind_TE = 0;
			this.fT_Pnf = 0;
			this.fT_Pnc = 0;
			this.fi_QvaSouffle = 0;
			this.fi_QvaRepris = 0;
			this.fi_QvaSouffle_mini = 0;
			this.fi_QvaSouffle_mini_inoc = 0;
			this.fi_QvaSouffle_maxi = 0;
			this.fi_QvaRepris_mini = 0;
			this.fi_QvaRepris_mini_inoc = 0;
			this.fi_QvaRepris_maxi = 0;
			this.fI_AppSens = 0;
			this.fI_Applat = 0;
			this.fI_Iocc = 0;
			this.fI_IEcl = 0;
			this.fI_Ticc = 0;
			this.fI_Ticf = 0;
			this.fI_Tcc = 0;
			this.fI_Tcf = 0;
			this.fI_Tarecu = 0;
			this.fI_Warecu = 0;
			this.fI_Qmarecu = 0;
			this.fI_Tasou = 0;
			this.fI_Wasou = 0;
			this.fI_QmaSou = 0;
			this.fI_QmaParext = 0;
			this.fI_Qmdefentr = 0;
			this.fI_Qmdefextr = 0;
			this.fI_Qmententr = 0;
			this.fI_Qmentextr = 0;
			this.fI_QmafenSou = 0;
			this.fI_QmafenRep = 0;
			this.fI_QmCondalg = 0;
			this.fI_Qvcondalg = 0;
			this.fI_QvcondExt = 0;
			this.fI_QvcondEnt = 0;
			this.fI_QvfenSou = 0;
			this.fi_dti = 0;
			this.Roair_int = 0;
			this.Roair_ext = 0;
			this.fI_QvdefEnt_moy_occ = 0;
			this.fI_QvdefExt_moy_occ = 0;
			this.fI_QventEnt_moy_occ = 0;
			this.fI_QventExt_moy_occ = 0;
			this.fI_QvafenSou_moy_occ = 0;
			this.fI_QvafenRep_moy_occ = 0;
			this.fI_QvaSou_moy_occ = 0;
			this.fI_Qvarep_moy_occ = 0;
			this.fI_QvCondEnt_moy_occ = 0;
			this.fI_QvCondExt_moy_occ = 0;
			this.fI_QvdefEnt_moy_inoc = 0;
			this.fI_QvdefExt_moy_inoc = 0;
			this.fI_QventEnt_moy_inoc = 0;
			this.fI_QventExt_moy_inoc = 0;
			this.fI_QvafenSou_moy_inoc = 0;
			this.fI_QvafenRep_moy_inoc = 0;
			this.fI_QvaSou_moy_inoc = 0;
			this.fI_Qvarep_moy_inoc = 0;
			this.fI_QvCondEnt_moy_inoc = 0;
			this.fI_QvCondExt_moy_inoc = 0;
			this.fI_AGROUPE = 0;
			this.fI_BGROUPE = 0;
			this.fi_Qw_gr = 0;
			this.fi_CECS_gr = 0;
			this.fI_QmaRep = 0;
			this.fI_plat = 0;
			this.fI_Fsysc = 0;
			this.fI_Fsysr = 0;
			this.fI_Fsysc_b = 0;
			this.fI_Fsysc_f = 0;
			this.fI_EnRequis_ch = 0;
			this.fI_EnRequis_fr = 0;
			this.fI_Einat_gr = 0;
			this.fI_Fintc = 0;
			this.fI_Fintr = 0;
			this.fI_TMFIN = 0;
			this.fI_TOP = 0;
			this.fI_Ti = 0;
			this.fI_Wi = 0;
			this.fI_Tic_ThE = 0;
			this.fI_Ch_ecl_Gr = 0;
			this.fI_Nbh_ch = 0;
			this.fI_Nbh_fr = 0;
			this.fI_Pventil = 0;
			this.fI_pib = 0;
			this.fi_Chmoy_28j = 0;
			this.fi_Frmoy_28j = 0;
			this.fi_Flag_relance_ch = 0;
			this.tmp_jour_ch = 0;
			this.tmp_jour_fr = 0;
			this.fI_FthRecup = 0;
			this.fI_FthRecup_ventilateur = 0;
			this.fI_Aouvete = 0;
			this.fI_Rouvete = 0;
			this.fI_TOP_prev = 0;
			this.fI_Qv_ouvete = 0;
			this.fI_Rsurvete = 0;
			this.fi_Qv_survete = 0;
			this.fI_Qv_ete = 0;
			this.fI_Qma_ete = 0;
			this.fi_cpr = 0;
			this.fT_RC_Htl = 0;
			this.fT_RC_Hth = 0;
			this.fT_Apinterne_groupe = 0;
			this.fT_RC_hrs = 0;
			this.fT_RC_his = 0;
			this.fT_RC_Hgis = 0;
			this.fT_RC_Hgms = 0;
			this.fT_RC_Hgem = 0;
			this.fT_RC_Ptop = 0;
			this.fT_RC_Prm = 0;
			this.fT_RC_Prmd = 0;
			this.fT_RC_Prsd = 0;
			this.fI_Hgei = 0;
			this.fI_Hges = 0;
			this.fI_Tmini = 0;
			this.fI_wiprev = 0;
			this.fI_Tin = 0;
			this.fI_Tic = 0;
			this.fI_Prs = 0;
			this.fI_Fsl = 0;
			this.fI_Fsh = 0;
			this.fI_Fsd = 0;
			this.fI_Fsvl = 0;
			this.fI_PWint = 0;
			this.fI_FeclC = 0;
			this.fI_FeclR = 0;
			this.fI_Teieq = 0;
			this.fI_Weieq = 0;
			this.fI_Qmaeieq = 0;
			this.fI_TM = 0;
			this.fI_TS = 0;
			this.fI_TRM = 0;
			this.fI_Nb_occ_an = 0;
			this.fI_Nb_inocc_an = 0;
			this.ft_FreeFile = 0;
			this.fT_cle_Zone = 0;
			this.fT_Nb_baie = 0;
			this.fT_ipmax = 0;
			this.fT_p_Agr = 0;
			this.fT_Cm = 0;
			this.fT_Cms = 0;
			this.fT_Am = 0;
			this.fT_Vol = 0;
			this.fT_Aeclnat = 0;
			this.fT_RC_Htl = 0;
			this.fT_RC_Hth = 0;
			this.fT_Apinterne_groupe = 0;
			this.fT_RC_hrs = 0;
			this.fT_RC_his = 0;
			this.fT_RC_Hgis = 0;
			this.fT_RC_Hgms = 0;
			this.fT_RC_Hgem = 0;
			this.fT_RC_Ptop = 0;
			this.fT_RC_Prm = 0;
			this.fT_RC_Prmd = 0;
			this.fT_RC_Prsd = 0;
			this.fT_Rc_H = 0;
			// Writes into the input record, not only into this object.
			this._donnees.TypeGroupe = 0;
			this.fI_AppSens = 0;
			this.fI_Applat = 0;
			this.fI_Tarecu = 0;
			this.fI_Warecu = 0;
			this.fI_Qmarecu = 0;
			this.fI_Tasou = 0;
			this.fI_Wasou = 0;
			this.fI_QmaSou = 0;
			this.fI_QmaParext = 0;
			this.fI_FthRecup = 0;
			this.fI_FthRecup_ventilateur = 0;
			this.fI_Fsysc = 0;
			this.fI_Fsysc_f = 0;
			this.fI_Fsysc_b = 0;
			this.fI_Fsysr = 0;
			this.fI_QmaRep = 0;
			// This block restores the starting temperatures and moisture over the zeros set above.
			this.fI_Ti = 18;
			this.fI_Wi = 0.01;
			this.fI_Tin = 18;
			this.fI_TMFIN = 18;
			this.fI_TM = 18; //temperature moyenne des parois pour le pas precedent
			this.fI_TS = 18;		//temperature des surfaces  pour le pas precedent
			this.fI_TRM = 18;		//temperature radiante moyenne des parois pour le pas precedent
			this.fI_Ti = 18;
			this.fI_Wi = 0.01;
			this.fI_Tcc = 0; /* température de consigne froid pour la zone */
			this.fI_Tcf = 0;
			this.fI_Teieq = 18;
			this.fI_Weieq = 0.01;
			this.fI_Tmini = 18;
			this.fI_wiprev = 0.01;
			this.fI_Hgei = 0;
			this.fI_Hges = 0;
			this.fI_Prs = 0;
			this.fI_Fsl = 0;
			this.fI_Fsh = 0;
			this.fI_Fsd = 0;
			this.fI_Fsvl = 0;
			this.fI_Fintc = 0;
			this.fI_Fintr = 0;
			this.fI_AGROUPE = 0;
			this.fI_BGROUPE = 0;
			this.fI_PWint = 0;
			this.fI_Qmaeieq = 0;
			this.fI_Iocc = 0;       /*pour calcul Tin si egal a 0 */
			this.fI_Einat_gr = 0;    /* einat du groupe que corrige Tin */
			this.fI_IEcl = 0;       /*pour calcul Tin si egal a 0 */
			this.fI_Ch_ecl_Gr = 0;   /* puissance électrique pour l'eclairage du groupe */
			this.fI_FeclC = 0;
			this.fI_FeclR = 0;
			this.fI_Nb_occ_an = 0;/* Nb d annees d'occupation */
			this.fI_Nb_inocc_an = 0;/* Nb d annees d'inoccupation des locauux */
			this.fI_Nbh_ch = 0;  /* Nb d heures de fonctionnement en chauffage */
			this.fI_Nbh_fr = 0;  /* Nb d heures de fonctionnement en refroidissement */
			this.fI_QvdefEnt_moy_occ = 0;
			this.fI_QvdefExt_moy_occ = 0;
			this.fI_QventEnt_moy_occ = 0;
			this.fI_QventExt_moy_occ = 0;
			this.fI_QvafenSou_moy_occ = 0;
			this.fI_QvafenRep_moy_occ = 0;
			this.fI_QvaSou_moy_occ = 0;
			this.fI_Qvarep_moy_occ = 0;
			this.fI_QvCondEnt_moy_occ = 0;
			this.fI_QvCondExt_moy_occ = 0;
			this.fI_QvdefEnt_moy_inoc = 0;
			this.fI_QvdefExt_moy_inoc = 0;
			this.fI_QventEnt_moy_inoc = 0;
			this.fI_QventExt_moy_inoc = 0;
			this.fI_QvafenSou_moy_inoc = 0;
			this.fI_QvafenRep_moy_inoc = 0;
			this.fI_QvaSou_moy_inoc = 0;
			this.fI_Qvarep_moy_inoc = 0;
			this.fI_QvCondEnt_moy_inoc = 0;
			this.fI_QvCondExt_moy_inoc = 0;

			// Season history cleared so the next run refills the 28-day buffer from day 1.
			for (int i = 0; i < 28; i++)
			{
				this.fi_besointmp_ch[i] = 0;
				this.fi_besointmp_fr[i] = 0;
			}

			//liste des composants

			_parois.Clear();
			foreach (var item in _eclairages)
			{
				item.Clear();
			}
			foreach (var item in _emissions)
			{
				item.Clear();
			}
			foreach (var item in _ventilations)
			{
				item.Clear();
			}

		}

	}
}
