using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Xml.Serialization;

using RT2012.Extensions;
using RT2012.Extensions.Enums;

using T5_Ixbetec_PAC_AirExtraitEau;


namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    #region Class Generateur_ThermoElec_Chauffage : PAC eau glycolee / eau Chauffage
    class Generateur_Thermo_Elec_Chauffage : Generateur_Thermo_Elec_MonoPoste, IMoteur_Service_Chauffage
    {
        #region Constantes
        private const double Cpa = 1006.0; //Chaleur spécifique de l'air humide en J/(kg dk)
        // Valeurs par défauts utilisées pour les calculs de performance en mode charge continue (France)
        private const double Deq_Default = 0.5;
        private const double Dfou0_Default = 6;
        private const double LRContMin_Elec_Default = 0.4;      // Rapport de charge minimal en mode continu OBLIGATOIRE quand la PAC est alimentée par une source électrique (l'Arrêté du 30 Septembre 2019 concernant l’étiquetage des PAC en France)
        private const double CCP_LRContMin_Elec_Default = 1.0;  // Coefficient de Correction de Performance OBLIGATOIRE quand la PAC est alimentée par une source électrique (l'Arrêté du 30 Septembre 2019 concernant l’étiquetage des PAC en France)

        private const double Taux_Default = 0.02;    // Taux de consommation des auxiliaires par défaut
        private const double LRContMin_Correction = 0.05; // Valeur corrigée correction de l'écart entre les exigences (TH-BCE 2012 annexe p 17/92, Tableau) et Ixbetec 
        private const double CcpLRContMin_Correction = 0.9; // Valeur corrigée correction de l'écart entre les exigences (TH-BCE 2012 annexe p 17/92, Tableau) et Ixbetec 

        private const double VUM_COP_air_extrait_ch = 3.1 ;
        private const double VUM_COP_air_melange_ch = 2.8;

        #endregion

        #region Variables privées
        private bool mIsFirstTimeStep;
        protected double m_Pcomp_LRcontmin;
        
        protected double m_LR_cycl;

        protected double m_CCP_LRcontmin_net;
        protected double m_COP_LR_net;
        protected double m_COP_pc_net;

        private D_Calcul_Performance_Charge_Non_Nulle_Partielle Calcul_Performance_Charge_Non_Nulle_Partielle;

        #endregion

        #region Constructor
        public Generateur_Thermo_Elec_Chauffage()
        { 
            mIsFirstTimeStep = true;
            Q_Cef_Ch = new RT_Consommations_Energies();
        }

        ~Generateur_Thermo_Elec_Chauffage()
        {
            Q_Cef_Ch = null;
        }
        #endregion

        #region Proprietes privées
        private double LRcontmin { get; set; }
        private double CCP_LRcontmin { get; set; }
        private double Deq { get; set; }
        private double Dfou0 { get; set; }
        #endregion
        #region Méthodes
        private void Convert_Donnees_Generateur()
        {
            m_Id = pData.Index;
            m_Name = pData.Name;


            //------------------ Paramètre d'expertisent Ch Gen_TE ----------------------------//
            //---------------------------------------------------------------------------------//
            
             // 1 - LRcontmin_Ch Necessaire en mode Chauffage (mode charge continue)
             double LRconmin;
             double Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch;

             if(pData.Valeur_Declaree_Defaut_Fonc_Continu_Ch == RT_Valeur_Declaree_Defaut.Valeur_Defaut)
             {
                 // Cas par défaut (non défini au préalable)
                 LRconmin = LRContMin_Elec_Default;
                 Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch = 1.0;
             }
             else
             {
                 // Cas rentré par l'utilisateur
                 E_Valeur_Certifie_Justifiee_Declaree Statut_Fonctionnement_Continu_Ch = pData.Statut_Fonctionnement_Continu_Ch;
                 switch (Statut_Fonctionnement_Continu_Ch)
                 {
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                         Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch = 1;
                         break;
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee:
                         Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch = CcpLRContMin_Correction;
                         break;
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                         Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch = 0.8;
                         break;
                     default:
                         throw new Exception("Statut_Fonctionnement_Continu_Ch non reconnu");
                 }
                 LRconmin = pData.LRcontmin_Ch * Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch;
             }

             double CCP_LRcontmin;
             if (pData.Valeur_Declaree_Defaut_Fonc_Continu_Ch == RT_Valeur_Declaree_Defaut.Valeur_Defaut)
             {
                 CCP_LRcontmin = CCP_LRContMin_Elec_Default;
             }
             else
             {
                 CCP_LRcontmin = pData.CCP_LRcontmin_Ch * Coeff_Val_Cert_Just_Decl_Fonct_Cont_Ch;
             }

             // 2 - Taux (Taux de consommation des auxiliaires)
             double Tx;
             if (pData.Valeur_Declaree_Defaut_Taux_Ch == RT_Valeur_Declaree_Defaut.Valeur_Defaut)
             {
                 // Cas par défaut (non défini au préalable)
                 Tx = Taux_Default;
             }
             else
             {
                 // rentré par l'utilisateur
                 double Coeff_Val_Cert_Just_Decl_Taux_Ch;
                 switch (pData.Statut_Taux_Ch)
                 {
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                         Coeff_Val_Cert_Just_Decl_Taux_Ch = 1;
                         break;
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee:
                         Coeff_Val_Cert_Just_Decl_Taux_Ch = CcpLRContMin_Correction;
                         break;
                     case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                         Coeff_Val_Cert_Just_Decl_Taux_Ch = 0.8;
                         break;
                     default:
                         throw new Exception("Statut_Taux_Ch non reconnu");
                 }
                 Tx = pData.Taux_Ch / Coeff_Val_Cert_Just_Decl_Taux_Ch;
             }


             //------------------ Converion des paramètres d'expertisent Ch Gen_TE ----------------------------//
             //----------------------------------------------------------------------------------------------//

             // 1 - Dfou0 & Deq = Facteur de dégradation (des performance de la pac) en mode charge continue plus Nombre de cycles (Marche / Arrêt)
             // Facteurs de dégradation (Norme NF EN 15316-5-3)
             // Dfou0 = 6 : Temps d’arrêt du générateur
             // Deq = 0.5 : le facteur de dégradation à charge nulle ΔCOPqcycl(0)
             Dfou0 = Dfou0_Default;
             Deq = Deq_Default;

             // 2 - LRcontmin * CCP_LRcontmin
             // LRcontmin naturellement entre 0 et 1 => CCP_LRcontmin est la valeur comble le deifférentiel de performance = NSSi LRcontmin = 0.4 => CCP_LRcontmin = 1.19 ==> la priformance de nselle au LRcontmin = COP à pleine charge * 1.19
             this.LRcontmin = LRconmin + LRContMin_Correction;
             this.CCP_LRcontmin = CCP_LRcontmin * CcpLRContMin_Correction;

             // 4 - Taux
             this.Taux = Tx;
             

             // 5 - Thetas amont et aval en hiver
             this.Theta_Max_Av = pData.Theta_Max_Av_Ch;
             this.Theta_Min_Am = pData.Theta_Min_Am_Ch;

             // 6 - Btex - BTu - BTI 
             this.Lim_Theta = pData.Lim_Theta_Ch;

             // 7 - Cop et Pabs
             double Cop_from_product_data_sheet, Pabs_from_product_data_sheet;
             Cop_from_product_data_sheet = pData.Val_Cop_Ch;
             Pabs_from_product_data_sheet = pData.Val_Pabs_Ch;

             // 7 - Matrices performances et Puissances
             {
                 // Cas ou une source amont melange air ext /air extrait
                 if (this.Source_Amont is T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur.T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur)
                 {
                     // Cas où c'est la PAC au mélange
                     if ((-5.0 <= Theta_ext) && (Theta_ext <= 10.0))
                     {
                         // On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C || Matrices limitées à 35°C soufflage)
                         // On gère uniquement une matrice à l'unité séléctionnée (1,5) par un calcul linéaire des coefficients
                         // Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes
                         int offset_i, offset_j;
                         offset_i = 1; offset_j = 5;
                         double[,] New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch = new double[5, 7];
                         double[,] New_Matrice_COP_Chauffage = new double[5, 7];
                         double[,] New_Matrice_Conso_Chauffage = new double[5, 7];

                         New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch[offset_i, offset_j] = 1;
                         New_Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                         New_Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;

                         Outils_Prepro.Create_Matrices_Pac_Air_Melange_Eaur_Ch(pData.Name, pData.Statut_Val_Pivot_Ch, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, VUM_COP_air_melange_ch, New_Matrice_Conso_Chauffage, New_Matrice_COP_Chauffage, New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                         Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                         Pn_Gen_Ch = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i,offset_j];
                     }
                     else
                     {
                         // On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C || Matrices limitées à 35°C soufflage)
                         // On gère uniquement une matrice à l'unité séléctionnée (1,3) par un calcul linéaire des coefficients
                         // Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes
                         int offset_i, offset_j;
                         offset_i = 1; offset_j = 3;
                         double[,] New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch = new double[5, 5];
                         double[,] New_Matrice_COP_Chauffage = new double[5, 5];
                         double[,] New_Matrice_Conso_Chauffage = new double[5, 5];

                         New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch[offset_i, offset_j] = 1;
                         New_Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                         New_Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;

                         Outils_Prepro.Create_Matrices_Pac_air_extrait_eau_Ch(pData.Name, pData.Statut_Val_Pivot_Ch, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, VUM_COP_air_extrait_ch, New_Matrice_Conso_Chauffage, New_Matrice_COP_Chauffage, New_Matrices_Proportions_air_exterieur_melange_AE_Ext_Ch, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                         Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                         Pn_Gen_Ch = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i, offset_j];
                     }
                 }
                 else
                 {
                     // Cas où c'est la PAC Air Extrait
                     if (this.Source_Amont.Idamont_Air_Type == RT_Types_Source_Amont_Air.Source_Air_Extrait)
                     {
                         //---------------------------------------------------------1-------------------------------------------------------------//
                         //---- On convertit les matrices normées de COP à -7;-15;2 (domaine d'apllication limité de la pac au soufflage à 40°C) ----//
                         //-- On gère uniquement une matrice à l'unité séléctionnée (1,3) par un calcul linéaire des coefficients Ok azypthonique --//
                         //- Tableau des temperatures exterieures en lignes et des temperatures de soufflage en colonnes Ok azypthonique + classe TH_BCE --//

                         int offset_i, offset_j;
                         offset_i = 1; offset_j = 3;
                         double[,] Matrice_Proportions_air_exterieur_melange_AE_Ext_Ch = new double[5, 5];
                         double[,] Matrice_COP_Chauffage = new double[5, 5];
                         double[,] Matrice_Conso_Chauffage = new double[5, 5];

                         Matrice_Proportions_air_exterieur_melange_AE_Ext_Ch[offset_i, offset_j] = 1;
                         Matrice_COP_Chauffage[offset_i, offset_j] = Cop_from_product_data_sheet;
                         Matrice_Conso_Chauffage[offset_i, offset_j] = Pabs_from_product_data_sheet;

                         Outils_Prepro.Create_Matrices_Pac_air_extrait_eau_Ch(pData.Name, pData.Statut_Val_Pivot_Ch, Pabs_from_product_data_sheet, Cop_from_product_data_sheet, VUM_COP_air_extrait_ch, Matrice_Conso_Chauffage, Matrice_COP_Chauffage, Matrice_Proportions_air_exterieur_melange_AE_Ext_Ch, ref m_Val_Theta_Amont, ref m_Val_Theta_Aval, ref m_Matrice_Performances, ref m_Matrice_Puissance_Absorbee_Pleine_Charge, 1, 1);
                         Pabs_Nom = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j];
                         Pn_Gen_Ch = m_Matrice_Puissance_Absorbee_Pleine_Charge[offset_i, offset_j] * m_Matrice_Performances[offset_i, offset_j];
                     }
                     else
                     {
                         throw new Exception("la PAC T5_Ixbetec_PAC_AirExtrait_Eau ne peut être utilisée qu'avec les sources amont de type :\n - T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur \n -Source_Amont (Th-BCE) de type Air_Extrait ");
                     }
                 }

             }

             // 8 - Longueur du tableau des Theta amont et aval
             m_Paux = this.Taux * Pabs_Nom;
             m_Nb_Theta_Amont = m_Val_Theta_Amont.Length;
             m_Nb_Theta_Aval = m_Val_Theta_Aval.Length;

             // 9 - Initialisation de variable propre au Gen_TBEf
             this.Pmax = Pn_Gen_Ch; // Pmax du Gen_TEF est la puisance nominal par défaut

        }

        public void Initialise()
        {
            Calcul_Performance_Charge_Non_Nulle_Partielle = new D_Calcul_Performance_Charge_Non_Nulle_Partielle(Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu);
        }

        protected override void Calcul_Differencie(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Calcul_Performance_Pleine_Charge(aTheta_aval);
            Calcul_Puissance_Absorbee_Pleine_Charge(aRat_puiDispo);
            Calcul_Puissance_Fournie_Pleine_Charge();
            Calcul_Performance_Charge_Partielle(aRat_puiDispo);
        }

        private void Calcul_Puissance_Absorbee_Pleine_Charge(double aRat_puiDispo)
        {
            double CompId_Av = 1 - this.m_CTheta_Av;
            double CompId_Am = 1 - this.m_CTheta_Am;

            m_Pabs_pc =
              (
                CompId_Av * CompId_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_1 - 1]
                +
                CompId_Av * this.m_CTheta_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_1 - 1, this.m_I_Theta_Am_2 - 1]
                +
                this.m_CTheta_Av * CompId_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_1 - 1]
                +
                this.m_CTheta_Av * this.m_CTheta_Am *
                Matrice_Puissance_Absorbee_Pleine_Charge
                [this.m_I_Theta_Av_2 - 1, this.m_I_Theta_Am_2 - 1]
              ) * aRat_puiDispo;

        }

        private void Calcul_Performance_Charge_Partielle(double aRat_puiDispo)
        {
            if ((this.m_Pfou_pc != 0.0) && (this.Qreqact != 0.0))
            {
                this.Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);
            }
            else
            {
                // Le ratio de charge est nul ou la puissance fournie à pleine charge (en mode hors dégivrage) nulle.
                this.Calcul_Performance_Charge_Nulle(aRat_puiDispo);
            }
        }

        private void Calcul_Performance_Charge_Nulle(double aRat_puiDispo)
        {
            m_Pabs_LR = m_Paux * aRat_puiDispo;
        }
        
        private void Init_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo)
        {
            //SUpression de laclcul de Pcomp_LR par le gen_tef
            m_Pcomp_pc = m_Pabs_pc - m_Paux * aRat_puiDispo;
            m_Pfou_LR = Math.Min(this.Qreqact, m_Pfou_pc);
            m_LR = m_Pfou_LR / m_Pfou_pc;
        }

        private void Calcul_Performance_Charge_Non_Nulle_Partielle_Mode_Continu(double aRat_puiDispo)
        {
            Init_Calcul_Performance_Charge_Non_Nulle_Partielle(aRat_puiDispo);

            this.m_LR_cycl = this.m_LR / this.LRcontmin;
            this.m_COP_pc_net = m_Pfou_pc / m_Pcomp_pc;

            if (LRcontmin * m_Pabs_pc < CCP_LRcontmin * m_Paux * aRat_puiDispo)
            {
                throw new Exception("les données de la machine thermodynamique entrées ne permettent pas un calcul correct et ne permettent pas de juger de la conformité réglementaire du projet.");
            }
            m_CCP_LRcontmin_net = (LRcontmin * m_Pcomp_pc * CCP_LRcontmin) / ((LRcontmin * m_Pabs_pc) - (CCP_LRcontmin * m_Paux * aRat_puiDispo));

            if (m_LR >= LRcontmin)
            {
                // Si la PAC continue fonctionner sans défaut auquel cas j'applique la formule : COP_LR_reel = m_COP_pc_net * k + b 
                // Ratio de charge supérieur à LRcontmin

                // Cas valeurs normalisées (LRcontmin = 0.4 < ou = 1.0):
                // 1) Calcul de COP réel
                if (LRcontmin < 1.0)
                {
                    this.m_COP_LR_net = m_COP_pc_net * (1 + (m_CCP_LRcontmin_net - 1) * ((1 - m_LR) / (1 - LRcontmin)));
                }
                else
                { 
                    // PAC qui ne marche pas en dessous du LRcontmin = 1.0) qui implique que le CCP = 1.0
                    this.m_COP_LR_net = m_COP_pc_net * m_CCP_LRcontmin_net;
                }

                // 2) Calcul de la pression réelle de compresseur
                m_Pcomp_LR = m_Pfou_LR / this.m_COP_LR_net;
                m_Pcompma = 0.0;
            }
            else
            {
                // Si la PAC continue fonctionner avec défaut auquel cas j'applique la formule : FFou_LR=FFou_PC * C * ( 1 - ( PLR_Contmin - m_LR ) / PLR_Contmin )
                // Ratio de charge inférieur à LRcontmin (C'est à dire ralenti)
                //SUpression de laclcul de Pcomp_LRcontmin par le gen_tef                
                this.m_Pcomp_LRcontmin = this.m_Pfou_pc * this.LRcontmin / (this.m_COP_pc_net * this.m_CCP_LRcontmin_net);
                this.m_Pcomp_LR = this.m_Pcomp_LRcontmin * (1 - (LRcontmin - m_LR) / LRcontmin);
                this.m_Pcompma = (m_Pcomp_LRcontmin * Deq * this.m_LR_cycl * (1.0 - this.m_LR_cycl)) / Dfou0;
            }

            // Calcul de la puissance absorbée réelle
            this.m_Pabs_LR = this.m_Pcomp_LR + this.m_Paux * aRat_puiDispo + m_Pcompma;
        }

        protected override void Calcul_Final_Donnees_Sortie(double aQreq)
        {
            if (m_Pfou_pc == 0d)
            {
                Taux_Charge = 0d;
            }
            else
            {
                Taux_Charge = m_Pfou_LR / m_Pfou_pc;
            }
            
            //Ecriture des donnees en sortie.
            //Cas ou les donnees doivent etre multipliees par le rendement de la pac

            Q_cons = Data.Rdim * m_Pabs_LR;
            Q_fou = Data.Rdim * m_Pfou_LR;

            Eta_eff = Q_fou / Q_cons;

            Qrest = Data.Rdim * (Qreqact - m_Pfou_LR);

            Phi_Rejet = Math.Min(0.0, (m_Pcomp_LR + m_Pcompma - m_Pfou_LR) * Data.Rdim); //pour affichage PAc sur moteur_Rejets

            Pmax = m_Pfou_pc;
        }
        #endregion

        #region IMoteur_Service_Chauffage
        public override RT_Types_Fonctionnements_Generateur Id_Fou_Gen
        {
            get
            {
                return RT_Types_Fonctionnements_Generateur.Fonctionnement_Chauffage;
            }
        }

        public double Pn_Gen_Ch { get; private set; }

        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            Q_Cef_Ch.Clear();

            Init_Variables();
            Convert_Donnees_Generateur();

            Qreqact = aQreq / pData.Rdim;

            if ((aQreq == 0.0) || (aRat_puiDispo == 0.0) || ((Lim_Theta == E_Lim_T.Limite_sur_Tmax_et_Tmin) && (Theta_amont < Theta_Min_Am && aTheta_aval > Theta_Max_Av)) || ((Lim_Theta == E_Lim_T.Limite_sur_Tmax_ou_Tmin) && ((Theta_amont < Theta_Min_Am) || (aTheta_aval > Theta_Max_Av))))
            {
                // Le générateur est hors de son domaine de fonctionnement et ne fournit pas la chaleur demandée, et il consomme pas de l'énergie.
                m_LR = 0;
                m_Pabs_LR = aRat_puiDispo*Paux;
                m_Pfou_LR = 0.0;
            }
            else
            {
                 Calcul_Differencie(aQreq, aTheta_aval, aRat_puiDispo);
            }
	
            Calcul_Final_Donnees_Sortie(aQreq);

            Q_Cef_Ch[this.Id_En_Gen] = m_Pabs_LR *Data.Rdim; // besoin d'energie du generateur // Q_cons est le besoin d'energie du générateur

            return Q_fou;
        }
        #endregion

        // Methode de réccupération des températures amont pour l'affichage de des résultats
        public double[] extractTemps_Amont_AirExtraitExterieur_Eau_Ch(E_Temperatures_Amont_AirExtraitExterieur_Eau ltempAmont)
        {
            if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_celsius)
            {
                double[] Temp20 = new double[1];
                Temp20[0] = 20;
                return Temp20;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_celsius)
            {
                double[] Temp27 = new double[2];
                Temp27[0] = 20;
                Temp27[1] = 7;
                return Temp27;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_deux_celsius)
            {
                double[] Temp227 = new double[3];
                Temp227[0] = 20;
                Temp227[1] = 7;
                Temp227[2] = 2;
                return Temp227;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_deux_douze_celsius)
            {
                double[] Temp2212 = new double[4];
                Temp2212[0] = 20;
                Temp2212[1] = 7;
                Temp2212[2] = 2;
                Temp2212[3] = 12;
                return Temp2212;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_deux_douze_vingtcinq_celsius)
            {
                double[] Temp22125 = new double[5];
                Temp22125[0] = 20;
                Temp22125[1] = 7;
                Temp22125[2] = 2;
                Temp22125[3] = 12;
                Temp22125[4] = 25;
                return Temp22125;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_deux_douze_vingtcinq_moinssept_celsius)
            {
                double[] Temp221225m7 = new double[6];
                Temp221225m7[0] = 20;
                Temp221225m7[1] = 7;
                Temp221225m7[2] = 2;
                Temp221225m7[3] = 12;
                Temp221225m7[4] = 25;
                Temp221225m7[5] = -7;
                return Temp221225m7;
            }
            else if (ltempAmont == E_Temperatures_Amont_AirExtraitExterieur_Eau.Vingt_sept_deux_douze_vingtcinq_moinssept_moinsquinze_celsius)
            {
                double[] Temp221225m7m15 = new double[7];
                Temp221225m7m15[0] = 20;
                Temp221225m7m15[1] = 7;
                Temp221225m7m15[2] = 2;
                Temp221225m7m15[3] = 12;
                Temp221225m7m15[4] = 25;
                Temp221225m7m15[5] = -7;
                Temp221225m7m15[6] = -15;
                return Temp221225m7m15;
            }
            else
            {
                return null;
            }
        }

        #region Delegue pour implementation methodes optimisees

        /**
         * \brief Déclaration du pointeur sur fonction Calcul_Performance_Charge_Non_Nulle_Partielle
         * 
         * Dans le mode chargement continu avec des performances meilleures que celles à l'arrêt.
         */
        delegate void D_Calcul_Performance_Charge_Non_Nulle_Partielle(double aRat_puiDispo);

        #endregion
        #region Variable global

        public double Theta_ext { get; set; }
        #endregion
    }
    #endregion
}
