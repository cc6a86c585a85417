/*
 * Shared static helpers for the core. Two parsers turn '/'-separated text into double or int
 * arrays, putting 0 in empty slots, and two summers add up either every element or one row of a
 * two-dimensional double array. ObtenirZoneClimatiquePour maps a departement number to a
 * ZoneClimatique of winter, summer and solar codes through one fixed switch.
 * ObtenirEcartSequentielAvec, ObtenirTemperatureBaseChauffagePour and ObtenirLabelCoeffA each call
 * that lookup and switch on one code, so editing a table row changes all three results together;
 * ObtenirLabelCoeffB depends on altitude alone. No helper keeps state, so calls can come in any
 * order.
 */
using System.Linq;

namespace ThCEx.Noyau
{
    /// <summary>
    /// Three zone codes returned together. ObtenirZoneClimatiquePour sets all three in every
    /// branch, while a default-constructed value holds nulls.
    /// </summary>
    struct ZoneClimatique
    {
        /// <summary>
        /// Winter code: one of H1A, H1B, H1C, H2A, H2B, H2C, H2D or H3, one of four three-letter
        /// codes for 971 to 974, or '---'.
        /// </summary>
        public string ZoneHiver
        {
            get;
            set;
        }
        
        /// <summary>
        /// Summer code: EA, EB, EC or ED, or '--' for 971 to 974 and for unmatched numbers.
        /// </summary>
        public string ZoneEte
        {
            get;
            set;
        }
        
