/*
 * Converts one CTA record between its object form and an XML element, in both directions. A lazily
 * created shared instance serves callers such as the zone converter. The zone converter passes
 * each CTA child element to CreeEntreeAPartirDe and each stored CTA to CreeXMLElementAPartirDe.
 * Reading uses the inherited Obtient helpers to pull each typed value by tag. Writing emits one
 * child per property under a CTA element with the same tags, so a written element reads back into
 * the same fields.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesCTA : ThCExServicesDonnees
    {
        private static ThCExServicesCTA _instance;

        private ThCExServicesCTA() : base()
        {
        }

        /// <summary>
        /// Built on first access and reused afterwards; the private constructor makes this property
        /// the only way outside the class to get an instance, so every caller shares it.
        /// </summary>
        public static ThCExServicesCTA InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesCTA();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Builds a new THCEX_CTA from a CTA element, filling each property from the child whose
        /// tag is named, as string, int or double. Tags are case-sensitive XML names, and several
        /// differ in case from their properties: B_Melange_TauxAN feeds B_melange_TauxAN. Renaming
        /// a tag here without changing the writer breaks round trips.
        /// </summary>
        public THCEX_CTA CreeEntreeAPartirDe(XElement element)
        {
            THCEX_CTA cta = new THCEX_CTA();
            cta.name = ObtientStringAPartirDe(element, "Name");
            cta.id = ObtientIntAPartirDe(element, "Id");
            cta.TypeCTA = ObtientIntAPartirDe(element, "TypeCTA");
            cta.TypeRegul = ObtientIntAPartirDe(element, "TypeRegul");
            cta.Gestion_DAC_DAV = ObtientIntAPartirDe(element, "Gestion_DAC_DAV");
            cta.Echangeur_EffEch = ObtientDoubleAPartirDe(element, "Echangeur_EffEch");
            cta.Echangeur_PEchNom = ObtientDoubleAPartirDe(element, "Echangeur_PEchNom");
            cta.Bypassage_Echangeur = ObtientIntAPartirDe(element, "Bypassage_Echangeur");
            cta.B_melange_TauxAN = ObtientDoubleAPartirDe(element, "B_Melange_TauxAN");
            cta.B_melange_P_aux = ObtientDoubleAPartirDe(element, "B_Melange_P_aux");
            cta.Echangeur_initial = ObtientIntAPartirDe(element, "Echangeur_Initial");
            cta.ventilateur_PUIS_occ = ObtientDoubleAPartirDe(element, "Ventilateur_PUIS_Occ");
            cta.ventilateur_PUIS_inoc = ObtientDoubleAPartirDe(element, "Ventilateur_PUIS_Inoc");
            cta.prechauffage_Tcons = ObtientDoubleAPartirDe(element, "Prechauffage_Tcons");
            cta.prerefroidissement_Tcons = ObtientDoubleAPartirDe(element, "Prerefroidissement_Tcons");
            cta.humidificateur_wcons = ObtientDoubleAPartirDe(element, "Humidificateur_Wcons");
            cta.Type_reseau = ObtientIntAPartirDe(element, "Type_Reseau");
            cta.Id_reseau_Antigel = ObtientIntAPartirDe(element, "Id_Reseau_Antigel");
            cta.Id_reseau_Prechauffage = ObtientIntAPartirDe(element, "Id_Reseau_Prechauffage");
            cta.Id_reseau_Refroidissement = ObtientIntAPartirDe(element, "Id_Reseau_Refroidissement");
            cta.Id_reseau_Humidification = ObtientIntAPartirDe(element, "Id_Reseau_Humidification");
            cta.vent_dav = ObtientDoubleAPartirDe(element, "vent_dav");
            cta.systeme_ventilation = ObtientIntAPartirDe(element, "Systeme_Ventilation");
            return cta;
        }

        /// <summary>
        /// Writes all 23 fields as children of a new CTA element, in the same order and with the
        /// same tags the reader uses.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_CTA cta)
        {
            XElement xml_cta = new XElement(XName.Get("CTA"));

            // A null name gives null content, which XElement ignores, so the output is an empty
            // Name element rather than an exception.
            xml_cta.Add(new XElement(XName.Get("Name"), cta.name));
            xml_cta.Add(new XElement(XName.Get("Id"), cta.id));
            xml_cta.Add(new XElement(XName.Get("TypeCTA"), cta.TypeCTA));
            xml_cta.Add(new XElement(XName.Get("TypeRegul"), cta.TypeRegul));
            xml_cta.Add(new XElement(XName.Get("Gestion_DAC_DAV"), cta.Gestion_DAC_DAV));
            // LINQ to XML turns doubles into text with XmlConvert, which ignores culture, so 0.75
            // is written as 0.75 even where the local decimal separator is a comma.
            xml_cta.Add(new XElement(XName.Get("Echangeur_EffEch"), cta.Echangeur_EffEch));
            xml_cta.Add(new XElement(XName.Get("Echangeur_PEchNom"), cta.Echangeur_PEchNom));
            xml_cta.Add(new XElement(XName.Get("Bypassage_Echangeur"), cta.Bypassage_Echangeur));
            xml_cta.Add(new XElement(XName.Get("B_Melange_TauxAN"), cta.B_melange_TauxAN));
            xml_cta.Add(new XElement(XName.Get("B_Melange_P_aux"), cta.B_melange_P_aux));
            xml_cta.Add(new XElement(XName.Get("Echangeur_Initial"), cta.Echangeur_initial));
            xml_cta.Add(new XElement(XName.Get("Ventilateur_PUIS_Occ"), cta.ventilateur_PUIS_occ));
            xml_cta.Add(new XElement(XName.Get("Ventilateur_PUIS_Inoc"), cta.ventilateur_PUIS_inoc));
            xml_cta.Add(new XElement(XName.Get("Prechauffage_Tcons"), cta.prechauffage_Tcons));
            xml_cta.Add(new XElement(XName.Get("Prerefroidissement_Tcons"), cta.prerefroidissement_Tcons));
            xml_cta.Add(new XElement(XName.Get("Humidificateur_Wcons"), cta.humidificateur_wcons));
            xml_cta.Add(new XElement(XName.Get("Type_Reseau"), cta.Type_reseau));
            xml_cta.Add(new XElement(XName.Get("Id_Reseau_Antigel"), cta.Id_reseau_Antigel));
            xml_cta.Add(new XElement(XName.Get("Id_Reseau_Prechauffage"), cta.Id_reseau_Prechauffage));
            xml_cta.Add(new XElement(XName.Get("Id_Reseau_Refroidissement"), cta.Id_reseau_Refroidissement));
            xml_cta.Add(new XElement(XName.Get("Id_Reseau_Humidification"), cta.Id_reseau_Humidification));
            xml_cta.Add(new XElement(XName.Get("vent_dav"), cta.vent_dav));
            xml_cta.Add(new XElement(XName.Get("Systeme_Ventilation"), cta.systeme_ventilation));

            return xml_cta;
        }
    }
}
