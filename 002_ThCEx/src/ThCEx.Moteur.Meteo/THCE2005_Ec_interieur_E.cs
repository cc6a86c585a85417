namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ec interieur est (type Carpentras) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ec_interieur_E : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 19.5 to 33.5 degC, and
        /// cold water stays at 19.0.
        /// </summary>
        public THCE2005_Ec_interieur_E()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(44.08, 5.06, 99.0,
                new double[] { 26.5 },    // temperature moyenne (degC)
                14.0, 48.0, 3.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.50 },    // irradiation globale horizontale (kWh/m2.j)
                19.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
