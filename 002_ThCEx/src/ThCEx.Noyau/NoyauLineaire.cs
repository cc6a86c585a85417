/*
 * Wraps a linear record and derives its Psi*length products, with and without b. m_Init also
 * splits the record's two S_op values between horizontal and vertical fields according to
 * orientation.
 */
using ThCEx.Gestion;

namespace ThCEx.Noyau
{
	internal class NoyauLineaire
	{

		#region Attributs de classe

		private THCEX.THCEX_LINEAIRE _donnees;

		/// <summary>
		/// These stay at zero after construction until m_Init runs.
		/// </summary>
		public double fT_S_oph_c;
		public double fT_S_oph_e;
		public double fT_S_opv_c;
		public double fT_S_opv_e;
		#endregion

		#region Propriétés

		public double Longueur
		{
			get
			{
				return _donnees.Longueur;
			}
		}

		public int Type_Lineaire_ref
		{
			get
			{
				return _donnees.Type_Lineaire_ref;
			}
		}

		#endregion

		#region Constructeurs

		public NoyauLineaire(THCEX.THCEX_LINEAIRE donnees)
		{
			_donnees = donnees;
		}
		#endregion

		#region Méthodes publiques

		public void m_Init()
		{
			fT_S_oph_c = 0.0;
			fT_S_oph_e = 0.0;
			fT_S_opv_c = 0.0;
			fT_S_opv_e = 0.0;

			// Orientation 5 sends both values to the oph pair and any other value sends them to
			// the opv pair, so the unused pair stays 0. For example, ori 5 with S_op_c 3.0 gives
			// fT_S_oph_c 3.0 and fT_S_opv_c 0.0.
			if (_donnees.ori == 5)
			{
				fT_S_oph_c = _donnees.S_op_c;
				fT_S_oph_e = _donnees.S_op_e;
			}
			else
			{
				fT_S_opv_c = _donnees.S_op_c;
				fT_S_opv_e = _donnees.S_op_e;
			}
		}

		public double m_Lpsi()
		{
			double dResult;
			// For example, Psi 0.5, Longueur 10 and b 0.8 give 4.0; m_Lpsi_Ref returns the same
			// product without b, which is 5.0 here.
			dResult = _donnees.Psi * _donnees.Longueur * _donnees.b;
			return dResult;
		}

		public double m_Lpsi_Ref()
		{
			return _donnees.Psi * _donnees.Longueur;
		}
		#endregion

	}
}
