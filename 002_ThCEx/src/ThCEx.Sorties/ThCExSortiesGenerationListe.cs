/*
 * Exposes a list of generation outputs to COM clients through an auto-dual class interface with
 * Count and Item; only code in the same assembly can construct it or add items.
 */
namespace ThCEx.Sorties
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ProgId("ThCExSortiesGenerationListe")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThCExSortiesGenerationListe
    {
        private List<ThCExSortiesGeneration> _generations;

        internal ThCExSortiesGenerationListe()
        {
            _generations = new List<ThCExSortiesGeneration>();
        }

        #region méthodes instance publiques

        public int Count
        {
            get { return _generations.Count; }
        }

        /// <summary>
        /// The index is zero-based; outside 0 to Count − 1 the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ThCExSortiesGeneration Item(int index)
        {
            return _generations[index];
        }

        internal void Add(ThCExSortiesGeneration generation)
        {
            _generations.Add(generation);
        }

        #endregion
    }
}
