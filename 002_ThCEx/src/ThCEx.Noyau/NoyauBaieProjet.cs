/*
 * Gives read-only access to a window's input record and computes its heat-loss product. Every
 * property forwards directly to the record. The two public ratio fields start at 1 and, once set
 * from outside, scale the result of m_AU.
 */
using ThCEx.Gestion;

namespace ThCEx.Noyau
{
	internal class NoyauBaieProjet
	{

		#region Attributs de classe

		/// <summary>
		/// Held by reference, so each getter and m_AU see any later change made to the record.
		/// </summary>
		private THCEX.THCEX_BAIE_PROJET _donnees;

		#endregion

		#region Propriétés

		public string name
		{
			get
			{
				return _donnees.name;
			}
		}

		public double Aparoi
		{
			get
			{
				return _donnees.Aparoi;
			}
		}

		public int Type_baie_ref
		{
			get
			{
				return _donnees.Type_baie_ref;
			}
		}

		public int Type_baie
		{
			get
			{
				return _donnees.Type_baie;
			}
		}

		public int ori
		{
			get
			{
				return _donnees.ori;
			}
		}

		public double Sw_1_ref
		{
			get
			{
				return _donnees.Sw_1_ref;
			}
		}

		public double Sw_2_ref
		{
			get
			{
				return _donnees.Sw_2_ref;
			}
		}

		public double Sw_3_ref
		{
			get
			{
				return _donnees.Sw_3_ref;
			}
		}

		public double Tl_1_ref
		{
			get
			{
				return _donnees.Tl_1_ref;
			}
		}

		public double Tl_2_ref
		{
			get
			{
				return _donnees.Tl_2_ref;
			}
		}

		public double Tl_3_ref
		{
			get
			{
				return _donnees.Tl_3_ref;
			}
		}

		public double Sw_1
		{
			get
			{
				return _donnees.Sw_1;
			}
		}

		public double Sw_2
		{
			get
			{
				return _donnees.Sw_2;
			}
		}

		public double Tl_1
		{
			get
			{
				return _donnees.Tl_1;
			}
		}

		public double Tl_2
		{
			get
			{
				return _donnees.Tl_2;
			}
		}

		public double Angleml
		{
			get
			{
				return _donnees.Angleml;
			}
		}

		public double Anglemph
		{
			get
			{
				return _donnees.Anglemph;
			}
		}

		public int IBR
		{
			get
			{
				return _donnees.IBR;
			}
		}

		public int Ori_masque_oph
		{
			get
			{
				return _donnees.Ori_masque_oph;
			}
		}

		public double U
		{
			get
			{
				return _donnees.U;
			}
		}
		/// <summary>
		/// Public mutable fields set to 1.0 in the constructor, so m_AU equals Aparoi*U*b until
		/// other code changes them.
		/// </summary>
		public double fT_ratio_baie_ver;
		public double fT_ratio_baie_hor;
		#endregion

		#region Constructeurs

		public NoyauBaieProjet(THCEX.THCEX_BAIE_PROJET donnees)
		{
			_donnees = donnees;
			fT_ratio_baie_ver = 1.0;
			fT_ratio_baie_hor = 1.0;
		}

		#endregion

		#region Méthodes publiques

		/// <summary>
		/// Multiplies area, U, b and both ratios. For example, Aparoi 2.0, U 1.5, b 1.0 with both
		/// ratios at 1 gives 3.0; setting fT_ratio_baie_ver to 0.5 gives 1.5.
		/// </summary>
		public double m_AU()
		{
			return _donnees.Aparoi * _donnees.U*fT_ratio_baie_ver*_donnees.b*fT_ratio_baie_hor;
		}

		#endregion

	}
}
