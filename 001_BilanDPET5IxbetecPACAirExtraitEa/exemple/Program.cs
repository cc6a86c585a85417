/*
 * Loads a generator part and an upstream source part from one plug-in assembly through MEF, and
 * fills each with data deserialized from an XML file. It then links them to a ventilation object,
 * to each other and to one outdoor-temperature output, and prints heating and hot-water results
 * for twelve hourly steps. The order of calls is fixed: all links and data are set before
 * Initialise. Each hour then resets both parts, computes the upstream temperature, and runs
 * heating, hot water and auxiliary consumption in turn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using RT2012.Extensions;
using RT2012.Extensions.EspaceTampon;

namespace T5_Ixbetec_Exemple
{
    /// <summary>
    /// Hôte minimal : charge le plug-in par MEF, relie PAC, source amont, ventilation et climat, puis calcule quelques heures.
    /// </summary>
    class Program
    {
        static void Main()
        {
            #region Chargement des parts MEF
            using AssemblyCatalog lCatalogue = new AssemblyCatalog(Path.Combine(AppContext.BaseDirectory, "T5_Ixbetec_PAC_AirExtrait_Eau.dll"));
            using CompositionContainer lConteneur = new CompositionContainer(lCatalogue);

            // Single throws unless the catalogue holds exactly one export of each interface; the
            // metadata dictionary carries the DataType name that Charger uses to pick the concrete
            // data class.
            Lazy<IMoteur_Generateur_Extension, IDictionary<string, object>> lExport_Gen = lConteneur.GetExports<IMoteur_Generateur_Extension, IDictionary<string, object>>().Single();
            Lazy<IMoteur_Source_Amont_Extension, IDictionary<string, object>> lExport_Source = lConteneur.GetExports<IMoteur_Source_Amont_Extension, IDictionary<string, object>>().Single();

            IMoteur_Generateur_Extension lGen_Ext = lExport_Gen.Value;
            // The cast throws InvalidCastException if the exported generator does not also
            // implement the double-service interface, which gives access to Data, Source_Amont and
            // the two sub-generators.
            IMoteur_Generateur_Thermodynamique_Double_service lGen = (IMoteur_Generateur_Thermodynamique_Double_service)lGen_Ext;
            IMoteur_Source_Amont_Extension lSource = lExport_Source.Value;

            lGen.Data = Charger<IData_Source_Ballon_Base_Extension>(lConteneur, (string)lExport_Gen.Metadata["DataType"], "T5_Ixbetec_PAC_AirExtrait_Eau.xml");
            lSource.Data = Charger<IData_Source_Amont_Extension>(lConteneur, (string)lExport_Source.Metadata["DataType"], "T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur.xml");
            #endregion

            #region Objets hôtes et liaisons
            Sortie_Climat lTheta_ext = new Sortie_Climat();
            // Extract air at 20.0 with a mass flow of 0.06, plus one entry with Rho_Int 1.2,
            // becomes the source's VMC_DF_SF_Extraction below.
            Ventilation_Mecanique lVentilation = new Ventilation_Mecanique { T_Extrait = 20.0, Qm_Air_Extrait = 0.06 };
            lVentilation.Ventil_Specifique_Repris_Collection.Add(new Ventil_Specifique_Repris { Rho_Int = 1.2 });

            lSource.VMC_DF_SF_Extraction = lVentilation;
            // The heating and hot-water sub-generators are registered with the source as two
            // separate entries.
            lSource.Generateurs_Thermodynamiques_connectes.Add(lGen.Generateur_Thermo_Chauffage);
            lSource.Generateurs_Thermodynamiques_connectes.Add(lGen.Generateur_Thermo_ECS);
            // Source and generator are both linked to lTheta_ext, the object whose Valeur the
            // hourly loop sets.
            Brancher_Climat(lSource, lTheta_ext);

            lGen.Source_Amont = lSource;
            lGen.Theta_amb = 20.0;
            Brancher_Climat(lGen, lTheta_ext);

            lSource.Initialise();
            lGen_Ext.Initialise();
            #endregion

            #region Calcul horaire
            IMoteur_Service_Chauffage lSous_Gen_Ch = (IMoteur_Service_Chauffage)lGen.Generateur_Thermo_Chauffage;
            IMoteur_Service_ECS lSous_Gen_Ecs = (IMoteur_Service_ECS)lGen.Generateur_Thermo_ECS;
            double[] lTheta_ext_h = { -12.0, -8.0, -5.5, -5.0, -2.0, 0.0, 3.0, 7.0, 10.0, 10.5, 14.0, 18.0 };

            Console.WriteLine(" h   Text Tamont |  Ch: Q_fou  Q_cons   Eta  Cef_Elec | Ecs: Q_fou  Q_cons   Eta  Cef_Elec | apres Run_Conso_Aux : Q_Cef_Ch / Q_Cef_Ecs des sous-generateurs");
            for (int h = 0; h < lTheta_ext_h.Length; h++)
            {
                lTheta_ext.Valeur = lTheta_ext_h[h];
                // The hourly resets run with a null sender and empty arguments, generator first
                // then source, before any Run call of that hour.
                lGen_Ext.Init_OnNewHour(null, EventArgs.Empty);
                lSource.Init_OnNewHour(null, EventArgs.Empty);

                lSource.Run_Temp_Amont();

                // Heating demand falls linearly and is clamped at zero. At -12.0 it is 250 × 32 =
                // 8000, and the second argument is 45 − 0.5 × (−12) = 51. At 18.0 the demand is
                // 500 and the argument is 36.
                double lQreq_Ch = Math.Max(0.0, 250.0 * (20.0 - lTheta_ext.Valeur));
                lGen.Run_Ch(lQreq_Ch, 45.0 - 0.5 * lTheta_ext.Valeur, 1.0);
                // Formatted right after Run_Ch, because the hot-water results are read back
                // through the same Q_fou, Q_cons and Eta_eff properties.
                string lCh = Ligne(lGen.Q_fou, lGen.Q_cons, lGen.Eta_eff, lGen.Q_Cef_Ch[RT_Types_Energies.Elec]);

                lGen.Run_Ecs(1500.0, 50.0, 1.0);
                string lEcs = Ligne(lGen.Q_fou, lGen.Q_cons, lGen.Eta_eff, lGen.Q_Cef_Ecs[RT_Types_Energies.Elec]);

                // Runs after both services; the sub-generator consumptions printed at the end of
                // the line are read after this call, as the header says.
                lSource.Run_Conso_Aux(1, 0, 1, new List<IMoteur_Generateur>());

                Console.WriteLine($"{h,2} {lTheta_ext.Valeur,6:F1} {lSource.Theta_Amont_Gnr,6:F2} | {lCh} | {lEcs} | {Par_Energie(lSous_Gen_Ch.Q_Cef_Ch)} / {Par_Energie(lSous_Gen_Ecs.Q_Cef_Ecs)}");
            }
            #endregion
        }

        /// <summary>
        /// Désérialise les données d'une part : le type est celui de la part de données dont le nom est la métadonnée DataType.
        /// </summary>
        static T Charger<T>(CompositionContainer aConteneur, string aDataType, string aFichier)
        {
            // GetExportedValues creates every exported part of type T; the one whose runtime full
            // name equals aDataType gives the concrete type, and Single throws if none or several
            // match.
            Type lType = aConteneur.GetExportedValues<T>().Single(d => d.GetType().FullName == aDataType).GetType();
            using FileStream lFlux = File.OpenRead(Path.Combine(AppContext.BaseDirectory, aFichier));
            // The serializer is built for the concrete type, so the XML root must match that
            // class; the result is cast back to T.
            return (T)new XmlSerializer(lType).Deserialize(lFlux);
        }

        /// <summary>
        /// Relie la sortie climatique aux propriétés marquées RT_SortieClimat.
        /// </summary>
        static void Brancher_Climat(object aPart, ISortieMoteur<double> aTheta_ext)
        {
            // Only public properties are scanned; every one carrying RT_SortieClimatAttribute
            // receives the same aTheta_ext.
            foreach (PropertyInfo lPropriete in aPart.GetType().GetProperties())
            {
                if (lPropriete.IsDefined(typeof(RT_SortieClimatAttribute)))
                {
                    lPropriete.SetValue(aPart, aTheta_ext);
                }
            }
        }

        static string Ligne(double aQ_fou, double aQ_cons, double aEta_eff, double aCef_Elec)
        {
            return $"{aQ_fou,10:F0} {aQ_cons,7:F0} {aEta_eff,5:F2} {aCef_Elec,9:F0}";
        }

        static string Par_Energie(RT_Consommations_Energies aConso)
        {
            // One entry per RT_Types_Energies value, in enum order, written as name=value with one
            // decimal.
            return string.Join(" ", Enum.GetValues<RT_Types_Energies>().Select(e => $"{e}={aConso[e]:F1}"));
        }
    }
}
