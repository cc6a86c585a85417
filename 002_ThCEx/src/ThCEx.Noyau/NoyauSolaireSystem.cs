/*
 * Computes, for one month at a time, how much of the hot-water (ECS) and heating (CH) demand a
 * solar installation covers, then the distribution losses, storage-backup losses and auxiliary
 * consumption that follow from that coverage. The caller first fills the collector, floor, storage
 * and water-heater lists and calls m_Init, which loads the climate-zone sunshine tables and sets
 * the fixed corrections, VX/VY, the total storage volume and the auxiliary power. For each month
 * it then sets fI_mois (1 to 12), fI_Q_ECS, fI_Q_CH, fI_NjOcc and the three month-data links, and
 * calls m_Conso_perte_auxilaire. That call runs m_Calcul_F, whose coverage fractions in fI_F feed
 * the loss and auxiliary steps, and adds the results into the public per-month arrays. Clear
 * resets the scalar state and the sunshine tables before the object is reused.
 */
using System;
using System.Linq;


namespace ThCEx.Noyau
{

    internal class NoyauSolaireSystem
    {
        #region Variables - globales

        /// <summary>
        /// Input record for the system; Systeme, Installation, Reseau_solaire, PaxAuto and Pax
        /// drive the branches below, and m_TestSystem can write Systeme back into it.
        /// </summary>
        private THCEX.THCEX_SOLAIRE_SYSTEM _donnees;
        /// <summary>
        /// Each list starts empty in the constructor and is filled through the public properties
        /// before m_Init runs.
        /// </summary>
        private NoyauSolaireCapteursListe _capteurs;
        private NoyauSolairePlanchersListe _planchers;
        private NoyauSolaireStockagesListe _stockages;
        private NoyauSolaireChauffeEauxListe _chauffe_eaux;

        /// <summary>
        /// Rows are indexed by the smallest floor PLANCHER_E and columns by the smallest
        /// PLANCHER_D, so both minima must be in 0..3. For example, a row minimum of 2 and a column
        /// minimum of 1 give CW = 0.98.
        /// </summary>
        private double[,] E_TUBE = new double[,] {{ 1.00, 1.01, 1.03, 1.04 },
                                                  { 0.98, 1.00, 1.01, 1.03 },
                                                  { 0.96, 0.98, 1.00, 1.01 },
                                                  { 0.94, 0.95, 0.97, 1.00 }}; //Correction pour les capteurs à  tubes sous vide sur la simple baie Plancher/Capteurs via des coef fixe

        #endregion

        #region Variables - privées

        //Eau -  F = a*Y+b*X+c*Y²+d*X²+e*Y^3+f*X^3
        private const double Aeau = 1.029;
        private const double Beau = -0.065;
        private const double Ceau = -0.245;
        private const double Deau = 0.0018;
        private const double Eeau = 0.0215;
        private const double Feau = 0.0;

        //Plancher - F = CW(a*Y+b*X+c*Y²+d*X²+e*Y^3+f*X^3)
        private const double Apla = 0.863;
        private const double Bpla = -0.147;
        private const double Cpla = -0.263;
        private const double Dpla = 0.008;
        private const double Epla = 0.029;
        private const double Fpla = 0.025;

        /// <summary>
        /// Replaced by the arrays from the three month-data links at the start of every
        /// m_Conso_perte_auxilaire call, and read with a 0-based month index.
        /// </summary>
        private double[] fT_Tei_mois;
        private int[] fT_Duree_mois;
        private double[] fT_Theta_Cw;
        /// <summary>
        /// Sum of Vn * Nb_identique over the storages with Appoint_integre == 0, built in m_Init.
        /// m_Calcul_perte_distrib_ecs divides by it to give each storage its share. m_Init adds to
        /// it without resetting it, so the sum only starts again from zero after Clear or a new
        /// object.
        /// </summary>
        private double fT_Volume_totale_stockage = 0.0;

        /// <summary>
        /// Multiplier applied to the monthly solar values in ISC. Set by m_Solaire_Capteur_Calcul
        /// from the collector types and orientations.
        /// </summary>
        private double CorrectionSolaire;
        /// <summary>
        /// Floor correction that scales the heating fraction polynomial when floors exist. It is 1
        /// without floors.
        /// </summary>
        private double CW;

        /// <summary>
        /// Index 0 holds the solar storage volume counted for ECS and index 1 the volume counted
        /// for heating. Rebuilt at the start of each m_Calcul_F.
        /// </summary>
        private double[] VolumeSolaire;

        private int[] fT_Solaire_D;// Données solaires - Durée d'ensoleillement [Solaire_D]
        private int[] fT_Solaire_V;// Données solaires - Valeur [Solaire_V]

        /// <summary>
        /// Per month, column 0 holds the ECS case and column 1 the heating case. Only the current
        /// month's row is written by each m_Calcul_F call, because the arrays are reallocated
        /// there.
        /// </summary>
        private double[,] Values_X;
        private double[,] Values_Y;
        /// <summary>
        /// Sums of fT_SystemValueX/Y over the collectors (Systeme &gt; 1) or the water heaters
        /// (Systeme 1), built in m_Init.
        /// </summary>
        private double VX;
        private double VY;

        /// <summary>
        /// Backup factor rebuilt for each storage or water heater in m_Calcul_perte_stockage.
        /// </summary>
        private double fI_Ca;
        /// <summary>
        /// Auxiliary power set by m_Init and multiplied by the run fraction in
        /// m_Calcul_conso_auxiliaires.
        /// </summary>
        private double fI_Pax;

