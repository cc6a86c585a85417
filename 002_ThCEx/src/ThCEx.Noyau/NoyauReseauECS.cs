using THCEX;

namespace ThCEx.Noyau
{
    // les variables suffixées par fi_ sont des variables intermédiaires en cours de TS
    // les variables temporaires en cours de time step sont suffixées par fT_
    // méthodes suffixées par m_
    internal class NoyauReseauECS
    {
        // Le lien avec les données
        private THCEX_RESEAU_ECS _donnees;

        // Variables internes
        private double fT_Lvc;

        public double ratio_ecs
        {
            get { return _donnees.ratio_ecs; }
        }

        public int ID_generation_ecs
        {
            get { return _donnees.ID_generation_ecs; }
        }

        public double ft_Az_ecs, ft_Az; // paramètres passés
        public double fi_Qdw_col, fi_Qdw_rec;
        public int fT_Usage; // paramètres passés

        private double fI_RdistEcs;

        public double fi_Qw, fi_Qdw;
        public double fI_Pcirc_ecs, fI_Qcirc_ecs;

        public int fT_cle_bat, fT_cle_Zone;

        // variables intermédiaires de calcul
        private double fI_Debit_ecs, fT_Lb_def, fT_DeltaP_boucle_ecs, fi_Phyd_boucle_ecs, fI_Eff_circ;

        // variables rajoutées
        // fT_Occ est l'occupation de la zone
        public int fI_Occ;

        // variables rajoutées pour la gestion de l'inoccupation ECS des batiments non résidentiels
        public int fT_duree_vacances_max_an_ecs;
        public int fT_duree_vacances_usage_ecs;

        public NoyauGeneration fi_generation_ecs;

        // Constructeur : il faut un lien avec les données
        public NoyauReseauECS(THCEX_RESEAU_ECS donnees)
        {
            _donnees = donnees;
        }

        /// <summary>
        /// Per-step reset: occupancy restarts at zero because m_pertes_reseau_ecs keeps the maximum
        /// seen during the step.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            fi_Qdw_rec = 0.0;
            fI_Occ = 0;
        }

        /// <summary>
        /// Needs fT_Usage and a non-zero ft_Az set beforehand. Lvc of -1 means not entered, so the
        /// length is estimated from usage. E.g. ft_Az 1000, ratio_ecs 1: usage 1 gives Lvc 200 and
        /// fI_RdistEcs 0.2; any other usage gives 50 and 0.05.
        /// </summary>
        public void m_Init()
        {
            // calcule de la longueur du réseau
            if (_donnees.Lvc == -1.0) // Cas courant: Lvc non entré par l'utilisateur
            {
                switch (fT_Usage)
                {
                    // bureaux ou éducation
                    case 1: // Bureau
                    case 2: // Ecole
                    case 3: // Université
                    case 8: // Sanitaire
                    // Sites isolés
                    case 18: // Sites isoles 
                    case 19: // Sites isoles 
                    case 20: // Sites isoles 
                    case 21: // Sites isoles 
                    case 22: // Sites isoles 
                    case 23: // Sites isoles 
                    case 24: // Sites isoles 
                    case 25: // Sites isoles 
                        fT_Lvc = 0.2 * ft_Az * _donnees.ratio_ecs;
                        break;
                    // tous les autres cas
                    default:
                        fT_Lvc = 0.05 * ft_Az * _donnees.ratio_ecs;
                        break;
                }
            }
            else
            {
                fT_Lvc = _donnees.Lvc;
            }
            // Etablissement de la facteur lineique
            fI_RdistEcs = fT_Lvc / ft_Az;
        }

