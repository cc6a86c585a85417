namespace ThCEx.Moteur.Meteo
{
    internal abstract class ThCExDonneesMeteo
    {
        public double[,] MatriceMeteo { get; protected set; }
    }
}
