/*
 * Internal holder of an integer matrix that only this class or its subclasses can assign.
 */
namespace ThCEx.Moteur.Calendrier
{
    internal class ThCExDonneesCalendrier
    {
        public int[,] MatriceCalendrier { get; protected set; }
    }
}
