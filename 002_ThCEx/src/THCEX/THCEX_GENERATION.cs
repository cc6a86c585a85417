/*
 * COM-visible record of one generation: a name, an integer id, three integer codes, and references
 * to a water network, solar systems and generators, all plain settable properties.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_GENERATION")]
    public class THCEX_GENERATION
    {
        public THCEX_GENERATION()
        {
        }

        public string name { get; set; }

        public int id { get; set; }

        public int Type_gestion { get; set; }

        public int Ind_VC_HVC { get; set; }

        public int Gestion_Temperature { get; set; }

        public THCEX_Reseau_eau_INTER Reseau_Inter { get; set; }

        public THCEX_SOLAIRES_SYSTEMS SOLAIRES_SYSTEMES { get; set; }

        public THCEX_GENERATEURS GENERATEURS { get; set; }
    }
}
