/*
 * Keeps THCEXPROXY_VENTILATION objects in insertion order behind a COM-visible collection. It
 * offers a count, zero-based positional access, appending, and removal by position or by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_VENTILATIONS")]
    public class THCEXPROXY_VENTILATIONS
    {
        List<THCEXPROXY_VENTILATION> _ventilations;

        public THCEXPROXY_VENTILATIONS()
        {
            this._ventilations = new List<THCEXPROXY_VENTILATION>();
        }

        public int Count
        {
            get
            {
                return this._ventilations.Count;
            }
        }

        public THCEXPROXY_VENTILATION Item(int index)
        {
            return (this._ventilations[index]);
        }

        public void Add(THCEXPROXY_VENTILATION ventilation)
        {
            this._ventilations.Add(ventilation);
        }

        public void Remove(int index)
        {
            // RemoveAt shifts every later item down by one, so an index taken before this call
            // points to the following item afterwards.
            this._ventilations.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first ventilation whose name equals the argument is removed; a name with no
            // match does nothing.
            THCEXPROXY_VENTILATION ventilation = this._ventilations.Where(v => name == v.name).FirstOrDefault();
            if (ventilation != null)
            {
                this._ventilations.Remove(ventilation);
            }
        }
    }
}
