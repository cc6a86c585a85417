/*
 * Maps one ECS network record between THCEX_RESEAU_ECS and a RESEAU_ECS XML element. The zone
 * converter calls it once per RESEAU_ECS child when reading and once per stored network when
 * writing. Its single shared instance is created the first time InstancePartagee is read.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesReseauECS : ThCExServicesDonnees
    {
        private static ThCExServicesReseauECS _instance;

        private ThCExServicesReseauECS() : base()
        {
        }

        public static ThCExServicesReseauECS InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesReseauECS();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Creates a new record and fills its eight properties from the tagged children, using the
        /// int, double or string helper that matches each property type.
        /// </summary>
        public THCEX_RESEAU_ECS CreeEntreeAPartirDe(XElement element)
        {
            THCEX_RESEAU_ECS reseau_ecs = new THCEX_RESEAU_ECS();
            reseau_ecs.name = ObtientStringAPartirDe(element, "Name");
            reseau_ecs.id = ObtientIntAPartirDe(element, "Id");
            reseau_ecs.ID_generation_ecs = ObtientIntAPartirDe(element, "ID_generation_ecs");
            reseau_ecs.ratio_ecs = ObtientDoubleAPartirDe(element, "Ratio_ecs");
            reseau_ecs.Type_distribution_ecs = ObtientIntAPartirDe(element, "Type_distribution_ecs");
            reseau_ecs.Lvc = ObtientDoubleAPartirDe(element, "Lvc");
            // The tag is spelled NbN while the property is NBN; the writer uses the same NbN
            // spelling, so written files read back.
            reseau_ecs.NBN = ObtientIntAPartirDe(element, "NbN");
            reseau_ecs.Pcirc_ecs = ObtientDoubleAPartirDe(element, "Pcirc_ecs");
            return reseau_ecs;
        }

        /// <summary>
        /// Emits the eight fields as plain-named children of a new RESEAU_ECS element, with no
        /// attributes or namespace, matching the tags the reader asks for.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_RESEAU_ECS reseauEcs)
        {
            XElement xml_reseau_ecs = new XElement(XName.Get("RESEAU_ECS"));

            xml_reseau_ecs.Add(new XElement(XName.Get("Name"), reseauEcs.name));
            xml_reseau_ecs.Add(new XElement(XName.Get("Id"), reseauEcs.id));
            xml_reseau_ecs.Add(new XElement(XName.Get("ID_generation_ecs"), reseauEcs.ID_generation_ecs));
            xml_reseau_ecs.Add(new XElement(XName.Get("Ratio_ecs"), reseauEcs.ratio_ecs));
            xml_reseau_ecs.Add(new XElement(XName.Get("Type_distribution_ecs"), reseauEcs.Type_distribution_ecs));
            xml_reseau_ecs.Add(new XElement(XName.Get("Lvc"), reseauEcs.Lvc));
            xml_reseau_ecs.Add(new XElement(XName.Get("NbN"), reseauEcs.NBN));
            xml_reseau_ecs.Add(new XElement(XName.Get("Pcirc_ecs"), reseauEcs.Pcirc_ecs));

            return xml_reseau_ecs;
        }
    }
}
