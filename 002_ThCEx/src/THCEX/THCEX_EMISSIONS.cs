/*
 * Ordered COM-visible list of emission entries. Callers reach the private list only through Count,
 * zero-based Item, Add and two Remove overloads, and an out-of-range index throws from the
 * underlying List.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_EMISSIONS")]
    public class THCEX_EMISSIONS
    {
        private List<THCEX_EMISSION> _emissions;

		public THCEX_EMISSIONS()
        {
            _emissions = new List<THCEX_EMISSION>();
        }

        public int Count { get { return _emissions.Count; } }

        public THCEX_EMISSION Item(int index)
        {
            return _emissions[index];
        }

        public void Add(THCEX_EMISSION emission)
        {
            _emissions.Add(emission);
        }

        public void Remove(int index)
        {
            _emissions.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Removes only the first entry with an equal name, and a null argument matches an
            // entry whose name is null; with no match nothing changes.
            THCEX_EMISSION emission = _emissions.Where(em => name == em.name).FirstOrDefault();

            if (emission != null)
            {
                _emissions.Remove(emission);
            }
        }
    }
}
