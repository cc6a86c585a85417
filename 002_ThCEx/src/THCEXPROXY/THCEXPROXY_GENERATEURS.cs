/*
 * Holds THCEXPROXY_GENERATEUR items in a private list behind a COM-visible class with an auto-dual
 * interface. Callers use Count and Item(index) to read the list, Add to append and Remove to
 * delete by position or by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace THCEXPROXY
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ProgId("THCEXPROXY_GENERATEURS")]
    public class THCEXPROXY_GENERATEURS
    {
        #region properties
        private List<THCEXPROXY_GENERATEUR> _generateurs;
        #endregion

        #region methods
        public THCEXPROXY_GENERATEURS()
        {
            _generateurs = new List<THCEXPROXY_GENERATEUR>();
        }

        public int Count
        {
            get { return _generateurs.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public THCEXPROXY_GENERATEUR Item(int index)
        {
            return _generateurs[index];
        }

        public void Add(THCEXPROXY_GENERATEUR generateur)
        {
            _generateurs.Add(generateur);
        }

        public void Remove(int index)
        {
            _generateurs.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first generator whose name matches exactly, using case-sensitive string
        /// equality. It does nothing when no item matches. A null name matches an item whose name
        /// is null.
        /// </summary>
        public void Remove(string name)
        {
            THCEXPROXY_GENERATEUR g = _generateurs.Where(gen => name == gen.name)
                .FirstOrDefault();
            if (g != null)
            {
                _generateurs.Remove(g);
            }
        }

        #endregion
    }
}
