/*
 * Gives COM clients a collection of floor entries over a private generic list, with count,
 * zero-based lookup, append and removal by position or by name. The list is created in the
 * constructor, so it is never null and Count starts at 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_SOLAIRES_PLANCHERS")]
    public class THCEXPROXY_SOLAIRES_PLANCHERS
    {
        private List<THCEXPROXY_SOLAIRE_PLANCHER> _planchers_solaires;

        public THCEXPROXY_SOLAIRES_PLANCHERS()
        {
            _planchers_solaires = new List<THCEXPROXY_SOLAIRE_PLANCHER>();
        }

        public int Count { get { return _planchers_solaires.Count; } }

        public THCEXPROXY_SOLAIRE_PLANCHER Item(int index)
        {
            return _planchers_solaires[index];
        }

        public void Add(THCEXPROXY_SOLAIRE_PLANCHER plancher_solaire)
        {
            _planchers_solaires.Add(plancher_solaire);
        }

        public void Remove(int index)
        {
            // Removing shifts every later entry down one place, so indexes held before the call
            // can point to the wrong item afterwards.
            _planchers_solaires.RemoveAt(index);
        }

        // Supprime le premier element dont la propriete name correspond au nom specifie
        public void Remove(string name)
        {
            // Only the earliest entry with an equal name is removed; duplicates after it stay, and
            // a missing name is ignored silently.
            var element = _planchers_solaires.Where(p => name == p.name).FirstOrDefault();
            if (element != null)
            {
                _planchers_solaires.Remove(element);
            }
        }      
    }
}