        #endregion

        #region Variables - publiques

        /// <summary>
        /// The three loss arrays below are added to (+=) for the current month, never overwritten,
        /// so a second call for the same month without new arrays adds its result again.
        /// </summary>
        public double[] fI_Qdwsa = new double[12]; // Consommation due aux pertes de distribution de l'ECS à l'émetteur [Qdwsa]
        public double[] fI_Qgw_appoint = new double[12]; // eau froide - initialiser
        public double[] fI_Qgw_rec = new double[12]; // Besoins solaire - Chauffage à l'ECS pour récupérer les pertes de stockage [Qgw_rec]
        public double[] fI_Cax = new double[12]; // (icmo) Consommation auxilliaire de la part solaire
        public double[] fI_Q_ECS = new double[12];// (icmo) Besoins ECS nécessaire
        public double[] fI_Q_CH = new double[12]; // (icmo) Besoins CH nécessaire
        /// <summary>
        /// Column 0 is the ECS solar fraction and column 1 the heating solar fraction. m_Calcul_F
        /// clamps both to 0..1.
        /// </summary>
        public double[,] fI_F = new double[12, 2];
        /// <summary>
        /// 1-based month number (1 to 12); every array access subtracts one. Clear sets it back to
        /// 0, which must be replaced before the next monthly calculation.
        /// </summary>
        public int fI_mois = 0; // Mois actuelle
        /// <summary>
        /// Read with a 0-based month index in m_Calcul_perte_stockage, so it must be assigned
        /// before the monthly calculation whenever Systeme is 1 or higher.
        /// </summary>
        public double[] fI_NjOcc = null; // Nombre de jours d’occupation des logements

        #endregion


        private ThCEx.Parametres.THCExParametresSolaireSystem Parametres { get; set; }


        /// <summary>
        /// These three links must be set before m_Conso_perte_auxilaire, which copies their
        /// ValeurDirecte arrays, each expected to hold 12 monthly entries.
        /// </summary>
        public ThCEx.Moteur.ThCExLienMoteur<int[]> NombreDeJoursMois { get; set; }
        public ThCEx.Moteur.ThCExLienMoteur<double[]> TemperaturesExterieuresMoyennesMensuelles { get; set; }
        public ThCEx.Moteur.ThCExLienMoteur<double[]> TemperaturesEauVilleMoyennesMensuelles { get; set; }

        /// <summary>
        /// Only allocates empty lists and zeroed monthly arrays. The sunshine tables, corrections
        /// and auxiliary power exist only after m_Init.
        /// </summary>
        public NoyauSolaireSystem(THCEX.THCEX_SOLAIRE_SYSTEM donnees, ThCEx.Parametres.THCExParametresSolaireSystem parametres)
        {
            this._donnees = donnees;
            this.Parametres = parametres;
            this._capteurs = new NoyauSolaireCapteursListe();
            this._planchers = new NoyauSolairePlanchersListe();
            this._stockages = new NoyauSolaireStockagesListe();
            this._chauffe_eaux = new NoyauSolaireChauffeEauxListe();
            this.fT_Tei_mois = new double[12];
            this.fT_Duree_mois = new int[12];
            this.fT_Theta_Cw = new double[12];
            this.fI_F = new double[12, 2];
            this.fT_Volume_totale_stockage = 0;
        }

        //
        // Accès données
        //

        public int Systeme
        {
            get { return this._donnees.Systeme; }
        }

        public NoyauSolaireChauffeEauxListe ChauffeEaux
        {
            get { return this._chauffe_eaux; }
        }

        public NoyauSolairePlanchersListe Planchers
        {
            get { return this._planchers; }
        }

        public NoyauSolaireCapteursListe Capteurs
        {
            get { return this._capteurs; }
        }

        public NoyauSolaireStockagesListe Stockages
        {
            get { return this._stockages; }
        }


        public void m_Conso_perte_auxilaire()
        {

            // The monthly external temperatures, day counts and cold-water temperatures are
            // refreshed from the links here, before any formula reads them.
            this.fT_Tei_mois = this.TemperaturesExterieuresMoyennesMensuelles.ValeurDirecte;
            this.fT_Duree_mois = this.NombreDeJoursMois.ValeurDirecte;
            this.fT_Theta_Cw = this.TemperaturesEauVilleMoyennesMensuelles.ValeurDirecte;

            // m_Calcul_F must come first, because the distribution and storage losses read fI_F
            // for the current month. The auxiliary step depends only on demand, ISC and the tables
            // set by m_Init.
            this.m_Calcul_F();
            this.m_Calcul_perte_distrib_ecs();
            this.m_Calcul_perte_stockage();
            this.m_Calcul_conso_auxiliaires();
        }

