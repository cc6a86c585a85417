/*
 * Lighting calculation node over a shared THCEX_ECLAIRAGE object, whose Pecl it reads and writes
 * through. m_init_eclairage picks three coefficients from Gestion_Eclairage, then overrides them
 * when fT_Usage is below 3, so the caller must set fT_Usage first.
 */
using THCEX;

namespace ThCEx.Noyau
{
	internal class NoyauEclairage
	{
		private THCEX_ECLAIRAGE _donnees; 

		public double fT_C1;
		public double fT_Einatref;
		public double fT_C34ref;
		public int fT_Usage;

		public NoyauEclairage(THCEX_ECLAIRAGE donnees)
		{
			_donnees = donnees;
		}

		public double Pecl { get { return _donnees.Pecl; } set { _donnees.Pecl = value; } }
		public int Acces_E_N { get { return _donnees.Acces_E_N; } }
		public double Part_Surfacique_Ecl { get { return _donnees.Part_Surfacique_Ecl; } }

		public void m_init_eclairage()
		{
			// Codes outside 1 to 5 leave the three coefficients at their previous values, which
			// are 0 after Clear.
			switch (_donnees.Gestion_Eclairage)
			{
				case 1:
					fT_C1 = 0.9;
					fT_Einatref = 700;
					fT_C34ref = 0.3;
					break;
				case 2:
					fT_C1 = 0.7;
					fT_Einatref = 700;
					fT_C34ref = 0.3;
					break;
				case 3:
					fT_C1 = 0.8;
					fT_Einatref = 700;
					fT_C34ref = 0.3;
					break;
				case 4:
					fT_C1 = 0.9;
					fT_Einatref = 500;
					fT_C34ref = 0.1;
					break;
				case 5:
					fT_C1 = 0.7;
					fT_Einatref = 500;
					fT_C34ref = 0.1;
					break;
			}

			// This branch also writes back to the shared data, so later readers of
			// Gestion_Eclairage and Acces_E_N see 1. After Clear, fT_Usage is 0, which lands here.
			if (fT_Usage < 3)
			{
				fT_Einatref = 200;
				fT_C34ref = 0.05;
				fT_C1 = 0.9;
				_donnees.Gestion_Eclairage = 1;
				_donnees.Acces_E_N = 1;
			}
		}

		public void Clear()
		{
			fT_C1 = 0;
			fT_Einatref = 0;
			fT_C34ref = 0;
			fT_Usage = 0;
		}
	}
}
