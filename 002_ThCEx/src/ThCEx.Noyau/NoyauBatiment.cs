/*
 * Models one building in a thermal calculation. It owns the lists of zones and photovoltaic units,
 * passes each calculation step down to the zones, and sums their results into building totals that
 * it writes to the shared NoyauSorties instance under ft_Num_BAT. m_INIT_BATIMENT must run first,
 * because it numbers the zones, sums the areas and sets each group's area shares. In the reference
 * period, each call to m_Calcule_Besoin_Consommation_Du_batiment adds to the ventilation loss
 * sums, and m_COMPILATION_Debits_moyens_Annuel_Groupe later turns those sums into averages. Clear
 * resets the totals so the object can be reused.
 */
using System;
using System.Collections.Generic;

namespace ThCEx.Noyau
{
    internal class NoyauBatiment
    {
        /// <summary>
        /// Source data, read only for shon, name and hbat; this class never writes to it.
        /// </summary>
        private readonly THCEX.THCEX_BATIMENT _donnees;
        private readonly NoyauZonesListe _zones;
        private readonly NoyauPVsListe _PVs;

        #region ft_

        public int ft_Num_BAT;
        public double ft_Abat;
        public double ft_ABate;
        public double ft_Ht;
        public double ft_Ht_C_Cref;
        /// <summary>
        /// Sum of the zones' fT_At_z, rebuilt by m_AtBat; m_init_ubat divides by it to get Ubat.
        /// </summary>
        private double ft_at;
        /// <summary>
        /// Sum of the zones' fT_AtBat_z, rebuilt in the same loop as ft_at.
        /// </summary>
        private double ft_atbat;
        public double fT_Ubat_Projet;
        public double ft_Ubat_max;
        public double fT_Ubat_Cep_Ref;
        public double fT_Ubat_base;
        public double fT_Ubat;

        /// <summary>
        /// Each m_Calcul_Hv call adds to these running sums,
        /// m_COMPILATION_Debits_moyens_Annuel_Groupe divides them, and Clear zeroes them.
        /// </summary>
        private double fT_Hv_hors_permea_moyen;
        public double fT_Hv_hors_permea;
        private double ft_Hv_total_moyen;
        public double fT_Hv_total;

        /// <summary>
        /// Eleven coefficients, one per reference category, chosen by m_UBAT_Remplissage_ai and
        /// indexed by category number minus one.
        /// </summary>
        private double[] fT_matrice_ai;

        /// <summary>
        /// ft_Ht plus the averaged total ventilation coefficient; only
        /// m_COMPILATION_Debits_moyens_Annuel_Groupe sets it.
        /// </summary>
        public double ft_H;

        #endregion

        #region Constructeur

        public NoyauBatiment(THCEX.THCEX_BATIMENT donnees, ThCEx.Parametres.ThCExParametresBatiment parametres)
        {
            _donnees = donnees;
            Parametres = parametres;

            _zones = new NoyauZonesListe();
            _PVs = new NoyauPVsListe();
        }

        #endregion

        #region Aliases

        /// <summary>
        /// CalculProjet, Periode, ZoneClimatique and Altitude from these settings choose the
        /// branches taken in the Ubat and ventilation code.
        /// </summary>
        public ThCEx.Parametres.ThCExParametresBatiment Parametres { get; set; }

        public NoyauZonesListe Zones
        {
            get { return _zones; }
        }

        public NoyauPVsListe PVs
        {
            get { return _PVs; }
        }

