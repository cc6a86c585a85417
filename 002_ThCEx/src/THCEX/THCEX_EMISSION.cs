/*
 * Plain data record exposed to COM. AutoDual generates a dual class interface so late-bound
 * clients can reach every property by name, and the ProgId lets them create the object from that
 * string. COM activation calls the public parameterless constructor. The record holds a name, int
 * codes, doubles and one linked network object.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_EMISSION")]
    public class THCEX_EMISSION
    {
        public THCEX_EMISSION() { }

        public string name { get; set; }
        public int Type_emetteur_ch { get; set; }
        public int Type_emetteur_fr { get; set; }
        public int variation_temporelle_ch { get; set; }
        public int variation_temporelle_fr { get; set; }
        public int classe_variation_spatiale_ch { get; set; }
        public int classe_variation_spatiale_fr { get; set; }
        public int hauteur_locaux { get; set; }
        public int TypeRegulation_fr { get; set; }
        public int Type_Gest_Ventilateur { get; set; }
        public double ventilateur_PUIS { get; set; }
        public double Xb { get; set; }
        public double ratio_emission_ch { get; set; }
        public double ratio_emission_fr { get; set; }
        public double Dtvsch { get; set; }
        public double Dtvtch { get; set; }
        public double Dtvsfr { get; set; }
        public double Dtvtfr { get; set; }
        public int id_DAV { get; set; }
        /// <summary>
        /// Null until a caller assigns it, because the constructor leaves every property at its
        /// default.
        /// </summary>
        public THCEX_RESEAU_EAU_EMETTEUR RESEAU { get; set; }
    }
}