        /// <summary>
        /// Type de système : 1. ECS pure
        /// 2. Combiné ECS
        /// 3. ECS + Chauffage [defaut]
        /// 4. ECS + Chauffage et Plancher
        /// </summary>
        /// <returns>Un code d'erreur : 1 si le système est incomplet, 0 sinon</returns>
        private int m_TestSystem()
        {
            int test = 0;

            // A Systeme of 0 is written back into the input record as 1, so later code also sees
            // the ECS-only case.
            if (this._donnees.Systeme == 0)
            {
                this._donnees.Systeme = 1;
            }

            switch (this._donnees.Systeme)
            {
                case 1:
                    // Each case returns 1 when a component the system type needs is absent. Type 1
                    // needs water heaters; types 2 to 4 need collectors and storages, and type 4
                    // also needs floors.
                    if (this._chauffe_eaux.Count == 0)
                        test = 1;
                    break;
                case 2:
                    if ((this._capteurs.Count == 0) || (this._stockages.Count == 0)) 
                        test = 1;
                    break;
                case 3:
                    // Because && binds tighter than ||, a single storage is flagged only when its
                    // usage is not 2. With two or more storages, this test is passed whatever
                    // their usages are.
                    if ((this._capteurs.Count == 0) || 
                        (this._stockages.Count == 0) || 
                        (this._stockages.Count == 1) && (this._stockages[0].usage != 2))
                        test = 1;  // retourne 1 pour fT_Systeme = 3
                    break;
                case 4:
                    if ((this._capteurs.Count == 0) ||
                        (this._stockages.Count == 0) || 
                        (this._planchers.Count == 0)) 
                        test = 1;
                    break;
            }

            return test;
        }


        /// <summary>
        /// Télécharger les paramètres de sortie 2 (Capteur) (Calcul)
        /// </summary>
        private void m_Solaire_Capteur_Calcul()
        {
            // type stays 2 only if no collector or water heater has TypeCapteur below 2, and
            // orientation becomes 1 as soon as any of them has a non-zero Orientation.
            int orientation = 0;
            int type = 2;


            foreach (NoyauSolaireCapteur cap in this._capteurs)
            {
                if (cap.TypeCapteur < 2)
                {
                    type = 1;
                }

                if (cap.Orientation != 0)
                {
                    orientation = 1;
                }
            }

            foreach (NoyauSolaireChauffeEau cet in this._chauffe_eaux)
            {
                if (cet.TypeCapteur < 2)
                {
                    type = 1;
                }

                if (cet.Orientation != 0)
                {
                    orientation = 1;
                }
            }

            // Example: all types at 2 or above and one tilted unit give 1 / 0.94 * 0.8 ≈ 0.851.
            // With all types at 2 or above and no tilted unit, the value stays at ≈ 1.064.
            this.CorrectionSolaire = 1;

            if (type == 2)
            {
                this.CorrectionSolaire = this.CorrectionSolaire / 0.94;
            }

            if (orientation != 0)
            {
                this.CorrectionSolaire = this.CorrectionSolaire * 0.8;
            }
        }


        /// <summary>
        /// Télécharger les paramètres de sortie 4 (Plancher) (Calcul)
        /// </summary>
        private void m_SOLAIRE_PLANCHER_CALCUL_CW()
        {           
            // The smallest PLANCHER_D and PLANCHER_E over all floors select the correction. If
            // either minimum is zero, the fixed value 0.94 is used instead of the matrix.
            if (this._planchers.Count > 0)
            {
                var surfaceMini = this._planchers.Select(plancher => plancher.PLANCHER_D).Min();
                var longueurMini = this._planchers.Select(plancher => plancher.PLANCHER_E).Min();

                if ((surfaceMini == 0) || (longueurMini == 0))
                    CW = 0.94; //Param de base: Surface 1 m²

                else
                    CW = E_TUBE[longueurMini, surfaceMini]; //matrice de correction 
            }

            else
                CW = 1;
        }


        /// <summary>
        /// Fonction Delta_theta
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <param name="chauffage">Est-ce que l'utilisateur s'interresse au rendement solaire chauffage ?</param>
        /// <returns></returns>
        private double DeltaTheta(int month, bool chauffage)
        {
            double temp;
            // For ECS, the reference temperature comes from NoyauConstantes.Tuw and the month's
            // cold-water and outdoor temperatures. For heating, it is 100 without floors and 17.2
            // with floors.
            if (chauffage == false)
            {
                // ECS
                temp = 11.6 + 1.18 * NoyauConstantes.Tuw + 3.86 * this.fT_Theta_Cw[month - 1] - 2.32 * this.fT_Tei_mois[month - 1];
            }
            else
            {
                // CH
                if (this._planchers.Count == 0)
                {
                    temp = 100.0;
                }
                else
                {
                    temp = 17.2;
                }
            }
            // The gap to the outdoor temperature is floored at zero. For example, heating with
            // floors and an outdoor mean of 20 gives 17.2 - 20 < 0, so the result is 0.
            double retour = temp - this.fT_Tei_mois[month - 1];

            if (retour < 0.0)
                return 0.0;
            else
                return retour;
            
        }



        /// <summary>
        /// Fonction Delta_theta
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <returns></returns>
        private double DeltaTheta(int month)
        {
            return this.DeltaTheta(month, false);
        }

        /// <summary>
        /// Fonction Part_systeme
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <param name="chauffage">Est-ce que l'utilisateur s'interresse au rendement solaire chauffage ?</param>
        /// <returns></returns>
        private double PartSystem(int month, bool chauffage)
        {
            // Splits the month's demand between ECS and heating. For example, ECS 300 and CH 700
            // give 0.3 for ECS and 0.7 for heating; zero total demand gives 0 for both.
            if (this.fI_Q_ECS[month - 1] + this.fI_Q_CH[month - 1] > 0.0)
            {
                if (chauffage == false)
                {
                    return (this.fI_Q_ECS[month - 1] / (this.fI_Q_ECS[month - 1] + this.fI_Q_CH[month - 1]));
                }
                else
                {
                    return (this.fI_Q_CH[month - 1] / (this.fI_Q_ECS[month - 1] + this.fI_Q_CH[month - 1]));
                }
            }
            else
            {
                return 0.0;
            }
        }


