// Stand-in du moteur RT2012 (contrat hôte) : espace RT2012.Extensions.Enums, énumérations lues par les données du générateur.
namespace RT2012.Extensions.Enums
{
    public enum RT_Valeur_Declaree_Defaut { Valeur_Defaut }

    public enum RT_Id_Fl_Amont { Fl_Air }

    public enum E_Id_Fluide { Fl_ElecWater }
}
