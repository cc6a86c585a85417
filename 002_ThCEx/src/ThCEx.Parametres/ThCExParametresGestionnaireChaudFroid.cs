using System;

namespace ThCEx.Parametres
{
    /// <summary>
    /// Parameter set that adds a preheating flag and a weather period to the base parameters.
    /// </summary>
    class ThCExParametresGestionnaireChaudFroid : ThCExParametres
    {
        public Boolean PrechauffageCTA { get; set; }
        public PeriodeMeteo Periode { get; set; }

        public ThCExParametresGestionnaireChaudFroid() : base()
        {
        }
    }
}
