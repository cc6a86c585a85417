/*
 * Two named list types, one of NoyauZone and one of NoyauGroupe, adding nothing beyond the members
 * of List<T>.
 */
using System.Collections.Generic;

using ThCEx.ServicesDonnees;
using ThCEx.Noyau;
using ThCEx;

namespace ThCEx.Noyau
{
    internal class NoyauZonesListe : List<NoyauZone>
    {
        public NoyauZonesListe()
        {
        }
    }

    internal class NoyauGroupesListe : List<NoyauGroupe>
    {
        public NoyauGroupesListe()
        {
        }
    }
}
