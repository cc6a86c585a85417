/*
 * Wraps an ordered list of THCEXPROXY_PV objects for COM callers, with Count, zero-based Item,
 * Add, and removal by position or by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_PVS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_PVS
    {
        private List<THCEXPROXY_PV> _pvs;

        public THCEXPROXY_PVS()
        {
            _pvs = new List<THCEXPROXY_PV>();
        }

        public int Count
        {
            get { return _pvs.Count; }
        }

        public THCEXPROXY_PV Item(int index)
        {
            return _pvs[index];
        }

        public void Add(THCEXPROXY_PV pv)
        {
            _pvs.Add(pv);
        }

        public void Remove(int index)
        {
            // Later items move down by one index.
            _pvs.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first PV with an exactly equal name is removed; with no match the call does
            // nothing.
            THCEXPROXY_PV pvASupprimer = _pvs.Where(bat => name == bat.name).FirstOrDefault();
            if (pvASupprimer != null)
            {
                _pvs.Remove(pvASupprimer);
            }
        }
    }
}
