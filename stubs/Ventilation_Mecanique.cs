// Stand-in du moteur RT2012 (contrat hôte) : ventilation mécanique (air extrait) reliée à la source amont.
using System.Collections.Generic;

namespace RT2012.Extensions.EspaceTampon
{
    public class Ventilation_Mecanique : IMoteur_Ventilation_Mecanique
    {
        public double T_Extrait { get; set; }
        public double Qm_Air_Extrait { get; set; }
        public IList<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; } = new List<IMoteur_Ventil_Specifique_Repris>();
    }

    public class Ventil_Specifique_Repris : IMoteur_Ventil_Specifique_Repris
    {
        public double Rho_Int { get; set; }
    }
}
