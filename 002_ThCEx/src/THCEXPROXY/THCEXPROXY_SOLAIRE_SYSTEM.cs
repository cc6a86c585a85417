/*
 * Describes one solar system: some scalar settings plus four child collections (collectors,
 * floors, storages and water heaters), all created empty by the constructor. CreeXML writes the
 * scalars into a SOLAIRE_SYSTEME element. It then appends each child's own CreeXML output, one
 * collection after another, in index order.
 */
using System.Xml.Linq;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
    #region --------------------------- SOLAIRE_SYSTEME ------------------------------
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("THCEXPROXY_SOLAIRE_SYSTEM")]
    public class THCEXPROXY_SOLAIRE_SYSTEM
    {
        /// <summary>
        /// The four collections must exist before CreeXML runs. Because the properties have public
        /// setters, assigning null to one of them makes CreeXML throw NullReferenceException when
        /// it reads Count.
        /// </summary>
        public THCEXPROXY_SOLAIRE_SYSTEM()
        {
            SOLAIRES_CAPTEURS = new THCEXPROXY_SOLAIRES_CAPTEURS();
            SOLAIRES_planchers = new THCEXPROXY_SOLAIRES_PLANCHERS();
            SOLAIRES_stockages = new THCEXPROXY_SOLAIRES_STOCKAGES();
            SOLAIRES_CHAUFFE_EAUX = new THCEXPROXY_SOLAIRES_CHAUFFE_EAUX();
        }

        #region Propriétés
        public THCEXPROXY_SOLAIRES_CAPTEURS SOLAIRES_CAPTEURS { get; set; } 

        public THCEXPROXY_SOLAIRES_PLANCHERS SOLAIRES_planchers { get; set; }

        public THCEXPROXY_SOLAIRES_STOCKAGES SOLAIRES_stockages { get; set; } 

        public THCEXPROXY_SOLAIRES_CHAUFFE_EAUX SOLAIRES_CHAUFFE_EAUX { get; set; } 

        public string name { get; set; } 

        public int Systeme { get; set; } 

        public int Reseau_solaire { get; set; } 

        public int Installation { get; set; } 

        public double Pax { get; set; } 
        
        public int PaxAuto{ get; set; } 

        #endregion

        public XElement CreeXML()
        {
            // Child order is fixed: name, Systeme, Installation, Reseau_solaire, Pax and PaxAuto,
            // then every collector, floor, storage and water heater. The name child is lowercase
            // here, unlike Name in the wall and network elements.
            XElement xmlSolaireSysteme = new XElement("SOLAIRE_SYSTEME");

            //Caractéristiques de l'équipement
            xmlSolaireSysteme.Add(new XElement("name", this.name));
            xmlSolaireSysteme.Add(new XElement("Systeme", this.Systeme));
            xmlSolaireSysteme.Add(new XElement("Installation", this.Installation ));
            xmlSolaireSysteme.Add(new XElement("Reseau_solaire", this.Reseau_solaire));
            xmlSolaireSysteme.Add(new XElement("Pax", this.Pax));
            xmlSolaireSysteme.Add(new XElement("PaxAuto", this.PaxAuto));

            //Capteurs
            for (int iCapt = 0; iCapt < this.SOLAIRES_CAPTEURS.Count; iCapt++)
            {
                // Each item builds its own child element, so that element's content comes from the
                // item's CreeXML; an empty collection adds nothing.
                xmlSolaireSysteme.Add(this.SOLAIRES_CAPTEURS.Item(iCapt).CreeXML());
            }

            //Planchers
            for (int iPlanch = 0; iPlanch < this.SOLAIRES_planchers.Count; iPlanch++)
            {
                xmlSolaireSysteme.Add(this.SOLAIRES_planchers.Item(iPlanch).CreeXML());
            }

            //Stockages
            for (int iStock = 0; iStock < this.SOLAIRES_stockages.Count; iStock++)
            {
                xmlSolaireSysteme.Add(this.SOLAIRES_stockages.Item(iStock).CreeXML());
            }

            //Chauffe eaux
            for (int iChauff = 0; iChauff < this.SOLAIRES_CHAUFFE_EAUX.Count; iChauff++)
            {
                xmlSolaireSysteme.Add(this.SOLAIRES_CHAUFFE_EAUX.Item(iChauff).CreeXML());
            }

            return xmlSolaireSysteme;
        }
    }
    #endregion 
}
