/*
 * Holds collector figures (Capteur_A, Capteur_a1, Capteur_Eta0) and integer codes for COM clients,
 * which create it by ProgId through a dual interface. It has no logic beyond getters and setters.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_SOLAIRE_CAPTEUR")]
    public class THCEX_SOLAIRE_CAPTEUR
    {
        public THCEX_SOLAIRE_CAPTEUR()
        {
        }
        public string name { get; set; }
        public double Capteur_A { get; set; }
        public double Capteur_a1 { get; set; }
        public double Capteur_Eta0 { get; set; }
        public int TypeCapteur { get; set; }
        public int Certifie { get; set; }
        public int Orientation { get; set; }
    }
}
