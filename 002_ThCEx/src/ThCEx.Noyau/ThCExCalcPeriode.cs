using ThCEx.Parametres;

namespace ThCEx.Noyau
{
    // Periode d'etude : le passage annuel, ou les consommations des auxiliaires sont cumulees.
    internal static class ThCExCalcPeriode
    {
        /// <summary>
        /// Same value as PeriodeMeteo.Hiver and PERIODE_ANNEE, which both alias An.
        /// </summary>
        public const PeriodeMeteo Etude = PeriodeMeteo.An;
    }
}
