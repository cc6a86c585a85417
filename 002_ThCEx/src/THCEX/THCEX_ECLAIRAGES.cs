/*
 * Holds THCEX_ECLAIRAGE items in a private list behind a COM-visible class with an auto-dual
 * interface. Callers use Count and Item(index) to read the list, Add to append and Remove to
 * delete by position or by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace THCEX
{
    #region -----LIST-----

    [System.Runtime.InteropServices.ProgId("THCEX_ECLAIRAGES"),
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class THCEX_ECLAIRAGES
    {

        #region properties
        private List<THCEX_ECLAIRAGE> _eclairages;
        #endregion

        #region methods
        public THCEX_ECLAIRAGES()
        {
            _eclairages = new List<THCEX_ECLAIRAGE>();
        }

        public int Count
        {
            get { return _eclairages.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public THCEX_ECLAIRAGE Item(int index)
        {
            return _eclairages[index];
        }

        public void Add(THCEX_ECLAIRAGE eclairage)
        {
            _eclairages.Add(eclairage);
        }

        public void Remove(int index)
        {
            _eclairages.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first item whose name matches exactly, using case-sensitive string
        /// equality. It does nothing when no item matches. A null name matches an item whose name
        /// is null.
        /// </summary>
        public void Remove(string name)
        {
            THCEX_ECLAIRAGE found =
                _eclairages.Where(ecl => name == ecl.name).FirstOrDefault();
            if (found != null)
            {
                _eclairages.Remove(found);
            }
        }

        #endregion
    }
    #endregion List
}
