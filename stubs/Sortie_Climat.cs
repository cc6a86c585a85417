// Stand-in du moteur RT2012 (contrat hôte) : sortie climatique horaire, valeur posée par l'hôte à chaque heure.
namespace RT2012.Extensions
{
    public class Sortie_Climat : ISortieMoteur<double>
    {
        public double Valeur { get; set; }
    }
}
