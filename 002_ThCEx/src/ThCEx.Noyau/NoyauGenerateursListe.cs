/*
 * Named list type for NoyauGenerateur items; it adds no members.
 */
namespace ThCEx.Noyau
{
    using System.Collections.Generic;

    internal class NoyauGenerateursListe : List<NoyauGenerateur>
    {
        
    }
}
