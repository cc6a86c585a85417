/*
 * Holds one ECS network as settable properties for COM callers and writes them as a RESEAU_ECS XML
 * element.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_RESEAU_ECS"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_RESEAU_ECS
    {
        public THCEXPROXY_RESEAU_ECS()
        {

        }

        public string name { get; set; }
        public int id { get; set; }
        public int ID_generation_ecs { get; set; }
        public double ratio_ecs { get; set; }
        public int Type_distribution_ecs { get; set; }
        public int NBN { get; set; }
        public double Lvc { get; set; }
        public double Pcirc_ecs { get; set; }

        /// <summary>
        /// Some child tags differ from the property names: id is written as "Id", ratio_ecs as
        /// "Ratio_ecs" and NBN as "NbN". Lvc comes before NbN, which is not the order the
        /// properties are declared. A reader of this element must use these exact spellings and
        /// this order.
        /// </summary>
        public XElement CreeXML()
        {
            XElement RESEAUECS = new XElement("RESEAU_ECS");
            RESEAUECS.Add(new XElement("Name", name));
            RESEAUECS.Add(new XElement("Id", id));
            RESEAUECS.Add(new XElement("ID_generation_ecs", ID_generation_ecs));
            RESEAUECS.Add(new XElement("Ratio_ecs", ratio_ecs));
            RESEAUECS.Add(new XElement("Type_distribution_ecs", Type_distribution_ecs));
            RESEAUECS.Add(new XElement("Lvc", Lvc));
            RESEAUECS.Add(new XElement("NbN", NBN));
            RESEAUECS.Add(new XElement("Pcirc_ecs", Pcirc_ecs));
            return RESEAUECS;
        }
    }
}
