namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ed interieur (type Nimes) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ed_interieur : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 20.5 to 35.5 degC, and
        /// cold water stays at 21.0.
        /// </summary>
        public THCE2005_Ed_interieur()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(43.86, 4.41, 59.0,
                new double[] { 28.0 },    // temperature moyenne (degC)
                15.0, 45.0, 3.2,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.60 },    // irradiation globale horizontale (kWh/m2.j)
                21.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
