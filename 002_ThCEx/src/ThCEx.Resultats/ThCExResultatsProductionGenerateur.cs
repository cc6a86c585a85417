/*
 * Plain settable holder for three double results, with no logic or checks.
 */
namespace ThCEx.Resultats
{
    public class ThCExResultatsProductionGenerateur
    {
        public double PuissanceAFournir { get; set; }
        public double Consommation { get; set; }
        public double RendementConventionnel { get; set; }
    }
}
