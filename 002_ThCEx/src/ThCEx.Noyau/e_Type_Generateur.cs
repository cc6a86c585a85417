/*
 * Generator kinds, numbered 1 to 10 in declaration order. A default value of 0 matches no member.
 */
namespace ThCEx.Noyau
{
    internal enum e_Type_Generateur
    {
        effet_joule = 1,
        chaudiere_gaz_fioul,
        air_chaud_gaz,
        tubes_panneaux_radiants,
        radiateurs_gaz,
        chauffe_eau_gaz,
        accumulateur_gaz,
        chaudieres_bois,
        thermodynamique,
        reseau_chaleur_froid
    }
}
