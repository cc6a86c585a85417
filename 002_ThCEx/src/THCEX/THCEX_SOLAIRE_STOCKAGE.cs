/*
 * Holds one named group of real and integer input values as public settable properties with no
 * logic of its own. The COM attributes let a client create it by its ProgId and read or write each
 * property through the generated dual interface.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_SOLAIRE_STOCKAGE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_SOLAIRE_STOCKAGE
    {

        /// <summary>
        /// COM activation needs this public parameterless constructor. Every property starts at its
        /// language default: a null name and zeros.
        /// </summary>
        public THCEX_SOLAIRE_STOCKAGE()
        {
        }

        public string name { get; set; }
        public double Vn { get; set; }
        public double UA { get; set; }
        public double Cr { get; set; }
        public int Type_stockage { get; set; }
        public int UA_ou_Cr { get; set; }
        public int Appoint_integre { get; set; }
        public int Calcul_Faux { get; set; }
        public int Fonctionnement_appoint { get; set; }
        public int Nb_identique { get; set; }
        public double Faux { get; set; }
        public double Vap { get; set; }

        public int Ind_VC_HVC { get; set; }

        public int usage { get; set; }
        public double Lsatot { get; set; }
        public double Lsahvc { get; set; }


    }
}
