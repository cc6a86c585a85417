namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ec interieur ouest (type Agen) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ec_interieur_O : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 19.0 to 32.0 degC, and
        /// cold water stays at 19.0.
        /// </summary>
        public THCE2005_Ec_interieur_O()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(44.18, 0.59, 59.0,
                new double[] { 25.5 },    // temperature moyenne (degC)
                13.0, 52.0, 2.8,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 7.20 },    // irradiation globale horizontale (kWh/m2.j)
                19.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
