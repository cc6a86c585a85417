/*
 * Poste categories, numbered 0 to 6, with Photovoltaique last.
 */
namespace ThCEx.Noyau
{
    internal enum TypePoste
    {
        Chauffage,
        Refroidissement,
        ECS,
        Ventilateurs,
        Auxiliaires,
        Eclairage,
        Photovoltaique
    }
}
