/*
 * Declares COM-exposed data types: a flat ventilation record made only of auto-properties with no
 * logic, and two list wrappers that each own a private List of items. The wrappers offer the same
 * small surface to COM clients through the AutoDual class interface: Count, Item(index), Add and
 * two Remove overloads, with Item as a method rather than an indexer. Items stay in insertion
 * order, duplicates are allowed and Add accepts null. Removal by name compares each item's name
 * with ordinal, case-sensitive string equality and drops only the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace THCEX
{
	/// <summary>
	/// Every member is a public read-write property that holds its default value (zero or null)
	/// until set. The empty parameterless constructor is what lets COM create the object through
	/// its ProgId.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_VENTILATION")]
	public class THCEX_VENTILATION
	{
		public Int32 Indicateur_etancheite { get; set; }
		public Int32 Type_ventilation { get; set; }
		public Int32 type_ventilation_initiale { get; set; }
		public Int32 systeme_ventilation { get; set; }

		public Double Agr_v { get; set; }
		public Double Meagr_v { get; set; }
		public Double b_equiv_v { get; set; }

		//doc V7.2 patch 1
		public Double QvRep_pointe { get; set; }
		public Double QvRep_base { get; set; }
		public Double QvSou_pointe { get; set; }
		public Double QvSou_base { get; set; }
		public Double QvBou_base { get; set; }
		public Double QvBou_pointe { get; set; }
		//doc V7.2 patch 2
		public Double QvaNomSou_occ { get; set; }
		public Double QvaNomSou_inoc { get; set; }
		public Double QvaNomRep_occ { get; set; }
		public Double QvaNomRep_inoc { get; set; }
		public Double QvaNomSou_maxi { get; set; }
		public Double QvaNomSou_mini { get; set; }
		public Double QvaNomSou_mini_inoc { get; set; }

		//doc V7.2 patch 3
		public Int32 gestion { get; set; }
		public Int32 Composant_ventilation { get; set; }
		public Double Dugd { get; set; }
		public Double Dugbh { get; set; }

		//doc V7.2 patch 4
		public Int32 Id_CTA { get; set; }

		//doc V7.2 patch 4
		public Double crdbnr { get; set; }
		public Double cdep { get; set; }
		public Double AireCond { get; set; }
		public Double PerimetreCond { get; set; }
		public Int32 NbConduit { get; set; }
		public Int32 Type_reseau { get; set; }
		//Désenfumage
		public Double LHE { get; set; }
		public Double LHP { get; set; }
		public Double HMOT { get; set; }
		public Double VeRef { get; set; }
		public Double DZeta { get; set; }
		public String CextRef { get; set; }
		public String VitesseConduit { get; set; }

		public Double Vhyb { get; set; }
		public Double Thyb { get; set; }
		public String name { get; set; }

		public THCEX_VENTILATION()
		{

		}
	}

	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_SOLAIRES_SYSTEMS")]
	public class THCEX_SOLAIRES_SYSTEMS
	{
		/// <summary>
		/// Holds the systems in the order they were added. It is created in the constructor, so a
		/// new instance reports Count 0 rather than holding a null reference.
		/// </summary>
		private List<THCEX_SOLAIRE_SYSTEM> _solaires_systems;

		public THCEX_SOLAIRES_SYSTEMS()
		{
			_solaires_systems = new List<THCEX_SOLAIRE_SYSTEM>();
		}

		public int Count
		{
			get { return _solaires_systems.Count; }
		}

		public THCEX_SOLAIRE_SYSTEM Item(int index)
		{
			// Zero-based; an index outside 0..Count-1 raises ArgumentOutOfRangeException from the
			// list.
			return _solaires_systems[index];
		}

		public void Add(THCEX_SOLAIRE_SYSTEM solaire_system)
		{
			_solaires_systems.Add(solaire_system);
		}

		public void Remove(int index)
		{
			_solaires_systems.RemoveAt(index);
		}

		public void Remove(String name)
		{
			// Picks the first system whose name equals the argument, and a null argument matches a
			// system whose name is null. When none matches, nothing is removed and no error is
			// raised.
			THCEX_SOLAIRE_SYSTEM solaire_system = (from sys in _solaires_systems where name==sys.name select sys).FirstOrDefault<THCEX_SOLAIRE_SYSTEM>();
			if (solaire_system != null)
				_solaires_systems.Remove(solaire_system);
			
		}
	}

	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEX_BAIES_PROJET")]
	public class THCEX_BAIES_PROJET
	{
		private List<THCEX_BAIE_PROJET> _baies_projet;

		public THCEX_BAIES_PROJET()
		{
			_baies_projet = new List<THCEX_BAIE_PROJET>();
		}

		public int Count
		{
			get { return _baies_projet.Count; }
		}

		public THCEX_BAIE_PROJET Item(int index)
		{
			return _baies_projet[index];
		}

		public void Add(THCEX_BAIE_PROJET baie_projet)
		{
			_baies_projet.Add(baie_projet);
		}

		public void Remove(int index)
		{
			_baies_projet.RemoveAt(index);
		}

		public void Remove(String name)
		{
			// Same first-match rule as the solar systems list: later bays with the same name stay
			// in the list.
			THCEX_BAIE_PROJET baie_system = (from b in _baies_projet where name == b.name select b).FirstOrDefault<THCEX_BAIE_PROJET>();
			if (baie_system != null)
				_baies_projet.Remove(baie_system);

		}
	}

}
