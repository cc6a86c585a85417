/*
 * Converts a VENTILATION record between its THCEX object form and an XML element, through one
 * lazily created shared instance. Reading fills 40 fields from child elements with the inherited
 * string, int and double readers. Writing emits one child per field, in the same order and with
 * the same tag spellings, so an element written here carries every value the reader looks for. Any
 * tag rename must be made on both sides.
 */
using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
    /// <summary>
    /// Service de consultation centralisée pour les données de type Ventilation
    /// </summary>
    internal class ThCExServicesVentilation : ThCExServicesDonnees
    {
        /// <summary>
        /// Shared instance, created by InstancePartagee on first use and returned on every later
        /// call; the private constructor keeps other code from building another.
        /// </summary>
        private static ThCExServicesVentilation _instance;
        private ThCExServicesVentilation() { }

        /// <summary>
        /// Singleton
        /// </summary>
        public static ThCExServicesVentilation InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesVentilation();
                }
                return _instance;
            }
        }

        #region Méthodes publiques

        /// <summary>
        /// Builds the record from the element's children, one typed read per field. Nothing here
        /// checks the values, so how a missing or unparsable child is handled is left to the
        /// inherited readers.
        /// </summary>
        public THCEX.THCEX_VENTILATION CreeEntreeAPartirDe(XElement element)
        {
            THCEX.THCEX_VENTILATION entree = new THCEX.THCEX_VENTILATION()
            {
                name = ObtientStringAPartirDe(element, "Name"),
                Id_CTA = ObtientIntAPartirDe(element, "Id_CTA"),
                Type_ventilation = ObtientIntAPartirDe(element, "type_ventilation"),
                Meagr_v = ObtientDoubleAPartirDe(element, "Meagr_v"),
                b_equiv_v = ObtientDoubleAPartirDe(element, "b_equiv_v"),
                Agr_v = ObtientDoubleAPartirDe(element, "Agr_v"),
                QvRep_pointe = ObtientDoubleAPartirDe(element, "QvRep_pointe"),
                QvRep_base = ObtientDoubleAPartirDe(element, "QvRep_base"),
                QvSou_pointe = ObtientDoubleAPartirDe(element, "QvSou_pointe"),
                QvSou_base = ObtientDoubleAPartirDe(element, "QvSou_base"),
                QvBou_pointe = ObtientDoubleAPartirDe(element, "QvBou_pointe"),
                QvBou_base = ObtientDoubleAPartirDe(element, "QvBou_base"),
                Composant_ventilation = ObtientIntAPartirDe(element, "Composant_ventilation"),
                type_ventilation_initiale = ObtientIntAPartirDe(element, "type_ventilation_initiale"),
                QvaNomSou_occ = ObtientDoubleAPartirDe(element, "QvaNomSou_occ"),
                QvaNomSou_inoc = ObtientDoubleAPartirDe(element, "QvaNomSou_inoc"),
                QvaNomRep_occ = ObtientDoubleAPartirDe(element, "QvaNomRep_occ"),
                QvaNomRep_inoc = ObtientDoubleAPartirDe(element, "QvaNomRep_inoc"),
                QvaNomSou_maxi = ObtientDoubleAPartirDe(element, "QvaNomSou_maxi"),
                QvaNomSou_mini = ObtientDoubleAPartirDe(element, "QvaNomSou_mini"),
                QvaNomSou_mini_inoc = ObtientDoubleAPartirDe(element, "QvaNomSou_mini_inoc"),
                gestion = ObtientIntAPartirDe(element, "gestion"),
                Dugd = ObtientDoubleAPartirDe(element, "Dugd"),
                Thyb = ObtientDoubleAPartirDe(element, "Thyb"),
                Vhyb = ObtientDoubleAPartirDe(element, "vhyb"),
                crdbnr = ObtientDoubleAPartirDe(element, "crdbnr"),
                cdep = ObtientDoubleAPartirDe(element, "cdep"),
                AireCond = ObtientDoubleAPartirDe(element, "AireCond"),
                PerimetreCond = ObtientDoubleAPartirDe(element, "PerimetreCond"),
                NbConduit = ObtientIntAPartirDe(element, "NbConduit"),
                Type_reseau = ObtientIntAPartirDe(element, "Type_reseau"),
                HMOT = ObtientDoubleAPartirDe(element, "HMOT"),
                LHE = ObtientDoubleAPartirDe(element, "LHE"),
                LHP = ObtientDoubleAPartirDe(element, "LHP"),
                VeRef = ObtientDoubleAPartirDe(element, "VeRef"),
                DZeta = ObtientDoubleAPartirDe(element, "Dzeta"),
                CextRef = ObtientStringAPartirDe(element, "CextRef"),
                VitesseConduit = ObtientStringAPartirDe(element, "VitesseConduit"),
                Indicateur_etancheite = ObtientIntAPartirDe(element, "Indicateur_etancheite"),
                systeme_ventilation = ObtientIntAPartirDe(element, "systeme_ventilation")
            };
            return entree;
        }

        /// <summary>
        /// Writes all 40 fields as children of a VENTILATION element, in the reader's order and
        /// with its tag spellings. XElement converts the int and double values to XML's invariant
        /// text form, so the decimal separator does not depend on the culture.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_VENTILATION ventilation)
        {
            XElement entree = new XElement("VENTILATION");
            // A null name gives an empty Name element, because XElement ignores null content;
            // CextRef and VitesseConduit behave the same way.
            entree.Add(new XElement("Name", ventilation.name));
            entree.Add(new XElement("Id_CTA", ventilation.Id_CTA));
            // Written under the lowercase tag it was read from, as are vhyb and Dzeta further
            // down.
            entree.Add(new XElement("type_ventilation", ventilation.Type_ventilation));
            entree.Add(new XElement("Meagr_v", ventilation.Meagr_v));
            entree.Add(new XElement("b_equiv_v", ventilation.b_equiv_v));
            entree.Add(new XElement("Agr_v", ventilation.Agr_v));
            entree.Add(new XElement("QvRep_pointe", ventilation.QvRep_pointe));
            entree.Add(new XElement("QvRep_base", ventilation.QvRep_base));
            entree.Add(new XElement("QvSou_pointe", ventilation.QvSou_pointe));
            entree.Add(new XElement("QvSou_base", ventilation.QvSou_base));
            entree.Add(new XElement("QvBou_pointe", ventilation.QvBou_pointe));
            entree.Add(new XElement("QvBou_base", ventilation.QvBou_base));
            entree.Add(new XElement("Composant_ventilation", ventilation.Composant_ventilation));
            entree.Add(new XElement("type_ventilation_initiale", ventilation.type_ventilation_initiale));
            entree.Add(new XElement("QvaNomSou_occ", ventilation.QvaNomSou_occ));
            entree.Add(new XElement("QvaNomSou_inoc", ventilation.QvaNomSou_inoc));
            entree.Add(new XElement("QvaNomRep_occ", ventilation.QvaNomRep_occ));
            entree.Add(new XElement("QvaNomRep_inoc", ventilation.QvaNomRep_inoc));
            entree.Add(new XElement("QvaNomSou_maxi", ventilation.QvaNomSou_maxi));
            entree.Add(new XElement("QvaNomSou_mini", ventilation.QvaNomSou_mini));
            entree.Add(new XElement("QvaNomSou_mini_inoc", ventilation.QvaNomSou_mini_inoc));
            entree.Add(new XElement("gestion", ventilation.gestion));
            entree.Add(new XElement("Dugd", ventilation.Dugd));
            entree.Add(new XElement("Thyb", ventilation.Thyb));
            // vhyb keeps its lowercase v to match the reader.
            entree.Add(new XElement("vhyb", ventilation.Vhyb));
            entree.Add(new XElement("crdbnr", ventilation.crdbnr));
            entree.Add(new XElement("cdep", ventilation.cdep));
            entree.Add(new XElement("AireCond", ventilation.AireCond));
            entree.Add(new XElement("PerimetreCond", ventilation.PerimetreCond));
            entree.Add(new XElement("NbConduit", ventilation.NbConduit));
            entree.Add(new XElement("Type_reseau", ventilation.Type_reseau));
            entree.Add(new XElement("HMOT", ventilation.HMOT));
            entree.Add(new XElement("LHE", ventilation.LHE));
            entree.Add(new XElement("LHP", ventilation.LHP));
            entree.Add(new XElement("VeRef", ventilation.VeRef));
            // Dzeta, not DZeta, to match the reader.
            entree.Add(new XElement("Dzeta", ventilation.DZeta));
            entree.Add(new XElement("CextRef", ventilation.CextRef));
            entree.Add(new XElement("VitesseConduit", ventilation.VitesseConduit));
            entree.Add(new XElement("Indicateur_etancheite", ventilation.Indicateur_etancheite));
            entree.Add(new XElement("systeme_ventilation", ventilation.systeme_ventilation));

            // The returned element has no parent; the caller decides where to attach it.
            return entree;
        }
        #endregion
    }
}
