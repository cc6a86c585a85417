/*
 * Holds the settings of a water distribution network and serialises them as a flat
 * RESEAU_DISTRIBUTION element with one child per property, and no attributes or nesting. Most
 * settings come in _ch and _fr pairs, and integer properties are written as their numbers. CreeXML
 * writes children in a fixed order that differs from the declaration order below. Several XML
 * names also differ from the property names, so any reader of this XML must match on the written
 * names, not the C# ones.
 */
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace THCEXPROXY
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_RESEAU_EAU_EMETTEUR")]
    public class THCEXPROXY_RESEAU_EAU_EMETTEUR
    {
        public THCEXPROXY_RESEAU_EAU_EMETTEUR()
        {
        }
        public string name { get; set; }
        public int ClasseIsolant_int_ch { get; set; }
        public int ClasseIsolant_ext_ch { get; set; }
        public int ClasseIsolant_int_fr { get; set; }
        public int ClasseIsolant_ext_fr { get; set; }
        public int Circulateur_presence_ch { get; set; }
        public int Circulateur_presence_fr { get; set; }
        public double circulateur_puissance_ch { get; set; }
        public double circulateur_puissance_fr { get; set; }
        public int Circulateur_vitesse_ch { get; set; }
        public int Circulateur_vitesse_fr { get; set; }
        public int Grand_volume { get; set; }
        public int NBN { get; set; }
        public int Type_reseau_distribution_ch { get; set; }
        public int Type_reseau_distribution_fr { get; set; }
        public int Temp_distribution_ch { get; set; }
        public int Temp_distribution_fr { get; set; }
        public int Lvc_ch { get; set; }
        public int Lvc_fr { get; set; }
        public int Gestion_Dis_ch { get; set; }
        public int Ind_VC_HVC { get; set; }
        public int Sans_Pertes_ch { get; set; }
        public int Sans_Pertes_fr { get; set; }
        public int Id_Generation_ch { get; set; }
        public int Id_Generation_fr { get; set; }

        public XElement CreeXML()
        {
            // Unset integer properties keep their default of 0 and are still written, so every
            // child element is always present.
            XElement _monRES = new XElement("RESEAU_DISTRIBUTION");
            // A null name gives an empty Name element rather than omitting it.
            _monRES.Add(new XElement("Name", name));
            _monRES.Add(new XElement("Grand_volume", Grand_volume));
            // The element is named NbN although the property is NBN, and XML names are
            // case-sensitive.
            _monRES.Add(new XElement("NbN", NBN));
            _monRES.Add(new XElement("Type_reseau_distribution_ch", Type_reseau_distribution_ch));
            _monRES.Add(new XElement("Type_reseau_distribution_fr", Type_reseau_distribution_fr));
            _monRES.Add(new XElement("ClasseIsolant_int_ch", ClasseIsolant_int_ch));
            _monRES.Add(new XElement("ClasseIsolant_ext_ch", ClasseIsolant_ext_ch));
            _monRES.Add(new XElement("ClasseIsolant_int_fr", ClasseIsolant_int_fr));
            _monRES.Add(new XElement("ClasseIsolant_ext_fr", ClasseIsolant_ext_fr));
            _monRES.Add(new XElement("Temp_distribution_ch", Temp_distribution_ch));
            _monRES.Add(new XElement("Temp_distribution_fr", Temp_distribution_fr));
            _monRES.Add(new XElement("Circulateur_presence_ch", Circulateur_presence_ch));
            _monRES.Add(new XElement("Circulateur_presence_fr", Circulateur_presence_fr));
            // Double values are formatted by LINQ to XML in invariant form, for example 1.5
            // becomes "1.5" whatever the current culture.
            _monRES.Add(new XElement("Circulateur_puissance_ch", circulateur_puissance_ch));
            _monRES.Add(new XElement("Circulateur_puissance_fr", circulateur_puissance_fr));
            _monRES.Add(new XElement("Circulateur_vitesse_ch", Circulateur_vitesse_ch));
            _monRES.Add(new XElement("Circulateur_vitesse_fr", Circulateur_vitesse_fr));
            _monRES.Add(new XElement("Gestion_Dis_ch", Gestion_Dis_ch));
            _monRES.Add(new XElement("Lvc_ch", Lvc_ch));
            _monRES.Add(new XElement("Lvc_fr", Lvc_fr));
            // This pair is written with _fr before _ch, the reverse of the other pairs.
            _monRES.Add(new XElement("Sans_Pertes_fr", Sans_Pertes_fr));
            _monRES.Add(new XElement("Sans_Pertes_ch", Sans_Pertes_ch));
            // The Id_Generation_* properties are written under the names ID_generation_*.
            _monRES.Add(new XElement("ID_generation_ch", Id_Generation_ch));
            _monRES.Add(new XElement("ID_generation_fr", Id_Generation_fr));
            _monRES.Add(new XElement("Ind_VC_HVC", Ind_VC_HVC));
            return _monRES;
        }
    }
}
