using ObjetMetier.Builder;
using ThCEx.ObjetMetier;

namespace ThCEx.Parametres
{
    class ThCExParametresReseauEauInter : ThCExParametres
    {
        public double TemperatureBaseChauffage { get; set; }

        public PeriodeMeteo Periode { get; set; }
    }
}
