/*
 * Builds a THCEX_PROJET from a file path through a lazily created shared instance. The file
 * extension picks the reader; an XML file is parsed into an XElement and handed to
 * ThCExServicesProjet.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    internal class ThCExFabriqueDonneesProjet
    {
        private static ThCExFabriqueDonneesProjet _instance;

        private ThCExFabriqueDonneesProjet()
        {
        }

        public static ThCExFabriqueDonneesProjet InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExFabriqueDonneesProjet();
                }
                return _instance;
            }
        }

        public THCEX_PROJET CreeEntreeProjetAPartirDe(string source)
        {
            // The text after the last dot is lower-cased, so "Projet.XML" gives "xml". A path with
            // no dot yields the whole string, which falls to the default branch and returns null.
            string extension = source.Substring(source.LastIndexOf(".") + 1).ToLower();
            THCEX_PROJET thcexEntree = null;
            switch (extension)
            {
                case "xml":
                    var xElement = XElement.Load(source);
                    thcexEntree = ThCExServicesProjet.InstancePartagee.CreeEntreeAPartirDe(xElement);
                    break;
                default :
                    thcexEntree = null;
                    break;
            }
            return thcexEntree;
        }
    }
}
