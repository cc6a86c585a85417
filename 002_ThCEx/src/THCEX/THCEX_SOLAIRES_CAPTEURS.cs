/*
 * Keeps an ordered list of THCEX_SOLAIRE_CAPTEUR objects for COM callers. The constructor creates
 * the list empty, and every member reads or changes that one list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

namespace THCEX
{
    [ProgId("THCEX_SOLAIRES_CAPTEURS"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_SOLAIRES_CAPTEURS
    {
        #region Fonctions principales

        public THCEX_SOLAIRES_CAPTEURS()
        {
            _capteurs_solaires = new List<THCEX_SOLAIRE_CAPTEUR>();
        }

        public int Count
        {
            get { return _capteurs_solaires.Count; }
        }

        public THCEX_SOLAIRE_CAPTEUR Item(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the list.
            return _capteurs_solaires[index];
        }

        public void Add(THCEX_SOLAIRE_CAPTEUR capteur_solaire)
        {
            _capteurs_solaires.Add(capteur_solaire);
        }

        public void Remove(int index)
        {
            _capteurs_solaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first entry whose name equals the argument is removed. If no entry matches,
            // the list stays as it is.
            var capteur_solaire = _capteurs_solaires.Where(c => name == c.name).FirstOrDefault();
            if (capteur_solaire != null)
            {
                _capteurs_solaires.Remove(capteur_solaire);
            }
        }
        #endregion


        #region Attributs prives

        private List<THCEX_SOLAIRE_CAPTEUR> _capteurs_solaires;

        #endregion
    }
}
