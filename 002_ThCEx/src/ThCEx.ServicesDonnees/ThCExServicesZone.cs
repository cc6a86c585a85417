/*
 * Converts a zone and its nested lists between THCEX_ZONE and a ZONE XML element. Reading fills
 * the scalar fields, then builds new ECS network, group and CTA collections, handing each matching
 * child element to that type's shared converter. Writing mirrors this: scalar children come first,
 * then every network, group and CTA in list order. The three child converters are created on first
 * use through their InstancePartagee properties.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesZone : ThCExServicesDonnees
    {
        private static ThCExServicesZone _instance;

        private ThCExServicesZone() : base()
        {
        }

        public static ThCExServicesZone InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesZone();
                }                
                return _instance;
            }
        }

        public THCEX_ZONE CreeEntreeAPartirDe(XElement element)
        {
            THCEX_ZONE zone = new THCEX_ZONE();
            zone.name = ObtientStringAPartirDe(element, "Name");
            // The tag here is ID in capitals, while the network and CTA converters use Id; XML
            // names are case-sensitive, so changing either spelling on one side only breaks
            // reading.
            zone.id = ObtientIntAPartirDe(element, "ID");
            zone.usage = ObtientIntAPartirDe(element, "Usage");
            zone.nu = ObtientDoubleAPartirDe(element, "nu");
            zone.nb_Logement = ObtientIntAPartirDe(element, "nb_Logement");
            zone.hz = ObtientDoubleAPartirDe(element, "hz");
            zone.Ind_TE = ObtientIntAPartirDe(element, "Ind_TE");
            zone.TypeProgrammateur_ch = ObtientIntAPartirDe(element, "TypeProgrammateur_ch");
            zone.TypeProgrammateur_fr = ObtientIntAPartirDe(element, "TypeProgrammateur_fr");
            zone.Reduction_ecs = ObtientIntAPartirDe(element, "Reduction_ecs");
            zone.nb_maison = ObtientIntAPartirDe(element, "nb_maison");
            zone.q4pasurf = ObtientDoubleAPartirDe(element, "q4pasurf");

            // New collections are assigned even when no child matches, so a zone read here never
            // has null lists; with no CTA child, CTAS has Count 0.
            zone.RESEAUX_ECS = new THCEX_RESEAUX_ECS();
            THCEX_RESEAU_ECS reseau_ecs;

            // Networks are appended in the order the helper yields them, so RESEAUX_ECS index 0 is
            // the first RESEAU_ECS element returned.
            foreach (var element_reseau_ecs in ObtientElementsAPartirDe(element, "RESEAU_ECS"))
            {
                reseau_ecs = ThCExServicesReseauECS.InstancePartagee.CreeEntreeAPartirDe(element_reseau_ecs);
                zone.RESEAUX_ECS.Add(reseau_ecs);
            }

            zone.GROUPES = new THCEX_GROUPES();
            THCEX_GROUPE groupe;

            foreach (var element_groupe in ObtientElementsAPartirDe(element, "GROUPE"))
            {
                groupe = ThCExServicesGroupe.InstancePartagee.CreeEntreeAPartirDe(element_groupe);
                zone.GROUPES.Add(groupe);
            }

            zone.CTAS = new THCEX_CTAS();
            THCEX_CTA cta;

            foreach (var element_cta in ObtientElementsAPartirDe(element, "CTA"))
            {
                cta = ThCExServicesCTA.InstancePartagee.CreeEntreeAPartirDe(element_cta);
                zone.CTAS.Add(cta);
            }

            return zone;         
        }

        /// <summary>
        /// RESEAUX_ECS, GROUPES and CTAS must all be non-null, because their Count is read without
        /// a check; zones produced by CreeEntreeAPartirDe meet this.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_ZONE zone)
        {
            XElement xml_zone = new XElement(XName.Get("ZONE"));

            xml_zone.Add(new XElement(XName.Get("Name"), zone.name));
            xml_zone.Add(new XElement(XName.Get("ID"), zone.id));
            xml_zone.Add(new XElement(XName.Get("Usage"), zone.usage));
            xml_zone.Add(new XElement(XName.Get("nu"), zone.nu));
            xml_zone.Add(new XElement(XName.Get("nb_Logement"), zone.nb_Logement));
            xml_zone.Add(new XElement(XName.Get("hz"), zone.hz));
            xml_zone.Add(new XElement(XName.Get("Ind_TE"), zone.Ind_TE)); 
            xml_zone.Add(new XElement(XName.Get("TypeProgrammateur_ch"), zone.TypeProgrammateur_ch)); 
            xml_zone.Add(new XElement(XName.Get("TypeProgrammateur_fr"), zone.TypeProgrammateur_fr)); 
            xml_zone.Add(new XElement(XName.Get("Reduction_ecs"), zone.Reduction_ecs)); 
            xml_zone.Add(new XElement(XName.Get("nb_maison"), zone.nb_maison)); 
            xml_zone.Add(new XElement(XName.Get("q4pasurf"), zone.q4pasurf));

            // Each kind is written as one contiguous block: networks, then groups, then CTAs.
            // Input that interleaved them comes out grouped by kind, with each kind keeping its
            // list order.
            for (int i = 0; i < zone.RESEAUX_ECS.Count; ++i)
            {
                xml_zone.Add(ThCExServicesReseauECS.InstancePartagee.CreeXMLElementAPartirDe(zone.RESEAUX_ECS.Item(i)));
            }

            for (int i = 0; i < zone.GROUPES.Count; ++i)
            {
                xml_zone.Add(ThCExServicesGroupe.InstancePartagee.CreeXMLElementAPartirDe(zone.GROUPES.Item(i)));
            }

            for (int i = 0; i < zone.CTAS.Count; ++i)
            {
                xml_zone.Add(ThCExServicesCTA.InstancePartagee.CreeXMLElementAPartirDe(zone.CTAS.Item(i))); 
            }          
               
            return xml_zone; 
        }
    }
}
