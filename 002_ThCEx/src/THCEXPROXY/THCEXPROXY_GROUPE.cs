/*
 * Holds one group's data and serializes it into a GROUPE XML element, and also defines a
 * name-searchable collection of buildings. The group's constructor creates all six child
 * collections. CreeXML then writes the scalar fields in a fixed order and appends the element that
 * each child item builds with its own CreeXML, one collection after another. The building
 * collection wraps a private List behind Count, Item, Add and the two Remove overloads.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace THCEXPROXY
{
	#region Classes
	
	[ProgId("THCEXPROXY_GROUPE")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class THCEXPROXY_GROUPE
	{
		#region Constructeurs

		/// <summary>
		/// Every collection is created here, so CreeXML can loop over them at once. Because the
		/// properties have public setters, setting one to null later makes CreeXML throw when it
		/// reads Count.
		/// </summary>
		public THCEXPROXY_GROUPE()
		{
			BAIES_PROJET = new THCEXPROXY_BAIES_PROJET();
			ECLAIRAGES = new THCEXPROXY_ECLAIRAGES();
			EMISSIONS = new THCEXPROXY_EMISSIONS();
			VENTILATIONS = new THCEXPROXY_VENTILATIONS();
			LINEAIRES = new THCEXPROXY_LINEAIRES();
			PAROI_OPAQUES = new THCEXPROXY_Paroi_opaques();
		}

		#endregion

		#region Attributs de classe

		public string name { get; set; }
		public int TypeGroupe { get; set; }
		public int id { get; set; }
		public double AGr { get; set; }
		public double S_farid { get; set; }
		public double S_baiefarid { get; set; }
		public double S_plancherHaut_reno { get; set; }
		public double S_baie_plancherHaut_reno { get; set; }
		public double Am { get; set; }
		public double Cm { get; set; }
		public double Cms { get; set; }
		public int Ind_CE1_CE2 { get; set; }
		public double Httf { get; set; }
		public double Qv_survetedis { get; set; }
		public double Aouvete { get; set; }
		public THCEXPROXY_BAIES_PROJET BAIES_PROJET { get; set; }
		public int classeInertie { get; set; }
		public int classeInertie_seq { get; set; }
		public THCEXPROXY_ECLAIRAGES ECLAIRAGES { get; set; }
		public THCEXPROXY_EMISSIONS EMISSIONS { get; set; }
		public THCEXPROXY_VENTILATIONS VENTILATIONS { get; set; }
		public THCEXPROXY_LINEAIRES LINEAIRES { get; set; }
		public THCEXPROXY_Paroi_opaques PAROI_OPAQUES { get; set; }
		
		#endregion

		#region Méthodes publiques

		/// <summary>
		/// Several element names differ in spelling or case from the properties they come from,
		/// such as "classeinertie", "ID" and "Agr", so any reader of this XML must use these exact
		/// names. XElement formats numbers culture-invariantly, so AGr = 12.5 is written as
		/// &lt;Agr&gt;12.5&lt;/Agr&gt;.
		/// </summary>
		public XElement CreeXML()
		{
			XElement noeudather = new XElement("GROUPE");

			// If name is null, the element is written empty, as <Name />.
			noeudather.Add(new XElement("Name", name));
			noeudather.Add(new XElement("TypeGroupe", TypeGroupe));
			noeudather.Add(new XElement("classeinertie", classeInertie));
			noeudather.Add(new XElement("classeinertie_Seq", classeInertie_seq));
			noeudather.Add(new XElement("Httf", Httf));
			noeudather.Add(new XElement("Qv_survetedis", Qv_survetedis));
			noeudather.Add(new XElement("Aouvete", Aouvete));
			noeudather.Add(new XElement("Cm", Cm));
			noeudather.Add(new XElement("Cms", Cms));
			noeudather.Add(new XElement("Am", Am));
			noeudather.Add(new XElement("S_farid", S_farid));
			noeudather.Add(new XElement("S_baiefarid", S_baiefarid));
			noeudather.Add(new XElement("S_plancherHaut_reno", S_plancherHaut_reno));
			noeudather.Add(new XElement("S_baie_plancherHaut_reno", S_baie_plancherHaut_reno));
			noeudather.Add(new XElement("ID", id));
			noeudather.Add(new XElement("Agr", AGr));
			noeudather.Add(new XElement("Ind_CE1_CE2", Ind_CE1_CE2));

			// Children are appended after all scalar fields, in the order bays, lighting,
			// emissions, ventilation, linears, opaque walls. An empty collection adds nothing.
			for (int i = 0; i < BAIES_PROJET.Count; i++)
			{
				noeudather.Add(BAIES_PROJET.Item(i).CreeXML());
			}

			for (int i = 0; i < ECLAIRAGES.Count; i++)
			{
				noeudather.Add(ECLAIRAGES.Item(i).CreeXML());
			}

			for (int i = 0; i < EMISSIONS.Count; i++)
			{
				noeudather.Add(EMISSIONS.Item(i).CreeXML());
			}

			for (int i = 0; i < VENTILATIONS.Count; i++)
			{
				noeudather.Add(VENTILATIONS.Item(i).CreeXML());
			}

			for (int i = 0; i < LINEAIRES.Count; i++)
			{
				noeudather.Add(LINEAIRES.Item(i).CreeXML());
			}

			for (int i = 0; i < PAROI_OPAQUES.Count; i++)
			{
				noeudather.Add(PAROI_OPAQUES.Item(i).CreeXML());
			}

			return noeudather;
		} 

		#endregion
	}
	
	/// <summary>
	/// A collection wrapper for buildings, exposed to COM, that gives indexed access by Count and
	/// Item.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("THCEXPROXY_BATIMENTS")]
	public class THCEXPROXY_BATIMENTS
	{
		#region Attributs privés

		private List<THCEXPROXY_BATIMENT> _batiments;

		#endregion

		#region Constructeurs

		public THCEXPROXY_BATIMENTS()
		{
			_batiments = new List<THCEXPROXY_BATIMENT>();
		}

		#endregion

		#region Propriétés

		public int Count
		{
			get
			{
				return _batiments.Count;
			}
		}

		#endregion

		#region Méthodes publiques

		public THCEXPROXY_BATIMENT Item(int index)
		{
			return _batiments[index];
		}

		public void Add(THCEXPROXY_BATIMENT batiment)
		{
			_batiments.Add(batiment);
		}

		public void Remove(int index)
		{
			_batiments.RemoveAt(index);
		}

		/// <summary>
		/// Removes only the first building whose name is ordinally equal to the argument; an
		/// unmatched name changes nothing.
		/// </summary>
		public void Remove(string name)
		{
			THCEXPROXY_BATIMENT batiment = _batiments.Where(bat => name == bat.name).FirstOrDefault();
			if (batiment != null)
			{
				_batiments.Remove(batiment);
			}
		} 

		#endregion
	}
	
	#endregion
}
