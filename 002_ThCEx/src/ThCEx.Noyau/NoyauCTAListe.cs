/*
 * Typed list of NoyauCTA objects that adds nothing to List behaviour.
 */
using System.Collections.Generic;

namespace ThCEx.Noyau
{
    class NoyauCTAListe : List<NoyauCTA>
    {
        public NoyauCTAListe()
        {}
    }
}