        /// <summary>
        /// Solar code: PV1 to PV5, or '---' whenever the winter code is not an H code.
        /// </summary>
        public string ZoneSolaire
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Declared static, so it cannot be instantiated; members are called as NoyauAides.Member(...),
    /// as ObtenirLabelCoeffA does itself.
    /// </summary>
    static class NoyauAides
    {
        /// <summary>
        /// Conversion d'une chaîne de caractère valeurs séparées par "/" à un vecteur de double
        /// </summary>
        /// <param name="Chaine">Chaîne de caractères</param>
        /// <returns>Vecteur de valeurs</returns>
        public static double[] ChaineEnVecteurDouble(string Chaine)
        {
            // la structure de la chaîne en mémoire se présente en valeurs séparées par des /
            string[] listeChaines = Chaine.Split('/');
            // One slot per piece, so n slashes give n+1 values. An empty input string still yields
            // one piece and thus the array {0}, while a null input makes Split throw
            // NullReferenceException.
            double[] listeValeurs = new double[listeChaines.Count()];
            // Count() on an array reads its length. Each piece is handled in place, position by
            // position, so the output keeps the input order.
            for (int iBoucle = 0; iBoucle < listeChaines.Count(); iBoucle++)
            {
                // Turning commas into points lets both decimal separators be read: '2,5/3/'
                // becomes [2.5, 3, 0]. The rewrite only touches the local pieces array.
                listeChaines[iBoucle] = listeChaines[iBoucle].Replace(',','.');
                // on traduit la chaîne en nombre;
                if (listeChaines[iBoucle] == "")
                {
                    listeValeurs[iBoucle] = 0; //on met 0 si la valeur n'est pas renseignée
                }
                else
                {
                    // Invariant culture makes the point the only decimal separator, whatever the
                    // machine locale; any other non-empty text, such as 'abc', throws
                    // FormatException.
                    listeValeurs[iBoucle] = double.Parse(listeChaines[iBoucle],System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            // The length always equals the number of '/'-separated pieces, counting empty ones at
            // either end; for example, '/5' gives [0, 5].
            return listeValeurs;
        }

        /// <summary>
        /// Conversion  d'une chaîne de caractère valeurs séparées par "/" à un vecteur de entier
        /// </summary>
        /// <param name="Chaine">Chaîne de caractères</param>
        /// <returns>Vecteur de valeurs</returns>
        public static int[] ChaineEnVecteurInt(string Chaine)
        {
            // la structure de la chaîne en mémoire se présente en valeurs séparées par des /
            string[] listeChaines = Chaine.Split('/');
            // Same splitting as ChaineEnVecteurDouble, so '4//7' gives [4, 0, 7].
            int[] listeValeurs = new int[listeChaines.Count()];
            for (int iBoucle = 0; iBoucle < listeChaines.Count(); iBoucle++)
            {
                // on traduit la chaîne en nombre;
                if (listeChaines[iBoucle] == "")
                {
                    listeValeurs[iBoucle] = 0; //on met 0 si la valeur n'est pas renseignée
                }
                else
                {
                    // No comma rewrite happens here. A piece such as '1,5' or '1.5' is not an
                    // integer and throws FormatException, and a value beyond the int range throws
                    // OverflowException.
                    listeValeurs[iBoucle] = int.Parse(listeChaines[iBoucle], System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            return listeValeurs;
        }

        public static double SommeMatrice(double[,] matrice)
        {
            double valeur = 0;
            // foreach over a two-dimensional array visits every element row by row, so
            // {{1,2},{3,4}} gives 10 and an empty array gives 0.
            foreach (double element in matrice)
            {
                valeur = valeur + element;
            }
            return valeur;
        }

        public static double SommeMatriceRang(double[,] matrice, int rang)
        {
            double valeur = 0;
            // GetUpperBound(1) is the last column index, so the loop sums the whole row rang: for
            // {{1,2},{3,4}} and rang 1 it adds 3 + 4 = 7. A rang outside the first dimension
            // throws IndexOutOfRangeException, unless the matrix has no columns, in which case the
            // loop never runs and 0 comes back.
            for (int iBoucle = 0; iBoucle <= matrice.GetUpperBound(1); iBoucle++)
            {
                valeur = valeur + matrice[rang, iBoucle];
            }
            return valeur;
        }

        /// <summary>
        /// Maps a departement number to its winter, summer and solar codes through a fixed table.
        /// The numbers are plain ints, so '01' must be passed as 1. Every branch sets all three
        /// fields, so callers never see null codes.
        /// </summary>
        public static ZoneClimatique ObtenirZoneClimatiquePour(int departement)
        {
            ZoneClimatique zone = new ZoneClimatique();
            // Case order has no effect on matching, which is why 99 and 100 can sit between 19 and
            // 21.
            switch (departement)
            {
                // Worked case: departement 1 gives H1C, EC and PV2. The helpers below turn that
                // into a sequential gap of 4, a base temperature of -9 and a coefficient A of 1.2.
                case 1: // 01
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 2: // 02
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 3: // 03
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 4: // 04
                    // 04 pairs H2D with PV1 and ED, giving a gap of 3, a base temperature of -6
                    // and a coefficient A of 0.9.
                    zone.ZoneHiver = "H2D";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 5: // 05
                    // 05 shows that an H1 winter code can come with ED: the gap is 3 but the base
                    // temperature is -9.
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                // 6 yields H3 and ED, which give a gap of 3, a base temperature of -3 and a
                // coefficient A of 0.8.
                case 6: // 06
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 7: // 07
                    zone.ZoneHiver = "H2D";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "ED";
                    break;
                case 8: // 08
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 9: // 09
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 10: // 10
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 11: // 11
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 12: // 12
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                // 13 gives H3/PV1/ED, the same codes as 06, 11, 30, 34, 66 and 83.
                case 13: // 13
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 14: // 14
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 15: // 15
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 16: // 16
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 17: // 17
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 18: // 18
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 19: // 19
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                // 99 and 100 share the H3, PV1 and ED codes of 13.
                case 99:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 100:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 21:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EC";
                    break;
                case 22:
                    zone.ZoneHiver = "H2A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 23:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 24:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 25:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EC";
                    break;
                case 26:
                    // 26 gives H2D with PV2 and ED: coefficient A 0.9 and gap 3.
                    zone.ZoneHiver = "H2D";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "ED";
                    break;
                case 27:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 28:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                // 29, 35, 50 and 56 repeat the H2A/PV4/EA codes of 22, so each gets coefficient A
                // 1.1 and base temperature -6.
                case 29:
                    zone.ZoneHiver = "H2A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 30:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 31:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 32:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 33:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 34:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 35:
                    zone.ZoneHiver = "H2A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 36:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 37:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 38:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 39:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EC";
                    break;
                case 40:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 41:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 42:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 43:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 44:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 45:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 46:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 47:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 48:
                    zone.ZoneHiver = "H2D";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 49:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 50:
                    zone.ZoneHiver = "H2A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 51:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 52:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 53:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 54:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 55:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 56:
                    zone.ZoneHiver = "H2A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 57:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 58:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 59:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 60:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 61:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EA";
                    break;
                case 62:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 63:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 64:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 65:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 66:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 67:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 68:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 69:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 70:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 71:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EC";
                    break;
                case 72:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 73:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 74:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                // 75 has H1A with EB, while 76 has H1A with EA. Summer codes do not follow from
                // winter codes, so each branch has to be read on its own.
                case 75:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 76:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 77:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 78:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 79:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 80:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EA";
                    break;
                case 81:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 82:
                    zone.ZoneHiver = "H2C";
                    zone.ZoneSolaire = "PV2";
                    zone.ZoneEte = "EC";
                    break;
                case 83:
                    zone.ZoneHiver = "H3";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 84:
                    zone.ZoneHiver = "H2D";
                    zone.ZoneSolaire = "PV1";
                    zone.ZoneEte = "ED";
                    break;
                case 85:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 86:
                    zone.ZoneHiver = "H2B";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EB";
                    break;
                case 87:
                    zone.ZoneHiver = "H1C";
                    zone.ZoneSolaire = "PV3";
                    zone.ZoneEte = "EC";
                    break;
                case 88:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 89:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                // 90 shares the H1B/PV4/EB codes of 89, giving a gap of 4, a base temperature of
                // -9 and a coefficient A of 1.3.
                case 90:
                    zone.ZoneHiver = "H1B";
                    zone.ZoneSolaire = "PV4";
                    zone.ZoneEte = "EB";
                    break;
                case 91:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 92:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 93:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 94:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                case 95:
                    zone.ZoneHiver = "H1A";
                    zone.ZoneSolaire = "PV5";
                    zone.ZoneEte = "EB";
                    break;
                // For 971 to 974 only the winter code is specific; the solar and summer codes are
                // '---' and '--', so ObtenirEcartSequentielAvec returns 0. Their winter codes do
                // not start with H1, H2 or H3, so the base temperature and coefficient A also come
                // out as 0.
                case 971:
                    zone.ZoneHiver = "GUA";
                    zone.ZoneSolaire = "---";
                    zone.ZoneEte = "--";
                    break;
                case 972:
                    zone.ZoneHiver = "MAR";
                    zone.ZoneSolaire = "---";
                    zone.ZoneEte = "--";
                    break;
                case 973:
                    zone.ZoneHiver = "GUY";
                    zone.ZoneSolaire = "---";
                    zone.ZoneEte = "--";
                    break;
                case 974:
                    zone.ZoneHiver = "REU";
                    zone.ZoneSolaire = "---";
                    zone.ZoneEte = "--";
                    break;
                // Any number without a case, including 0 or a negative value, gets '---' and '--',
                // and each derived helper then returns 0 instead of throwing.
                default:
                    zone.ZoneHiver = "---";
                    zone.ZoneSolaire = "---";
                    zone.ZoneEte = "--";
                    break;
            }
            // The struct is returned by value, so a caller that edits its copy affects nothing
            // else.
            return zone;
        }

        /// <summary>
        /// Picks a number from the summer code alone: ED gives 3, EA, EB and EC give 4, and
        /// anything else gives 0. Departement 13 (ED) returns 3; departement 75 (EB) returns 4.
        /// </summary>
        public static int ObtenirEcartSequentielAvec(int departement)
        {
            // The table lookup runs again on every call; no result is cached.
            ZoneClimatique zone = ObtenirZoneClimatiquePour(departement);
            switch (zone.ZoneEte)
            {
                case "ED":
                    return 3;
                case "EA":
                    return 4;
                case "EB":
                    return 4;
                case "EC":
                    return 4;
                // '--' from 971 to 974 or from an unmatched departement lands here.
                default:
                    return 0;
            }
        }

        public static double ObtenirTemperatureBaseChauffagePour(int departement)
        {
            ZoneClimatique zone = ObtenirZoneClimatiquePour(departement);
            // Only the first two characters of the winter code count, so H1A, H1B and H1C all give
            // -9. The fallback '---' becomes '--' and gives 0. Every code the lookup returns has
            // at least two characters, so Substring does not fail here.
            switch (zone.ZoneHiver.Substring(0, 2))
            {
                // For example, H1B from departement 8 returns -9.
                case "H1":
                    return -9;
                case "H2":
                    return -6;
                case "H3":
                    return -3;
                // Reached for the codes of 971 to 974 and for the '---' fallback.
                default:
                    return 0;
            }
        }

        public static double ObtenirLabelCoeffA(int departement)
        {

            // Uses the whole winter code, unlike ObtenirTemperatureBaseChauffagePour, which reads
            // only its first two characters.
            string zoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(departement).ZoneHiver;
            // H1A and H1B give 1.3, H1C gives 1.2, H2A gives 1.1, H2B gives 1, H2C and H2D give
            // 0.9, H3 gives 0.8, and anything else gives 0. Departement 22 (H2A) thus gives 1.1.
            switch(zoneClimatique)
            {
                case "H1A":
                case "H1B":
                    return 1.3;
                case "H1C":
                    return 1.2;
                case "H2A":
                    return 1.1;
                case "H2B":
                    return 1;
                case "H2C":
                case "H2D":
                    return 0.9;
                case "H3":
                    return 0.8;
                // '---' and the codes of 971 to 974 give 0.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Coefficient from altitude alone, in three bands, independent of departement and of the
        /// zone table.
        /// </summary>
        public static double ObtenirLabelCoeffB(double altitude)
        {
            // The upper bounds are inclusive: 400 gives 0, 400.5 and 800 give 0.1, and 800.5 gives
            // 0.2. Negative altitudes fall into this first band.
            if (altitude <= 400)
            {
                return 0;
            }
            else if (altitude > 400 && altitude <=800)
            {
                return 0.1;
            }
            else
            {
                // Any altitude above 800, however large, stays at 0.2.
                return 0.2;
            }
        }
    }
}
