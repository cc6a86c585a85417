/*
 * Holds THCEX_RESEAU_ECS items in a private list behind a COM-visible class with an auto-dual
 * interface. Callers use Count and Item(index) to read the list, Add to append and Remove to
 * delete by position or by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace THCEX
{
    #region -----LIST-----

    [System.Runtime.InteropServices.ProgId("THCEX_RESEAUX_ECS"),
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class THCEX_RESEAUX_ECS
    {

        #region properties
        private List<THCEX_RESEAU_ECS> _reseaux_ecs;
        #endregion

        #region methods
        public THCEX_RESEAUX_ECS()
        {
            _reseaux_ecs = new List<THCEX_RESEAU_ECS>();
        }

        public int Count
        {
            get { return _reseaux_ecs.Count; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for an index outside 0 to Count-1.
        /// </summary>
        public THCEX_RESEAU_ECS Item(int index)
        {
            return _reseaux_ecs[index];
        }

        public void Add(THCEX_RESEAU_ECS reseau_ECS)
        {
            _reseaux_ecs.Add(reseau_ECS);
        }

        public void Remove(int index)
        {
            _reseaux_ecs.RemoveAt(index);
        }

        /// <summary>
        /// Removes only the first item whose name matches exactly, using case-sensitive string
        /// equality. It does nothing when no item matches. A null name matches an item whose name
        /// is null.
        /// </summary>
        public void Remove(string name)
        {
            THCEX_RESEAU_ECS found =
                _reseaux_ecs.Where(res => name == res.name).FirstOrDefault();
            if (found != null)
            {
                _reseaux_ecs.Remove(found);
            }
        }

        #endregion
    }
    #endregion List
}
