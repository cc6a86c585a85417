namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Eb interieur (type Macon, Lyon) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Eb_interieur : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 18.0 to 31.0 degC, and
        /// cold water stays at 18.0.
        /// </summary>
        public THCE2005_Eb_interieur()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(46.30, 4.80, 216.0,
                new double[] { 24.5 },    // temperature moyenne (degC)
                13.0, 52.0, 2.8,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.10 },    // irradiation globale horizontale (kWh/m2.j)
                18.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
