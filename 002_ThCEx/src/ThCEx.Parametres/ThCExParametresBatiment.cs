/*
 * Building-level parameters: altitude, an integer CalculProjet value, a weather period and a
 * climate zone name, all plain auto-properties added to ThCExParametres.
 */
namespace ThCEx.Parametres
{
    internal class ThCExParametresBatiment : ThCExParametres
    {
        #region Propriétés publiques

        public double Altitude
        {
            get;
            set;
        }

        public int CalculProjet
        {
            get;
            set;
        }

        public PeriodeMeteo Periode
        {
            get;
            set;
        }

        public string ZoneClimatique
        {
            get;
            set;
        }

        #endregion
    }
}
