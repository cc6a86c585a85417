/*
 * Ordered COM-visible list of PV entries behind Count, zero-based Item, Add and two Remove
 * overloads; Add keeps duplicates, and bad indexes throw from the List.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_PVS")]
    public class THCEX_PVS
    {
        private List<THCEX_PV> _pvs;

        public THCEX_PVS()
        {
            _pvs = new List<THCEX_PV>();
        }

        public int Count { get { return _pvs.Count; } }

        public THCEX_PV Item(int index)
        {
            return _pvs[index];
        }

        public void Add(THCEX_PV pv)
        {
            _pvs.Add(pv);
        }

        public void Remove(int index)
        {
            _pvs.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first PV with a matching name is removed, so later duplicates stay; an
            // unknown name is a no-op.
            THCEX_PV pv = _pvs.Where(bat => name == bat.name).FirstOrDefault();
            
            if (pv != null)
            {
                _pvs.Remove(pv);
            }
        }
    }
}
