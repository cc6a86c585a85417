/*
 * Computes the figure Epv from the input data and the solar zone held in the parameters. m_Init
 * must run first to set the peak power, either from P0 or, when P0 is zero, from RS/1000 × S. mEpv
 * then uses the zone to look up a base value HHOR and a tilt/orientation factor, multiplies them
 * with the peak power, RP and 1000, and stores the result that I_Epv exposes.
 */
using System;
using THCEX;
using ThCEx.Parametres;

namespace ThCEx.Noyau
{
    internal class NoyauPV
    {
        private THCEX_PV _donnees;
        public int fT_cle_bat;
        /// <summary>
        /// Peak power set by m_Init; it stays zero until then or after Clear, which makes Epv zero.
        /// </summary>
        private double fi_P0;
        private double fi_Epv;

        private ThCExParametresPV Parametres { get; set; }

        public double I_Epv => fi_Epv;

        public NoyauPV(THCEX_PV donnees, ThCExParametresPV parametres)
        {
            _donnees = donnees;
            Parametres = parametres;
        }

        public void m_Init()
        {
            if (_donnees.P0 == 0)
            {
                fi_P0 = _donnees.RS / 1000 * _donnees.S;
            }
            else
            {
                fi_P0 = _donnees.P0;
            }
        }

        public void mEpv()
        {
            double FT, HHOR;
            // Example: zone PV1, inclinaison 30 and Orientation 3 give HHOR 1500 and FT 1.15, so
            // Ellum is 1725; with P0 3 and RP 0.8, Epv is 1725 × 3 × 0.8 × 1000 = 4,140,000.
            m_Search_PV(out HHOR, out FT);
            double Ellum = FT * HHOR;
            fi_Epv = Ellum * fi_P0 * _donnees.RP * 1000;
        }

        private void m_Search_PV(out double HHOR, out double FT)
        {
            double[,] Tableau;
            // Row 0, whose factors are all 1, is used for any inclination other than 30, 45, 60 or
            // 90.
            int INC = 0;
            if (_donnees.inclinaison == 30) INC = 1;
            if (_donnees.inclinaison == 45) INC = 2;
            if (_donnees.inclinaison == 60) INC = 3;
            if (_donnees.inclinaison == 90) INC = 4;

            // Each zone sets HHOR and a 5×5 factor table, with rows by inclination and columns by
            // orientation; every row is symmetric around its middle column.
            if (Parametres.ZoneSolaire == "PV1")
            {
                HHOR = 1500;
                Tableau = new double[,] {
                   {1, 1, 1, 1, 1, },
                   { 0.93, 1.09, 1.15, 1.09, 0.93, },
                   { 0.87, 1.06, 1.13, 1.06, 0.87, },
                   { 0.79, 0.99, 1.06, 0.99, 0.79, },
                   { 0.59, 0.74, 0.77, 0.74, 0.59, }, };

            }
            else if (Parametres.ZoneSolaire == "PV2")
            {
                HHOR = 1350;
                Tableau = new double[,] {
                    {1, 1, 1, 1, 1, },
                    { 0.93, 1.06, 1.10, 1.06, 0.93, },
                    { 0.87, 1.02, 1.08, 1.02, 0.87, },
                    { 0.79, 0.95, 1.00, 0.95, 0.79, },
                    { 0.60, 0.70, 0.71, 0.70, 0.60, }, };

            }
            else if (Parametres.ZoneSolaire == "PV3")
            {
                HHOR = 1250;
                Tableau = new double[,] {
                    {1, 1, 1, 1, 1, },
                    { 0.93, 1.07, 1.13, 1.07, 0.93, },
                    { 0.87, 1.05, 1.11, 1.05, 0.87, },
                    { 0.79, 0.98, 1.04, 0.98, 0.79, },
                    { 0.60, 0.73, 0.76, 0.73, 0.60, }, };

            }
            else if (Parametres.ZoneSolaire == "PV4")
            {
                HHOR = 1150;
                Tableau = new double[,] {
                    {1, 1, 1, 1, 1, },
                    { 0.93, 1.06, 1.11, 1.06, 0.93, },
                    { 0.87, 1.03, 1.09, 1.03, 0.87, },
                    { 0.79, 0.96, 1.02, 0.96, 0.79, },
                    { 0.60, 0.72, 0.74, 0.72, 0.60, }, };

            }
            else if (Parametres.ZoneSolaire == "PV5")
            {
                HHOR = 1050;
                Tableau = new double[,] {
                    {1, 1, 1, 1, 1, },
                    { 0.94, 1.06, 1.11, 1.06, 0.94, },
                    { 0.88, 1.03, 1.08, 1.03, 0.88, },
                    { 0.80, 0.96, 1.01, 0.96, 0.80, },
                    { 0.61, 0.72, 0.74, 0.72, 0.61, }, };

            }
            else
            {
                throw new Exception("La zone solaire " + Parametres.ZoneSolaire + " n'hexiste pas !");
            }



            // Orientation is 1-based and must be 1 to 5, or the array access throws.
            FT = Tableau[INC, _donnees.Orientation - 1];

        }

        /// <summary>
        /// Leaves the input data and parameters in place, so m_Init must run again before mEpv.
        /// </summary>
        public void Clear()
        {
            fT_cle_bat = 0;
            fi_P0 = 0;
            fi_Epv = 0;
        }


    }

}
