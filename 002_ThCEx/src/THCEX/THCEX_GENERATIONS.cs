/*
 * Wraps an ordered list of THCEX_GENERATION objects for COM callers, with Count, zero-based Item,
 * Add, and removal by position or by name; the list starts empty and only these methods change it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_GENERATIONS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_GENERATIONS
    {
        private List<THCEX_GENERATION> _generations;

        public THCEX_GENERATIONS()
        {
            _generations = new List<THCEX_GENERATION>();
        }

        public int Count
        {
            get { return _generations.Count; }
        }

        /// <summary>
        /// An index below 0, or at or above Count, throws ArgumentOutOfRangeException.
        /// </summary>
        public THCEX_GENERATION Item(int index)
        {
            return _generations[index];
        }

        public void Add(THCEX_GENERATION generation)
        {
            _generations.Add(generation);
        }

        public void Remove(int index)
        {
            _generations.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Removes only the first entry whose name matches exactly and case-sensitively; with
            // no match the list is left unchanged.
            THCEX_GENERATION genASupprimer = _generations.Where(gen => name == gen.name).FirstOrDefault();
            if (genASupprimer != null)
            {
                _generations.Remove(genASupprimer);
            }
        }

    }
}
