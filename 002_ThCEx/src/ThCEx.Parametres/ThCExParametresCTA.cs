/*
 * Parameter set that adds only a weather period to ThCExParametres.
 */
namespace ThCEx.Parametres
{
    class ThCExParametresCTA : ThCExParametres
    {
        public PeriodeMeteo Periode { get; set; }
    }
}
