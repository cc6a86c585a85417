/*
 * Converts solar collector entries between XML elements and THCEX_SOLAIRE_CAPTEUR objects through
 * one shared service instance. Reading and writing use the same tag names, so an element written
 * by CreeXMLElementAPartirDe can be read back by CreeEntreeAPartirDe. Parsing each value is left
 * to helpers of the base services class.
 */
using System.Xml.Linq;

namespace ThCEx.ServicesDonnees
{
	/// <summary>
	/// Services de données dédiés aux panneaux solaires
	/// </summary>
	class ThCExServicesSolaireCapteur : ThCExServicesDonnees
	{
		#region Singleton

		private static ThCExServicesSolaireCapteur _instance;

		private ThCExServicesSolaireCapteur()
		{

		}

		public static ThCExServicesSolaireCapteur InstancePartagee
		{
			get
			{
				// The instance is created on first access and reused afterwards, and the private
				// constructor keeps other code from making more.
				if (_instance == null) _instance = new ThCExServicesSolaireCapteur();
				return _instance;
			}
		}

		#endregion

		#region Méthodes

		public THCEX.THCEX_SOLAIRE_CAPTEUR CreeEntreeAPartirDe(XElement element)
		{
			// Reads the tag certifie in lower case into the property Certifie. The writer below
			// uses the same lower-case tag, which keeps the round trip intact.
			return new THCEX.THCEX_SOLAIRE_CAPTEUR()
			{
				name = ObtientStringAPartirDe(element, "name"),
				Capteur_A = ObtientDoubleAPartirDe(element, "Capteur_A"),
				Capteur_a1 = ObtientDoubleAPartirDe(element, "Capteur_a1"),
				Capteur_Eta0 = ObtientDoubleAPartirDe(element, "Capteur_Eta0"),
				TypeCapteur = ObtientIntAPartirDe(element, "TypeCapteur"),
				Orientation = ObtientIntAPartirDe(element, "Orientation"),
				Certifie = ObtientIntAPartirDe(element, "certifie")
			};
		}

		public XElement CreeXMLElementAPartirDe(THCEX.THCEX_SOLAIRE_CAPTEUR solaireCapteur)
		{
			XElement element = new XElement("SOLAIRE_CAPTEUR");
			element.Add(new XElement("name", solaireCapteur.name));
			element.Add(new XElement("Capteur_A", solaireCapteur.Capteur_A));
			element.Add(new XElement("Capteur_a1", solaireCapteur.Capteur_a1));
			element.Add(new XElement("Capteur_Eta0", solaireCapteur.Capteur_Eta0));
			element.Add(new XElement("TypeCapteur", solaireCapteur.TypeCapteur));
			element.Add(new XElement("Orientation", solaireCapteur.Orientation));
			// Must stay in lower case to match what CreeEntreeAPartirDe reads.
			element.Add(new XElement("certifie", solaireCapteur.Certifie));

			return element;
		}
		#endregion
	}
}
