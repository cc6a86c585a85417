/*
 * Wraps one solar water-heater input record and exposes some of its values read-only. m_Init
 * derives the collector and storage figures and must run before the public fT_ fields are read.
 */
namespace ThCEx.Noyau
{
    class NoyauSolaireChauffeEau
    {
        private THCEX.THCEX_SOLAIRE_CHAUFFE_EAU _donnees;

        public double fT_SystemValueX;
        public double fT_SystemValueY;
        public double fT_Cr;
        public double fT_RecGenBS;
        public double fI_Qgw_part_appoint;

        public NoyauSolaireChauffeEau(THCEX.THCEX_SOLAIRE_CHAUFFE_EAU donnees)
        {
            _donnees = donnees;
        }

        public double Vn
        {
            get
            {
                return _donnees.Vn;
            }
        }

        public double Faux
        {
            get
            {
                return _donnees.Faux;
            }
        }

        public int TypeCapteur
        {
            get
            {
                return _donnees.TypeCapteur;
            }
        }

        public int Orientation
        {
            get
            {
                return _donnees.Orientation;
            }
        }

        public double SWH_A
        {
            get
            {
                return _donnees.SWH_A;
            }
        }

        public double CS
        {
            get
            {
                return _donnees.CS;
            }
        }

        /// <summary>
        /// A value of -1 in AC or UC means unset. For SWH_A = 5, AC becomes 0.4 × 5 = 2 and UC
        /// becomes 17 + 8/5 = 18.6, so fT_SystemValueX = 37.2. These defaults are written back into
        /// _donnees.
        /// </summary>
        public void m_Init()
        {
            if (_donnees.AC == -1.0)
                _donnees.AC = 0.4 * _donnees.SWH_A;

            if (_donnees.UC == -1.0)
            {
                // A zero SWH_A gives UC = 0, which avoids dividing 8 by zero.
                if (_donnees.SWH_A == 0)
                    _donnees.UC = 0.0;
                else
                    _donnees.UC = 17.0 + 8.0 / _donnees.SWH_A;
            }

            fT_SystemValueX = _donnees.AC * _donnees.UC;
            fT_SystemValueY = _donnees.AC;
            // If Vn is zero, this double division gives infinity or NaN rather than throwing.
            fT_Cr = 24 * _donnees.US / _donnees.Vn;

            // Ind_VC_HVC equal to 0 selects 0.6; any other value gives 0.
            if (_donnees.Ind_VC_HVC == 0)
                fT_RecGenBS = 0.6;
            else
                fT_RecGenBS = 0;
        }

        /// <summary>
        /// fI_Qgw_part_appoint is left unchanged here.
        /// </summary>
        public void Clear()
        {
            fT_RecGenBS = 0;
            fT_SystemValueX = 0;
            fT_SystemValueY = 0;
            fT_Cr = 0;
        }
    }
}
