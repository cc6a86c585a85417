/*
 * Ordered COM-visible list of solar storage proxies behind Count, zero-based Item, Add and two
 * Remove overloads, wrapping a private List created empty in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_SOLAIRES_STOCKAGES")]
    public class THCEXPROXY_SOLAIRES_STOCKAGES
    {
        private List<THCEXPROXY_SOLAIRE_STOCKAGE> _stockages_solaires;

        public THCEXPROXY_SOLAIRES_STOCKAGES()
        {
            _stockages_solaires = new List<THCEXPROXY_SOLAIRE_STOCKAGE>();
        }

        public int Count { get { return _stockages_solaires.Count; } }

        public THCEXPROXY_SOLAIRE_STOCKAGE Item(int index)
        {
            return _stockages_solaires[index];
        }

        public void Add(THCEXPROXY_SOLAIRE_STOCKAGE stockage_solaire)
        {
            _stockages_solaires.Add(stockage_solaire);
        }

        public void Remove(int index)
        {
            _stockages_solaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Removes only the first storage whose name equals the argument, and no match leaves
            // the list as is. A null entry in the list throws NullReferenceException when the scan
            // reaches it.
            THCEXPROXY_SOLAIRE_STOCKAGE stockage_solaire = _stockages_solaires.Where(s => name == s.name).FirstOrDefault();

            if (stockage_solaire != null)
            {
                _stockages_solaires.Remove(stockage_solaire);
            }
        }
    }
}
