/*
 * Declares an empty abstract parameter base and three holders: a climate zone for the solar
 * system, a solar zone for photovoltaics, and a meteo period, CalculProjet integer and climate
 * zone for generators.
 */
namespace ThCEx.Parametres
{
    abstract class ThCExParametres
    {
    }

    class THCExParametresSolaireSystem : ThCExParametres
    {
        public string ZoneClimatique { get; set; }
    }
    class ThCExParametresPV : ThCExParametres
    {
        public string ZoneSolaire { get;  set; }
    }
    class ThCExParametresGenerateur : ThCExParametres
    {
        public PeriodeMeteo Periode { get; set; }
        public int CalculProjet { get; set; }
        public string ZoneClimatique { get; set; }
    }
}
