/*
 * Ordered list of proxy group records exposed to COM under THCEXPROXY_GROUPES; Add appends, so
 * Item(0) returns the first group added.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_GROUPES")]
    public class THCEXPROXY_GROUPES
    {
        private List<THCEXPROXY_GROUPE> _listeGroupes;

        public THCEXPROXY_GROUPES()
        {
            _listeGroupes = new List<THCEXPROXY_GROUPE>();
        }

        public int Count
        {
            get { return _listeGroupes.Count; }
        }

        public THCEXPROXY_GROUPE Item(int index)
        {
            return _listeGroupes[index];
        }

        public void Add(THCEXPROXY_GROUPE groupe)
        {
            _listeGroupes.Add(groupe);
        }

        /// <summary>
        /// RemoveAt shifts every later group down by one, so any index a caller still holds for
        /// those groups is out of date after a removal.
        /// </summary>
        public void Remove(int index)
        {
            _listeGroupes.RemoveAt(index);
        }

        /// <summary>
        /// Compares names for exact equality and drops just the first match; a missing name is
        /// ignored.
        /// </summary>
        public void Remove(string name)
        {
            THCEXPROXY_GROUPE groupe = _listeGroupes.Where(g => name == g.name).FirstOrDefault();

            if (groupe != null)
            {
                _listeGroupes.Remove(groupe);
            }
        }
    }
}
