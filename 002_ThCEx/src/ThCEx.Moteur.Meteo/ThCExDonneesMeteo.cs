using System;

namespace ThCEx.Moteur.Meteo
{
    /// <summary>
    /// Each subclass fills MatriceMeteo once, in its constructor, through GenereMatriceMeteo.
    /// </summary>
    internal abstract class ThCExDonneesMeteo
    {
        public double[,] MatriceMeteo { get; protected set; }

        /// <summary>
        /// There is no leap day: Mois and TemperatureLissee wrap days modulo 365, so day 366 is
        /// January 1.
        /// </summary>
        private static readonly int[] _joursMois = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        // Azimut (depuis le nord, sens horaire) des parois verticales ori 1..4 : S, N, E, O
        private static readonly double[] _azimutParoi = { 180.0, 0.0, 90.0, 270.0 };

        private const double Albedo = 0.2;

        // Construit la matrice meteo horaire (25 colonnes) a partir de normales climatiques.
        // tMois : temperature moyenne (degC) ; hMois : irradiation globale horizontale moyenne
        // journaliere (kWh/m2.j) ; 12 valeurs mensuelles, ou une seule valeur constante.
        // ecartJour : amplitude journaliere moyenne (K) ; humRel (%) ; vent (m/s) ; tEauMoy (degC).
        // Ligne p : jour premierJour + p/24, heure p%24+1 en temps universel (intervalle [h-1, h[).
        // Colonnes : 0 Troseeq, 1 tpsecA (degC), 2 w (g/kg air sec), 3 Troseh, 4 Patm (Pa),
        // 5 tcieleq (degC), 6 v (m/s), 7 t_eau_ville (degC), 8-12 Mp, 13-17 Dp, 18-22 R (W/m2 sur
        // le plan de la paroi, ori 1 S, 2 N, 3 E, 4 O, 5 horizontal), 23 hauteur solaire (deg),
        // 24 azimut solaire (deg, nord = 0, est = 90, sud = 180).
        protected static double[,] GenereMatriceMeteo(double latitude, double longitude, double altitude,
            double[] tMois, double ecartJour, double humRel, double vent, double[] hMois, double tEauMoy,
            int premierJour, int nbHeures)
        {
            double phi = latitude * Math.PI / 180.0;
            // Standard-atmosphere pressure at the site altitude. For example, 216 m gives about 98
            // 760 Pa.
            double patm = 101325.0 * Math.Pow(1.0 - 2.25577e-5 * altitude, 5.25588);
            double sinH, azimut, i0, tSol, omegaS;

            // 1re passe : sommes ciel clair et extraterrestre par mois (ou sur toute la periode)
            double[] sClair = new double[12];
            double[] sExtra = new double[12];
            int[] nJours = new int[12];
            // Same hours and same mid-hour sun position as the second pass. Because of this, k
            // times the clear-sky sum reproduces the given irradiation exactly.
            for (int p = 0; p < nbHeures; p++)
            {
                int jour = premierJour + p / 24;
                // With a single irradiation value, every hour falls in group 0 whatever its month.
                int g = hMois.Length == 1 ? 0 : Mois(jour) - 1;
                Soleil(phi, longitude, jour, p % 24 + 0.5, out sinH, out azimut, out i0, out tSol, out omegaS);
                if (sinH > 0.0)
                {
                    sClair[g] += GlobalClair(sinH, i0);
                    sExtra[g] += i0 * sinH;
                }
                // A day is counted at its first hour, so a trailing partial day still counts as a
                // whole day.
                if (p % 24 == 0)
                {
                    nJours[g]++;
                }
            }

            // Facteur d'attenuation nuageuse k et indice de clarte moyen Kt par groupe
            double[] k = new double[12];
            double[] kt = new double[12];
            for (int g = 0; g < 12; g++)
            {
                // Groups without days keep k and kt at zero, which avoids a division by zero. The
                // second pass never reads those groups.
                if (nJours[g] > 0)
                {
                    // Example: 1.40 kWh/m2.j over 31 days is 43 400 Wh/m2, and k scales the
                    // clear-sky sum to match it.
                    k[g] = 1000.0 * hMois[hMois.Length == 1 ? 0 : g] * nJours[g] / sClair[g];
                    kt[g] = 1000.0 * hMois[hMois.Length == 1 ? 0 : g] * nJours[g] / sExtra[g];
                }
            }

            double tAn = 0.0;
            // With a single value tAn equals it, so the cold-water seasonal term is zero.
            foreach (double t in tMois)
            {
                tAn += t / tMois.Length;
            }

            // 2e passe : une ligne par heure
            double[,] m = new double[nbHeures, 25];
            for (int p = 0; p < nbHeures; p++)
            {
                int jour = premierJour + p / 24;
                int mois = Mois(jour);
                int g = hMois.Length == 1 ? 0 : mois - 1;
                Soleil(phi, longitude, jour, p % 24 + 0.5, out sinH, out azimut, out i0, out tSol, out omegaS);

                // Temperature : cycle journalier, minimum au lever du soleil, maximum a 15 h solaire
                double tLev = 12.0 - omegaS / 15.0;
                double f;
                if (tSol >= tLev && tSol <= 15.0)
                {
                    f = -Math.Cos(Math.PI * (tSol - tLev) / (15.0 - tLev));
                }
                else
                {
                    // Hours before sunrise are shifted by 24 h. The fall from the 15 h maximum
                    // then reaches the minimum at the next sunrise, over tLev + 9 hours.
                    f = Math.Cos(Math.PI * ((tSol < tLev ? tSol + 24.0 : tSol) - 15.0) / (tLev + 9.0));
                }
                double tsec = TemperatureLissee(tMois, jour) + 0.5 * ecartJour * f;

                // Humidite : w constant sur le mois (HR a la temperature moyenne), borne a saturation
                double pv = humRel / 100.0 * Psat(tMois[tMois.Length == 1 ? 0 : mois - 1]);
                // Gives w in g/kg. The Min caps it at saturation at the hour's air temperature.
                double w = Math.Min(622.0 * pv / (patm - pv), 622.0 * Psat(tsec) / (patm - Psat(tsec)));
                // This inverts Psat with the same constants. After the cap, tRosee therefore never
                // exceeds tsec.
                double lnp = Math.Log(w * patm / (622.0 + w) / 611.2);
                double tRosee = 243.12 * lnp / (17.62 - lnp);

                // Ciel : emissivite de Clark et Allen, nebulosite deduite de Kt
                double neb = 10.0 * Math.Max(0.0, Math.Min(1.0, (0.70 - kt[g]) / 0.45));
                double eps = (0.787 + 0.764 * Math.Log((tRosee + 273.15) / 273.0))
                           * (1.0 + 0.0224 * neb - 0.0035 * neb * neb + 0.00028 * neb * neb * neb);
                // Emissivity is capped at 1, so tCiel never exceeds tsec.
                double tCiel = (tsec + 273.15) * Math.Pow(Math.Min(1.0, eps), 0.25) - 273.15;

                m[p, 0] = tRosee;
                m[p, 1] = tsec;
                m[p, 2] = w;
                m[p, 3] = tRosee;
                m[p, 4] = patm;
                m[p, 5] = tCiel;
                m[p, 6] = vent;
                // Follows half the smoothed air deviation from tAn, taken 30 days earlier. The
                // negative days this produces are wrapped by TemperatureLissee.
                m[p, 7] = tEauMoy + 0.5 * (TemperatureLissee(tMois, jour - 30) - tAn);
                m[p, 23] = Math.Asin(sinH) * 180.0 / Math.PI;
                m[p, 24] = azimut;

                // Rayonnement : ciel clair attenue, part diffuse d'Erbs (moyenne mensuelle)
                if (sinH > 0.0)
                {
                    double glob = k[g] * GlobalClair(sinH, i0);
                    double diffH = glob * FractionDiffuse(kt[g], omegaS);
                    double dirH = glob - diffH;
                    double cosH = Math.Sqrt(1.0 - sinH * sinH);
                    for (int i = 0; i < 4; i++)
                    {
                        // Incidence cosine on a vertical wall. A negative value means the sun is
                        // behind the wall, so the Max gives no beam.
                        double cosI = cosH * Math.Cos((azimut - _azimutParoi[i]) * Math.PI / 180.0);
                        // Normal beam dirH/sinH times cosI. sinH is positive here, so there is no
                        // division by zero.
                        m[p, 8 + i] = dirH / sinH * Math.Max(0.0, cosI);
                        // A vertical wall sees half the sky diffuse and half of the
                        // ground-reflected albedo times global.
                        m[p, 13 + i] = 0.5 * diffH;
                        m[p, 18 + i] = 0.5 * Albedo * glob;
                    }
                    // Horizontal plane: full beam and diffuse. Its reflected column 22 is left at
                    // zero.
                    m[p, 12] = dirH;
                    m[p, 17] = diffH;
                }
            }
            return m;
        }

