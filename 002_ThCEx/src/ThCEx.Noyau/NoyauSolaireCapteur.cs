/*
 * Wraps the input data of one solar collector. m_Init fills in default efficiency and loss values
 * where the data holds -1, then derives two system values from the collector area. Clear sets
 * every derived value back to zero, but the wrapped data is left as it is.
 */
using THCEX;

namespace ThCEx.Noyau
{
    class NoyauSolaireCapteur
    {

        public NoyauSolaireCapteur(THCEX_SOLAIRE_CAPTEUR donnees)
        {
            _donnees = donnees;
        }

        #region Propriétés publiques

        public int TypeCapteur
        {
            get { return _donnees.TypeCapteur; }
        }

        public int Orientation
        {
            get { return _donnees.Orientation; }
        }

        public double Capteur_A
        {
            get { return _donnees.Capteur_A; }
        }
        #endregion

        #region Methodes publiques

        public void m_Init()
        {
            // If the area is zero or negative, nothing is computed and the earlier values stay:
            // zero on a new object or after Clear.
            if (_donnees.Capteur_A > 0.0)
            {
                //si Eta0 vaut -1, on prend la valeur par defaut
                if (_donnees.Capteur_Eta0 == -1.0)
                    fT_Capteur_Eta0 = 0.6;
                else
                    fT_Capteur_Eta0 = _donnees.Capteur_Eta0;

                //si a1 vaut -1, on prend la valeur par defaut selon le type de capteur
                if (_donnees.Capteur_a1 == -1)
                {
                    // Any type other than 1 takes the default of 30.
                    if (_donnees.TypeCapteur == 1) //capteur vitre
                        fT_Capteur_a1 = 10.0;
                    else    //capteur non vitre
                        fT_Capteur_a1 = 30.0;
                }
                else
                    fT_Capteur_a1 = _donnees.Capteur_a1;

                // Example: A = 2 with the glazed default a1 = 10 gives fLUN = 6, UC = 10 + 6/2 =
                // 13, X = 2 × 13 × 0.8 = 20.8, and Y = 2 × 0.8 × 0.6 = 0.96 when Eta0 takes its
                // default.
                double fLUN = 5.0 + 0.5 * _donnees.Capteur_A;
                fT_UC = fT_Capteur_a1 + fLUN / _donnees.Capteur_A;

                fT_SystemValueX = _donnees.Capteur_A * fT_UC * ETA_P;
                fT_SystemValueY = _donnees.Capteur_A * ETA_P * fT_Capteur_Eta0;
            }
        }

        public void Clear()
        {
            fT_Capteur_Eta0 = 0;
            fT_Capteur_a1 = 0;
            fT_UC = 0;
            fT_SystemValueX = 0;
            fT_SystemValueY = 0;
        }
        #endregion

        #region Attributs prives

        private const double ETA_P = 0.8;

        private THCEX_SOLAIRE_CAPTEUR _donnees;

        private double fT_Capteur_Eta0;
        private double fT_Capteur_a1;
        private double fT_UC;

        public double fT_SystemValueX;
        public double fT_SystemValueY;

        #endregion
    }
}
