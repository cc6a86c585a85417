/*
 * A list of NoyauSolairePlancher items that can report the total of their PLANCHER_A values.
 */
using System.Collections.Generic;
using System.Linq;

namespace ThCEx.Noyau {
    class NoyauSolairePlanchersListe : List<NoyauSolairePlancher> {
        public double Surface {
            get {
                // Adds up PLANCHER_A across every item in the list; an empty list gives 0.
                return this.Select(plancher => plancher.PLANCHER_A).Sum();
            }
        }
    }
}