        /// <summary>
        /// Fonction Part_systeme
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <returns></returns>
        private double PartSystem(int month)
        {
            return this.PartSystem(month, false);
        }

        /// <summary>
        /// Fonction COS
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <param name="chauffage">Est-ce que l'utilisateur s'interresse au rendement solaire chauffage ?</param>
        /// <returns></returns>
        private double COS(int month, bool chauffage)
        {
            //CH
            if (chauffage == true && this._planchers.Count > 0)
            {
                // With floors, the heating ratio uses collector surface times the heating share
                // over floor surface, raised to 0.03. Math.Max keeps the divisor at least 0.001
                // when the floor surface is zero.
                return Math.Pow((55.0 * (this._capteurs.Surface * this.PartSystem(month, true)) / Math.Max(0.001, this._planchers.Surface)), 0.03);
            }

            else if (chauffage == true && this._planchers.Count == 0)
            {
               // Without floors, the heating storage volume VolumeSolaire[1] is the divisor, so
               // m_Calcul_F must have filled it first.
               return Math.Pow((75.0 * (this._capteurs.Surface) * this.PartSystem(month, true) / Math.Max(0.001, this.VolumeSolaire[1])), 0.25);
            }
            //ECS
            else if (chauffage == false)
            {
                if (this._donnees.Systeme == 1) // 1.ECS Pure 
                {
                    // The ECS-only case uses the water heaters' own surface and volume. For
                    // example, 4 m² over Vs 300 gives (75 * 4 / 300)^0.25 = 1.
                    return Math.Pow((75.0 * (this._chauffe_eaux.Surface) / Math.Max(0.001, this._chauffe_eaux.Vs)), 0.25);
                }
                else
                {
                    // The other systems scale the collector surface by the ECS share and divide by
                    // the ECS storage volume VolumeSolaire[0].
                    return Math.Pow((75.0 * (this._capteurs.Surface) * this.PartSystem(month) / Math.Max(0.001, VolumeSolaire[0])), 0.25);
                }
            }
            else
                return 0.0;
        }

        /// <summary>
        /// Fonction COS
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <returns></returns>
        private double COS(int month)
        {
            return this.COS(month, false);
        }

        /// <summary>
        /// Fonction ISC
        /// </summary>
        /// <param name="month">Numéro du mois</param>
        /// <returns></returns>
        private double ISC(int month)
        {
            // Monthly solar value for the 1-based month from the climate table set in m_Init,
            // scaled by CorrectionSolaire. For example, 184 * 1.064 ≈ 195.8.
            return (this.fT_Solaire_V[month - 1] * this.CorrectionSolaire);
        }


