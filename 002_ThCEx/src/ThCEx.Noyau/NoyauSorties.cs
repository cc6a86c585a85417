/*
 * Accumulates per-building energy results in a single shared instance and turns them into per-SHON
 * indicators. m_Init sizes every array for the building, zone, group and generator counts, and
 * picks the maximum-consumption table from the project date and climate zone. During the
 * simulation, the Add_ methods sum kWh into these arrays; the Watt variants divide by 1000 first.
 * Afterwards, Calcul_C_Cep, Conversion_co2, Calcul_Cep_max and Calcul_Cep_p write their ratios
 * into c_THCEX, and the getters read them back. Rempli_SHON must fill every building first,
 * because the ratios divide by c_SHON.
 */
using System;
using System.Collections.Generic;
using ThCEx.Resultats;
using System.Linq;

namespace ThCEx.Noyau
{
    public class NoyauSorties
    {
        /// <summary>
        /// nbnrj sizes the energy dimension and nbposte the use dimension of the output arrays.
        /// Energy index 0..6 matches the ids 1..7 of Get_name_energie minus one.
        /// </summary>
        public const int nbnrj = 7;
        const int nbposte = 7; // hors solaire

        /// <summary>
        /// These six fields are column indices into c_THCEX and are set in the constructor.
        /// nb_THCEX is the column count.
        /// </summary>
        public int C;
        public int CEP;
        public int Co2;
        public int CEP_p;
        public int CEP_MAX;
        public int nb_THCEX;

        private int bat;
        private int nbZone;

        /// <summary>
        /// pour les appels répétés
        /// </summary>
        private bool deja_calcule = false;

        /// <summary>
        /// système de coordination      
        /// </summary>
        public int synt_requis_ecs;
        public int synt_requis_ch;
        public int synt_requis_fr;
        public int synt_perte_totale_gene;
        public int synt_conso_ch;
        public int synt_conso_fr;
        public int synt_conso_ecs;       
        public int synt_conso_aux_generation;
        public int synt_conso_aux_dist_ecs;
        public int synt_conso_aux_dist_ch;
        public int synt_conso_aux_dist_fr;       
        public int synt_conso_aux_autres;
        public int synt_conso_vent_locaux;
        public int synt_conso_vent_centraux;        
        public int Synt_solaire_energie_ecs;        
        public int synt_solaire_energie_ch;        
        /// <summary>
        /// Slots 16 and 17 hold the required ECS and heating energy summed through Add_synthese
        /// until m_solaire_taux_couverture replaces them with coverage percentages.
        /// </summary>
        public int Synt_Taux_couverture_solaire_ecs;
        public int Synt_Taux_couverture_solaire_ch;
        public int Synt_Taux_couverture_solaire_ch_ecs;
        /// <summary>
        /// Width of c_Synthese: one column per index above.
        /// </summary>
        public int nbsynthese;

        /// <summary>
        /// Rows are buildings, columns are the C, CEP, Co2, CEP_p and CEP_MAX indices.
        /// </summary>
        public double[,] c_THCEX;
        /// <summary>
        /// Primary-energy factors indexed by energy. Index 0 is electricity, as id 1 in
        /// Get_name_energie, through index 6 for other energies.
        /// </summary>
        public double[] c_CEP;
        private double[] c_CEP_MAX;
        /// <summary>
        /// kWh per building, use and energy. It always equals the sum over zones of c_Sorties_Zone
        /// when values come in through Add_KiloWatt_zone or Add_Watt_zone.
        /// </summary>
        private double[,,] c_Sorties;
        private double[,,,] c_Sorties_Zone;
        private double[] c_SHON;
        private double[,,] c_Sorties_EP;
        private double[,] c_co2;
        private string[] c_NomBatiment;
        private double[,] c_Synthese;
        /// <summary>
        /// Energy per building, use and energy column 1..7. Column 0 holds the running total of all
        /// energies for that use.
        /// </summary>
        private double[,,] c_Sorties_Generation_EF_CH;
        public bool[] Flag_ALERTE;

        /// <summary>
        /// Column 0 is the yearly total; columns 1..12 are months.
        /// </summary>
        private double[,] c_EX_Pertes_Recuperees_Mensuelle;
        private double[,] c_EX_UBAT_AI;
        private double[,] c_EX_SURFACE_AI;
        /// <summary>
        /// Zone row 0 aggregates all zones and zone z is stored at row z + 1. Use p is stored at
        /// column p + 1, and column 0 of row 0 is the grand total.
        /// </summary>
        private double[,,] c_EX_Energies_requises_Z;

        /// <summary>
        /// Day counters per building, driven by the matching flags through the Add_D_ and
        /// Add_periode_ methods.
        /// </summary>
        public double[] fi_D_chauffe_bat;
        public double[] fi_D_refroid;
        public bool[] fi_Flag_D_ch_bat;
        public bool[] fi_Flag_D_fr;


        public double[] fi_D_chauffe_Generation;
        public bool[] fi_Flag_D_Generation_ch;



