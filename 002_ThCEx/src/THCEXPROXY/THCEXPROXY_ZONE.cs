/*
 * Describes one zone for the proxy layer and turns it into a ZONE XML element. The constructor
 * creates empty ECS network, group and CTA collections, so CreeXML can loop over them straight
 * away. CreeXML writes the scalar settings as child elements first. It then appends the element
 * each child object builds through its own CreeXML, so the zone element contains the whole subtree
 * beneath it.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_ZONE")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_ZONE
    {
        public THCEXPROXY_ZONE()
        {
            RESEAUX_ECS = new THCEXPROXY_RESEAUX_ECS();
            GROUPES = new THCEXPROXY_GROUPES();
            CTAS = new THCEXPROXY_CTAS();
        }

        /// <summary>
        /// CreeXML reads Count on RESEAUX_ECS, GROUPES and CTAS, so none of them may be set to null
        /// before it is called.
        /// </summary>
        public THCEXPROXY_RESEAUX_ECS RESEAUX_ECS { get; set; }

        public string name { get; set; }
        public double q4pasurf { get; set; }
        public int nb_Logement { get; set; }
        public int Reduction_ecs { get; set; }
        public int usage { get; set; }
        public double nu { get; set; }
        public double hz { get; set; }
        public int nb_maison { get; set; }
        public int Ind_TE { get; set; }
        public int TypeProgrammateur_ch { get; set; }
        public int TypeProgrammateur_fr { get; set; }
        public int id { get; set; }
        public THCEXPROXY_GROUPES GROUPES { get; set; }
        public THCEXPROXY_CTAS CTAS { get; set; }
        public int Scenario_occupation { get; set; }
        public string occupation { get; set; }
        public int Scenario_vacances { get; set; }
        public string vacances { get; set; }
        public int Scenario_ventilation { get; set; }
        public string ventilation { get; set; }
        public int Scenario_eclairage { get; set; }
        public string eclairage { get; set; }
        public double AppInt { get; set; }
        public double ECS_a { get; set; }

        /// <summary>
        /// Element names do not always match property names: id becomes ID, usage becomes Usage,
        /// AppInt becomes Apports_internes and ECS_a becomes a. Any reader of this XML must use
        /// those element names.
        /// </summary>
        public XElement CreeXML()
        {
            XElement element = new XElement("ZONE");

            // A null name or scenario string gives an empty element rather than an error, since
            // XElement ignores null content.
            element.Add(new XElement("Name", this.name));
            element.Add(new XElement("ID", this.id));
            element.Add(new XElement("Usage", this.usage));
            element.Add(new XElement("nu", this.nu));
            element.Add(new XElement("nb_Logement", this.nb_Logement));
            element.Add(new XElement("hz", this.hz));
            element.Add(new XElement("Ind_TE", this.Ind_TE));
            element.Add(new XElement("TypeProgrammateur_ch", this.TypeProgrammateur_ch));
            element.Add(new XElement("TypeProgrammateur_fr", this.TypeProgrammateur_fr));
            element.Add(new XElement("Reduction_ecs", this.Reduction_ecs));
            element.Add(new XElement("nb_maison", this.nb_maison));
            element.Add(new XElement("q4pasurf", this.q4pasurf));
            element.Add(new XElement("Scenario_occupation", this.Scenario_occupation));
            element.Add(new XElement("Scenario_vacances", this.Scenario_vacances));
            element.Add(new XElement("Scenario_ventilation", this.Scenario_ventilation));
            element.Add(new XElement("Scenario_eclairage", this.Scenario_eclairage));
            element.Add(new XElement("occupation", this.occupation));
            element.Add(new XElement("vacances", this.vacances));
            element.Add(new XElement("ventilation", this.ventilation));
            element.Add(new XElement("eclairage", this.eclairage));
            element.Add(new XElement("Apports_internes", this.AppInt));
            element.Add(new XElement("a", this.ECS_a));
            // Children follow the scalar values in a fixed order: all ECS networks, then all
            // groups, then all CTAs, each in its collection's index order.
            for (int i = 0; i < this.RESEAUX_ECS.Count; i++)
            {
                element.Add(this.RESEAUX_ECS.Item(i).CreeXML());
            }
            for (int i = 0; i < this.GROUPES.Count; i++)
            {
                element.Add(this.GROUPES.Item(i).CreeXML());
            }
            for (int i = 0; i < this.CTAS.Count; i++)
            {
                element.Add(this.CTAS.Item(i).CreeXML());
            }
            return (element);
        }
    }
}
