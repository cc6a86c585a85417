/*
 * Models an upstream air source for thermodynamic generators that draws on a mix of mechanically
 * extracted air and outside air, exported through MEF as an upstream-source extension.
 * Run_Temp_Amont derives the upstream temperature from the outside temperature and the extraction
 * unit's flow and temperature, then hands it to every connected generator. Run_Conso_Aux computes
 * nominal power shares, a load-weighted global ratio and heat-rejection shares. It scales the duct
 * fan power by that ratio, spreads the result over the generators and adds each share to their
 * auxiliary consumption. The ratio dictionaries and the total nominal power are shared state
 * rebuilt on each Run_Conso_Aux call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using RT2012.Extensions;
using RT2012.Extensions.EspaceTampon;

namespace T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur
{
    /// <summary>
    /// The DataType metadata holds the full name of the data class that pData casts Data to.
    /// </summary>
    [Export(typeof(IMoteur_Source_Amont_Extension))]
    [ExportMetadata("DataType", "T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur.T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data")]
    public class T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur : Moteur_Object_Base, IMoteur_Source_Amont_Extension
    {
        public T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur()
            : base()
        {
            m_Generateurs_Thermodynamiques_connectes = new List<IMoteur_Generateur_Thermodynamique>();
            m_Rat_Pn_gen = new Dictionary<IMoteur_Generateur_Thermodynamique, Double>(0);
            m_Rat_Phi_rejet = new Dictionary<IMoteur_Generateur_Thermodynamique, Double>(0);
            // The maximum-supplied-power delegate is bound to Calcul_Puissance_Fournie_Maximale_,
            // which returns 0.0 whatever COP ratio and operating mode it is given.
            m_Calcul_Puissance_Fournie_Maximale = new D_Calcul_Puissance_Fournie_Maximale(Calcul_Puissance_Fournie_Maximale_);
            m_Pn_Gen_Tot = 0.0;
        }

        ~T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur()
        {
            m_Generateurs_Thermodynamiques_connectes = null;
            m_Rat_Pn_gen = null;
            m_Rat_Phi_rejet = null;
        }

        [RT_SortieClimat(RT_Types_SortiesClimat.Methode_C_STD_v2_Modulation_Climat_Variable_Interne)]
        public ISortieMoteur<Double> Theta_ext { get; set; }

        /// <summary>
        /// Typed view of Data. The as cast yields null when Data is not this data class, and Index,
        /// Id_DF_SF_Extraction, Id_Fl_Amont, both source types and Pvent_Gaine then throw
        /// NullReferenceException.
        /// </summary>
        private T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data pData { get { return Data as T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data; } }

        public ICOMETH_Data_Source_Amont Data
        {
            get;
            set;
        }

        private List<IMoteur_Generateur_Thermodynamique> m_Generateurs_Thermodynamiques_connectes;

        /// <summary>
        /// The list is exposed by reference, and the ratio dictionaries are keyed by its elements,
        /// so a replaced list leaves old keys in them.
        /// </summary>
        public List<IMoteur_Generateur_Thermodynamique> Generateurs_Thermodynamiques_connectes
        {
            get
            {
                return m_Generateurs_Thermodynamiques_connectes;
            }

            set
            {
                m_Generateurs_Thermodynamiques_connectes = value;
            }
        }

        /// <summary>
        /// Extraction unit supplying T_Extrait, Qm_Air_Extrait and the indoor density;
        /// Run_Temp_Amont reads it, so it must be set first.
        /// </summary>
        public IMoteur_Ventilation_Mecanique VMC_DF_SF_Extraction { get; set; }

        private Double Calcul_Puissance_Fournie_Maximale_(Double aRatioCop, RT_Types_Fonctionnements_Generateur aId_Fou_gen = RT_Types_Fonctionnements_Generateur.Chauffage)
        {
            return 0.0;
        }

        private D_Calcul_Puissance_Fournie_Maximale m_Calcul_Puissance_Fournie_Maximale;

        public D_Calcul_Puissance_Fournie_Maximale Calcul_Puissance_Fournie_Maximale
        {
            get
            {
                return m_Calcul_Puissance_Fournie_Maximale;
            }
        }

        /// <summary>
        /// Holds the last result of Run_Temp_Amont; it is 0.0 until the first call.
        /// </summary>
        private Double m_T_amont;

        public Double Theta_Amont_Gnr
        {
            get
            {
                return m_T_amont;
            }
        }

        /// <summary>
        /// Theta_be, Id_Et, Qv_nom_tour, Theta_Es_Tour_Consigne, Pvent_Tour and Ppompes_Tour are
        /// fixed at zero whatever the data holds.
        /// </summary>
        public Double Theta_be
        {
            get
            {
                return 0.0;
            }
        }

        public Int32 Index
        {
            get
            {
                return pData.Index;
            }
        }

        public Int32 Id_Et
        {
            get
            {
                return 0;
            }
        }

        public Int32 Id_DF_SF_Extraction
        {
            get
            {
                return pData.Id_SF_Extraction;
            }
        }

        public Int32 Id_Fl_Amont
        {
            get
            {
                return (Int32)pData.Id_Fl_Amont;
            }
        }

        RT_Source_Amont_Eau IMoteur_Source_Amont.Idamont_Eau_Type
        {
            get
            {
                return pData.Source_Amont_Eau;
            }
        }

        RT_Types_Source_Amont_Air IMoteur_Source_Amont.Idamont_Air_Type
        {
            get
            {
                return pData.Source_Amont_Air;
            }
        }

        public Double Theta_ET
        {
            get;
            set;
        }

        public Double Pvent_Gaine
        {
            get
            {
                return pData.Pvent_Gaine;
            }
        }

        public Double Qv_nom_tour
        {
            get
            {
                return 0.0;
            }
        }

        public Double Theta_Es_Tour_Consigne
        {
            get
            {
                return 0.0;
            }
        }

        public Double Pvent_Tour
        {
            get
            {
                return 0.0;
            }
        }

        public Double Ppompes_Tour
        {
            get
            {
                return 0.0;
            }
        }

        public Double B2nd
        {
            get;
            set;
        }

        public void Run_Temp_Amont()
        {
            // Outside temperatures below -5 or above 10 use extracted air alone; from -5 to 10
            // inclusive, extracted air is mixed with outside air.
            if (Theta_ext.Valeur < -5.0 || Theta_ext.Valeur > 10.0)
                m_T_amont = VMC_DF_SF_Extraction.T_Extrait;
            else
            {
                // pq_vol is 350 divided by 3600, times the indoor density of the first extracted
                // ventilation entry, and serves as the total flow of the mix; with density 1.2 it
                // is about 0.1167.
                Double pq_vol = 350.0 / 3600.0 * VMC_DF_SF_Extraction.Ventil_Specifique_Repris_Collection[0].Rho_Int; // Débit volumique refoulé des PAC EXTRAIT
                Double aQm_Air_Ext = Math.Abs(VMC_DF_SF_Extraction.Qm_Air_Extrait);  // Débit massique repris des PAC EXTRAIT
                // Flow-weighted average: the extracted flow at T_Extrait plus the rest of pq_vol
                // at the outside temperature. Example: pq_vol 0.1167, extracted flow 0.05,
                // T_Extrait 20, Theta_ext 5 give (1.0 + 0.333) / 0.1167, about 11.4.
                m_T_amont = VMC_DF_SF_Extraction.T_Extrait * aQm_Air_Ext + Theta_ext.Valeur * (pq_vol - aQm_Air_Ext);
                m_T_amont /= pq_vol;
            }

            // Every connected generator receives the same upstream temperature.
            foreach (IMoteur_Generateur_Thermodynamique gen in Generateurs_Thermodynamiques_connectes)
            {
                gen.Theta_amont = m_T_amont;
            }
        }

        public void Run_Conso_Aux(Int32 aAut_gen_ch, Int32 aAut_gen_fr, Int32 aId_encl_e, List<IMoteur_Generateur> aGenerateur_en_froid)
        {
            Double Conso_Ventil_Gaine = 0.0;

            /// 1) Calcul des ratios de puissance nominale
            Calcul_Ratios_de_puissance_nominale(aAut_gen_ch, aAut_gen_fr);

            /// 2) Calcul du ratio de charge global du système
            Double Ratio_Charge_Global_Systeme = 0.0;
            Double Puissance_fournie = 0.0;

            // Sums each generator's load rate times its nominal power. Heating is tested before
            // cooling, a generator that is neither is cast as ECS, and a heating or cooling
            // generator whose flag is not 1 contributes zero.
            foreach (IMoteur_Generateur_Thermodynamique aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                if (aGen is IMoteur_Service_Chauffage)
                    Puissance_fournie = aAut_gen_ch == 1 ? (aGen as IMoteur_Service_Chauffage).Pn_Gen_Ch : 0.0;
                else if (aGen is IMoteur_Service_Refroidissement)
                    Puissance_fournie = aAut_gen_fr == 1 ? (aGen as IMoteur_Service_Refroidissement).Pn_Gen_Fr : 0.0;
                else
                    Puissance_fournie = (aGen as IMoteur_Service_ECS).Pn_Gen_Ecs;

                Ratio_Charge_Global_Systeme = Ratio_Charge_Global_Systeme + (aGen.Taux_Charge * Puissance_fournie);
            }
            // Divides by the total from step 1; a zero total makes this double division give NaN
            // or infinity rather than throw. Example: Taux_Charge 0.5 and 0.8 on 10 and 5 kW over
            // a 15 kW total give (5 + 4) / 15 = 0.6.
            Ratio_Charge_Global_Systeme /= m_Pn_Gen_Tot;

            /// 3) Calcul des consommations auxiliaires à la source amont, s'il y en a.
            Double Sum_Phi_Rejet_Gen = 0.0;

            foreach (IMoteur_Generateur_Thermodynamique aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                Sum_Phi_Rejet_Gen = Sum_Phi_Rejet_Gen + Math.Abs(aGen.Phi_Rejet);
            }

            foreach (IMoteur_Generateur_Thermodynamique aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                // Each generator's share of the total absolute rejected heat; rejections of 3 and
                // -1 give 0.75 and 0.25. With a zero sum these become NaN, and the distribution
                // below then uses the nominal shares instead.
                m_Rat_Phi_rejet[aGen] = Math.Abs(aGen.Phi_Rejet) / Sum_Phi_Rejet_Gen;
            }

            // Duct fan consumption stays zero unless at least one generator is in an operating
            // mode that is currently authorised.
            if (this.Declenche_Calcul_Auxiliaire_Amont(aAut_gen_ch, aAut_gen_fr, aId_encl_e))
            {
                Conso_Ventil_Gaine = this.Pvent_Gaine * Ratio_Charge_Global_Systeme;
            }

            foreach (IMoteur_Generateur_Thermodynamique aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                if (Sum_Phi_Rejet_Gen != 0.0)
                {
                    // Splits the fan consumption by rejection share. Example: 100 for Pvent_Gaine
                    // at global ratio 0.6 gives 60, split into 45 and 15 for the shares above. ECS
                    // is picked by operating mode and the others by interface, cooling before
                    // heating, and the share is added to that service's Auxiliaire energy entry.
                    aGen.Waux_Am = Conso_Ventil_Gaine * m_Rat_Phi_rejet[aGen];
                    /// 4) Ajout de l'énergie auxiliaire à ECS ou CH, etat de choration
                    if (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                    {
                        ((aGen as IMoteur_Service_ECS).Q_Cef_Ecs[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                    else if (aGen is IMoteur_Service_Refroidissement)
                    {
                        ((aGen as IMoteur_Service_Refroidissement).Q_Cef_Fr[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                    else if (aGen is IMoteur_Service_Chauffage)
                    {
                        ((aGen as IMoteur_Service_Chauffage).Q_Cef_Ch[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                }
                else
                {
                    // Fallback when no generator rejects heat. m_Rat_Pn_gen only has entries for
                    // heating, ECS or cooling generators, so the indexer throws
                    // KeyNotFoundException for any other.
                    aGen.Waux_Am = Conso_Ventil_Gaine * m_Rat_Pn_gen[aGen];
                    /// 4) Ajout de l'énergie auxiliaire à ECS ou CH, etat de choration
                    if (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS)
                    {
                        ((aGen as IMoteur_Service_ECS).Q_Cef_Ecs[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                    else if (aGen is IMoteur_Service_Refroidissement)
                    {
                        ((aGen as IMoteur_Service_Refroidissement).Q_Cef_Fr[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                    else if (aGen is IMoteur_Service_Chauffage)
                    {
                        ((aGen as IMoteur_Service_Chauffage).Q_Cef_Ch[RT_Types_Energies.Auxiliaire]) += aGen.Waux_Am;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first generator that matches one of these cases: heating or Malin
        /// with aAut_gen_ch at 1, cooling or Malin with aAut_gen_fr at 1, or ECS with aId_encl_e at
        /// 1. An empty generator list gives false.
        /// </summary>
        private Boolean Declenche_Calcul_Auxiliaire_Amont(Int32 aAut_gen_ch, Int32 aAut_gen_fr, Int32 aId_encl_e)
        {
            foreach (IMoteur_Generateur_Thermodynamique aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                if ((aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Chauffage && aAut_gen_ch == 1)
                    || (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Malin && aAut_gen_ch == 1)
                    || (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Refroidissement && aAut_gen_fr == 1)
                    || (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.Malin && aAut_gen_fr == 1)
                    || (aGen.Id_Fou_Gen == RT_Types_Fonctionnements_Generateur.ECS && aId_encl_e == 1)
                    )
                {
                    return true;
                }
            }
            return false;
        }


        private Double m_Aut_Ch;

        void IMoteur_Extension.Initialise()
        {
            m_Aut_Ch = 1;
        }

        /// <summary>
        /// Rebuilds the total nominal power and each generator's share of it, testing heating, then
        /// ECS, then cooling. Heating or cooling power counts only when its flag is 1, and a
        /// heating generator whose flag is not 1 gets a zero share. Example: heating 10 kW and ECS
        /// 5 kW with both flags at 1 give shares 2/3 and 1/3.
        /// </summary>
        private void Calcul_Ratios_de_puissance_nominale(Int32 aAut_gen_ch, Int32 aAut_gen_fr)
        {
            // Reset so the total reflects only the current generators and flags, not earlier
            // calls.
            m_Pn_Gen_Tot = 0.0;
            // Calcul de la puissance nominale totale et des ratios du générateur

            foreach (var aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                if (aGen is IMoteur_Service_Chauffage && aAut_gen_ch == 1)
                {
                    m_Pn_Gen_Tot += (aGen as IMoteur_Service_Chauffage).Pn_Gen_Ch;
                }
                else if (aGen is IMoteur_Service_ECS)
                {
                    m_Pn_Gen_Tot += (aGen as IMoteur_Service_ECS).Pn_Gen_Ecs;
                }
                else if (aGen is IMoteur_Service_Refroidissement && aAut_gen_fr == 1)
                {
                    m_Pn_Gen_Tot += (aGen as IMoteur_Service_Refroidissement).Pn_Gen_Fr;
                }
            }

            foreach (var aGen in m_Generateurs_Thermodynamiques_connectes)
            {
                if (aGen is IMoteur_Service_Chauffage)
                {
                    if (aAut_gen_ch == 1)
                    {
                        m_Rat_Pn_gen[aGen] = (aGen as IMoteur_Service_Chauffage).Pn_Gen_Ch / m_Pn_Gen_Tot;
                    }
                    else
                    {
                        m_Rat_Pn_gen[aGen] = 0.0;
                    }
                }
                else if (aGen is IMoteur_Service_ECS)
                {
                    m_Rat_Pn_gen[aGen] = (aGen as IMoteur_Service_ECS).Pn_Gen_Ecs / m_Pn_Gen_Tot;
                }
                else if (aGen is IMoteur_Service_Refroidissement)
                {
                    m_Rat_Pn_gen[aGen] = aAut_gen_fr == 1 ? (aGen as IMoteur_Service_Refroidissement).Pn_Gen_Fr / m_Pn_Gen_Tot : 0.0;
                }
            }
        }

        /// <summary>
        /// Shares keyed by generator; each call overwrites entries but never removes them.
        /// </summary>
        private Dictionary<IMoteur_Generateur_Thermodynamique, Double> m_Rat_Pn_gen;
        private Dictionary<IMoteur_Generateur_Thermodynamique, Double> m_Rat_Phi_rejet;

        private Double m_Pn_Gen_Tot;

        /// <summary>
        /// Nothing is recomputed at the start of an hour; all work happens in the Run methods.
        /// </summary>
        void IMoteur_Extension.Init_OnNewHour(object sender, EventArgs e)
        {
        }

        void IMoteur_Extension.Termine(object sender, EventArgs e)
        {
            ;
        }
    }
}