        /// <summary>
        /// Calcul_F
        /// </summary>
        private void m_Calcul_F()
        {
            // Reallocating X, Y and the volumes on each call means only the current month's
            // entries are non-zero afterwards.
            this.Values_X = new double[12, 2];
            this.Values_Y = new double[12, 2];
            this.VolumeSolaire = new double[] { 0d, 0d };

            foreach (NoyauSolaireStockage sto in this._stockages)
            {
                // A storage with usage 2 serves both needs, so its volume is split by this month's
                // ECS and heating shares. Any other usage value is used directly as the
                // VolumeSolaire index (0 or 1).
                if (sto.usage == 2)
                {
                    VolumeSolaire[0] += sto.fT_VS * PartSystem(this.fI_mois);
                    VolumeSolaire[1] += sto.fT_VS * PartSystem(this.fI_mois, true);
                }
                else
                    VolumeSolaire[sto.usage] += sto.fT_VS;
            }

            // Calcul_F
            // Cas ECS
            //Calcul_F donne les valeurs de F en fonction du mois
            int mois = this.fI_mois - 1;

            // A positive ECS share implies positive ECS demand, which keeps the division by
            // fI_Q_ECS[mois] away from zero.
            if (this.PartSystem(this.fI_mois) > 0.0)
            {
                // X combines the loss term (VX, temperature gap, hours in the month, storage
                // ratio) and Y the gain term (VY, solar value, hours). Both are relative to the
                // month's ECS demand and weighted by the ECS share.
                this.Values_X[mois, 0] = this.VX * this.DeltaTheta(this.fI_mois) * (this.fT_Duree_mois[mois] * 24) * this.COS(this.fI_mois) / this.fI_Q_ECS[mois] * this.PartSystem(this.fI_mois);
                this.Values_Y[mois, 0] = this.VY * this.ISC(this.fI_mois) * (this.fT_Duree_mois[mois] * 24) / this.fI_Q_ECS[mois] * this.PartSystem(this.fI_mois);
            }
            else
            {
                this.Values_X[mois, 0] = 0.0;
                this.Values_Y[mois, 0] = 0.0;
            }

            // The heating column is computed only for Systeme 3 and 4, and only when there is
            // heating demand. Otherwise it stays 0.
            if (this._donnees.Systeme > 2 && this.PartSystem(this.fI_mois, true) > 0.0)
            {
                this.Values_X[mois, 1] = this.VX * this.DeltaTheta(this.fI_mois, true) * (this.fT_Duree_mois[mois] * 24) * this.COS(this.fI_mois, true) / this.fI_Q_CH[mois] * this.PartSystem(this.fI_mois, true);
                this.Values_Y[mois, 1] = this.VY * this.ISC(this.fI_mois) * (this.fT_Duree_mois[mois] * 24) / this.fI_Q_CH[mois] * this.PartSystem(this.fI_mois, true);
            }
            else
            {
                this.Values_X[mois, 1] = 0.0;
                this.Values_Y[mois, 1] = 0.0;
            }

            // Cubic fit in Y and X. For example, Y = 0.5 and X = 2 give 0.5145 - 0.13 - 0.06125 +
            // 0.0072 + 0.0026875 ≈ 0.333, which is then clamped to 0..1.
            this.fI_F[mois, 0] = Aeau * this.Values_Y[mois, 0] + Beau * this.Values_X[mois, 0] + Ceau * Math.Pow(this.Values_Y[mois, 0], 2) + Deau * Math.Pow(this.Values_X[mois, 0], 2) + Eeau * Math.Pow(this.Values_Y[mois, 0], 3) + Feau * Math.Pow(this.Values_X[mois, 0], 3);

            if (this.fI_F[mois, 0] > 1.0)
            {
                this.fI_F[mois, 0] = 1.0;
            }
            if (this.fI_F[mois, 0] < 0.0)
            {
                this.fI_F[mois, 0] = 0.0;
            }

            // Cas CH
            // System_Type = 4 : Plancher
            if (this._planchers.Count > 0)
            {
                // With floors, the floor coefficients are used and the whole polynomial is scaled
                // by CW. Without floors, the ECS coefficients are reused for heating.
                this.fI_F[mois, 1] = CW * (Apla * this.Values_Y[mois, 1] + Bpla * this.Values_X[mois, 1] + Cpla * Math.Pow(this.Values_Y[mois, 1], 2) + Dpla * Math.Pow(this.Values_X[mois, 1], 2) + Epla * Math.Pow(this.Values_Y[mois, 1], 3) + Fpla * Math.Pow(this.Values_X[mois, 1], 3));
            }
            else // System_Type = 3 : Plafond
            {
                this.fI_F[mois, 1] = Aeau * this.Values_Y[mois, 1] + Beau * this.Values_X[mois, 1] + Ceau * Math.Pow(this.Values_Y[mois, 1], 2) + Deau * Math.Pow(this.Values_X[mois, 1], 2) + Eeau * Math.Pow(this.Values_Y[mois, 1], 3) + Feau * Math.Pow(this.Values_X[mois, 1], 3);
            }

            if (this.fI_F[mois, 1] > 1.0)
            {
                this.fI_F[mois, 1] = 1.0;
            }
            if (this.fI_F[mois, 1] < 0.0)
            {
                this.fI_F[mois, 1] = 0.0;
            }

            //Systeme ECS Pure sans solaire
            if ((this._capteurs.Surface == 0) && (this._chauffe_eaux.Surface == 0))
            {
                // With no collector and no water-heater surface, both fractions are forced to
                // zero, whatever the polynomials gave.
                this.fI_F[mois, 0] = 0;
                this.fI_F[mois, 1] = 0;

            }
        }

        /// <summary>
        /// Fonction Calcul_perte_distrib_ecs
        /// </summary>
        private void m_Calcul_perte_distrib_ecs()
        {
            // Only storages with usage 0 or 2 add to the monthly total. Each such storage receives
            // a loss proportional to fI_F, to ECS demand and to its share Vn * Nb_identique /
            // fT_Volume_totale_stockage of the total volume.
            int mois = this.fI_mois - 1;
            foreach (NoyauSolaireStockage sto in this._stockages)
            {
                // The per-storage value is reset every call, so it always reflects the current
                // month only.
                sto.fI_Qdwsa = 0;

                if (sto.usage == 0 || sto.usage == 2)
                {
                    // Storages with Appoint_integre other than 0 get no distribution loss. This
                    // matches m_Init, which counts only Appoint_integre == 0 storages in the total
                    // volume.
                    if (sto.Appoint_integre == 0)
                    {
                        switch (this._donnees.Installation)
                        {
                            case 0: //0 → 'Systeme collectif'
                                if (this._donnees.Systeme == 1 || this._donnees.Systeme == 2)
                                {
                                    if (sto.Lsatot == -1)//longueur du tuyaux calculé par RT 2012
                                    {
                                        // Example of the share: storages of 300 and 200 L give
                                        // shares 0.6 and 0.4. Here -1 in Lsatot selects the flat
                                        // 0.05 coefficient instead of the pipe-length formula.
                                        sto.fI_Qdwsa = 0.05 * this.fI_F[mois, 0] * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                    }
                                    else //longueur du tuyaux calculé par saisie tabulaire
                                    {
                                        // Pipe-length case: 0.005 per unit of Lsatot plus 0.08 per
                                        // unit of Lsahvc replaces the flat coefficient.
                                        sto.fI_Qdwsa = this.fI_F[mois, 0] * (0.005 * sto.Lsatot + 0.08 * sto.Lsahvc) * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                    }
                                }
                                else
                                {
                                    sto.fI_Qdwsa = 0.0;
                                }
                                break;
                            case 1: // 1 → 'Systeme collectif maison individuelle'
                                // The installation type chooses the coefficient: 0.02 for case 1,
                                // 0.05 for case 2, 0.25 and 0.4 for cases 3 and 4 when
                                // Reseau_solaire is non-zero. Any other value leaves the loss at
                                // 0.
                                sto.fI_Qdwsa = 0.02 * this.fI_F[mois, 0] * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                break;
                            case 2: // 2 → 'Systeme collectif logement collectif'
                                sto.fI_Qdwsa = 0.05 * this.fI_F[mois, 0] * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                break;
                            case 3: // 3 → 'Systeme collectif réseau chaud bouclé'
                                if (this._donnees.Reseau_solaire == 0)
                                {
                                    sto.fI_Qdwsa = 0;
                                }
                                else
                                {
                                    sto.fI_Qdwsa = 0.25 * this.fI_F[mois, 0] * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                }
                                break;
                            case 4: // 4 → 'Systeme collectif réseau chaud a boucle'
                                if (this._donnees.Reseau_solaire == 0)
                                {
                                    sto.fI_Qdwsa = 0;
                                }
                                else
                                {
                                    sto.fI_Qdwsa = 0.4 * this.fI_F[mois, 0] * this.fI_Q_ECS[mois] * (sto.Vn * sto.Nb_identique / this.fT_Volume_totale_stockage);
                                }
                                break;
                        }
                    }
                    else
                    {
                        sto.fI_Qdwsa = 0;
                    }
                    // Adds this storage's loss to the month's total.
                    this.fI_Qdwsa[mois] += sto.fI_Qdwsa;
                }
            }
        }

