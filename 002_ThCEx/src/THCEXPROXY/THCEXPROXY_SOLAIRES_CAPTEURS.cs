using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using THCEX;
namespace THCEXPROXY
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_SOLAIRES_CAPTEURS")]
    public class THCEXPROXY_SOLAIRES_CAPTEURS
    {
        private List<THCEXPROXY_SOLAIRE_CAPTEUR> _capteurs_solaires;

        public THCEXPROXY_SOLAIRES_CAPTEURS()
        {
            _capteurs_solaires = new List<THCEXPROXY_SOLAIRE_CAPTEUR>();
        }
        public int Count
        {
            get { return _capteurs_solaires.Count; }
        }

        /// <summary>
        /// An index outside 0 to Count-1 makes the underlying List throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public THCEXPROXY_SOLAIRE_CAPTEUR Item(int index)
        {
            return _capteurs_solaires[index];
        }

        public void Add(THCEXPROXY_SOLAIRE_CAPTEUR capteur_solaire)
        {
            _capteurs_solaires.Add(capteur_solaire);
        }

        public void Remove(int index)
        {
            _capteurs_solaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first capteur with a matching name is taken; an unknown name leaves the
            // list untouched.
            THCEXPROXY_SOLAIRE_CAPTEUR obj = (from c in _capteurs_solaires where name == c.name select c).FirstOrDefault();
            if (obj != null)
                _capteurs_solaires.Remove(obj);
        }
    }
}
