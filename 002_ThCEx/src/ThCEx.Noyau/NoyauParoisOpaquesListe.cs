/*
 * A list of opaque walls with two aggregate sums, recomputed on every read; an empty list gives 0
 * for both.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace ThCEx.Noyau
{
	internal class NoyauParoisOpaquesListe : List<NoyauParoiOpaque>
	{
		#region Propriétés

		public Double Surface
		{
			get
			{
				// Each wall's area is weighted by its two ratios before summing, so a 10 m² wall
				// with ratios 0.5 and 1 contributes 5.
				return this.Select(paroi => paroi.Surface * paroi.fT_Ratio_op_ver * paroi.fT_Ratio_op_hor).Sum();
			}
		}

		public Double AU
		{
			get
			{
				return this.Select(paroi => paroi.m_AU()).Sum();
			}
		}

		#endregion

		#region Constructeurs

		public NoyauParoisOpaquesListe() 
		{
		}
		
		#endregion
	}
}
