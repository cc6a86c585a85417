/*
 * Holds the settings of an upstream source as an XML root element and as a MEF export of
 * IData_Source_Amont_Extension. Only two values are settable: the linked mechanical-ventilation id
 * and the ducted fan power in W, with a minimum of 0. The fluid and both source types are fixed
 * getters.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel.Composition;
using RT2012.Extensions;
using CSTB_Data;

namespace T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur
{
    [XmlRoot("T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur")]
    [Export(typeof(IData_Source_Amont_Extension))]
    public class T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data : Data_Object_Base, IData_Source_Amont_Extension
    {
        public T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data()
        {
        }

        ~T5_Ixbetec_Source_Amont_Melange_AirExtraitExterieur_Data()
        {
        }

        // -
        // - Params pouvant venir complèter Th-BCE
        // -
        [XmlIgnore]
        public RT_Type_Fluide Id_Fl_Amont { get { return RT_Type_Fluide.EAU_MELANGE; } }
        
        [CSTB_Data_Link(Title = "Ventilation mécanique où est localisée le simple flux", Link = "projet/batiment/zone/ventilation_mecanique")]
        public Int32 Id_SF_Extraction { get; set; }

        [CSTB_Data_Property(Title = "Puissances des ventilateurs dans le cas de machines sur air gainées", Unit = "W", Value = "0", Min = "0")]
        public double Pvent_Gaine { get; set; }
        // - Fin params pouvant être inclus dans Th-BCE
        
        // - Param propres
        
        public RT_Types_Source_Amont_Air Source_Amont_Air { get { return RT_Types_Source_Amont_Air.AIR_EXTRAIT; } }
        public RT_Source_Amont_Eau Source_Amont_Eau { get { return RT_Source_Amont_Eau.AIR_EXTRAIT_EAU; } }

        /// <summary>
        /// Explicit interface members, reachable only through the interface, that forward to the
        /// base object's Index and Name.
        /// </summary>
        int IRT_Data_Source_Amont.Index { get { return base.Index; } }

        string IRT_Data_Source_Amont.Name { get { return base.Name; } }
    }
}