        /// <summary>
        /// Fonction Calcul_perte_stockage
        /// </summary>
        private void m_Calcul_perte_stockage()
        {
            int mois = this.fI_mois - 1;
            // Systeme above 1 walks the storages; Systeme 1 walks the water heaters; any other
            // value adds nothing.
            if (this._donnees.Systeme > 1)
            {
                foreach (NoyauSolaireStockage sto in this._stockages)
                {
                    if (sto.usage == 0 || sto.usage == 2)
                    {
                        int Systeme_Installation = this._donnees.Installation;
                        switch (Systeme_Installation)
                        {
                            // Cas appoint en sous station RCU
                            case 0:
                            case 3:  // « Réseau de chauffage urbain bouclé »
                            case 4:  // « Réseau de chauffage urbain non bouclé »
                                // For installations 0, 3 and 4, the backup factor falls linearly
                                // once the solar fraction reaches 0.75. For example, F = 0.9 gives
                                // 4 * 0.1 = 0.4, and F = 0.75 gives exactly 1, so the factor has
                                // no jump.
                                if (this.fI_F[mois, 0] < 0.75)
                                {
                                    this.fI_Ca = 1.0;
                                }
                                else
                                {
                                    this.fI_Ca = 4.0 * (1.0 - this.fI_F[mois, 0]);
                                }
                                break;
                            // Cas appoint directe
                            case 1:  //« Production collective Maison individuelle » 
                            case 2:  //« Production collective »
                            default:
                                this.fI_Ca = 1.0;
                                break;
                        }

                        // The backup part starts at zero. Installation values outside 0..4, and
                        // installations 3 and 4 with Appoint_integre 1, keep it at zero.
                        sto.fI_Qgw_part_appoint = 0.0;
                        int Systeme_Installation2 = this._donnees.Installation;
                        switch (Systeme_Installation2)
                        {
                            // INTEGRÉ AU SYSTÈME SOLAIRE
                            case 0:  //« Production collective Maison individuelle » (Collectif)
                                if (sto.Appoint_integre == 0)
                                {
                                    sto.fI_Qgw_part_appoint = 0;
                                }
                                else if (sto.Appoint_integre == 1)
                                {
                                    // Appoint_integre 1 also multiplies by fT_Faux, while 2 leaves
                                    // it out. Both use the occupied days of the month and the
                                    // backup factor fI_Ca.
                                    sto.fI_Qgw_part_appoint = sto.Vn * sto.fT_Faux * sto.fT_Cr * 45.0 * fI_NjOcc[mois] * this.fI_Ca;
                                }
                                else if (sto.Appoint_integre == 2)
                                {
                                    sto.fI_Qgw_part_appoint = sto.Vn * sto.fT_Cr * 45.0 * fI_NjOcc[mois] * this.fI_Ca;
                                }
                                break;
                            // Cas appoint en production collective
                            case 1:  //« Production collective Maison individuelle » : collectif (original idem logement collectif)
                            case 2:  //« Production collective » : Collectif
                                if (sto.Appoint_integre == 0)
                                {
                                    sto.fI_Qgw_part_appoint = 0.0;
                                }
                                else if (sto.Appoint_integre == 2)
                                {
                                    // For installations 1 and 2, every non-zero Appoint_integre
                                    // uses the same formula, without fI_Ca (which is 1 here
                                    // anyway).
                                    sto.fI_Qgw_part_appoint = sto.Vn * sto.fT_Cr * 45.0 * fI_NjOcc[mois];
                                }
                                else
                                    sto.fI_Qgw_part_appoint = sto.Vn * sto.fT_Cr * 45.0 * fI_NjOcc[mois];
                                break;
                            case 3:  // « Réseau de chauffage urbain bouclé »
                            case 4:  // « Réseau de chauffage urbain non bouclé »
                                if (sto.Appoint_integre == 0)
                                {
                                    sto.fI_Qgw_part_appoint = 0;
                                }
                                else if (sto.Appoint_integre == 2)   // "Chaudière bois", "Chaudière gaz à condensation", "Chaudière gaz non condensable", "Chaudière fioul", "Autre générateur mode chauffage", "PAC double service", "PAC air/air"
                                {
                                    sto.fI_Qgw_part_appoint = sto.Vn * sto.fT_Cr * 45.0 * fI_NjOcc[mois] * this.fI_Ca;
                                }
                                break;
                        }

                        // The recoverable part weights the backup loss by fT_RecGenBS. Both totals
                        // count identical units through Nb_identique.
                        this.fI_Qgw_rec[mois] += (sto.fI_Qgw_part_appoint * sto.Nb_identique * sto.fT_RecGenBS);
                        this.fI_Qgw_appoint[mois] += (sto.fI_Qgw_part_appoint * sto.Nb_identique);
                    }
                }
            }
            else if (this._donnees.Systeme == 1)
            {
                // For ECS-only systems, each water heater uses its own Faux with the same backup
                // factor rule as the storages, and no Nb_identique.
                foreach (NoyauSolaireChauffeEau cet in this._chauffe_eaux)
                {
                    int Systeme_Installation = this._donnees.Installation;
                    switch (Systeme_Installation)
                    {
                        // Cas appoint en sous station RCU
                        case 0:
                        case 3:
                        case 4:
                            if (this.fI_F[mois, 0] < 0.75)
                            {
                                this.fI_Ca = 1.0;
                            }
                            else
                            {
                                this.fI_Ca = 4.0 * (1.0 - this.fI_F[mois, 0]);
                            }
                            break;
                        // Cas appoint directe
                        case 1:  //« Production collective Maison individuelle » (original indiv)
                        case 2:  //« Production collective » : Collectif
                        default:
                            this.fI_Ca = 1.0;
                            break;
                    }

                    cet.fI_Qgw_part_appoint = cet.Vn * cet.Faux * cet.fT_Cr * 45.0 * fI_NjOcc[mois] * this.fI_Ca;

                    this.fI_Qgw_rec[mois] += (cet.fI_Qgw_part_appoint * cet.fT_RecGenBS);
                    this.fI_Qgw_appoint[mois] += cet.fI_Qgw_part_appoint;
                }
            }
        }

