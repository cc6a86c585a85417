/*
 * Wraps a private list of THCEX_LINEAIRE objects for late-bound COM callers, exposing a count,
 * indexed access, append, and removal by position or by name.
 */
namespace THCEX
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    [ProgId("THCEX_LINEAIRES"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_LINEAIRES
    {
        private List<THCEX_LINEAIRE> _lineaires;

        public THCEX_LINEAIRES()
        {
            this._lineaires = new List<THCEX_LINEAIRE>();
        }

        public int Count
        {
            get
            {
                return this._lineaires.Count;
            }
        }

        /// <summary>
        /// Indexes straight into the list, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public THCEX_LINEAIRE Item(int index)
        {
            return this._lineaires[index];
        }

        public void Add(THCEX_LINEAIRE lineaire)
        {
            this._lineaires.Add(lineaire);
        }

        public void Remove(int index)
        {
            this._lineaires.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first entry whose name equals the given one is removed, so duplicates need
            // repeated calls, and no match leaves the list unchanged.
            THCEX_LINEAIRE lineaire = this._lineaires.Where(l => name == l.name).FirstOrDefault();
            if (lineaire != null)
            {
                this._lineaires.Remove(lineaire);
            }
        }
    }
}
