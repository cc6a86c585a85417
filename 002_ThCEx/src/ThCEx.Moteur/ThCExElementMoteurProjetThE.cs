/*
 * Specialises the project engine element for the ThE calculation. Demarre runs the base start-up,
 * then gives every building its ThE initial condition before the shared m_Init_commun. Each time
 * step, after the base step and m_INIT_Pas_En_Cours, every building computes its needs and
 * consumption and then its ThE Tic. Only after that are the generations asked for the energy to
 * supply and their charge, losses and consumption. Termine copies per-group results into the
 * shared NoyauSorties instance, indexed by the position of building, zone and group.
 */
using ThCEx.Noyau;
using ThCEx.ServicesDonnees;

namespace ThCEx.Moteur
{
    // Encapsulation des éléments du projet pour le moteur
    internal class ThCExElementMoteurProjetThE : ThCExElementMoteurProjet
    {
        public ThCExElementMoteurProjetThE(ThCEx.Parametres.ThCExParametresProjet parametres) : base(parametres)
        {
        }
        public override void Demarre()
        {
            base.Demarre();
            m_condition_initiale_ThE();
        }

        public override void CalculePasDeTemps(int pasDeTemps)
        {
            base.CalculePasDeTemps(pasDeTemps);
            m_INIT_Pas_En_Cours();
            // All buildings finish this step before the first generation is evaluated in the loop
            // below.
            foreach (NoyauBatiment b in Batiments)
            {
                b.m_Calcule_Besoin_Consommation_Du_batiment();
                b.m_Calcule_Tic_du_batiment_ThE();
            }

            // Calcul des charges réelles et données sur les générateurs
            foreach (NoyauGeneration g in Generations)
            {
                g.m_Energie_a_fournir();
                g.m_charge_perte_consommation_de_la_generation();
            }
        }

        public override void Termine()
        {
            base.Termine();
            // ibat, izone and igroupe are positions in enumeration order, not identifiers. izone
            // restarts at 0 for each building and igroupe for each zone, so the output arrays need
            // room for the largest zone and group counts found, or the writes below go out of
            // range.
            int ibat = 0;
            int izone;
            int igroupe;
            foreach (NoyauBatiment b in Batiments)
            {
                izone = 0;                
                foreach (NoyauZone z in b.Zones)
                {
                    igroupe = 0;
                    foreach (NoyauGroupe g in z.Groupes)
                    {
                        // Each group stores its ThE Tic, then twenty averaged values: Qvdef,
                        // Qvent, Qvafen, QvCond and Qva, each for Ent/Ext or Sou/rep and for the
                        // _occ and _inoc periods.
                        NoyauSorties.InstancePartagee.TicsGroupe[ibat, izone, igroupe] = g.fI_Tic_ThE;

                        NoyauSorties.InstancePartagee.grp_QvdefEnt_moy_occ[ibat, izone, igroupe] = g.fI_QvdefEnt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvdefExt_moy_occ[ibat, izone, igroupe] = g.fI_QvdefExt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvdefEnt_moy_inoc[ibat, izone, igroupe] = g.fI_QvdefEnt_moy_inoc;
                        NoyauSorties.InstancePartagee.grp_QvdefExt_moy_inoc[ibat, izone, igroupe] = g.fI_QvdefExt_moy_inoc;

                        NoyauSorties.InstancePartagee.grp_QventEnt_moy_occ[ibat, izone, igroupe] = g.fI_QventEnt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QventExt_moy_occ[ibat, izone, igroupe] = g.fI_QventExt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QventEnt_moy_inoc[ibat, izone, igroupe] = g.fI_QventEnt_moy_inoc;
                        NoyauSorties.InstancePartagee.grp_QventExt_moy_inoc[ibat, izone, igroupe] = g.fI_QventExt_moy_inoc;

                        NoyauSorties.InstancePartagee.grp_QvafenSou_moy_occ[ibat, izone, igroupe] = g.fI_QvafenSou_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvafenRep_moy_occ[ibat, izone, igroupe] = g.fI_QvafenRep_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvafenSou_moy_inoc[ibat, izone, igroupe] = g.fI_QvafenSou_moy_inoc;
                        NoyauSorties.InstancePartagee.grp_QvafenRep_moy_inoc[ibat, izone, igroupe] = g.fI_QvafenRep_moy_inoc;

                        NoyauSorties.InstancePartagee.grp_QvCondEnt_moy_occ[ibat, izone, igroupe] = g.fI_QvCondEnt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvCondExt_moy_occ[ibat, izone, igroupe] = g.fI_QvCondExt_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvCondEnt_moy_inoc[ibat, izone, igroupe] = g.fI_QvCondEnt_moy_inoc;
                        NoyauSorties.InstancePartagee.grp_QvCondExt_moy_inoc[ibat, izone, igroupe] = g.fI_QvCondExt_moy_inoc;

                        NoyauSorties.InstancePartagee.grp_QvaSou_moy_occ[ibat, izone, igroupe] = g.fI_QvaSou_moy_occ;
                        NoyauSorties.InstancePartagee.grp_Qvarep_moy_occ[ibat, izone, igroupe] = g.fI_Qvarep_moy_occ;
                        NoyauSorties.InstancePartagee.grp_QvaSou_moy_inoc[ibat, izone, igroupe] = g.fI_QvaSou_moy_inoc;
                        NoyauSorties.InstancePartagee.grp_Qvarep_moy_inoc[ibat, izone, igroupe] = g.fI_Qvarep_moy_inoc;

                        igroupe += 1;
                    }
                    izone += 1;
                }
                ibat += 1;
            }
        }

        /// <summary>
        /// Every building receives m_THE_Condition_initiale before m_Init_commun runs once for the
        /// whole element.
        /// </summary>
        private void m_condition_initiale_ThE()
        {   
                foreach (NoyauBatiment b in Batiments)
                {
                    b.m_THE_Condition_initiale();
                }

                m_Init_commun();
        }

    }
}
