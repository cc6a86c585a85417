using System.Runtime.InteropServices;

namespace THCEX
{
    /// <summary>
    /// COM-visible through this ProgId. AutoDual ties the interface layout to the order of the
    /// public members.
    /// </summary>
    [ProgId("THCEX_ECLAIRAGE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_ECLAIRAGE
    {
        #region "ECLAI_CARACT"
        public string name { get; set; }
        /// <summary>
        /// W/m²
        /// </summary>
        public double Pecl { get; set; }
        /// <summary>
        /// Accès énergie nette
        /// </summary>
        public int Acces_E_N { get; set; }
        /// <summary>
        /// 0=pas de gestion
        /// 1=Presence horaire hebdomadaire
        /// </summary>
        public int Gestion_Eclairage { get; set; }
        /// <summary>
        /// Part d'éclairage sur la surface (pris en compte si le bâtiment prend pour référence la surface shon)
        /// </summary>
        public double Part_Surfacique_Ecl { get; set; }
        #endregion

        #region Constructeur
        /// <summary>
        /// COM creation needs this public parameterless constructor. Pecl and Part_Surfacique_Ecl
        /// start at 0.0, the ints at 0 (no lighting management) and name at null.
        /// </summary>
        public THCEX_ECLAIRAGE()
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
