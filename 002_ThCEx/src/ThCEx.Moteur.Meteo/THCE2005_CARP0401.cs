namespace ThCEx.Moteur.Meteo
{
    // Carpentras (84), zone H2D : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_CARP0401 : ThCExDonneesMeteo
    {
        /// <summary>
        /// Twelve monthly values and 8760 hours from day 1 give one non-leap year. Annual mean 14.5
        /// degC, and cold water moves by half of each deviation from it.
        /// </summary>
        public THCE2005_CARP0401()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(44.08, 5.06, 99.0,
                new double[] { 5.9, 7.2, 10.5, 13.2, 17.3, 21.3, 24.1, 23.6, 19.6, 15.3, 9.8, 6.4 },    // temperature moyenne (degC)
                11.5, 68.0, 3.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 1.90, 2.80, 4.30, 5.50, 6.50, 7.30, 7.50, 6.50, 5.00, 3.30, 2.10, 1.60 },    // irradiation globale horizontale (kWh/m2.j)
                14.0, 1, 8760);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
