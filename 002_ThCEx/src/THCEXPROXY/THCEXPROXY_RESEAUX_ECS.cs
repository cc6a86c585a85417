/*
 * Keeps an ordered list of THCEXPROXY_RESEAU_ECS objects behind a COM-visible interface. Callers
 * read it with Count and Item and change it with Add and with Remove by index or by name. The
 * constructor creates the list empty, so Count starts at zero.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_RESEAUX_ECS")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_RESEAUX_ECS
    {
        #region "Reseaux_ECS_Miroir"
        private List<THCEXPROXY_RESEAU_ECS> _reseaux_ecs;
        #endregion

        #region Constructeur
        public THCEXPROXY_RESEAUX_ECS()
        {
            _reseaux_ecs = new List<THCEXPROXY_RESEAU_ECS>();
        }
        #endregion
        //Accesseurs lecteur et écriture
        #region Accesseurs HELIOS
        public int Count
        {
            get
            {
                return _reseaux_ecs.Count;
            }
        }

        public THCEXPROXY_RESEAU_ECS Item(int index)
        {
            return _reseaux_ecs[index];
        }
        #endregion

        #region Méthodes avancées XML
        #endregion

        #region Méthodes publiques
        public void Add(THCEXPROXY_RESEAU_ECS reseau_ECS)
        {
            _reseaux_ecs.Add(reseau_ECS);
        }

        public void Remove(int index)
        {
            _reseaux_ecs.RemoveAt(index);
        }

        /// <summary>
        /// Only the first entry whose name equals the argument is removed; a name with no match
        /// changes nothing, and any later duplicates stay.
        /// </summary>
        public void Remove(string name)
        {
            var varReseauARetirer = _reseaux_ecs.Where(res => name == res.name).FirstOrDefault();
            if (varReseauARetirer != null)
            {
                _reseaux_ecs.Remove(varReseauARetirer);
            }
        }
        #endregion
    }
}
