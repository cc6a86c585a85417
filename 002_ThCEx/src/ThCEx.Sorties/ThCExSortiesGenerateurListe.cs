/*
 * Collects generator results for COM callers, who can read Count and Item but cannot create the
 * list or add to it, since the constructor and Add are internal to this assembly.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ThCEx.Sorties
{
    [ProgId("ThCExSortiesGenerateurListe")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThCExSortiesGenerateurListe
    {
        private List<ThCExSortiesGenerateur> _generateurs;

        internal ThCExSortiesGenerateurListe()
        {
            _generateurs = new List<ThCExSortiesGenerateur>();
        }

        public int Count
        {
            get
            {
                return _generateurs.Count;
            }
        }

        public ThCExSortiesGenerateur Item(int index)
        {
            // An index below zero or not below Count throws ArgumentOutOfRangeException, as List
            // does.
            return _generateurs[index];
        }

        internal void Add(ThCExSortiesGenerateur generateur)
        {
            _generateurs.Add(generateur);
        }



    }
}
