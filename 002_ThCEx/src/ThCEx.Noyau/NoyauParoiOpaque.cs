/*
 * Wraps one opaque wall record and exposes its surface, reference type and orientation. m_Init
 * copies the record's two surface values into the horizontal pair when orientation is 5, or the
 * vertical pair otherwise, and zeroes the other pair. m_AU returns Surface × U × b scaled by two
 * public ratio fields.
 */
namespace ThCEx.Noyau
{ 
    internal class NoyauParoiOpaque
    {
        private THCEX.THCEX_Paroi_opaque _donnees;
        
        public double fT_Ratio_op_hor;
        public double fT_Ratio_op_ver;
        public double fT_S_oph_c;
        public double fT_S_oph_e;
        public double fT_S_opv_c;
        public double fT_S_opv_e;

        #region proprietes

        public double Surface
        {
            get { return _donnees.Surface;}
        }

        public int Type_paroi_ref
        {
            get{ return _donnees.Type_paroi_ref;}
        }

        public int ori
        {
            get { return _donnees.ori; }
        }

        #endregion

        public NoyauParoiOpaque(THCEX.THCEX_Paroi_opaque donnees)
        {
            _donnees = donnees;
            // Both ratios start at 1, so m_AU gives plain Surface × U × b until a caller changes
            // them; for example, 10 × 0.3 × 1 = 3.
            fT_Ratio_op_ver = 1;
            fT_Ratio_op_hor = 1;
        }
        

        public void m_Init()
        {
            fT_S_oph_c = 0;
            fT_S_oph_e = 0;
            fT_S_opv_c = 0;
            fT_S_opv_e = 0;
            // Orientation 5 is the only value routed to the horizontal fields. Every other value,
            // including unexpected ones, fills the vertical fields.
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


        public double m_AU()
        { 
             return (_donnees.Surface * _donnees.U * _donnees.b * fT_Ratio_op_ver * fT_Ratio_op_hor); 
        }
    }
}
