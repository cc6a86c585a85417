namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ed littoral est (type Nice) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ed_littoral_E : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 22.5 to 30.5 degC, and
        /// cold water stays at 21.0.
        /// </summary>
        public THCE2005_Ed_littoral_E()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(43.65, 7.21, 4.0,
                new double[] { 26.5 },    // temperature moyenne (degC)
                8.0, 65.0, 3.3,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.60 },    // irradiation globale horizontale (kWh/m2.j)
                21.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