        // Position du soleil a l'heure TU donnee : sinus de la hauteur, azimut (deg depuis le nord),
        // eclairement extraterrestre normal (W/m2), heure solaire vraie, angle horaire du coucher (deg)
        private static void Soleil(double phi, double longitude, int jour, double heureTU,
            out double sinH, out double azimut, out double i0, out double tSol, out double omegaS)
        {
            double b = 2.0 * Math.PI * (jour - 1) / 365.0;
            double decl = 23.45 * Math.PI / 180.0 * Math.Sin(2.0 * Math.PI * (284 + jour) / 365.0);
            double eqTemps = 229.2 * (0.000075 + 0.001868 * Math.Cos(b) - 0.032077 * Math.Sin(b)
                           - 0.014615 * Math.Cos(2.0 * b) - 0.04089 * Math.Sin(2.0 * b));
            // Longitude adds 4 minutes per degree east. The double modulo keeps the result in [0,
            // 24[ for negative longitudes.
            tSol = ((heureTU + longitude / 15.0 + eqTemps / 60.0) % 24.0 + 24.0) % 24.0;
            double omega = (tSol - 12.0) * 15.0 * Math.PI / 180.0;
            sinH = Math.Sin(phi) * Math.Sin(decl) + Math.Cos(phi) * Math.Cos(decl) * Math.Cos(omega);
            double est = -Math.Cos(decl) * Math.Sin(omega);
            double nord = Math.Sin(decl) * Math.Cos(phi) - Math.Cos(decl) * Math.Sin(phi) * Math.Cos(omega);
            // Converted to degrees clockwise from north, folded into [0, 360[.
            azimut = (Math.Atan2(est, nord) * 180.0 / Math.PI + 360.0) % 360.0;
            i0 = 1367.0 * (1.0 + 0.033 * Math.Cos(2.0 * Math.PI * jour / 365.0));
            // Clamped so Acos stays defined if the sun never sets or never rises.
            omegaS = Math.Acos(Math.Max(-1.0, Math.Min(1.0, -Math.Tan(phi) * Math.Tan(decl)))) * 180.0 / Math.PI;
        }

