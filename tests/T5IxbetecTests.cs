/*
 * Tests a dual-service heating and hot-water heat pump and the upstream source that mixes extract
 * air with outdoor air. Both parts are loaded through MEF from the generator's assembly. Assembler
 * wires them to one ventilation object, shares a single outdoor-temperature object between them,
 * and initialises the source before the generator. Nouvelle_Heure sets that temperature, fires the
 * generator's hourly init and then computes the upstream temperature. Each test therefore calls
 * Assembler, then Nouvelle_Heure, before running heating, hot water or auxiliaries and reading the
 * results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using RT2012.Extensions;
using RT2012.Extensions.Enums;
using RT2012.Extensions.EspaceTampon;
using T5_Ixbetec_PAC_AirExtrait_Eau;
using T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PAC air extrait / eau T5 Ixbetec et sa source amont, assemblées par MEF comme le fait l'hôte.
    /// </summary>
    public class T5IxbetecTests
    {
        /// <summary>
        /// Extract-air temperature. The source reports it unchanged when the outdoor temperature is
        /// outside the mixing range, and it is one term of the mixing formula.
        /// </summary>
        private const double T_Extrait = 20.0;
        /// <summary>
        /// Extract-air mass flow. The mixing formula weights the extract-air temperature by this
        /// flow and the outdoor air by the rest of the total flow.
        /// </summary>
        private const double Qm_Air_Extrait = 0.06;
        /// <summary>
        /// Density used to turn 350 m3/h into a mass flow: 350 / 3600 * 1.2 is about 0.1167.
        /// </summary>
        private const double Rho_Int = 1.2;

        /// <summary>
        /// One instance is handed to both the source and the generator, so setting Valeur in
        /// Nouvelle_Heure updates the outdoor temperature both of them see.
        /// </summary>
        private readonly Sortie_Climat m_Theta_ext = new Sortie_Climat();
        private IMoteur_Generateur_Thermodynamique_Double_service m_Gen;
        private IMoteur_Source_Amont_Extension m_Source;

        private void Assembler(double aVal_Cop_Ch, double aVal_Pabs_Ch, Action<T5_Ixbetec_PAC_AirExtrait_Eau_Data> aModifie = null)
        {
            // The catalog covers only the generator's assembly. Single() throws if that assembly
            // exports none, or more than one, of each interface.
            CompositionContainer lConteneur = new CompositionContainer(new AssemblyCatalog(typeof(T5_Ixbetec_PAC_AirExtrait_Eau_Data).Assembly));
            IMoteur_Generateur_Extension lGen_Ext = lConteneur.GetExportedValues<IMoteur_Generateur_Extension>().Single();
            // The cast gives access to Run_Ch, Run_Ecs and the two service sub-generators.
            // lGen_Ext is kept for the Initialise call.
            m_Gen = (IMoteur_Generateur_Thermodynamique_Double_service)lGen_Ext;
            m_Source = lConteneur.GetExportedValues<IMoteur_Source_Amont_Extension>().Single();

            Ventilation_Mecanique lVentilation = new Ventilation_Mecanique { T_Extrait = T_Extrait, Qm_Air_Extrait = Qm_Air_Extrait };
            lVentilation.Ventil_Specifique_Repris_Collection.Add(new Ventil_Specifique_Repris { Rho_Int = Rho_Int });

            // Pvent_Gaine of 60 is the upper bound the shared-auxiliaries test asserts on the
            // summed Waux_Am.
            m_Source.Data = new T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data { Index = 1, Id_SF_Extraction = 1, Pvent_Gaine = 60.0 };
            m_Source.VMC_DF_SF_Extraction = lVentilation;
            // Both service sub-generators are registered so the source can set their upstream
            // temperature and share auxiliaries with them.
            m_Source.Generateurs_Thermodynamiques_connectes.Add(m_Gen.Generateur_Thermo_Chauffage);
            m_Source.Generateurs_Thermodynamiques_connectes.Add(m_Gen.Generateur_Thermo_ECS);
            ((T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur.T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur)m_Source).Theta_ext = m_Theta_ext;

            m_Gen.Data = new T5_Ixbetec_PAC_AirExtrait_Eau_Data { Index = 1, Name = "PAC", Rdim = 1, Val_Cop_Ch = aVal_Cop_Ch, Val_Pabs_Ch = aVal_Pabs_Ch, Val_Cop_ECS = 3.0, Val_Pabs_ECS = 0.8 };
            // The caller's changes are applied after the default data is set and before
            // Initialise, so initialisation sees the overridden values.
            aModifie?.Invoke((T5_Ixbetec_PAC_AirExtrait_Eau_Data)m_Gen.Data);
            m_Gen.Source_Amont = m_Source;
            m_Gen.Theta_amb = 20.0;
            ((T5_Ixbetec_PAC_AirExtrait_Eau.T5_Ixbetec_PAC_AirExtrait_Eau)m_Gen).Theta_ext = m_Theta_ext;

            // The source is initialised first, then the generator.
            m_Source.Initialise();
            lGen_Ext.Initialise();
        }

        private void Nouvelle_Heure(double aTheta_ext)
        {
            m_Theta_ext.Valeur = aTheta_ext;
            ((IMoteur_Extension)m_Gen).Init_OnNewHour(null, EventArgs.Empty);
            m_Source.Run_Temp_Amont();
        }

        [Fact]
        public void Les_parts_MEF_reliees_fournissent_et_consomment_en_Elec()
        {
            // COP 3.5 with 1.2 absorbed power. At 0 °C the unit both supplies and consumes energy.
            Assembler(3.5, 1.2);
            Nouvelle_Heure(0.0);

            m_Gen.Run_Ch(3000.0, 40.0, 1.0);

            Assert.True(m_Gen.Q_fou > 0.0);
            Assert.True(m_Gen.Q_cons > 0.0);
            // All of the generator's consumption is booked under electricity.
            Assert.Equal(m_Gen.Q_cons, m_Gen.Q_Cef_Ch[RT_Types_Energies.Elec]);
        }

        [Fact]
        public void Theta_amont_melange_l_air_exterieur_entre_moins_5_et_10_degres_seulement()
        {
            Assembler(3.5, 1.2);
            // Total mass flow of 350 m3/h at Rho_Int, about 0.116667 kg/s. It is the divisor of
            // the mixing formula.
            double lPq_vol = 350.0 / 3600.0 * Rho_Int;

            // -6 and 11 both fall outside the -5 to 10 range, so the upstream temperature stays at
            // the pure extract-air value of 20.
            Nouvelle_Heure(-6.0);
            Assert.Equal(T_Extrait, m_Source.Theta_Amont_Gnr);
            Nouvelle_Heure(11.0);
            Assert.Equal(T_Extrait, m_Source.Theta_Amont_Gnr);

            Nouvelle_Heure(4.0);
            // Worked at 4 °C: (20 * 0.06 + 4 * (0.116667 - 0.06)) / 0.116667 = 1.426667 /
            // 0.116667, about 12.23 °C.
            Assert.Equal((T_Extrait * Qm_Air_Extrait + 4.0 * (lPq_vol - Qm_Air_Extrait)) / lPq_vol, m_Source.Theta_Amont_Gnr, 9);
            Assert.Equal(m_Source.Theta_Amont_Gnr, m_Gen.Generateur_Thermo_Chauffage.Theta_amont);
        }

        [Fact]
        public void Une_demande_de_chauffage_au_dela_de_la_puissance_est_plafonnee()
        {
            Assembler(3.5, 1.2);
            Nouvelle_Heure(15.0);

            // Even 20 kW is above the unit's capacity at 15 °C, so both calls return the same
            // capped output.
            double lQ_fou_20kW = m_Gen.Run_Ch(20000.0, 35.0, 1.0);
            double lQ_fou_50kW = m_Gen.Run_Ch(50000.0, 35.0, 1.0);

            Assert.Equal(lQ_fou_20kW, lQ_fou_50kW);
            Assert.True(m_Gen.Qrest > 0.0);
            // After the second call, the supplied energy plus the unmet remainder Qrest must add
            // back up to the 50 kW requested.
            Assert.Equal(50000.0, m_Gen.Q_fou + m_Gen.Qrest, 6);
        }

        /// <summary>
        /// Builds a fresh assembly for each call with a 5 % auxiliary rate, varying only its
        /// status. Runs at 0 °C with a 1 kW heating demand and returns the resulting consumption.
        /// </summary>
        private double Q_cons_avec_un_taux_d_auxiliaires(E_Valeur_Certifie_Justifiee_Declaree aStatut)
        {
            Assembler(3.5, 1.2, lData =>
            {
                lData.Valeur_Declaree_Defaut_Taux_Ch = (RT_Valeur_Declaree_Defaut)1;
                lData.Statut_Taux_Ch = aStatut;
                lData.Taux_Ch = 0.05;
            });
            Nouvelle_Heure(0.0);
            m_Gen.Run_Ch(1000.0, 40.0, 1.0);
            return m_Gen.Q_cons;
        }

        [Fact]
        public void Un_taux_d_auxiliaires_declare_ou_justifie_consomme_plus_que_certifie()
        {
            // Each call reassembles the parts, so the three runs do not share state.
            double lQ_cons_Certifie = Q_cons_avec_un_taux_d_auxiliaires(E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee);

            Assert.True(Q_cons_avec_un_taux_d_auxiliaires(E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee) > lQ_cons_Certifie);
            Assert.True(Q_cons_avec_un_taux_d_auxiliaires(E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree) > lQ_cons_Certifie);
        }

        // Générateur de froid de l'hôte, relié à la même source amont que la PAC.
        private class Generateur_Froid : IMoteur_Generateur_Thermodynamique, IMoteur_Service_Refroidissement
        {
            public ICOMETH_Data_Generateur Data { get; set; }
            public IMoteur_Source_Amont Source_Amont { get; set; }
            public double Theta_amb { get; set; }
            public double Theta_amont { get; set; }
            public double Waux_Am { get; set; }
            /// <summary>
            /// Fixed to cooling. Its output and consumption are zero, so the stub only takes part
            /// in the sharing of upstream auxiliaries.
            /// </summary>
            public RT_Types_Fonctionnements_Generateur Id_Fou_Gen => RT_Types_Fonctionnements_Generateur.Refroidissement;
            public double Taux_Charge => 1.0;
            /// <summary>
            /// Set by the test. With -3000 the sharing follows heat rejection; with 0 it falls back
            /// to nominal power.
            /// </summary>
            public double Phi_Rejet { get; set; }
            public double Q_fou => 0.0;
            public double Q_cons => 0.0;
            public double Eta_eff => 0.0;
            public double Qrest => 0.0;
            /// <summary>
            /// The only nominal power the stub offers.
            /// </summary>
            public double Pn_Gen_Fr => 20000.0;
            /// <summary>
            /// Receives the stub's share of upstream auxiliaries, which the test checks under
            /// Auxiliaire.
            /// </summary>
            public RT_Consommations_Energies Q_Cef_Fr { get; } = new RT_Consommations_Energies();
        }

        [Theory]
        [InlineData(false, 0.0)]    // aucun rejet : partage au prorata des puissances nominales
        [InlineData(true, -3000.0)] // partage au prorata des rejets
        public void Les_auxiliaires_amont_partages_avec_un_generateur_de_froid_ne_depassent_pas_Pvent_Gaine(bool aPAC_en_marche, double aPhi_Rejet_Froid)
        {
            Assembler(3.5, 1.2);
            Generateur_Froid lFroid = new Generateur_Froid { Phi_Rejet = aPhi_Rejet_Froid };
            // Added after Assembler, so the source now holds the two heat-pump sub-generators plus
            // this cooling stub.
            m_Source.Generateurs_Thermodynamiques_connectes.Add(lFroid);
            Nouvelle_Heure(0.0);
            // When false, the heat pump does not run this hour.
            if (aPAC_en_marche)
            {
                m_Gen.Run_Ch(3000.0, 40.0, 1.0);
                m_Gen.Run_Ecs(1500.0, 50.0, 1.0);
            }

            m_Source.Run_Conso_Aux(1, 1, 1, new List<IMoteur_Generateur>());

            // The auxiliaries spread over every connected generator must stay between 0 and the 60
            // of Pvent_Gaine.
            Assert.InRange(m_Source.Generateurs_Thermodynamiques_connectes.Sum(g => g.Waux_Am), 0.0, 60.0);
            Assert.True(lFroid.Q_Cef_Fr[RT_Types_Energies.Auxiliaire] > 0.0);
        }

        [Theory]
        [InlineData(0.0, 1.2)]
        [InlineData(3.5, 0.0)]
        public void Un_COP_ou_une_puissance_absorbee_nul_leve_une_exception(double aVal_Cop_Ch, double aVal_Pabs_Ch)
        {
            // Either value set to zero must make the heating run fail.
            Assembler(aVal_Cop_Ch, aVal_Pabs_Ch);
            Nouvelle_Heure(15.0);

            // Assert.Throws requires exactly System.Exception, not a derived type, and the message
            // must contain "pivot".
            Exception lException = Assert.Throws<Exception>(() => m_Gen.Run_Ch(3000.0, 35.0, 1.0));
            Assert.Contains("pivot", lException.Message);
        }
    }
}
