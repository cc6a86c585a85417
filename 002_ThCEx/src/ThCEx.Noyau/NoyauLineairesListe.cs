/*
 * Adds Lpsi, the sum of each element's m_Lpsi(); an empty list gives 0.
 */
using System.Linq;

namespace ThCEx.Noyau
{
    class NoyauLineairesListe : System.Collections.Generic.List<NoyauLineaire>
    {
        public double Lpsi
        {
            get
            {
                return this.Select(lineaire => lineaire.m_Lpsi()).Sum();
            }
        }
    }
}
