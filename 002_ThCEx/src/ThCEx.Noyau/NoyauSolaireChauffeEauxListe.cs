/*
 * Adds two totals to a NoyauSolaireChauffeEau list. Vs sums each CS divided by 0.00418 (CS 4.18
 * gives 1000), and Surface sums each SWH_A; empty lists give 0.
 */
using System.Linq;

namespace ThCEx.Noyau
{
    class NoyauSolaireChauffeEauxListe : System.Collections.Generic.List<NoyauSolaireChauffeEau>
    {
        public double Vs
        {
            get
            {
                return this.Select(chauffeEau => chauffeEau.CS / 0.00418).Sum();
            }
            
        }
        
        public double Surface
        {
            get
            {
                return this.Select(chauffeEau => chauffeEau.SWH_A).Sum();
            }
            
        }
    }
}
