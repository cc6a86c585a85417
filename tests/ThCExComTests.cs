/*
 * Drives THCEX_PROJET as a COM client would. One test runs the ClientCOM console program into a
 * temporary folder and reads back the project and results it wrote. Another saves, reloads and
 * saves again to check the round trip. Two more attach to the Progress event, one of them calling
 * Cancel from inside its handler.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using THCEX;
using Xunit;

namespace Tests
{
    // Modele objet THCEX_PROJET tel qu'un client COM le pilote : save / XMLLoad, Progress, Cancel.
    [Collection("Moteur")]
    public class ThCExComTests
    {
        [Fact]
        public void ClientCOM_RemplitEnregistreEtCalculeUnProjetTHCEXPROXY()
        {
            var dossier = Directory.CreateTempSubdirectory("thcex").FullName;

            // The folder is ClientCOM's only argument; it writes projet.xml and Sorties_THCEX.xml
            // there.
            var sortie = THCexRunTests.Lance("ClientCOM", dossier);

            var relu = new THCEX_PROJET();
            relu.XMLLoad(Path.Combine(dossier, "projet.xml"));
            Assert.Equal(1, relu.BATIMENTS.Item(0).ZONES.Item(0).GROUPES.Item(0).EMISSIONS.Count);
            var cep = XElement.Load(Path.Combine(dossier, "Sorties_THCEX.xml")).Descendants("Cep").First();
            Assert.InRange(double.Parse((string)cep.Attribute("Valeur"), CultureInfo.InvariantCulture), 50, 400);
            // The Cep attribute text must also appear verbatim in the console output.
            Assert.Contains((string)cep.Attribute("Valeur"), sortie);
        }

        [Fact]
        public void Save_PuisXMLLoad_RelitLeMemeProjet()
        {
            var fichier = ThCExCalculTests.Variante();
            var projet = new THCEX_PROJET();
            projet.XMLLoad(fichier);
            var copie = Path.ChangeExtension(fichier, ".copie.xml");
            projet.save(copie);

            var relu = new THCEX_PROJET();
            relu.XMLLoad(copie);
            var recopie = Path.ChangeExtension(fichier, ".recopie.xml");
            relu.save(recopie);

            // The second save must equal the first, so a load and save cycle reaches a fixed
            // point; the original file is checked leaf by leaf below instead.
            Assert.True(XNode.DeepEquals(XElement.Load(copie), XElement.Load(recopie)));
            Assert.Equal(20261210, relu.Projet_date);
            // Chaque valeur saisie de l'exemple se retrouve a sa place dans le fichier enregistre
            var enregistre = XElement.Load(copie);
            foreach (var feuille in XElement.Load(fichier).Descendants().Where(e => !e.HasElements))
            {
                // Skip(1) drops the root, since Aggregate starts from the saved root; each step
                // picks the child with the same name at the same position among its same-name
                // siblings, e.g. the second ZONE, then its first GROUPE.
                var chemin = feuille.AncestorsAndSelf().Reverse().Skip(1)
                    .Aggregate(enregistre, (parent, e) => parent.Elements(e.Name).ElementAt(e.ElementsBeforeSelf(e.Name).Count()));
                double attendu, lu;
                // Values are compared as numbers when both sides parse, so "1" and "1.0" match;
                // otherwise as exact text.
                if (double.TryParse(feuille.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out attendu)
                    && double.TryParse(chemin.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out lu))
                {
                    Assert.Equal(attendu, lu);
                }
                else
                {
                    Assert.Equal(feuille.Value, chemin.Value);
                }
            }
        }

        [Fact]
        public void Progress_VaDe0A100SurLesDeuxPassages()
        {
            var avancements = new List<int>();
            var projet = new THCEX_PROJET();
            projet.XMLLoad(ThCExCalculTests.Variante());
            projet.outpath = Directory.CreateTempSubdirectory("thcex").FullName;
            projet.Progress += avancements.Add;

            projet.RUN();

            // One report for each of 8760 + 168 steps over both passes, from 0 to 100 and never
            // decreasing.
            Assert.Equal(8760 + 168, avancements.Count);
            Assert.Equal(0, avancements.First());
            Assert.Equal(100, avancements.Last());
            Assert.True(avancements.Zip(avancements.Skip(1), (a, b) => a <= b).All(croissant => croissant));
        }

        [Fact]
        public void CancelDepuisProgress_ArreteLeCalculSansEcrireDeSorties()
        {
            var avancements = new List<int>();
            int annulations = 0;
            var projet = new THCEX_PROJET();
            projet.XMLLoad(ThCExCalculTests.Variante());
            projet.outpath = Directory.CreateTempSubdirectory("thcex").FullName;
            projet.CancelReport += () => annulations++;
            projet.Progress += valeur =>
            {
                avancements.Add(valeur);
                // Cancel is called only if exactly 50 is reported; after it, no further report may
                // follow, CancelReport fires once, and no outputs are built or written.
                if (valeur == 50)
                {
                    projet.Cancel();
                }
            };

            projet.RUN();

            Assert.Equal(1, annulations);
            Assert.Equal(50, avancements.Last());
            Assert.Null(projet.Sorties);
            Assert.False(File.Exists(Path.Combine(projet.outpath, "Sorties_THCEX.xml")));
        }
    }
}
