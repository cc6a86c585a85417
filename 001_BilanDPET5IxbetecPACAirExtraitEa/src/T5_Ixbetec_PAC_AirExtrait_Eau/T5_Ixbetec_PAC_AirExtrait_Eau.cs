/*
 * Thermodynamic electric generator exported to the host engine that serves both space heating and
 * hot water by delegating each run to one of two single-service inner generators. Initialise must
 * come first, since it hands the same Data object to both inner generators and initialises them.
 * Each hour, Init_OnNewHour clears the combined outputs and refreshes the nominal powers. Each Run
 * call then copies shared inputs into one inner generator and runs it. It copies back that
 * generator's consumption and load ratio, remembers it as the last station used, and reads the
 * final outputs from it.
 */
using System;
using System.ComponentModel.Composition;
using RT2012.Extensions;

namespace T5_Ixbetec_PAC_AirExtrait_Eau
{
    [Export(typeof(IMoteur_Generateur_Extension)), 
    ExportMetadata("DataType", "T5_Ixbetec_PAC_AirExtrait_Eau.T5_Ixbetec_PAC_AirExtrait_Eau_Data")]
    class T5_Ixbetec_PAC_AirExtrait_Eau : Moteur_Object_Base, IMoteur_Generateur_Extension, IMoteur_Generateur_Thermodynamique_Double_service
    {
        Generateur_Thermo_Elec_Chauffage m_Generateur_Thermo_Chauffage;
        Generateur_Thermo_Elec_ECS m_Generateur_Thermo_ECS;
        /// <summary>
        /// Inner generator that ran most recently; Calcul_Final_Donnees_Sortie reads every output
        /// from it, so each Run method sets it just before that call.
        /// </summary>
        Generateur_Thermo_Elec_MonoPoste m_Poste_Utilise_En_Dernier;

        public T5_Ixbetec_PAC_AirExtrait_Eau()
        {
            // Inits internes
            Q_Cef_Ecs = new RT_Consommations_Energies();
            Q_Cef_Ch = new RT_Consommations_Energies();

            // Génération thermodynamique
            m_Generateur_Thermo_Chauffage = new Generateur_Thermo_Elec_Chauffage();
            m_Generateur_Thermo_ECS = new Generateur_Thermo_Elec_ECS();
        }
        ~T5_Ixbetec_PAC_AirExtrait_Eau()
        {
            m_Generateur_Thermo_ECS = null;

            Q_Cef_Ecs = null;
            Q_Cef_Ch = null;
        }

        /// <summary>
        /// The cast uses as, so a Data of any other type gives null here and Initialise throws on
        /// pData.Index.
        /// </summary>
        private T5_Ixbetec_PAC_AirExtrait_Eau_Data pData
        {
            get { return Data as T5_Ixbetec_PAC_AirExtrait_Eau_Data; }
        }

        public double Phi_Vc_Gen { get { return Phi_vc; } }

        #region IMoteur_Generateur_Thermodynamique_Double_service Membres

        public double Q_fou { get; private set; }
        public double Eta_eff { get; private set; }
        public double Rat_Fonct_ECS { get; private set; }
        public RT2012.Extensions.IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage { get { return m_Generateur_Thermo_Chauffage; } }
        public RT2012.Extensions.IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS { get { return m_Generateur_Thermo_ECS; } }
        #endregion

        #region IMoteur_Generateur_Thermodynamique Membres

        public ICOMETH_Data_Generateur Data { get; set; }
        [RT_SortieClimat(RT_Types_SortiesClimat.Taux_humid_50)]
        public ISortieMoteur<double> Theta_ext { get; set; }
        public double Theta_amb { get; set; }
        public IMoteur_Source_Amont Source_Amont { get; set; }
        public double Theta_amont { get; set; }
        public double Waux_Am { get; set; }
        public int IdEcs_Seul { get; set; }

        public RT_Types_Energies Id_En_Gen { get { return RT_Types_Energies.Elec; } }
        public double Phi_Rejet { get; set; }
        public RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get { return RT_Types_Fonctionnements_Generateur.Par_Fond; } }
        public double Qrest { get; private set; }
        public double Phi_vc { get; private set; }
        public double Qprelec { get; private set; }
        public double Waux_Pro { get; private set; }
        public double Pmax { get; private set; }
        public double Q_cons { get; private set; }
        public double Taux_Charge { get; private set; }
        /// <summary>
        /// Mirrors Rat_Fonct_ECS, which only Run_Ecs sets and Init_OnNewHour zeroes, so it stays 0
        /// in an hour with only heating runs.
        /// </summary>
        public double R_fonctecs { get { return Rat_Fonct_ECS; } }
        public double Pn_Gen_Ecs { get; private set; }
        public double Pn_Gen_Ch { get; private set; }
        public RT_Consommations_Energies Q_Cef_Ecs { get; private set; }
        public RT_Consommations_Energies Q_Cef_Ch { get; private set; }
        #endregion

        #region IMoteur_Generateur Membres

        public void Initialise()
        {
            m_Id = pData.Index;
            m_Name = pData.Name;

            m_Generateur_Thermo_Chauffage.Data = Data;
            m_Generateur_Thermo_Chauffage.Initialise();
            m_Generateur_Thermo_ECS.Data = Data;
            m_Generateur_Thermo_ECS.Initialise();
        }

