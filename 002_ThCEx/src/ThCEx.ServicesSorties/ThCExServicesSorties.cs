/*
 * Builds a result element named after the quantity, with its preformatted value and unit as
 * attributes; the longer overload adds a Definition attribute first.
 */
namespace ThCEx.ServicesSorties
{
    using System.Xml.Linq;

    abstract class ThCExServicesSorties
    {
        #region méthodes de classe protégées

        protected XElement CreeXMLpourResultat(string nom, string definition, string unite, string valeur)
        {
            XElement sortie = new XElement(nom);
            sortie.Add(new XAttribute("Definition", definition));
            sortie.Add(new XAttribute("Valeur", valeur));
            sortie.Add(new XAttribute("Unite", unite));
            return sortie;
        }

        /// <summary>
        /// Same element without the Definition attribute.
        /// </summary>
        protected XElement CreeXMLpourResultat(string nom, string unite, string valeur)
        {
            XElement sortie = new XElement(nom);
            sortie.Add(new XAttribute("Valeur", valeur));
            sortie.Add(new XAttribute("Unite", unite));
            return sortie;
        }

        #endregion
    }
}
