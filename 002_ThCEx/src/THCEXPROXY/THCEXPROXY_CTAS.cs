using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    /// <summary>
    /// COM clients see this list through a dual interface built from its public members, so
    /// renaming or reordering them changes what those clients bind to.
    /// </summary>
    [ProgId("THCEXPROXY_CTAS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_CTAS
    {
        /// <summary>
        /// Liste des ctas
        /// </summary>
        private List<THCEXPROXY_CTA> _ctas;

        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_CTAS"/>.
        /// </summary>
        public THCEXPROXY_CTAS()
        {
            _ctas = new List<THCEXPROXY_CTA>();
        }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Nombre de CTAs.
        /// </summary>
        public int Count
        {
            get
            {
                return _ctas.Count;
            }
        }

        /// <summary>
        /// CTA à l'index donnée
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>CTA</returns>
        public THCEXPROXY_CTA Item(int index)
        {
            // An index below zero or at least Count throws ArgumentOutOfRangeException from the
            // list.
            return _ctas[index];
        }

        /// <summary>
        /// Ajoute une CTA à la liste de CTAs.
        /// </summary>
        public void Add(THCEXPROXY_CTA cta)
        {
            _ctas.Add(cta);
        }

        /// <summary>
        /// Supprime la CTA à l'index donné.
        /// </summary>
        public void Remove(int index)
        {
            _ctas.RemoveAt(index);
        }

        /// <summary>
        /// Supprime la CTA avec le nom donné.
        /// </summary>
        /// <param name="name">Nom de la CTA</param>
        public void Remove(string name)
        {
            // Only the first CTA whose name matches is removed, and duplicates stay. A null name
            // matches the first CTA whose name is null.
            var tr = (from c in _ctas
                      where name == c.name
                      select c).FirstOrDefault();

            // An unknown name leaves the list unchanged and raises no error.
            if (tr != null)
            {
                _ctas.Remove(tr);
            }
        }
    }
}