        /// <summary>
        /// biomasse du chauffage ecs et refroidissement
        /// </summary>
        private bool[] AUTRES2005_usage; //par defaut AUTRES2005_bm

        /// <summary>
        /// Percentage filled per building by m_solaire_taux_couverture and read by Get_biomasse.
        /// </summary>
        private double[] Autre_biomasse;


        /// <summary>
        /// Private, so instances come only from InstancePartagee.
        /// </summary>
        private NoyauSorties()
        {
            C = 0;
            CEP = 1;
            Co2 = 2;
            CEP_p = 3;
            CEP_MAX = 4;
            nb_THCEX = 5;

            c_CEP = new double[nbposte];
            // Coefficients primaires
            c_CEP[0] = 2.58;                /* Coefficient primaire electrique     */
            c_CEP[1] = 1.00;                /* Coefficient primaire Gaz            */
            c_CEP[2] = 1.00;                /* Coefficient primaire Fioul          */
            c_CEP[3] = 2.58;                /* Coefficient primaire solaire        */
            c_CEP[4] = 1.00;                /* Coefficient primaire reseau chaleur */
            c_CEP[5] = 0.6;                 /* Coefficient primaire bois           */
            c_CEP[6] = 1.00;                /* Coefficient primaire autres energies*/

            // All zeros until m_Init selects a table for a recognised climate zone.
            c_CEP_MAX = new double[nbposte];

            // Données du système de coordination 
            synt_requis_ecs = 0;
            synt_requis_ch = 1;
            synt_requis_fr = 2;
            synt_perte_totale_gene = 3;
            synt_conso_ch = 4;
            synt_conso_fr = 5;
            synt_conso_ecs = 6;          
            synt_conso_aux_generation = 7;
            synt_conso_aux_dist_ecs = 8;
            synt_conso_aux_dist_ch = 9;
            synt_conso_aux_dist_fr = 10;           
            synt_conso_aux_autres = 11;
            synt_conso_vent_locaux = 12;
            synt_conso_vent_centraux = 13;           
            Synt_solaire_energie_ecs = 14;           
            synt_solaire_energie_ch = 15;           
            Synt_Taux_couverture_solaire_ecs = 16;
            Synt_Taux_couverture_solaire_ch = 17;
            Synt_Taux_couverture_solaire_ch_ecs = 18;
            nbsynthese = 19;

            // Indexed [use, energy] in Conversion_co2. Every use row holds the same factor per
            // energy column, for example 180 for energy 0 and 0 for energy 6.
            c_co2 = new double[nbposte, 7];
            c_co2[1, 0] = 180;
            c_co2[1, 1] = 40;
            c_co2[1, 2] = 40;
            c_co2[1, 3] = 40;
            c_co2[1, 4] = 40;
            c_co2[1, 5] = 100;
            c_co2[1, 6] = 0;
            c_co2[2, 0] = 180;
            c_co2[2, 1] = 40;
            c_co2[2, 2] = 40;
            c_co2[2, 3] = 40;
            c_co2[2, 4] = 40;
            c_co2[2, 5] = 100;
            c_co2[2, 6] = 0;
            c_co2[5, 0] = 180;
            c_co2[5, 1] = 40;
            c_co2[5, 2] = 40;
            c_co2[5, 3] = 40;
            c_co2[5, 4] = 40;
            c_co2[5, 5] = 100;
            c_co2[5, 6] = 0;
            c_co2[4, 0] = 180;
            c_co2[4, 1] = 40;
            c_co2[4, 2] = 40;
            c_co2[4, 3] = 40;
            c_co2[4, 4] = 40;
            c_co2[4, 5] = 100;
            c_co2[4, 6] = 0;
            c_co2[0, 0] = 180;
            c_co2[0, 1] = 40;
            c_co2[0, 2] = 40;
            c_co2[0, 3] = 40;
            c_co2[0, 4] = 40;
            c_co2[0, 5] = 100;
            c_co2[0, 6] = 0;
            c_co2[3, 0] = 180; // on réutilise la valeur de l'electrique
            c_co2[3, 1] = 40;
            c_co2[3, 2] = 40;
            c_co2[3, 3] = 40;
            c_co2[3, 4] = 40;
            c_co2[3, 5] = 100;
            c_co2[3, 6] = 0;
            c_co2[6, 0] = 180; // on réutilise la valeur de l'electrique
            c_co2[6, 1] = 40;
            c_co2[6, 2] = 40;
            c_co2[6, 3] = 40;
            c_co2[6, 4] = 40;
            c_co2[6, 5] = 100;
            c_co2[6, 6] = 0;

            // Fourteen flags, set through m_Flag_ALERTE with a 1-based index.
            Flag_ALERTE = new bool[14];
        }

