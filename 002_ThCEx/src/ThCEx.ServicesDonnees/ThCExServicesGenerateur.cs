/*
 * Converts THCEX_GENERATEUR objects to and from GENERATEUR XML elements. The reader pulls each
 * scalar from a named child through helpers inherited from ThCExServicesDonnees. It then builds a
 * fresh storage collection by passing every STOCKAGE child to ThCExServicesStockageECS. The writer
 * emits the same child names and hands each stored tank back to that service. Both directions are
 * reached through the lazily created singleton InstancePartagee.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    internal class ThCExServicesGenerateur : ThCExServicesDonnees
    {
        /// <summary>
        /// Holds the single instance, created on first access to InstancePartagee; the private
        /// constructor prevents any other.
        /// </summary>
        private static ThCExServicesGenerateur _instance;
        
        private ThCExServicesGenerateur(){}

        public static ThCExServicesGenerateur InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesGenerateur();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Each value is looked up by element name, so the order of children in the input does not
        /// matter here. How a missing name is handled is up to the inherited helper.
        /// </summary>
        public THCEX_GENERATEUR CreeEntreeAPartirDe(XElement element)
        {
            THCEX_GENERATEUR generateur = new THCEX_GENERATEUR();
            generateur.name = this.ObtientStringAPartirDe(element, "Name");
            generateur.Energie_ch = this.ObtientIntAPartirDe(element, "Energie_ch");
            generateur.Energie_fr = this.ObtientIntAPartirDe(element, "Energie_fr");
            generateur.Mode_production = this.ObtientIntAPartirDe(element, "Mode_production");
            // The element is Type_Generateur with a capital G although the property is
            // Type_generateur. The writer uses the same spelling, so changing one side alone
            // breaks the round trip.
            generateur.Type_generateur = this.ObtientIntAPartirDe(element, "Type_Generateur");
            generateur.Pnom = this.ObtientDoubleAPartirDe(element, "Pnom");
            generateur.Pnom_fr = this.ObtientDoubleAPartirDe(element, "Pnom_fr");
            generateur.QP0 = this.ObtientDoubleAPartirDe(element, "QP0");
            generateur.Pelec_Aux = this.ObtientDoubleAPartirDe(element, "Pelec_Aux");
            generateur.Rpn = this.ObtientDoubleAPartirDe(element, "Rpn");
            generateur.Pint = this.ObtientDoubleAPartirDe(element, "Pint");
            generateur.Pmin = this.ObtientDoubleAPartirDe(element, "Pmin");
            generateur.ce = this.ObtientDoubleAPartirDe(element, "ce");
            generateur.Pv = this.ObtientDoubleAPartirDe(element, "Pv");
            generateur.Standard = this.ObtientIntAPartirDe(element, "Standard");
            generateur.Maintenu = this.ObtientIntAPartirDe(element, "Maintenu");
            generateur.Rpint = this.ObtientDoubleAPartirDe(element, "Rpint");
            generateur.instantannee = this.ObtientIntAPartirDe(element, "instantannee");
            generateur.cce = this.ObtientDoubleAPartirDe(element, "cce");
            generateur.Regulation_ch = this.ObtientIntAPartirDe(element, "Regulation_ch");
            generateur.Regulation_fr = this.ObtientIntAPartirDe(element, "Regulation_fr");
		    generateur.Absorption = this.ObtientIntAPartirDe(element, "Absorption");
            generateur.Compression_Chaud = this.ObtientIntAPartirDe(element, "Compression_Chaud");
            generateur.Compression_Froid = this.ObtientIntAPartirDe(element, "Compression_Froid");
            generateur.Loi_eau_ch = this.ObtientIntAPartirDe(element, "Loi_eau_ch");
            generateur.Loi_eau_fr = this.ObtientIntAPartirDe(element, "Loi_eau_fr");
            generateur.COP_m7_degiv = this.ObtientDoubleAPartirDe(element, "COP_m7_degiv");
            // COP_nom in the XML feeds the property Cop_nom; keep this spelling in step with the
            // writer.
            generateur.Cop_nom = this.ObtientDoubleAPartirDe(element, "COP_nom");
            generateur.EER_nom= this.ObtientDoubleAPartirDe(element, "EER_nom");
            generateur.COP_corr = this.ObtientDoubleAPartirDe(element, "COP_corr");
            generateur.EER_corr = this.ObtientDoubleAPartirDe(element, "EER_corr");
            generateur.Auxiliaire_ext = this.ObtientDoubleAPartirDe(element, "Auxiliaire_ext");
            generateur.Nb_identique = this.ObtientIntAPartirDe(element, "Nb_identique");
            generateur.Type_echangeur = this.ObtientIntAPartirDe(element, "Type_echangeur");
            generateur.Classe_Isolation_secondaire = this.ObtientIntAPartirDe(element, "Classe_Isolation_secondaire");
            // A new collection is always assigned, even when no STOCKAGE child exists, so the
            // writer's loop over STOCKAGES_ECS.Count can run on any generator built here. For
            // example, an element with two STOCKAGE children yields a collection of two tanks,
            // added in the order the helper returns them.
            generateur.STOCKAGES_ECS = new THCEX_STOCKAGES_ECS();
            foreach (XElement stockageECSElement in this.ObtientElementsAPartirDe(element, "STOCKAGE"))
            {
                THCEX_STOCKAGE_ECS stockage = ThCExServicesStockageECS.InstancePartagee.CreeEntreeAPartirDe(stockageECSElement);
                generateur.STOCKAGES_ECS.Add(stockage);
            }

            return (generateur);
        }

        /// <summary>
        /// Writes the scalars in the same order the reader reads them, then one child per storage
        /// tank after all of them. STOCKAGES_ECS must not be null here, since its Count is read;
        /// objects made by CreeEntreeAPartirDe always meet this.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_GENERATEUR generateur)
        {
            XElement element = new XElement("GENERATEUR");
            element.Add(new XElement("Name", generateur.name));
            element.Add(new XElement("Energie_ch", generateur.Energie_ch));
            element.Add(new XElement("Energie_fr", generateur.Energie_fr));
            element.Add(new XElement("Mode_production", generateur.Mode_production));
            element.Add(new XElement("Type_Generateur", generateur.Type_generateur));
            // XElement formats ints and doubles with invariant-culture rules, so these values do
            // not depend on the machine's regional settings.
            element.Add(new XElement("Pnom", generateur.Pnom));
            element.Add(new XElement("Pnom_fr", generateur.Pnom_fr));
            element.Add(new XElement("QP0", generateur.QP0));
            element.Add(new XElement("Pelec_Aux", generateur.Pelec_Aux));
            element.Add(new XElement("Rpn", generateur.Rpn));
            element.Add(new XElement("Pint", generateur.Pint));
            element.Add(new XElement("Pmin", generateur.Pmin));
            element.Add(new XElement("ce", generateur.ce));
            element.Add(new XElement("Pv", generateur.Pv));
            element.Add(new XElement("Standard", generateur.Standard));
            element.Add(new XElement("Maintenu", generateur.Maintenu));
            element.Add(new XElement("Rpint", generateur.Rpint));
            element.Add(new XElement("instantannee", generateur.instantannee));
            element.Add(new XElement("cce", generateur.cce));
            element.Add(new XElement("Regulation_ch", generateur.Regulation_ch));
            element.Add(new XElement("Regulation_fr", generateur.Regulation_fr));
		    element.Add(new XElement("Absorption", generateur.Absorption));
            element.Add(new XElement("Compression_Chaud", generateur.Compression_Chaud));
            element.Add(new XElement("Compression_Froid", generateur.Compression_Froid));
            element.Add(new XElement("Loi_eau_ch", generateur.Loi_eau_ch));
            element.Add(new XElement("Loi_eau_fr", generateur.Loi_eau_fr));
            element.Add(new XElement("COP_m7_degiv", generateur.COP_m7_degiv));
            element.Add(new XElement("COP_nom", generateur.Cop_nom));
            element.Add(new XElement("EER_nom", generateur.EER_nom));
            element.Add(new XElement("COP_corr", generateur.COP_corr));
            element.Add(new XElement("EER_corr", generateur.EER_corr));
            element.Add(new XElement("Auxiliaire_ext", generateur.Auxiliaire_ext));
            element.Add(new XElement("Nb_identique", generateur.Nb_identique));
            element.Add(new XElement("Type_echangeur", generateur.Type_echangeur));
            element.Add(new XElement("Classe_Isolation_secondaire", generateur.Classe_Isolation_secondaire));
            // Each tank is serialized by ThCExServicesStockageECS and appended after the scalar
            // fields, in index order from 0 to Count - 1.
            for (int i = 0; i < generateur.STOCKAGES_ECS.Count; i++)
            {
                element.Add(ThCExServicesStockageECS.InstancePartagee.CreeXMLElementAPartirDe(generateur.STOCKAGES_ECS.Item(i)));
            }

            return (element);
        }
    }
}
