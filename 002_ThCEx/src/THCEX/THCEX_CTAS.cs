/*
 * Keeps an ordered list of THCEX_CTA objects for COM callers, who read it through Count and Item
 * and change it with Add and the two Remove overloads.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEX
{
    [ProgId("THCEX_CTAS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_CTAS
    {
        #region "CTAS_CARACT"
        private List<THCEX_CTA> _ctas;
        #endregion

        #region Constructeur
        public THCEX_CTAS()
        {
            _ctas = new List<THCEX_CTA>();
        }
        #endregion

        #region Accesseurs HELIOS

        public int Count
        {
            get
            {
                return _ctas.Count;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index below zero or not less than Count.
        /// </summary>
        public THCEX_CTA Item(int index)
        {
            return _ctas[index];
        }
        #endregion

        #region Méthodes avancées XML

        public void Add(THCEX_CTA cta)
        {
            _ctas.Add(cta);
        }

        public void Remove(int index)
        {
            _ctas.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first entry whose name equals the argument by ordinal comparison; a
        /// name with no match leaves the list unchanged.
        /// </summary>
        public void Remove(string name)
        {
            var varCTAARetirer = _ctas.Where(c => name == c.name).FirstOrDefault();
            if (varCTAARetirer != null)
            {
                _ctas.Remove(varCTAARetirer);
            }
        }
        #endregion

        #region Méthodes publiques
        #endregion
    }
}
