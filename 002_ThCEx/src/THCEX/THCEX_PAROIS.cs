/*
 * Internal holder of a single settable Count; it stores no items.
 */
namespace THCEX
{
    internal class THCEX_PAROIS
    {
        public THCEX_PAROIS()
        {
        }

        public int Count { get; set; }
    }
}
