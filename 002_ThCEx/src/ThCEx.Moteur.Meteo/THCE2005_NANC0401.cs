namespace ThCEx.Moteur.Meteo
{
    // Nancy (54), zone H1B : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_NANC0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 10.2
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_NANC0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(48.69, 6.22, 212.0,
                new double[] { 1.5, 2.6, 6.4, 9.6, 13.9, 17.1, 19.3, 18.9, 14.9, 10.6, 5.6, 2.5 },    // temperature moyenne (degC)
                8.5, 80.0, 3.3,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 0.95, 1.70, 2.90, 4.20, 5.00, 5.60, 5.50, 4.70, 3.40, 2.00, 1.00, 0.70 },    // irradiation globale horizontale (kWh/m2.j)
                11.0, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
