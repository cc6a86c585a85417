using System;
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    /// <summary>
    /// ProgId and AutoDual expose this class to COM with a class interface built from its public
    /// members, so renaming, removing or reordering members changes what COM clients see.
    /// </summary>
    [ProgId("THCEXPROXY_EMISSION"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEXPROXY_EMISSION
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public THCEXPROXY_EMISSION()
        {
            // No water network by default; CreeXML then leaves out the network child element.
            RESEAU = null;
        }

        public string name { get; set; }
        public int Type_emetteur_ch { get; set; }	//: Integer;	// Type emetteur en mode chauffage
        public int Type_emetteur_fr { get; set; }	//: Integer;	// Type emetteur en mode refroidissement
        public int variation_temporelle_ch { get; set; }	//: Integer;	// Type de variation temporelle de la temperature de départ en mode ch
        public int variation_temporelle_fr { get; set; }	//: Integer;	// Type de variation temporelle de la temperature de départ en mode fr
        public int classe_variation_spatiale_ch { get; set; }	//: Integer;	// Classe de variation spatiale de la temperature de départ en mode ch
        public int classe_variation_spatiale_fr { get; set; }	//: Integer;	// Classe de variation spatiale de la temperature de départ en mode fr
        public int hauteur_locaux { get; set; }	//: Integer;	// classe de hauteur de locaux
        public int TypeRegulation_fr { get; set; }	//: Integer;	// Type de Regulation en mode Refroidissement (0:local chaud par défaut, 2:local moyen, 4:Local froid)
        public int Type_Gest_Ventilateur { get; set; }	//: Integer;	// Types de controle du ventilateur en mode refroidissement
        public double ventilateur_PUIS { get; set; }	//: double;	// Puissance electrique absorbée par ventilateur
        public double Xb { get; set; }	//: double;	// débit d'air entrants par aération transfo pour les convecteurs electriques
        public double ratio_emission_ch { get; set; }	//: double;	// facteur d'emission en chauffage
        public double ratio_emission_fr { get; set; }	//: double;	// facteur d'emission en froid
        public double Dtvsch { get; set; }	//: double;	// Difference de temperature de variation spatiale en chauffage
        public double Dtvtch { get; set; }	//: double;	// Difference de temperature de variation temporelle en chauffage
        public double Dtvsfr { get; set; }	//: double;	// Difference de temperature de variation spatiale en froid
        public double Dtvtfr { get; set; }	//: double;	// Difference de temperature de variation temporelle en froid
        public int id_DAV { get; set; }
        
        public THCEXPROXY_RESEAU_EAU_EMETTEUR RESEAU { get; set; }	//: THCEX_RESEAU_EAU_EMETTEUR;	// données propre aux émetteurs eau

        /// <summary>
        /// Transforme l'émission en XML
        /// </summary>
        /// <returns></returns>
        public XElement CreeXML()
        {
            // Writes one child per property under EMISSION. Some tag names differ in case from the
            // property names (Name, Ratio_emission_ch, Hauteur_locaux), so a reader must match
            // these spellings exactly.
            XElement xmlThCExEntreeEmission = new XElement("EMISSION");

            // A null name yields an empty Name element, not a missing one.
            xmlThCExEntreeEmission.Add(new XElement("Name", name));
            xmlThCExEntreeEmission.Add(new XElement("Type_emetteur_fr", Type_emetteur_fr));
            xmlThCExEntreeEmission.Add(new XElement("Type_emetteur_ch", Type_emetteur_ch));
            xmlThCExEntreeEmission.Add(new XElement("TypeRegulation_fr", TypeRegulation_fr));
            xmlThCExEntreeEmission.Add(new XElement("Type_Gest_Ventilateur", Type_Gest_Ventilateur));
            // XElement formats doubles through XmlConvert with the invariant culture, so 0.85 is
            // written as "0.85" whatever the machine culture.
            xmlThCExEntreeEmission.Add(new XElement("Ratio_emission_ch", ratio_emission_ch));
            xmlThCExEntreeEmission.Add(new XElement("Ratio_emission_fr", ratio_emission_fr));
            xmlThCExEntreeEmission.Add(new XElement("classe_variation_spatiale_ch", classe_variation_spatiale_ch));
            xmlThCExEntreeEmission.Add(new XElement("Dtvsch", Dtvsch));
            xmlThCExEntreeEmission.Add(new XElement("classe_variation_spatiale_fr", classe_variation_spatiale_fr));
            xmlThCExEntreeEmission.Add(new XElement("Dtvsfr", Dtvsfr));
            xmlThCExEntreeEmission.Add(new XElement("variation_temporelle_ch", variation_temporelle_ch));
            xmlThCExEntreeEmission.Add(new XElement("Dtvtch", Dtvtch));
            xmlThCExEntreeEmission.Add(new XElement("variation_temporelle_fr", variation_temporelle_fr));
            xmlThCExEntreeEmission.Add(new XElement("Dtvtfr", Dtvtfr));
            xmlThCExEntreeEmission.Add(new XElement("Hauteur_locaux", hauteur_locaux));
            xmlThCExEntreeEmission.Add(new XElement("Xb", Xb));
            xmlThCExEntreeEmission.Add(new XElement("ventilateur_PUIS", ventilateur_PUIS));
            xmlThCExEntreeEmission.Add(new XElement("id_DAV", id_DAV));
            // The network element is appended last, and only when one is set.
            if (RESEAU != null)
            {
                xmlThCExEntreeEmission.Add(RESEAU.CreeXML());
            }

            return xmlThCExEntreeEmission;
        }
    }
}
