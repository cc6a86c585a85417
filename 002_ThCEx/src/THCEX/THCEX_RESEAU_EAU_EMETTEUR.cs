/*
 * COM-visible record of one water emitter network: a name, settings kept in pairs with _ch and _fr
 * suffixes, and a few unpaired ones. Apart from the name, every property is an integer code except
 * the two circulateur_puissance values; nothing here checks ranges or ties the Id_Generation
 * values to any object.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_RESEAU_EAU_EMETTEUR")]
    public class THCEX_RESEAU_EAU_EMETTEUR
    {
        public THCEX_RESEAU_EAU_EMETTEUR()
        {
        }

        public string name {get; set;}
        public int ClasseIsolant_int_ch {get; set;}
        public int ClasseIsolant_ext_ch {get; set;}
        public int ClasseIsolant_int_fr {get; set;}
        public int ClasseIsolant_ext_fr {get; set;}
        public int Circulateur_presence_ch { get; set; }
        public int Circulateur_presence_fr { get; set; }
        /// <summary>
        /// These two are the only fractional values in the class; every neighbouring setting is an
        /// int.
        /// </summary>
        public double circulateur_puissance_ch { get; set; }
        public double circulateur_puissance_fr { get; set; }
        public int Circulateur_vitesse_ch { get; set; }
        public int Circulateur_vitesse_fr { get; set; }
        public int Grand_volume { get; set; }
        public int NBN { get; set; }
        public int Type_reseau_distribution_ch { get; set; }
        public int Type_reseau_distribution_fr { get; set; }
        public int Temp_distribution_ch { get; set; }
        public int Temp_distribution_fr { get; set; }
        public int Lvc_ch { get; set; }
        public int Lvc_fr { get; set; }
        public int Gestion_Dis_ch { get; set; }
        public int Ind_VC_HVC { get; set; }
        public int Sans_Pertes_ch { get; set; }
        public int Sans_Pertes_fr { get; set; }
        public int Id_Generation_ch { get; set; }
        public int Id_Generation_fr { get; set; }
    }
}
