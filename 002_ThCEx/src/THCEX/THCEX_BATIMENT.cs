/*
 * COM-visible record of one building: a name, two numeric values, and its zone and PV collections,
 * all freely settable with no checks.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_BATIMENT")]
    public class THCEX_BATIMENT
    {
        public THCEX_BATIMENT()
        {
        }

        public string name { get; set; }
        public double hbat { get; set; }
        public double shon { get; set; }
        public THCEX_ZONES ZONES { get; set; }
        public THCEX_PVS PVS { get; set; }
    }
}
