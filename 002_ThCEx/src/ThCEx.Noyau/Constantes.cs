namespace ThCEx.Noyau
{
    // Codes THCEX_CTA.TypeCTA (NoyauZone : 0 a 2 -> DFH/DAC, 3 -> DAV ; 0 = extraction seule)
    internal static class Constantes
    {
        public const int c_CTA_SIMPLE_FLUX = 0;
        public const int c_CTA_DFH = 1;
        public const int c_CTA_DAC = 2;
        /// <summary>
        /// DAV also gets its own supply temperature and fresh-air ramp in the m_DAV_ methods of
        /// NoyauCTA.
        /// </summary>
        public const int c_CTA_DAV = 3;
    }
}
