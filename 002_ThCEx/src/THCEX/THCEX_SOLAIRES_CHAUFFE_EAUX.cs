using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;


namespace THCEX
{
    /// <summary>
    /// COM clients see this list through a dual interface built from its public members, so
    /// renaming or reordering them changes what those clients bind to.
    /// </summary>
    [ProgId("THCEX_SOLAIRES_CHAUFFE_EAUX")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_SOLAIRES_CHAUFFE_EAUX
    {
        private List<THCEX_SOLAIRE_CHAUFFE_EAU> _chauffe_eaux_solaires;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEX_SOLAIRES_CHAUFFE_EAUX"/>.
        /// </summary>
        public THCEX_SOLAIRES_CHAUFFE_EAUX()
        {
            _chauffe_eaux_solaires = new List<THCEX_SOLAIRE_CHAUFFE_EAU>();
        }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Nombre de chauffe eaux solaires
        /// </summary>
        public int Count
        {
            get { return _chauffe_eaux_solaires.Count; }
        }

        /// <summary>
        /// Récupère un chauffe eau solaire à index donné
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Chauffe eau solaire à index donné</returns>
        public THCEX_SOLAIRE_CHAUFFE_EAU Item(int index)
        {
            // An index below zero or at least Count throws ArgumentOutOfRangeException from the
            // list.
            return _chauffe_eaux_solaires[index];
        }

        /// <summary>
        /// Adds the specified chauffe_eau_solaire.
        /// </summary>
        /// <param name="chauffe_eau_solaire"></param>
        public void Add(THCEX_SOLAIRE_CHAUFFE_EAU chauffe_eau_solaire)
        {
            _chauffe_eaux_solaires.Add(chauffe_eau_solaire);
        }

        /// <summary>
        /// Removes the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void Remove(int index)
        {
            _chauffe_eaux_solaires.RemoveAt(index);
        }

        /// <summary>
        /// Removes the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        public void Remove(string name)
        {
            // Only the first solar water heater whose name matches is removed, and duplicates
            // remain. A null name matches the first entry whose name is null.
            var tr = (from ce in _chauffe_eaux_solaires
                      where name == ce.name
                      select ce).FirstOrDefault();
            // An unknown name leaves the list unchanged and raises no error.
            if (tr != null)
            {
                _chauffe_eaux_solaires.Remove(tr);
            }
        }
    }
}
