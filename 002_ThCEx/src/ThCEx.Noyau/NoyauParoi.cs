using System;
using ThCEx.Moteur;

namespace ThCEx.Noyau
{
    // Les variables suffixées par fT_ sont les variables temporaires en cours de time step
    internal class NoyauParoi
    {
        // Variables locales utilisées dans les calculs
        private double fT_Rad_ALF;                     // Angle arrête =>SO en rad
        private double fT_Rad_BET;                     // Angle => au sol en rad
        private double fT_Anglemph;
        private double fT_Angleml;

        /// <summary>
        /// Selects the branch in m_Init_Paroi and m_Calcule_Flux_solaire_paroi. Values other than 1
        /// to 4 leave every flux at 0.
        /// </summary>
        public int fT_Ityp;

        #region Get/Set

        // propriété pour l'orientation
        public int ori { get; set; }
        public int Ori_masque_oph { get; set; }

        // Surface totale S1 et Surface vitrée S2
        public double Tl_1 { get; set; }
        public double Sw_1 { get; set; }
        public double Tl_2 { get; set; }
        public double Sw_2 { get; set; }
        public double Aparoi { get; set; }
        public string name;

        public double U;
        public int IBR;

        public ThCExLienMoteur<double> Psi { get; set; }
        public ThCExLienMoteur<double> Gamma { get; set; }
        public ThCExLienMoteur<double> Qer { get; set; }

        // Constructeur
        public NoyauParoi()
        {
            // The default type 1 sends the flux to fI_Fsh until a caller changes the type.
            fT_Ityp = 1;
        }

        public double Anglemph { get; set; }
        public double Angleml { get; set; }
        #endregion

        public double fT_Inc;
        public double fT_Up_1;
        public double fT_Up_2;
        public double fT_Sw_1;
        public double fT_SPSW_1;
        public double fT_SPVL_1;
        public double fT_Tl_1;
        public double fT_Sw_2;
        public double fT_SPSW_2;
        public double fT_SPVL_2;
        public double fT_Tl_2;

        #region Variables de calcul de flux solaire

        public int fI_ori_Degre;       //orientation en valeur degré
        public double fI_plin;         //valeur moyenne de plin
        public double fI_DRP;          //valeur moyenne de D
        public double fI_DFP;          //valeur moyenne de DF
        public double fI_RRP;          //valeur moyenne de R
        public double fI_FFDir;        //valeur moyenne de FFdir
        public double fI_FFDiff;       //valeur moyenne de FFdiff
        public double fI_Isr;          //valeur moyenne de Isr
        public double fI_Fsl;          //Flux solaire vitrage pour le cas ThE
        public double fI_Fsh;          //Flux solaire opaque pour le cas ThE
        public double fI_Fsd;          //Flux solaire paroi diffus pour le cas Th
        public double fI_Fsvl;         //Flux solaire venitien pour le cas ThE+
        #endregion

        #region Méthodes
        /// <summary>
        /// Reads fI_ori_Degre, fT_Inc, Anglemph and Angleml, so it must run after they are set. For
        /// example, 90 degrees becomes Pi/2.
        /// </summary>
        public void m_conversion_radian()
        {
            fT_Rad_ALF = (fI_ori_Degre * NoyauConstantes.Pi / 180.0);
            fT_Rad_BET = (fT_Inc * NoyauConstantes.Pi / 180.0);
            fT_Anglemph = Anglemph * NoyauConstantes.Pi / 180.0;
            fT_Angleml = Angleml * NoyauConstantes.Pi / 180.0;

        }

