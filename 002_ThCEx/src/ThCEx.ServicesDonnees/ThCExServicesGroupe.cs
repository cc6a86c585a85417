/*
 * Converts group records to and from XML. Reading fills the scalar values of a THCEX_GROUPE from
 * named child tags. It then builds six collections by handing each BAIE, ECLAIRAGE, EMISSION,
 * VENTILATION, LINEAIRE or PAROI_OPAQUE child to the service singleton for that type. Writing does
 * the reverse with the same tag names: scalars first, then the six collections in the same order,
 * so a written group can be read back by CreeEntreeAPartirDe.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    class ThCExServicesGroupe : ThCExServicesDonnees
    {
        private static ThCExServicesGroupe _instance;

        /// <summary>
        /// Creates the single instance on first use; because the constructor is private, this
        /// property is the only way to get one.
        /// </summary>
        public static ThCExServicesGroupe InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesGroupe();
                }

                return _instance;
            }
        }

        private ThCExServicesGroupe()
        { }

        /// <summary>
        /// Tag names do not all match the property names: classeInertie reads classeinertie,
        /// classeInertie_seq reads classeinertie_Seq, id reads ID and AGr reads Agr. The writer
        /// uses the same spellings, so a rename must be made on both sides to keep read and write
        /// in step.
        /// </summary>
        public THCEX_GROUPE CreeEntreeAPartirDe(XElement element)
        {
            // Starts from an empty record, whose six collection properties are null until the
            // loops below assign them.
            THCEX_GROUPE groupe = new THCEX_GROUPE();

            groupe.name = ObtientStringAPartirDe(element, "Name");
            groupe.TypeGroupe = ObtientIntAPartirDe(element, "TypeGroupe");
            groupe.classeInertie = ObtientIntAPartirDe(element, "classeinertie");
            groupe.classeInertie_seq = ObtientIntAPartirDe(element, "classeinertie_Seq");
            groupe.Httf = ObtientDoubleAPartirDe(element, "Httf");
            groupe.Qv_survetedis = ObtientDoubleAPartirDe(element, "Qv_survetedis");
            groupe.Aouvete = ObtientDoubleAPartirDe(element, "Aouvete");
            groupe.Cm = ObtientDoubleAPartirDe(element, "Cm");
            groupe.Cms = ObtientDoubleAPartirDe(element, "Cms");
            groupe.Am = ObtientDoubleAPartirDe(element, "Am");
            groupe.S_farid = ObtientDoubleAPartirDe(element, "S_farid");
            groupe.S_baiefarid = ObtientDoubleAPartirDe(element, "S_baiefarid");
            groupe.S_plancherHaut_reno = ObtientDoubleAPartirDe(element, "S_plancherHaut_reno");
            groupe.S_baie_plancherHaut_reno = ObtientDoubleAPartirDe(element, "S_baie_plancherHaut_reno");
            groupe.id = ObtientIntAPartirDe(element, "ID");
            groupe.AGr = ObtientDoubleAPartirDe(element, "Agr");
            groupe.Ind_CE1_CE2 = ObtientIntAPartirDe(element, "Ind_CE1_CE2");


            // Each collection is replaced by a new empty one before it is filled, so a group
            // without BAIE children still gets a non-null, empty BAIES_PROJET.
            groupe.BAIES_PROJET = new THCEX_BAIES_PROJET();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "BAIE"))
            {
                THCEX_BAIE_PROJET donnee = ThCExServicesBaieProjet.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.BAIES_PROJET.Add(donnee);
            }

            groupe.ECLAIRAGES = new THCEX_ECLAIRAGES();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "ECLAIRAGE"))
            {
                THCEX_ECLAIRAGE donnee = ThCExServicesEclairage.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.ECLAIRAGES.Add(donnee);
            }

            // EMISSION children become THCEX_EMISSION records, the input type that NoyauEmission
            // wraps during the calculation.
            groupe.EMISSIONS = new THCEX_EMISSIONS();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "EMISSION"))
            {
                THCEX_EMISSION donnee = ThCExServicesEmission.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.EMISSIONS.Add(donnee);
            }

            groupe.VENTILATIONS = new THCEX_VENTILATIONS();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "VENTILATION"))
            {
                THCEX_VENTILATION donnee = ThCExServicesVentilation.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.VENTILATIONS.Add(donnee);
            }

            groupe.LINEAIRES = new THCEX_LINEAIRES();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "LINEAIRE"))
            {
                THCEX_LINEAIRE donnee = ThCExServicesLineaire.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.LINEAIRES.Add(donnee);
            }

            groupe.PAROI_OPAQUES = new THCEX_Paroi_opaques();
            foreach (XElement elTmp in ObtientElementsAPartirDe(element, "PAROI_OPAQUE"))
            {
                THCEX_Paroi_opaque donnee = ThCExServicesParoiOpaque.InstancePartagee.CreeEntreeAPartirDe(elTmp);
                groupe.PAROI_OPAQUES.Add(donnee);
            }

            return groupe;
        }

        /// <summary>
        /// All six collection properties must be non-null, because every loop reads Count directly.
        /// Groups from CreeEntreeAPartirDe meet this, but a THCEX_GROUPE made with its default
        /// constructor leaves them null.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_GROUPE groupe)
        {
            XElement xml;

            // The root tag is always GROUPE, while the reader accepts whatever element it is
            // given, so callers choose which elements to pass back in.
            xml = new XElement("GROUPE");
            xml.Add(new XElement("Name", groupe.name));
            xml.Add(new XElement("TypeGroupe", groupe.TypeGroupe));
            xml.Add(new XElement("classeinertie", groupe.classeInertie));
            xml.Add(new XElement("classeinertie_Seq", groupe.classeInertie_seq));
            xml.Add(new XElement("Httf", groupe.Httf));
            xml.Add(new XElement("Qv_survetedis", groupe.Qv_survetedis));
            xml.Add(new XElement("Aouvete", groupe.Aouvete));
            xml.Add(new XElement("Cm", groupe.Cm));
            xml.Add(new XElement("Cms", groupe.Cms));
            xml.Add(new XElement("Am", groupe.Am));
            xml.Add(new XElement("S_farid", groupe.S_farid));
            xml.Add(new XElement("S_baiefarid", groupe.S_baiefarid));
            xml.Add(new XElement("S_plancherHaut_reno", groupe.S_plancherHaut_reno));
            xml.Add(new XElement("S_baie_plancherHaut_reno", groupe.S_baie_plancherHaut_reno));
            xml.Add(new XElement("ID", groupe.id));
            xml.Add(new XElement("Agr", groupe.AGr));
            xml.Add(new XElement("Ind_CE1_CE2", groupe.Ind_CE1_CE2));

            // Writes one child per bay, from index 0 to Count - 1; the following loops do the same
            // for each of the other collections.
            for (int index = 0; index < groupe.BAIES_PROJET.Count; index++)
            {
                xml.Add(ThCExServicesBaieProjet.InstancePartagee.CreeXMLElementAPartirDe(groupe.BAIES_PROJET.Item(index)));
            }

            for (int index = 0; index < groupe.ECLAIRAGES.Count; index++)
            {
                xml.Add(ThCExServicesEclairage.InstancePartagee.CreeXMLElementAPartirDe(groupe.ECLAIRAGES.Item(index)));
            }

            for (int index = 0; index < groupe.EMISSIONS.Count; index++)
            {
                xml.Add(ThCExServicesEmission.InstancePartagee.CreeXMLElementAPartirDe(groupe.EMISSIONS.Item(index)));
            }

            for (int index = 0; index < groupe.VENTILATIONS.Count; index++)
            {
                xml.Add(ThCExServicesVentilation.InstancePartagee.CreeXMLElementAPartirDe(groupe.VENTILATIONS.Item(index)));
            }

            for (int index = 0; index < groupe.LINEAIRES.Count; index++)
            {
                xml.Add(ThCExServicesLineaire.InstancePartagee.CreeXMLElementAPartirDe(groupe.LINEAIRES.Item(index)));
            }

            for (int index = 0; index < groupe.PAROI_OPAQUES.Count; index++)
            {
                xml.Add(ThCExServicesParoiOpaque.InstancePartagee.CreeXMLElementAPartirDe(groupe.PAROI_OPAQUES.Item(index)));
            }

            return xml;
        }
    }
}
