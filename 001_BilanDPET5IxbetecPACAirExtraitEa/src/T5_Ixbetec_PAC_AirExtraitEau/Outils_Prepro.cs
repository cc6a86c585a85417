/*
 * Builds, for one generator, a COP matrix and a full-load absorbed-power matrix over a fixed grid
 * of upstream and downstream temperatures, each starting from a single pivot value. Each of the
 * four static methods replaces the caller's temperature arrays and both matrices through its ref
 * parameters. It places the power pivot and a status-adjusted COP pivot in one cell, fills that
 * cell's column by fixed coefficients, then fills every row from that column, and last multiplies
 * every power cell by 1000. The steps must run in that order, since each fill reads cells written
 * by the one before. The methods share no state, and a zero pivot makes any of them throw.
 */
using System;
using System.Linq;
using T5_Ixbetec_PAC_AirExtrait_Eau;

namespace T5_Ixbetec_PAC_AirExtraitEau
{
    static class Outils_Prepro
    {
        /// <summary>
        /// Fills a 5×5 grid indexed [downstream row, upstream column] from a pivot at row 1, column
        /// 3. Column 3 is filled as a chain where some rows are multiples of the row before them,
        /// and each row's columns 0, 1, 2 and 4 are then multiples of its own column 3. Name
        /// appears only in the exception messages.
        /// </summary>
        public static void Create_Matrices_Pac_air_extrait_eau_Ch(string Name, E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot, 
            double Val_Pabs, // Puissance_Absorbee_Pleine_Charge_(à_Tamont_=_7°_et_Taval_=_35°),en_KW
            double Val_Cop,       //.Coefficient_de_Performance_(à_Tamont_=_7°_et_Taval_=_35°)
            double COP_util_max, // Valeur maxi de COP utilisable dans le cas d'un COP déclaré
            double[,] Pabs, double[,] Performance, double[,] COR, ref double[] Val_Temp_Amont, ref double[] Val_Temp_Aval, ref double[,] Matrice_Performances, ref double[,] Matrice_Puissance_Absorbee_Pleine_Charge, int lChoix_Temps_Aval, int lChoix_Temps_Amont)
        {
            //Les Coefficients permettant de faire les extrapolations
            double Perte_Temp_amont_Tamont10_7 = 0.8;
            // With the line above and the next two, these are the COP ratios down column 3: 1.1
            // gives row 0 from row 1, and the three 0.8 values give row 2 from row 1, row 3 from
            // row 2 and row 4 from row 3.
            double Perte_Temp_amont_Tamont_4 = 0.8;
            double Perte_Temp_amont_Tamont15_10 = 1.1;
            double Perte_Temp_amont_Tamont20_15 = 0.8;
            // This line and the next three feed the power column chain: 0.9 gives row 2 from row
            // 1, 0.915 row 3 from row 2, 1.09 row 0 from row 1 and 0.91 row 4 from row 3.
            double Perte_Temp_amont_Tamont25_20 = 0.9;
            double Perte_Temp_amont_Tamont30_25 = 0.915;
            double Gain_Pabs_Temp_amont_Tamont_7_10 = 1.09;
            double Gain_Pabs_Temp_amont_Tamont_7_4 = 0.91;

            // Row-fill ratios for the COP matrix: in every row, columns 0, 1 and 2 become these
            // fractions of that row's column-3 value.
            double Gain_COP_Temp_amont_Tamont_pas_10_7 = 0.8; // COP_Tajt10=COP_Tajt7*0.8
            double Gain_COP_Temp_amont_Tamont_pas_10_4 = 0.84; // COP_Tajt10=COP_Tajt7*0.84
            double Gain_COP_Temp_amont_Tamont_pas_10_1 = 0.86; // COP_Tajt10=COP_Tajt7*0.86

            // The first ratio, 1, copies column 3 into column 4 of the COP matrix; the other four
            // scale the power matrix's column 3 into its columns 0, 1, 2 and 4, whatever their
            // comments say.
            double Val_Temp_Amont_0 = 1; // Correction Gain pour T_Aval 35 SUR COP_Tajt0=COP_Tajt7*1
            double Val_Temp_Amont_3 = 0.67; // Correction Gain pour T_Aval 35 , COP_Tajt0=COP_Tajt7*0.67
            double Val_Temp_Amont_4 = 0.78; // Correction Gain pour T_Aval 35',COP_Tajt0=COP_Tajt7*0.78
            double Val_Temp_Amont_1625 = 0.89; // Correction Gain pour T_Aval 35 , COP_Tajt15=COP_Tajt7*0.89
            double Val_Temp_Amont_3025 = 1.11; // Correction Gain pour T_Aval 35 , COP_Tajt30=COP_Tajt7*1.11

            // Calcul Val_Temp_Amont[nCRPT]
            Val_Temp_Amont = new double[5] { 5, 10, 15, 20, 25 };
            // Calcul Val_Temp_Aval[nCRPT]
            Val_Temp_Aval = new double[5] { 23.5, 32.5, 42.5, 51, 60 };

            // Allocation dimensions des Matrices
            int lNb_Val_Temp_Amont = Val_Temp_Amont.Length;
            // Both matrices take their shape from the two grids just built, rows for downstream
            // and columns for upstream; the fixed indices used below, up to 4 in each dimension,
            // must stay inside these bounds. New arrays start at 0, which the == 0 guards below
            // use to tell an empty cell from a filled one.
            int lNb_Val_Temp_Aval = Val_Temp_Aval.Length;
            Matrice_Performances = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];
            Matrice_Puissance_Absorbee_Pleine_Charge = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];

