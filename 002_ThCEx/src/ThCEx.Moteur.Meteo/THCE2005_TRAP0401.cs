namespace ThCEx.Moteur.Meteo
{
    // Trappes (78), zone H1A : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_TRAP0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 11.2
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_TRAP0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(48.77, 2.01, 168.0,
                new double[] { 4.0, 4.6, 7.6, 10.0, 13.8, 16.8, 19.2, 19.0, 15.8, 11.9, 7.3, 4.6 },    // temperature moyenne (degC)
                8.0, 79.0, 3.8,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 0.95, 1.70, 2.85, 4.20, 5.00, 5.50, 5.40, 4.70, 3.50, 2.10, 1.10, 0.75 },    // irradiation globale horizontale (kWh/m2.j)
                12.0, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
