/*
 * Wraps a private list of storage entries in a COM-visible collection with Count, Item, Add and
 * two Remove overloads. COM clients cannot use generic types, so they get plain methods instead.
 */
using System.Linq; 
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_STOCKAGES_ECS")]
    public class THCEX_STOCKAGES_ECS
    {
        private List<THCEX_STOCKAGE_ECS> _stockages_ecs;

        public THCEX_STOCKAGES_ECS()
        {
            _stockages_ecs = new List<THCEX_STOCKAGE_ECS>();
        }

        public int Count { get { return _stockages_ecs.Count; } }

        /// <summary>
        /// Zero-based; an index outside 0 to Count-1 throws ArgumentOutOfRangeException from the
        /// list.
        /// </summary>
        public THCEX_STOCKAGE_ECS Item(int index)
        {
            return _stockages_ecs[index];
        }

        public void Add(THCEX_STOCKAGE_ECS stockage_ecs)
        {
            _stockages_ecs.Add(stockage_ecs);
        }

        /// <summary>
        /// Later entries shift down, so removing index 1 of 3 makes the old index 2 the new index
        /// 1.
        /// </summary>
        public void Remove(int index)
        {
            _stockages_ecs.RemoveAt(index);
        }

        // Supprime le premier element dont la propriete name correspond au nom specifie
        public void Remove(string name)
        {
            // Only the first match goes; a null name matches entries whose name is null, and no
            // match leaves the list unchanged.
            var element = _stockages_ecs.Where(s => name == s.name).FirstOrDefault();           
            if (element != null)
            {
                _stockages_ecs.Remove(element);
            }
        }      
    }
}
