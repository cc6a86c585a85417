namespace ThCEx.Moteur.Calendrier
{
    // Calendrier annuel : 8760 pas horaires, memes colonnes que ThCExDonneesCalendrierEte.
    // Annee conventionnelle de 365 jours debutant un lundi (jourSemaine 1 = lundi, 7 = dimanche).
    // HeureDuJour est en temps universel ; decalageHoraire = 1 en hiver, 2 en heure d'ete.
    internal class ThCExDonneesCalendrierAn : ThCExDonneesCalendrier
    {
        private static readonly int[] _joursMois = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        public ThCExDonneesCalendrierAn()
        {
            // Heure d'ete : du dernier dimanche de mars au dernier dimanche d'octobre, a 1 h TU
            int debutEte = DernierDimanche(90);
            int finEte = DernierDimanche(304);

            MatriceCalendrier = new int[8760, 10];
            int mois = 1;
            int finMois = _joursMois[0];

            for (int pas = 0; pas < 8760; pas++)
            {
                int jour = pas / 24 + 1;
                int heure = pas % 24 + 1;

                if (jour > finMois)
                {
                    mois++;
                    finMois += _joursMois[mois - 1];
                }

                int jourSemaine = JourSemaine(jour);
                bool heureEte = (jour > debutEte || (jour == debutEte && heure > 1))
                             && (jour < finEte || (jour == finEte && heure <= 1));

                // Semaines de 7 jours debutant le lundi ; le 365e jour reste en semaine 52
                // (les tables hebdomadaires int[53] sont lues en [Semaine] pour la semaine suivante)
                int semaine = System.Math.Min(52, (jour - 1) / 7 + 1);

                MatriceCalendrier[pas, 0] = pas;
                MatriceCalendrier[pas, 1] = pas + 1;
                MatriceCalendrier[pas, 2] = jour;
                MatriceCalendrier[pas, 3] = jourSemaine;
                MatriceCalendrier[pas, 4] = heureEte ? 2 : 1;
                MatriceCalendrier[pas, 5] = heure;
                MatriceCalendrier[pas, 6] = (jourSemaine - 1) * 24 + heure;
                MatriceCalendrier[pas, 7] = semaine;
                MatriceCalendrier[pas, 8] = mois;
                MatriceCalendrier[pas, 9] = jour;
            }
        }

        // Jour de la semaine 1 (lundi) .. 7 (dimanche), le 1er janvier etant un lundi
        private static int JourSemaine(int jour)
        {
            return (jour - 1) % 7 + 1;
        }

        // Dernier dimanche du mois se terminant au jour donne
        private static int DernierDimanche(int jourFinMois)
        {
            return jourFinMois - JourSemaine(jourFinMois) % 7;
        }
    }
}
