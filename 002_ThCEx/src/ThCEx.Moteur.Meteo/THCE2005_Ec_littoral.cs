namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ec littoral (type Biarritz) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ec_littoral : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 19.5 to 28.5 degC, and
        /// cold water stays at 19.0.
        /// </summary>
        public THCE2005_Ec_littoral()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(43.47, -1.53, 69.0,
                new double[] { 24.0 },    // temperature moyenne (degC)
                9.0, 70.0, 3.8,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 6.90 },    // irradiation globale horizontale (kWh/m2.j)
                19.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
