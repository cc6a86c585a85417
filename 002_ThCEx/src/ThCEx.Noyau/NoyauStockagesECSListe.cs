/*
 * Named list type for NoyauStockageECS items; it adds no members.
 */
namespace ThCEx.Noyau
{
    using System.Collections.Generic;

    internal class NoyauStockagesECSListe : List<NoyauStockageECS>
    {

    }
}