            // Saisie des valeurs Pivot connues
            int lChoix_Aval_35 = 1;
            // Row 1, column 3 holds both pivots; every other cell is derived from it, either along
            // column 3 or across its own row.
            int lChoix_Amont_10 = 3;

            // Puissance absorbee....
            if (Val_Pabs != 0.0)
            {
                // Only an exact 0 is rejected: a negative or NaN power passes and, since every
                // ratio below is positive, reaches every cell of the power matrix with the same
                // sign or as NaN.
                Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_35, lChoix_Amont_10] = Val_Pabs; // à mettre en [W] à la fin
            }
            else
            {
                // The power check comes first, so if both pivots are 0 this message is the one
                // raised; by then the caller's ref variables already hold the new grids and the
                // zero-filled matrices assigned above.
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des puissances absorbées à pleine charge est nulle");
            }

            // Performances.....
            if (Val_Cop == 0)
            {
                // Same exact-zero test for the COP; a NaN COP passes, since NaN == 0 is false.
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des performances est nulle");
            }
            else
            {
                // The status sets how much of the given COP is kept: certified as is, justified at
                // 90 %, declared at 80 % capped by COP_util_max, so a declared 4.0 with a cap of
                // 3.0 gives min(3.2, 3.0) = 3.0. A status matching none of the cases leaves the
                // pivot at 0, and every COP derived from it is then 0.
                switch (Statut_Val_Pivot)
                {
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Val_Cop;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee: // Cas Valeur Justifiée
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Val_Cop * 0.9;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Math.Min(0.8 * Val_Cop, COP_util_max);
                        break;
                }
            }

            // Extrapolation des données par rapport à la température amont
            // Performances
            if (Matrice_Performances[0, lChoix_Amont_10] == 0) Matrice_Performances[0, lChoix_Amont_10] = Matrice_Performances[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont15_10;
            // Row 3 reads row 2 and row 4 reads row 3, so this line and the next two must keep
            // this order. With a COP pivot of 4, row 0 (set above) is 4.4, row 2 is 3.2, row 3 is
            // 2.56 and row 4 is 2.048.
            if (Matrice_Performances[2, lChoix_Amont_10] == 0) Matrice_Performances[2, lChoix_Amont_10] = Matrice_Performances[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont10_7;
            if (Matrice_Performances[3, lChoix_Amont_10] == 0) Matrice_Performances[3, lChoix_Amont_10] = Matrice_Performances[2, lChoix_Amont_10] * Perte_Temp_amont_Tamont_4;
            if (Matrice_Performances[4, lChoix_Amont_10] == 0) Matrice_Performances[4, lChoix_Amont_10] = Matrice_Performances[3, lChoix_Amont_10] * Perte_Temp_amont_Tamont20_15;

            // Extrapolation des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // Runs only after column 3 is complete, since every row reads its own column 3,
                // which this loop never rewrites. For pivot row 1 at COP 4, columns 0, 1 and 2
                // become 3.2, 3.36 and 3.44.
                if (Matrice_Performances[nCRPT, 0] == 0) Matrice_Performances[nCRPT, 0] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_7;
                if (Matrice_Performances[nCRPT, 1] == 0) Matrice_Performances[nCRPT, 1] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_4;
                if (Matrice_Performances[nCRPT, 2] == 0) Matrice_Performances[nCRPT, 2] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_1;
                // The ratio here is 1, so column 4 equals column 3 in every row.
                if (Matrice_Performances[nCRPT, 4] == 0) Matrice_Performances[nCRPT, 4] = Matrice_Performances[nCRPT, 3] * Val_Temp_Amont_0;
            }

            // A concurrence de la température aval 35, extrapolation aussi
            // Puissances
            if (Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_10] * Gain_Pabs_Temp_amont_Tamont_7_10;
            // Same chain shape as the COP column: row 3 reads row 2 and row 4 reads row 3. With a
            // pivot of 2 kW, row 0 (set above) is 2.18, row 2 is 1.8, row 3 is 1.647 and row 4
            // about 1.499.
            if (Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont25_20;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] * Perte_Temp_amont_Tamont30_25;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[4, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[4, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] * Gain_Pabs_Temp_amont_Tamont_7_4;

            // Extrapolation aussi des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // Each row's columns 0, 1, 2 and 4 scale its column 3 by 0.67, 0.78, 0.89 and
                // 1.11; for the pivot row at 2 kW that gives 1.34, 1.56, 1.78 and 2.22, still in
                // kW until the loop below.
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_3;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_4;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_1625;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_3025;
            }
            // Converts every power cell from kW to W once all fills are done; placed any earlier,
            // cells filled afterwards would stay in kW. The COP matrix is a ratio and is not
            // scaled. For example, 2.22 becomes 2220.
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                for (int nCRPT1 = 0; nCRPT1 < lNb_Val_Temp_Amont; nCRPT1++)
                {
                    Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] * 1000; // en W absorbés
                }
            }
        }
        /// <summary>
        /// Same pivot-and-fill scheme on a 7×6 grid (7 downstream rows, 6 upstream columns) with
        /// the pivot at row 4, column 3. Unlike the chained fill above, every column-3 cell here is
        /// a direct multiple of the pivot, so those lines do not depend on one another, though all
        /// must run before the row loops.
        /// </summary>
        internal static void Create_Matrices_Pac_air_extrait_eau_Ecs(string Name, E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot,
            double Val_Pabs,
            double Val_Cop,
            double COP_util_max, // Valeur maxi de COP utilisable dans le cas d'un COP déclaré
            double[,] Pabs, double[,] lCop, double[,] lCor, ref double[] Val_Temp_Amont, ref double[] Val_Temp_Aval, ref double[,] Matrice_Performances, ref double[,] Matrice_Puissance_Absorbee_Pleine_Charge, int p2, int p3)
        {
            // COP ratios applied to the pivot to fill column 3: 1.8, 1.6, 1.4 and 1.2 give rows 0
            // to 3, then 0.8 and 0.6 give rows 5 and 6.
            double Gain_COP_Temp_amont_Tamont12_7 = 1.2;
            double Gain_COP_Temp_amont_Tamont14_7 = 1.4;
            double Perte_Temp_amont_Tamont8_7 = 0.8;
            double Gain_COP_Temp_amont_Tamont16_7 = 1.6;
            double Perte_Temp_amont_Tamont6_7 = 0.6;
            double Gain_COP_Temp_amont_Tamont18_7 = 1.8;

            // Power ratios applied to the pivot for column 3: 1.4, 1.3, 1.2 and 1.1 give rows 0 to
            // 3, then 0.9 and 0.8 give rows 5 and 6.
            double Gain_Pabs_Temp_amont_Tamont12_10 = 1.1;
            double Gain_Pabs_Temp_amont_Tamont12_15 = 1.2;
            double Perte_P_abs_Temp_amont_Tamont10 = 0.9;
            double Gain_Pabs_Temp_amont_Tamont15 = 1.3;
            double Perte_Pabs_Temp_amont_Tamont8_7 = 0.8;
            double Gain_Pabs_Temp_amont_Tamont14 = 1.4;

            // In the COP row loop these three give columns 0, 1 and 2 of each row from its column
            // 3.
            double Perte_Temp_amont_Tamont7 = 0.8; // COP/COP_Tamont_7 = 0.8 pour température aval = 7
            double Perte_Temp_amont_Tamont11 = 0.84; // COP/COP_Tamont_7 = 0.84 pour température aval = 11
            double Perte_Temp_amont_Tamont13 = 0.86; // COP/COP_Tamont_7 = 0.86 pour température aval = 13

            // The two ratios of 1 copy column 3 into COP columns 4 and 5; the five after them
            // scale power column 3 into columns 0, 1, 2, 4 and 5.
            double Val_Temp_Amont_0 = 1;	// Gain COP ap Tamont = 0/ COP ap Tamont = 7
            double Val_Temp_Amont_1 = 1;
            double Val_Temp_Amont_3 = 0.67;
            double Val_Temp_Amont_4 = 0.78;
            double Val_Temp_Amont_16 = 0.89;	// Gain COP ap Tamont = 16 /COP ap Tamont = 7
            double Val_Temp_Amont_305 = 1.11;	// Gain COP ap Tamont = 30.5 /COP ap Tamont = 7
            double Val_Temp_Amont_41 = 1.22;	// Gain COP ap Tamont = 41 /COP ap Tamont = 7

            // Calcul Val_Temp_Amont[nCRPT]
            Val_Temp_Amont = new double[6] { 5, 10, 15, 20, 25, 30 };

            // Calcul Val_Temp_Aval[nCRPT]

            Val_Temp_Aval = new double[7] { 5, 15, 25, 35, 45, 55, 65 };

            // Allocation dimensions des Matrices
            int lNb_Val_Temp_Amont = Val_Temp_Amont.Length;
            // Seven rows by six columns; the pivot and the row fills below write up to row 6 and
            // column 5, which these sizes must keep in range.
            int lNb_Val_Temp_Aval = Val_Temp_Aval.Length;
            Matrice_Performances = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];
            Matrice_Puissance_Absorbee_Pleine_Charge = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];

            // Saisie des valeurs Pivot connues
            int lChoix_Aval_45 = 4;
            // Row 4, column 3 holds both pivots; here every other column-3 cell is computed
            // straight from this cell.
            int lChoix_Amont_7 = 3;

            // Puissance absorbee....
            if (Val_Pabs != 0.0)
            {
                // As in the method above, only an exact 0 is rejected, and a throw leaves the
                // caller holding the new grids and zeroed matrices.
                Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] = Val_Pabs; // à mettre en [W] à la fin
            }
            else
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des puissances absorbées à pleine charge est nulle");
            }

            // Performances.....
            if (Val_Cop == 0)
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des performances est nulle");
            }
            else
            {
                // Same status rule as above; a justified COP of 3.0, for instance, is stored as
                // 2.7.
                switch (Statut_Val_Pivot)
                {
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Val_Cop;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee: // Cas Valeur Justifiée
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Val_Cop * 0.9;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Math.Min(0.8 * Val_Cop, COP_util_max);
                        break;
                }
            }
            // Extrapolation des données par rapport à la température amont
            // Performances
            if (Matrice_Performances[0, lChoix_Amont_7] == 0) Matrice_Performances[0, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont18_7;
            // With a COP pivot of 3, column 3 reads 5.4, 4.8, 4.2, 3.6, 3, 2.4 and 1.8 from row 0
            // to row 6; row 4 is the pivot itself and none of these lines touch it.
            if (Matrice_Performances[1, lChoix_Amont_7] == 0) Matrice_Performances[1, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont16_7;
            if (Matrice_Performances[2, lChoix_Amont_7] == 0) Matrice_Performances[2, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont14_7;
            if (Matrice_Performances[3, lChoix_Amont_7] == 0) Matrice_Performances[3, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont12_7;
            if (Matrice_Performances[5, lChoix_Amont_7] == 0) Matrice_Performances[5, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Perte_Temp_amont_Tamont8_7;
            if (Matrice_Performances[6, lChoix_Amont_7] == 0) Matrice_Performances[6, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Perte_Temp_amont_Tamont6_7;
            // Extrapolation des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // Each row's columns 0, 1 and 2 are 0.8, 0.84 and 0.86 of its column 3, while
                // columns 4 and 5 copy it; row 0 at 5.4 gives 4.32, 4.536, 4.644, then 5.4 twice.
                if (Matrice_Performances[nCRPT, 0] == 0) Matrice_Performances[nCRPT, 0] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Perte_Temp_amont_Tamont7;
                if (Matrice_Performances[nCRPT, 1] == 0) Matrice_Performances[nCRPT, 1] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Perte_Temp_amont_Tamont11;
                if (Matrice_Performances[nCRPT, 2] == 0) Matrice_Performances[nCRPT, 2] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Perte_Temp_amont_Tamont13;
                if (Matrice_Performances[nCRPT, 4] == 0) Matrice_Performances[nCRPT, 4] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_0;
                if (Matrice_Performances[nCRPT, 5] == 0) Matrice_Performances[nCRPT, 5] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_1;
            }
            // A concurrence de la température aval 45, exytrapolation aussi
            // Puissances
            if (Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont14;
            // With the line above, a power pivot of 2 kW makes column 3 read 2.8, 2.6, 2.4, 2.2,
            // 2, 1.8 and 1.6 from row 0 to row 6.
            if (Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont15;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont12_15;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont12_10;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[5, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[5, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Perte_P_abs_Temp_amont_Tamont10;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[6, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[6, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Perte_Pabs_Temp_amont_Tamont8_7;
            // Extrapolation aussi des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // For the pivot row at 2 kW, columns 0, 1, 2, 4 and 5 become 1.34, 1.56, 1.78,
                // 2.22 and 2.44.
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_3;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_4;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_16;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_305;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Val_Temp_Amont_41;
            }

            // kW to W over all 42 cells, after every fill; 2.44 becomes 2440.
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                for (int nCRPT1 = 0; nCRPT1 < lNb_Val_Temp_Amont; nCRPT1++)
                {
                    Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] * 1000; // en W absorbés
                }
            }
        }
        /// <summary>
        /// Same chained fill as the first method, with the pivot again at row 1, column 3, on a 5×6
        /// grid whose upstream axis has six points. Each row therefore has two columns after column
        /// 3 (4 and 5) instead of one. The column-3 chains use the same ratios as the first method;
        /// only the row ratios differ.
        /// </summary>
        internal static void Create_Matrices_Pac_Air_Melange_Eaur_Ch(string Name, E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot, double Val_Pabs,
            double Val_Cop,
            double COP_util_max, // Valeur maxi de COP utilisable dans le cas d'un COP déclaré
            double[,] Pabs, double[,] Performance, double[,] COR, ref double[] Val_Temp_Amont, ref double[] Val_Temp_Aval, ref double[,] Matrice_Performances, ref double[,] Matrice_Puissance_Absorbee_Pleine_Charge, int lChoix_Temps_Aval, int lChoix_Temps_Amont)
        {
            //Les Coefficients permettant de faire les extrapolations
            double Perte_Temp_amont_Tamont10_7 = 0.8;
            // With the line above and the next two, these are the COP column-3 chain ratios: 1.1
            // for row 0, and 0.8 for rows 2, 3 and 4, each from the row before.
            double Perte_Temp_amont_Tamont_10_4 = 0.8;
            double Perte_Temp_amont_Tamont15_10 = 1.1;
            double Perte_Temp_amont_Tamont20_15 = 0.8;
            // This line and the next three feed the power column chain, with the same values and
            // the same read order as in the first method.
            double Perte_Temp_amont_Tamont25_20 = 0.9;
            double Perte_Temp_amont_Tamont30_25 = 0.915;
            double Gain_Pabs_Temp_amont_Tamont_7_10 = 1.09;
            double Gain_Pabs_Temp_amont_Tamont_7_4 = 0.91;

            // COP row ratios that now lie both below and above 1: columns 0, 1 and 2 fall under
            // column 3, and columns 4 and 5 rise over it.
            double Gain_COP_Temp_amont_Tamont_pas_10_7 = 0.9; // COP_Tajt10=COP_Tajt7*0.9
            double Gain_COP_Temp_amont_Tamont_pas_10_4 = 0.93; // COP_Tajt10=COP_Tajt7*0.93
            double Gain_COP_Temp_amont_Tamont_pas_10_1 = 0.97; // COP_Tajt10=COP_Tajt7*0.97
            double Gain_COP_Temp_amont_Tamont_pas_10_3 = 1.03; // COP_Tajt10=COP_Tajt7*1.03
            double Gain_COP_Temp_amont_Tamont_pas_10_0 = 1.06; // COP_Tajt10=COP_Tajt7*1.06

            // Applied to the power matrix, not the COP one, for columns 0, 1, 2, 4 and 5 in that
            // order.
            double Val_Temp_Amont_0 = 0.3; // Correction Gain pour T_Aval 35 , COP_Tajt0=COP_Tajt7*0.3
            double Val_Temp_Amont_3 = 0.53; // Correction Gain pour T_Aval 35 , COP_Tajt3=COP_Tajt7*0.53
            double Val_Temp_Amont_4 = 0.77; // Correction Gain pour T_Aval 35',COP_Tajt4=COP_Tajt7*0.77
            double Val_Temp_Amont_1625 = 1.22; // Correction Gain pour T_Aval 35 , COP_Tajt15=COP_Tajt7*1.22
            double Val_Temp_Amont_3025 = 1.44; // Correction Gain pour T_Aval 35 , COP_Tajt30=COP_Tajt7*1.44

            // Calcul Val_Temp_Amont[nCRPT]

            Val_Temp_Amont = new double[6] { 0, 5, 10, 15, 20, 25 };

            // Calcul Val_Temp_Aval[nCRPT]

            Val_Temp_Aval = new double[5] { 23.5, 32.5, 42.5, 51, 60 };

            // Allocation dimensions des Matrices
            int lNb_Val_Temp_Amont = Val_Temp_Amont.Length;
            // Five rows by six columns; the row loops write up to column 5.
            int lNb_Val_Temp_Aval = Val_Temp_Aval.Length;
            Matrice_Performances = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];
            Matrice_Puissance_Absorbee_Pleine_Charge = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];

            // Saisie des valeurs Pivot connues
            int lChoix_Aval_35 = 1;
            // Pivot cell at row 1, column 3, as in the first method.
            int lChoix_Amont_10 = 3;

            // Puissance absorbee....
            if (Val_Pabs != 0.0)
            {
                Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_35, lChoix_Amont_10] = Val_Pabs; // à mettre en [W] à la fin
            }
            else
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des puissances absorbées à pleine charge est nulle");
            }

            // Performances.....
            if (Val_Cop == 0)
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des performances est nulle");
            }
            else
            {
                // As a declared example, a COP of 5 with a cap of 3.5 is stored as min(4.0, 3.5) =
                // 3.5.
                switch (Statut_Val_Pivot)
                {
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Val_Cop;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee: // Cas Valeur Justifiée
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Val_Cop * 0.9;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                        Matrice_Performances[lChoix_Aval_35, lChoix_Amont_10] = Math.Min(0.8 * Val_Cop, COP_util_max);
                        break;
                }
            }
            // Extrapolation des données par rapport à la température amont
            // Performances
            if (Matrice_Performances[0, lChoix_Amont_10] == 0) Matrice_Performances[0, lChoix_Amont_10] = Matrice_Performances[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont15_10;
            // Row 3 reads row 2 and row 4 reads row 3, so the order matters; with a pivot of 4 the
            // column reads 4.4, 4, 3.2, 2.56 and 2.048 from row 0 to row 4.
            if (Matrice_Performances[2, lChoix_Amont_10] == 0) Matrice_Performances[2, lChoix_Amont_10] = Matrice_Performances[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont10_7;
            if (Matrice_Performances[3, lChoix_Amont_10] == 0) Matrice_Performances[3, lChoix_Amont_10] = Matrice_Performances[2, lChoix_Amont_10] * Perte_Temp_amont_Tamont_10_4;
            if (Matrice_Performances[4, lChoix_Amont_10] == 0) Matrice_Performances[4, lChoix_Amont_10] = Matrice_Performances[3, lChoix_Amont_10] * Perte_Temp_amont_Tamont20_15;

            // Extrapolation des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // For the pivot row at COP 4, columns 0 to 5 become 3.6, 3.72, 3.88, 4, 4.12 and
                // 4.24.
                if (Matrice_Performances[nCRPT, 0] == 0) Matrice_Performances[nCRPT, 0] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_7;
                if (Matrice_Performances[nCRPT, 1] == 0) Matrice_Performances[nCRPT, 1] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_4;
                if (Matrice_Performances[nCRPT, 2] == 0) Matrice_Performances[nCRPT, 2] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_1;
                if (Matrice_Performances[nCRPT, 4] == 0) Matrice_Performances[nCRPT, 4] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_3;
                if (Matrice_Performances[nCRPT, 5] == 0) Matrice_Performances[nCRPT, 5] = Matrice_Performances[nCRPT, lChoix_Amont_10] * Gain_COP_Temp_amont_Tamont_pas_10_0;
            }

            // A concurrence de la température aval 35, extrapolation aussi
            // Puissances
            if (Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_10] * Gain_Pabs_Temp_amont_Tamont_7_10;
            // With 2 kW at the pivot, the power column reads 2.18, 2, 1.8, 1.647 and about 1.499
            // from row 0 to row 4.
            if (Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_10] * Perte_Temp_amont_Tamont25_20;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_10] * Perte_Temp_amont_Tamont30_25;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[4, lChoix_Amont_10] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[4, lChoix_Amont_10] = Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_10] * Gain_Pabs_Temp_amont_Tamont_7_4;

            // Extrapolation aussi des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // For the pivot row at 2 kW, columns 0, 1, 2, 4 and 5 become 0.6, 1.06, 1.54, 2.44
                // and 2.88, before the conversion below.
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_0;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_3;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_4;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_1625;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_10] * Val_Temp_Amont_3025;
            }
            // Converts to W after all fills; 2.88 kW becomes 2880.
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                for (int nCRPT1 = 0; nCRPT1 < lNb_Val_Temp_Amont; nCRPT1++)
                {
                    Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] * 1000; // en W absorbés
                }
            }
        }
        /// <summary>
        /// Same direct-from-pivot fill as the second method, with the pivot at row 4, column 3, on
        /// a full 7×7 grid whose upstream axis has seven points. Each row then fills columns 0 to 2
        /// and 4 to 6 from its column 3.
        /// </summary>
        internal static void Create_Matrices_Pac_air_melange_eau_Ecs(string Name, E_Valeur_Certifie_Justifiee_Declaree Statut_Val_Pivot, double Val_Pabs,
            double Val_Cop,
            double COP_util_max, // Valeur maxi de COP utilisable dans le cas d'un COP déclaré
            double[,] Pabs, double[,] Performance, double[,] COR, ref double[] Val_Temp_Amont, ref double[] Val_Temp_Aval, ref double[,] Matrice_Performances, ref double[,] Matrice_Puissance_Absorbee_Pleine_Charge, int lChoix_Temps_Aval, int lChoix_Temps_Amont)
        {
            // COP row ratios for columns 0, 1, 2, 4, 5 and 6 in that order, rising from 0.9 to
            // 1.09 of column 3.
            double Gain_COP_Temp_amont_Tamont14_7 = 0.9;
            double Gain_COP_Temp_amont_Tamont16_4 = 0.93;
            double Gain_COP_Temp_amont_Tamont18_1 = 0.97;
            double Gain_COP_Temp_amont_Tamont12_3 = 1.03;
            double Gain_COP_Temp_amont_Tamont10_0 = 1.06;
            double Gain_COP_Temp_amont_Tamont8_1 = 1.09;
            // COP column-3 ratios applied to the pivot, in declared order: 1.2 for row 3, 1.4 for
            // row 2, 0.8 for row 5, 1.6 for row 1, 0.6 for row 6 and 1.8 for row 0.
            double Gain_COP_Temp_amont_Tamont10_7 = 1.2;
            double Gain_COP_Temp_amont_Tamont9_7 = 1.4;
            double Gain_COP_Temp_amont_Tamont8_7 = 0.8;
            double Gain_COP_Temp_amont_Tamont7_7 = 1.6;
            double Gain_COP_Temp_amont_Tamont6_70 = 0.6;
            double Gain_COP_Temp_amont_Tamont5_7 = 1.8;

            // These six scale the power matrix, not the COP one: they fill columns 0, 1, 2, 4, 5
            // and 6 from column 3.
            double Gain_Performance_Temp_amont_Taval35_04 = 0.3;
            double Gain_Performance_Temp_amont_Taval35_1 = 0.53;
            double Gain_Performance_Temp_amont_Taval35_4 = 0.77;
            double Gain_Performance_Temp_amont_Taval35_44 = 1.22;
            double Gain_Performance_Temp_amont_Taval35_54 = 1.44;
            double Gain_Performance_Temp_amont_Taval35_64 = 1.66;

            // Power column-3 ratios applied to the pivot: 1.1 for row 3, 1.2 for row 2, 0.9 for
            // row 5, 1.3 for row 1, 0.8 for row 6 and 1.4 for row 0.
            double Val_Temp_Amont_10_7 = 1.1;
            double Gain_Pabs_Temp_amont_Tamont12_15 = 1.2;
            double Perte_P_abs_Temp_amont_Tamont10 = 0.9;
            double Gain_Pabs_Temp_amont_Tamont15 = 1.3;
            double Perte_Pabs_Temp_amont_Tamont8_7 = 0.8;
            double Gain_Pabs_Temp_amont_Tamont14 = 1.4;

            // Calcul Val_Temp_Amont[nCRPT]
            Val_Temp_Amont = new double[7] { 0, 5, 10, 15, 20, 25, 30 };

            // Calcul Val_Temp_Aval[nCRPT]
            Val_Temp_Aval = new double[7] { 5, 15, 25, 35, 45, 55, 65 };

            // Allocation dimensions des Matrices
            int lNb_Val_Temp_Amont = Val_Temp_Amont.Length;
            // Seven by seven; the row loops write every column except 3.
            int lNb_Val_Temp_Aval = Val_Temp_Aval.Length;
            Matrice_Performances = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];
            Matrice_Puissance_Absorbee_Pleine_Charge = new double[lNb_Val_Temp_Aval, lNb_Val_Temp_Amont];

            // Saisie des valeurs Pivot connues
            int lChoix_Aval_45 = 4;
            // Pivot cell at row 4, column 3, as in the second method.
            int lChoix_Amont_7 = 3;

            // Puissance absorbee....
            if (Val_Pabs != 0.0)
            {
                Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] = Val_Pabs; // à mettre en [W] à la fin
            }
            else
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des puissances absorbées à pleine charge est nulle");
            }

            // Performances.....
            if (Val_Cop == 0)
            {
                throw new Exception("Générateur: " + Name + ", La valeur 'pivot' de la matrice  des performances est nulle");
            }
            else
            {
                switch (Statut_Val_Pivot)
                {
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Certifiee:
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Val_Cop;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Justifiee: // Cas Valeur Justifiée
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Val_Cop * 0.9;
                        break;
                    case E_Valeur_Certifie_Justifiee_Declaree.Valeur_Declaree:
                        Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] = Math.Min(0.8 * Val_Cop, COP_util_max);
                        break;
                }
            }
            // Extrapolation des données par rapport à la température amont
            // Performances
            if (Matrice_Performances[0, lChoix_Amont_7] == 0) Matrice_Performances[0, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont5_7;
            // With a COP pivot of 3, the column reads 5.4, 4.8, 4.2, 3.6, 3, 2.4 and 1.8 from row
            // 0 to row 6, each line reading only the pivot.
            if (Matrice_Performances[1, lChoix_Amont_7] == 0) Matrice_Performances[1, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont7_7;
            if (Matrice_Performances[2, lChoix_Amont_7] == 0) Matrice_Performances[2, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont9_7;
            if (Matrice_Performances[3, lChoix_Amont_7] == 0) Matrice_Performances[3, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont10_7;
            if (Matrice_Performances[5, lChoix_Amont_7] == 0) Matrice_Performances[5, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont8_7;
            if (Matrice_Performances[6, lChoix_Amont_7] == 0) Matrice_Performances[6, lChoix_Amont_7] = Matrice_Performances[lChoix_Aval_45, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont6_70;

            // Extrapolation des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // Row 0 at 5.4 becomes 4.86, 5.022, 5.238, 5.4, 5.562, 5.724 and 5.886 across
                // columns 0 to 6.
                if (Matrice_Performances[nCRPT, 0] == 0) Matrice_Performances[nCRPT, 0] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont14_7;
                if (Matrice_Performances[nCRPT, 1] == 0) Matrice_Performances[nCRPT, 1] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont16_4;
                if (Matrice_Performances[nCRPT, 2] == 0) Matrice_Performances[nCRPT, 2] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont18_1;
                if (Matrice_Performances[nCRPT, 4] == 0) Matrice_Performances[nCRPT, 4] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont12_3;
                if (Matrice_Performances[nCRPT, 5] == 0) Matrice_Performances[nCRPT, 5] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont10_0;
                if (Matrice_Performances[nCRPT, 6] == 0) Matrice_Performances[nCRPT, 6] = Matrice_Performances[nCRPT, lChoix_Amont_7] * Gain_COP_Temp_amont_Tamont8_1;
            }
            // A concurrence de la température aval 45, exytrapolation aussi
            // Puissances
            if (Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[0, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont14;
            // With the line above, 2 kW at the pivot gives 2.8, 2.6, 2.4, 2.2, 2, 1.8 and 1.6 down
            // column 3 from row 0 to row 6.
            if (Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[1, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont15;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[2, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Gain_Pabs_Temp_amont_Tamont12_15;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[3, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Val_Temp_Amont_10_7;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[5, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[5, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Perte_P_abs_Temp_amont_Tamont10;
            if (Matrice_Puissance_Absorbee_Pleine_Charge[6, lChoix_Amont_7] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[6, lChoix_Amont_7] = Matrice_Puissance_Absorbee_Pleine_Charge[lChoix_Aval_45, lChoix_Amont_7] * Perte_Pabs_Temp_amont_Tamont8_7;
            // Extrapolation aussi des données par rapport à la température aval
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                // For the pivot row at 2 kW, columns 0, 1, 2, 4, 5 and 6 become 0.6, 1.06, 1.54,
                // 2.44, 2.88 and 3.32.
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 0] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_04;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_1;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 2] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_4;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 4] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_44;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 5] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_54;
                if (Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 6] == 0) Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, 6] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, lChoix_Amont_7] * Gain_Performance_Temp_amont_Taval35_64;
            }
            // The final kW-to-W step over all 49 cells, so 3.32 becomes 3320; it must stay after
            // every fill.
            for (int nCRPT = 0; nCRPT < lNb_Val_Temp_Aval; nCRPT++)
            {
                for (int nCRPT1 = 0; nCRPT1 < lNb_Val_Temp_Amont; nCRPT1++)
                {
                    Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] = Matrice_Puissance_Absorbee_Pleine_Charge[nCRPT, nCRPT1] * 1000; // en W absorbés
                }
            }
        }
    }
}
