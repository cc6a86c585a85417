namespace ThCEx.Moteur.Meteo
{
    // Rennes (35), zone H2A : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_RENN0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 11.9
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_RENN0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(48.07, -1.73, 36.0,
                new double[] { 5.6, 6.0, 8.5, 10.3, 13.9, 16.9, 18.9, 18.8, 16.2, 12.7, 8.6, 6.0 },    // temperature moyenne (degC)
                8.0, 81.0, 3.8,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 1.05, 1.85, 3.10, 4.50, 5.30, 5.70, 5.60, 4.90, 3.80, 2.30, 1.25, 0.85 },    // irradiation globale horizontale (kWh/m2.j)
                12.5, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
