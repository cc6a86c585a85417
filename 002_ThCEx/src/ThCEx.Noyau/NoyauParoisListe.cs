/*
 * Typed list of NoyauParoi objects, adding no members beyond those List provides.
 */
using System.Collections.Generic;
using ThCEx;
using ThCEx.Noyau;

namespace ThCEx.Noyau
{
    internal class NoyauParoisListe : List<NoyauParoi>
    {
        public NoyauParoisListe()
        {
        }
    }
}
