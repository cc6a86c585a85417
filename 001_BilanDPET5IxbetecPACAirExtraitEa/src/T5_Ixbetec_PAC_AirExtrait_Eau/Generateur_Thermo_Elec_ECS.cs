using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Xml.Serialization;
using RT2012.Extensions;
using RT2012.Extensions.Enums;

using T5_Ixbetec_PAC_AirExtraitEau;

namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    #region Class Generateur_ThermoElec_ECS : Monoposte ECS
    /// <summary>
    /// Hot-water side of the same heat pump. It has no continuous-mode degradation; compressor
    /// power is simply proportional to load, and auxiliaries depend on IdEcs_Seul.
    /// </summary>
    class Generateur_Thermo_Elec_ECS : Generateur_Thermo_Elec_MonoPoste, IMoteur_Service_ECS
    {
        #region Constantes
        private const double Cpa = 1006.0; //Chaleur spécifique de l'air humide en J/(kg dk)
        private const double COP_Utile_Max_air_extrait_ECS = 2.64; // Matrice 15 / 2 chauffe eau 7/54
        private const double COP_Utile_Max_air_melange_ECS = 2.85; // - 2,3,8,9  Matrice 15/2     | En prenant les conditions 7/54Eu/16/90Ex - Mélange 30/70

        #endregion

        #region Variables privées
        private bool mIsFirstTimeStep;
        private double m_Paux_Ecs;
        #endregion

        #region Constructor
        public Generateur_Thermo_Elec_ECS()
        {
            mIsFirstTimeStep = true;
            Q_Cef_Ecs = new RT_Consommations_Energies();
        }

        ~Generateur_Thermo_Elec_ECS()
        {
            Q_Cef_Ecs = null;
        }
        #endregion

        #region Defining accessors

        public double Paux_Ecs
        {
            get
            {
                return m_Paux_Ecs;
            }
            set
            {
                m_Paux_Ecs = value;
            }
        }
        #endregion

        #region Méthodes

        // récupération de la temperature extérieure
        public double Theta_ext 
        { get; set; }

        private void Convert_Donnees_Generateur()
        {
            m_Id = pData.Index;
            m_Name = pData.Name;

            this.Theta_Max_Av = pData.Theta_Max_Av_Ecs;
            this.Theta_Min_Am = pData.Theta_Min_Am_Ecs;
               // 6 - Btex - BTu - BTI 
            this.Lim_Theta = pData.Lim_Theta_Ecs;

            double Cop_from_product_data_sheet;
            double Pabs_from_product_data_sheet;
           {
                Cop_from_product_data_sheet = pData.Val_Cop_ECS;
                Pabs_from_product_data_sheet = pData.Val_Pabs_ECS;
           }


            // 7 - Matrices performances et Puissances
            // Cas ou une source amont melange air ext /air extrait
            if (this.Source_Amont is T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur.T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur)
            {
                        // Cas où c'est la PAC au mélange
                        if ((-5.0 <= Theta_ext) && (Theta_ext <= 10.0))
                        {
                            // On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C || Matrices limitées à 35°C soufflage)
                            // On gère uniquement une matrice à l'unité séléctionnée (4,2) par un calcul linéaire des coefficients
                            // Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes
                            int offset_i, offset_j;
                            // Between -5 and 10 °C inclusive, 7 x 5 tables with the product point
                            // at (4,2) go to the mixed-air builder. Theta_ext is read on every
                            // call, so it must be set before each Run_Ecs.
                            offset_i = 4 ; offset_j = 2;
 
                            double[,] New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs = new double[7, 5];
                            double[,] New_Matrice_COP_Chauffage = new double[7, 5];
                            double[,] New_Matrice_Conso_Chauffage = new double[7, 5];

                            New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs[offset_i, offset_j] = 1;
                            New_Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                            New_Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;

                            Outils_Prepro.Create_Matrices_Pac_air_melange_eau_Ecs(pData.Name, pData.Statut_Val_Pivot_Ecs, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, COP_Utile_Max_air_melange_ECS, New_Matrice_Conso_Chauffage, New_Matrice_COP_Chauffage, New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                            // Nominal values are read from the pivot cell of the tables returned
                            // by ref: 2 absorbed at COP 2.5 gives Pn_Gen_Ecs 5.
                            Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                            Pn_Gen_Ecs = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i,offset_j];
                        }
                        else
                        {
                            // On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C || Matrices limitées à 35°C soufflage)
                            // On gère uniquement une matrice à l'unité séléctionnée (4,3) par un calcul linéaire des coefficients
                            // Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes
                            int offset_i, offset_j;
                            // Outside -5 to 10 °C, 7 x 6 tables with the product point at (4,3) go
                            // to the extract-air builder with COP_Utile_Max_air_extrait_ECS.
                            offset_i = 4; offset_j = 3;
                            double[,] New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs = new double[7, 6];
                            double[,] New_Matrice_COP_Chauffage = new double[7, 6];
                            double[,] New_Matrice_Conso_Chauffage = new double[7, 6];

                            New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs[offset_i, offset_j] = 1;
                            New_Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                            New_Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;

                            Outils_Prepro.Create_Matrices_Pac_air_extrait_eau_Ecs(pData.Name, pData.Statut_Val_Pivot_Ecs, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, COP_Utile_Max_air_extrait_ECS, New_Matrice_Conso_Chauffage, New_Matrice_COP_Chauffage, New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                            Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                            Pn_Gen_Ecs = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i, offset_j];
                        }

                }
            else if (this.Source_Amont.Idamont_Air_Type == RT_Types_Source_Amont_Air.Source_Air_Extrait)
            {
                //---------------------------------------------------------1-------------------------------------------------------------//
                //---- On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C) ----//
                //-- On gère uniquement une matrice à l'unité séléctionnée (4,3) par un calcul linéaire des coefficients Ok azypthonique --//
                //- Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes Ok azypthonique + classe TH_BCE --//
 
                int offset_i, offset_j;
                offset_i = 4; offset_j = 3;
                double[,] New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs = new double[7, 6];
                double[,] New_Matrice_COP_Chauffage = new double[7, 6];
                double[,] New_Matrice_Conso_Chauffage = new double[7, 6];

                New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs[offset_i, offset_j] = 1;
                New_Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                New_Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;
 
                 Outils_Prepro.Create_Matrices_Pac_air_extrait_eau_Ecs(pData.Name, pData.Statut_Val_Pivot_Ecs, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, COP_Utile_Max_air_extrait_ECS, New_Matrice_Conso_Chauffage, New_Matrice_COP_Chauffage, New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ecs, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                Pn_Gen_Ecs = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i, offset_j];
                }
                else
                                {
                 // The mixing-source type test runs first, so any other source must be of
                 // extract-air type or this throws.
                 throw new Exception("T5_Ixbetec_PAC_AirExtrait_Eau : la source amont doit être de type air extrait ou mélange air extrait/air extérieur.");
                                }


            // 8 - Longueur du tableau des Theta amont et aval
            m_Nb_Theta_Amont = m_Val_Theta_Amont.Length;
            // No auxiliary power is derived here: m_Paux_Ecs is set only through the Paux_Ecs
            // setter.
            m_Nb_Theta_Aval = m_Val_Theta_Aval.Length;

            // Thermo Elec
            // 9 - Initialisation de variable propre au Gen_TBEf
            this.Pmax = Pn_Gen_Ecs; // Pmax du Gen_TEF est la puisance nominal par défaut

        }

        /// <summary>
        /// Nothing to prepare: part load is called directly, without a delegate.
        /// </summary>
        public void Initialise()
        {
        }

        protected override void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // The partial-load step reads m_Pabs_pc and m_Pfou_pc, so it runs after the full-load
            // steps.
            Calcul_Performance_Pleine_Charge(aTheta_aval);
            Calcul_Puissance_Absorbee_Pleine_Charge();
            Calcul_Puissance_Fournie_Pleine_Charge();
            Calcul_Performance_Charge_Partielle();
        }

        private void Calcul_Puissance_Absorbee_Pleine_Charge()
        {
            double CompIdAv = 1 - this.m_CTheta_Av;
            double CompIdAm = 1 - this.m_CTheta_Am;
            // Same bilinear interpolation as for heating, with downstream index first and 1-based
            // indices, but not scaled by the availability ratio.
            m_Pabs_pc =
              (
                CompIdAv * CompIdAm *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_1 - 1]
                +
                CompIdAv * this.m_CTheta_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_2 - 1]
                +
                this.m_CTheta_Av * CompIdAm *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_1 - 1]
                +
                this.m_CTheta_Av * this.m_CTheta_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_2 - 1]
              );
        }

        private void Calcul_Performance_Charge_Partielle()
        {
            // Auxiliaries are removed at their full value regardless of availability, e.g. 2 -
            // 0.05 = 1.95.
            this.m_Pcomp_pc = this.m_Pabs_pc - this.m_Paux_Ecs;
            // Capping at full-load output keeps m_LR at or below 1.
            this.m_Pfou_LR = Math.Min(Qreqact, m_Pfou_pc);
            this.m_LR = m_Pfou_LR / m_Pfou_pc;
            // COP stays constant at part load, so compressor power is proportional to LR: with
            // 1.95 at full load, LR 0.5 gives 0.975.
            this.m_Pcomp_LR = this.m_LR * m_Pcomp_pc;
            this.m_Pcompma = 0.0;
            this.Finalisation_Calcul_Performances_Charge_Partielle();
        }

        private void Finalisation_Calcul_Performances_Charge_Partielle()
        {
            // With IdEcs_Seul 0 the auxiliaries follow the load; with 1 they run at full power. LR
            // 0.5 and Paux_Ecs 0.05 give 0.025 or 0.05.
            m_Paux = m_LR * m_Paux_Ecs + IdEcs_Seul * (1 - m_LR) * m_Paux_Ecs;
            m_Pabs_LR = m_Pcomp_LR + m_Paux + m_Pcompma;
            // Gross COP including auxiliaries. It stays 0 in the stopped case, where Run_Ecs sets
            // it directly.
            m_COP_LR = m_Pfou_LR / m_Pabs_LR;
        }

        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            // Taux_Charge and R_fonctecs both carry the raw load ratio.
            Taux_Charge = m_LR;

            //Ecriture des donnees en sortie.
            //Cas ou les donnees doivent etre multipliees par le rendement de la pac

            Q_cons = Data.Rdim * m_Pabs_LR;
            Q_fou = Data.Rdim * m_Pfou_LR;

            // When stopped, m_COP_LR is 0, so Eta_eff is 0.
            Eta_eff = m_COP_LR;

            Qrest = Data.Rdim * (Qreqact - m_Pfou_LR);

            Phi_Rejet = Math.Min(0.0, (m_Pcomp_LR + m_Pcompma - m_Pfou_LR) * Data.Rdim); //pour affichage PAc sur moteur_Rejets

            Pmax = m_Pfou_pc;

            R_fonctecs = m_LR;
        }
        #endregion
        #region Attributs publics exportés

        public int IdEcs_Seul
        {
            get;
            set;
        }
        #endregion

        #region IMoteur_Service_ECS
        public override RT_Types_Fonctionnements_Generateur Id_Fou_Gen
        {
            get
            {
                return RT_Types_Fonctionnements_Generateur.Fonctionnement_ECS;
            }
        }

        public double Pn_Gen_Ecs { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }

        public double R_fonctecs { get; private set; }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            // Cleared on each call so that only this step's consumption is booked.
            Q_Cef_Ecs.Clear();
            Init_Variables();

            // Rebuilt on every call after Init_Variables, so Theta_ext and pData changes apply
            // from the next step.
            Convert_Donnees_Generateur();

            // Divided by Rdim here and multiplied back by it in the outputs.
            Qreqact = aQreq / pData.Rdim;

            // Zero availability does not stop the machine here. The temperature tests follow the
            // same rules: the "and" limit needs both conditions, the "or" limit needs either.
            if ((aQreq == 0.0) || ((Lim_Theta == E_Lim_T.Limite_sur_Tmax_et_Tmin) && (Theta_amont < Theta_Min_Am && aTheta_aval > Theta_Max_Av) || (Lim_Theta == E_Lim_T.Limite_sur_Tmax_ou_Tmin) && ((Theta_amont < Theta_Min_Am) || (aTheta_aval > Theta_Max_Av))))
            {
                // Le générateur est hors de son domaine de fonctionnement et ne fournit pas la chaleur demandée, et il consomme pas de l'énergie.
                m_LR = 0.0;
                m_COP_LR = 0.0;
                m_Pfou_LR = 0.0;
                // Only the value 1 keeps auxiliaries running while stopped, whereas the part-load
                // formula multiplies by IdEcs_Seul.
                if (IdEcs_Seul == 1)
                {
                    m_Pabs_LR = m_Paux_Ecs;
                }
                else
                {
                    m_Pabs_LR = 0.0;
                }
            }
            else
            {
                 Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            }
            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ecs[this.Id_En_Gen] = m_Pabs_LR * Data.Rdim; // besoin d'energie du generateur // Q_cons est le besoin d'energie du générateur
            return Q_fou;
        }
        #endregion
    }
    #endregion
}
