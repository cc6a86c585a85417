/*
 * Groups three production results for one generator, ProductionChaud, ProductionECS and
 * ProductionFroid, each a ThCExResultatsProductionGenerateur object.
 */
namespace ThCEx.Resultats
{
    public class ThCExResultatsGenerateur : ThCExResultats
    {
        #region Constructeurs
        /// <summary>
        /// Creates all three production objects at construction, so a new result can be read or
        /// filled in straight away.
        /// </summary>
        public ThCExResultatsGenerateur()
        {
            ProductionChaud = new ThCExResultatsProductionGenerateur();
            ProductionECS = new ThCExResultatsProductionGenerateur();
            ProductionFroid = new ThCExResultatsProductionGenerateur();
        }
        #endregion

        #region Propriétés
        public ThCExResultatsProductionGenerateur ProductionChaud { get; set; }
        public ThCExResultatsProductionGenerateur ProductionECS { get; set; }
        public ThCExResultatsProductionGenerateur ProductionFroid { get; set; }  
        #endregion
    }
}
