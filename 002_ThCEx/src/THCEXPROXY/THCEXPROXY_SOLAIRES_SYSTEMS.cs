/*
 * Keeps an ordered list of THCEXPROXY_SOLAIRE_SYSTEM objects for COM callers. The constructor
 * creates the list empty, and Count, Item, Add and both Remove overloads all act on that one list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_SOLAIRES_SYSTEMS"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_SOLAIRES_SYSTEMS
    {
        #region Fonctions principales

        public THCEXPROXY_SOLAIRES_SYSTEMS()
        {
            _solaires_systems = new List<THCEXPROXY_SOLAIRE_SYSTEM>();
        }

        public int Count
        {
            get { return _solaires_systems.Count; }
        }

        public THCEXPROXY_SOLAIRE_SYSTEM Item(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            return _solaires_systems[index];
        }

        public void Add(THCEXPROXY_SOLAIRE_SYSTEM solaire_system)
        {
            _solaires_systems.Add(solaire_system);
        }

        public void Remove(int index)
        {
            _solaires_systems.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first system with a matching name is removed. If no name matches, the call
            // does nothing.
            var solaire_system = _solaires_systems.Where(sys => name == sys.name).FirstOrDefault();
            if (solaire_system != null)
            {
                _solaires_systems.Remove(solaire_system);
            }
        }
        #endregion


        #region Attributs prives

        private List<THCEXPROXY_SOLAIRE_SYSTEM> _solaires_systems;

        #endregion
    }
}
