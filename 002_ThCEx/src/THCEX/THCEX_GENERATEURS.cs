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
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_GENERATEURS")]
    public class THCEX_GENERATEURS
    {
        private List<THCEX_GENERATEUR> _generateurs;
 
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEX_GENERATEURS"/>.
        /// </summary>
        public THCEX_GENERATEURS()
        {
            _generateurs = new List<THCEX_GENERATEUR>();
        }

        /// <summary>
        /// Nombre de générateurs
        /// </summary>
        public int Count
        {
            get
            {
                return _generateurs.Count;
            }
        }

        /// <summary>
        /// Retourne le générateur à l'index donnée
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Générateur à l'index donnée</returns>
        public THCEX_GENERATEUR Item(int index)
        {
            // An index below zero or at least Count throws ArgumentOutOfRangeException from the
            // list; no bounds check is made first.
            var generateur = _generateurs[index];
            return generateur;
        }

        /// <summary>
        /// Ajoute un générateur à la liste.
        /// </summary>
        /// <param name="generateur">Générateur</param>
        public void Add(THCEX_GENERATEUR generateur)
        {
            _generateurs.Add(generateur);
        }

        /// <summary>
        /// Supprime le générateur à l'index donné.
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            _generateurs.RemoveAt(index);
        }

        /// <summary>
        /// Supprime le générateur de nom donné.
        /// </summary>
        /// <param name="name">Nom du générateur à supprimer</param>
        public void Remove(string name)
        {
            // Only the first generator whose name matches is removed, and any duplicates remain. A
            // null name matches the first generator whose name is null.
            var tr = (from gen in _generateurs
                      where name == gen.name
                      select gen).FirstOrDefault();

            // An unknown name leaves the list unchanged and raises no error.
            if (tr != null)
            {
                _generateurs.Remove(tr);
            }
        }
    }
}
