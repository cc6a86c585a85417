/*
 * Writes the outputs of a calculation to an XML file through one shared instance. The THCEX root
 * carries version, calculation type, name and climate zone attributes. It then holds one element
 * per building from the building output service, a label block for reference calculations, one
 * element per generation from the generation output service, and the report text. The file is
 * saved last.
 */
namespace ThCEx.ServicesSorties
{
    using System.Xml.Linq;
    using ThCEx.Sorties;

    class ThCExServicesSortiesProjet : ThCExServicesSorties
    {
        #region Champs privés

        private static ThCExServicesSortiesProjet _instance;

        #endregion

        #region Constructeur privé

        private ThCExServicesSortiesProjet() { }

        #endregion

        #region Propriétés

        /// <summary>
        /// Retourne l'instance partagée du service ThCExServiceSortiesProjet
        /// </summary>
        public static ThCExServicesSortiesProjet InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesSortiesProjet();
                }

                return _instance;
            }
        }

        #endregion

        #region méthodes d'instance publiques

        /// <summary>
        /// Every string attribute is trimmed, so a null Version, Nom, ZoneHiver, ZoneEte or Climat
        /// throws NullReferenceException before anything is saved.
        /// </summary>
        public void EnregistrerSortiesEnXml(ThCExSortiesProjet sorties, string fichierXML)
        {
            XElement xmlSorties = new XElement("THCEX");
            xmlSorties.Add(new XAttribute("Version", sorties.Version.Trim()));
            // Only Calcul 1 is labelled Projet and every other value Reference, while the label
            // block below needs exactly 0, so a value of 2 gives Reference without labels.
            if (sorties.Calcul == 1)
            {
                xmlSorties.Add(new XAttribute("Calcul", "Projet"));
            }
            else
            {
                xmlSorties.Add(new XAttribute("Calcul", "Reference"));
            }
            xmlSorties.Add(new XAttribute("Nom", sorties.Nom.Trim()));

            xmlSorties.Add(new XAttribute("Zone_hiver", sorties.ZoneHiver.Trim()));
            // Summer zone and climate are joined by a space, so "A" and "B" give "A B".
            xmlSorties.Add(new XAttribute("Zone_ete", sorties.ZoneEte.Trim() + " " + sorties.Climat.Trim()));

            int i;
            for (i = 0; i < sorties.Batiments.Count; i++)
            {
                ThCExSortiesBatiment batiment = sorties.Batiments.Item(i);
                // Each building element also receives the whole output object.
                xmlSorties.Add(ServicesSorties.ThCExServicesSortiesBatiment.InstancePartagee.CreeXMLElementAPartirDe(batiment, sorties));
            }
            if (sorties.Calcul == 0)
            {
                XElement referenceLabels = new XElement("Sorties_labels");
                for (i = 0; i < sorties.Batiments.Count; i++)
                {
                    ThCExSortiesBatiment batiment = sorties.Batiments.Item(i);
                    XElement referenceLabel = new XElement("Batiment");
                    {
                        referenceLabel.Add(new XAttribute("Definition", batiment.Nom.Trim()));
                        referenceLabel.Add(CreeXMLpourResultat("Usage", "Usage du bâtiment selon la règle des 90%", "-", batiment.Usage));
                        // ToString("0.000") uses the current culture, so 85.4 becomes "85.400" or
                        // "85,400" depending on the thread's decimal separator.
                        referenceLabel.Add(CreeXMLpourResultat("Cep_ref", "Consommations conventionnelle de référence du bâtiment", "kWhep/m²/an", batiment.Cep_ref.ToString("0.000")));

                        // Ordinal, case-sensitive comparison with the accented string; residential
                        // buildings get both the HPE and BBC limits, and any other usage text gets
                        // only the non-residential BBC limit.
                        if (batiment.Usage == "Résidentiel")
                        {
                            referenceLabel.Add(CreeXMLpourResultat("Cep_HPE_Reno_2009",
                                "Consommation maximale pour le label HPE Rénovation en résidentiel",
                                "kWhep/m²/an", batiment.Cep_HPE_Reno_2009.ToString("0.000")));

                            referenceLabel.Add(CreeXMLpourResultat("Cep_BBC_Reno_2009_Res",
                                "Consommation maximale pour le label BBC Rénovation en résidentiel",
                                "kWhep/m²/an", batiment.Cep_BBC_Reno_2009.ToString("0.000")));
                        }
                        else
                        {
                            referenceLabel.Add(CreeXMLpourResultat("Cep_BBC_Reno_2009_NonRes",
                                "Consommation maximale pour le label BBC Rénovation en non résidentiel",
                                "kWhep/m²/an", batiment.Cep_BBC_Reno_2009.ToString("0.000")));
                        }
                    }
                    referenceLabels.Add(referenceLabel);
                }
                xmlSorties.Add(referenceLabels);
            }

            int gen;
            for (gen = 0; gen < sorties.Generations.Count; gen++)
            {
                ThCExSortiesGeneration generation = sorties.Generations.Item(gen);
                xmlSorties.Add(ServicesSorties.ThCExServicesSortiesGeneration.InstancePartagee.CreeXMLElementAPartirDe(generation));
            }

            // Ajout du rapport
            XElement rapport = new XElement("Rapport", sorties.Rapport);
            xmlSorties.Add(rapport);

            // XElement.Save creates or overwrites the file at this path.
            xmlSorties.Save(fichierXML);
        }
        #endregion
    }
}
