namespace ThCEx.Resultats
{
    /// <summary>
    /// Données météo calculées pour un projet
    /// </summary>
    internal class ThCExResultatsMeteo : ThCExResultats
    {
        /// <summary>
        /// Nothing is computed here; the temperature stays 0 until it is set.
        /// </summary>
        public ThCExResultatsMeteo()
        {
            ;
        }

        /// <summary>
        /// Température Extérieure Moyenne Annuelle 
        /// </summary>
        public double TemperatureExterieureMoyenneAnnuelle { get; set; }
    }
}
