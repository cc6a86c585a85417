/*
 * A named list type for NoyauSolaireSystem items that adds no members to List.
 */
using System.Collections.Generic;

using ThCEx.Gestion;

namespace ThCEx.Noyau
{
	internal class NoyauSolaireSystemsListe : List<NoyauSolaireSystem>
	{
		#region Constructeurs

		public NoyauSolaireSystemsListe() 
		{
		}
		
		#endregion
	}
}
