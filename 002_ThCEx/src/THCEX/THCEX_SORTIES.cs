/*
 * An internal class holding one alert message string, with no COM attributes.
 */
namespace THCEX
{
    class THCEX_SORTIES
    {
        public THCEX_SORTIES()
        {

        }
        public string MsgALERTE { get; set; }

    }
}
