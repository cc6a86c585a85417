/*
 * Parameter set adding TemperatureBaseChauffage and a PeriodeMeteo, plus a constant MensuelAnnuel
 * equal to PeriodeMeteo.An.
 */
namespace ThCEx.Parametres
{
    internal class ThCExParametresGeneration : ThCExParametres
    {
        public double TemperatureBaseChauffage { get; set; }

        public PeriodeMeteo Periode { get; set; }

        internal static class ModesPeriodes
        {
            public const PeriodeMeteo MensuelAnnuel = PeriodeMeteo.An;
        }
    }
}
