/*
 * A single shared instance converts a THCEX_BATIMENT to a BATIMENT XML element and back. Name,
 * HBat and SHON are handled here. Zone children are handed to the zone service and PHOTOVOLTAIQUE
 * children to the PV service, so both directions rely on those two services.
 */
using System.Xml.Linq;
using THCEX;

namespace ThCEx.ServicesDonnees
{
    internal class ThCExServicesBatiment : ThCExServicesDonnees
    {
        #region Fonctions principales

        private ThCExServicesBatiment()
        {
        }

        /// <summary>
        /// The instance is created the first time it is read, and the same one is returned after
        /// that.
        /// </summary>
        public static ThCExServicesBatiment InstancePartagee
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ThCExServicesBatiment();
                }
                return _instance;
            }
        }

        /// <summary>
        /// ZONES and PVS are always created new, so an element with no ZONE or PHOTOVOLTAIQUE
        /// children still gives empty collections instead of null.
        /// </summary>
        public THCEX_BATIMENT CreeEntreeAPartirDe(XElement element)
        {
            var batiment = new THCEX_BATIMENT();
            batiment.name = ObtientStringAPartirDe(element, "Name");
            batiment.hbat = ObtientDoubleAPartirDe(element, "HBat");
            batiment.shon = ObtientDoubleAPartirDe(element, "SHON");

            batiment.ZONES = new THCEX_ZONES();
            foreach (var elementZone in ObtientElementsAPartirDe(element, "ZONE"))
            {
                var zone = ThCExServicesZone.InstancePartagee.CreeEntreeAPartirDe(elementZone);
                batiment.ZONES.Add(zone);
            }

            batiment.PVS = new THCEX_PVS();
            foreach (var solaireElementPv in ObtientElementsAPartirDe(element, "PHOTOVOLTAIQUE"))
            {
                var pv = ThCExServicesPV.InstancePartagee.CreeEntreeAPartirDe(solaireElementPv);
                batiment.PVS.Add(pv);
            }

            return batiment;
        }

        /// <summary>
        /// Uses the same tag names that CreeEntreeAPartirDe reads and writes them in this order:
        /// scalars, then zones, then PVs.
        /// </summary>
        public XElement CreeXMLElementAPartirDe(THCEX_BATIMENT batiment)
        {

            XElement BATIMENT = new XElement("BATIMENT");
            BATIMENT.Add(new XElement("Name", batiment.name));
            BATIMENT.Add(new XElement("HBat", batiment.hbat));
            BATIMENT.Add(new XElement("SHON", batiment.shon));

            // Expects batiment.ZONES and batiment.PVS to be set. Objects built by
            // CreeEntreeAPartirDe always have both.
            for (int i = 0; i < batiment.ZONES.Count; ++i)
            {
                XElement xmlZone = ThCExServicesZone.InstancePartagee.CreeXMLElementAPartirDe(batiment.ZONES.Item(i));
                BATIMENT.Add(xmlZone);
            }

            for (int i = 0; i < batiment.PVS.Count; ++i)
            {
                XElement xmlPV = ThCExServicesPV.InstancePartagee.CreeXMLElementAPartirDe(batiment.PVS.Item(i));
                BATIMENT.Add(xmlPV);
            }
            return BATIMENT;
        }

        #endregion


        #region Attributs prives

        private static ThCExServicesBatiment _instance;

        #endregion
    }
}
