/*
 * Carries the values of one solar floor entry and serialises them on demand. CreeXML builds a
 * SOLAIRE_PLANCHER element with one child per property, each child named after its property.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;
using THCEX;
namespace THCEXPROXY
{
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_SOLAIRE_PLANCHER")]
    public class THCEXPROXY_SOLAIRE_PLANCHER
    {
        public THCEXPROXY_SOLAIRE_PLANCHER()
        {
        }

        public string name { get; set; }
        public double PLANCHER_A { get; set; }
        public int PLANCHER_D { get; set; }
        public int PLANCHER_E { get; set; }
        /// <summary>
        /// A new element is built on each call, so property changes made afterwards show only in
        /// XML created later.
        /// </summary>
        public XElement CreeXML()
        {
            XElement xElement;

            xElement = new XElement("SOLAIRE_PLANCHER");

            xElement.Add(new XElement("name", name));
            xElement.Add(new XElement("PLANCHER_A", PLANCHER_A));
            xElement.Add(new XElement("PLANCHER_D", PLANCHER_D));
            xElement.Add(new XElement("PLANCHER_E", PLANCHER_E));
            return xElement;
        }
    }
}
//Fin de classe
