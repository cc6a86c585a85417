/*
 * Wraps a private list of THCEX_VENTILATION objects in a COM-visible collection. Callers use Count
 * and Item to walk it, Add to append, and Remove to delete by position or by name. The order of
 * insertion is kept.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using THCEX;

namespace THCEX
{
    [ProgId("THCEX_VENTILATIONS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_VENTILATIONS
    {
        private List<THCEX_VENTILATION> _ventilations;

        public THCEX_VENTILATIONS()
        {
            _ventilations = new List<THCEX_VENTILATION>();
        }

        public int Count
        {
            get { return _ventilations.Count; }
        }

        /// <summary>
        /// Item is a plain method, not an indexer. An index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException from the underlying list.
        /// </summary>
        public THCEX_VENTILATION Item(int index)
        {
            return _ventilations[index];
        }

        public void Add(THCEX_VENTILATION ventilation)
        {
            _ventilations.Add(ventilation);
        }

        public void Remove(int index)
        {
            _ventilations.RemoveAt(index);
        }

        /// <summary>
        /// Only the first entry whose name equals the argument is removed, so later duplicates
        /// remain. When nothing matches, the call does nothing.
        /// </summary>
        public void Remove(string name)
        {
            THCEX_VENTILATION ventilation = _ventilations.Where(v => name == v.name).FirstOrDefault();
            if (ventilation != null)
                _ventilations.Remove(ventilation);
        }
    }
}
