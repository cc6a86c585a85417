/*
 * Reads one weather row per time step from a data table chosen by period, climate zone, inland
 * flag and department, corrects temperature and humidity for altitude, and pushes the values into
 * engine links that other elements read. Demarre must run first: it picks the table and resets the
 * running sum, step count and 672-slot temperature buffer that CalculePasDeTemps updates. Each
 * step also publishes the mean of the buffered temperatures, and Termine divides the running sum
 * by the count to store the annual mean in the results.
 */
using System.Linq;
using ThCEx.Moteur.Meteo;
using ThCEx.Parametres;
using ThCEx.Resultats;
using ThCEx.Moteur;
using ThCEx.Noyau;

namespace ThCEx.Moteur
{
    class ThCExElementMoteurMeteo : ThCExElementMoteur
    {
        /// <summary>
        /// Table picked in Demarre; null when the period or zone has no match, and the first step
        /// then throws when it reads MatriceMeteo.
        /// </summary>
        private ThCExDonneesMeteo _donneesMeteo;
        /// <summary>
        /// Running sum of altitude-corrected outdoor temperatures; with _nombreDHeures, the count
        /// of steps summed, it is reset in Demarre and divided in Termine.
        /// </summary>
        private double _sommeTemperaturesExterieures;
        private int _nombreDHeures;
        /// <summary>
        /// Ring buffer of the latest 28 * 24 = 672 corrected temperatures, indexed by step number
        /// modulo its length.
        /// </summary>
        private double[] _temperatures28jours;

        #region Constructeur
        /// <summary>
        /// Each link is created once here and later steps only overwrite its ValeurDirecte, so the
        /// same link objects serve every run.
        /// </summary>
        public ThCExElementMoteurMeteo(ThCExParametresMeteo parametres):base(parametres)
        {
            _resultats = new ThCExResultatsMeteo();
            TemperatureExterieure = new ThCExLienMoteur<double>();
            HumiditeSpecifique = new ThCExLienMoteur<double>();
            VitesseVent = new ThCExLienMoteur<double>();
            TemperatureEauVille = new ThCExLienMoteur<double>();
            Psi = new ThCExLienMoteur<double>();
            Gamma = new ThCExLienMoteur<double>();
            Qer = new ThCExLienMoteur<double>();
            TemperatureMoyenne28jours = new ThCExLienMoteur<double>();
            RayonnementDirectParoi = new ThCExLienMoteur<double[]>();
            RayonnementDiffusParoi = new ThCExLienMoteur<double[]>();
            RayonnementReflechiParoi = new ThCExLienMoteur<double[]>();
        }
        #endregion

        #region Parametres specifiques
        /// <summary>
        /// The `as` cast yields null if the base parameters are of another type; Resultats below
        /// behaves the same way.
        /// </summary>
        public ThCExParametresMeteo Parametres
        {
            get { return _parametres as ThCExParametresMeteo; }
        }
        #endregion

        #region Resultats specifiques
        public ThCExResultatsMeteo Resultats
        {
            get { return _resultats as ThCExResultatsMeteo; }
        }
        #endregion

        #region Liens mteurs
        public ThCExLienMoteur<double> TemperatureExterieure { get; private set; }
        public ThCExLienMoteur<double> HumiditeSpecifique { get; private set; }
        public ThCExLienMoteur<double> VitesseVent { get; private set; }
        public ThCExLienMoteur<double> TemperatureEauVille { get; private set; }
        public ThCExLienMoteur<double> Psi { get; private set; }
        public ThCExLienMoteur<double> Gamma { get; private set; }
        public ThCExLienMoteur<double> Qer { get; private set; }
        public ThCExLienMoteur<double> TemperatureMoyenne28jours { get; private set; }
        public ThCExLienMoteur<double[]> RayonnementDirectParoi { get; private set; }
        public ThCExLienMoteur<double[]> RayonnementDiffusParoi { get; private set; }
        public ThCExLienMoteur<double[]> RayonnementReflechiParoi { get; private set; }
        #endregion

        public override void Demarre()
        {
            base.Demarre();
            // The table is chosen once per run, so a change to zone or period takes effect only at
            // the next Demarre.
            _donneesMeteo = SelectionneDonneesMeteo();
            _sommeTemperaturesExterieures = 0.0;
            _nombreDHeures = 0;
            // A fresh buffer of zeros; the average in CalculePasDeTemps takes only the first
            // _nombreDHeures slots, so unfilled zeros are not counted.
            _temperatures28jours = new double[28 * 24];
        }

