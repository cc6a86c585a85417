/*
 * Holds energy consumption results per energy type, which COM callers can read. Only code in the
 * same assembly can create the object or set its values.
 */
using System.Runtime.InteropServices;

namespace ThCEx.Sorties
{
    [ProgId("ThCExSortiesEnergies"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThCExSortiesEnergies
    {
        #region Fonctions principales

        internal ThCExSortiesEnergies()
        {
        }

        /// <summary>
        /// The total is summed again on each read from the seven values and is never stored. For
        /// example, 100 electricity plus 50 gas with the rest at zero gives 150.
        /// </summary>
        public double ConsommationTotale
        {
            get { return ConsommationElectrique + ConsommationGaz + ConsommationFioul + ConsommationSolaire + ConsommationReseauDeChaleur + ConsommationBois + ConsommationAutre; }
        }

        #endregion


        #region Propriétés publiques

        public double ConsommationElectrique
        {
            get;
            internal set;
        }

        public double ConsommationGaz
        {
            get;
            internal set;
        }

        public double ConsommationFioul
        {
            get;
            internal set;
        }

        public double ConsommationSolaire
        {
            get;
            internal set;
        }

        public double ConsommationReseauDeChaleur
        {
            get;
            internal set;
        }

        public double ConsommationBois
        {
            get;
            internal set;
        }

        public double ConsommationAutre
        {
            get;
            internal set;
        }

        #endregion
    }
}
