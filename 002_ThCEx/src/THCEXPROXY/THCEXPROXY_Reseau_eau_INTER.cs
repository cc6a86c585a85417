/*
 * Holds the settings of one intermittent water network, mostly as paired _ch and _fr values, and
 * turns them into a RESEAU_INTER XML element through CreeXML. The properties are plain storage
 * with no checks, so any int or double, including a negative one, reaches the XML unchanged.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_Reseau_eau_INTER")]
    public class THCEXPROXY_Reseau_eau_INTER
    {
        public THCEXPROXY_Reseau_eau_INTER()
        {

        }

        #region Propriétés
        public string name
        {
            get;
            set;
        }

        public int ClasseIsolant_ch
        {
            get;
            set;
        }

        public int ClasseIsolant_fr
        {
            get;
            set;
        }

        public int Circulateur_presence_ch
        {
            get;
            set;
        }

        public int Circulateur_presence_fr
        {
            get;
            set;
        }

        public double circulateur_puissance_ch
        {
            get;
            set;
        }

        public double circulateur_puissance_fr
        {
            get;
            set;
        }

        public int Circulateur_vitesse_ch
        {
            get;
            set;
        }

        public int Circulateur_vitesse_fr
        {
            get;
            set;
        }

        public int Lt_ch
        {
            get;
            set;
        }

        public int Lt_fr
        {
            get;
            set;
        }

        public int Gestion_Dis_ch
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Most element names match the property names. The two circulateur_puissance properties
        /// are written with a capital C, though. Gestion_Dis_ch is written before Lt_ch and Lt_fr
        /// even though it is declared last. Renaming or reordering any Add below changes the XML
        /// this returns.
        /// </summary>
        public XElement CreeXML()
        {
            XElement xmlReseauIntermittent = new XElement("RESEAU_INTER");

            // A null name gives an empty Name element rather than an exception, because LINQ to
            // XML ignores null content.
            xmlReseauIntermittent.Add(new XElement("Name",this.name));
            xmlReseauIntermittent.Add(new XElement("ClasseIsolant_ch",this.ClasseIsolant_ch));
            xmlReseauIntermittent.Add(new XElement("ClasseIsolant_fr",this.ClasseIsolant_fr));
            xmlReseauIntermittent.Add(new XElement("Circulateur_presence_ch",this.Circulateur_presence_ch));
            xmlReseauIntermittent.Add(new XElement("Circulateur_presence_fr",this.Circulateur_presence_fr));
            // Double values are written in invariant format, so 1.5 comes out as 1.5 under any
            // culture.
            xmlReseauIntermittent.Add(new XElement("Circulateur_puissance_ch",this.circulateur_puissance_ch));
            xmlReseauIntermittent.Add(new XElement("Circulateur_puissance_fr", this.circulateur_puissance_fr));
            xmlReseauIntermittent.Add(new XElement("Circulateur_vitesse_ch",this.Circulateur_vitesse_ch));
            xmlReseauIntermittent.Add(new XElement("Circulateur_vitesse_fr",this.Circulateur_vitesse_fr));
            xmlReseauIntermittent.Add(new XElement("Gestion_Dis_ch",this.Gestion_Dis_ch));
            xmlReseauIntermittent.Add(new XElement("Lt_ch",this.Lt_ch));
            xmlReseauIntermittent.Add(new XElement("Lt_fr",this.Lt_fr));

            return xmlReseauIntermittent;
        }
    }
}
