namespace ThCEx.Parametres
{
    internal class ThCExParametresGeneration : ThCExParametres
    {
        public double TemperatureBaseChauffage { get; set; }

        public PeriodeMeteo Periode { get; set; }
    }
}
