/*
 * List of NoyauVentilation that adds no members of its own.
 */
using System.Collections.Generic;

namespace ThCEx.Noyau
{
    class NoyauVentilationsListe : List<NoyauVentilation>
    {
    }
}
