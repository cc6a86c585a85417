/*
 * Holds the values of one opaque wall and writes them out as a PAROI_OPAQUE XML element. Callers
 * set the properties first, then call CreeXML, which reads them without changing them.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ProgId("THCEXPROXY_Paroi_opaque")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_Paroi_opaque
    {
        public THCEXPROXY_Paroi_opaque()
        {

        }

        #region Propriétés
        
        public string name
        {
            get;
            set;
        }

        public int Type_paroi_ref
        {
            get;
            set;
        }

        public double Surface
        {
            get;
            set;
        }

        public double U
        {
            get;
            set;
        }

        public double b
        {
            get;
            set;
        }

        public int ori
        {
            get;
            set;
        }

        public double S_op_c
        {
            get;
            set;
        }

        public double S_op_e
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Children are written in this fixed order. Their names differ from the properties
        /// (Type_Paroi_Ref, B, Ori), and B comes before U. A null name gives an empty Name element.
        /// Doubles are written in invariant format, so 0.35 stays 0.35 under any culture.
        /// </summary>
        public XElement CreeXML()
        {
            XElement xmlParoiOpaque = new XElement("PAROI_OPAQUE");

            xmlParoiOpaque.Add(new XElement("Name",this.name));
            xmlParoiOpaque.Add(new XElement("Type_Paroi_Ref",this.Type_paroi_ref));
            xmlParoiOpaque.Add(new XElement("Surface",this.Surface));
            xmlParoiOpaque.Add(new XElement("B",this.b));
            xmlParoiOpaque.Add(new XElement("U",this.U));
            xmlParoiOpaque.Add(new XElement("Ori",this.ori));
            xmlParoiOpaque.Add(new XElement("S_op_c",this.S_op_c));
            xmlParoiOpaque.Add(new XElement("S_op_e",this.S_op_e));

            return xmlParoiOpaque;
        }
    }
}
