using System.Runtime.InteropServices;
using System.Xml.Linq;


namespace THCEXPROXY
{
    /// <summary>
    /// A COM client fills these values and CreeXML turns them into one CTA element. No property is
    /// checked when set.
    /// </summary>
    [ProgId("THCEXPROXY_CTA")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_CTA
    {
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="THCEXPROXY_CTA"/>.
        /// </summary>
        public THCEXPROXY_CTA()
        { }

        // [ GETTERS / SETTERS ]
        // ================================

        /// <summary>
        /// Gets or sets le nom de la.
        /// </summary>
        /// <value>Le nom de la.</value>
        public string name
        {
            // A null name still yields an element, written as an empty <Name />, because LINQ to
            // XML ignores null content.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du.
        /// </summary>
        /// <value>L'identifiant du.</value>
        public int id
        {
            // id and the Id_reseau_* values start at zero. An unset id is written as 0, so the XML
            // cannot tell it from an id that was set to zero.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du reseau Antigel.
        /// </summary>
        /// <value>L'identifiant du reseau Antigel.</value>
        public int Id_reseau_Antigel
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du reseau Prechauffage.
        /// </summary>
        /// <value>L'identifiant du reseau Prechauffage.</value>
        public int Id_reseau_Prechauffage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du reseau Refroidissement.
        /// </summary>
        /// <value>L'identifiant du reseau Refroidissement.</value>
        public int Id_reseau_Refroidissement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'identifiant du reseau Humidification.
        /// </summary>
        /// <value>L'identifiant du reseau Humidification.</value>
        public int Id_reseau_Humidification
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le systeme de ventilation.
        /// </summary>
        /// <value>Le systeme de ventilation.</value>
        public int systeme_ventilation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le type de la.
        /// </summary>
        /// <value>Le type de la.</value>
        public int TypeCTA
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le type regul.
        /// </summary>
        /// <value>Le type regul.</value>
        public int TypeRegul
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le gestion dac dav.
        /// </summary>
        /// <value>Le gestion dac dav.</value>
        public int Gestion_DAC_DAV
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'el gestion el chang eff ech.
        /// </summary>
        /// <value>L'el gestion el chang eff ech.</value>
        public double Echangeur_EffEch
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'el gestion el chang initial.
        /// </summary>
        /// <value>L'el gestion el chang initial.</value>
        public int Echangeur_initial
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la gestion el chang p nom.
        /// </summary>
        /// <value>La gestion el chang p nom.</value>
        public double Echangeur_PEchNom
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la gestion bypassage echangeur.
        /// </summary>
        /// <value>La gestion bypassage echangeur.</value>
        public int Bypassage_Echangeur
        {
            get;
            set;
        }
        /// <summary>
        ///Gets or sets l'el gestion melange.
        /// </summary>
        /// <value>L'el gestion melange.</value>
        public double B_melange_TauxAN
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets l'el gestion melange p aux.
        /// </summary>
        /// <value>L'el gestion melange p aux.</value>
        public double B_melange_P_aux
        {
            get;
            set;
        }

        /// <summary>
        ///Gets or sets l'el gestion puissance.
        /// </summary>
        /// <value>L'el gestion puissance.</value>
        public double ventilateur_PUIS_occ
        {
            get;
            set;
        }

        /// <summary>
        ///Gets or sets l'el gestion puissance.
        /// </summary>
        /// <value>L'el gestion puissance.</value>
        public double ventilateur_PUIS_inoc
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la consigne prechauffage.
        /// </summary>
        /// <value>La consigne prechauffage.</value>
        public double prechauffage_Tcons
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la consigne prerefroidissement.
        /// </summary>
        /// <value>La consigne prerefroidissement.</value>
        public double prerefroidissement_Tcons
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets la consigne d'humidification.
        /// </summary>
        /// <value>La consigne d'humidification.</value>
        public double humidificateur_wcons
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le type de reseau.
        /// </summary>
        /// <value>Le type de reseau.</value>
        public int Type_reseau
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets le vent dav.
        /// </summary>
        /// <value>Le vent dav.</value>
        public double vent_dav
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
            // Déclaration du xml de sortie
            XElement cta_xml = new XElement("CTA");

            // XML principal        
            cta_xml.Add(new XElement("Name", name));
            // XML element names are spelled separately from property names, so renaming a property
            // leaves its element name as it is.
            cta_xml.Add(new XElement("Id", id));
            cta_xml.Add(new XElement("TypeCTA", TypeCTA));
            cta_xml.Add(new XElement("TypeRegul", TypeRegul));
            cta_xml.Add(new XElement("Gestion_DAC_DAV", Gestion_DAC_DAV));
            // Doubles are written through XmlConvert, which always uses a dot. An efficiency of
            // 0.75 is written as "0.75" whatever the machine's culture.
            cta_xml.Add(new XElement("Echangeur_EffEch", Echangeur_EffEch));
            cta_xml.Add(new XElement("Echangeur_PEchNom", Echangeur_PEchNom));
            cta_xml.Add(new XElement("Bypassage_Echangeur", Bypassage_Echangeur));
            // The element names B_Melange_TauxAN and B_Melange_P_aux differ in case from their
            // properties B_melange_TauxAN and B_melange_P_aux.
            cta_xml.Add(new XElement("B_Melange_TauxAN", B_melange_TauxAN));
            cta_xml.Add(new XElement("B_Melange_P_aux", B_melange_P_aux));
            // Echangeur_Initial is written here, after the mixing values, not in its declaration
            // order. Moving a line changes the order of the child elements.
            cta_xml.Add(new XElement("Echangeur_Initial", Echangeur_initial));
            cta_xml.Add(new XElement("Ventilateur_PUIS_Occ", ventilateur_PUIS_occ));
            cta_xml.Add(new XElement("Ventilateur_PUIS_Inoc", ventilateur_PUIS_inoc));
            cta_xml.Add(new XElement("Prechauffage_Tcons", prechauffage_Tcons));
            cta_xml.Add(new XElement("Prerefroidissement_Tcons", prerefroidissement_Tcons));
            cta_xml.Add(new XElement("Humidificateur_Wcons", humidificateur_wcons));
            // Type_reseau is written before the four network ids. It is an int code, written as
            // its decimal digits.
            cta_xml.Add(new XElement("Type_Reseau", Type_reseau));
            cta_xml.Add(new XElement("Id_Reseau_Antigel", Id_reseau_Antigel));
            cta_xml.Add(new XElement("Id_Reseau_Prechauffage", Id_reseau_Prechauffage));
            cta_xml.Add(new XElement("Id_Reseau_Refroidissement", Id_reseau_Refroidissement));
            cta_xml.Add(new XElement("Id_Reseau_Humidification", Id_reseau_Humidification));
            // vent_dav is the only child element whose name starts with a lower-case letter.
            cta_xml.Add(new XElement("vent_dav", vent_dav));
            // Systeme_Ventilation is always the last child, even though its property is declared
            // near the top.
            cta_xml.Add(new XElement("Systeme_Ventilation", systeme_ventilation));

            // Each call builds a new tree, so later property changes do not reach an XML that was
            // already returned.
            return cta_xml;
        }
    }

}
