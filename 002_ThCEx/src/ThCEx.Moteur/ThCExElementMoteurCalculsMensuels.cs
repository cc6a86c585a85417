using System;

namespace ThCEx.Moteur
{
    /// <summary>
    /// Classe réalisant des calculs à la fin de chaque mois.
    /// </summary>
    class ThCExElementMoteurCalculsMensuels : ThCExElementMoteur
    {
        #region Champs privés

        private int _moisEnCours;
        private double _sommeTemperaturesExterieures;
        private double _sommeTemperaturesEauVille;
        private int _nombreDHeures;

        #endregion

        /// <summary>
        /// Crée un nouvelle instance.
        /// </summary>
        public ThCExElementMoteurCalculsMensuels()
            : base(null)
        {
            // Only these three links are created here. Mois, TemperatureExterieure and
            // TemperatureEauVille must be assigned from outside before the first time step, or
            // CalculePasDeTemps dereferences null.
            NombreDeJoursMois                   = new ThCExLienMoteur<int[]>();
            TemperaturesExterieureMoyennesMensuelles = new ThCExLienMoteur<double[]>();
            TemperaturesEauVilleMoyennesMensuelles   = new ThCExLienMoteur<double[]>();
        }

        #region Propriétés

        /// <summary>
        /// Obtient ou définit le mois.
        /// </summary>
        public ThCExLienMoteur<int> Mois
        {
            get;
            set;
        }

        /// <summary>
        /// Obtient ou définit la température extérieure.
        /// </summary>
        public ThCExLienMoteur<double> TemperatureExterieure
        {
            get;
            set;
        }

        /// <summary>
        /// Obtient ou définit la température de l'eau de ville.
        /// </summary>
        public ThCExLienMoteur<double> TemperatureEauVille
        {
            get;
            set;
        }

        /// <summary>
        /// Obtient le tableau des 12 nombres de jours par mois.
        /// </summary>
        public ThCExLienMoteur<int[]> NombreDeJoursMois
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtient le tableau des 12 températures extérieures moyennes mensuelles.
        /// </summary>
        public ThCExLienMoteur<double[]> TemperaturesExterieureMoyennesMensuelles
        {
            get;
            private set;
        }

        /// <summary>
        /// Obtient le tableau des 12 températures de l'eau de ville moyennes mensuelles.
        /// </summary>
        public ThCExLienMoteur<double[]> TemperaturesEauVilleMoyennesMensuelles
        {
            get;
            private set;
        }

        #endregion

        #region Accesseurs à l'exécution 

        /// <summary>
        /// Action effectuées au démarrage.
        /// </summary>
        public override void Demarre()
        {
            base.Demarre();

            NombreDeJoursMois.ValeurDirecte = new int[12];
            TemperaturesEauVilleMoyennesMensuelles.ValeurDirecte = new double[12];
            TemperaturesExterieureMoyennesMensuelles.ValeurDirecte = new double[12];

            // Months are 1-based. Array slot = month - 1, so Mois must stay within 1..12.
            _moisEnCours = 1;
            _nombreDHeures = 0;
            _sommeTemperaturesEauVille = 0;
            _sommeTemperaturesExterieures = 0;
        }

        /// <summary>
        /// Action effectuées à chaque pas de temps.
        /// </summary>
        public override void CalculePasDeTemps(int pasDeTemps)
        {
            base.CalculePasDeTemps(pasDeTemps);

            // A higher month means the hours gathered so far belong to the previous month. They
            // are stored before this step is counted. If Mois skips a month, the skipped slots
            // stay 0. A lower month, such as a wrap back to 1, triggers no flush. If the very
            // first step already has a month above 1, the hour count is 0 and 0/0 gives NaN for
            // the averages.
            if (_moisEnCours < Mois.ValeurDirecte)
            {
                // Integer division: 744 hourly steps / 24 = 31 days. A partial day is truncated.
                NombreDeJoursMois.ValeurDirecte[(_moisEnCours - 1)] = _nombreDHeures / 24;
                TemperaturesEauVilleMoyennesMensuelles.ValeurDirecte[(_moisEnCours - 1)] = (_sommeTemperaturesEauVille / _nombreDHeures);
                TemperaturesExterieureMoyennesMensuelles.ValeurDirecte[(_moisEnCours - 1)] = (_sommeTemperaturesExterieures / _nombreDHeures);

                _moisEnCours = Mois.ValeurDirecte;
                _nombreDHeures = 0;
                _sommeTemperaturesEauVille = 0;
                _sommeTemperaturesExterieures = 0;
            }

            // Counted after any flush, so the step that starts a month belongs to that month.
            _nombreDHeures++;
            _sommeTemperaturesEauVille += TemperatureEauVille.ValeurDirecte;
            _sommeTemperaturesExterieures += TemperatureExterieure.ValeurDirecte;
        }

        /// <summary>
        /// Action effectuées à la fin.
        /// </summary>
        public override void Termine()
        {
            base.Termine();

            // No later month change will flush the last month, so it is stored here with the same
            // formulas.
            NombreDeJoursMois.ValeurDirecte[(_moisEnCours - 1)] = _nombreDHeures / 24;
            TemperaturesEauVilleMoyennesMensuelles.ValeurDirecte[(_moisEnCours - 1)] = (_sommeTemperaturesEauVille / _nombreDHeures);
            TemperaturesExterieureMoyennesMensuelles.ValeurDirecte[(_moisEnCours - 1)] = (_sommeTemperaturesExterieures / _nombreDHeures);
        }

        #endregion
    }
}
