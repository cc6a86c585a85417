/*
 * COM-visible ordered list of THCEX_ZONE objects, with positional access, appending, and removal
 * by index or by name. Indexes are zero-based, and out-of-range ones throw from the underlying
 * List.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_ZONES")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_ZONES
    {
        private List<THCEX_ZONE> _zones;

        public THCEX_ZONES()
        {
            _zones = new List<THCEX_ZONE>();
        }

        public int Count
        {
            get
            {
                return _zones.Count;
            }
        }

        public THCEX_ZONE Item(int index)
        {
            return _zones[index];
        }

        public void Add(THCEX_ZONE zone)
        {
            _zones.Add(zone);
        }

        public void Remove(int index)
        {
            _zones.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first zone whose name equals the argument; if no zone matches, nothing
        /// happens.
        /// </summary>
        public void Remove(string name)
        {
            var zone = _zones.Where(z => name == z.name).FirstOrDefault();
            if(zone != null)
                _zones.Remove(zone);
        }
    }
}