        /// <summary>
        /// Fonction Calcul_conso_auxiliaires
        /// </summary>
        private void m_Calcul_conso_auxiliaires()
        {
            // a is the pump running time of the month. The table duration fT_Solaire_D is scaled
            // by the demand over 40 % of the month's collectable energy, capped at 1.
            double a = 0.0;
            int mois = this.fI_mois - 1;
            // SOLAIRE_CAPTEUR
            if (this._capteurs.Count > 0)
            {
                // System_Calc_Capteur == 0 → Calcul capteur
                if (this._capteurs.Surface > 0)
                {
                    // Example: ISC 100, surface 10 m², 30 days give 100 * 10 * 0.4 * 720 = 288000.
                    // A demand of 144000 gives a ratio of 0.5, so a duration of 200 becomes 100.
                    a = (this.fT_Solaire_D[mois] * Math.Min(1.0, (fI_Q_CH[mois] + this.fI_Q_ECS[mois]) / (this.ISC(this.fI_mois) * this._capteurs.Surface * 0.4 * this.fT_Duree_mois[mois] * 24.0)));
                }
                else
                {
                    a = 0.0;
                }
            }
            // SOLAIRE_CHAUFFAGE_ECS
            else if (this._donnees.Systeme == 1 && this._chauffe_eaux.Count > 0)
            {
                if (this._chauffe_eaux.Surface > 0)
                {
                    // Water heaters are used only when there are no collectors and Systeme is 1,
                    // and only ECS demand counts. Otherwise a stays 0.
                    a = (this.fT_Solaire_D[mois] * Math.Min(1.0, this.fI_Q_ECS[mois] / (this.ISC(this.fI_mois) * this._chauffe_eaux.Surface * 0.4 * this.fT_Duree_mois[mois] * 24.0)));
                }
                else
                {
                    a = 0.0;
                }
            }

            // The product with fI_Pax replaces the month's value rather than adding to it. For
            // example, 100 h at 100 W gives 10000.
            this.fI_Cax[mois] = this.fI_Pax * a; // resultat
        }

