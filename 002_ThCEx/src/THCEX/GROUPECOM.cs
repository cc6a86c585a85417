/*
 * Defines data classes exposed to COM with an automatic dual interface: a solar system record, a
 * window record, and two collection wrappers for solar storage units and opaque walls. Each
 * wrapper owns a private List created in its constructor and exposes it only through Count,
 * Item(index), Add and two Remove overloads, so a client walks it by index from 0 to Count-1.
 * Remove by name deletes only the first element whose name matches and does nothing when there is
 * no match.
 */
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace THCEX
{
	#region Classes

	/// <summary>
	/// The empty constructor leaves the four collection properties null and every number at zero,
	/// so a caller must assign the collections before reading through them.
	/// </summary>
	[ProgId("THCEX_SOLAIRE_SYSTEM")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class THCEX_SOLAIRE_SYSTEM
	{
		#region Constructeurs

		public THCEX_SOLAIRE_SYSTEM()
		{
		}

		#endregion

		#region Attributs de classe

		public THCEX_SOLAIRES_CAPTEURS SOLAIRES_CAPTEURS { get; set; }

		public THCEX_SOLAIRES_PLANCHERS SOLAIRES_planchers { get; set; }

		public THCEX_SOLAIRES_STOCKAGES SOLAIRES_stockages { get; set; }

		public THCEX_SOLAIRES_CHAUFFE_EAUX SOLAIRES_CHAUFFE_EAUX { get; set; }

		public string name { get; set; }

		public int Systeme { get; set; }
		public int Reseau_solaire { get; set; }
		public int Installation { get; set; }

		public double Pax { get; set; }

		public int PaxAuto { get; set; }

		#endregion
	}
	
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("THCEX_SOLAIRES_STOCKAGES")]
	public class THCEX_SOLAIRES_STOCKAGES
	{
		#region Attributs privés

		/// <summary>
		/// Created in the constructor, so Count and Add work on a new instance without any setup
		/// call.
		/// </summary>
		private List<THCEX_SOLAIRE_STOCKAGE> _stockages_solaires;

		#endregion

		#region Constructeurs

		public THCEX_SOLAIRES_STOCKAGES()
		{
			_stockages_solaires = new List<THCEX_SOLAIRE_STOCKAGE>();
		}

		#endregion

		#region Propriétés

		public int Count
		{
			get
			{
				return _stockages_solaires.Count;
			}
		}

		#endregion

		#region Méthodes publiques

		/// <summary>
		/// Uses the List indexer, so an index below 0 or at or above Count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public THCEX_SOLAIRE_STOCKAGE Item(int index)
		{
			return _stockages_solaires[index];
		}

		public void Add(THCEX_SOLAIRE_STOCKAGE stockage_solaire)
		{
			_stockages_solaires.Add(stockage_solaire);
		}

		public void Remove(int index)
		{
			_stockages_solaires.RemoveAt(index);
		}

		/// <summary>
		/// The string == comparison is ordinal and case-sensitive, and FirstOrDefault stops at the
		/// first match. With two storages named "A", one call removes only the earlier one, and a
		/// null name matches an element whose name is null.
		/// </summary>
		public void Remove(string name)
		{
			THCEX_SOLAIRE_STOCKAGE stockage_solaire = _stockages_solaires.Where(s => name == s.name).FirstOrDefault();
			// An unknown name falls through here and leaves the list unchanged, with no exception.
			if (stockage_solaire != null)
			{
				_stockages_solaires.Remove(stockage_solaire);
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Follows the same wrapper pattern as THCEX_SOLAIRES_STOCKAGES, applied to opaque wall
	/// records.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("THCEX_Paroi_opaques")]
	public class THCEX_Paroi_opaques
	{
		#region Attributs privés

		private List<THCEX_Paroi_opaque> _parois_opaques;

		#endregion

		#region Constructeurs

		public THCEX_Paroi_opaques()
		{
			_parois_opaques = new List<THCEX_Paroi_opaque>();
		}

		#endregion

		#region Propriétés

		public int Count
		{
			get
			{
				return _parois_opaques.Count;
			}
		}

		#endregion

		#region Méthodes publiques

		public THCEX_Paroi_opaque Item(int index)
		{
			return _parois_opaques[index];
		}

		public void Add(THCEX_Paroi_opaque paroi_opaque)
		{
			_parois_opaques.Add(paroi_opaque);
		}

		public void Remove(int index)
		{
			_parois_opaques.RemoveAt(index);
		}

		/// <summary>
		/// Removes only the first wall whose name is equal under ordinal comparison; a name that
		/// matches nothing is ignored.
		/// </summary>
		public void Remove(string name)
		{
			THCEX_Paroi_opaque paroi_opaque = _parois_opaques.Where(p => name == p.name).FirstOrDefault();
			if (paroi_opaque != null)
			{
				_parois_opaques.Remove(paroi_opaque);
			}
		} 

		#endregion
	}
	
	/// <summary>
	/// A plain record of window inputs. The constructor sets nothing, so name is null and every
	/// number is zero until assigned.
	/// </summary>
	[ProgId("THCEX_BAIE_PROJET")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class THCEX_BAIE_PROJET
	{
		#region Constructeurs

		public THCEX_BAIE_PROJET()
		{
		}

		#endregion

		#region Propriétés

		public string name { get; set; }
		public int Type_baie { get; set; }
		public int Type_baie_ref { get; set; }
		/// <summary>
		/// Aparoi and U are the two leading factors of the product computed by
		/// NoyauBaieProjet.m_AU.
		/// </summary>
		public double Aparoi { get; set; }
		public int ori { get; set; }
		public int Ori_masque_oph { get; set; }
		public int IBR { get; set; }
		public double Sw_1 { get; set; }
		public double Tl_1 { get; set; }
		public double Sw_2 { get; set; }
		public double Tl_2 { get; set; }
		public double Sw_3_ref { get; set; }
		public double Tl_3_ref { get; set; }
		public double Anglemph { get; set; }
		public double Angleml { get; set; }
		public double U { get; set; }
		/// <summary>
		/// Also a factor in NoyauBaieProjet.m_AU, so leaving b at its default of 0 makes that
		/// product 0 whatever the area and U are.
		/// </summary>
		public double b { get; set; }
		public double Sw_1_ref { get; set; }
		public double Tl_1_ref { get; set; }
		public double Sw_2_ref { get; set; }
		public double Tl_2_ref { get; set; }
		
		#endregion
	}

	#endregion
}