        public void Termine(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Clears per-call values only; both Run methods call it first so no station from an
        /// earlier call can supply outputs.
        /// </summary>
        public void Init_Variables()
        {
            Q_cons = 0;
            Phi_vc = 0;
            m_Poste_Utilise_En_Dernier = null;
        }

        /// <summary>
        /// Taux_Charge is zeroed only here, because each Run call adds to it rather than replacing
        /// it.
        /// </summary>
        public void Init_OnNewHour(object sender, EventArgs e)
        {
            Q_fou = 0;
            Qrest = 0;

            Rat_Fonct_ECS = 0;
            Waux_Pro = 0;
            Eta_eff = 0;
            Qprelec = 0;
            Taux_Charge = 0;
            Waux_Am = 0;

            // The nominal powers are read before the inner generators get their own hourly reset,
            // so they reflect the inner state as it stands before that reset.
            Pn_Gen_Ch = m_Generateur_Thermo_Chauffage.Pn_Gen_Ch;
            Pn_Gen_Ecs = m_Generateur_Thermo_ECS.Pn_Gen_Ecs;

            m_Generateur_Thermo_Chauffage.Init_OnNewHour();
            m_Generateur_Thermo_ECS.Init_OnNewHour();
        }

        public double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {
            m_Generateur_Thermo_ECS.Theta_ext = Theta_ext.Valeur;
            // Takes the heating generator's Paux as it stands now, so the result depends on
            // whether Run_Ch already ran this hour.
            m_Generateur_Thermo_ECS.Paux_Ecs = m_Generateur_Thermo_Chauffage.Paux;   //Paux_prio = Pauxé du poste chauffage <--> le générateur chauffage est prioritaire dans le calcul  des Pauxé
            // Both tables are cleared on every run, so after Run_Ecs the heating table is empty
            // and after Run_Ch the hot-water table is empty.
            Q_Cef_Ch.Clear();
            Q_Cef_Ecs.Clear();
            Init_Variables();
            Transfert_Data(m_Generateur_Thermo_ECS);

            m_Generateur_Thermo_ECS.IdEcs_Seul = IdEcs_Seul;
            Q_fou = m_Generateur_Thermo_ECS.Run_Ecs(aQreq, aTheta_aval, aRat_puiDispo);

            Q_Cef_Ecs[Id_En_Gen] = m_Generateur_Thermo_ECS.Q_Cef_Ecs[Id_En_Gen]; 
            Rat_Fonct_ECS = m_Generateur_Thermo_ECS.R_fonctecs;
            // Adds the hot-water ratio unweighted: hot water at 0.3 then heating at 0.4 with
            // aRat_puiDispo 0.5 gives 0.3 + 0.2 = 0.5 for the hour.
            Taux_Charge += m_Generateur_Thermo_ECS.Taux_Charge;
            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_ECS;


            Calcul_Final_Donnees_Sortie();
            return Q_fou;
        }

        public double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo)
        {

            m_Generateur_Thermo_Chauffage.Theta_ext = Theta_ext.Valeur;

            Q_Cef_Ch.Clear();
            Q_Cef_Ecs.Clear();
            Init_Variables();

            Transfert_Data(m_Generateur_Thermo_Chauffage);

            // The return value is discarded; Q_fou comes from Calcul_Final_Donnees_Sortie reading
            // this generator.
            m_Generateur_Thermo_Chauffage.Run_Ch(aQreq, aTheta_aval, aRat_puiDispo);

            // Récupération de la consommation réelle et destination
            Q_Cef_Ch[Id_En_Gen] =  m_Generateur_Thermo_Chauffage.Q_Cef_Ch[Id_En_Gen];

            // Unlike the hot-water path, the heating load ratio is weighted by the available-power
            // ratio passed in.
            Taux_Charge += aRat_puiDispo * m_Generateur_Thermo_Chauffage.Taux_Charge;

            m_Poste_Utilise_En_Dernier = m_Generateur_Thermo_Chauffage;

            Calcul_Final_Donnees_Sortie();
            return Q_fou;
        }

        /// <summary>
        /// Copies only ambient temperature and the upstream source; each Run method sets Theta_ext
        /// on the inner generator itself.
        /// </summary>
        private void Transfert_Data(Generateur_Thermo_Elec_MonoPoste lGenerateur)
        {
            lGenerateur.Theta_amb = Theta_amb;
            lGenerateur.Source_Amont = Source_Amont;
        }

        /// <summary>
        /// Phi_vc is not copied here, so it keeps the 0 set by Init_Variables.
        /// </summary>
        private void Calcul_Final_Donnees_Sortie()
        {
            Q_cons = m_Poste_Utilise_En_Dernier.Q_cons;

            Q_fou = m_Poste_Utilise_En_Dernier.Q_fou;
            Eta_eff = m_Poste_Utilise_En_Dernier.Eta_eff;
            Qrest = m_Poste_Utilise_En_Dernier.Qrest;
            Phi_Rejet = m_Poste_Utilise_En_Dernier.Phi_Rejet;
            Pmax = m_Poste_Utilise_En_Dernier.Pmax;
        }

        #endregion
    }
}
