/*
 * A named list type for NoyauPV items that adds no members of its own to List.
 */
using System.Collections.Generic;

namespace ThCEx.Noyau {
    class NoyauPVsListe : List<NoyauPV> {

    }
}
