/*
 * Computes, for one intermediate water distribution network, the heating and cooling distribution
 * losses and the auxiliary consumption of their circulators. The public fi_/fI_ fields are shared
 * working state: sizing, flow and demand values are not set by this class and must be written in
 * by the caller. m_Calcul_UL_ch and m_Calcul_UL_fr derive the loss coefficient and circulator
 * power, and the m_Calcul_Pertes_* methods then turn each step's demand into losses and circulator
 * use. m_INIT_Pas_En_Cours resets per-step outputs, m_Init resets sizing inputs and Clear resets
 * every field. Nothing is computed while fi_A_ch or fi_A_fr is 5000 or less, and all outputs are
 * forced to zero in the summer period.
 */
using System;
using System.Linq;

using ThCEx.Parametres;
using ThCEx.Moteur;

namespace ThCEx.Noyau
{
	class NoyauReseauEauInter
	{
		#region Attributs

		THCEX.THCEX_Reseau_eau_INTER _donnees;

		public double fi_NBN = 0;
		public double fi_PnXSurpXRatem_ch = 0;
		public double fi_A_ch = 0;
		public double fi_UL_ch = 0;
		public double fi_DeltaPnom_ch = 0;
		public double fi_Qvnom_ch = 0;
		public int fI_T_dis_Max_ch = 0;
		public double fi_Coef_n_ch = 0;
		public double fI_P50 = 0;
		public double Tp50Xn = 0;
		public double fI_Cir_Caux_ch = 0;
		public double fi_PnXSurpXRatem_fr = 0;
		public double fi_A_fr = 0;
		public double fi_UL_fr = 0;
		public double fi_DeltaPnom_fr = 0;
		public double fi_Qvnom_fr = 0;
		public int fI_T_dis_Min_fr = 0;//IDEM flag calcul
		public double fI_Tdim_fr = 0;
		public double fI_P15 = 0;
		public double fI_Cir_Caux_fr = 0;
		public double fi_TetaR_ch = 0;
		public double fi_TetaD_ch = 0;
		public double fi_TetaR_fr = 0;
		public double fi_TetaD_fr = 0;
		public double fI_En_Requis_ch = 0;
		public double fI_En_Requis_fr = 0;
		public double fI_Pdis_perdu_ch = 0;
		public double fI_Pdis_recuperable_ch = 0;
		public double fI_Pdis_perdu_fr = 0;
		public double fI_Pdis_recuperable_fr = 0;
		public double fI_Pcirc_ch = 0;
		public double fI_Pcirc_fr = 0;

		#endregion

		#region Constructeur

		public NoyauReseauEauInter(THCEX.THCEX_Reseau_eau_INTER donnees, ThCExParametresReseauEauInter parametres)
		{
			_donnees = donnees;
			Parametres = parametres;
			// fI_T_dis_Min_fr is a 1-based row into Temp_distrib_fr, so it starts at 2 instead of
			// 0. m_Init leaves it untouched, and Clear puts it back to 2.
			fI_T_dis_Min_fr = 2;
		}

		#endregion
		#region Propriétés

		public ThCEx.Parametres.ThCExParametresReseauEauInter Parametres { get; set; }
		public ThCEx.Moteur.ThCExLienMoteur<double> TemperatureExterieure { get; set; }
		public ThCEx.Moteur.ThCExLienMoteur<int> FlagSaisonChauffe { get; set; }
		public ThCEx.Moteur.ThCExLienMoteur<int> FlagSaisonRefroidissement { get; set; }
		#endregion
		#region Méthodes
		/// <summary>
		/// Resets sizing inputs and demands before new values are written. fi_DeltaPnom_* must
		/// return to 0 here because m_Calcul_UL_* adds 10 to it.
		/// </summary>
		public void m_Init()
		{
			fi_PnXSurpXRatem_ch = 0;
			fi_DeltaPnom_ch = 0;
			fi_NBN = 0;
			fi_A_ch = 0;
			fi_UL_ch = 0;
			fi_Qvnom_ch = 0;
			fI_T_dis_Max_ch = 0;
			fi_PnXSurpXRatem_fr = 0;
			fi_DeltaPnom_fr = 0;
			fi_A_fr = 0;
			fi_UL_fr = 0;
			fi_Qvnom_fr = 0;
			fI_En_Requis_ch = 0;
			fI_En_Requis_fr = 0;
		}