        /// <summary>
        /// ori 1 to 4 are vertical walls (inclination 90). ori 5 is horizontal (inclination 0),
        /// with its azimuth taken from Ori_masque_oph. Any other ori, or Ori_masque_oph outside 1
        /// to 4, keeps the previous values.
        /// </summary>
        public void m_Init_Paroi()
        {
            // Orientation selon sud (180°)
            if (ori == 1)
            {
                fI_ori_Degre = 180;
                fT_Inc = 90;
            }
            // Orientation selon nord (0°)
            if (ori == 2)
            {
                fI_ori_Degre = 0;
                fT_Inc = 90;
            }
            // Orientation selon est (90°)
            if (ori == 3)
            {
                fI_ori_Degre = 90;
                fT_Inc = 90;
            }
            // Orientation selon ouest (270°)
            if (ori == 4)
            {
                fI_ori_Degre = 270;
                fT_Inc = 90;
            }
            // Orientation selon ophelie
            if (ori == 5)
            {
                switch (Ori_masque_oph)
                {
                    case 1:
                        fI_ori_Degre = 180;
                        break;
                    case 2:
                        fI_ori_Degre = 0;
                        break;
                    case 3:
                        fI_ori_Degre = 90;
                        break;
                    case 4:
                        fI_ori_Degre = 270;
                        break;
                }

                fT_Inc = 0;
            }

            // Half of each Sw goes to the SPVL share. With Sw_1 = 0.6, fT_SPVL_1 = 0.3 and the
            // glazing share left for Fsl is 0.6 - 0 - 0.3 = 0.3. For other types only the shares
            // are zeroed; fT_Sw_1 and fT_Tl_1 are not set here.
            if ((fT_Ityp == 3)||(fT_Ityp == 4))
            {
                // Pour les types de paroi 3 et 4
                fT_Tl_1 = Tl_1;
                fT_Sw_1 = Sw_1;
                fT_SPSW_1 = 0.0;
                fT_SPVL_1 = Sw_1 * 0.5;

                fT_Tl_2 = Tl_2;
                fT_Sw_2 = Sw_2;
                fT_SPSW_2 = 0.0;
                fT_SPVL_2 = Sw_2 * 0.5;
            }
            else
            {
                // Pour tous les types de paroi sauf 3 et 4
                fT_SPSW_1 = 0.0;
                fT_SPVL_1 = 0.0;
                fT_SPSW_2 = 0.0;
                fT_SPVL_2 = 0.0;
            }



            // Kept last because it converts the angles assigned above.
            m_conversion_radian();


        }

        /// <summary>
        /// With fT_Dr = 0 and fT_DF = 2, fT_Distance_mp is just tan(Anglemph). FFDir and FFDiff are
        /// reset on every call.
        /// </summary>
        public void m_MASQUES_baie_Degre_mp_ml()
        {
            // subroutine for computing mask ANGLES for openings ml and mp

            // variables locales
            double fT_DF; // Distance normée entre la baie et la pièce
            double fT_Dr; // Largeur normée dans le repère de la baie

            // mp = Masque proche, ml = masque lointain

            double fT_Angle_vertical_mp, fT_Distance_mp, fT_L_ombrage_mp;

            double fT_Angle_horisontal_ml, fT_Angle_vertical_ml, fT_L_ombrage_ml;
            double fT_DRP = 0.0;
            double fT_RRP = 0.0;
            fI_FFDir = 0.0;
            fI_FFDiff = 0.0;
            double fT_Pi_Demi = NoyauConstantes.Pi / 2.0;

            // Psi and Gamma go straight into Cos and Tan next to fT_Rad_ALF, so they are in
            // radians.
            double fT_Psi = Psi.ValeurDirecte;
            double fT_Gamma = Gamma.ValeurDirecte;
            // On calcule les paramètres pour les masques.
            // Initialisation
            fT_Dr = 0.0;
            fT_DF = 2.0;

            fT_Distance_mp = Math.Tan(fT_Anglemph) * (fT_DF / 2.0 + fT_Dr);

            //Masques PROCHES
            if (Math.Cos(Psi.ValeurDirecte - fT_Rad_ALF) > 1e-5)
            {
                if (fT_Rad_BET == fT_Pi_Demi)
                {
                    fT_Angle_vertical_mp = Math.Max(0.0, fT_Distance_mp * Math.Tan(fT_Gamma) / Math.Cos(fT_Psi - fT_Rad_ALF));
                    // Clamped to [0, 1]. A shade height of 0.5 gives DRP = 1 - 0.5 / 2 = 0.75.
                    fT_DRP = Math.Min(Math.Max(0.0, 1.0 - (fT_Angle_vertical_mp - fT_Dr) / fT_DF), 1.0);
                }
                else
                {
                    // Pas de masque proche pour une baie horizontale
                    fT_DRP = 1.0;
                }


                fT_RRP = 1.0;

                //Masques LOINTAINS

                fT_L_ombrage_ml = 1.0;
                fT_Angle_horisontal_ml = Math.Tan(fT_Angleml) * fT_L_ombrage_ml;
                fT_Angle_vertical_ml = Math.Abs(fT_L_ombrage_ml) * Math.Tan(fT_Gamma) / Math.Cos(fT_Psi - fT_Rad_ALF);

                // The far mask is all or nothing: when the sun is below the mask angle, RRP = 0.
                if (fT_Angle_vertical_ml < fT_Angle_horisontal_ml)
                {
                    fT_RRP = 0.0;

                }
            }


            // Si baie horizontale
            if (fT_Rad_BET == 0.0)
            {
                fT_DRP = 1.0;
                fT_RRP = 1.0;

                if (Math.Cos(fT_Psi - fT_Rad_ALF) > 1e-5)
                {
                    fT_L_ombrage_ml = 1.0;
                    fT_Angle_horisontal_ml = Math.Tan(fT_Angleml) * fT_L_ombrage_ml;
                    fT_Angle_vertical_ml = Math.Abs(fT_L_ombrage_ml) * Math.Tan(fT_Gamma) / Math.Cos(fT_Psi - fT_Rad_ALF);

                    if (fT_Angle_vertical_ml < fT_Angle_horisontal_ml)
                    {
                        fT_RRP = 0.0;
                    }
                }
            }

            fI_FFDir = fT_DRP * fT_RRP;

            if (fT_Distance_mp != 0.0)
            {
                // Anglemph = 45 degrees gives distance 1, atan(1) = 45 degrees, so FFDiff = 0.5.
                // The 0.0001 floor keeps a negative distance near 90 degrees, so FFDiff is close
                // to 1.
                fT_Angle_vertical_mp = Math.Atan((fT_DF / 2.0 + fT_Dr) / Math.Max(0.0001, fT_Distance_mp));

                fI_FFDiff = fT_Angle_vertical_mp * 180.0 / NoyauConstantes.Pi / 90;
            }
            else
            {
                fT_Angle_vertical_mp = fT_Rad_BET;
                fI_FFDiff = 1.0;
            }
        }

