namespace THCEX
{
    /// <summary>
    /// Plain run options; of these, only calcul_projet has documented values, 0 or 1.
    /// </summary>
    class THCEX_CLIMAT
    {
        public THCEX_CLIMAT()
        {
            
        }

        public int sorties_simplifiees { get; set; }
        public int faisabilite { get; set; }

        // 0 = lancement direct de thcex - le calcul de projet normal est lancé
        // 1 = lancement du calcul de projet de confort (via bouton poussoir confort dans THCEX)
        public int calcul_projet { get; set; }
    }
}
