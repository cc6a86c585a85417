/*
 * Keeps an ordered list of zones and exposes it to COM callers through Count, index-based Item,
 * Add, and Remove by index or by name. Item and Remove(int) take zero-based positions and throw
 * ArgumentOutOfRangeException outside 0 to Count - 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_ZONES")]
    public class THCEXPROXY_ZONES
    {
        List<THCEXPROXY_ZONE> _zones;

        public THCEXPROXY_ZONES()
        {
            _zones = new List<THCEXPROXY_ZONE>();
        }

        public int Count
        {
            get { return _zones.Count; }
        }

        public THCEXPROXY_ZONE Item(int index)
        {
            return _zones[index];
        }

        public void Add(THCEXPROXY_ZONE zone)
        {
            _zones.Add(zone);
        }

        public void Remove(int index)
        {
            _zones.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Removes only the first zone whose name equals the argument. If no zone matches, the
            // list is left unchanged.
            var zoneSuppr = _zones.Where(z => name == z.name).FirstOrDefault();
            if (zoneSuppr != null)
            {
                _zones.Remove(zoneSuppr);
            }
        }
    }
}
