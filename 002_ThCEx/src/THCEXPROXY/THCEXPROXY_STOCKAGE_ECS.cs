/*
 * Holds the data of one hot water storage and writes it as a STOCKAGE element whose children
 * always appear in the same order: Name, Vs, Cr, Nb_identique, then Type_stockage.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace THCEXPROXY
{
	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_STOCKAGE_ECS")]
	public class THCEXPROXY_STOCKAGE_ECS
	{
		public Int32 Type_stockage { get; set; }
		public Double Vs { get; set; }
		public Double Cr { get; set; }
		public Int32 Nb_identique { get; set; }
		public String name { get; set; }

		public THCEXPROXY_STOCKAGE_ECS()
		{
		}

		public XElement CreeXML()
		{
			XElement element = new XElement("STOCKAGE");
			// The tag is Name with a capital N while the property is name, so the tag differs in
			// case from the member it comes from.
			element.Add(new XElement("Name", name));
			element.Add(new XElement("Vs", Vs));
			element.Add(new XElement("Cr", Cr));
			element.Add(new XElement("Nb_identique", Nb_identique));

			element.Add(new XElement("Type_stockage", Type_stockage));
			return element;
		}
	}
}