        public override void CalculePasDeTemps(int pasDeTemps)
        {
            base.CalculePasDeTemps(pasDeTemps);

            // Row columns 0 to 24 hold the 25 per-step values in fixed order; the five-element
            // arrays below keep columns 8-12, 13-17 and 18-22 in index order.
            double Troseeq = _donneesMeteo.MatriceMeteo[pasDeTemps, 0];
            double tpsecA= _donneesMeteo.MatriceMeteo[pasDeTemps, 1];
            double w= _donneesMeteo.MatriceMeteo[pasDeTemps, 2];
            double Troseh= _donneesMeteo.MatriceMeteo[pasDeTemps, 3];
            double Patm= _donneesMeteo.MatriceMeteo[pasDeTemps, 4];
            double tcieleq= _donneesMeteo.MatriceMeteo[pasDeTemps, 5];
            double v= _donneesMeteo.MatriceMeteo[pasDeTemps, 6];
            double t_eau_ville = _donneesMeteo.MatriceMeteo[pasDeTemps, 7];
            double Mp1= _donneesMeteo.MatriceMeteo[pasDeTemps, 8];
            double Mp2= _donneesMeteo.MatriceMeteo[pasDeTemps, 9];
            double Mp3= _donneesMeteo.MatriceMeteo[pasDeTemps, 10];
            double Mp4= _donneesMeteo.MatriceMeteo[pasDeTemps, 11];
            double Mp5= _donneesMeteo.MatriceMeteo[pasDeTemps, 12];
            double Dp1= _donneesMeteo.MatriceMeteo[pasDeTemps, 13];
            double Dp2= _donneesMeteo.MatriceMeteo[pasDeTemps, 14];
            double Dp3= _donneesMeteo.MatriceMeteo[pasDeTemps, 15];
            double Dp4= _donneesMeteo.MatriceMeteo[pasDeTemps, 16];
            double Dp5= _donneesMeteo.MatriceMeteo[pasDeTemps, 17];
            double R1= _donneesMeteo.MatriceMeteo[pasDeTemps, 18];
            double R2= _donneesMeteo.MatriceMeteo[pasDeTemps, 19];
            double R3= _donneesMeteo.MatriceMeteo[pasDeTemps, 20];
            double R4= _donneesMeteo.MatriceMeteo[pasDeTemps, 21];
            double R5= _donneesMeteo.MatriceMeteo[pasDeTemps, 22];
            double gamma_s_N= _donneesMeteo.MatriceMeteo[pasDeTemps, 23];
            double l_s_N= _donneesMeteo.MatriceMeteo[pasDeTemps, 24];

            // Above 800 the temperature drops by 4 and the humidity by 1; above 400 up to 800, by
            // 2 and 1; at 400 or below nothing changes. E.g. altitude 600, tpsecA 10, w 7 gives 8
            // and 6.
            if (Parametres.Altitude > 800.0)
            {
                tpsecA = tpsecA - 4.0;
                w = w - 1.0;
            }
            else if (Parametres.Altitude > 400)
            {
                tpsecA = tpsecA - 2.0;
                w = w - 1.0;
            }


            TemperatureExterieure.ValeurDirecte = tpsecA;
            // The row value is divided by 1000, so 6 becomes 0.006.
            HumiditeSpecifique.ValeurDirecte = w / 1000.0;
            VitesseVent.ValeurDirecte = v;
            TemperatureEauVille.ValeurDirecte = t_eau_ville;
            // Angles are multiplied by NoyauConstantes.Pi / 180, the degrees-to-radians factor, so
            // 90 becomes about 1.5708.
            Gamma.ValeurDirecte = (gamma_s_N * NoyauConstantes.Pi / 180);
            Psi.ValeurDirecte = (l_s_N * NoyauConstantes.Pi / 180);
            RayonnementDirectParoi.ValeurDirecte = new double[] { Mp1, Mp2, Mp3, Mp4, Mp5 };
            RayonnementDiffusParoi.ValeurDirecte = new double[] { Dp1, Dp2, Dp3, Dp4, Dp5 };   
            RayonnementReflechiParoi.ValeurDirecte = new double[] { R1, R2, R3, R4, R5 };
            // Uses the corrected temperature: with tcieleq 2 and tpsecA 8 the result is hre times
            // -6.
            Qer.ValeurDirecte = NoyauConstantes.hre * (tcieleq - tpsecA);

            _sommeTemperaturesExterieures += tpsecA;
            _nombreDHeures += 1;
            // Step 672 lands in slot 0 and replaces step 0's value, so once full the buffer holds
            // the latest 672 values.
            _temperatures28jours[pasDeTemps % _temperatures28jours.Length] = tpsecA;
            // Take(_nombreDHeures) limits the average to written slots while fewer than 672 steps
            // have run, provided steps start at 0 and come in order; after steps 0, 1, 2 with 8,
            // 10, 12 it gives 10. From 672 steps on, the whole buffer is averaged.
            TemperatureMoyenne28jours.ValeurDirecte = _temperatures28jours.Take(_nombreDHeures).Average();
        }

