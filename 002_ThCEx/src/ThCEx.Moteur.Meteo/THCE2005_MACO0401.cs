namespace ThCEx.Moteur.Meteo
{
    // Macon (71), zone H1C : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_MACO0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 11.6
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_MACO0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(46.30, 4.80, 216.0,
                new double[] { 2.6, 3.9, 7.7, 10.8, 15.0, 18.6, 21.0, 20.4, 16.5, 12.3, 6.8, 3.5 },    // temperature moyenne (degC)
                9.5, 77.0, 3.0,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 1.20, 2.10, 3.40, 4.60, 5.40, 6.10, 6.20, 5.30, 4.00, 2.40, 1.30, 0.95 },    // irradiation globale horizontale (kWh/m2.j)
                12.0, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
