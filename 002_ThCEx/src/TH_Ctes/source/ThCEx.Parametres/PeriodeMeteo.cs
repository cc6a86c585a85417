namespace ThCEx.Parametres
{
    internal enum PeriodeMeteo
    {
        An,
        Ete
    }
}
