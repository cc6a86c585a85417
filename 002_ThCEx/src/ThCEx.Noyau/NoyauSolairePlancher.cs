/*
 * Exposes three values of the THCEX_SOLAIRE_PLANCHER given to the constructor as read-only
 * properties, read through on each access; a null argument makes each getter throw.
 */
namespace ThCEx.Noyau
{
    class NoyauSolairePlancher
    {
        public THCEX.THCEX_SOLAIRE_PLANCHER _donnees;

        public NoyauSolairePlancher(THCEX.THCEX_SOLAIRE_PLANCHER donnees)
        {
            _donnees = donnees;
        }

        public double PLANCHER_A
        {
            get { return _donnees.PLANCHER_A; }
        }

        public int PLANCHER_D
        {
            get { return _donnees.PLANCHER_D; }
        }

        public int PLANCHER_E
        {
            get { return _donnees.PLANCHER_E; }
        }
    }
}
