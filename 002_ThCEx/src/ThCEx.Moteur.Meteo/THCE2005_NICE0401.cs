namespace ThCEx.Moteur.Meteo
{
    // Nice (06), zone H3 : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_NICE0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 16.1
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_NICE0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(43.65, 7.21, 4.0,
                new double[] { 9.1, 9.6, 11.8, 14.0, 17.6, 21.2, 24.0, 24.3, 21.1, 17.6, 13.1, 10.1 },    // temperature moyenne (degC)
                7.0, 70.0, 3.3,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 2.05, 2.85, 4.05, 5.30, 6.30, 7.00, 7.10, 6.15, 4.65, 3.25, 2.20, 1.80 },    // irradiation globale horizontale (kWh/m2.j)
                15.5, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