        /// <summary>
        /// Occupancy is the maximum over all calls in the step and is passed to the ECS generation
        /// at the end. fi_generation_ecs must be set; Clear leaves it null. A distribution type
        /// other than 1 to 4 leaves every loss term at zero.
        /// </summary>
        public void m_pertes_reseau_ecs(int occ)
        {
            fI_Occ = System.Math.Max(fI_Occ, occ);

            // io_pm : variables spécifiques des pertes electriques de la boucle (utilisées pour les circulateurs)

            // Initialisation

            double fI_pom = 0.0;      // Perte reseau distribution primaire /1.08
            double fI_po = 0.0;       // Perte reseau distribution secondaire /1.08

            double fI_Qdw_rec = 0.0;

            fi_Qdw_col = 0.0;

            fI_Pcirc_ecs = 0.0;
            double po = 0.0;

            switch (_donnees.Type_distribution_ecs)
            {
                case 1: // boucle 
                    // Primary loss is half the linear ratio times the need, e.g. fI_RdistEcs 0.2
                    // and fi_Qw 100 give 10.
                    fI_pom = 0.50 * fI_RdistEcs * fi_Qw;
                    fI_po = 0.0;
                    fI_Qdw_rec = 0.0;
                    po = 0.0;
                    break;

                case 2: // arbo boucle 
                    double F1 = 0.4 * ft_Az_ecs;
                    fI_pom = 0.50 * fI_RdistEcs * fi_Qw;
                    fI_po = 0.5 * (F1 / ft_Az) * fi_Qw;
                    fI_Qdw_rec = 0.0;
                    po = 0.0;
                    break;

                case 3: // arbo passante 
                    fI_pom = 0.50 * fI_RdistEcs * fi_Qw;
                    fI_po = 0.0;
                    fI_Qdw_rec = 0.0;

                    // Collective loss is 14% of the need here and 7% in case 4; 80% of it is lost
                    // and 20% is recovered. E.g. fi_Qw 100 gives 14, of which 11.2 is lost and 2.8
                    // recovered.
                    fi_Qdw_col = 0.14 * fi_Qw;

                    po = 0.80 * fi_Qdw_col;
                    fI_Qdw_rec = 0.20 * fi_Qdw_col;      // récupération sans remettre en ECS (RT)

                    // A Pcirc_ecs of -1 means no circulator power was entered, so it is estimated
                    // from loop length and pressure drop with a 20 W floor.
                    if (_donnees.Pcirc_ecs == -1.0)
                    {
                        fi_Qdw = fi_Qdw_col;
                        fI_Debit_ecs = fi_Qdw / 5.815;

                        // E.g. ft_Az_ecs 400 and NBN 4 give a loop of 2 * (2 * 10 + 3 * 3.5) = 61
                        // m and a pressure term of 0.2 * 61 + 10 = 22.2.
                        fT_Lb_def = 2.0 * (2.0 * System.Math.Pow(ft_Az_ecs / _donnees.NBN, 0.5) + 3.0 * (_donnees.NBN - 0.5));
                        fT_DeltaP_boucle_ecs = 0.2 * fT_Lb_def + 10.0;
                        fi_Phyd_boucle_ecs = fI_Debit_ecs * fT_DeltaP_boucle_ecs / 3.6; // diviser par 3600 et multiplier par 2000 pour le créneau 1 à 20W

                        fI_Eff_circ = System.Math.Pow(fi_Phyd_boucle_ecs, 0.324) / 15.3;

                        // Zero hydraulic power gives zero efficiency; the floor is used instead of
                        // dividing by it.
                        if (fI_Eff_circ == 0.0)
                            fI_Pcirc_ecs = 20.0;
                        else
                            fI_Pcirc_ecs = System.Math.Max(20.0, fi_Phyd_boucle_ecs / fI_Eff_circ);
                    }
                    else
                        fI_Pcirc_ecs = _donnees.Pcirc_ecs;

                    fI_Qcirc_ecs = fI_Pcirc_ecs;
                    break;

                case 4: // réseau collectif passant 
                    fI_pom = 0.50 * fI_RdistEcs * fi_Qw;
                    fI_po = 0.0;
                    fI_Qdw_rec = 0.0;

                    fi_Qdw_col = 0.07 * fi_Qw;

                    po = 0.80 * fi_Qdw_col;
                    fI_Qdw_rec = 0.20 * fi_Qdw_col;      // récupération sans remettre en ECS (RT)

                    fI_Qcirc_ecs = fi_Qdw_col * 1000;
                    break;
            }

            // The recovered part is also counted in the total loss. 48% of primary plus collective
            // loss is reported as recoverable, e.g. (10 + 11.2) * 0.48 = 10.176.
            fi_Qdw = fI_pom + fI_po + po + fI_Qdw_rec;
            fi_Qdw_rec = (fI_pom + po) * 0.48;

            // J'appelle Energie et pertes ECS dans Gen_ECS par le biais de Generation
            fi_generation_ecs.m_ECS_reseau_energie_pertes_recup(fT_cle_bat, fT_cle_Zone, fi_Qw, fi_Qdw, fi_Qdw_rec);

            //Affectation des synthese
            NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat, fT_cle_Zone, 4, 0, fI_Qcirc_ecs);
            // Circulator power is in watts, so it is divided by 1000 for the kilowatt synthesis.
            NoyauSorties.InstancePartagee.Add_synthese_KiloWatt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_aux_dist_ecs, fI_Qcirc_ecs / 1000);

            fi_generation_ecs.fI_Occ = fI_Occ;
        }

        // libération des variables
        public void Clear()
        {
            // Only the need, the building key and the generation link are reset; all other fields
            // keep their last values.
            fi_Qw = 0;
            fT_cle_bat = 0;
            fi_generation_ecs = null;
        }
    }
}
// Fin de classe
