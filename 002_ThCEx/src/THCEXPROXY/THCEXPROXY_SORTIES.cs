/*
 * Internal holder of one alert message string, with no behaviour.
 */
namespace THCEXPROXY
{
    class THCEXPROXY_SORTIES
    {
        public THCEXPROXY_SORTIES()
        {

        }
        public string MsgALERTE { get; set; }
    }
}
