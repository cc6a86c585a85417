/*
 * Ordered COM-visible list of proxy generations, wrapping a private List behind Count, zero-based
 * Item, Add and two Remove overloads; out-of-range indexes throw ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_GENERATIONS")]
    public class THCEXPROXY_GENERATIONS
    {
        private List<THCEXPROXY_GENERATION> _generations;

        public THCEXPROXY_GENERATIONS()
        {
            _generations = new List<THCEXPROXY_GENERATION>();
        }

        public int Count { get { return _generations.Count; } }

        public THCEXPROXY_GENERATION Item(int index)
        {
            return _generations[index];
        }

        public void Add(THCEXPROXY_GENERATION generation)
        {
            _generations.Add(generation);
        }

        public void Remove(int index)
        {
            _generations.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Scans in insertion order and removes just the first generation whose name equals the
            // argument; a null argument matches a null name, and no match changes nothing.
            THCEXPROXY_GENERATION generation = _generations.Where(gen => name == gen.name).FirstOrDefault();

            if (generation != null)
            {
                _generations.Remove(generation);
            }
        }
    }
}
