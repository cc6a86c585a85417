/*
 * Defines the base of a tree of calculation elements: each holds a list of children, and the base
 * start, per-step and finish calls forward to every child in list order. Subclasses override these
 * calls and keep the parameters passed to the constructor; the results field is not set here.
 */
namespace ThCEx.Moteur
{
    using System.Collections.Generic;

    abstract class ThCExElementMoteur : IThCExElementMoteur
    {
        /// <summary>
        /// Starts empty in the constructor; children receive each forwarded call in insertion
        /// order.
        /// </summary>
        protected List<IThCExElementMoteur> _elementsEnfants; 
        /// <summary>
        /// Les paramètres associés au moteur
        /// </summary>
        protected Parametres.ThCExParametres _parametres;

        /// <summary>
        /// Les résultats du moteur
        /// </summary>
        protected Resultats.ThCExResultats _resultats;

        /// <summary>
        /// Constructeur d'un élément du moteur
        /// </summary>
        /// <param name="parametres">Les paramètres associés à l'élément</param>
        public ThCExElementMoteur(Parametres.ThCExParametres parametres)
        {
            _elementsEnfants = new List<IThCExElementMoteur>();
            _parametres = parametres;
        }

        public virtual void Demarre()
        {
            foreach (IThCExElementMoteur element in _elementsEnfants)
            {
                element.Demarre();
            }
        }
        /// <summary>
        /// Forwards the same step index to every child; an override that skips the base call leaves
        /// the children uncomputed for that step.
        /// </summary>
        public virtual void CalculePasDeTemps(int pasDeTemps)
        {
            foreach (IThCExElementMoteur element in _elementsEnfants)
            {
                element.CalculePasDeTemps(pasDeTemps);
            }
            }
        public virtual void Termine()
        {
            foreach (IThCExElementMoteur element in _elementsEnfants)
            {
                element.Termine();
            }
        }
    }
}
