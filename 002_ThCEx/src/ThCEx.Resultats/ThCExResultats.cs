namespace ThCEx.Resultats
{
    /// <summary>
    /// Classe de base des résultats
    /// </summary>
    public class ThCExResultats
    {
        /// <summary>
        /// Holds no state; result types derive from it to share a common base.
        /// </summary>
        public ThCExResultats()
        {
            ;
        }
    }
}
