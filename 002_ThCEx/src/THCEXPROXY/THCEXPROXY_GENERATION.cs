using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_GENERATION")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_GENERATION
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_GENERATION"/>.
        /// </summary>
        public THCEXPROXY_GENERATION()
        {
            // Both lists are created here so that CreeXML can read their Count. If a setter
            // replaces either list with null, CreeXML throws NullReferenceException.
            SOLAIRES_SYSTEMES = new THCEXPROXY_SOLAIRES_SYSTEMS();
            GENERATEURS = new THCEXPROXY_GENERATEURS();
        }

        /// <summary>
        /// Gets or sets le nom de la.
        /// </summary>
        /// <value>Le nom de la.</value>
        public string name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du.
        /// </summary>
        /// <value>L'identifiant du.</value>
        public int id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le type de gestion.
        /// </summary>
        /// <value>Le type de gestion.</value>
        public int Type_gestion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'éventuel for VC/HVC.
        /// </summary>
        /// <value>L'éventuel for VC/HVC.</value>
        public int Ind_VC_HVC
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le gestion gestion temperature.
        /// </summary>
        /// <value>Le gestion gestion temperature.</value>
        public int Gestion_Temperature
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le reseau intermédiaire.
        /// </summary>
        /// <value>Le reseau intermédiaire.</value>
        public THCEXPROXY_Reseau_eau_INTER Reseau_Inter
        {
            // Reseau_Inter starts as null. While it stays null, CreeXML writes no element for it.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets liste des systèmes solaires.
        /// </summary>
        /// <value>Liste des systèmes solaires.</value>
        public THCEXPROXY_SOLAIRES_SYSTEMS SOLAIRES_SYSTEMES
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets liste des générateurs.
        /// </summary>
        /// <value>Liste des générateurs.</value>
        public THCEXPROXY_GENERATEURS GENERATEURS
        {
            get;
            set;
        }

        /// <summary>
        /// Crée le XML.
        /// </summary>
        /// <returns>Le XML</returns>
        public XElement CreeXML()
        {
            // Children are written in a fixed order: the five scalar values, then the intermediate
            // network if set, then each solar system, then each generator. Each list is written in
            // its own order.
            XElement generation_xml = new XElement("GENERATION");

            // XML principal        
            generation_xml.Add(new XElement("Name", name));
            generation_xml.Add(new XElement("Id", id));
            generation_xml.Add(new XElement("Type_gestion", Type_gestion));
            generation_xml.Add(new XElement("Gestion_Temperature", Gestion_Temperature));
            // Ind_VC_HVC comes after Gestion_Temperature in the XML, even though it is declared
            // before it.
            generation_xml.Add(new XElement("Ind_VC_HVC", Ind_VC_HVC));

            // XML reseau intermédiaire
            if (Reseau_Inter != null)
                generation_xml.Add(Reseau_Inter.CreeXML());

            // xml solaire
            for (int i = 0; i < SOLAIRES_SYSTEMES.Count; i++)
                generation_xml.Add(this.SOLAIRES_SYSTEMES.Item(i).CreeXML());

            //  xml générateur
            for (int i = 0; i < GENERATEURS.Count; i++)
                generation_xml.Add(this.GENERATEURS.Item(i).CreeXML());

            // Each call builds a new tree from the current contents of both lists.
            return generation_xml;
        }
    }
}
