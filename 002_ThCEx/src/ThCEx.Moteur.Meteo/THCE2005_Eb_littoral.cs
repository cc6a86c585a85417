namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Eb littoral (type La Rochelle) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Eb_littoral : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 18.0 to 27.0 degC, and
        /// cold water stays at 18.0.
        /// </summary>
        public THCE2005_Eb_littoral()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(46.15, -1.15, 4.0,
                new double[] { 22.5 },    // temperature moyenne (degC)
                9.0, 66.0, 4.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.20 },    // irradiation globale horizontale (kWh/m2.j)
                18.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
