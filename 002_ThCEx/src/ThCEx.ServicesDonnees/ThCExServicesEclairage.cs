/*
 * Converts lighting records to and from ECLAIRAGE XML elements through one shared instance.
 * Reading uses the base class helpers to fetch five child values by element name; writing emits
 * those same five names, so an element written here can be read back here.
 */
using System.Xml.Linq;

using THCEX;

using ThCEx.Parametres;

namespace ThCEx.ServicesDonnees
{
	internal class ThCExServicesEclairage : ThCExServicesDonnees
	{
		#region Attributs privés

		/// <summary>
		/// Created on the first read of InstancePartagee and reused after that; the private
		/// constructor leaves no other way to obtain an instance.
		/// </summary>
		private static ThCExServicesEclairage _instance;

		#endregion

		#region Constructeurs

		private ThCExServicesEclairage() 
		{
		}

		#region Propriétés

		public static ThCExServicesEclairage InstancePartagee
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ThCExServicesEclairage();
				}

				return _instance;
			}
		}

		#endregion

		#endregion

		#region Méthodes publiques

		/// <summary>
		/// The element names must stay in step with those written by CreeXMLElementAPartirDe, or a
		/// round trip loses values.
		/// </summary>
		public THCEX_ECLAIRAGE CreeEntreeAPartirDe(XElement element)
		{
			return new THCEX_ECLAIRAGE()
			{
				name = ObtientStringAPartirDe(element, "Name"),
				Pecl = ObtientDoubleAPartirDe(element, "Pecl"),
				Part_Surfacique_Ecl = ObtientDoubleAPartirDe(element, "Part_Surfacique_Ecl"),
				Acces_E_N = ObtientIntAPartirDe(element, "Acces_E_N"),
				Gestion_Eclairage = ObtientIntAPartirDe(element, "Gestion_Eclairage")
			};
		}

		/// <summary>
		/// Writes the children in a fixed order. A null name produces an empty &lt;Name /&gt;
		/// element.
		/// </summary>
		public XElement CreeXMLElementAPartirDe(THCEX_ECLAIRAGE eclairage)
		{
			XElement noeud = new XElement("ECLAIRAGE");

			noeud.Add(new XElement("Name", eclairage.name));
			noeud.Add(new XElement("Pecl", eclairage.Pecl));
			noeud.Add(new XElement("Part_Surfacique_Ecl", eclairage.Part_Surfacique_Ecl));
			noeud.Add(new XElement("Acces_E_N", eclairage.Acces_E_N));
			noeud.Add(new XElement("Gestion_Eclairage", eclairage.Gestion_Eclairage));

			return noeud;
		}

		#endregion
	}
}