        /// <summary>
        /// All outputs are reset first. fI_Isr, fI_plin, fT_Up_1 and fT_Up_2 must already be set.
        /// </summary>
        public void m_Calcule_Flux_solaire_paroi()
        {
            // Sous-programme pour le calcul des flux solaire
            fI_Fsl = 0.0;
            fI_Fsh = 0.0;
            fI_Fsd = 0.0;
            fI_Fsvl = 0.0;

            // Ityp = 1 paroi lourde, 2 paroi opaque, 3 baie avec porte fenetre, 4 baie avec velux
            double F1 = 0.0;
            double F2 = 0.0;
            double F3 = 0.0;

            double FP1, FT1;
            double FP2 = 0.0;
            double FT2 = 0.0;

            FP1 = 0.0;
            FT1 = 0.0;

            switch (fT_Ityp)
            {
                case 3:
                case 4:
                    double fT_Sw_hors_spsw = fT_Sw_1 - fT_SPSW_1 - fT_SPVL_1;
                    double fT_Sw2_hors_spsw = fT_Sw_2 - fT_SPSW_2 - fT_SPVL_2;

                    // plin blends state 1 and state 2 linearly. With plin = 0.25, state 1 weighs
                    // 0.75 and state 2 weighs 0.25.
                    F2 = fI_Isr * Aparoi * ((1.0 - fI_plin) * fT_Sw_hors_spsw + fI_plin * fT_Sw2_hors_spsw);   //2 vitrage 

                    // cos(fT_Rad_BET) is 1 for a horizontal wall and about 0 for a vertical one,
                    // so this term effectively applies to horizontal walls only.
                    FP2 = Qer.ValeurDirecte * Math.Cos(fT_Rad_BET) * Aparoi * ((1 - fI_plin) * fT_Up_1 + fI_plin * fT_Up_2) / NoyauConstantes.he;
                    F3 = fI_Isr * Aparoi * ((1.0 - fI_plin) * fT_SPVL_1 + fI_plin * fT_SPVL_2);
                    FT2 = fI_Isr * Aparoi * ((1.0 - fI_plin) * fT_SPSW_1 + fI_plin * fT_SPSW_2);        //2 opaque  

                    break;
                case 2:
                    F2 = fI_Isr * Aparoi * fT_Sw_1; //3 vitrage 
                    FP2 = Qer.ValeurDirecte * Math.Cos(fT_Rad_BET) * Aparoi * fT_Up_1 / NoyauConstantes.he;
                    break;
                case 1:
                    F1 = fI_Isr * Aparoi * fT_Sw_1;  //1 opaque           
                    FP1 = Qer.ValeurDirecte * Math.Cos(fT_Rad_BET) * Aparoi * fT_Up_1 / NoyauConstantes.he;
                    break;
            }
            fI_Fsl = (F2 + FP2);
            fI_Fsh = (F1 + FP1);
            // m_Init_Paroi sets the SPSW shares to 0, so FT2 and fI_Fsd stay 0 unless those shares
            // change.
            fI_Fsd = (1 - NoyauConstantes.Flf) * FT2;
            fI_Fsvl = F3;
        }
        #endregion
    }

}
//Fin de classe
