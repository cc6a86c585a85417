/*
 * Exposes a list of building results that COM clients can only read through Count and zero-based
 * Item. The constructor and Add are internal, so only code inside this assembly creates and fills
 * the list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ThCEx.Moteur;

namespace ThCEx.Sorties
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("ThCExSortiesBatimentListe")]
	public class ThCExSortiesBatimentListe
	{
		#region Attributs

		private List<ThCExSortiesBatiment> _batiments;

		#endregion

		#region Constructeurs

		internal ThCExSortiesBatimentListe()
		{
			_batiments = new List<ThCExSortiesBatiment>();
		}

		#endregion

		#region Propriétés

		public int Count
		{
			get { return _batiments.Count; }
		}

		#endregion

		#region Méthodes

		/// <summary>
		/// An index outside 0..Count-1 raises ArgumentOutOfRangeException from the list.
		/// </summary>
		public ThCExSortiesBatiment Item(int index)
		{
			return _batiments[index];
		}

		#endregion

		#region Méthodes internes

		internal void Add(ThCExSortiesBatiment batiment)
		{
			_batiments.Add(batiment);
		}

		#endregion
	}
}
