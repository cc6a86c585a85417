namespace ThCEx.Moteur.Meteo
{
    // Agen (47), zone H2C : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_AGEN0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 13.4
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_AGEN0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(44.18, 0.59, 59.0,
                new double[] { 5.6, 6.6, 9.6, 12.0, 15.9, 19.5, 21.7, 21.6, 18.4, 14.6, 9.3, 6.1 },    // temperature moyenne (degC)
                10.0, 79.0, 3.0,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 1.40, 2.30, 3.60, 4.70, 5.60, 6.20, 6.40, 5.60, 4.40, 2.80, 1.60, 1.15 },    // irradiation globale horizontale (kWh/m2.j)
                13.5, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
