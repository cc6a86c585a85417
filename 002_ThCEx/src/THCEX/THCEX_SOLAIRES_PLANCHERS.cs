/*
 * Holds an ordered, in-memory list of THCEX_SOLAIRE_PLANCHER objects behind a COM-visible dual
 * interface, created empty by the constructor. Callers append entries, read them back by
 * zero-based position through Item, and remove them either by position or by matching name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using THCEX;
namespace THCEX
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_SOLAIRES_PLANCHERS")]
    public class THCEX_SOLAIRES_PLANCHERS
    {
        private List<THCEX_SOLAIRE_PLANCHER> _planchers_solaires;

        public THCEX_SOLAIRES_PLANCHERS()
        {
            _planchers_solaires = new List<THCEX_SOLAIRE_PLANCHER>();
        }
        public int Count
        {
            get { return _planchers_solaires.Count; }
        }

        public THCEX_SOLAIRE_PLANCHER Item(int index)
        {
            return _planchers_solaires[index];
        }

        public void Add(THCEX_SOLAIRE_PLANCHER plancher_solaire)
        {
            _planchers_solaires.Add(plancher_solaire);
        }

        public void Remove(int index)
        {
            _planchers_solaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first entry whose name equals the argument is removed; when none matches,
            // the list is left unchanged and no exception is raised.
            THCEX_SOLAIRE_PLANCHER obj = (from p in _planchers_solaires where name == p.name select p).FirstOrDefault();
            if (obj != null)
                _planchers_solaires.Remove(obj);
        }
    }
}
