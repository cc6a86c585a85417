namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ea interieur (type Trappes) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ea_interieur : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 16.5 to 28.5 degC, and
        /// cold water stays at 17.0.
        /// </summary>
        public THCE2005_Ea_interieur()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(48.77, 2.01, 168.0,
                new double[] { 22.5 },    // temperature moyenne (degC)
                12.0, 55.0, 3.0,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 6.80 },    // irradiation globale horizontale (kWh/m2.j)
                17.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
