/*
 * Solar storage calculation node over a shared THCEX_SOLAIRE_STOCKAGE. m_Init derives fT_RecGenBS,
 * fT_Faux and the linked pair fT_UA and fT_Cr, then fT_VS from them, and Clear zeroes those
 * results. The constructor and Clear preset fT_Faux to 0.9999999 when Faux is 1, but m_Init
 * assigns fT_Faux on every path, so that preset lasts only until m_Init runs.
 */
using System;

using THCEX;

namespace ThCEx.Noyau
{
    internal class NoyauSolaireStockage
    {
        private THCEX_SOLAIRE_STOCKAGE _donnees;

        public double fT_Faux;
        public double fT_RecGenBS;
        public double fT_UA;
        public double fT_Cr;
        public double fT_VS;
        public double fI_Qdwsa;
        public double fI_Qgw_part_appoint;

        public NoyauSolaireStockage(THCEX_SOLAIRE_STOCKAGE donnees)
        {
            _donnees = donnees;
            if (_donnees.Faux == 1)
            {
                fT_Faux = 0.9999999;
            }
        }

        public int usage { get { return _donnees.usage; } }
        public int Appoint_integre { get { return _donnees.Appoint_integre; } }
        public double Lsatot { get { return _donnees.Lsatot; } }
        public double Vn { get { return _donnees.Vn; } }
        public int Nb_identique { get { return _donnees.Nb_identique; } }
        public double Lsahvc { get { return _donnees.Lsahvc; } }

        public void m_Init()
		{
			if (_donnees.Ind_VC_HVC == 0)
			{
				fT_RecGenBS = 0.6;
			}
            else
            {
                fT_RecGenBS = 0;
            }

            // With Appoint_integre 1, Calcul_Faux 3 picks a fixed fraction by Type_stockage, 2
            // scales Vap against Vn, and any other code copies Faux; otherwise fT_Faux is 0.
            if (_donnees.Appoint_integre == 1)
            {
                if (_donnees.Calcul_Faux == 3)
                {
                    if (_donnees.Type_stockage == 0)
                    {
                        fT_Faux = 0.5;
                    }
                    else
                    {
                        fT_Faux = 2 / 3.0;
                    }
                }
                else if (_donnees.Calcul_Faux == 2)
                {
                    if (_donnees.Fonctionnement_appoint == 1)
                    {
                        // For example, Vap 100 and Vn 300 give 0.2 here and 0.3 in the branch
                        // below.
                        fT_Faux = 0.6 * _donnees.Vap / _donnees.Vn;
                    }
                    else 
                    {
                        fT_Faux = 0.9 * _donnees.Vap / _donnees.Vn;
                    }
                }
                else
                {
                    fT_Faux = _donnees.Faux;
                }
            }
            else
            {
                fT_Faux = 0;
            }

			// One of Cr and UA is the input and the other follows, keeping UA = Cr * Vn / 24; for
			// example, Cr 2 with Vn 240 gives UA 20.
			if (_donnees.UA_ou_Cr == 2)
			{
				fT_Cr = _donnees.Cr;
				fT_UA = fT_Cr * _donnees.Vn / 24;
			}
			else
			{
				fT_UA = _donnees.UA;
				fT_Cr = 24 * fT_UA / _donnees.Vn;
			}

			// The threshold is about 0.357 for Vn 240. Cr 0.3, Nb_identique 2 and fT_Faux 0.5 then
			// give fT_VS = 240 * 2 * 0.5 = 240, while any larger Cr gives 0.
			if (fT_Cr <= 4.2 * Math.Pow(_donnees.Vn, -0.45))
			{
				fT_VS = _donnees.Vn * _donnees.Nb_identique * (1 - fT_Faux);
			}
			else
			{
				fT_VS = 0;
			}
        }

        public void Clear()
        {
            fT_RecGenBS = 0;
            fT_VS = 0;
            fT_Faux = 0;
            fT_UA = 0;
            fT_Cr = 0;
            if (_donnees.Faux == 1)
            {
                fT_Faux = 0.9999999;
            }
        }
    }
}
