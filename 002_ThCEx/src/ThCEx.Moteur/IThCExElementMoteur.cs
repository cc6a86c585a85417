/*
 * Engine element contract with start, per-time-step calculation, and finish methods.
 */
namespace ThCEx.Moteur
{
    internal interface IThCExElementMoteur
    {
        void Demarre();
        void CalculePasDeTemps(int pasDeTemps);
        void Termine();
    }
}
