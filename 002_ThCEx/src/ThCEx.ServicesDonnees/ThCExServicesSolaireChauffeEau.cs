/*
 * Converts THCEX_SOLAIRE_CHAUFFE_EAU objects to and from SOLAIRE_CHAUFFE_EAU XML elements through
 * one shared instance. CreeEntreeAPartirDe reads each child by tag name using the inherited
 * Obtient…APartirDe helpers. CreeXMLElementAPartirDe writes children under the same eleven tag
 * names, so both directions must change together.
 */
namespace ThCEx.ServicesDonnees
{
    using System.Xml.Linq;
    using THCEX;

    internal class ThCExServicesSolaireChauffeEau : ThCExServicesDonnees
    {
        /// <summary>
        /// Holds the shared instance, created on first access to InstancePartagee and reused after
        /// that.
        /// </summary>
        private static ThCExServicesSolaireChauffeEau _instance;

        /// <summary>
        /// A private constructor leaves InstancePartagee as the only way to get an instance.
        /// </summary>
        private ThCExServicesSolaireChauffeEau()
        {
        }

        public static ThCExServicesSolaireChauffeEau InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSolaireChauffeEau();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Each property is filled from the child with the same tag name, using the string, double
        /// or int helper that matches the property's type.
        /// </summary>
        public THCEX.THCEX_SOLAIRE_CHAUFFE_EAU CreeEntreeAPartirDe(XElement element)
        {
            return new THCEX.THCEX_SOLAIRE_CHAUFFE_EAU()
            {
                name = ObtientStringAPartirDe(element, "name"),
                AC = ObtientDoubleAPartirDe(element, "AC"),
                CS = ObtientDoubleAPartirDe(element, "CS"),
                UC = ObtientDoubleAPartirDe(element, "UC"),
                Faux = ObtientDoubleAPartirDe(element, "Faux"),
                SWH_A = ObtientDoubleAPartirDe(element, "SWH_A"),
                US = ObtientDoubleAPartirDe(element, "US"),
                Vn = ObtientDoubleAPartirDe(element, "Vn"),
                Ind_VC_HVC = ObtientIntAPartirDe(element, "Ind_VC_HVC"),
                TypeCapteur = ObtientIntAPartirDe(element, "TypeCapteur"),
                Orientation = ObtientIntAPartirDe(element, "Orientation")
            };
        }

        /// <summary>
        /// Children are written in the same order the reader lists them. Numbers use XML
        /// formatting, and a null name gives an empty name element.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_SOLAIRE_CHAUFFE_EAU solaireChauffeEau)
        {
            XElement element = new XElement("SOLAIRE_CHAUFFE_EAU");
            element.Add(new XElement("name", solaireChauffeEau.name));
            element.Add(new XElement("AC", solaireChauffeEau.AC));
            element.Add(new XElement("CS", solaireChauffeEau.CS));
            element.Add(new XElement("UC", solaireChauffeEau.UC));
            element.Add(new XElement("Faux", solaireChauffeEau.Faux));
            element.Add(new XElement("SWH_A", solaireChauffeEau.SWH_A));
            element.Add(new XElement("US", solaireChauffeEau.US));
            element.Add(new XElement("Vn", solaireChauffeEau.Vn));
            element.Add(new XElement("Ind_VC_HVC", solaireChauffeEau.Ind_VC_HVC));
            element.Add(new XElement("TypeCapteur", solaireChauffeEau.TypeCapteur));
            element.Add(new XElement("Orientation", solaireChauffeEau.Orientation));
            return element;
        }
    }
}
