using System;

namespace ThCEx.Moteur
{
    /// <summary>
    /// Classe permettant de lier les éléments moteur.
    /// </summary>
    /// <typeparam name="Type">Type des données à lier.</typeparam>
    internal sealed class ThCExLienMoteur<Type>
    {
        /// <summary>
        /// Initialise une nouvelle instance.
        /// </summary>
        public ThCExLienMoteur()
        {
            // Every link is attached to the shared clock at construction. The clock keeps it
            // reachable until Fin.
            ThCExCadenceur.InstancePartagee.Depart += RemiseAZero;
            ThCExCadenceur.InstancePartagee.NouveauPasDeTemps += MetAJourValeurAuPasDeTemps;
            ThCExCadenceur.InstancePartagee.Fin += Termine;
        }

        #region Propriétés

        /// <summary>
        /// Obtient ou définit la valeur directe atteinte.
        /// </summary>
        public Type ValeurDirecte
        {
            get;
            set;
        }

        /// <summary>
        /// Obtient la valeur atteinte au pas de temps.
        /// </summary>
        public Type ValeurAuPasDeTemps
        {
            get;
            private set;
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Remise à zéro.
        /// </summary>
        private void RemiseAZero(object sender, EventArgs e)
        {
            // Back to default: 0 for numbers, null for arrays. Any array must be allocated again
            // after this.
            ValeurDirecte = default(Type);
            ValeurAuPasDeTemps = default(Type);
        }

        /// <summary>
        /// Mise à jour de la valeur au pas de temps.
        /// </summary>
        private void MetAJourValeurAuPasDeTemps(object sender, EventArgs e)
        {
            // Arrays implement ICloneable. They are copied so that the step value stays a snapshot
            // when ValeurDirecte elements change later. The clone is shallow.
            if (ValeurDirecte is ICloneable)
            {
                ValeurAuPasDeTemps = (Type)(ValeurDirecte as ICloneable).Clone();
            }
            else
            {
                ValeurAuPasDeTemps = ValeurDirecte;
            }
        }

        /// <summary>
        /// Méthode appelée quand le cadenceur lève l'évènement fin.
        /// </summary>
        private void Termine(object sender, EventArgs e)
        {
            // After Fin the link no longer follows the clock. A later Depart will not reset it.
            ThCExCadenceur.InstancePartagee.Depart -= RemiseAZero;
            ThCExCadenceur.InstancePartagee.NouveauPasDeTemps -= MetAJourValeurAuPasDeTemps;
            ThCExCadenceur.InstancePartagee.Fin -= Termine;
        }

        #endregion
    }
}
