/*
 * A List of NoyauReseauECS items that adds no behavior of its own.
 */
using System.Collections.Generic;

namespace ThCEx.Noyau
{
    internal class NoyauReseauxECSListe : List<NoyauReseauECS>
    {
        public NoyauReseauxECSListe()
        {
        }
    }


}