        // Global horizontal par ciel clair (Meinel, masse d'air de Kasten et Young), W/m2
        private static double GlobalClair(double sinH, double i0)
        {
            double hDeg = Math.Asin(sinH) * 180.0 / Math.PI;
            // Air mass stays finite as the sun nears the horizon, where 1/sinH would grow without
            // bound.
            double masseAir = 1.0 / (sinH + 0.50572 * Math.Pow(hDeg + 6.07995, -1.6364));
            return 1.1 * i0 * Math.Pow(0.7, Math.Pow(masseAir, 0.678)) * sinH;
        }

        // Fraction diffuse moyenne mensuelle d'Erbs en fonction de Kt
        private static double FractionDiffuse(double kt, double omegaS)
        {
            // Kt is clamped to 0.3..0.8 before the polynomial. The branch splits days with a
            // sunset hour angle up to 81.4 deg from longer days.
            double x = Math.Max(0.3, Math.Min(0.8, kt));
            if (omegaS <= 81.4)
            {
                return 1.391 - 3.560 * x + 4.189 * x * x - 2.137 * x * x * x;
            }
            return 1.311 - 3.022 * x + 3.427 * x * x - 1.821 * x * x * x;
        }

        // Pression de vapeur saturante (Magnus, Pa)
        private static double Psat(double t)
        {
            return 611.2 * Math.Exp(17.62 * t / (243.12 + t));
        }

        // Mois (1..12) d'un jour de l'annee
        private static int Mois(int jour)
        {
            // Wraps any day into 1..365. For example, day -10 becomes 355.
            int j = ((jour - 1) % 365 + 365) % 365 + 1;
            int mois = 1;
            while (j > _joursMois[mois - 1])
            {
                j -= _joursMois[mois - 1];
                mois++;
            }
            return mois;
        }

        // Temperature moyenne journaliere : interpolation lineaire entre milieux de mois,
        // noeuds corriges pour conserver les moyennes mensuelles
        private static double TemperatureLissee(double[] tMois, int jour)
        {
            if (tMois.Length == 1)
            {
                return tMois[0];
            }
            double x = ((jour - 1) % 365 + 365) % 365 + 1;
            double[] milieu = new double[12];
            double[] noeud = new double[12];
            double debut = 0.0;
            for (int i = 0; i < 12; i++)
            {
                // Mid-month day: January gives 16.0 and February gives 45.5.
                milieu[i] = debut + (_joursMois[i] + 1) / 2.0;
                debut += _joursMois[i];
                // The node is raised by an eighth of the local curvature to keep monthly means
                // near tMois. For example, 5.6 between 6.1 and 6.6 becomes 5.41.
                noeud[i] = tMois[i] + (2.0 * tMois[i] - tMois[(i + 11) % 12] - tMois[(i + 1) % 12]) / 8.0;
            }
            int m1 = 11;
            for (int i = 0; i < 12; i++)
            {
                if (x >= milieu[i])
                {
                    m1 = i;
                }
            }
            int m2 = (m1 + 1) % 12;
            // Before January's midpoint, interpolation starts from December's midpoint shifted
            // back a year. After December's midpoint, it ends at January's shifted forward a year.
            double x1 = x < milieu[0] ? milieu[11] - 365.0 : milieu[m1];
            double x2 = m2 == 0 && x >= milieu[0] ? milieu[0] + 365.0 : milieu[m2];
            return noeud[m1] + (x - x1) / (x2 - x1) * (noeud[m2] - noeud[m1]);
        }
    }
}
