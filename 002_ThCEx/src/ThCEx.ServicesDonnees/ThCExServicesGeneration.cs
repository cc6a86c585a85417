/*
 * Converts generation records to and from XML. Reading builds a THCEX_GENERATION from scalar child
 * values, an optional RESEAU_INTER block, and repeated SOLAIRE_SYSTEME and GENERATEUR children,
 * handing each nested part to its own service singleton. Writing emits the same tag names in a
 * fixed order, so a written element can be passed back to CreeEntreeAPartirDe.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesGeneration : ThCExServicesDonnees
    {
        private static ThCExServicesGeneration _instance;

        /// <summary>
        /// Created on first access and reused afterwards; the constructor is private, so this
        /// property is the only way to get an instance.
        /// </summary>
        public static ThCExServicesGeneration InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesGeneration();
                }

                return _instance;
            }
        }

        private ThCExServicesGeneration()
        { }

        public THCEX_GENERATION CreeEntreeAPartirDe(XElement element)
        {
            THCEX_GENERATION donnee = new THCEX_GENERATION();
            donnee.name = ObtientStringAPartirDe(element, "Name");
            donnee.id = ObtientIntAPartirDe(element, "Id");
            donnee.Type_gestion = ObtientIntAPartirDe(element, "Type_gestion");
            donnee.Gestion_Temperature = ObtientIntAPartirDe(element, "Gestion_Temperature");
            donnee.Ind_VC_HVC = ObtientIntAPartirDe(element, "Ind_VC_HVC");

            // RESEAU_INTER is optional; when it is absent, Reseau_Inter is left as the new record
            // holds it.
            if (element.Element("RESEAU_INTER") != null)
            {
                donnee.Reseau_Inter = ThCExServicesReseauEauInter.InstancePartagee.CreeEntreeAPartirDe(element.Element("RESEAU_INTER"));
            }

            // Both collections are always created, even when there are no matching children, so
            // the writer can loop over them without null checks.
            donnee.SOLAIRES_SYSTEMES = new THCEX_SOLAIRES_SYSTEMS();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "SOLAIRE_SYSTEME"))
            {
                THCEX_SOLAIRE_SYSTEM donneeTmp = ThCExServicesSolaireSystem.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                donnee.SOLAIRES_SYSTEMES.Add(donneeTmp);
            }

            donnee.GENERATEURS = new THCEX_GENERATEURS();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "GENERATEUR"))
            {
                THCEX_GENERATEUR donneeTmp = ThCExServicesGenerateur.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                donnee.GENERATEURS.Add(donneeTmp);
            }

            return donnee;
        }

        public XElement CreeXMLElementAPartirDe(THCEX_GENERATION generation)
        {
            XElement xml;

            xml = new XElement("GENERATION");
            xml.Add(new XElement("Name", generation.name));
            xml.Add(new XElement("Id", generation.id));
            xml.Add(new XElement("Type_gestion", generation.Type_gestion));
            xml.Add(new XElement("Gestion_Temperature", generation.Gestion_Temperature));
            xml.Add(new XElement("Ind_VC_HVC", generation.Ind_VC_HVC));
            // Mirrors the reader: no RESEAU_INTER element is written when there is no network.
            // Children are appended scalars first, then solar systems, then generators.
            if (generation.Reseau_Inter != null)
            {
                xml.Add(ThCExServicesReseauEauInter.InstancePartagee.CreeXMLElementAPartirDe(generation.Reseau_Inter));
            }

            // SOLAIRES_SYSTEMES and GENERATEURS must be non-null here; records built by
            // CreeEntreeAPartirDe always meet this.
            for (int index = 0; index < generation.SOLAIRES_SYSTEMES.Count; index++)
            {
                xml.Add(ThCExServicesSolaireSystem.InstancePartagee.CreeXMLElementAPartirDe(generation.SOLAIRES_SYSTEMES.Item(index)));
            }

            for (int index = 0; index < generation.GENERATEURS.Count; index++)
            {
                xml.Add(ThCExServicesGenerateur.InstancePartagee.CreeXMLElementAPartirDe(generation.GENERATEURS.Item(index)));
            }

            return xml;
        }
    }
}
