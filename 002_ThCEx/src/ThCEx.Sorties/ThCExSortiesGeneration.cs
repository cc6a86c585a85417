/*
 * Exposes a generation result's name and generator list to COM callers; only code in this assembly
 * can set them.
 */
using System.Runtime.InteropServices;

namespace ThCEx.Sorties
{
    [ProgId("ThCExSortiesGeneration")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ThCExSortiesGeneration
    {
        internal ThCExSortiesGeneration()
        {
            // Created here so Generateurs is never null; its setter is private.
            Generateurs = new ThCExSortiesGenerateurListe();
        }

        public string Nom { get; internal set; }
        public ThCExSortiesGenerateurListe Generateurs { get; private set; }
    }
}
