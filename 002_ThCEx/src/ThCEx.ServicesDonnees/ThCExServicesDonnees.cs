/*
 * Reads typed values from the direct child elements of an XML element, matching child names
 * case-insensitively. Strings are trimmed and default to an empty string; integers and doubles are
 * parsed with the invariant culture and default to zero when the child is missing or empty.
 */
namespace ThCEx.ServicesDonnees
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;

    abstract class ThCExServicesDonnees
    {
        #region Méthodes de classe protégées

        protected string ObtientStringAPartirDe(XElement element, string propriete)
        {
            // SingleOrDefault throws InvalidOperationException if two children match;
            // XName.ToString puts a namespace in braces, so namespaced children never match a
            // plain name.
            XElement valeurElement = element.Elements().SingleOrDefault(s => string.Compare(s.Name.ToString(), propriete, true) == 0);

            if (valeurElement != null)
            {
                return valeurElement.Value.Trim();
            }
            else
            {
                return "";
            }
        }

        protected Int32 ObtientIntAPartirDe(XElement element, string propriete)
        {
            string valeurString = ObtientStringAPartirDe(element, propriete);
            if (valeurString != "")
            {
                // A non-numeric or out-of-range value makes Int32.Parse throw instead of returning
                // 0.
                return Int32.Parse(valeurString, CultureInfo.InvariantCulture);
            }
            else
            {
                return 0;
            }
        }

        protected double ObtientDoubleAPartirDe(XElement element, string propriete)
        {
            string valeurString = ObtientStringAPartirDe(element, propriete);
            if (valeurString != "")
            {
                // Both separators are accepted: ",5" becomes "0,5", then "0.5", then 0.5, and
                // "1,25" becomes 1.25.
                if (valeurString[0] == ',' || valeurString[0] == '.')
                {
                    valeurString = "0" + valeurString;
                }

                valeurString = valeurString.Replace(',', '.');
                return double.Parse(valeurString, CultureInfo.InvariantCulture);
            }
            else
            {
                return 0.0;
            }
        }

        protected IEnumerable<XElement> ObtientElementsAPartirDe(XElement element, string propriete)
        {
            IEnumerable<XElement> valeurElements = element.Elements().Where(s => string.Compare(s.Name.ToString(), propriete, true) == 0);
            return valeurElements;
        }

        #endregion
    }


}