		/// <summary>
		/// Clears demands and per-step outputs and sets all four supply and return temperatures to
		/// 20, which is the ambient reference used in the heating loss.
		/// </summary>
		public void m_INIT_Pas_En_Cours()
		{
			fI_En_Requis_ch = 0; fI_En_Requis_fr = 0;
			fI_Pdis_perdu_ch = 0; fI_Pdis_recuperable_ch = 0; fI_Pdis_perdu_fr = 0; fI_Pdis_recuperable_fr = 0;
			fI_Cir_Caux_fr = 0; fI_Cir_Caux_ch = 0; fi_TetaD_ch = 20; fi_TetaR_ch = 20; fi_TetaD_fr = 20; fi_TetaR_fr = 20;
		}

		/// <summary>
		/// Does nothing unless fi_A_ch exceeds 5000, leaving fi_UL_ch, fi_Coef_n_ch and fI_Pcirc_ch
		/// as they were. The heating loss method checks the same threshold, so it never reads them
		/// in that case.
		/// </summary>
		public void m_Calcul_UL_ch()
		{
			//Nouveau Coef D'isolation coef_arbitraire formula v26
			if (fi_A_ch > 5000)
			{
				//Coefficient de localisation n section 2.2.1.2
				if (fI_P50 == 0)
				{
					fi_Coef_n_ch = 0;
				}
				else
				{
					// fi_Coef_n_ch becomes the exponent divisor of the heating case 1 load curve.
					// A zero fI_P50 gives 0, which case 1 treats as having no curve.
					fi_Coef_n_ch = Tp50Xn / fI_P50;
				}

				double fi_i_Lt_ch;
				if (_donnees.Lt_ch == -1)
				{
					// A value of -1 selects a length derived from fi_NBN and fi_A_ch: with fi_NBN
					// 10 and fi_A_ch 6000, 5 × √(10 + 600) ≈ 123.5.
					fi_i_Lt_ch = 5 * Math.Pow(fi_NBN + fi_A_ch / fi_NBN, 0.5);
				}
				else
				{
					fi_i_Lt_ch = _donnees.Lt_ch;
				}

				// ClasseIsolant_ch and fI_T_dis_Max_ch are 1-based rows. The insulation row
				// supplies a constant plus a factor, and the factor multiplies
				// (fi_PnXSurpXRatem_ch × 5000 / fi_A_ch / column 0 of the temperature row) raised
				// to 0.4.
				double fi_K_ch = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ch - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_ch - 1, 1] * Math.Pow(fi_PnXSurpXRatem_ch * 5000 / fi_A_ch / NoyauConstantes.Temp_distrib_ch[fI_T_dis_Max_ch - 1, 0], 0.4);

				fi_UL_ch = fi_i_Lt_ch * fi_K_ch;

				// Each call adds 10 to the stored value, so the pressure difference used for the
				// circulator grows by 10 per call until m_Init resets it.
				fi_DeltaPnom_ch = 10 + fi_DeltaPnom_ch;

				// Circulator power reads the updated fi_DeltaPnom_ch, so it must be computed after
				// the addition.
				m_Calcul_PCirc_ch();
			}
		}

