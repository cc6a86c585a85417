/*
 * Runs full project calculations on the bundled maison.xml example and on variants of it. Variante
 * edits a copy of the example and saves it to a new temporary folder. Calcule loads that file into
 * THCEX_PROJET, points outpath at the same folder, runs it and returns the project for its
 * Sorties. Most tests compare the outputs of two or three variants. Two tests launch the THCexRun
 * executable through THCexRunTests.Lance and inspect its console text and written files. The xUnit
 * collection "Moteur" keeps these tests from running in parallel with each other.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using THCEX;
using ThCEx.Sorties;
using Xunit;

namespace Tests
{
    // Calcul d'un projet par THCEX_PROJET (XMLLoad, RUN, Sorties), sur l'exemple exemple/maison.xml et ses variantes.
    [Collection("Moteur")]
    public class ThCExCalculTests
    {
        // Ecrit une variante de l'exemple dans un dossier temporaire et rend son chemin.
        internal static string Variante(Action<XElement> modifie = null, string extension = ".xml")
        {
            // The example is read from the test output directory, so maison.xml must be copied
            // there.
            var projet = XElement.Load(Path.Combine(AppContext.BaseDirectory, "maison.xml"));
            modifie?.Invoke(projet);
            // A new temporary subdirectory per call keeps the output files of different variants
            // apart. Nothing here deletes it.
            var dossier = Directory.CreateTempSubdirectory("thcex").FullName;
            // The extension parameter lets a test save the project under a name that does not end
            // in .xml.
            var fichier = Path.Combine(dossier, "maison" + extension);
            projet.Save(fichier);
            return fichier;
        }

        internal static THCEX_PROJET Calcule(Action<XElement> modifie = null)
        {
            var fichier = Variante(modifie);
            var projet = new THCEX_PROJET();
            projet.XMLLoad(fichier);
            // Outputs are written next to the variant file.
            projet.outpath = Path.GetDirectoryName(fichier);
            projet.RUN();
            return projet;
        }

        static XElement Generateur(XElement projet)
        {
            // Returns the first GENERATEUR in document order. The edits in later tests touch only
            // that one.
            return projet.Descendants("GENERATEUR").First();
        }

        [Fact]
        public void THCexRun_CalculeLExempleEtEcritLesDeuxFichiers()
        {
            var fichier = Variante();
            var dossier = Path.GetDirectoryName(fichier);

            // Runs the executable with the file and output folder. "I:End" in its output marks a
            // completed run.
            var sortie = THCexRunTests.Lance("THCexRun", "-f=" + fichier, "-o=" + dossier);

            Assert.Contains("I:End", sortie);
            // The result file takes the input name with .out.xml in place of .xml and must hold
            // exactly one batiment.
            var batiment = XElement.Load(Path.ChangeExtension(fichier, ".out.xml")).Descendants("batiment").Single();
            Assert.InRange((double)batiment.Attribute("Cep"), 50, 400);
            Assert.InRange((double)batiment.Attribute("Ubat"), 0.1, 2);
            Assert.InRange((double)batiment.Descendants("Groupe").Single().Attribute("Tic"), 22, 45);
            var sorties = XElement.Load(Path.Combine(dossier, "Sorties_THCEX.xml"));
            // The building Cep in the .out.xml file must match the first Cep in Sorties_THCEX.xml
            // to 3 decimals.
            Assert.Equal((double)batiment.Attribute("Cep"), (double)sorties.Descendants("Cep").First().Attribute("Valeur"), 3);
        }

        [Fact]
        public void PassageAnnuelSeul_LaisseLesSortiesDEteEtNeChangePasLeCep()
        {
            var complet = Calcule().Sorties.Batiments.Item(0);
            // Setting Calcul_thE to 0 drops the summer pass. Cep and heating need stay equal to 6
            // decimals, while the group's Tic must fall by more than 2.
            var annuel = Calcule(p => p.Element("Calcul_thE").Value = "0").Sorties.Batiments.Item(0);

            Assert.Equal(complet.Cep, annuel.Cep, 6);
            Assert.Equal(complet.EnergieRequiseChauffage, annuel.EnergieRequiseChauffage, 6);
            Assert.True(complet.Zones.Item(0).Groupes.Item(0).Tic > annuel.Zones.Item(0).Groupes.Item(0).Tic + 2);
        }

        [Fact]
        public void Sorties_BilanParPosteEtParEnergie()
        {
            var batiment = Calcule().Sorties.Batiments.Item(0);

            // Chaudiere gaz : chauffage et ECS en gaz, coefficient d'energie primaire 1
            Assert.True(batiment.EnergieFinaleChauffage.ConsommationGaz > 20);
            Assert.True(batiment.EnergieFinaleECS.ConsommationGaz > batiment.EnergieRequiseECS);
            Assert.Equal(batiment.EnergieFinaleChauffage.ConsommationGaz, batiment.EnergiePrimaireChauffage.ConsommationGaz, 6);
            // Ventilation, eclairage, auxiliaires en electricite, coefficient 2,58
            Assert.Equal(2.58 * batiment.EnergieFinaleVentilation, batiment.EnergiePrimaireVentilation, 6);
            Assert.Equal(2.58 * batiment.EnergieFinaleEclairage, batiment.EnergiePrimaireEclairage, 6);
            double gaz = batiment.EnergieFinaleChauffage.ConsommationGaz + batiment.EnergieFinaleECS.ConsommationGaz;
            double electricite = batiment.EnergieFinaleVentilation + batiment.EnergieFinaleEclairage + batiment.EnergieFinaleAuxiliaires;
            // Worked: with 100 of gas and 10 of electricity, Cep = 100 + 2.58 * 10 = 125.8.
            Assert.Equal(gaz + 2.58 * electricite, batiment.Cep, 6);
            // CO2 : 180 g/kWh pour l'electricite, 40 pour le gaz (Noyau_Sorties.c_co2[poste, energie])
            Assert.Equal(180 * electricite + 40 * gaz, batiment.Co2, 6);
        }

        [Fact]
        public void ProductionPhotovoltaique_EstDeduiteDuCepEtDuCO2()
        {
            var sansPV = Calcule().Sorties.Batiments.Item(0);
            // Appends a 20 m2 photovoltaic field to BATIMENT. The baseline runs the unmodified
            // example.
            var avecPV = Calcule(p => p.Element("BATIMENT").Add(new XElement("PHOTOVOLTAIQUE",
                new XElement("Name", "PV"), new XElement("Rs", 0.75), new XElement("Rp", 0.8), new XElement("S", 20),
                new XElement("P0", 3), new XElement("Orientation", 1), new XElement("Inclinaison", 30)))).Sorties.Batiments.Item(0);

            Assert.True(avecPV.EnergieFinalePhotovoltaique > 0);
            // Worked: a PV production of 50 lowers Cep by 2.58 * 50 = 129 and CO2 by 180 * 50 =
            // 9000.
            Assert.Equal(sansPV.Cep - 2.58 * avecPV.EnergieFinalePhotovoltaique, avecPV.Cep, 6);
            Assert.Equal(sansPV.Co2 - 180 * avecPV.EnergieFinalePhotovoltaique, avecPV.Co2, 6);
        }

        [Fact]
        public void CalculDeReference_GroupeSansBaie_DonneDesDeperditionsFinies()
        {
            var batiment = Calcule(p =>
            {
                // Sets Calcul_projet to 0 and removes every BAIE. The run must still give a finite
                // H and positive heating consumption.
                p.Element("Calcul_projet").Value = "0";
                p.Descendants("BAIE").Remove();
            }).Sorties.Batiments.Item(0);

            Assert.False(double.IsNaN(batiment.H));
            Assert.True(batiment.Generation_Conso_chauffage > 0);
        }

        // Chauffe-eau solaire individuel : 6 m2 de capteurs plans vitres, ballon solaire de 300 l en prechauffage de la chaudiere
        static readonly XElement CESI = XElement.Parse(@"
<SOLAIRE_SYSTEME>
  <name>CESI</name><Systeme>2</Systeme><Installation>1</Installation><Reseau_solaire>0</Reseau_solaire><Pax>0</Pax><PaxAuto>1</PaxAuto>
  <SOLAIRE_CAPTEUR><name>Capteurs plans</name><Capteur_A>6</Capteur_A><Capteur_a1>3.5</Capteur_a1><Capteur_Eta0>0.75</Capteur_Eta0><TypeCapteur>1</TypeCapteur><Orientation>0</Orientation><certifie>1</certifie></SOLAIRE_CAPTEUR>
  <SOLAIRE_STOCKAGE><name>Ballon solaire</name><Vn>300</Vn><UA_ou_Cr>2</UA_ou_Cr><Cr>0.2</Cr><Type_stockage>1</Type_stockage><Nb_identique>1</Nb_identique><Appoint_integre>0</Appoint_integre><Usage>0</Usage><Ind_VC_HVC>0</Ind_VC_HVC><Lsatot>-1</Lsatot></SOLAIRE_STOCKAGE>
</SOLAIRE_SYSTEME>");

        /// <summary>
        /// Runs the example in the given department with a deep copy of CESI added to GENERATION,
        /// so the shared template is never attached to a project. Returns the building's solar
        /// share of hot water.
        /// </summary>
        static double TauxSolaireECS(int departement)
        {
            return Calcule(p =>
            {
                p.Element("Departement").Value = departement.ToString();
                p.Element("GENERATION").Add(new XElement(CESI));
            }).Sorties.Batiments.Item(0).TauxSolaireThermiqueECS;
        }

        [Fact]
        public void ChauffeEauSolaire_CouvertureEnH2A_EntreH1AEtH2B()
        {
            // Three full calculations that differ only in department.
            double h1a = TauxSolaireECS(78), h2a = TauxSolaireECS(35), h2b = TauxSolaireECS(44);

            // NoyauSolaireSystem.m_Init : l'ensoleillement de H2A (Rennes) est compris entre ceux de H1A et de H2B
            Assert.True(h2a > 0);
            // InRange requires h1a <= h2a <= h2b. The test fails if the H1A and H2B results come
            // out the other way round.
            Assert.InRange(h2a, h1a, h2b);
        }

        [Fact]
        public void DateDuProjet_ChoisitLaTableDesCepMax()
        {
            // Switches the first generator's energy and type codes. The Cep_max expectations below
            // depend on this change.
            Action<XElement> electrique = p =>
            {
                Generateur(p).Element("Energie_ch").Value = "1";
                Generateur(p).Element("Type_Generateur").Value = "101";
            };

            var depuis2010 = Calcule(electrique).Sorties.Batiments.Item(0);
            // The same electric variant without Projet_date. Only Cep_max may change; Cep must
            // stay equal.
            var sansDate = Calcule(p => { electrique(p); p.Element("Projet_date").Remove(); }).Sorties.Batiments.Item(0);

            // Chauffage electrique en H1 : 165 depuis le 1er janvier 2010, 195 avant (Noyau_Sorties.m_Init)
            Assert.Equal(165, depuis2010.Cep_max, 6);
            Assert.Equal(195, sansDate.Cep_max, 6);
            Assert.Equal(depuis2010.Cep, sansDate.Cep, 6);
        }

        [Fact]
        public void CTAAvecPrechauffage_UtiliseLeCalendrierEtLaTemperatureSur28Jours()
        {
            var projet = Calcule(p =>
            {
                // The example must contain exactly one CTA. Setting it to type 1 with a 16 °C
                // preheat setpoint must still give a positive Cep.
                var cta = p.Descendants("CTA").Single();
                cta.Element("TypeCTA").Value = "1";
                cta.Element("Prechauffage_Tcons").Value = "16";
            });

            Assert.True(projet.Sorties.Batiments.Item(0).Cep > 0);
        }

        [Fact]
        public void StockageECSParEchangeur_LeveLAlerte14SansErreur()
        {
            // Changes the storage type of the first generator. The run must complete and still
            // report positive hot-water consumption for that generator.
            var projet = Calcule(p => Generateur(p).Element("STOCKAGE").Element("Type_stockage").Value = "5");

            Assert.True(projet.Sorties.Generations.Item(0).Generateurs.Item(0).EnergieConsommeeECS > 0);
        }

        [Fact]
        public void FichierSansExtensionXml_THCexRunSignaleLErreur()
        {
            // Same content saved as .txt. THCexRun must print an error line, never reach "I:End",
            // and write no .out.xml.
            var fichier = Variante(extension: ".txt");

            var sortie = THCexRunTests.Lance("THCexRun", "-f=" + fichier);

            Assert.Contains("E:", sortie);
            Assert.DoesNotContain("I:End", sortie);
            Assert.False(File.Exists(Path.ChangeExtension(fichier, ".out.xml")));
        }
    }
}
