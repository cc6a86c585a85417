namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ed littoral ouest (type Marignane) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ed_littoral_O : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 21.5 to 31.5 degC, and
        /// cold water stays at 21.0.
        /// </summary>
        public THCE2005_Ed_littoral_O()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(43.44, 5.22, 5.0,
                new double[] { 26.5 },    // temperature moyenne (degC)
                10.0, 60.0, 4.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.70 },    // irradiation globale horizontale (kWh/m2.j)
                21.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
