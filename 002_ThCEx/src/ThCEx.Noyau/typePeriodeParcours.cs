using ThCEx.Parametres;

namespace ThCEx.Noyau
{
    // Parcours annuel des generateurs (cumuls "_an") : le passage annuel.
    internal static class typePeriodeParcours
    {
        /// <summary>
        /// Also equals Hiver and PERIODE_ANNEE, since both alias An.
        /// </summary>
        public const PeriodeMeteo Annuelle = PeriodeMeteo.An;
    }
}
