/*
 * Holds the settings of one unit as public read-write properties: a name, an integer id, several
 * integer identifiers and codes, and double values. It has no logic of its own; callers fill and
 * read it, and THCEX_CTAS keeps a list of these objects and finds them by name.
 */
using System.Runtime.InteropServices;

namespace THCEX
{
    /// <summary>
    /// ProgId and AutoDual let COM clients create the class from that string and call its
    /// properties both early and late bound.
    /// </summary>
    [ProgId("THCEX_CTA")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_CTA
    {
        #region "CTA_CARACT"
        /// <summary>
        /// THCEX_CTAS.Remove(string) matches on this value with ordinal equality.
        /// </summary>
        public string name { get; set; }
        public int id { get; set; }
        public int Id_reseau_Antigel { get; set; }
        public int Id_reseau_Prechauffage { get; set; }
        public int Id_reseau_Refroidissement { get; set; }
        public int Id_reseau_Humidification { get; set; }
        public int systeme_ventilation { get; set; }
        public int TypeCTA { get; set; }
        public int TypeRegul { get; set; }
        public int Gestion_DAC_DAV { get; set; }
        public double Echangeur_EffEch { get; set; }
        public int Echangeur_initial { get; set; }
        public double Echangeur_PEchNom { get; set; }
        public int Bypassage_Echangeur { get; set; }
        public double B_melange_TauxAN { get; set; }
        public double B_melange_P_aux { get; set; }
        public double ventilateur_PUIS_occ { get; set; }
        public double ventilateur_PUIS_inoc { get; set; }
        public double prechauffage_Tcons { get; set; }
        public double prerefroidissement_Tcons { get; set; }
        public double humidificateur_wcons { get; set; }
        public int Type_reseau { get; set; }
        public double vent_dav { get; set; }
        #endregion

        #region Constructeur
        public THCEX_CTA()
        {

        }
        #endregion

        #region Accesseurs HELIOS
        #endregion

        #region Méthodes avancées XML
        #endregion

        #region Méthodes publiques
        #endregion
    }
}