        /// <summary>
        /// Fonction init
        /// </summary>
        public void m_Init()
        {
            // CORRESPOND A LA DONNEE : Calcul_capteur Yes/NO

            switch (this.Parametres.ZoneClimatique)
            {
                // Each zone selects 12 monthly durations (fT_Solaire_D) and 12 monthly solar
                // values (fT_Solaire_V). Any zone string not listed falls back to the H3 values.
                case "H1A":
                    this.fT_Solaire_D = new int[] { 57, 81, 202, 150, 181, 208, 246, 205, 156, 103, 59, 47 };
                    this.fT_Solaire_V = new int[] { 52, 84, 119, 153, 183, 187, 184, 187, 157, 104, 61, 41 };
                    break;
                case "H1B":
                    this.fT_Solaire_D = new int[] { 54, 71, 112, 187, 198, 214, 252, 202, 160, 89, 79, 56 };
                    this.fT_Solaire_V = new int[] { 46, 80, 117, 156, 183, 193, 199, 189, 148, 98, 58, 40 };
                    break;
                case "H1C":
                    this.fT_Solaire_D = new int[] { 68, 91, 165, 145, 167, 213, 277, 261, 186, 122, 69, 57 };
                    this.fT_Solaire_V = new int[] { 65, 98, 146, 174, 190, 207, 221, 212, 178, 117, 74, 59 };
                    break;
                case "H2A":
                    this.fT_Solaire_D = new int[] { 89, 76, 205, 162, 188, 248, 231, 217, 146, 111, 84, 81 };
                    this.fT_Solaire_V = new int[] { 59, 85, 119, 153, 184, 193, 190, 185, 159, 110, 75, 52 };
                    break;
                case "H2B":
                    this.fT_Solaire_D = new int[] { 78, 118, 188, 205, 244, 290, 340, 251, 234, 145, 119, 119 };
                    this.fT_Solaire_V = new int[] { 70, 105, 154, 187, 210, 214, 203, 207, 208, 124, 77, 64 };
                    break;
                case "H2C":
                    this.fT_Solaire_D = new int[] { 107, 124, 169, 183, 191, 255, 291, 295, 179, 113, 119, 80 };
                    this.fT_Solaire_V = new int[] { 84, 121, 159, 183, 198, 206, 218, 210, 183, 123, 83, 69 };
                    break;
                case "H2D":
                    this.fT_Solaire_D = new int[] { 142, 195, 262, 242, 236, 315, 376, 326, 248, 197, 160, 156 };
                    this.fT_Solaire_V = new int[] { 110, 149, 181, 207, 227, 246, 259, 256, 219, 156, 115, 99 };
                    break;
                case "H3":
                    this.fT_Solaire_D = new int[] { 138, 104, 212, 235, 288, 282, 334, 285, 245, 201, 203, 154 };
                    this.fT_Solaire_V = new int[] { 124, 136, 180, 199, 215, 233, 244, 245, 216, 161, 122, 116 };
                    break;
                default:
                    this.fT_Solaire_D = new int[] { 138, 104, 212, 235, 288, 282, 334, 285, 245, 201, 203, 154 };
                    this.fT_Solaire_V = new int[] { 124, 136, 180, 199, 215, 233, 244, 245, 216, 161, 122, 116 };
                    break;
            }

            // VX and VY are reset here before the sums below, so repeated m_Init calls do not
            // accumulate them.
            this.VX = 0.0;
            this.VY = 0.0;

            // The corrections are set before the per-month calls, which only read
            // CorrectionSolaire and CW.
            this.m_Solaire_Capteur_Calcul();  // corespond a SOLAIRE_CALCUL_CAPTEUR (ok)
            this.m_SOLAIRE_PLANCHER_CALCUL_CW();

            // SOLAIRE_STOCKAGE pas besoin 

            if (this._donnees.Systeme > 1)
            {
                // Each component's m_Init runs before its fT_SystemValueX/Y are read. Collectors
                // count for Systeme above 1, and water heaters count otherwise.
                foreach (NoyauSolaireCapteur cap in this._capteurs)
                {
                    cap.m_Init();
                    VX += cap.fT_SystemValueX;
                    VY += cap.fT_SystemValueY;
                }
            }
            else
            {
                foreach (NoyauSolaireChauffeEau cet in this._chauffe_eaux)
                {
                    cet.m_Init();
                    VX += cet.fT_SystemValueX;
                    VY += cet.fT_SystemValueY;
                }
            }

            // Only storages without integrated backup add to the total volume used for the
            // distribution loss shares. Every storage is initialized, whatever its type.
            foreach (NoyauSolaireStockage sto in this._stockages)
            {
                if (sto.Appoint_integre == 0)
                {
                    this.fT_Volume_totale_stockage += (sto.Vn * sto.Nb_identique);
                }
                sto.m_Init();
            }

            double capteurATotal = this._capteurs.Select(cap=>cap.Capteur_A).Sum();
            double chauffeEauATotal = this._chauffe_eaux.Select(ce=>ce.SWH_A).Sum();

            // In automatic mode, the power is 50 plus 5 per unit of summed area. For example, a
            // collector area total of 10 gives 100. With no collectors and Systeme not 1, fI_Pax
            // keeps the value it already had.
            if (this._donnees.PaxAuto == 1)
            {
                if (this._capteurs.Count > 0)
                {
                    this.fI_Pax = 50.0 + 5.0 * capteurATotal;
                }
                else if (this._donnees.Systeme == 1 && this._chauffe_eaux.Count > 0)
                {
                    this.fI_Pax = 50.0 + 5.0 * chauffeEauATotal;
                }
            }
            else
            {
                this.fI_Pax = this._donnees.Pax;
            }

            // With no collector and no water-heater area at all, the auxiliary power is forced to
            // 0, overriding both the automatic and the entered value.
            if (capteurATotal == 0 && chauffeEauATotal == 0)
            {
                this.fI_Pax = 0;
            }
        }

        public void Clear()
        {
            // Resets the monthly state and the values derived in m_Init. fI_Q_ECS, fI_Q_CH, fI_F
            // and the public loss arrays are left as they are.
            this.fI_mois = 0;
            this.fI_NjOcc = null;

            this.CorrectionSolaire = 0;
            this.CW = 0;
            this.fT_Volume_totale_stockage = 0;
            this.fI_Ca = 0;
            this.fI_Pax = 0;
            this.VX = 0;
            this.VY = 0;

            // The sunshine tables are zeroed in place, so m_Init must have created them before
            // Clear is called.
            for (int i = 0; i < 12; i++)
            {
                fT_Solaire_D[i] = 0;
                fT_Solaire_V[i] = 0;
            }

            // Each collector, storage and water heater clears its own derived state as well.
            foreach (NoyauSolaireCapteur cap in this._capteurs)
            {
                cap.Clear();
            }

            foreach (NoyauSolaireStockage sto in this._stockages)
            {
                sto.Clear();
            }

            foreach (NoyauSolaireChauffeEau cet in this._chauffe_eaux)
            {
                cet.Clear();
            }
        }
        
    }
}