        #region "Variables"
        private static NoyauSorties _instance;
        /// <summary>
        /// Built on first access. Every caller then shares the same arrays until DetruireInstance.
        /// </summary>
        public static NoyauSorties InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NoyauSorties();
                }
                return _instance;
            }
        }
        /// <summary>
        /// The next access to InstancePartagee builds a fresh object with constructor defaults, so
        /// m_Init must run again before any Add_ call.
        /// </summary>
        public static void DetruireInstance()
        {
            _instance = null;
        }

        /// <summary>
        /// Takes 1-based energy ids. Any other id returns an empty string.
        /// </summary>
        public string Get_name_energie(int id)
        {
            switch (id)
            {
                case 3: return "Fioul";
                case 2: return "Gaz";
                case 4: return "Solaire";
                case 5: return "Reseau_de_chaleur";
                case 6: return "Bois";
                case 1: return "Electrique";
                case 7: return "Autres_energies";
            }
            return "";

        }
        #endregion

        #region "Procedures"

        /// <summary>
        /// Reallocates every result array, which discards all previous sums, and clears
        /// deja_calcule so coverage rates are computed again. zoneClimatique must have at least two
        /// characters or Substring throws. An unrecognised prefix leaves c_CEP_MAX as it was
        /// before.
        /// </summary>
        internal void m_Init(int mbat, int mnbZone, int mnbGroupe, int mgene, int mcta, long dateProjet, string zoneClimatique)
        {
            deja_calcule = false;
            //Z	Poste	Energie	Cep
            c_Sorties = new double[mbat, nbposte, nbnrj];
            c_Sorties_Zone = new double[mbat, mnbZone, nbposte, nbnrj];
            c_Sorties_EP = new double[mbat, nbposte, nbnrj];
            c_Sorties_Generation_EF_CH = new double[mbat, nbposte, 8];

            //Variables
            c_THCEX = new double[mbat, nb_THCEX];
            AUTRES2005_usage = new bool[mbat];
            Autre_biomasse = new double[mbat];
            c_SHON = new double[mbat];
            c_NomBatiment = new string[mbat];

            bat = mbat;
            nbZone = mnbZone;

            c_Synthese = new double[mbat, nbsynthese];
            c_EX_Pertes_Recuperees_Mensuelle = new double[mbat, 13];
            c_EX_UBAT_AI = new double[mbat, 11];
            c_EX_SURFACE_AI = new double[mbat, 11];
            c_EX_Energies_requises_Z = new double[mbat, mnbZone + 1, 4];

            //Masque de saisie des consommations maximales admissibles

            if (dateProjet < 20100101)
            {
                // Only the first two characters count, so a zone code such as "H2b" uses the "H2"
                // row.
                switch (zoneClimatique.Substring(0, 2))
                {
                    case "H1":
                        c_CEP_MAX = new double[7] { 195, 130, 130, 130, 195, 130, 130 };
                        break;
                    case "H2":
                        c_CEP_MAX = new double[7] { 175, 110, 110, 110, 175, 110, 110 };
                        break;
                    case "H3":
                        c_CEP_MAX = new double[7] { 145, 80, 80, 80, 145, 80, 80 };
                        break;
                }
            }
            else
            {
                // From the threshold onward, only columns 0 and 4 are lower than in the earlier
                // table; the other columns keep the same values.
                switch (zoneClimatique.Substring(0, 2))
                {
                    case "H1":
                        c_CEP_MAX = new double[7] { 165, 130, 130, 130, 165, 130, 130 };
                        break;
                    case "H2":
                        c_CEP_MAX = new double[7] { 145, 110, 110, 110, 145, 110, 110 };
                        break;
                    case "H3":
                        c_CEP_MAX = new double[7] { 115, 80, 80, 80, 115, 80, 80 };
                        break;
                }
            }



            // + -> Chauffage
            //Variables
            fi_D_chauffe_bat = new double[mbat];
            fi_D_refroid = new double[mbat];
            fi_D_chauffe_Generation = new double[mgene];

            fi_Flag_D_ch_bat = new bool[mbat];
            fi_Flag_D_fr = new bool[mbat];
            fi_Flag_D_Generation_ch = new bool[mgene];

            BatimentUbats = new double[mbat];
            BatimentUbatsRef = new double[mbat];
            BatimentUbatsBase = new double[mbat];

            ZoneSurfacesUtiles = new double[mbat, mnbZone];
            ZoneHts = new double[mbat, mnbZone];
            ZoneHvsHorsPermeabilite = new double[mbat, mnbZone];
            ZoneHvsTotal = new double[mbat, mnbZone];

            // One generator array per entry; the list starts empty.
            ProductionsGenerateurs = new List<ThCExResultatsGenerateur[]>();


            //Tableaux des resultats aux pas de temps trimestriel:
            TicsGroupe = new double[mbat, mnbZone, mnbGroupe];

            grp_QvdefEnt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvdefExt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvdefEnt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];
            grp_QvdefExt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];

            grp_QventEnt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QventExt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QventEnt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];
            grp_QventExt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];

            grp_QvafenSou_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvafenRep_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvafenSou_moy_inoc = new double[mbat, mnbZone, mnbGroupe];
            grp_QvafenRep_moy_inoc = new double[mbat, mnbZone, mnbGroupe];

            grp_QvCondEnt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvCondExt_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvCondEnt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];
            grp_QvCondExt_moy_inoc = new double[mbat, mnbZone, mnbGroupe];

            grp_QvaSou_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_Qvarep_moy_occ = new double[mbat, mnbZone, mnbGroupe];
            grp_QvaSou_moy_inoc = new double[mbat, mnbZone, mnbGroupe];
            grp_Qvarep_moy_inoc = new double[mbat, mnbZone, mnbGroupe];

            // New double arrays already hold zero, so the loop's effect is to start each group's
            // TicsGroupe at 20 while the flow arrays stay at zero.
            for (int jb = 0; jb < mbat; jb++)
            {
                for (int jz = 0; jz < mnbZone; jz++)
                {
                    for (int jg = 0; jg < mnbGroupe; jg++)
                    {
                        TicsGroupe[jb, jz, jg] = 20;
                        grp_QvdefEnt_moy_occ[jb, jz, jg] = 0;
                        grp_QvdefExt_moy_occ[jb, jz, jg] = 0;
                        grp_QvdefEnt_moy_inoc[jb, jz, jg] = 0;
                        grp_QvdefExt_moy_inoc[jb, jz, jg] = 0;

                        grp_QventEnt_moy_occ[jb, jz, jg] = 0;
                        grp_QventExt_moy_occ[jb, jz, jg] = 0;
                        grp_QventEnt_moy_inoc[jb, jz, jg] = 0;
                        grp_QventExt_moy_inoc[jb, jz, jg] = 0; ;

                        grp_QvafenSou_moy_occ[jb, jz, jg] = 0;
                        grp_QvafenRep_moy_occ[jb, jz, jg] = 0;
                        grp_QvafenSou_moy_inoc[jb, jz, jg] = 0;
                        grp_QvafenRep_moy_inoc[jb, jz, jg] = 0;

                        grp_QvCondEnt_moy_occ[jb, jz, jg] = 0; ;
                        grp_QvCondExt_moy_occ[jb, jz, jg] = 0;
                        grp_QvCondEnt_moy_inoc[jb, jz, jg] = 0;
                        grp_QvCondExt_moy_inoc[jb, jz, jg] = 0;

                        grp_QvaSou_moy_occ[jb, jz, jg] = 0;
                        grp_Qvarep_moy_occ[jb, jz, jg] = 0;
                        grp_QvaSou_moy_inoc[jb, jz, jg] = 0;
                        grp_Qvarep_moy_inoc[jb, jz, jg] = 0;
                    }
                }
            }
        }
        #region "Tableaux des resultats aux pas de temps trimestriel"
        public double[] BatimentUbats { get; set; }
        public double[] BatimentUbatsRef { get; set; }
        public double[] BatimentUbatsBase { get; set; }

        public double[,] ZoneSurfacesUtiles { get; set; }
        public double[,] ZoneHts { get; set; }
        public double[,] ZoneHvsHorsPermeabilite { get; set; }
        public double[,] ZoneHvsTotal { get; set; }

        public List<ThCExResultatsGenerateur[]> ProductionsGenerateurs { get; set; }

        public double[,,] TicsGroupe { get; set; }

        public double[,,] grp_QvdefEnt_moy_occ { get; set; }
        public double[,,] grp_QvdefExt_moy_occ { get; set; }
        public double[,,] grp_QvdefEnt_moy_inoc { get; set; }
        public double[,,] grp_QvdefExt_moy_inoc { get; set; }

        public double[,,] grp_QventEnt_moy_occ { get; set; }
        public double[,,] grp_QventExt_moy_occ { get; set; }
        public double[,,] grp_QventEnt_moy_inoc { get; set; }
        public double[,,] grp_QventExt_moy_inoc { get; set; }

        public double[,,] grp_QvafenSou_moy_occ { get; set; }
        public double[,,] grp_QvafenRep_moy_occ { get; set; }
        public double[,,] grp_QvafenSou_moy_inoc { get; set; }
        public double[,,] grp_QvafenRep_moy_inoc { get; set; }

        public double[,,] grp_QvCondEnt_moy_occ { get; set; }
        public double[,,] grp_QvCondExt_moy_occ { get; set; }
        public double[,,] grp_QvCondEnt_moy_inoc { get; set; }
        public double[,,] grp_QvCondExt_moy_inoc { get; set; }

        public double[,,] grp_QvaSou_moy_occ { get; set; }
        public double[,,] grp_Qvarep_moy_occ { get; set; }

        public double[,,] grp_QvaSou_moy_inoc { get; set; }
        public double[,,] grp_Qvarep_moy_inoc { get; set; }
        #endregion

        /// <summary>
        /// Raises the flag for one building. Get_AUTRES2005_usage reports it as 1, or as 0 when not
        /// raised.
        /// </summary>
        public void Add_AUTRES2005_usage(int mbat)
        {
            AUTRES2005_usage[mbat] = true;
        }

        public int Get_AUTRES2005_usage(int mbat)
        {
            if (AUTRES2005_usage[mbat])
                return 1;
            else
                return 0;
        }

        public void Add_EX_UBAT_AI(int mjb, int mai, double mvalue)
        {
            c_EX_UBAT_AI[mjb, mai] = mvalue;
        }

        public void Add_EX_SURFACE_AI(int mjb, int mai, double mvalue)
        {
            c_EX_SURFACE_AI[mjb, mai] = mvalue;
        }

        public double Get_biomasse(int jb)
        {
            return Autre_biomasse[jb];
        }

        /// <summary>
        /// On remplit les perte recuperee pour les batiments
        /// </summary>
        /// <param name="mjb"></param>
        /// <param name="mois"></param>
        /// <param name="mvalue"></param>
        public void Add_Perte_Recupere_kw(int mjb, int mois, double mvalue)
        {
            // mois runs 1..12, and column 0 receives every value as the yearly total. Passing mois
            // 0 therefore adds the value twice to that total.
            c_EX_Pertes_Recuperees_Mensuelle[mjb, mois] += mvalue;
            c_EX_Pertes_Recuperees_Mensuelle[mjb, 0] += mvalue; ;
        }

        /// <summary>
        /// On met a jour la SHON par batiment
        /// </summary>
        /// <param name="jb"></param>
        /// <param name="shon"></param>
        public void Rempli_SHON(int jb, double shon)
        {
            c_SHON[jb] = shon;
        }

        /// <summary>
        /// On met a jour lee nom par batiment
        /// </summary>
        /// <param name="jb"></param>
        /// <param name="NomBatiment"></param>
        public void Rempli_NomBatiment(int jb, string NomBatiment)
        {
            c_NomBatiment[jb] = NomBatiment;
        }

        /// <summary>
        /// on conserve les energies requises pour le calcul des couvertures solaires.
        /// </summary>
        /// <param name="mjb"></param>
        /// <param name="mzone"></param>
        /// <param name="mposte"></param>
        /// <param name="mvalue"></param>
        public void Add_Energies_requises(int mjb, int mzone, int mposte, double mvalue)
        {
            // For example, zone 2 and use 1 add mvalue to [mjb,0,2], [mjb,3,2] and [mjb,0,0]. This
            // keeps the aggregate row and column consistent with the per-zone cells.
            c_EX_Energies_requises_Z[mjb, 0, mposte + 1] += mvalue;
            c_EX_Energies_requises_Z[mjb, mzone + 1, mposte + 1] += mvalue;
            c_EX_Energies_requises_Z[mjb, 0, 0] += mvalue;
            // soit toutes les zones, soit une zone(1 a nbzone)
        }

        /// <summary>
        /// On remplit les consommations au poste, au type d'energie et a la zone
        /// </summary>
        /// <param name="mjb"></param>
        /// <param name="mzone"></param>
        /// <param name="mposte"></param>
        /// <param name="mnrj"></param>
        /// <param name="mvalue"></param>
        public void Add_KiloWatt_zone(int mjb, int mzone, int mposte, int mnrj, double mvalue)
        {
            // Adds to both the zone cell and the building total, so the two arrays stay in step.
            c_Sorties_Zone[mjb, mzone, mposte, mnrj] += mvalue;
            c_Sorties[mjb, mposte, mnrj] += mvalue;
        }

        public void Add_Watt_zone(int mjb, int mzone, int mposte, int mnrj, double mvalue)
        {
            // Same as Add_KiloWatt_zone after dividing by 1000.
            c_Sorties_Zone[mjb, mzone, mposte, mnrj] += (mvalue / 1000.0);
            c_Sorties[mjb, mposte, mnrj] += (mvalue / 1000.0);
        }

        /// <summary>
        /// Systeme de coordination
        /// </summary>
        /// <param name="mbat"></param>
        /// <param name="mdebug"></param>
        /// <param name="mvalue"></param>
        public void Add_synthese_KiloWatt(int mbat, int mdebug, double mvalue)
        {
            // mdebug is one of the synt_ indices and sets the column summed into.
            c_Synthese[mbat, mdebug] += mvalue;
        }

        public void Add_synthese_Watt(int mbat, int mdebug, double mvalue)
        {
            c_Synthese[mbat, mdebug] += (mvalue / 1000.0);
        }

        /// <summary>
        ///  On remplit l'energie utile pour les generateurs au poste/energie du generateur
        /// </summary>
        /// <param name="mjb"></param>
        /// <param name="mposte"></param>
        /// <param name="mnrj"></param>
        /// <param name="mvalue"></param>
        public void Add_Generation_EF_CH_KiloWatt(int mjb, int mposte, int mnrj, double mvalue)
        {
            // mnrj is expected in 1..7, which Calcul_Cep_max reads, while column 0 gathers all
            // energies for the use.
            c_Sorties_Generation_EF_CH[mjb, mposte, mnrj] += mvalue;
            c_Sorties_Generation_EF_CH[mjb, mposte, 0] += mvalue;
        }
        #endregion


        #region " + -> Chauffage"

        /// <summary>
        /// Counts at most one day per raised flag. The caller sets fi_Flag_D_ch_bat[jb] to true for
        /// a new day, the first call increments the counter and clears the flag, and later calls
        /// that day do nothing.
        /// </summary>
        public void Add_D_chauff_bat(int jb)
        {
            if (fi_Flag_D_ch_bat[jb])
            {
                //Journalier
                fi_Flag_D_ch_bat[jb] = false;
                fi_D_chauffe_bat[jb] = fi_D_chauffe_bat[jb] + 1;
            }

        }

        /// <summary>
        /// Same one-count-per-flag rule, indexed by generator.
        /// </summary>
        public void Add_D_chauff_generation(int id)
        {
            if (fi_Flag_D_Generation_ch[id])
            {
                fi_Flag_D_Generation_ch[id] = false;
                fi_D_chauffe_Generation[id] = fi_D_chauffe_Generation[id] + 1;
            }
        }

        /// <summary>
        /// Same one-count-per-flag rule for cooling days per building.
        /// </summary>
        public void Add_periode_refroidissement(int jb)
        {
            if (fi_Flag_D_fr[jb])
            {
                fi_Flag_D_fr[jb] = false;
                fi_D_refroid[jb] = fi_D_refroid[jb] + 1;
            }
        }
        #endregion

        #region "cefoc et calcul des resultats"

        /// <summary>
        /// Adds to c_THCEX[jb, Co2] without resetting it first, so it should run once after each
        /// m_Init. Use 6 is subtracted, like in Calcul_C_Cep. A zero SHON gives infinity or NaN.
        /// </summary>
        public void Conversion_co2()
        {
            for (int jb = 0; jb < bat; jb++)
            {
                for (int nrj = 0; nrj <= c_Sorties.GetUpperBound(2); nrj++)
                {
                    for (int poste = 0; poste <= c_Sorties.GetUpperBound(1); ++poste)
                    {
                        c_THCEX[jb, Co2] += (poste != 6 ? 1.0 : -1.0) * (c_Sorties[jb, poste, nrj] * c_co2[poste, nrj]) / c_SHON[jb];
                    }
                }
            }
        }
        /// <summary>
        /// on affecte le cep_max pour rappel sur la toile.
        /// </summary>
        /// <param name="Etat_projet"></param>
        public void Calcul_Cep_max(int Etat_projet)
        {
            //CEP MAX = somme(produits (generateurs)* tmort_pac_cta)/somme(produits (generateurs)) 
            // si en réno,c'est moins contraignant sur l'ECS.
            for (int jb = 0; jb < bat; jb++)
            {
                // The column is cleared for all buildings. Only Etat_projet 1 fills it again, so
                // other states leave it at 0.
                c_THCEX[jb, CEP_MAX] = 0;
            }

            if (Etat_projet == 1) // rénovation
            {
                for (int jb = 0; jb < bat; jb++)
                {
                    double nume = 0;
                    double deno = 0;

                    for (int ig = 0; ig < 7; ig++)
                    {
                        deno += c_Sorties_Generation_EF_CH[jb, 0, ig + 1];
                    }

                    // Energies 1 and 5 are weighted by c_CEP_MAX[0] and the rest by c_CEP_MAX[6].
                    // With the later H2 table, column 1 at 60, column 5 at 0 and 40 elsewhere give
                    // (60×145 + 40×110) / 100 = 131.
                    nume = (c_Sorties_Generation_EF_CH[jb, 0, 1] + c_Sorties_Generation_EF_CH[jb, 0, 5]) * c_CEP_MAX[0] +
                        (deno - c_Sorties_Generation_EF_CH[jb, 0, 1] - c_Sorties_Generation_EF_CH[jb, 0, 5]) * c_CEP_MAX[6];

                    if (deno != 0)
                    {
                        c_THCEX[jb, CEP_MAX] = nume / deno;
                    }
                    else
                    {
                        c_THCEX[jb, CEP_MAX] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// For Etat_projet 1, sums the primary energy per SHON of uses 0, 1 and 2 and subtracts use
        /// 6. Otherwise the column stays 0.
        /// </summary>
        public void Calcul_Cep_p(int Etat_projet)
        {
            for (int jb = 0; jb < bat; jb++)
            {
                c_THCEX[jb, CEP_p] = 0;
            }
            if (Etat_projet == 1) // rénovation
            {
                for (int jb = 0; jb < bat; jb++)
                {
                    c_THCEX[jb, CEP_p] -= Getvalue_c_Sorties_EP(jb, 6);
                    c_THCEX[jb, CEP_p] += Getvalue_c_Sorties_EP(jb, 2);
                    c_THCEX[jb, CEP_p] += Getvalue_c_Sorties_EP(jb, 0);
                    c_THCEX[jb, CEP_p] += Getvalue_c_Sorties_EP(jb, 1);
                }
            }
        }

        /// <summary>
        /// Resets C and CEP, then sums each energy over uses with use 6 subtracted. Energy 3 is
        /// left out of both totals. Coverage rates are computed only on the first call after
        /// m_Init, and the method returns the c_THCEX field itself rather than a copy.
        /// </summary>
        public double[,] Calcul_C_Cep()
        {
            for (int jb = 0; jb < bat; jb++)
            {
                c_THCEX[jb, C] = 0;
                c_THCEX[jb, CEP] = 0;
            }

            double cosso;
            for (int jb = 0; jb < bat; jb++)
            {
                for (int nrj = 0; nrj <= c_Sorties.GetUpperBound(2); nrj++)
                {
                    cosso = 0;
                    for (int poste = 0; poste <= c_Sorties.GetUpperBound(1); ++poste)
                    {
                        // Consommation totale = somme poste -> : (On enleve le recupéré du solaire -6)
                        if (poste != 6)
                        {
                            cosso += c_Sorties[jb, poste, nrj];
                        }
                        else
                        {
                            cosso -= c_Sorties[jb, poste, nrj];
                        }
                    }

                    // For example, with uses 0 and 1 at 100 each, use 6 at 20 and SHON 90, energy
                    // 0 gives cosso 180: 2 on C and 2 × 2.58 = 5.16 on CEP.
                    if (nrj != 3)
                    {
                        // Consommation totale ramene a la SHON
                        c_THCEX[jb, C] += cosso / c_SHON[jb];
                        // Consommation totale pondere energie amene a la SHON
                        c_THCEX[jb, CEP] += (cosso * c_CEP[nrj]) / c_SHON[jb]; ;
                    }
                }
            }

            if (!deja_calcule)
            {
                m_solaire_taux_couverture();
            }
            return c_THCEX;
        }


        /// <summary>
        /// Reads one zone; the +1 skips the aggregate row 0.
        /// </summary>
        public double Getvalue_c_EX_Energies_requises_Z(int mbat, int mzone, int poste)
        {
            return c_EX_Energies_requises_Z[mbat, mzone + 1, poste + 1];
        }

        /// <summary>
        /// Sums zones 1..nbZone rather than reading row 0. The result matches row 0 when every
        /// value came through Add_Energies_requises.
        /// </summary>
        public double Getvalue_c_EX_Energies_requises_Z(int mbat, int poste)
        {
            double resultat = 0;
            for (int jz = 0; jz < nbZone; jz++)
            {
                resultat += c_EX_Energies_requises_Z[mbat, jz + 1, poste + 1];
            }

            return resultat;
        }

        /// <summary>
        /// On retourne la consommation bruit par poste
        /// </summary>
        /// <param name="mbat"></param>
        /// <param name="mposte"></param>
        /// <param name="mnrj"></param>
        /// <returns></returns>
        public double Getvalue_c_Sorties_EP(int mbat, int mposte, Int32 mnrj)
        {
            // L'electricite est a part, voir que faire des chaleur
            if (mnrj == 3) return 0;

            // A non-negative mnrj converts one energy to primary energy per SHON. The value -1
            // sums all energies.
            if (mnrj > -1)
            {
                return c_Sorties[mbat, mposte, mnrj] * c_CEP[mnrj] / c_SHON[mbat];
            }
            else
            {


                // Energy 3 is skipped only for uses 0 and 2; for any other use it is included in
                // this sum. A direct request for energy 3 returns 0 above, whatever the use.
                double resultat = 0;
                for (int i2 = 0; i2 < 7; ++i2)
                {
                    if (mposte != 2 || i2 != 3)
                    {
                        if (mposte != 0 || i2 != 3)
                        {
                            resultat += c_Sorties[mbat, mposte, i2] * c_CEP[i2] / c_SHON[mbat];
                        }
                    }
                }
                return resultat;
            }
        }

        public double Getvalue_c_Sorties_EP(int mbat, int mposte)
        {
            return Getvalue_c_Sorties_EP(mbat, mposte, -1);
        }

        /// <summary>
        /// On retourne la consommation
        /// </summary>
        /// <param name="mbat"></param>
        /// <param name="mposte"></param>
        /// <param name="mnrj"></param>
        /// <returns></returns>
        public double Getvalue_c_Sorties(int mbat, int mposte, Int32 mnrj)
        {
            // -1 sums all energies except energy 3, for every use.
            if (mnrj > -1)
            {
                return c_Sorties[mbat, mposte, mnrj];
            }
            else
            {
                double resultat = 0;
                for (int i2 = 0; i2 < 7; ++i2)
                {
                    if (i2 != 3)
                    {
                        resultat += c_Sorties[mbat, mposte, i2];
                    }
                }
                return resultat;
            }
        }
        public double Getvalue_c_Sorties(int mbat, int mposte)
        {
            return Getvalue_c_Sorties(mbat, mposte, -1);
        }

        public double Getvalue_c_Sorties_zone(int mbat, int mzone, int mposte, Int32 mnrj)
        {
            if (mnrj > -1)
            {
                return c_Sorties_Zone[mbat, mzone, mposte, mnrj];
            }
            else
            {
                // Same aggregation rule as Getvalue_c_Sorties, but for one zone.
                double resultat = 0;
                for (int i2 = 0; i2 < 7; ++i2)
                {
                    // elec et chaleur a part avec la bio, on double compte avec les generateurs
                    // la bio de consommation ne sert pas aux consos , mais a ces couvertures
                    if (i2 != 3)
                    {
                        resultat += c_Sorties_Zone[mbat, mzone, mposte, i2];
                    }
                }
                return resultat;
            }
        }
        public double Getvalue_c_Sorties_zone(int mbat, int mzone, int mposte)
        {
            return Getvalue_c_Sorties_zone(mbat, mzone, mposte, -1);
        }

        /// <summary>
        /// Equals Getvalue_c_Sorties(mbat, mposte) divided by the building's SHON.
        /// </summary>
        public double Getvalue_Conso_par_Poste(int mbat, int mposte)
        {
            double resultat = 0;
            for (int i2 = 0; i2 < 7; ++i2)
            {
                if (i2 != 3)
                {
                    resultat += c_Sorties[mbat, mposte, i2];
                }
            }

            return resultat / c_SHON[mbat];
        }

        public double Getvalue_synt(int mbat, int msynt)
        {
            return c_Synthese[mbat, msynt];
        }

        public double Get_EX_UBAT_AI(int mbat, int ai)
        {
            return c_EX_UBAT_AI[mbat, ai];
        }

        public double Get_EX_SURFACE_AI(int mbat, int ai)
        {
            return c_EX_SURFACE_AI[mbat, ai];
        }


        public double Get_EX_Pertes_Recuperees_Mensuelle(int mjb, int jm)
        {
            return c_EX_Pertes_Recuperees_Mensuelle[mjb, jm];
        }

        /// <summary>
        /// A negative index returns the sum over all buildings.
        /// </summary>
        public double Get_D_chauff_bat(int jb)
        {
            if (jb < 0)
            {
                return fi_D_chauffe_bat.Sum();
            }
            return fi_D_chauffe_bat[jb];
        }

        /// <summary>
        /// A negative index returns the sum over all generators.
        /// </summary>
        public double Get_D_chauff_generation(int jg)
        {
            if (jg < 0)
            {
                return fi_D_chauffe_Generation.Sum();
            }
            return fi_D_chauffe_Generation[jg];
        }

        /// <summary>
        /// A negative index returns the sum over all buildings.
        /// </summary>
        public double Get_periode_refroid(int jb)
        {
            if (jb < 0)
            {
                return fi_D_refroid.Sum();
            }
            return fi_D_refroid[jb];
        }


        /// <summary>
        /// i is 1-based, so valid values are 1..14.
        /// </summary>
        public void m_Flag_ALERTE(int i)
        { Flag_ALERTE[i - 1] = true; }
        /// <summary>
        /// Calcul des taux de couverture, solaire
        /// </summary>
        private void m_solaire_taux_couverture()
        {
            // Set before the loop, so Calcul_C_Cep will not call this method again until m_Init or
            // Clear.
            deja_calcule = true;
            for (int jb = 0; jb < bat; jb++)
            {
                // Must run before the next two lines, because it reads slots 16 and 17 while they
                // still hold required energies. For example, ECS solar 300 and heating solar 200
                // over 1000 required each give 25. The 0.001 floor avoids dividing by zero.
                c_Synthese[jb, Synt_Taux_couverture_solaire_ch_ecs] = (100.0d * (c_Synthese[jb, Synt_solaire_energie_ecs] + c_Synthese[jb, synt_solaire_energie_ch])) / Math.Max(c_Synthese[jb, Synt_Taux_couverture_solaire_ecs] + c_Synthese[jb, Synt_Taux_couverture_solaire_ch], 0.001);
                // Overwrites slot 16 with the ECS percentage: 300 solar over 1000 required gives
                // 30.
                c_Synthese[jb, Synt_Taux_couverture_solaire_ecs] = 100.0 * c_Synthese[jb, Synt_solaire_energie_ecs] / Math.Max(c_Synthese[jb, Synt_Taux_couverture_solaire_ecs], 0.001);
                c_Synthese[jb, Synt_Taux_couverture_solaire_ch] = 100.0 * c_Synthese[jb, synt_solaire_energie_ch] / Math.Max(c_Synthese[jb, Synt_Taux_couverture_solaire_ch], 0.001);
                // Reads slots 16 and 17 as percentages, so it must follow the lines above. For
                // example, energy 6 at 50 over heating total 100 with 20 % coverage and ECS total
                // 0 gives 100 × 50 / 120 ≈ 41.7.
                Autre_biomasse[jb] = (100.0 * (c_Sorties_Generation_EF_CH[jb, 0, 6] + c_Sorties_Generation_EF_CH[jb, 2, 6])) / Math.Max(0.001, (1 + c_Synthese[jb, Synt_Taux_couverture_solaire_ch] / 100) * c_Sorties_Generation_EF_CH[jb, 0, 0] + (1 + c_Synthese[jb, Synt_Taux_couverture_solaire_ecs] / 100) * c_Sorties_Generation_EF_CH[jb, 2, 0]);
            }
        }

        /// <summary>
        /// Setting bat to 0 makes every per-building loop do nothing. The arrays and their sums are
        /// kept until the next m_Init.
        /// </summary>
        public void Clear()
        {
            deja_calcule = false;
            bat = 0;
        }
        #endregion

    }
}
