/*
 * Keeps an ordered list of proxy emission records for COM clients, with a count, zero-based
 * access, append, and removal by position or by name.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_EMISSIONS")]
    public class THCEXPROXY_EMISSIONS
    {
        private List<THCEXPROXY_EMISSION> _emissions;

        public THCEXPROXY_EMISSIONS()
        {
            _emissions = new List<THCEXPROXY_EMISSION>();
        }

        public int Count
        {
            get { return _emissions.Count; }
        }

        /// <summary>
        /// An index outside 0 to Count - 1 makes the underlying list throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public THCEXPROXY_EMISSION Item(int index)
        {
            return _emissions[index];
        }

        public void Add(THCEXPROXY_EMISSION emission)
        {
            _emissions.Add(emission);
        }

        public void Remove(int index)
        {
            _emissions.RemoveAt(index);
        }

        /// <summary>
        /// Only the first emission with a matching name is removed; an unknown name leaves the list
        /// as it was.
        /// </summary>
        public void Remove(string name)
        {
            THCEXPROXY_EMISSION item = _emissions.Where(em => name == em.name).FirstOrDefault();

            if (item != null)
            {
                _emissions.Remove(item);
            }
        }
    }
}
