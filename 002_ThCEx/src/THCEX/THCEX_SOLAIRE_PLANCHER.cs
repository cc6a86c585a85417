/*
 * A COM-visible data holder for a solar floor: a name, one double value and two integer values.
 * The empty constructor leaves the name null and the numbers zero until they are set.
 */
namespace THCEX
{
    //----------PLANCHER SOlAIRE----------
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ProgId("THCEX_SOLAIRE_PLANCHER")]
    public class THCEX_SOLAIRE_PLANCHER
    {
        public THCEX_SOLAIRE_PLANCHER()
        {

        }

        public string name { get; set; }


        //caracteristiques Plancher
        public double PLANCHER_A { get; set; }
        public int PLANCHER_D { get; set; }
        public int PLANCHER_E { get; set; }


    }
}
