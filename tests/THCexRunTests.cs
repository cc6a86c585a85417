using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace Tests
{
    // Demarrage du programme console THCexRun (Program.Main), sortie console capturee.
    [Collection("Moteur")]
    public class THCexRunTests
    {
        // Lance Program.Main du programme (assemblage et espace de noms de meme nom) et rend sa sortie console.
        internal static string Lance(string programme, params string[] args)
        {
            // Main is looked up with NonPublic too, since a C# Main without a modifier is private.
            // The program assembly must be loadable by name from the test output.
            var main = Assembly.Load(programme).GetType(programme + ".Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            var ecrit = new StringWriter();
            var avant = Console.Out;
            Console.SetOut(ecrit);
            // Console.Out is restored in finally, so a throwing Main cannot leave later tests
            // writing into this writer. Invoke wraps such exceptions in TargetInvocationException.
            try { main.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(avant); }
            return ecrit.ToString();
        }

        [Fact]
        public void Aide_AfficheLUsage()
        {
            var sortie = Lance("THCexRun", "-h");
            Assert.Contains("THCexRun -f \"xml input file\" -o \"output path\" -p", sortie);
        }

        [Fact]
        public void SansFichier_SignaleLErreurEtSeTermine()
        {
            var sortie = Lance("THCexRun");
            Assert.Contains("E:Input file name not defined, use -f parameter.", sortie);
            // The error message must be the last output, ending the run.
            Assert.EndsWith("." + Environment.NewLine, sortie);
        }
    }
}
