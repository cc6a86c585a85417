// Stand-in du moteur RT2012 (contrat hôte) : espace RT2012.Extensions.EspaceTampon, ventilation mécanique lue par la source amont.
using System.Collections.Generic;

namespace RT2012.Extensions.EspaceTampon
{
    public interface IMoteur_Ventil_Specifique_Repris
    {
        double Rho_Int { get; }
    }

    public interface IMoteur_Ventilation_Mecanique
    {
        double T_Extrait { get; }
        double Qm_Air_Extrait { get; }
        IList<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection { get; }
    }
}
