/*
 * Adds TemperatureBaseChauffage, CalculProjet and Periode settings to the inherited
 * ThCExParametres.
 */
namespace ThCEx.Parametres
{
    internal class ThCExParametresZone : ThCExParametres
    {
        public double TemperatureBaseChauffage { get; set; }

        public int CalculProjet { get; set; }

        public PeriodeMeteo Periode { get; set; }
    }
}
