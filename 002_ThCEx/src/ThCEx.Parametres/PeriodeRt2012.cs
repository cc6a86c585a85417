namespace ThCEx.Parametres
{
    // Periode de reference (Cep ref) : le passage annuel.
    internal static class PeriodeRt2012
    {
        public const PeriodeMeteo REFERENCE = PeriodeMeteo.An;
    }
}
