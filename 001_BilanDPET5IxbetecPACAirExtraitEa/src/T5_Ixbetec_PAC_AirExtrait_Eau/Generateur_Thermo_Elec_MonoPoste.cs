using System;

using RT2012.Extensions;

namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    /// <summary>
    /// Base for an electric thermodynamic generator. It interpolates the full-load COP from a table
    /// indexed by downstream and upstream temperature. The load-dependent part is left to derived
    /// classes through Calcul_Differencie and Calcul_Final_Donnees_Sortie.
    /// </summary>
    abstract class Generateur_Thermo_Elec_MonoPoste : Moteur_Object_Base, IMoteur_Generateur_Thermodynamique
    {


        #region Variables membres
        /// <summary>
        /// Indice de la température amont inférieure
        /// </summary>
        protected Int32 m_I_Theta_Am_1;

        /// <summary>
        /// Indice de la température amont supérieure
        /// </summary>
        protected Int32 m_I_Theta_Am_2;

        /// <summary>
        /// Valeur de la température amont inférieure
        /// </summary>
        protected Double m_Theta_Am_1;

        /// <summary>
        /// Valeur de la température amont supérieure
        /// </summary>
        protected Double m_Theta_Am_2;

        /// <summary>
        /// Nombre de valeurs de température amont
        /// </summary>
        protected Int32 m_Nb_Theta_Amont;

        /// <summary>
        /// Coefficient de calcul d'interpolation sur la température amont
        /// </summary>
        protected Double m_CTheta_Am;

        /// <summary>
        /// Valeur de la température aval inférieure
        /// </summary>
        protected Double m_Theta_Av_1;

        /// <summary>
        /// Variable m_Theta_Av_2 : Valeur de la température aval supérieure
        /// </summary>
        protected Double m_Theta_Av_2;

        /// <summary>
        /// Variable m_Nb_Theta_Aval : Nombre de valeurs de température aval
        /// </summary>
        protected Int32 m_Nb_Theta_Aval;

        /// <summary>
        /// Variable m_I_Theta_Av_1 : Indice de la température aval inférieure
        /// </summary>
        protected Int32 m_I_Theta_Av_1;

        /// <summary>
        /// Variable m_I_Theta_Av_2 : Indice de la température aval supérieure
        /// </summary>
        protected Int32 m_I_Theta_Av_2;

        /// <summary>
        /// Variable m_CTheta_Av : Coefficient de calcul d'interpolation sur la température aval
        /// </summary>
        protected Double m_CTheta_Av;

        /// <summary>
        /// Variable m_Pabs_pc : Puissance absorbée à pleine charge issu de la formule de régression
        /// </summary>
        protected Double m_Pabs_pc;

        /// <summary>
        /// Variable m_Pfou_pc : Puissance fournie à pleine charge
        /// </summary>
        protected Double m_Pfou_pc;

        /// <summary>
        /// Variable m_Pcomp_pc : Puissance du compresseur à pleine charge
        /// </summary>
        protected Double m_Pcomp_pc;

        /// <summary>
        /// Variable m_Pfou_LR : Puissance fournie à la charge réelle
        /// </summary>
        protected Double m_Pfou_LR;

        /// <summary>
        /// Variable m_LR : Taux de charge à la charge réelle
        /// </summary>
        protected Double m_LR;

        /// <summary>
        /// Variable m_Pcomp_LR : Puissance du compresseur à la charge réelle
        /// </summary>
        protected Double m_Pcomp_LR;

        /// <summary>
        /// Variable m_Pcompma : Puissance du compresseur de la machine
        /// </summary>
        protected Double m_Pcompma;

        /// <summary>
        /// Variable m_COP_LR : COP à la charge réelle
        /// </summary>
        protected Double m_COP_LR;

        /// <summary>
        /// Variable m_Pabs_LR : Puissance absorbée à la charge réelle
        /// </summary>
        protected Double m_Pabs_LR;

        /// <summary>
        /// Variable m_Paux : Puissance des auxiliaires
        /// </summary>
        protected Double m_Paux;

        /// <summary>
        /// Variable m_COP_pc : COP à pleine charge
        /// </summary>
        protected Double m_COP_pc;

        /// <summary>
        /// Variable m_Val_Theta_Amont : Valeurs des températures amont
        /// </summary>
        protected Double[] m_Val_Theta_Amont;

        /// <summary>
        /// Variable m_Val_Theta_Aval : Valeurs des températures aval
        /// </summary>
        protected Double[] m_Val_Theta_Aval;

        /// <summary>
        /// Variable m_Matrice_Performances : Matrice des performances
        /// </summary>
        protected Double[,] m_Matrice_Performances;

        /// <summary>
        /// Variable m_Matrice_Puissance_Absorbee_Pleine_Charge : Matrice des puissances absorbées
        /// </summary>
        protected Double[,] m_Matrice_Puissance_Absorbee_Pleine_Charge;

        #endregion


        #region Propriétés


        /// <summary>
        /// Propriété Matrice_Puissance_Absorbee_Pleine_Charge (Double[,])
        /// </summary>
        protected Double[,] Matrice_Puissance_Absorbee_Pleine_Charge
        {
            get { return m_Matrice_Puissance_Absorbee_Pleine_Charge; }
            set { m_Matrice_Puissance_Absorbee_Pleine_Charge = value; }
        }

        /// <summary>
        /// Propriété Matrice_Performances (Double[,])
        /// </summary>
        protected Double[,] Matrice_Performances
        {
            get { return m_Matrice_Performances; }
            set { m_Matrice_Performances = value; }
        }

        /// <summary>
        /// Propriété Taux (Double)
        /// </summary>
        protected Double Taux
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Data (T5_Ixbetec_PAC_AirExtrait_Eau_Data)
        /// </summary>
        protected T5_Ixbetec_PAC_AirExtrait_Eau_Data pData
        {
            // This is null when Data is not a T5_Ixbetec_PAC_AirExtrait_Eau_Data, because the cast
            // uses as.
            get { return Data as T5_Ixbetec_PAC_AirExtrait_Eau_Data; }
        }

        /// <summary>
        /// Propriété Pabs_Nom (Double)
        /// </summary>
        protected Double Pabs_Nom
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Qreqact (Double)
        /// </summary>
        protected Double Qreqact
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Paux (Double)
        /// </summary>
        public Double Paux
        {
            get { return m_Paux; }
        }

        /// <summary>
        /// Propriété Val_Theta_Amont (Double[])
        /// </summary>
        protected Double[] Val_Theta_Amont
        {
            get { return m_Val_Theta_Amont; }
            set { m_Val_Theta_Amont = value; }
        }

        /// <summary>
        /// Propriété Val_Theta_Aval (Double[])
        /// </summary>
        protected Double[] Val_Theta_Aval
        {
            get { return m_Val_Theta_Aval; }
            set { m_Val_Theta_Aval = value; }
        }

        /// <summary>
        /// Propriété Theta_Max_Av (Double)
        /// </summary>
        protected Double Theta_Max_Av
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Lim_Theta (E_Lim_T)
        /// </summary>
        protected E_Lim_T Lim_Theta
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Theta_Min_Am (Double)
        /// </summary>
        protected Double Theta_Min_Am
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Phi_Vc_Gen (Double)
        /// </summary>
        public Double Phi_Vc_Gen
        {
            // This exposes the same value as Phi_vc, which Init_Variables sets to 0.
            get { return Phi_vc; }
        }


        #endregion

        #region Méthodes

        /// <summary>
        /// Méthode Init_Variables Mise à 0 des valeurs de puissances
        /// </summary>
        protected void Init_Variables()
        {
            // This resets only the power intermediates. COP values, m_Pabs_pc, m_Pcomp_LR and the
            // interpolation indices and bounds keep their last values.
            this.Q_cons = 0.0;
            this.Phi_vc = 0.0;
            this.m_Pcomp_pc = 0.0;
            this.m_Pfou_LR = 0.0;
            this.m_LR = 0.0;
            this.m_Pfou_pc = 0.0;
            this.m_Pabs_LR = 0.0;
            this.Qreqact = 0.0;

        }

        /// <summary>
        /// Méthode Init_OnNewHour Initialisations au début de chaque heure
        /// </summary>
        public void Init_OnNewHour()
        {
            // This clears the hourly outputs so that values from the previous hour are not carried
            // into the next one. It touches none of the fields reset by Init_Variables.
            this.Q_fou = 0.0;
            this.Qrest = 0.0;
            this.Waux_Pro = 0.0;
            this.Eta_eff = 0.0;
            this.Qprelec = 0.0;
            this.Taux_Charge = 0.0;

            this.Waux_Am = 0.0;
        }





        /// <summary>
        /// Méthode Calcul_Performance_Pleine_Charge Calcul de la valeur de la performance en chauffage pour une température aval et une température amont données
        /// </summary>
        /// <param name="aTheta_aval">Valeur de la température aval</param>
        protected void Calcul_Performance_Pleine_Charge(Double aTheta_aval)
        {

            // Order matters here. The coefficients need the bounds and indices set by the two
            // searches, and the final step needs the coefficients. Theta_amont must be set before
            // this call, while the downstream temperature comes in as the argument.
            this.Calcul_Theta_Amont();

            this.Calcul_Theta_Aval(aTheta_aval);

            this.Calcul_Coefficients_interpolation(aTheta_aval);

            this.Calcul_Performance_Pleine_Charge_Final();
        }


        /// <summary>
        /// Méthode Calcul_Theta_Amont Calcul les valeurs de la température amont en vue de l'interpolation
        /// </summary>
        protected void Calcul_Theta_Amont()
        {
            // Below the first grid temperature, both indices point to column 1. The bounds are
            // chosen so that the coefficient comes out 0: (Theta_amont - Theta_amont) / (grid[0] -
            // Theta_amont). The COP is therefore held at the first column, not extrapolated.
            // m_Nb_Theta_Amont must match the array length and be at least 1, or the accesses here
            // go out of range.
            if (this.Theta_amont < Val_Theta_Amont[0])
            {
                m_I_Theta_Am_1 = 1;
                m_I_Theta_Am_2 = 1;
                m_Theta_Am_1 = this.Theta_amont;
                m_Theta_Am_2 = Val_Theta_Amont[0];
                return;
            }

            // Above the last grid value, the coefficient comes out 1. Both indices equal
            // m_Nb_Theta_Amont, so the COP is held at the last column.
            if (this.Theta_amont > Val_Theta_Amont[m_Nb_Theta_Amont - 1])
            {
                m_I_Theta_Am_1 = m_Nb_Theta_Amont;
                m_I_Theta_Am_2 = m_Nb_Theta_Amont;
                m_Theta_Am_1 = Val_Theta_Amont[m_Nb_Theta_Amont - 1];
                m_Theta_Am_2 = this.Theta_amont;
                return;
            }

            // This branch is reached only when Theta_amont equals the single grid value. The
            // bounds keep their previous values, and whatever coefficient they give has no effect
            // because both indices select the same column.
            if (m_Nb_Theta_Amont == 1)
            {
                // Cas où il n'y a qu'une seule valeur de température amont
                m_I_Theta_Am_1 = 1;
                m_I_Theta_Am_2 = 1;
                return;
            }

            // Indices are 1-based, hence the -1 on every array access. The grid must be ascending,
            // since the first entry not below Theta_amont becomes the upper bound. Example: grid
            // {-7, 2, 7} with Theta_amont 4.5 gives indices 2 and 3 and bounds 2 and 7. A value
            // equal to an inner grid point becomes the upper bound with coefficient 1. A value
            // equal to the first point becomes the lower bound with coefficient 0. Either way the
            // exact column is used.
            for (Int32 i = 2; i <= m_Nb_Theta_Amont; i++)
            {
                if (this.Theta_amont <= Val_Theta_Amont[i - 1])
                {
                    m_I_Theta_Am_1 = i - 1;
                    m_I_Theta_Am_2 = i;
                    m_Theta_Am_1 = Val_Theta_Amont[m_I_Theta_Am_1 - 1];
                    m_Theta_Am_2 = Val_Theta_Amont[m_I_Theta_Am_2 - 1];
                    return;
                }
            }
        }


        /// <summary>
        /// Méthode Calcul_Theta_Aval Calcul des valeurs de la température aval en vue de l'interpolation
        /// </summary>
        /// <param name="aTheta_aval">Valeur de la température aval</param>
        protected void Calcul_Theta_Aval(Double aTheta_aval)
        {
            // This applies the same clamping and 1-based search as for the upstream temperature,
            // but to the downstream grid and to the argument rather than a property.
            // m_Nb_Theta_Aval must match the array length and be at least 1.
            if (aTheta_aval < m_Val_Theta_Aval[0])
            {
                m_I_Theta_Av_1 = 1;
                m_I_Theta_Av_2 = 1;
                m_Theta_Av_1 = aTheta_aval;
                m_Theta_Av_2 = m_Val_Theta_Aval[0];
                return;
            }

            if (aTheta_aval > m_Val_Theta_Aval[m_Nb_Theta_Aval - 1])
            {
                m_I_Theta_Av_1 = m_Nb_Theta_Aval;
                m_I_Theta_Av_2 = m_Nb_Theta_Aval;
                m_Theta_Av_1 = m_Val_Theta_Aval[m_Nb_Theta_Aval - 1];
                m_Theta_Av_2 = aTheta_aval;
                return;
            }

            if (m_Nb_Theta_Aval == 1)
            {
                m_I_Theta_Av_1 = 1;
                m_I_Theta_Av_2 = 1;
                return;

            }

            for (Int32 i = 2; i <= m_Nb_Theta_Aval; i++)
            {
                if (aTheta_aval <= m_Val_Theta_Aval[i - 1])
                {
                    m_I_Theta_Av_1 = i - 1;
                    m_I_Theta_Av_2 = i;
                    m_Theta_Av_1 = m_Val_Theta_Aval[m_I_Theta_Av_1 - 1];
                    m_Theta_Av_2 = m_Val_Theta_Aval[m_I_Theta_Av_2 - 1];
                    return;
                }
            }
        }


        /// <summary>
        /// Méthode Calcul_Coefficients_interpolation Calcul des coefficients d'interpolation
        /// </summary>
        /// <param name="aTheta_aval">Valeur de la températeur aval</param>
        protected void Calcul_Coefficients_interpolation(Double aTheta_aval)
        {

            // The exact equality test guards the division, and equal bounds give a coefficient of
            // 0. In the clamped cases the bounds differ and give 0 below the grid and 1 above it.
            // Example: bounds 2 and 7 with Theta_amont 4.5 give (4.5 - 2) / 5 = 0.5.
            if (m_Theta_Am_2 == m_Theta_Am_1)
            {
                m_CTheta_Am = 0.0;
            }
            else
            {
                m_CTheta_Am = (this.Theta_amont - m_Theta_Am_1) / (m_Theta_Am_2 - m_Theta_Am_1);
            }

            if (m_Theta_Av_2 == m_Theta_Av_1)
            {
                m_CTheta_Av = 0.0;
            }
            else
            {
                m_CTheta_Av = (aTheta_aval - m_Theta_Av_1) / (m_Theta_Av_2 - m_Theta_Av_1);
            }
        }


        /// <summary>
        /// Méthode Calcul_Performance_Pleine_Charge_Final
        /// </summary>
        protected void Calcul_Performance_Pleine_Charge_Final()
        {
            Double one_m_CTheta_Av = 1.0 - m_CTheta_Av;
            Double one_m_CTheta_Am = 1.0 - m_CTheta_Am;

            // Rows of Matrice_Performances follow the downstream grid and columns follow the
            // upstream grid. The four weights always sum to 1, so a point on the grid returns that
            // cell unchanged. Example: row 1 holding 3.0 and 4.0, row 2 holding 2.0 and 3.0, with
            // both coefficients 0.5, gives 0.25 * (3 + 4 + 2 + 3) = 3.0.
            m_COP_pc = one_m_CTheta_Av * one_m_CTheta_Am * Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_1 - 1] +
                      one_m_CTheta_Av * m_CTheta_Am * Matrice_Performances[m_I_Theta_Av_1 - 1, m_I_Theta_Am_2 - 1] +
                      m_CTheta_Av * one_m_CTheta_Am * Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_1 - 1] +
                      m_CTheta_Av * m_CTheta_Am * Matrice_Performances[m_I_Theta_Av_2 - 1, m_I_Theta_Am_2 - 1];
        }


        /// <summary>
        /// Méthode Calcul_Puissance_Fournie_Pleine_Charge
        /// </summary>
        protected void Calcul_Puissance_Fournie_Pleine_Charge()
        {
            // This needs m_COP_pc from Calcul_Performance_Pleine_Charge and m_Pabs_pc set
            // beforehand. Example: m_Pabs_pc 2.0 and COP 3.5 give 7.0.
            this.m_Pfou_pc = this.m_Pabs_pc * this.m_COP_pc;
        }


        #endregion

        #region Membres de IRT_Calc_Generateur

        /// <summary>
        /// Methode calcul du générateur.
        /// </summary>
        /// <param name="aQreq">Besoin demandé.</param>
        /// <param name="aTheta_aval">Température aval du générateur.</param>
        /// <param name="aRat_puiDispo">Rapport de la puissance requise sur la puissance disponible pour le ventilo chauffage de 0 à 1.</param>
        protected abstract void Calcul_Differencie(Double aQreq, Double aTheta_aval, Double aRat_puiDispo);

        /// <summary>
        /// Methode qui garanti la cohérence des puissances en entrée et  des puissances en sortie.
        /// </summary>
        protected abstract void Calcul_Final_Donnees_Sortie(Double aQreq);

        /// <summary>
        /// Propriété Id_Fou_Gen (RT_Types_Fonctionnements_Generateur)
        /// </summary>
        public abstract RT_Types_Fonctionnements_Generateur Id_Fou_Gen
        {
            get;
        }

        #endregion

        #region Membres de IMoteur_Generateur

        /// <summary>
        /// Propriété Source_Amont (IMoteur_Source_Amont)
        /// </summary>
        public IMoteur_Source_Amont Source_Amont
        {
            get;
            set;
        }

        public Double Theta_amont
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Waux_Am (Double)
        /// </summary>
        public Double Waux_Am
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Data (ICOMETH_Data_Generateur)
        /// </summary>
        public ICOMETH_Data_Generateur Data
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Theta_amb (Double)
        /// </summary>
        public Double Theta_amb
        {
            get;
            set;
        }

        /// <summary>
        /// Propriété Id_En_Gen (RT_Types_Energies)
        /// </summary>
        public RT_Types_Energies Id_En_Gen
        {
            // This is always electricity, whatever the derived class.
            get { return RT_Types_Energies.Elec; }
        }

        /// <summary>
        /// Propriété Phi_Rejet (Double)
        /// </summary>
        public Double Phi_Rejet
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Qrest (Double)
        /// </summary>
        public Double Qrest
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Q_fou (Double)
        /// </summary>
        public Double Q_fou
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Phi_vc (Double)
        /// </summary>
        public Double Phi_vc
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Eta_eff (Double)
        /// </summary>
        public Double Eta_eff
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Qprelec (Double)
        /// </summary>
        public Double Qprelec
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Waux_Pro (Double)
        /// </summary>
        public Double Waux_Pro
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Pmax (Double)
        /// </summary>
        public Double Pmax
        {
            get;
            protected set;
        }

        /// <summary>
        /// Propriété Q_cons (Double)
        /// </summary>
        public Double Q_cons
        {
            get;
            protected set;
        }


        /// <summary>
        /// Propriété Taux_Charge (Double)
        /// </summary>
        public Double Taux_Charge
        {
            get;
            protected set;
        }

        #endregion

    }
}
