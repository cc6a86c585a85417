/*
 * Wraps one emission input record and adds the working values the calculation fills in for it. The
 * properties read and write straight through to that record, while the public fields hold per-step
 * results such as sensible, latent and fan powers. Reset methods zero those fields and pass the
 * reset on to the attached water emitter network. Copy clones the working state over the same
 * input record. m_Calcul_Mensuelle_Emission_aux pushes the fan power into the shared NoyauSorties
 * totals.
 */
namespace ThCEx.Noyau
{
    class NoyauEmission
    {
        /// <summary>
        /// Working copies of the four Dtv values; they start at zero and are separate from the
        /// Dtvsch to Dtvtfr properties, which forward to the input record.
        /// </summary>
        public double fT_Dtvsch;
        public double fT_Dtvtch;
        public double fT_Dtvsfr;
        public double fT_Dtvtfr;

        public double fI_PsensREF;
        public double fI_PsensCHA;

        public double fI_PsensREFreq;
        public double fI_PsensCHAreq;

        public double fI_QmarecircBatt;

        public double fI_Pventil;
        public double fI_Tsat_fr;
        public double fi_Wsat;
        public double fI_Platent;

        /// <summary>
        /// Building and zone keys that select where this emission's amounts go in the NoyauSorties
        /// accumulators.
        /// </summary>
        public int fT_cle_bat;
        public int fT_cle_Zone;

        public double fT_ventilateur_PUIS;

        /// <summary>
        /// Input record shared with the caller and with every clone made by Copy; it is set only in
        /// the constructor.
        /// </summary>
        THCEX.THCEX_EMISSION _donnees;
        /// <summary>
        /// Clear accepts a null network here, whereas Copy always dereferences it.
        /// </summary>
        Noyau.NoyauReseauEauEmetteur _reseauEauEmetteur;


        /// <summary>
        /// Setters like this one write into the input record itself, so the change is seen by every
        /// NoyauEmission built over the same record, clones included.
        /// </summary>
        public double ratio_emission_ch
        {
            get
            {
                return _donnees.ratio_emission_ch;
            }
            set
            {
                _donnees.ratio_emission_ch = value;
            }
        }
        public double ratio_emission_fr
        {
            get
            {
                return _donnees.ratio_emission_fr;
            }
            set
            {
                _donnees.ratio_emission_fr = value;
            }
        }
        public int Type_emetteur_ch
        {
            get
            {
                return _donnees.Type_emetteur_ch;
            }
            set
            {
                _donnees.Type_emetteur_ch = value;
            }
        }
        public int Type_emetteur_fr
        {
            get
            {
                return _donnees.Type_emetteur_fr;
            }
            set
            {
                _donnees.Type_emetteur_fr = value;
            }
        }
        public int id_DAV
        {
            get
            {
                return _donnees.id_DAV;
            }
        }
        public double Xb
        {
            get
            {
                return _donnees.Xb;
            }
            set
            {
                _donnees.Xb = value;
            }
        }
        public int TypeRegulation_fr
        {
            get
            {
                return _donnees.TypeRegulation_fr;
            }
        }
        public int Type_Gest_Ventilateur
        {
            get
            {
                return _donnees.Type_Gest_Ventilateur;
            }
            set
            {
                _donnees.Type_Gest_Ventilateur = value;
            }
        }
        public int classe_variation_spatiale_ch
        {
            get
            {
                return _donnees.classe_variation_spatiale_ch;
            }
        }
        public int classe_variation_spatiale_fr
        {
            get
            {
                return _donnees.classe_variation_spatiale_fr;
            }
        }
        public int variation_temporelle_ch
        {
            get
            {
                return _donnees.variation_temporelle_ch;
            }
        }
        public int variation_temporelle_fr
        {
            get
            {
                return _donnees.variation_temporelle_fr;
            }
        }
        public double Dtvsch
        {
            get
            {
                return _donnees.Dtvsch;
            }
            set
            {
                _donnees.Dtvsch = value;
            }
        }
        public double Dtvsfr
        {
            get
            {
                return _donnees.Dtvsfr;
            }
            set
            {
                _donnees.Dtvsfr = value;
            }
        }
        public double Dtvtch
        {
            get
            {
                return _donnees.Dtvtch;
            }
            set
            {
                _donnees.Dtvtch = value;
            }
        }
        public double Dtvtfr
        {
            get
            {
                return _donnees.Dtvtfr;
            }
            set
            {
                _donnees.Dtvtfr = value;
            }
        }
        public int hauteur_locaux
        {
            get
            {
                return _donnees.hauteur_locaux;
            }
        }

