/*
 * Generic link exposing a settable direct value and a read-only per-time-step value.
 */
namespace ThCEx.Moteur
{
    internal interface IThCExLienMoteur<Type>
    {
        Type ValeurDirecte { get; set; }
        Type ValeurAuPasDeTemps { get; }
    }
}
