/*
 * Plain data holder for one generator's settings, exposed to COM under the ProgId shown. Its
 * properties carry no logic or validation. ThCExServicesGenerateur fills it from a GENERATEUR
 * element and writes it back to one.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_GENERATEUR")]
    public class THCEX_GENERATEUR
    {
        public THCEX_GENERATEUR()
        {
        }

        public string name { get; set; }
        public int Energie_ch { get; set; }
        public int Energie_fr { get; set; }
        public int Nb_identique { get; set; }
        public int Mode_production { get; set; }
        /// <summary>
        /// Stored in XML as Type_Generateur, with a capital G.
        /// </summary>
        public int Type_generateur { get; set; }
        public double Pnom { get; set; }
        public double Pnom_fr { get; set; }
        public double QP0 { get; set; }
        public double Pelec_Aux { get; set; }
        public int Standard { get; set; }
        public double Pv { get; set; }
        public double Rpn { get; set; }
        public double Rpint { get; set; }
        public int instantannee { get; set; }
        public int Maintenu { get; set; }
        public double Pint { get; set; }
        public double Pmin { get; set; }
        public double cce { get; set; }
        public double ce { get; set; }
        public int Regulation_ch { get; set; }
        public int Regulation_fr { get; set; }
        public int Loi_eau_ch { get; set; }
        public int Loi_eau_fr { get; set; }
        public double COP_m7_degiv { get; set; }
        /// <summary>
        /// Stored in XML under COP_nom, not under this property's own spelling.
        /// </summary>
        public double Cop_nom { get; set; }
        public double EER_nom { get; set; }
        public double COP_corr { get; set; }
        public double EER_corr { get; set; }
        public double Auxiliaire_ext { get; set; }
        public int Type_echangeur { get; set; }
        public int Classe_Isolation_secondaire { get; set; }
        /// <summary>
        /// The constructor leaves this null, so it must be assigned before
        /// ThCExServicesGenerateur.CreeXMLElementAPartirDe reads its Count. The XML reader always
        /// assigns a new collection, which may be empty.
        /// </summary>
        public THCEX_STOCKAGES_ECS STOCKAGES_ECS { get; set; }
		
		public int Absorption { get; set; }
        public int Compression_Chaud { get; set; }
        public int Compression_Froid { get; set; }
    }
}
