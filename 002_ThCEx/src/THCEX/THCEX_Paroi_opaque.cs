/*
 * COM-visible data object holding a named entry's reference type code, Surface, U, b, ori code and
 * two further areas as settable properties, without logic or validation.
 */
namespace THCEX
{
    using System.Runtime.InteropServices;

    [ProgId("THCEX_Paroi_opaque"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_Paroi_opaque
    {
        public THCEX_Paroi_opaque()
        {
        }

        public string name { get; set; }

        public int Type_paroi_ref { get; set; }

        public double Surface { get; set; }

        public double U { get; set; }

        public double b { get; set; }

        public int ori { get; set; }

        public double S_op_c { get; set; }

        public double S_op_e { get; set; }
    }
}
