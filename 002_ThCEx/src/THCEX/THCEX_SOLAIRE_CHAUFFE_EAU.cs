/*
 * Flat COM-visible property bag of one name, three int codes and seven doubles. AutoDual and the
 * ProgId let late-bound clients create it by name and read or write each property directly.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_SOLAIRE_CHAUFFE_EAU")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_SOLAIRE_CHAUFFE_EAU
    {
        public THCEX_SOLAIRE_CHAUFFE_EAU(){}
        
        public string name { get; set; }

        public int Ind_VC_HVC { get; set; }

        public double AC { get; set; }

        public double CS { get; set; }

        public double UC { get; set; }

        public double US { get; set; }

        public double Faux { get; set; }

        public double SWH_A { get; set; }       

        public double Vn { get; set; }

        public int TypeCapteur { get; set; }

        public int Orientation { get; set; }       
    }
}
