using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    /// <summary>
    /// Exposed to COM through an auto-dual interface, so public member names and order are what COM
    /// callers see.
    /// </summary>
    [ProgId("THCEXPROXY_BAIES_PROJET")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_BAIES_PROJET
    {
        private List<THCEXPROXY_BAIE_PROJET> _baies_projet;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_BAIES_PROJET"/>.
        /// </summary>
        public THCEXPROXY_BAIES_PROJET()
        {
            _baies_projet = new List<THCEXPROXY_BAIE_PROJET>();
        }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Gets the nombre de baies projet
        /// </summary>
        public int Count
        {
            get
            {
                return _baies_projet.Count;
            }
        }

        /// <summary>
        /// Baie projet à l'index donné.
        /// </summary>
        /// <param name="index">Index </param>
        /// <returns>Baie projet</returns>
        public THCEXPROXY_BAIE_PROJET Item(int index)
        {
            // An out-of-range index throws ArgumentOutOfRangeException.
            return _baies_projet[index];
        }

        /// <summary>
        /// Add the specified baie_projet.
        /// </summary>
        /// <param name="baie_projet">La baie projet à rajouter</param>
        public void Add(THCEXPROXY_BAIE_PROJET baie_projet)
        {
            _baies_projet.Add(baie_projet);
        }

        /// <summary>
        /// Remove the specified index.
        /// </summary>
        /// <param name="index">Index de la baie à supprimer</param>
        public void Remove(int index)
        {
            _baies_projet.RemoveAt(index);
        }

        /// <summary>
        /// Remove the specified name.
        /// </summary>
        /// <param name="name">Nom de la baie à supprimer</param>
        public void Remove(string name)
        {
            // Only the first baie whose name matches exactly, case included, is removed. With no
            // match the list is left unchanged.
            var tr = from b in _baies_projet
                     where name == b.name
                     select b;

            if (tr.FirstOrDefault() != default(THCEXPROXY_BAIE_PROJET))
            {
                _baies_projet.Remove(tr.FirstOrDefault());
            }
        }
    }
}
