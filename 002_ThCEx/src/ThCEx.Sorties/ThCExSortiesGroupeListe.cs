/*
 * A COM-visible list of result groups. Its constructor and Add are internal, so only code in the
 * same assembly can create and fill it. Other callers, such as the result writer, can only read it
 * through Count and Item(index).
 */
using System.Collections.Generic;

namespace ThCEx.Sorties
{
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ProgId("ThCExSortiesGroupeListe")
    ]
    public class ThCExSortiesGroupeListe
    {
        private List<ThCExSortiesGroupe> _groupes;

        internal ThCExSortiesGroupeListe()
        {
            _groupes = new List<ThCExSortiesGroupe>();

        }

        public int Count
        {
            get
            {
                return _groupes.Count;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public ThCExSortiesGroupe Item(int index)
        {
            return _groupes[index];
        }

        internal void Add(ThCExSortiesGroupe groupe)
        {
            _groupes.Add(groupe);
        }
    }
}