        public double shon
        {
            get { return _donnees.shon; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each zone passes the call on to its own groups; the building keeps no result of its own.
        /// </summary>
        public void m_Calcule_ResistanceRC_de_mes_Zones()
        {
            foreach (var _zone in _zones)
                _zone.m_Calcule_ResistanceRC_de_mes_Groupes();
        }

        public void m_INIT_Pas_En_Cours()
        {
            foreach (var _zone in _zones)
                _zone.m_INIT_Pas_En_Cours();
        }

        public void m_THE_Condition_initiale()
        {
            // m_AtBat must run before m_init_ubat, because Ubat divides by the ft_at that m_AtBat
            // sums.
            m_AtBat();
            m_init_ubat();
            foreach (var _zone in _zones)
                _zone.m_THE_Condition_initiale();
            m_Init_BATIMENT_COMMUN();

            foreach (var _zone in _zones)
            {
                foreach (NoyauGroupe _groupe in _zone.Groupes)
                {
                    // Only the Parois entries from index fT_Nb_baie up to fT_ipmax - 1 are set.
                    // Orientation codes below 5 take the group's fT_S_opv_e and all others take
                    // fT_S_oph_e, and the value is then copied into fT_Sw_1.
                    for (int _ip = _groupe.fT_Nb_baie; _ip < _groupe.fT_ipmax; _ip++)
                    {
                        if (_groupe.Parois[_ip].ori < 5)
                            _groupe.Parois[_ip].Sw_1 = _groupe.fT_S_opv_e;
                        else
                            _groupe.Parois[_ip].Sw_1 = _groupe.fT_S_oph_e;

                        _groupe.Parois[_ip].fT_Sw_1 = _groupe.Parois[_ip].Sw_1;
                    }
                }
            }
        }

        public void m_Calcule_Tic_du_batiment_ThE()
        {
            foreach (var _zone in _zones)
                _zone.m_Calcule_Tic_zone_ThE();
        }

        /// <summary>
        /// Calls each zone's m_init_ubat, adds its Ht, and records its area and Ht_C_Cref by
        /// enumeration index, then divides the total Ht by ft_at. Example: an Ht of 150 over an at
        /// of 300 gives an Ubat of 0.5.
        /// </summary>
        private void m_init_ubat()
        {
            ft_Ht = 0;
            var i = 0;
            foreach (var _zone in _zones)
            {
                _zone.m_init_ubat();
                ft_Ht = ft_Ht + _zone.ft_Ht;

                NoyauSorties.InstancePartagee.ZoneSurfacesUtiles[ft_Num_BAT, i] = _zone.ft_Az;
                NoyauSorties.InstancePartagee.ZoneHts[ft_Num_BAT, i] = _zone.ft_Ht_C_Cref;
                i++;
            }

            fT_Ubat = ft_Ht / ft_at;

            // Project runs (CalculProjet 1 or 2) and reference-period runs store Ubat in their own
            // output and break it down by category. Every other run stores it as the base value
            // and derives the limit from it.
            if (Parametres.CalculProjet == 1 || Parametres.CalculProjet == 2)
            {
                fT_Ubat_Projet = fT_Ubat;
                NoyauSorties.InstancePartagee.BatimentUbats[ft_Num_BAT] = fT_Ubat_Projet;
                ft_Ht_C_Cref = ft_Ht;
                m_Calcul_UBAT_Ai();
            }
            else
            {
                if (Parametres.Periode == ThCEx.Parametres.PeriodeRt2012.REFERENCE)
                {
                    fT_Ubat_Cep_Ref = fT_Ubat;
                    NoyauSorties.InstancePartagee.BatimentUbatsRef[ft_Num_BAT] = fT_Ubat_Cep_Ref;
                    ft_Ht_C_Cref = ft_Ht;
                    m_Calcul_UBAT_Ai();
                }
                else
                {
                    fT_Ubat_base = fT_Ubat;
                    NoyauSorties.InstancePartagee.BatimentUbatsBase[ft_Num_BAT] = fT_Ubat_base;

                    // The factor is 1.25 and becomes 1.5 as soon as any zone has a usage above 2.
                    // Example: with an Ubat of 0.5 and such a zone, the limit is 0.75.
                    var _Kmax = 1.25;

                    foreach (var _Zone in _zones)
                    {
                        if (_Zone.usage > 2)
                            _Kmax = 1.5;
                    }

                    ft_Ubat_max = fT_Ubat * _Kmax;
                }
            }
        }

        /// <summary>
        /// Chooses the table from the first two characters of ZoneClimatique; for H3 it also checks
        /// whether Altitude is at most 800. Any other prefix falls back to _ai_autres.
        /// </summary>
        private void m_UBAT_Remplissage_ai()
        {
            double[] _ai_H1_toutesAlti = { 0.36, 0.20, 0.27, 0.27, 1.5, 2.1, 1.8, 0.50, 0.90, 0.90, 0 };
            double[] _ai_H2_toutesAlti = { 0.36, 0.20, 0.27, 0.27, 1.5, 2.1, 1.8, 0.50, 0.90, 0.90, 0 };
            double[] _ai_H3_sousAlti = { 0.4, 0.25, 0.27, 0.36, 1.5, 2.3, 2.1, 0.50, 0.90, 0.90, 0 };
            double[] _ai_H3_surAlti = { 0.36, 0.20, 0.27, 0.27, 1.5, 2.1, 1.8, 0.50, 0.90, 0.90, 0 };

            double[] _ai_autres = { 0.4, 0.25, 0.27, 0.36, 1.5, 2.3, 2.1, 0.50, 0.90, 0.90, 0 };

            fT_matrice_ai = new double[11];

            if (Parametres.ZoneClimatique.Substring(0, 2) == "H1") fT_matrice_ai = _ai_H1_toutesAlti;
            else if (Parametres.ZoneClimatique.Substring(0, 2) == "H2") fT_matrice_ai = _ai_H2_toutesAlti;
            else if (Parametres.ZoneClimatique.Substring(0, 2) == "H3")
                if (Parametres.Altitude <= 800)
                    fT_matrice_ai = _ai_H3_sousAlti;
                else fT_matrice_ai = _ai_H3_surAlti;
            else
            {
                fT_matrice_ai = _ai_autres;
            }

            // The local arrays are created again on each call, so overwriting entries 8 and 9 when
            // a zone has usage 1 does not carry over to later calls.
            if (m_is_maison_individuelle())
            {
                fT_matrice_ai[8] = 0.70;
                fT_matrice_ai[9] = 0.70;
            }
        }

        /// <summary>
        /// For each reference category, builds the total size and a coefficient averaged over that
        /// size, then publishes both for every category that has a size. Categories are numbered
        /// from 1 in the data and must lie between 1 and 11 to fit the arrays.
        /// </summary>
        private void m_Calcul_UBAT_Ai()
        {
            var _somme_par_type_ai = new double[11];
            var _somme_par_type_ai_Ep = new double[11];

            // With CalculProjet 0, the coefficients come from the fixed table, scaled by the
            // vertical and horizontal ratios. Otherwise each element supplies its own area-times-U
            // or length-times-psi product.
            if (Parametres.CalculProjet == 0)
            {
                m_UBAT_Remplissage_ai();

                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (NoyauParoiOpaque _paroi in _groupe.ParoisOpaques)
                        {
                            _somme_par_type_ai[_paroi.Type_paroi_ref - 1] += _paroi.Surface * _paroi.fT_Ratio_op_ver *
                                                                             _paroi.fT_Ratio_op_hor;
                            _somme_par_type_ai_Ep[_paroi.Type_paroi_ref - 1] += _paroi.Surface *
                                                                                fT_matrice_ai[_paroi.Type_paroi_ref - 1] *
                                                                                _paroi.fT_Ratio_op_ver *
                                                                                _paroi.fT_Ratio_op_hor;
                        }
                    }
                }

                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (NoyauBaieProjet _baie in _groupe.Baies)
                        {
                            // Bays whose reference category is 6 and whose Type_baie is 1 use 5.80
                            // instead of the table coefficient; their size is counted the same way
                            // as other bays.
                            if (_baie.Type_baie_ref == 6 && _baie.Type_baie == 1)
                            {
                                _somme_par_type_ai[_baie.Type_baie_ref - 1] += _baie.Aparoi * _baie.fT_ratio_baie_ver *
                                                                               _baie.fT_ratio_baie_hor;
                                _somme_par_type_ai_Ep[_baie.Type_baie_ref - 1] += 5.80 * _baie.Aparoi *
                                                                                  _baie.fT_ratio_baie_ver *
                                                                                  _baie.fT_ratio_baie_hor;
                            }
                            else
                            {
                                _somme_par_type_ai[_baie.Type_baie_ref - 1] += _baie.Aparoi * _baie.fT_ratio_baie_ver *
                                                                               _baie.fT_ratio_baie_hor;
                                _somme_par_type_ai_Ep[_baie.Type_baie_ref - 1] += fT_matrice_ai[_baie.Type_baie_ref - 1] *
                                                                                  _baie.Aparoi * _baie.fT_ratio_baie_ver *
                                                                                  _baie.fT_ratio_baie_hor;
                            }
                        }
                    }
                }

                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (var _lineaire in _groupe.Lineaires)
                        {
                            // Linear elements add their length, not an area, to the same category
                            // sums.
                            _somme_par_type_ai[_lineaire.Type_Lineaire_ref - 1] += _lineaire.Longueur;
                            _somme_par_type_ai_Ep[_lineaire.Type_Lineaire_ref - 1] += _lineaire.Longueur *
                                                                                      fT_matrice_ai[_lineaire.Type_Lineaire_ref - 1];
                        }
                    }
                }
            }
            else
            {
                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (var _paroi in _groupe.ParoisOpaques)
                        {
                            _somme_par_type_ai[_paroi.Type_paroi_ref - 1] += _paroi.Surface;
                            _somme_par_type_ai_Ep[_paroi.Type_paroi_ref - 1] += _paroi.m_AU();
                        }
                    }
                }

                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (var _baie in _groupe.Baies)
                        {
                            _somme_par_type_ai[_baie.Type_baie_ref - 1] += _baie.Aparoi;
                            _somme_par_type_ai_Ep[_baie.Type_baie_ref - 1] += _baie.m_AU();
                        }
                    }
                }

                foreach (var _zone in _zones)
                {
                    foreach (var _groupe in _zone.Groupes)
                    {
                        foreach (var _lineaire in _groupe.Lineaires)
                        {
                            _somme_par_type_ai[_lineaire.Type_Lineaire_ref - 1] += _lineaire.Longueur;
                            _somme_par_type_ai_Ep[_lineaire.Type_Lineaire_ref - 1] += _lineaire.m_Lpsi();
                        }
                    }
                }
            }

            // Dividing each weighted sum by its size gives the mean coefficient. Example: surfaces
            // of 10 and 30 with products of 5 and 9 give 14 / 40 = 0.35. Categories with no size
            // are set to zero and not published, so no division by zero happens.
            for (var _gr = 0; _gr < 11; _gr++)
            {
                if (_somme_par_type_ai[_gr] == 0)
                    _somme_par_type_ai_Ep[_gr] = 0;
                else
                {
                    NoyauSorties.InstancePartagee.Add_EX_SURFACE_AI(ft_Num_BAT, _gr, _somme_par_type_ai[_gr]);
                    _somme_par_type_ai_Ep[_gr] = _somme_par_type_ai_Ep[_gr] / _somme_par_type_ai[_gr];
                    NoyauSorties.InstancePartagee.Add_EX_UBAT_AI(ft_Num_BAT, _gr, _somme_par_type_ai_Ep[_gr]);
                }
            }
        }

        /// <summary>
        /// Zeroes both building sums before adding each zone's freshly computed values, so repeated
        /// calls do not count anything twice.
        /// </summary>
        private void m_AtBat()
        {
            ft_at = 0;
            ft_atbat = 0;

            foreach (var _zone in _zones)
            {
                _zone.m_AtBat();

                ft_at = ft_at + _zone.fT_At_z;
                ft_atbat = ft_atbat + _zone.fT_AtBat_z;
            }
        }

        public void m_INIT_BATIMENT()
        {
            NoyauSorties.InstancePartagee.Rempli_SHON(ft_Num_BAT, _donnees.shon);
            NoyauSorties.InstancePartagee.Rempli_NomBatiment(ft_Num_BAT, _donnees.name);

            // Récup infos PV
            foreach (var _PV in _PVs)
            {
                _PV.fT_cle_bat = ft_Num_BAT;
                _PV.m_Init();
            }

            // The zone and building area fields are increased with +=, so they must be zero
            // beforehand; calling this again without Clear adds the group areas a second time.
            foreach (var _zone in _zones)
            {
                foreach (var _groupe in _zone.Groupes)
                {
                    _zone.fT_AZe += _groupe.AGr;
                    _zone.ft_Az += _groupe.AGr;
                }
                ft_ABate += _zone.fT_AZe;
            }

            // The areas must be summed first, because m_init_ubat writes the zone ft_Az values
            // accumulated just above.
            m_AtBat();
            m_init_ubat();

            var i = 0;
            foreach (var _zone in _zones)
            {
                _zone.ft_NumeroZone = i;
                _zone.fT_cle_bat = ft_Num_BAT;

                // Gives each group's share of the building area and of its zone area. Example: a
                // 20 m² group in a 50 m² zone of a 200 m² building gets 0.1 and 0.4.
                foreach (var _groupe in _zone.Groupes)
                {
                    _groupe.fT_p_Agr = _groupe.AGr / ft_ABate;
                    _groupe.ft_p_Agr_permea = _groupe.AGr / _zone.fT_AZe;
                }

                i++;
            }

            // ft_Abat is recomputed from the zones after m_INIT_ZONE, and m_Init_BATIMENT_COMMUN
            // needs it as the divisor in the usage ratio test.
            ft_Abat = 0;
            foreach (var _zone in _zones)
            {
                _zone.m_INIT_ZONE(_donnees.hbat);
                ft_Abat = ft_Abat + _zone.ft_Az;
            }

            m_Init_BATIMENT_COMMUN();

            foreach (var _zone in _zones)
            {
                _zone.m_Init_PCC100();
            }
        }

        /// <summary>
        /// Returns true as soon as one zone has usage 1, whatever the other zones are.
        /// </summary>
        public bool m_is_maison_individuelle()
        {
            foreach (var _Zone in _zones)
            {
                switch (_Zone.usage)
                {
                    case 1:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each zone's permeability setup runs before the building-wide usage check.
        /// </summary>
        private void m_Init_BATIMENT_COMMUN()
        {
            foreach (var _Zone in _zones)
            {
                _Zone.m_init_permea_zone();
                _Zone.m_init_repartition_permea_entree_air_façade();
            }

            m_AUTRES2005_usage();
        }

        /// <summary>
        /// Flags the building when zones with usage 1 or 2 cover at least 90 % of ft_Abat. Example:
        /// 95 of 100 m² gives 0.95 and adds the flag; 85 of 100 m² does not.
        /// </summary>
        public void m_AUTRES2005_usage()
        {
            double _S_MM = 0;

            foreach (var _Zone in _zones)
            {
                if (_Zone.usage == 1 || _Zone.usage == 2)
                    _S_MM += _Zone.ft_Az;
            }

            if (_S_MM / ft_Abat >= 0.9)
                NoyauSorties.InstancePartagee.Add_AUTRES2005_usage(ft_Num_BAT);
        }

        public void m_Calcule_Besoin_Consommation_Du_batiment()
        {
            foreach (var _Zone in _zones)
                _Zone.m_Calcule_Besoin_De_la_Zone();

            // Ventilation coefficients are added up only in the reference period, after the zone
            // needs for the step have been computed.
            if (Parametres.Periode == ThCEx.Parametres.PeriodeRt2012.REFERENCE)
                m_Calcul_Hv();
        }

        public void m_Calcul_Annuel_PVS()
        {
            foreach (var _pv in _PVs)
                _pv.mEpv();

            if (Parametres.Periode == ThCEx.Parametres.PeriodeRt2012.REFERENCE)
            {
                // In the reference period, each unit's I_Epv is split evenly over the zones and
                // added to each zone's output slot 6. With two units and four zones, every zone
                // receives two quarters.
                foreach (var _pv in _PVs)
                {
                    var j = 0;
                    foreach (var _zone in _zones)
                    {
                        NoyauSorties.InstancePartagee.Add_Watt_zone(ft_Num_BAT, j, 6, 0, _pv.I_Epv / _zones.Count); // Le 6 correspond à la production photovoltaique
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// Combines three groups of flows into two coefficients: the zone mass flows converted to
        /// volume, the window ventilation flows, and the summed CTA fi_QmaAN. The result is then
        /// added to the running sums.
        /// </summary>
        private void m_Calcul_Hv()
        {
            double _Q4pa = 0;
                // Air réglementaire au soufflage (allure principale) à travers les bouches ou grilles autoréglables
            const double _ro_air = 1.22;
                //densité de l air utilisée pour conversion m3 en kg (en supposant pression 1atm et température 15°C)

            double _Qmintsou = 0;
            double _Qmdefsouf = 0;
            double _Qvasou = 0;
            double _Qvasou_fen = 0;

            foreach (var _Zone in _zones)
            {
                // The zone mass flows are multiplied by 3600 and divided by the air density so
                // they can be added to the volume flows.
                _Qmintsou = _Qmintsou + _Zone.fI_Qmententr * 3600 / _ro_air;
                _Qmdefsouf = _Qmdefsouf + _Zone.fI_Qmdefentr * 3600 / _ro_air;
            }

            foreach (var _Zone in _zones)
            {
                foreach (var _CTA in _Zone.CTAs)
                {
                    _Qvasou = _Qvasou + _CTA.fI_Qvasou;
                }
            }

            foreach (var _Zone in _zones)
            {
                foreach (var _Groupe in _Zone.Groupes)
                {
                    foreach (var _bv in _Groupe.Ventilations)
                    {
                        // The zone's fI_Iocc flag chooses between the occupied and unoccupied
                        // window flow of each ventilation entry.
                        if (_Zone.fI_Iocc == 1)
                            _Qvasou_fen = _Qvasou_fen + _bv.fT_QvfenSou_occ;
                        else
                            _Qvasou_fen = _Qvasou_fen + _bv.fT_QvfenSou_inoc;
                    }
                }
            }

            foreach (var _Zone in _zones)
            {
                foreach (var _CTA in _Zone.CTAs)
                {
                    _Q4pa = _Q4pa + _CTA.fi_QmaAN;
                }
            }

            // The coefficient without permeability leaves out the fI_Qmdefentr flow; only the
            // total includes it.
            fT_Hv_hors_permea = _Q4pa * NoyauConstantes.CpAir + 0.34 * (_Qvasou_fen + _Qmintsou);
            fT_Hv_total = fT_Hv_hors_permea + 0.34 * _Qmdefsouf;

            fT_Hv_hors_permea_moyen += fT_Hv_hors_permea;
            ft_Hv_total_moyen += fT_Hv_total;
        }

        /// <summary>
        /// Divides the sums by 8760 and adds the total to ft_Ht, overwriting the last per-step
        /// values. It must run after all m_Calcul_Hv calls.
        /// </summary>
        public void m_COMPILATION_Debits_moyens_Annuel_Groupe()
        {
            fT_Hv_hors_permea = fT_Hv_hors_permea_moyen / 8760;
            fT_Hv_total = ft_Hv_total_moyen / 8760;
            ft_H = ft_Ht + fT_Hv_total;
        }

        /// <summary>
        /// Zeroes the building totals and accumulators, then clears every PV and zone; the lists
        /// keep their members.
        /// </summary>
        public void Clear()
        {
            ft_Num_BAT = 0;
            ft_Abat = 0;
            ft_ABate = 0;
            ft_Ht = 0;
            fT_Ubat_Projet = 0;
            ft_Ubat_max = 0;
            fT_Ubat_Cep_Ref = 0;
            fT_Ubat = 0;
            fT_Hv_hors_permea_moyen = 0;
            ft_Hv_total_moyen = 0;

            foreach (var _pv in _PVs)
                _pv.Clear();

            foreach (var _zone in _zones)
                _zone.Clear();
        }

        #endregion
    }

    /// <summary>
    /// Typed list of NoyauSolaireStockage with only a parameterless constructor.
    /// </summary>
    internal class NoyauSolaireStockagesListe : List<NoyauSolaireStockage>
    {
        public NoyauSolaireStockagesListe()
        {
        }
    }

    /// <summary>
    /// Typed list of NoyauGeneration, built the same way.
    /// </summary>
    internal class NoyauGenerationsListe : List<NoyauGeneration>
    {
        public NoyauGenerationsListe()
        {
        }
    }
}
