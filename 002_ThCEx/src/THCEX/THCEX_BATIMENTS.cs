/*
 * Holds an ordered list of THCEX_BATIMENT objects behind a COM-visible collection. It offers a
 * count, positional access, appending, and removal by position or by name. Item and Remove(int)
 * use the same zero-based indexing as the list underneath.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEX
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEX_BATIMENTS")]
    public class THCEX_BATIMENTS
    {
        private List<THCEX_BATIMENT> _batiments;

        public THCEX_BATIMENTS()
        {
            this._batiments = new List<THCEX_BATIMENT>();
        }

        public int Count
        {
            get
            {
                return this._batiments.Count;
            }
        }

        public THCEX_BATIMENT Item(int index)
        {
            return (this._batiments[index]);
        }

        public void Add(THCEX_BATIMENT batiment)
        {
            this._batiments.Add(batiment);
        }

        public void Remove(int index)
        {
            this._batiments.RemoveAt(index);
        }

        public void Remove(string name)
        {
            // Only the first building whose name equals the argument is removed. If no name
            // matches, the list is left unchanged.
            THCEX_BATIMENT batiment = this._batiments.Where(bat => name == bat.name).FirstOrDefault();
            if (batiment != null)
            {
                this._batiments.Remove(batiment);
            }
        }
    }
}
