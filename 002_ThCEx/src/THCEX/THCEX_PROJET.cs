/*
 * Runs a building energy calculation for a project and writes its results as XML. Inputs come from
 * the public properties or from XMLLoad. RUN builds a tree of core buildings and generations
 * through the Construire methods, links it to weather, calendar, monthly and heating/cooling
 * engine elements, and drives them on the process-wide ThCExCadenceur scheduler for 8760 annual
 * steps. Under the conditions checked in RUN, it then runs 168 summer steps that reuse the same
 * tree. The ConstruireSorties methods then read the process-wide NoyauSorties store into Sorties,
 * and Cancel acts through the _annule flag and the scheduler's Arrete.
 */
namespace THCEX
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using ThCEx.Moteur;
    using ThCEx.Noyau;
    using ThCEx.Parametres;
    using ThCEx.ServicesDonnees;
    using ThCEx.Sorties;
    using ThCEx.ServicesSorties;
    using ThCEx.ServicesMoteur;

    /// <summary>
    /// ProgId registers the class for COM activation under that name, and AutoDual generates a dual
    /// interface, so COM clients can call every public member, including the properties and events
    /// below, either early-bound or late-bound.
    /// </summary>
    [ProgId("THCEX_PROJET"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class THCEX_PROJET
    {
        /// <summary>
        /// COM activation needs a public parameterless constructor. Nothing is initialised here, so
        /// BATIMENTS and GENERATIONS stay null until XMLLoad or the caller sets them, and RUN
        /// dereferences both.
        /// </summary>
        public THCEX_PROJET()
        {
        }
        
        /// <summary>
        /// Raised on each scheduler step with a whole percentage computed in LorsDUnPasDeTemps; it
        /// is invoked only when at least one handler is attached.
        /// </summary>
        public event ProgressEventHandler Progress;

        /// <summary>
        /// Raised with no arguments by Cancel after the scheduler has been told to stop, so a
        /// listener learns of the cancellation even though RUN returns without writing results.
        /// </summary>
        public event CancelReportEventHandler CancelReport;

        /// <summary>
        /// Folder for the result file. If it is null or empty when RUN reaches the output step, it
        /// is replaced by the folder holding this assembly, and that replacement stays in the
        /// property for later runs.
        /// </summary>
        public string outpath { get; set; }

        /// <summary>
        /// Result file name, combined with outpath. An empty value becomes Sorties_THCEX.xml during
        /// RUN and is kept afterwards.
        /// </summary>
        public string outfile { get; set; }

        /// <summary>
        /// Copied into the Nom of the results; XMLLoad overwrites it from the file.
        /// </summary>
        public string name { get; set; }
        
        /// <summary>
        /// Read from the executing assembly on each access, so it reports the version of the
        /// library that performs the calculation; ConstruireSortiesProjet stores it in the results.
        /// </summary>
        public string version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        
        /// <summary>
        /// Forwarded unchanged to the project, building, zone, group and generator parameters, and
        /// copied to the Calcul field of the results.
        /// </summary>
        public int calcul_projet { get; set; }
        
        /// <summary>
        /// Only the value 1 has an effect in this file: it allows the summer pass in RUN, together
        /// with the other conditions there, and selects the summer progress formula in
        /// LorsDUnPasDeTemps during that pass.
        /// </summary>
        public int calcul_ThE { get; set; }

        /// <summary>
        /// Passed only to the project parameters, as DateProjet.
        /// </summary>
        public int Projet_date { get; set; }

        /// <summary>
        /// Every climate lookup in the file uses this value: winter, summer and solar zones, base
        /// heating temperature, sequential gap and the residential label coefficient all come from
        /// NoyauAides with it. A value of 900 or more skips the summer pass in RUN.
        /// </summary>
        public int Departement { get; set; }
	
        /// <summary>
        /// Only 1 and 2 map to a climate label in the results, and any other value gives an empty
        /// label. It is also given to the weather parameters as ZoneInterieur, but only for the
        /// summer pass.
        /// </summary>
        public int Climat_interieur { get; set; }
        
        /// <summary>
        /// Used by the weather, building and group parameters. For residential buildings it also
        /// feeds the altitude coefficient that scales the renovation targets.
        /// </summary>
        public double Altitude { get; set; }

        public string MessageAlerte { get; set; }
        
        public string MessageErreur { get; set; }

        /// <summary>
        /// Input buildings, read by index through Count and Item; it must be non-null before RUN.
        /// The output builders read building i of this collection alongside index i of the results
        /// store, so the order here is the order of the results.
        /// </summary>
        public THCEX_BATIMENTS BATIMENTS { get; set; }

        /// <summary>
        /// Input generations, handled like BATIMENTS: they are required before RUN, and their index
        /// order is the order used to read the per-generation result arrays in
        /// ConstruireSortiesGeneration.
        /// </summary>
        public THCEX_GENERATIONS GENERATIONS { get; set; }
        
        /// <summary>
        /// Set to null at the start of RUN and assigned only when a run finishes without
        /// cancellation, so after a cancelled run it stays null.
        /// </summary>
        public ThCExSortiesProjet Sorties { get; private set; }

        /// <summary>
        /// Records which pass is running, for LorsDUnPasDeTemps to scale progress. RUN sets it to
        /// An before the annual pass and to Ete before the summer pass.
        /// </summary>
        private PeriodeMeteo Periode { get; set; }

        /// <summary>
        /// Cancellation flag: cleared at the start of RUN, set by Cancel, and checked by RUN after
        /// the annual pass and again before any output is built.
        /// </summary>
        private bool _annule;

        /// <summary>
        /// Parses the file through the shared data factory and copies the entry's values into this
        /// object. Only input fields are replaced: outpath, outfile and any previous Sorties are
        /// left as they were. BATIMENTS and GENERATIONS take the collections returned by the
        /// factory.
        /// </summary>
        public void XMLLoad(string XMLFile)
        {
            var entree = ThCExFabriqueDonneesProjet.InstancePartagee.CreeEntreeProjetAPartirDe(XMLFile);
            this.name = entree.name;
            this.calcul_projet = entree.calcul_projet;
            this.calcul_ThE = entree.calcul_ThE;
            this.Projet_date = entree.Projet_date;
            this.Departement = entree.Departement;
            this.Climat_interieur = entree.Climat_interieur;
	        this.Altitude = entree.Altitude;
            this.BATIMENTS = entree.BATIMENTS;
            this.GENERATIONS = entree.GENERATIONS;
        }
        
        /// <summary>
        /// Writes the current inputs, not the results. The shared project service turns this object
        /// into an XML element, and that element is saved to the given path.
        /// </summary>
        public void save(string XMLFile)
        {
            var entreeXML = ThCExServicesProjet.InstancePartagee.CreeXMLElementAPartirDe(this);
            entreeXML.Save(XMLFile);
        }
        
        /// <summary>
        /// Runs the whole calculation synchronously: the annual pass, the optional summer pass,
        /// then result building and XML output. It returns early, with no results and no file, if
        /// Cancel was called.
        /// </summary>
        public void RUN()
        {
            // Clearing the results and the flag first means that a cancelled or failing run never
            // leaves an earlier run's results in Sorties.
            this.Sorties = null;
            this._annule = false;
            // Core constants are initialised on every run, before any parameter or core object is
            // created.
            NoyauConstantes.Initialize();

            // Periode An makes the progress handler use the plain 8760-step scale during the
            // annual pass.
            this.Periode = PeriodeMeteo.An;

            // The calendar, weather and heating/cooling manager parameters created here are reused
            // for the summer pass: RUN changes these same objects rather than creating new ones.
            var parametresCalendrier = new ThCExParametresCalendrier();
            parametresCalendrier.Periode = PeriodeMeteo.An;
            var parametresMeteo = new ThCExParametresMeteo();
            parametresMeteo.Periode = PeriodeMeteo.An;
            parametresMeteo.Altitude = this.Altitude;
            parametresMeteo.Departement = this.Departement;
            // The annual weather uses the winter zone of the department; the summer pass replaces
            // it with the summer zone.
            parametresMeteo.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;
            var parametresGestionnaireChaudFroid = new ThCExParametresGestionnaireChaudFroid();
            // CTA preheating starts off and is turned on if any air handling unit, in any zone of
            // any building, has a prechauffage_Tcons above zero; zero or negative values leave it
            // off.
            parametresGestionnaireChaudFroid.PrechauffageCTA = false;
            parametresGestionnaireChaudFroid.Periode = PeriodeMeteo.An;

            for (int i = 0; i < this.BATIMENTS.Count; i++)
            {
                for (int j = 0; j < this.BATIMENTS.Item(i).ZONES.Count; j++)
                {
                    for (int k = 0; k < this.BATIMENTS.Item(i).ZONES.Item(j).CTAS.Count; k++)
                    {
                        // The break leaves only the CTA loop. The zone and building loops keep
                        // scanning, which cannot turn the flag back off.
                        if (this.BATIMENTS.Item(i).ZONES.Item(j).CTAS.Item(k).prechauffage_Tcons > 0)
                        {
                            parametresGestionnaireChaudFroid.PrechauffageCTA = true;
                            break;
                        }
                    }
                }
            }

            // The project parameters carry the calculation option, the date and the winter zone.
            // For the summer pass, the same object is extended with the buildings and generations
            // already built.
            var parametresProjet = new ThCExParametresProjet();
            parametresProjet.CalculProjet = this.calcul_projet;
            parametresProjet.DateProjet = this.Projet_date;
            parametresProjet.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;
            
            // One engine element per concern, each taking its parameter object at construction.
            var moteurMeteo = new ThCExElementMoteurMeteo(parametresMeteo);
            var moteurCalendrier = new ThCExElementMoteurCalendrier(parametresCalendrier);
            var moteurCalculsMensuels = new ThCExElementMoteurCalculsMensuels();
            var moteurGestionnaireChaudFroid = new ThCExElementMoteurGestionnaireChaudFroid(parametresGestionnaireChaudFroid);
            var moteurProjet = new ThCExElementMoteurProjetThC(parametresProjet);

            // Fills the project element with the core buildings and generations; the same element
            // is returned.
            moteurProjet = this.ConstruireProjet(moteurProjet);
            // Links the project element to the calendar, weather, heating/cooling manager and
            // monthly elements before any of them is handed to the scheduler.
            ThCExServicesMoteur.InstancePartagee.LieElementsMoteur(moteurProjet, moteurCalendrier, moteurMeteo, moteurGestionnaireChaudFroid, moteurCalculsMensuels);

            // Elements go into the shared scheduler in the order weather, calendar, monthly,
            // project, manager; the summer pass registers its elements in the same order.
            ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurMeteo);
            ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurCalendrier);
            ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurCalculsMensuels);
            ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurProjet);
            ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurGestionnaireChaudFroid);

            // The step handler is attached once, before the annual pass, and detached after the
            // summer pass, so both passes report progress through it.
            ThCExCadenceur.InstancePartagee.CalculsPasDeTemps += this.LorsDUnPasDeTemps;
            // Runs steps 0 to 8760 of the annual pass, one per hour of a 365-day year, which
            // matches the 8760 divisor in the progress handler. Cancel interrupts this call
            // through Arrete.
            ThCExCadenceur.InstancePartagee.Demarre(0, 8760);
            // The scheduler is shared across the process, so its element list is cleared after
            // each pass; otherwise the summer pass and any later RUN would also drive these annual
            // elements.
            ThCExCadenceur.InstancePartagee.EffaceListeElementsMoteur();

            // The summer pass runs only when calcul_ThE is 1, the department is below 900 and the
            // annual pass was not cancelled; otherwise control goes straight to the output step.
            if (this.Departement < 900 && this.calcul_ThE == 1 && !this._annule)
            {
                this.Periode = PeriodeMeteo.Ete;

                // The shared parameter objects are switched to summer before new engine elements
                // are built from them. The weather also takes the summer zone and the interior
                // climate value.
                parametresCalendrier.Periode = PeriodeMeteo.Ete;
                parametresMeteo.Periode = PeriodeMeteo.Ete;
                parametresMeteo.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneEte;
                parametresMeteo.ZoneInterieur = this.Climat_interieur;
                parametresGestionnaireChaudFroid.Periode = PeriodeMeteo.Ete;

                // Fresh weather, calendar, monthly and manager elements are created for the summer
                // pass from the changed parameters.
                moteurMeteo = new ThCExElementMoteurMeteo(parametresMeteo);
                moteurCalendrier = new ThCExElementMoteurCalendrier(parametresCalendrier);
                moteurCalculsMensuels = new ThCExElementMoteurCalculsMensuels();
                moteurGestionnaireChaudFroid = new ThCExElementMoteurGestionnaireChaudFroid(parametresGestionnaireChaudFroid);
                // Through the project parameters, the summer project element receives the
                // buildings and generations built for the annual pass instead of building a new
                // tree.
                parametresProjet.Batiments = moteurProjet.Batiments;
                parametresProjet.Generations = moteurProjet.Generations;
                var moteurProjetThE = new ThCExElementMoteurProjetThE(parametresProjet);

                // Switches the reachable core parameters from An to Ete before the summer elements
                // are linked and registered.
                moteurProjetThE = this.InitialiseProjetThE(moteurProjetThE);
                ThCExServicesMoteur.InstancePartagee.LieElementsMoteur(moteurProjetThE, moteurCalendrier, moteurMeteo, moteurGestionnaireChaudFroid, moteurCalculsMensuels);

                ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurMeteo);
                ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurCalendrier);
                ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurCalculsMensuels);
                ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurProjetThE);
                ThCExCadenceur.InstancePartagee.AjouteElementMoteur(moteurGestionnaireChaudFroid);

                // The summer pass has 168 steps, seven days of hourly steps. Added to the annual
                // 8760, this gives the 8928 total used by the summer progress formula.
                ThCExCadenceur.InstancePartagee.Demarre(0, 168);
                ThCExCadenceur.InstancePartagee.EffaceListeElementsMoteur();
            }
            // Detaching here stops a second RUN on this object from attaching the handler twice to
            // the shared scheduler, which would report each step twice.
            ThCExCadenceur.InstancePartagee.CalculsPasDeTemps -= this.LorsDUnPasDeTemps;
            // A cancelled run stops here, before defaults are filled in, results are built or a
            // file is written, so Sorties stays null.
            if (this._annule)
            {
                return;
            }


            // Default output folder: the directory of the assembly that holds this class, taken
            // from its Location.
            if(String.IsNullOrEmpty(this.outpath)){
                this.outpath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(THCEX_PROJET)).Location);
            }
            if(String.IsNullOrEmpty(this.outfile)){
                this.outfile = "Sorties_THCEX.xml";
            }
            // Results are built from the shared results store and then written to outpath combined
            // with outfile. For example, when both were empty, the file is the assembly folder
            // plus Sorties_THCEX.xml.
            this.Sorties = this.ConstruireSortiesProjet();
            ThCExServicesSortiesProjet.InstancePartagee.EnregistrerSortiesEnXml(this.Sorties, Path.Combine(this.outpath, this.outfile));
        }

        /// <summary>
        /// Sets the flag first, then asks the shared scheduler to stop, then raises CancelReport if
        /// anyone is listening. RUN notices the flag only after Demarre returns, and then skips the
        /// summer pass and the outputs. Outside a run, the flag is cleared again at the start of
        /// the next RUN.
        /// </summary>
        public void Cancel()
        {
            this._annule = true;
            ThCExCadenceur.InstancePartagee.Arrete();
            if (this.CancelReport != null)
            {
                this.CancelReport();
            }
        }

        public void Progression()
        {
        }

        /// <summary>
        /// Converts the scheduler step number into a whole percentage for Progress. The cast
        /// truncates toward zero, so 100 is reached only on the last step of a scale.
        /// </summary>
        private void LorsDUnPasDeTemps(object sender, PasDeTempsEventArgs e)
        {
            int avancement;
            if (this.calcul_ThE == 1 && this.Periode == PeriodeMeteo.Hiver)
            {
                avancement = (int)(((e.PasDeTemps + 1) * 100) / 8928d);
            }
            else if (this.calcul_ThE == 1 && this.Periode == PeriodeMeteo.Ete)
            {
                // Summer steps are offset by the 8760 annual steps plus one: step 0 gives 876100 /
                // 8928 = 98, and step 167 gives 892800 / 8928 = 100.
                avancement = (int)(((e.PasDeTemps + 8761) * 100) / 8928d);
            }
            else
            {
                // Annual scale: step 0 gives 100 / 8760, truncated to 0; step 87 gives 8800 /
                // 8760, truncated to 1; step 8759 gives 100.
                avancement = (int)(((e.PasDeTemps + 1) * 100) / 8760d);

            }
            if (this.Progress != null)
            {
                this.Progress(avancement);
            }
        }

        /// <summary>
        /// Builds one core building per input building and one core generation per input
        /// generation, in input order, and returns the element it was given after filling it.
        /// </summary>
        private ThCExElementMoteurProjetThC ConstruireProjet(ThCExElementMoteurProjetThC elementProjet)
        {
            // Because of the round trip through an XML element, the core objects are built from
            // the same representation that save writes, rather than from the live BATIMENTS
            // collection.
            var entree = ThCExServicesProjet.InstancePartagee.CreeEntreeAPartirDe(
                ThCExServicesProjet.InstancePartagee.CreeXMLElementAPartirDe(this));

            for (int i = 0; i < entree.BATIMENTS.Count; i++)
            {
                var entreeBatiment = entree.BATIMENTS.Item(i);                
                var batiment = this.ConstruireBatiment(entreeBatiment);
                elementProjet.Batiments.Add(batiment);
            }

            for (int i = 0; i < entree.GENERATIONS.Count; i++)
            {
                var entreeGeneration = entree.GENERATIONS.Item(i);
                var generation = this.ConstruireGeneration(entreeGeneration);
                elementProjet.Generations.Add(generation);
            }
            
            return elementProjet;
        }

        /// <summary>
        /// Builds a core building with annual, winter-zone parameters, then its zones through
        /// ConstruireZone and its photovoltaic entries. Each PV gets its own parameter object
        /// holding only the department's solar zone; it has no Periode, so the summer pass leaves
        /// it unchanged.
        /// </summary>
        private NoyauBatiment ConstruireBatiment(THCEX_BATIMENT donneesBatiment)
        {
            var parametresBatiment = new ThCExParametresBatiment();
            parametresBatiment.Altitude = this.Altitude;
            parametresBatiment.CalculProjet = this.calcul_projet;
            parametresBatiment.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;
            parametresBatiment.Periode = PeriodeMeteo.An;

            NoyauBatiment batiment = new NoyauBatiment(donneesBatiment, parametresBatiment);
            for (int i = 0; i < donneesBatiment.ZONES.Count; i++)
            {
                var donneesZone = donneesBatiment.ZONES.Item(i);
                var zone = this.ConstruireZone(donneesZone);
                batiment.Zones.Add(zone);
            }
            for (int i = 0; i < donneesBatiment.PVS.Count; i++)
            {
                var parametresPV = new ThCExParametresPV();
                parametresPV.ZoneSolaire = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneSolaire;
                var donneesPV = donneesBatiment.PVS.Item(i);
                batiment.PVs.Add(new NoyauPV(donneesPV,parametresPV));
            }
            return batiment;
        }

        /// <summary>
        /// Builds a core generation with the department's base heating temperature, then its solar
        /// systems and generators. It always adds an intermediate water network with the same base
        /// temperature, and InitialiseProjetThE relies on ReseauEauInter being set.
        /// </summary>
        private NoyauGeneration ConstruireGeneration(THCEX_GENERATION donneesGeneration)
        {
            var parametresGeneration = new ThCExParametresGeneration();
            parametresGeneration.Periode = PeriodeMeteo.An;
            parametresGeneration.TemperatureBaseChauffage = NoyauAides.ObtenirTemperatureBaseChauffagePour(this.Departement);

            NoyauGeneration generation = new NoyauGeneration(donneesGeneration, parametresGeneration);
            for (int i = 0; i < donneesGeneration.SOLAIRES_SYSTEMES.Count; i++)
            {
                var donneesSolaireSysteme = donneesGeneration.SOLAIRES_SYSTEMES.Item(i);
                var solaireSysteme = this.ConstruireSolaireSysteme(donneesSolaireSysteme);
                generation.SolairesSystemes.Add(solaireSysteme);
            }
            for (int i = 0; i < donneesGeneration.GENERATEURS.Count; i++)
            {
                THCEX_GENERATEUR donneesGenerateur = donneesGeneration.GENERATEURS.Item(i);

                generation.Generateurs.Add(this.ConstruireGenerateur(donneesGenerateur));
            }
            var parametresReseauInter = new ThCExParametresReseauEauInter();
            parametresReseauInter.Periode = PeriodeMeteo.An;
            parametresReseauInter.TemperatureBaseChauffage = parametresGeneration.TemperatureBaseChauffage;
            var reseauInter = new NoyauReseauEauInter(donneesGeneration.Reseau_Inter, parametresReseauInter);
            generation.ReseauEauInter = reseauInter;
            return generation;
        }

        /// <summary>
        /// Builds a core zone with its groups, domestic hot water networks and air handling units.
        /// The networks take no parameter object, while each CTA gets its own annual parameter
        /// object, which InitialiseProjetThE switches one by one.
        /// </summary>
        private NoyauZone ConstruireZone(THCEX_ZONE donneesZone)
        {
            var parametresZone = new ThCExParametresZone();
            parametresZone.CalculProjet = this.calcul_projet;
            parametresZone.Periode = PeriodeMeteo.An;
            parametresZone.TemperatureBaseChauffage = NoyauAides.ObtenirTemperatureBaseChauffagePour(this.Departement);

            NoyauZone zone = new NoyauZone(donneesZone, parametresZone);
            for (int i = 0; i < donneesZone.GROUPES.Count; i++)
            {
                var donneesGroupe = donneesZone.GROUPES.Item(i);
                var groupe = this.ConstruireGroupe(donneesGroupe);
                zone.Groupes.Add(groupe);
            }

            for (int j = 0; j < donneesZone.RESEAUX_ECS.Count; j++)
            {
                var donneesReseauEcs = donneesZone.RESEAUX_ECS.Item(j);
                zone.ReseauxECS.Add(new NoyauReseauECS(donneesReseauEcs));
            }

            for (int k = 0; k < donneesZone.CTAS.Count; k++)
            {
                var donneesCTA = donneesZone.CTAS.Item(k);
                var parametresCTA = new ThCExParametresCTA();
                parametresCTA.Periode = PeriodeMeteo.An;
                var CTA = new NoyauCTA(donneesCTA, parametresCTA);
                zone.CTAs.Add(CTA);
            }
            return zone;
        }

        /// <summary>
        /// Builds a solar system with the winter climate zone, then its collectors, floors,
        /// storages and water heaters, none of which takes a parameter object. The system
        /// parameters carry no Periode, so the summer pass leaves them unchanged.
        /// </summary>
        private NoyauSolaireSystem ConstruireSolaireSysteme(THCEX_SOLAIRE_SYSTEM donneesSolaireSysteme)
        {
            var parametresSolaireSysteme = new THCExParametresSolaireSystem();
            parametresSolaireSysteme.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;

            NoyauSolaireSystem solaireSysteme = new NoyauSolaireSystem(donneesSolaireSysteme, parametresSolaireSysteme);
            for (int i = 0; i < donneesSolaireSysteme.SOLAIRES_CAPTEURS.Count; i++)
            {
                var donneesSolaireCapteur = donneesSolaireSysteme.SOLAIRES_CAPTEURS.Item(i);
                solaireSysteme.Capteurs.Add(new NoyauSolaireCapteur(donneesSolaireCapteur));
            }
            for (int i = 0; i < donneesSolaireSysteme.SOLAIRES_planchers.Count; i++)
            {
                var donneesSolairePlancher = donneesSolaireSysteme.SOLAIRES_planchers.Item(i);
                solaireSysteme.Planchers.Add(new NoyauSolairePlancher(donneesSolairePlancher));
            }
            for (int i = 0; i < donneesSolaireSysteme.SOLAIRES_stockages.Count; i++)
            {
                var donneesSolaireStockage = donneesSolaireSysteme.SOLAIRES_stockages.Item(i);
                solaireSysteme.Stockages.Add(new NoyauSolaireStockage(donneesSolaireStockage));
            }
            for (int i = 0; i < donneesSolaireSysteme.SOLAIRES_CHAUFFE_EAUX.Count; i++)
            {
                var donneesChauffeeau = donneesSolaireSysteme.SOLAIRES_CHAUFFE_EAUX.Item(i);
                solaireSysteme.ChauffeEaux.Add(new NoyauSolaireChauffeEau(donneesChauffeeau));
            }
            return solaireSysteme;
        }

        /// <summary>
        /// Builds a core generator with annual, winter-zone parameters and adds its domestic hot
        /// water storages, which take no parameters.
        /// </summary>
        private NoyauGenerateur ConstruireGenerateur(THCEX_GENERATEUR donneesGenerateur)
        {
            var parametres = new ThCExParametresGenerateur();
            parametres.CalculProjet = this.calcul_projet;
            parametres.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;
            parametres.Periode = PeriodeMeteo.An;
            NoyauGenerateur generateur = new NoyauGenerateur(donneesGenerateur, parametres);

            for (int i = 0; i < donneesGenerateur.STOCKAGES_ECS.Count; i++)
            {
                var donneesStockageEcs = donneesGenerateur.STOCKAGES_ECS.Item(i);
                generateur.StockagesECS.Add(new NoyauStockageECS(donneesStockageEcs));
            }
            return generateur;
        }
        
        /// <summary>
        /// Builds a core group with the fullest parameter set in the tree (altitude, calculation
        /// option, sequential gap, base temperature and winter zone). Its emissions go through
        /// ConstruireEmission; windows, lighting, ventilation, linear and opaque wall entries are
        /// built directly from the input data.
        /// </summary>
        private NoyauGroupe ConstruireGroupe(THCEX_GROUPE donneesGroupe)
        {
            var parametresGroupe = new ThCExParametresGroupe();
            parametresGroupe.Altitude = this.Altitude;
            parametresGroupe.CalculProjet = this.calcul_projet;
            parametresGroupe.EcartSequentiel = NoyauAides.ObtenirEcartSequentielAvec(this.Departement);
            parametresGroupe.Periode = PeriodeMeteo.An;
            parametresGroupe.TemperatureBaseChauffage = NoyauAides.ObtenirTemperatureBaseChauffagePour(this.Departement);
            parametresGroupe.ZoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement).ZoneHiver;

            NoyauGroupe groupe = new NoyauGroupe(donneesGroupe, parametresGroupe);
            for (int i = 0; i < donneesGroupe.EMISSIONS.Count; i++)
            {
                var donneesEmission = donneesGroupe.EMISSIONS.Item(i);
                var emission = this.ConstruireEmission(donneesEmission);
                groupe.Emissions.Add(emission);
            }
            for (int i = 0; i < donneesGroupe.BAIES_PROJET.Count; i++)
            {
                var donneesBaieProjet = donneesGroupe.BAIES_PROJET.Item(i);
                groupe.Baies.Add(new NoyauBaieProjet(donneesBaieProjet));
            }
            for (int i = 0; i < donneesGroupe.ECLAIRAGES.Count; i++)
            {
                var donneesEclairage = donneesGroupe.ECLAIRAGES.Item(i);
                groupe.Eclairages.Add(new NoyauEclairage(donneesEclairage));
            }
            for (int i = 0; i < donneesGroupe.VENTILATIONS.Count; i++)
            {
                var donneesVentilation = donneesGroupe.VENTILATIONS.Item(i);
                var ventilation = new NoyauVentilation(donneesVentilation);
                groupe.Ventilations.Add(ventilation);
            }
            for (int i = 0; i < donneesGroupe.LINEAIRES.Count; i++)
            {
                var donneesLineaire = donneesGroupe.LINEAIRES.Item(i);
                groupe.Lineaires.Add(new NoyauLineaire(donneesLineaire));
            }
            for (int i = 0; i < donneesGroupe.PAROI_OPAQUES.Count; i++)
            {
                var donneesParoiOpaque = donneesGroupe.PAROI_OPAQUES.Item(i);
                groupe.ParoisOpaques.Add(new NoyauParoiOpaque(donneesParoiOpaque));
            }
            return groupe;
        }

        /// <summary>
        /// Every emission gets an emitter water network with its own annual parameters and the
        /// department's base heating temperature; InitialiseProjetThE reads ReseauEauEmetteur on
        /// each emission without checking it.
        /// </summary>
        private NoyauEmission ConstruireEmission(THCEX_EMISSION donneesEmission)
        {
            var parametresEmetteur = new ThCExParametresReseauEauEmetteur();
            parametresEmetteur.Periode = PeriodeMeteo.An;
            parametresEmetteur.TemperatureBaseChauffage = NoyauAides.ObtenirTemperatureBaseChauffagePour(this.Departement);

            NoyauEmission emission = new NoyauEmission(donneesEmission);
            NoyauReseauEauEmetteur reseau = new NoyauReseauEauEmetteur(donneesEmission.RESEAU, parametresEmetteur);
            emission.ReseauEauEmetteur = reseau;
            return emission;
        }

        /// <summary>
        /// Walks the buildings and generations handed to the summer project element. It sets
        /// Periode to Ete on the parameters of buildings, zones, groups, emitter networks, CTAs,
        /// generations, generators and intermediate networks, which are all the kinds that the
        /// Construire methods set to An. Each RUN builds a new tree, so the next annual pass starts
        /// from An again.
        /// </summary>
        private ThCExElementMoteurProjetThE InitialiseProjetThE(ThCExElementMoteurProjetThE projet)
        {
            foreach (NoyauBatiment batiment in projet.Batiments)
            {
                batiment.Parametres.Periode = PeriodeMeteo.Ete;
                foreach (NoyauZone zone in batiment.Zones)
                {
                    zone.Parametres.Periode = PeriodeMeteo.Ete;
                    foreach (NoyauGroupe groupe in zone.Groupes)
                    {
                        groupe.Parametres.Periode = PeriodeMeteo.Ete;
                        foreach (NoyauEmission emission in groupe.Emissions)
                        {
                            emission.ReseauEauEmetteur.Parametres.Periode = PeriodeMeteo.Ete;
                        }
                    }
                    foreach (NoyauCTA CTA in zone.CTAs)
                    {
                        CTA.Parametres.Periode = PeriodeMeteo.Ete;
                    }
                }
            }
            foreach (NoyauGeneration generation in projet.Generations)
            {
                generation.Parametres.Periode = PeriodeMeteo.Ete;
                foreach (NoyauGenerateur generateur in generation.Generateurs)
                {
                    generateur.Parametres.Periode = PeriodeMeteo.Ete;
                }
                generation.ReseauEauInter.Parametres.Periode = PeriodeMeteo.Ete;
            }
            return projet;
        }

        /// <summary>
        /// Assembles the project-level results: header values, both climate zones and the climate
        /// label, then one result per input building and per input generation, read by index from
        /// the shared NoyauSorties instance.
        /// </summary>
        private ThCExSortiesProjet ConstruireSortiesProjet()
        {
            var sorties = new ThCExSortiesProjet();
            sorties.Version = this.version;
            sorties.Calcul = this.calcul_projet;
            sorties.Nom = this.name;

            var zoneClimatique = NoyauAides.ObtenirZoneClimatiquePour(this.Departement);
            sorties.ZoneHiver = zoneClimatique.ZoneHiver;
            sorties.ZoneEte = zoneClimatique.ZoneEte;

            // Climat_interieur values 1 and 2 give the two known labels; 0 or any other value
            // gives an empty string.
            if (this.Climat_interieur == 1)
            {
                sorties.Climat = "intérieure";
            }
            else if (this.Climat_interieur == 2)
            {
                sorties.Climat = "littorale";
            }
            else
            {
                sorties.Climat = "";
            }

            // Building results are added in input order, so the list matches BATIMENTS index by
            // index.
            for (int i = 0; i < this.BATIMENTS.Count; i++)
            {
                var sortiesBatiment = this.ConstruireSortiesBatiment(i);
                sorties.Batiments.Add(sortiesBatiment);
            }

            for (int i = 0; i < this.GENERATIONS.Count; i++)
            {
                var sortiesGeneration = this.ConstruireSortiesGeneration(i);
                sorties.Generations.Add(sortiesGeneration);
            }

            sorties.Rapport = "";

            // Must stay after both loops, because every building and generation result above is
            // read from NoyauSorties.InstancePartagee.
            NoyauSorties.DetruireInstance();

            return sorties;
        }

        /// <summary>
        /// Copies the results of building nbBatiment from the shared store. Primary energy values
        /// are copied as stored, while final, required and generation energies are divided by the
        /// building's shon to give values per unit of that area.
        /// </summary>
        private ThCExSortiesBatiment ConstruireSortiesBatiment(int nbBatiment)
        {
            THCEX_BATIMENT donneesBatiment = this.BATIMENTS.Item(nbBatiment);
            ThCExSortiesBatiment sortiesBatiment = new ThCExSortiesBatiment();
            sortiesBatiment.Nom = donneesBatiment.name;
            sortiesBatiment.SHON = donneesBatiment.shon;
            
            // Usage 1 is reported as residential and any other value as non-residential; the same
            // test selects the renovation targets further down.
            if (NoyauSorties.InstancePartagee.Get_AUTRES2005_usage(nbBatiment) == 1)
            {
                sortiesBatiment.Usage = "Résidentiel";
            }
            else
            {
                sortiesBatiment.Usage = "Non résidentiel";
            }

            sortiesBatiment.Cep = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.CEP];
            sortiesBatiment.Cep_p = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.CEP_p];
            sortiesBatiment.Cep_max = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.CEP_MAX];

            // The three-argument form takes a use (0 heating, 1 cooling, 2 hot water) and then an
            // energy (0 electricity, 1 gas, 2 fuel oil, 3 solar, 4 heat network, 5 wood, 6 other),
            // as the property names on each line show.
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 0);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 1);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 2);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 3);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 4);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 5);
            sortiesBatiment.EnergiePrimaireChauffage.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 0, 6);

            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 0);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 1);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 2);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 3);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 4);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 5);
            sortiesBatiment.EnergiePrimaireRefroidissement.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 1, 6);

            sortiesBatiment.EnergiePrimaireECS.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 0);
            sortiesBatiment.EnergiePrimaireECS.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 1);
            sortiesBatiment.EnergiePrimaireECS.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 2);
            sortiesBatiment.EnergiePrimaireECS.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 3);
            sortiesBatiment.EnergiePrimaireECS.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 4);
            sortiesBatiment.EnergiePrimaireECS.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 5);
            sortiesBatiment.EnergiePrimaireECS.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 2, 6);

            // The two-argument form takes a use only: 6 photovoltaic, 4 auxiliaries, 3
            // ventilation, 5 lighting.
            sortiesBatiment.EnergiePrimairePhotovoltaique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 6);
            sortiesBatiment.EnergiePrimaireAuxiliaires = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 4);
            sortiesBatiment.EnergiePrimaireVentilation = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 3);
            sortiesBatiment.EnergiePrimaireEclairage = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 5);
            sortiesBatiment.C = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.C];


            // Final energies use the same indexes as the primary ones but come from
            // Getvalue_c_Sorties and are divided by shon. For example, 12000 stored for heating
            // electricity with a shon of 400 gives 30.
            sortiesBatiment.EnergieFinaleChauffage.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 0) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 1) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 2) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 3) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 4) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 5) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleChauffage.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 0, 6) / donneesBatiment.shon;

            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 0) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 1) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 2) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 3) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 4) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 5) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleRefroidissement.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 1, 6) / donneesBatiment.shon;

            sortiesBatiment.EnergieFinaleECS.ConsommationElectrique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 0) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationGaz = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 1) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationFioul = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 2) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationSolaire = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 3) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationReseauDeChaleur = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 4) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationBois = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 5) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleECS.ConsommationAutre = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 2, 6) / donneesBatiment.shon;

            sortiesBatiment.EnergieFinalePhotovoltaique = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 6) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleAuxiliaires = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 4) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleVentilation = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 3) / donneesBatiment.shon;
            sortiesBatiment.EnergieFinaleEclairage = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 5) / donneesBatiment.shon;

            // The biomass rate and the solar coverage rates are ratios and are not divided by
            // shon.
            sortiesBatiment.TauxBiomasse = NoyauSorties.InstancePartagee.Get_biomasse(nbBatiment);
            sortiesBatiment.TauxSolaireThermiqueECS = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ecs);
            sortiesBatiment.TauxSolaireThermiqueChauffage = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ch);
            sortiesBatiment.TauxSolaireThermique = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ch_ecs);
            // Local electricity production is the primary-energy value at use 6, energy 0, and is
            // not divided by shon.
            sortiesBatiment.ProductionLocaleElectricite = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_EP(nbBatiment, 6, 0);

            sortiesBatiment.Ubat = NoyauSorties.InstancePartagee.BatimentUbats[nbBatiment];
            sortiesBatiment.UbatRef = NoyauSorties.InstancePartagee.BatimentUbatsRef[nbBatiment];
            sortiesBatiment.UbatBase = NoyauSorties.InstancePartagee.BatimentUbatsBase[nbBatiment];
            // Area classes use entries 0 to 6 of the EX_UBAT_AI and EX_SURFACE_AI tables.
            sortiesBatiment.UMoyensClasseA = new double[7];
            sortiesBatiment.SurfacesClasseA = new double[7];
            for (int i = 0; i < 7; i++)
            {
                sortiesBatiment.UMoyensClasseA[i] = NoyauSorties.InstancePartagee.Get_EX_UBAT_AI(nbBatiment, i);
                sortiesBatiment.SurfacesClasseA[i] = NoyauSorties.InstancePartagee.Get_EX_SURFACE_AI(nbBatiment, i);
            }

            // Linear classes share the same tables at entries 7 to 10, so linear class i is read
            // at i + 7; for example, class 2 comes from entry 9.
            sortiesBatiment.PsiMoyensClasseL = new double[4];
            sortiesBatiment.LongueursClasseL = new double[4];
            for (int i = 0; i < 4; i++)
            {
                sortiesBatiment.PsiMoyensClasseL[i] = NoyauSorties.InstancePartagee.Get_EX_UBAT_AI(nbBatiment, i + 7);
                sortiesBatiment.LongueursClasseL[i] = NoyauSorties.InstancePartagee.Get_EX_SURFACE_AI(nbBatiment, i + 7);
            }

            // Required energies for heating, cooling and hot water come from the building-level
            // requirement table; lighting has no entry there and uses the final lighting value
            // instead.
            sortiesBatiment.EnergieRequiseChauffage = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, 0) / donneesBatiment.shon;
            sortiesBatiment.EnergieRequiseRefroidissement = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, 1) / donneesBatiment.shon;
            sortiesBatiment.EnergieRequiseECS = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, 2) / donneesBatiment.shon;
            sortiesBatiment.EnergieRequiseEclairage = NoyauSorties.InstancePartagee.Getvalue_c_Sorties(nbBatiment, 5) / donneesBatiment.shon;
            // Cep_ref is read from the same CEP cell as Cep above.
            sortiesBatiment.Cep_ref = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.CEP];
            if (NoyauSorties.InstancePartagee.Get_AUTRES2005_usage(nbBatiment) == 1)
            {
                // For residential use, the target scale is the department coefficient plus the
                // altitude coefficient. With a sum of 1.2, the targets are 150 × 1.2 = 180 and 80
                // × 1.2 = 96.
                var label = NoyauAides.ObtenirLabelCoeffA(this.Departement) + NoyauAides.ObtenirLabelCoeffB(this.Altitude);
                sortiesBatiment.Cep_HPE_Reno_2009 = 150 * label;
                sortiesBatiment.Cep_BBC_Reno_2009 = 80 * label;
            }
            else
            {
                // Other uses get only the low-consumption target, 60 % of the building's CEP, so a
                // CEP of 200 gives 120; Cep_HPE_Reno_2009 is left unassigned.
                sortiesBatiment.Cep_BBC_Reno_2009 = 0.6 * NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.CEP];
            }

            // Each zone gets its own results. The raw zone Ht and Hv values are summed here and
            // then divided once by the building SHON below.
            for (int j = 0; j < donneesBatiment.ZONES.Count; j++)
            {
                sortiesBatiment.Zones.Add(this.ConstruireSortiesZone(nbBatiment, j));
                sortiesBatiment.Ht += NoyauSorties.InstancePartagee.ZoneHts[nbBatiment, j];
                sortiesBatiment.HvHorsPermeabilite += NoyauSorties.InstancePartagee.ZoneHvsHorsPermeabilite[nbBatiment, j];
                sortiesBatiment.HvTotal += NoyauSorties.InstancePartagee.ZoneHvsTotal[nbBatiment, j];
            }
            // The sums are divided, rather than zone ratios being averaged: zones with Ht 300 and
            // 200 in a building of SHON 1000 give 0.5, whatever their own surfaces. H is the
            // per-area Ht plus the total Hv.
            sortiesBatiment.Ht /= sortiesBatiment.SHON;
            sortiesBatiment.HvHorsPermeabilite /= sortiesBatiment.SHON;
            sortiesBatiment.HvTotal /= sortiesBatiment.SHON;
            sortiesBatiment.H = sortiesBatiment.Ht + sortiesBatiment.HvTotal;
            sortiesBatiment.Co2 = NoyauSorties.InstancePartagee.c_THCEX[(nbBatiment), NoyauSorties.InstancePartagee.Co2];

            // Generation figures are per unit of shon, except the two solar coverage rates, which
            // are copied as ratios.
            sortiesBatiment.Generation_Requis_chauffage = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_requis_ch) / donneesBatiment.shon;
            sortiesBatiment.Generation_Requis_refroidissement = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_requis_fr) / donneesBatiment.shon;
            sortiesBatiment.Generation_Requis_ecs = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_requis_ecs) / donneesBatiment.shon;
            sortiesBatiment.Generation_Pertes_brutes_totales = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_perte_totale_gene) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_chauffage = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_ch) / donneesBatiment.shon;
            sortiesBatiment.Generation_Taux_couverture_solaire_chauffage = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ch);
            sortiesBatiment.Generation_Conso_refroidissement = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_fr) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_ecs = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_ecs) / donneesBatiment.shon;
            sortiesBatiment.Generation_Taux_couverture_solaire_ECS = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_Taux_couverture_solaire_ecs);
            sortiesBatiment.Generation_Conso_auxilliaires_locaux = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_vent_locaux) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_centraux = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_vent_centraux) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_generation = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_aux_generation) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_distribution_ch = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_aux_dist_ch) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_distribution_fr = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_aux_dist_fr) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_distribution_ecs = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_aux_dist_ecs) / donneesBatiment.shon;
            sortiesBatiment.Generation_Conso_auxilliaires_autres = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_conso_aux_autres) / donneesBatiment.shon;
            sortiesBatiment.solaire_energie_ecs = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.Synt_solaire_energie_ecs) / donneesBatiment.shon;
            sortiesBatiment.solaire_energie_ch = NoyauSorties.InstancePartagee.Getvalue_synt(nbBatiment, NoyauSorties.InstancePartagee.synt_solaire_energie_ch) / donneesBatiment.shon;

            return sortiesBatiment;
        }

        /// <summary>
        /// Builds one result per generator of generation nbGeneration, pairing input generator i
        /// with ProductionsGenerateurs[nbGeneration][i], so both lists must keep the same order.
        /// </summary>
        private ThCExSortiesGeneration ConstruireSortiesGeneration(int nbGeneration)
        {
            THCEX_GENERATION donneesGeneration = this.GENERATIONS.Item(nbGeneration);
            var sortiesGeneration = new ThCExSortiesGeneration();
            sortiesGeneration.Nom = donneesGeneration.name;

            for (int i = 0; i < donneesGeneration.GENERATEURS.Count; i++)
            {
                var donneesGenerateur = donneesGeneration.GENERATEURS.Item(i);
                var sortiesGenerateur = new ThCExSortiesGenerateur();
                sortiesGenerateur.Nom = donneesGenerateur.name;
                // Mode_production sets the reported service flags: 1, 3 and 4 mean heating, 4 and
                // 5 hot water, 2 and 3 cooling. Mode 3 therefore reports heating and cooling, and
                // mode 4 heating and hot water. The energy values are copied for every service,
                // whatever the flags say.
                sortiesGenerateur.ProductionChaud = (donneesGenerateur.Mode_production == 1 || donneesGenerateur.Mode_production == 3 || donneesGenerateur.Mode_production == 4);
                // Energie_ch and Energie_fr are turned into names by the results store; the hot
                // water service reports no energy type of its own.
                sortiesGenerateur.TypeEnergieChauffage = NoyauSorties.InstancePartagee.Get_name_energie(donneesGenerateur.Energie_ch);
                // Heating, hot water and cooling values come from the same [generation][generator]
                // slot, one production block per service, each giving required power, consumption
                // and conventional efficiency.
                sortiesGenerateur.EnergieRequiseChauffage = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionChaud.PuissanceAFournir;
                sortiesGenerateur.EnergieConsommeeChauffage = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionChaud.Consommation;
                sortiesGenerateur.EfficaciteChauffage = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionChaud.RendementConventionnel;
                sortiesGenerateur.ProductionECS = (donneesGenerateur.Mode_production == 4 || donneesGenerateur.Mode_production == 5);
                sortiesGenerateur.EnergieRequiseECS = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionECS.PuissanceAFournir;
                sortiesGenerateur.EnergieConsommeeECS = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionECS.Consommation;
                sortiesGenerateur.EfficaciteECS = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionECS.RendementConventionnel;
                sortiesGenerateur.ProductionFroid = (donneesGenerateur.Mode_production == 2 || donneesGenerateur.Mode_production == 3);
                sortiesGenerateur.TypeEnergieFroid = NoyauSorties.InstancePartagee.Get_name_energie(donneesGenerateur.Energie_fr);
                sortiesGenerateur.EnergieRequiseRefroidissement = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionFroid.PuissanceAFournir;
                sortiesGenerateur.EnergieConsommeeRefroidissement = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionFroid.Consommation;
                sortiesGenerateur.EfficaciteRefroidissement = NoyauSorties.InstancePartagee.ProductionsGenerateurs[nbGeneration][i].ProductionFroid.RendementConventionnel;
                sortiesGeneration.Generateurs.Add(sortiesGenerateur);
            }
            return sortiesGeneration;
        }

        /// <summary>
        /// Builds the results of one zone and its groups. Zone figures are divided by the zone's
        /// useful surface from the results store, not by the building shon.
        /// </summary>
        private ThCExSortiesZone ConstruireSortiesZone(int nbBatiment, int nbZone)
        {
            THCEX_ZONE donneesZone = this.BATIMENTS.Item(nbBatiment).ZONES.Item(nbZone);
            ThCExSortiesZone sortiesZone = new ThCExSortiesZone();
            sortiesZone.Nom = donneesZone.name;

            sortiesZone.SurfaceUtile = NoyauSorties.InstancePartagee.ZoneSurfacesUtiles[nbBatiment, nbZone];
            // A zone with Ht 150, HvTotal 50 and a useful surface of 100 gives 1.5 and 0.5, so H =
            // 2.
            sortiesZone.Ht = NoyauSorties.InstancePartagee.ZoneHts[nbBatiment, nbZone] / sortiesZone.SurfaceUtile;
            sortiesZone.HvHorsPermeabilite = NoyauSorties.InstancePartagee.ZoneHvsHorsPermeabilite[nbBatiment, nbZone] / sortiesZone.SurfaceUtile;
            sortiesZone.HvTotal = NoyauSorties.InstancePartagee.ZoneHvsTotal[nbBatiment, nbZone] / sortiesZone.SurfaceUtile;
            sortiesZone.H = sortiesZone.Ht + sortiesZone.HvTotal;
            // Zone requirements use the three-index form of the requirement table (building, zone,
            // then use: 0 heating, 1 cooling, 2 hot water); lighting again comes from the final
            // energies at use 5.
            sortiesZone.EnergieRequiseChauffage = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, nbZone, 0) / sortiesZone.SurfaceUtile;
            sortiesZone.EnergieRequiseRefroidissement = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, nbZone, 1) / sortiesZone.SurfaceUtile;
            sortiesZone.EnergieRequiseECS = NoyauSorties.InstancePartagee.Getvalue_c_EX_Energies_requises_Z(nbBatiment, nbZone, 2) / sortiesZone.SurfaceUtile;
            sortiesZone.EnergieRequiseEclairage = NoyauSorties.InstancePartagee.Getvalue_c_Sorties_zone(nbBatiment, nbZone, 5) / sortiesZone.SurfaceUtile;

            for (int j = 0; j < donneesZone.GROUPES.Count; j++)
            {
                var donneesGroupe = donneesZone.GROUPES.Item(j);
                var sortiesGroupe = new ThCExSortiesGroupe();
                sortiesGroupe.Nom = donneesGroupe.name;
                // An Ind_CE1_CE2 of 1 gives CE1; every other value, including 0, gives CE2. The
                // raw indicator is copied as well.
                if (donneesGroupe.Ind_CE1_CE2 == 1)
                {
                    sortiesGroupe.Categorie = "CE1";
                }
                else
                {
                    sortiesGroupe.Categorie = "CE2";
                }
                // Group arrays in the results store are indexed [building, zone, group] with the
                // same indexes as the input collections; each flow average is copied as is, in
                // occupied and unoccupied variants.
                sortiesGroupe.Tic = NoyauSorties.InstancePartagee.TicsGroupe[nbBatiment, nbZone, j];
                sortiesGroupe.Ind_CE1_CE2 = donneesGroupe.Ind_CE1_CE2;
                sortiesGroupe.QvdefEnt_moy_occ = NoyauSorties.InstancePartagee.grp_QvdefEnt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvdefExt_moy_occ = NoyauSorties.InstancePartagee.grp_QvdefExt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvdefEnt_moy_inoc = NoyauSorties.InstancePartagee.grp_QvdefEnt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvdefExt_moy_inoc = NoyauSorties.InstancePartagee.grp_QvdefExt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QventEnt_moy_occ = NoyauSorties.InstancePartagee.grp_QventEnt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QventExt_moy_occ = NoyauSorties.InstancePartagee.grp_QventExt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QventEnt_moy_inoc = NoyauSorties.InstancePartagee.grp_QventEnt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QventExt_moy_inoc = NoyauSorties.InstancePartagee.grp_QventExt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvafenSou_moy_occ = NoyauSorties.InstancePartagee.grp_QvafenSou_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvafenRep_moy_occ = NoyauSorties.InstancePartagee.grp_QvafenRep_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvafenSou_moy_inoc = NoyauSorties.InstancePartagee.grp_QvafenSou_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvafenRep_moy_inoc = NoyauSorties.InstancePartagee.grp_QvafenRep_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvCondEnt_moy_occ = NoyauSorties.InstancePartagee.grp_QvCondEnt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvCondExt_moy_occ = NoyauSorties.InstancePartagee.grp_QvCondExt_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvCondEnt_moy_inoc = NoyauSorties.InstancePartagee.grp_QvCondEnt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvCondExt_moy_inoc = NoyauSorties.InstancePartagee.grp_QvCondExt_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.QvaSou_moy_occ = NoyauSorties.InstancePartagee.grp_QvaSou_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.Qvarep_moy_occ = NoyauSorties.InstancePartagee.grp_Qvarep_moy_occ[nbBatiment, nbZone, j];
                sortiesGroupe.QvaSou_moy_inoc = NoyauSorties.InstancePartagee.grp_QvaSou_moy_inoc[nbBatiment, nbZone, j];
                sortiesGroupe.Qvarep_moy_inoc = NoyauSorties.InstancePartagee.grp_Qvarep_moy_inoc[nbBatiment, nbZone, j];
                
                sortiesZone.Groupes.Add(sortiesGroupe);
            }
            return sortiesZone;
        }
    }
}
