/*
 * List of NoyauBaieProjet items with two totals recomputed on every read: an area summed from
 * per-item products, and the sum of each item's m_AU result.
 */
namespace ThCEx.Noyau
{
    using System.Collections.Generic;
    using System.Linq;

    internal class NoyauBaiesProjetListe : List<NoyauBaieProjet>
    {
        public double Surface
        {
            get
            {
                // Each item contributes Aparoi times both ratios; Aparoi 2 with ratios 0.5 and 1
                // adds 1, and an empty list gives 0.
                return this.Sum(baie => baie.Aparoi * baie.fT_ratio_baie_ver * baie.fT_ratio_baie_hor);
            }
        }

        public double AU
        {
            get
            {
                return this.Sum(baie => baie.m_AU());
            }
        }
    }
}
