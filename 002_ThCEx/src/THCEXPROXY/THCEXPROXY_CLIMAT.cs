/*
 * Internal holder of three integer settings, with no behaviour of its own.
 */
namespace THCEXPROXY
{
    class THCEXPROXY_CLIMAT
    {
        public THCEXPROXY_CLIMAT()
        {

        }

        public int sorties_simplifiees { get; set; }
        public int faisabilite { get; set; }
        public int calcul_projet { get; set; }
    }
}
