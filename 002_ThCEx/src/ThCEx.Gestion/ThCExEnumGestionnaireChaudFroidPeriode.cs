using ThCEx.Parametres;

namespace ThCEx.Gestion
{
    // Periode de chauffage du gestionnaire chaud/froid : le passage annuel (PeriodeMeteo.An) que RUN() fixe.
    internal static class ThCExEnumGestionnaireChaudFroidPeriode
    {
        /// <summary>
        /// Heating uses the whole-year pass, not a seasonal subset.
        /// </summary>
        public const PeriodeMeteo Chauffage = PeriodeMeteo.An;
    }
}
