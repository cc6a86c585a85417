/*
 * Parameter set carrying a base heating temperature and a weather period.
 */
namespace ThCEx.Parametres
{
    class ThCExParametresReseauEauInter : ThCExParametres
    {
        public double TemperatureBaseChauffage { get; set; }

        public PeriodeMeteo Periode { get; set; }
    }
}
