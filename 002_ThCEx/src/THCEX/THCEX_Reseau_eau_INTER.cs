using System.Runtime.InteropServices;

namespace THCEX
{
    /// <summary>
    /// AutoDual exposes every public member to COM, so renaming or reordering properties changes
    /// the interface clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_Reseau_eau_INTER")]
    public class THCEX_Reseau_eau_INTER
    {
        /// <summary>
        /// COM clients need this public parameterless constructor to create the class through its
        /// ProgId.
        /// </summary>
        public THCEX_Reseau_eau_INTER()
        {
        }
        public string name { get; set; }
        public int ClasseIsolant_ch { get; set; }
        public int ClasseIsolant_fr { get; set; }
        public int Circulateur_presence_ch { get; set; }
        public int Circulateur_presence_fr { get; set; }
        public double circulateur_puissance_ch { get; set; }
        public double circulateur_puissance_fr { get; set; }
        public int Circulateur_vitesse_ch { get; set; }
        public int Circulateur_vitesse_fr { get; set; }
        public int Lt_ch { get; set; }
        public int Lt_fr { get; set; }
        public int Gestion_Dis_ch { get; set; }
    }
}
