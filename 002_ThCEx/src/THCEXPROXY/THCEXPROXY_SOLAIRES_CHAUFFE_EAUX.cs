/*
 * Ordered COM-visible list of solar water-heater proxies, wrapping a private List reached only
 * through Count, zero-based Item, Add and two Remove overloads. Add accepts duplicates, so several
 * entries may share a name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_SOLAIRES_CHAUFFE_EAUX")]
    public class THCEXPROXY_SOLAIRES_CHAUFFE_EAUX
    {
        private List<THCEXPROXY_SOLAIRE_CHAUFFE_EAU> _chauffe_eaux_solaires;

        public THCEXPROXY_SOLAIRES_CHAUFFE_EAUX()
        {
            _chauffe_eaux_solaires = new List<THCEXPROXY_SOLAIRE_CHAUFFE_EAU>();
        }

        public int Count { get { return _chauffe_eaux_solaires.Count; } }

        public THCEXPROXY_SOLAIRE_CHAUFFE_EAU Item(int index)
        {
            // Any index outside 0 to Count - 1 throws ArgumentOutOfRangeException, as does
            // Remove(int).
            return _chauffe_eaux_solaires[index];
        }

        public void Add(THCEXPROXY_SOLAIRE_CHAUFFE_EAU chauffe_eau_solaire)
        {
            _chauffe_eaux_solaires.Add(chauffe_eau_solaire);
        }

        public void Remove(int index)
        {
            _chauffe_eaux_solaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first entry with an equal name is removed, so later duplicates stay; an
            // unknown name is a no-op.
            THCEXPROXY_SOLAIRE_CHAUFFE_EAU chauffe_eau_solaire = _chauffe_eaux_solaires.Where(ce => name == ce.name).FirstOrDefault();

            if (chauffe_eau_solaire != null)
            {
                _chauffe_eaux_solaires.Remove(chauffe_eau_solaire);
            }
        }
    }
}
