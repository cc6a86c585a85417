namespace ThCEx.Moteur.Meteo
{
    // La Rochelle (17), zone H2B : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_LARO0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 13.6
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_LARO0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(46.15, -1.15, 4.0,
                new double[] { 6.6, 7.3, 9.9, 12.2, 15.7, 18.9, 21.0, 20.9, 18.4, 14.8, 10.2, 7.1 },    // temperature moyenne (degC)
                7.5, 79.0, 4.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 1.30, 2.20, 3.60, 5.00, 6.00, 6.50, 6.60, 5.70, 4.40, 2.80, 1.50, 1.10 },    // irradiation globale horizontale (kWh/m2.j)
                13.5, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
