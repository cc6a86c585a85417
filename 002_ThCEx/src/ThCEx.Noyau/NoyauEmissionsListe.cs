/*
 * Names a list of NoyauEmission objects; it adds no members.
 */
namespace ThCEx.Noyau
{
    class NoyauEmissionsListe : System.Collections.Generic.List<NoyauEmission>
    {
    }
}