        public NoyauReseauEauEmetteur ReseauEauEmetteur
        {
            get
            {
                return _reseauEauEmetteur;
            }
            set
            {
                _reseauEauEmetteur = value;
            }
        }

        /// <summary>
        /// Keeps a reference to the input rather than copying it; the four fT_Dtv fields are zeroed
        /// explicitly, although fields already default to zero.
        /// </summary>
        public NoyauEmission(THCEX.THCEX_EMISSION donnees)
        {
            _donnees = donnees;

            fT_Dtvsch = 0;
            fT_Dtvsfr = 0;
            fT_Dtvtch = 0;
            fT_Dtvtfr = 0;
        }

        /// <summary>
        /// The clone shares the same input record but gets its own value of every working field and
        /// its own copy of the emitter network. ReseauEauEmetteur must therefore be assigned before
        /// calling, or a NullReferenceException is thrown.
        /// </summary>
        public NoyauEmission Copy()
        {
            return new NoyauEmission(_donnees)
            {
                fI_Platent = this.fI_Platent,
                fI_PsensCHA = this.fI_PsensCHA,
                fI_PsensCHAreq = this.fI_PsensCHAreq,
                fI_PsensREF = this.fI_PsensREF,
                fI_PsensREFreq = this.fI_PsensREFreq,
                fI_Pventil = this.fI_Pventil,
                fI_QmarecircBatt = this.fI_QmarecircBatt,
                fI_Tsat_fr = this.fI_Tsat_fr,
                fi_Wsat = this.fi_Wsat,
                fT_cle_bat = this.fT_cle_bat,
                fT_cle_Zone = this.fT_cle_Zone,
                fT_Dtvsch = this.fT_Dtvsch,
                fT_Dtvsfr = this.fT_Dtvsfr,
                fT_Dtvtch = this.fT_Dtvtch,
                fT_Dtvtfr = this.fT_Dtvtfr,
                fT_ventilateur_PUIS = this.fT_ventilateur_PUIS,
                ReseauEauEmetteur = this.ReseauEauEmetteur.Copy()
            };
        }

        /// <summary>
        /// Adds the current fI_Pventil to a zone entry and to two building syntheses,
        /// synt_conso_aux_autres and synt_conso_vent_locaux, so the same watts are counted in each
        /// of these totals.
        /// </summary>
        public void m_Calcul_Mensuelle_Emission_aux()
        {
            NoyauSorties.InstancePartagee.Add_Watt_zone(fT_cle_bat, fT_cle_Zone, 3, 0, fI_Pventil);
            NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_aux_autres, fI_Pventil);
            NoyauSorties.InstancePartagee.Add_synthese_Watt(fT_cle_bat, NoyauSorties.InstancePartagee.synt_conso_vent_locaux, fI_Pventil);
        }

        /// <summary>
        /// Zeroes only the four per-step powers; the required powers, recirculated flow and
        /// saturation values carry over into the next step. The network reset runs when the input
        /// has a RESEAU, so ReseauEauEmetteur must be assigned in that case.
        /// </summary>
        public void m_INIT_Pas_En_Cours()
        {
            fI_Platent = 0;
            fI_PsensREF = 0;
            fI_PsensCHA = 0;
            fI_Pventil = 0;

            if (_donnees.RESEAU != null)
            {
                _reseauEauEmetteur.m_INIT_Pas_En_Cours();
            }
        }

        /// <summary>
        /// Loads the fan power from the input record into fT_ventilateur_PUIS; Clear does not reset
        /// this field.
        /// </summary>
        public void m_INIT_Emetteur()
        {
            fT_ventilateur_PUIS = _donnees.ventilateur_PUIS;
        }

        /// <summary>
        /// Full reset of the working state except fT_cle_Zone and fT_ventilateur_PUIS, which keep
        /// their values; fT_cle_bat goes back to zero.
        /// </summary>
        public void Clear()
        {
            fT_Dtvsch = 0;
            fT_Dtvtch = 0;
            fT_Dtvsfr = 0;
            fT_Dtvtfr = 0;

            fI_PsensREF = 0;
            fI_PsensCHA = 0;

            fI_PsensREFreq = 0;
            fI_PsensCHAreq = 0;

            fI_QmarecircBatt = 0;

            fI_Pventil = 0;
            fI_Tsat_fr = 0;
            fi_Wsat = 0;
            fI_Platent = 0;

            fT_cle_bat = 0;

            // Unlike m_INIT_Pas_En_Cours, this tests the network object itself, so Clear works
            // whether or not a network is attached.
            if (_reseauEauEmetteur != null)
            {
                _reseauEauEmetteur.Clear();
            }
        }
    }
}
