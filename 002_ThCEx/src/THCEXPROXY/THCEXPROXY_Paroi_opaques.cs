/*
 * Holds THCEXPROXY_Paroi_opaque items in a private list behind a COM-visible class with an
 * auto-dual interface. Callers use Count and Item(index) to read the list, Add to append and
 * Remove to delete by position or by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace THCEXPROXY
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ProgId("THCEXPROXY_Paroi_opaques")]
    public class THCEXPROXY_Paroi_opaques
    {
        #region properties
        private List<THCEXPROXY_Paroi_opaque> _parois_opaques;
        #endregion

        #region methods
        public THCEXPROXY_Paroi_opaques()
        {
            _parois_opaques = new List<THCEXPROXY_Paroi_opaque>();
        }

        public int Count
        {
            get { return _parois_opaques.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public THCEXPROXY_Paroi_opaque Item(int index)
        {
            return _parois_opaques[index];
        }

        public void Add(THCEXPROXY_Paroi_opaque paroi_opaque)
        {
            _parois_opaques.Add(paroi_opaque);
        }

        public void Remove(int index)
        {
            _parois_opaques.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first wall whose name matches exactly, using case-sensitive string
        /// equality. It does nothing when no item matches. A null name matches an item whose name
        /// is null.
        /// </summary>
        public void Remove(string name)
        {
            THCEXPROXY_Paroi_opaque found = _parois_opaques.Where(p => name == p.name)
                .FirstOrDefault();
            if (found != null)
            {
                _parois_opaques.Remove(found);
            }
        }
        #endregion
    }
}
