/*
 * COM-visible plain data object with a name, four double values and two integer codes, all set and
 * read directly with no logic or checks.
 */
namespace THCEX
{
    using System.Runtime.InteropServices;

    [ProgId("THCEX_PV"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_PV
    {
        public THCEX_PV()
        {
        }

        public string name { get; set; }

        public double RS { get; set; }

        public double RP { get; set; }

        public double S { get; set; }

        public double P0 { get; set; }

        public int Orientation { get; set; }

        public int inclinaison { get; set; }
    }
}
