/*
 * COM-visible property bag holding a name, an integer Type_stockage, doubles Vs and Cr, and the
 * count Nb_identique; it has no logic.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_STOCKAGE_ECS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_STOCKAGE_ECS
    {
        public THCEX_STOCKAGE_ECS()
        {
        }

        public string name { get; set; }

        public int Type_stockage { get; set; }

        public double Vs { get; set; }

        public double Cr { get; set; }

        public int Nb_identique { get; set; }
    }
}
