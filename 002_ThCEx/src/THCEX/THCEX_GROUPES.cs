/*
 * Keeps an ordered list of group records and exposes it to COM clients under the THCEX_GROUPES
 * ProgId. Clients get a count, zero-based access, append, and removal by position or by name; Item
 * is a method rather than an indexer.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_GROUPES")]
    public class THCEX_GROUPES
    {
        private List<THCEX_GROUPE> _groupes;

        public THCEX_GROUPES()
        {
            _groupes = new List<THCEX_GROUPE>();
        }

        public int Count
        {
            get
            {
                return _groupes.Count;
            }
        }

        public THCEX_GROUPE Item(int index)
        {
            return _groupes[index];
        }

        public void Add(THCEX_GROUPE groupe)
        {
            _groupes.Add(groupe);
        }

        public void Remove(int index)
        {
            _groupes.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first group whose name equals the argument; if no name matches, the
        /// list is left unchanged.
        /// </summary>
        public void Remove(string name)
        {
            THCEX_GROUPE groupe = _groupes
                .Where(gr => name == gr.name)
                .FirstOrDefault();
            if(groupe != null)
            {
                _groupes.Remove(groupe);
            }
        }
    }
}
