/*
 * A COM-visible collection of THCEXPROXY_STOCKAGE_ECS records backed by a private list that keeps
 * insertion order. The generator class iterates it through Count and Item to emit one XML child
 * per record. Add appends a record, and Remove deletes one by index or by name.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using THCEXPROXY;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_STOCKAGES_ECS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_STOCKAGES_ECS
    {
        private List<THCEXPROXY_STOCKAGE_ECS> _stockages_ecs;
        public THCEXPROXY_STOCKAGES_ECS()
        {
            _stockages_ecs = new List<THCEXPROXY_STOCKAGE_ECS>();
        }

        public int Count
        {
            get { return _stockages_ecs.Count; }
        }

        /// <summary>
        /// Indexes are zero-based. A value below 0 or at least Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public THCEXPROXY_STOCKAGE_ECS Item(int index)
        {
            return _stockages_ecs[index];
        }

        public void Add(THCEXPROXY_STOCKAGE_ECS stockage_ecs)
        {
            _stockages_ecs.Add(stockage_ecs);
        }

        public void Remove(int index)
        {
            _stockages_ecs.RemoveAt(index);
        }

        /// <summary>
        /// The name is compared by equality and only the first match is dropped. An unknown name
        /// leaves the list unchanged.
        /// </summary>
        public void Remove(string name)
        {
            THCEXPROXY_STOCKAGE_ECS stockage_ecs = _stockages_ecs.Where(s => name == s.name).FirstOrDefault();
            if (stockage_ecs != null)
                _stockages_ecs.Remove(stockage_ecs);
        }
    }
}