		public void m_Calcul_UL_fr()
		{//Nouveau Coef D'isolation coef_arbitraire formula v26
			// Same steps as heating, except that no coefficient n is derived and the K term uses
			// column 1 of Temp_distrib_fr instead of column 0.
			if (fi_A_fr > 5000)
			{
				double fi_i_Lt_fr;
				if (_donnees.Lt_fr == -1)
				{
					fi_i_Lt_fr = 5 * Math.Pow(fi_NBN + fi_A_fr / fi_NBN, 0.5);
				}
				else
				{
					fi_i_Lt_fr = _donnees.Lt_fr;
				}

				double fi_K_fr = NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_fr - 1, 0] + NoyauConstantes.ClasseIsolant[_donnees.ClasseIsolant_fr - 1, 1] * Math.Pow(fi_PnXSurpXRatem_fr * 5000 / fi_A_fr / NoyauConstantes.Temp_distrib_fr[fI_T_dis_Min_fr - 1, 1], 0.4);

				fi_UL_fr = fi_i_Lt_fr * fi_K_fr;

				fi_DeltaPnom_fr = 10 + fi_DeltaPnom_fr;

				m_Calcul_PCirc_fr();
			}
		}

		private void m_Calcul_PCirc_fr()
		{
			if (_donnees.Circulateur_presence_fr == 1)
			{
				if (_donnees.circulateur_puissance_fr == -1)
				{
					// A value of -1 requests a derived power with a floor of 30. fi_DeltaPnom_fr
					// 10 and fi_Qvnom_fr 1 give 64.4^0.676 ≈ 16.7, so 30 is kept, while 20 and 2
					// give 257.6^0.676 ≈ 42.6.
					fI_Pcirc_fr = Math.Max(30, Math.Pow(6.44 * (fi_DeltaPnom_fr * fi_Qvnom_fr), 0.676));
				}
				else
				{
					fI_Pcirc_fr = _donnees.circulateur_puissance_fr;
				}
			}
			else
			{
				fI_Pcirc_fr = 0;
			}
		}

		private void m_Calcul_PCirc_ch()
		{
			if (_donnees.Circulateur_presence_ch == 1)
			{
				if (_donnees.circulateur_puissance_ch == -1)
				{
					// Same formula and floor of 30 as the cooling circulator when
					// circulateur_puissance_ch is -1.
					fI_Pcirc_ch = Math.Max(30, Math.Pow(6.44 * (fi_DeltaPnom_ch * fi_Qvnom_ch), 0.676));
				}
				else
				{
					fI_Pcirc_ch = _donnees.circulateur_puissance_ch;
				}
			}
			else
			{
				fI_Pcirc_ch = 0;
			}
		}

		public void m_Calcul_Pertes_Distribution_fr()
		{		//amélioration des debut et fin de saison-----------------------------------------	
			// Computes only during a cooling-season step (flag 1) and above the size threshold.
			// Every other path zeroes the three outputs, so no value carries over from a previous
			// step.
			if (fi_A_fr > 5000 && FlagSaisonRefroidissement.ValeurAuPasDeTemps == 1)
			{

				// A speed above 1 with no cooling demand counts neither circulator use nor losses
				// for that step.
				if (_donnees.Circulateur_vitesse_fr > 1 && fI_En_Requis_fr == 0)
				{
					fI_Cir_Caux_fr = 0;
					fI_Pdis_perdu_fr = 0;
					fI_Pdis_recuperable_fr = 0;
				}//--------------------------------------------------------------------------
				else if (fi_Qvnom_fr > 0)
				{

					fi_TetaD_fr = NoyauConstantes.Temp_distrib_fr[fI_T_dis_Min_fr - 1, 0]; //On garde la temperature théorique.
					double fi_Qvnom_fr_temp = fi_Qvnom_fr;//001 en kWh - pas_de_temps en sec
					// The return temperature rises by demand over flow, with the flow floored at
					// 0.00001. If the table gives a supply of 7, a demand of 5 and a flow of 1
					// give a return of 12 and a mean of 9.5.
					fi_TetaR_fr = fi_TetaD_fr + fI_En_Requis_fr / Math.Max(0.00001, fi_Qvnom_fr_temp);
					double fi_Moy_Tc_fr = ((fi_TetaD_fr) + (fi_TetaR_fr)) / 2;//001 Pdistrib=(Tc-Tambiante)*Unl/1000 en kW

					if (25 > fi_Moy_Tc_fr)
					{//Table 2.1 T_R_Max_fr
						// A loss occurs only while the mean is below 25: with fi_UL_fr 200 and a
						// mean of 9.5, 200 × 15.5 / 1000 = 3.1. A mean of 25 or more gives no
						// loss, and nothing is ever recoverable in cooling.
						fI_Pdis_perdu_fr = fi_UL_fr * (25 - fi_Moy_Tc_fr) / 1000;
						fI_Pdis_recuperable_fr = 0;
					}
					else
					{
						fI_Pdis_perdu_fr = 0;
						fI_Pdis_recuperable_fr = 0;
					}

					// Speeds 0 and 2 count full circulator power and any other speed counts half,
					// divided by 1000 as the losses are.
					if (_donnees.Circulateur_vitesse_fr == 0 || _donnees.Circulateur_vitesse_fr == 2)
					{
						fI_Cir_Caux_fr = fI_Pcirc_fr / 1000;
					}
					else
					{
						fI_Cir_Caux_fr = fI_Pcirc_fr * 0.5 / 1000;
					}
				}
				else
				{
					fI_Cir_Caux_fr = 0;
					fI_Pdis_perdu_fr = 0;
					fI_Pdis_recuperable_fr = 0;
				}

			}
			else
			{
				fI_Cir_Caux_fr = 0;
				fI_Pdis_perdu_fr = 0;
				fI_Pdis_recuperable_fr = 0;
			}

			// This summer override runs after everything above and replaces its results, so it
			// must stay last.
			if (Parametres.Periode == PeriodeMeteo.Ete)
			{
				fI_Cir_Caux_fr = 0;
				fI_Pdis_perdu_fr = 0;
				fI_Pdis_recuperable_fr = 0;
			}

		}

		public void m_Calcul_Pertes_Distribution_ch()
		{
			//********* Calcul Pertes Distribution ***************
			if (fi_A_ch > 5000 && FlagSaisonChauffe.ValeurAuPasDeTemps == 1)
			{   // la debauche d'énergie à 50% est considéré comme égal à 0 (Ti ensuite)
				//amélioration des debut et fin de saison-----------------------------------------
				if (_donnees.Circulateur_vitesse_ch > 1 && fI_En_Requis_ch == 0)
				{
					fI_Cir_Caux_ch = 0;
					fI_Pdis_perdu_ch = 0;
					fI_Pdis_recuperable_ch = 0;
				}//--------------------------------------------------------------------------
				else
				{
					double fi_d_Moy_Tc_ch, fi_Cd, fi_Vd;
					double fi_d = 0;
					if (fi_Qvnom_ch > 0)
					{
						// Gestion_Dis_ch chooses how the supply and return temperatures follow
						// demand. For any value other than 1, 2 or 3, fi_d stays 0 and the
						// Math.Max below gives no loss, while circulator use is still counted.
						switch (_donnees.Gestion_Dis_ch)
						{
							case 1:
								// lam is 0 when fI_P50 or fi_Coef_n_ch is zero. In that case, the
								// mean excess over 20 falls back to fi_Cd, the drop demand /
								// (1.163 × flow).
								double lam = (fI_P50 == 0 || fi_Coef_n_ch == 0) ? 0 : 50 * Math.Pow((fI_En_Requis_ch) / fI_P50, 1 / fi_Coef_n_ch);
								fi_Cd = (fI_En_Requis_ch) / (1.163 * fi_Qvnom_ch);
								// When lam > 0, the excess is fi_Cd·e^x/(e^x − 1) with x =
								// fi_Cd/lam, which lies above fi_Cd for positive fi_Cd. Each
								// divisor is floored at 0.00001 so that a zero value cannot
								// divide.
								fi_d_Moy_Tc_ch = lam > 0 ? fi_Cd * Math.Exp(fi_Cd / Math.Max(0.00001, lam)) / Math.Max(0.00001, (Math.Exp(fi_Cd / Math.Max(0.00001, lam)) - 1)) : fi_Cd;//Remplace fi_Coef_Amortissement_Distrib V28
								//*************** Prise en compte des températures pour calcul de Uint distribution **************
								fi_TetaD_ch = 20 + fi_d_Moy_Tc_ch;
								fi_TetaR_ch = fi_TetaD_ch - fi_Cd;
								fi_Vd = fi_Qvnom_ch;
								fi_d = (fi_TetaD_ch + fi_TetaR_ch) / 2;
								break;
							case 2:
								//Impementation v32
								fi_TetaD_ch = Math.Max(20, NoyauConstantes.Temp_distrib_ch[fI_T_dis_Max_ch - 1, 3] - (NoyauConstantes.Temp_distrib_ch[fI_T_dis_Max_ch - 1, 3] - 20) * (TemperatureExterieure.ValeurDirecte - Parametres.TemperatureBaseChauffage) / (15 - Parametres.TemperatureBaseChauffage));
								fi_d_Moy_Tc_ch = fi_TetaD_ch - 20;
								fi_Vd = fi_Qvnom_ch;
								fi_TetaR_ch = fi_TetaD_ch - fI_En_Requis_ch / Math.Max(0.00001, fi_Vd);
								fi_d = (fi_TetaD_ch + fi_TetaR_ch) / 2;
								break;
							case 3:
								//Impementation v32
								fi_TetaD_ch = NoyauConstantes.Temp_distrib_ch[fI_T_dis_Max_ch - 1, 3];
								fi_d_Moy_Tc_ch = fi_TetaD_ch - 20;
								fi_Vd = fi_Qvnom_ch;
								fi_TetaR_ch = fi_TetaD_ch - fI_En_Requis_ch / Math.Max(0.00001, fi_Vd);
								fi_d = (fi_TetaD_ch + fi_TetaR_ch) / 2;
								break;
						}
						fI_Pdis_recuperable_ch = 0;

						//001 en kWh - pas_de_temps en sec
						//001 Pdistrib=(Tc-Tambiante)*Unl/1000 en kW V26
						fI_Pdis_perdu_ch = Math.Max(0,fi_UL_ch * ( fi_d - 20) / 1000); //2.3.3 de la 41_V32 
						if (_donnees.Circulateur_vitesse_ch == 0 || _donnees.Circulateur_vitesse_ch == 2)
						{
							fI_Cir_Caux_ch = fI_Pcirc_ch / 1000;
						}
						else
						{
							fI_Cir_Caux_ch = fI_Pcirc_ch * 0.5 / 1000;
						}
					}
					else
					{
						fI_Cir_Caux_ch = 0;
						fI_Pdis_perdu_ch = 0;
						fI_Pdis_recuperable_ch = 0;
					}
				}
			}
			else
			{
				fI_Cir_Caux_ch = 0;
				fI_Pdis_perdu_ch = 0;
				fI_Pdis_recuperable_ch = 0;
			}
			// Summer override, kept last as in the cooling method.
			if (Parametres.Periode == PeriodeMeteo.Ete)
			{
				fI_Cir_Caux_ch = 0;
				fI_Pdis_perdu_ch = 0;
				fI_Pdis_recuperable_ch = 0;
			}
		}

		/// <summary>
		/// Nettoie les variables fi_
		/// </summary>
		public void Clear()
		{
			// Zeroes every public field, then sets fI_T_dis_Min_fr back to 2 so the cooling table
			// row stays valid. _donnees and Parametres are kept.
			fI_Pdis_perdu_ch = 0; fI_Pdis_recuperable_ch = 0; fI_Pdis_perdu_fr = 0; fI_Pdis_recuperable_fr = 0;	fI_Pcirc_ch = 0; fI_Pcirc_fr = 0; fi_NBN = 0; fi_PnXSurpXRatem_ch = 0; fi_A_ch = 0; fi_UL_ch = 0; fi_DeltaPnom_ch = 0; fi_Qvnom_ch = 0; fI_T_dis_Max_ch = 0; fi_Coef_n_ch = 0; fI_P50 = 0; Tp50Xn = 0; fI_Cir_Caux_ch = 0; fi_PnXSurpXRatem_fr = 0; fi_A_fr = 0; fi_UL_fr = 0; fi_DeltaPnom_fr = 0; fi_Qvnom_fr = 0; fI_T_dis_Min_fr = 0; fI_Tdim_fr = 0; fI_P15 = 0; fI_Cir_Caux_fr = 0; fi_TetaR_ch = 0; fi_TetaD_ch = 0; fi_TetaR_fr = 0; fi_TetaD_fr = 0; fI_En_Requis_ch = 0; fI_En_Requis_fr=0;fI_T_dis_Min_fr = 2;
		}


		#endregion
	}
}
