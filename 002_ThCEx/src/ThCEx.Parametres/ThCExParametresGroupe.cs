/*
 * Adds Altitude, Periode, CalculProjet, EcartSequentiel, TemperatureBaseChauffage and
 * ZoneClimatique to what ThCExParametres provides.
 */
namespace ThCEx.Parametres
{
    internal class ThCExParametresGroupe : ThCExParametres
    {
        public double Altitude { get; set; }
        public PeriodeMeteo Periode { get; set; }
        public int CalculProjet { get; set; }
        public int EcartSequentiel { get; set; }
        public double TemperatureBaseChauffage { get; set; }
        public string ZoneClimatique { get; set; }
    }
}
