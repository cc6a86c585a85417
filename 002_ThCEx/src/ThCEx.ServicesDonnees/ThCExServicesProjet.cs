/*
 * Converts a project between its XML element and THCEX.THCEX_PROJET through one shared instance.
 * Reading fills the scalar fields, then builds each BATIMENT and GENERATION child with the
 * building and generation services, keeping document order. Writing emits a PROJET element with
 * the scalar fields, followed by the building and generation elements produced by those same
 * services.
 */
namespace ThCEx.ServicesDonnees
{
    using System.Xml.Linq;

    class ThCExServicesProjet : ThCExServicesDonnees
    {
        #region Champs privés

        private static ThCExServicesProjet _instance; 

        #endregion

        #region Constructeur privé

        /// <summary>
        /// Private so that the only instance is the one created by InstancePartagee.
        /// </summary>
        private ThCExServicesProjet() { }

        #endregion

        #region Propriétés

        /// <summary>
        /// Retourne l'instance partagée du service ThCExServiceProjet
        /// </summary>
        public static ThCExServicesProjet InstancePartagee
        {
            // Created on first access and returned on every later access.
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesProjet();
                }

                return _instance;
            }
        } 
        #endregion

        #region méthodes de classe publiques

        /// <summary>
        /// Missing children leave defaults: an empty name, 0 for the integers, 0.0 for Altitude.
        /// Child names match case-insensitively, so a &lt;batiment&gt; child is read as a BATIMENT.
        /// </summary>
        public THCEX.THCEX_PROJET CreeEntreeAPartirDe(XElement element)
        {
            THCEX.THCEX_PROJET projet = new THCEX.THCEX_PROJET();
            projet.name = ObtientStringAPartirDe(element, "Name");
            projet.calcul_projet = ObtientIntAPartirDe(element, "Calcul_projet");
            projet.calcul_ThE = ObtientIntAPartirDe(element, "Calcul_thE");
            projet.Departement = ObtientIntAPartirDe(element, "Departement");
            projet.Projet_date = ObtientIntAPartirDe(element, "Projet_date");
            projet.Climat_interieur = ObtientIntAPartirDe(element, "Climat_interieur");
            projet.Altitude = ObtientDoubleAPartirDe(element, "Altitude");
            projet.BATIMENTS = new THCEX.THCEX_BATIMENTS();
            foreach (XElement batimentElement in ObtientElementsAPartirDe(element, "BATIMENT"))
            {
                THCEX.THCEX_BATIMENT batiment = ThCExServicesBatiment.InstancePartagee.CreeEntreeAPartirDe(batimentElement);
                projet.BATIMENTS.Add(batiment);
            }
            projet.GENERATIONS = new THCEX.THCEX_GENERATIONS();
            foreach (XElement generationElement in ObtientElementsAPartirDe(element, "GENERATION"))
            {
                THCEX.THCEX_GENERATION generation = ThCExServicesGeneration.InstancePartagee.CreeEntreeAPartirDe(generationElement);
                projet.GENERATIONS.Add(generation);
            }
            return projet;
        }

        public XElement CreeXMLElementAPartirDe(THCEX.THCEX_PROJET projet)
        {
            XElement element = new XElement("PROJET");
            element.Add(new XElement("Name", projet.name));
            // Version is written here, but CreeEntreeAPartirDe does not read it back.
            element.Add(new XElement("Version", projet.version));
            element.Add(new XElement("Calcul_projet", projet.calcul_projet));
            element.Add(new XElement("Calcul_thE", projet.calcul_ThE));
            element.Add(new XElement("Departement", projet.Departement));
            element.Add(new XElement("Projet_date", projet.Projet_date));
            element.Add(new XElement("Climat_interieur", projet.Climat_interieur));
            // LINQ to XML formats the double with XmlConvert, so it uses a dot separator that
            // ObtientDoubleAPartirDe reads back.
            element.Add(new XElement("Altitude", projet.Altitude));

            int i;
            // BATIMENTS
            for (i = 0; i < projet.BATIMENTS.Count; i++)
            {
                // Items are written in list order, buildings before generations.
                element.Add(ThCExServicesBatiment.InstancePartagee.CreeXMLElementAPartirDe(projet.BATIMENTS.Item(i)));
            }

            // GENERATIONS
            for (i = 0; i < projet.GENERATIONS.Count; i++)
            {
                element.Add(ThCExServicesGeneration.InstancePartagee.CreeXMLElementAPartirDe(projet.GENERATIONS.Item(i)));
            }

            return element;
        }

        #endregion


    }
}
