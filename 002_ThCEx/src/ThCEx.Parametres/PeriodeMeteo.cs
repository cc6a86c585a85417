/*
 * Weather periods. Hiver and PERIODE_ANNEE are aliases of An, with value 0.
 */
namespace ThCEx.Parametres
{
    internal enum PeriodeMeteo
    {
        An,
        Ete,
        Hiver = An,
        PERIODE_ANNEE = An
    }
}
