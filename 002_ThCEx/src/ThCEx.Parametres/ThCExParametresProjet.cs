/*
 * Holds project-level parameters as settable properties and computes nothing. The constructor
 * leaves ZoneClimatique, Batiments and Generations null and the numbers at zero.
 */
using System;

using ThCEx.Noyau;

namespace ThCEx.Parametres
{
	internal class ThCExParametresProjet : ThCExParametres
	{
		#region Constructeurs

		public ThCExParametresProjet()
		{
		}

		#endregion

		#region Propriétés

		public Int32 CalculProjet { get; set; }
		public Int64 DateProjet { get; set; }
		public String ZoneClimatique { get; set; }

		public NoyauBatimentsListe Batiments { get; set; }
		public NoyauGenerationsListe Generations { get; set; }

		#endregion
	}
}
