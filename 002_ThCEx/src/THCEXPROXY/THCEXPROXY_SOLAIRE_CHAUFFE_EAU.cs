using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    /// <summary>
    /// COM data holder for one solar water heater. Values are stored unchecked and exported by
    /// CreeXML.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_SOLAIRE_CHAUFFE_EAU")]
    public class THCEXPROXY_SOLAIRE_CHAUFFE_EAU
    {
        /// <summary>
        /// A parameterless public constructor is required for creation through the ProgId.
        /// </summary>
        public THCEXPROXY_SOLAIRE_CHAUFFE_EAU()
        {}

        /// <summary>
        /// Name-->req base  req bse
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Ind_VC_HVC-->req base  sans unité /TabList_ HVC_VC/
        /// </summary>
        public int Ind_VC_HVC { get; set; }

        /// <summary>
        /// AC-->req base  m²
        /// </summary>
        public double AC { get; set; }

        /// <summary>
        /// CS-->req base  l/m²/j
        /// </summary>
        public double CS { get; set; }

        /// <summary>
        /// UC-->req base  W/m²/K
        /// </summary>
        public double UC { get; set; }

        /// <summary>
        /// US-->req base  W/m²/K
        /// </summary>
        public double US { get; set; }

        /// <summary>
        /// Faux-->req base  %/100
        /// </summary>
        public double Faux { get; set; }

        /// <summary>
        /// SWH_A-->req base  kWh/(m².mois)
        /// </summary>
        public double SWH_A { get; set; }

        /// <summary>
        /// Vn-->req base  dm3
        /// </summary>
        public double Vn { get; set; }

        /// <summary>
        /// TypeCapteur-->req base  sans unité /TabList_ PLAN_TUBE/
        /// </summary>
        public int TypeCapteur { get; set; }

        /// <summary>
        /// Orientation-->req base  sans unité /TabList_ Nord/
        /// </summary>
        public int Orientation { get; set; }

        /// <summary>
        /// Writes one child per property under SOLAIRE_CHAUFFE_EAU, each tag named exactly like its
        /// property. The child order differs from the property order (US follows SWH_A), so keep it
        /// if a reader depends on position. Doubles are formatted culture-invariantly, so 2.5 is
        /// written as "2.5", never "2,5".
        /// </summary>
        public XElement CreeXML()
        {
            XElement element = new XElement("SOLAIRE_CHAUFFE_EAU");

            // A null name produces an empty name element rather than omitting it.
            element.Add(new XElement("name", name));
            element.Add(new XElement("AC", AC));
            element.Add(new XElement("CS", CS));
            element.Add(new XElement("UC", UC));
            element.Add(new XElement("Faux", Faux));
            element.Add(new XElement("SWH_A", SWH_A));
            element.Add(new XElement("US", US));
            element.Add(new XElement("Vn", Vn));
            element.Add(new XElement("Ind_VC_HVC", Ind_VC_HVC));
            element.Add(new XElement("TypeCapteur", TypeCapteur));
            element.Add(new XElement("Orientation", Orientation));

            return element;
        }
    }
}
