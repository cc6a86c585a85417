// Stand-in du moteur RT2012 (contrat hôte) : espace RT2012.Extensions, types et membres utilisés par le plug-in T5 Ixbetec.
using System;
using System.Collections.Generic;
using RT2012.Extensions.EspaceTampon;

namespace RT2012.Extensions
{
    #region Enumérations

    public enum RT_Types_Energies { Elec, Auxiliaire }

    public enum RT_Types_Fonctionnements_Generateur
    {
        Par_Fond,
        Fou_Cont_ON_OFF,
        Fonctionnement_Chauffage,
        Chauffage = Fonctionnement_Chauffage,
        Fonctionnement_ECS,
        ECS = Fonctionnement_ECS,
        Malin,
        Refroidissement
    }

    public enum RT_Types_Source_Amont_Air
    {
        AIR_EXTRAIT,
        Source_Air_Extrait = AIR_EXTRAIT
    }

    public enum RT_Source_Amont_Eau { AIR_EXTRAIT_EAU }

    public enum RT_Type_Fluide { EAU_MELANGE }

    public enum RT_Types_SortiesClimat { Taux_humid_50, Methode_C_STD_v2_Modulation_Climat_Variable_Interne }

    #endregion

    #region Classes, attribut et délégué

    public class Moteur_Object_Base
    {
        protected int m_Id;
        protected string m_Name;
    }

    public class RT_Consommations_Energies
    {
        private readonly Dictionary<RT_Types_Energies, double> m_Consommations = new Dictionary<RT_Types_Energies, double>();

        public double this[RT_Types_Energies aEnergie]
        {
            get { return m_Consommations.TryGetValue(aEnergie, out double lValeur) ? lValeur : 0.0; }
            set { m_Consommations[aEnergie] = value; }
        }

        public void Clear()
        {
            m_Consommations.Clear();
        }
    }

    public class RT_SortieClimatAttribute : Attribute
    {
        public RT_SortieClimatAttribute(RT_Types_SortiesClimat aSortie) { }
    }

    public delegate double D_Calcul_Puissance_Fournie_Maximale(double aRatioCop, RT_Types_Fonctionnements_Generateur aId_Fou_gen);

    #endregion

    #region Interfaces des données

    public interface IRT_Data_Generateur
    {
        int Index { get; }
        string Name { get; }
    }

    public interface ICOMETH_Data_Generateur
    {
        int Index { get; set; }
        string Name { get; set; }
        int Rdim { get; }
    }

    public interface IData_Source_Ballon_Base_Extension : IRT_Data_Generateur, ICOMETH_Data_Generateur
    {
    }

    public interface IRT_Data_Source_Amont
    {
        int Index { get; }
        string Name { get; }
    }

    public interface ICOMETH_Data_Source_Amont
    {
    }

    public interface IData_Source_Amont_Extension : IRT_Data_Source_Amont, ICOMETH_Data_Source_Amont
    {
    }

    #endregion

    #region Interfaces du moteur

    public interface ISortieMoteur<T>
    {
        T Valeur { get; }
    }

    public interface IMoteur_Extension
    {
        void Initialise();
        void Init_OnNewHour(object sender, EventArgs e);
        void Termine(object sender, EventArgs e);
    }

    public interface IMoteur_Source_Amont
    {
        RT_Types_Source_Amont_Air Idamont_Air_Type { get; }
        RT_Source_Amont_Eau Idamont_Eau_Type { get; }
    }

    public interface IMoteur_Source_Amont_Extension : IMoteur_Source_Amont, IMoteur_Extension
    {
        ICOMETH_Data_Source_Amont Data { get; set; }
        IMoteur_Ventilation_Mecanique VMC_DF_SF_Extraction { get; set; }
        List<IMoteur_Generateur_Thermodynamique> Generateurs_Thermodynamiques_connectes { get; }
        double Theta_Amont_Gnr { get; }
        void Run_Temp_Amont();
        void Run_Conso_Aux(int aAut_gen_ch, int aAut_gen_fr, int aId_encl_e, List<IMoteur_Generateur> aGenerateur_en_froid);
    }

    public interface IMoteur_Generateur
    {
    }

    public interface IMoteur_Generateur_Thermodynamique
    {
        ICOMETH_Data_Generateur Data { get; set; }
        IMoteur_Source_Amont Source_Amont { get; set; }
        double Theta_amb { get; set; }
        double Theta_amont { get; set; }
        double Waux_Am { get; set; }
        RT_Types_Fonctionnements_Generateur Id_Fou_Gen { get; }
        double Taux_Charge { get; }
        double Phi_Rejet { get; }
        double Q_fou { get; }
        double Q_cons { get; }
        double Eta_eff { get; }
        double Qrest { get; }
    }

    public interface IMoteur_Service_Chauffage
    {
        double Pn_Gen_Ch { get; }
        RT_Consommations_Energies Q_Cef_Ch { get; }
        double Run_Ch(double aQreq, double aTheta_aval, double aRat_puiDispo);
    }

    public interface IMoteur_Service_ECS
    {
        double Pn_Gen_Ecs { get; }
        RT_Consommations_Energies Q_Cef_Ecs { get; }
        double Run_Ecs(double aQreq, double aTheta_aval, double aRat_puiDispo);
    }

    public interface IMoteur_Service_Refroidissement
    {
        double Pn_Gen_Fr { get; }
        RT_Consommations_Energies Q_Cef_Fr { get; }
    }

    public interface IMoteur_Generateur_Thermodynamique_Double_service : IMoteur_Generateur_Thermodynamique, IMoteur_Service_Chauffage, IMoteur_Service_ECS
    {
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_Chauffage { get; }
        IMoteur_Generateur_Thermodynamique Generateur_Thermo_ECS { get; }
    }

    public interface IMoteur_Generateur_Extension : IMoteur_Extension
    {
    }

    #endregion
}
