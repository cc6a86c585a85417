/*
 * Holds output zones for COM callers, who read Count and fetch zones by position through Item,
 * while only code in the same assembly can create the list and append zones.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ThCEx.Sorties;

namespace ThCEx.Sorties
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("ThCExSortiesZoneListe")]
    public class ThCExSortiesZoneListe
    {
        private List<ThCExSortiesZone> _zones;

        internal ThCExSortiesZoneListe()
        {
            _zones = new List<ThCExSortiesZone>();
        }

        public int Count
        {
            get { return _zones.Count; }
        }

        /// <summary>
        /// Index is zero-based and passed straight to the list, so an out-of-range value throws.
        /// </summary>
        public ThCExSortiesZone Item(int index)
        {
            return _zones[index];
        }

        internal void Add(ThCExSortiesZone zone)
        {
            _zones.Add(zone);
        }
    }
}
