/*
 * Energy types, numbered 0 to 6 in declaration order.
 */
namespace ThCEx.Noyau
{
    internal enum TypeEnergie
    {
        Electricite,
        Gaz,
        Fioul,
        Solaire,
        ReseauChaleur,
        Bois,
        Autre
    }
}
