namespace ThCEx.Moteur.Meteo
{
    // Semaine chaude, zone Ea littoral (type Manche, Saint-Brieuc) : normales climatiques approchees, pas les donnees meteo reglementaires
    internal class THCE2005_Ea_littoral : ThCExDonneesMeteo
    {
        /// <summary>
        /// One value for all 168 hours, days 207 to 213. Air stays within 16.5 to 24.5 degC, and
        /// cold water stays at 16.0.
        /// </summary>
        public THCE2005_Ea_littoral()
        {
            // latitude (deg), longitude (deg, est > 0), altitude (m)
            MatriceMeteo = GenereMatriceMeteo(48.53, -2.85, 136.0,
                new double[] { 20.5 },    // temperature moyenne (degC)
                8.0, 70.0, 4.5,    // amplitude journaliere (K), humidite relative (%), vent (m/s)
                new double[] { 6.60 },    // irradiation globale horizontale (kWh/m2.j)
                16.0, 207, 168);    // eau froide (degC), premier jour, nombre d'heures
        }
    }
}
