/*
 * Storage calculation node over a shared THCEX_STOCKAGE_ECS. m_Init settles the private
 * coefficient fT_Cr and, on request, fT_Ce; m_Pertes_brutes_pertes_recuperables_an then turns them
 * into fT_Qgw_an and the fI_ totals. m_Init must run first, because only m_Init sets fT_Cr. Clear
 * and m_INITIALISE_STOCKAGE_ECS_Pas_En_Cours zero the results between runs.
 */
using System;

using THCEX;

namespace ThCEx.Noyau
{
    internal class NoyauStockageECS
    {
        private THCEX_STOCKAGE_ECS _donnees;

        public double fT_Ce;
        public double fT_RrecGen;
        private double fT_Cr;
        public double fT_Pn;
        public double fT_Qgw_an;
        public int[,] fT_Duree_Hebdo_ecs_z;
        public double fI_Qgw_an;
        public double fI_Qgw_rec_an;
        public double fi_Qgw_recupere_an;

        public int Type_stockage { get { return _donnees.Type_stockage; } }

        public NoyauStockageECS(THCEX_STOCKAGE_ECS donnees)
        {
            _donnees = donnees;
        }

        public void m_Pertes_brutes_pertes_recuperables_an(int T_duree_vac)
        {
            // The three BALLON types and PREPARATEUR_ECS scale Vs by fT_Cr, and the exchanger
            // types use fT_Ce; any other Type_stockage keeps fT_Qgw_an from the previous call.
            // Example: Vs 100, fT_Cr 1 and T_duree_vac 760 give 100 * 1 * 45 / 24 * 8000 / 1000 =
            // 1500.
            switch (_donnees.Type_stockage)
            {
                case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_AMELIOREE:
                case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_STANDARD:
                case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_HAUTE_PERFORMANCE:
                    fT_Qgw_an = _donnees.Vs * fT_Cr * 45 / 24.0 * (8760 - T_duree_vac) / 1000.0;
                    break;
                case (int)THCEX_Type_Stockage_ECS.Tstock_PREPARATEUR_ECS:
                    fT_Qgw_an = _donnees.Vs * fT_Cr * 45 / 24.0 * (8760 - T_duree_vac) / 1000.0;
                    break;
                case (int)THCEX_Type_Stockage_ECS.Tstock_ECHANGEUR_INSTANTANE:
                case (int)THCEX_Type_Stockage_ECS.Tstock_ECHANGEUR_SEMI_INSTANTANE:
                    fT_Qgw_an = fT_Ce * (8760 - T_duree_vac) / 1000.0;
                    break;
            }
            // Continuing the example with Nb_identique 2 and fT_RrecGen 0.5 gives 3000, then 1500,
            // then 1500 * 0.8 / 8000 = 0.15. A T_duree_vac of 8760 makes the divisor zero, so
            // double arithmetic yields Infinity or NaN instead of throwing.
            fI_Qgw_an = fT_Qgw_an * _donnees.Nb_identique;
            fI_Qgw_rec_an = fI_Qgw_an * fT_RrecGen;
            fi_Qgw_recupere_an = (fI_Qgw_rec_an * 0.8) / (8760 - T_duree_vac);
        }

        public void m_INITIALISE_STOCKAGE_ECS_Pas_En_Cours()
        {
            fI_Qgw_an = 0;
            fI_Qgw_rec_an = 0;
        }

        public void m_Init()
		{
            fI_Qgw_an = 0;
            fI_Qgw_rec_an = 0;	

            // A Cr of -1 asks for a default computed from Vs by type. The exchanger types have no
            // case and keep the previous fT_Cr. For example, the AMELIOREE formula with Vs 100
            // gives 1000 * 1.979 / 4500, about 0.44.
            if (_donnees.Cr == -1)
            {
                switch (_donnees.Type_stockage)
                {
                    case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_AMELIOREE:
                        fT_Cr = 0.939 + (0.0104 * _donnees.Vs);
                        fT_Cr = 1000 * (fT_Cr / (45 * _donnees.Vs));
                        break;
                    case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_STANDARD:
                        fT_Cr = 0.224 + 0.0663 * Math.Pow(_donnees.Vs, (2 / 3.0));
                        fT_Cr = 1000 * (fT_Cr / (45 * _donnees.Vs));
                        break;
                    case (int)THCEX_Type_Stockage_ECS.Tstock_BALLON_Classe_ErP_ISOLATION_HAUTE_PERFORMANCE:
                        fT_Cr = 0.1474 + 0.0719 * Math.Pow(_donnees.Vs, (2 / 3.0));
                        fT_Cr = 1000 * (fT_Cr / (45 * _donnees.Vs));
                        break;
                    case (int)THCEX_Type_Stockage_ECS.Tstock_PREPARATEUR_ECS:
                        fT_Cr = 4.2 * Math.Pow(_donnees.Vs, -0.45);
                        break;
                }
            }
            else
            {
                fT_Cr = _donnees.Cr;
            }

            // fT_Ce is a public field, so this formula runs only when a caller has set it to -1
            // beforehand; Clear leaves it at 0, which skips it. fT_Pn must also be set first. For
            // example, Vs 8 and fT_Pn 10 give 9 * 4 + 170 = 206 for INSTANTANE.
            if (fT_Ce == -1)
            {
                switch (_donnees.Type_stockage)
                {
                    case (int)THCEX_Type_Stockage_ECS.Tstock_ECHANGEUR_INSTANTANE:
                        fT_Ce = 9 * Math.Pow(_donnees.Vs, (2 / 3.0)) + 0.017 * fT_Pn * 1000;
                        break;
                    case (int)THCEX_Type_Stockage_ECS.Tstock_ECHANGEUR_SEMI_INSTANTANE:
                        fT_Ce = 11 * Math.Pow(_donnees.Vs, (2 / 3.0)) + 0.015 * fT_Pn * 1000;
                        break;
                }
            }
        }

        public void Clear()
        {
            fT_Ce = 0;
            fT_RrecGen = 0;
            fT_Pn = 0;
            fT_Cr = 0;
            fT_Qgw_an = 0;
            fI_Qgw_an = 0;
            fI_Qgw_rec_an = 0;
        }
    }
}