        public override void Termine()
        {
            base.Termine();
            // If no step has run, 0.0 / 0 gives NaN.
            Resultats.TemperatureExterieureMoyenneAnnuelle = _sommeTemperaturesExterieures / _nombreDHeures;
        }

        /// <summary>
        /// Returns a new data instance for the matched combination, or null for an unknown period
        /// or zone code.
        /// </summary>
        private ThCExDonneesMeteo SelectionneDonneesMeteo()
        {
            switch (this.Parametres.Periode)
            {
                case PeriodeMeteo.Hiver:
                    {
                        switch (this.Parametres.ZoneClimatique)
                        {
                            case "H2C":
                                return new THCE2005_AGEN0401();
                            case "H2D":
                                return new THCE2005_CARP0401();
                            case "H2B":
                                return new THCE2005_LARO0401();
                            case "H1C":
                                return new THCE2005_MACO0401();
                            case "H1B":
                                return new THCE2005_NANC0401();
                            case "H3":
                                return new THCE2005_NICE0401();
                            case "H2A":
                                return new THCE2005_RENN0401();
                            case "H1A":
                                return new THCE2005_TRAP0401();
                            default:
                                return null;
                        }
                    }
                case PeriodeMeteo.Ete:
                    {
                        switch (this.Parametres.ZoneClimatique)
                        {
                            // For EA and EB, ZoneInterieur 1 selects the inland set and any other
                            // value the coastal one.
                            case "EA":
                                if (this.Parametres.ZoneInterieur == 1)
                                {
                                    return new THCE2005_Ea_interieur();
                                }
                                else
                                {
                                    return new THCE2005_Ea_littoral();
                                }
                            case "EB":
                                if (this.Parametres.ZoneInterieur == 1)
                                {
                                    return new THCE2005_Eb_interieur();
                                }
                                else
                                {
                                    return new THCE2005_Eb_littoral();
                                }
                            case "EC":
                                if (this.Parametres.ZoneInterieur == 1)
                                {
                                    // Inland EC splits by department: 32, 40, 47, 64 and 82 take
                                    // the _O set, all others the _E set.
                                    if (this.Parametres.Departement == 32 || this.Parametres.Departement == 40 || this.Parametres.Departement == 47 || this.Parametres.Departement == 64 || this.Parametres.Departement == 82)
                                    {
                                        return new THCE2005_Ec_interieur_O();
                                    }
                                    else
                                    {
                                        return new THCE2005_Ec_interieur_E();
                                    }
                                }
                                else
                                {
                                    return new THCE2005_Ec_littoral();
                                }
                            case "ED":
                                // ED tests ZoneInterieur == 2 for coastal, unlike EA to EC, so 1
                                // or any other value selects the inland set.
                                if (this.Parametres.ZoneInterieur == 2)
                                {
                                    // Coastal ED departments 6, 83, 99 and 100 take the _E set,
                                    // the rest the _O set.
                                    if (this.Parametres.Departement == 6 || this.Parametres.Departement == 83 || this.Parametres.Departement == 99 || this.Parametres.Departement == 100)
                                    {
                                        return new THCE2005_Ed_littoral_E();
                                    }
                                    else
                                    {
                                        return new THCE2005_Ed_littoral_O();
                                    }
                                }
                                else
                                {
                                    return new THCE2005_Ed_interieur();
                                }
                            default:
                                return null;
                        }
                    }
                // Any period other than Hiver and Ete yields null.
                default:
                    return null;
            }
        }
    }
}
