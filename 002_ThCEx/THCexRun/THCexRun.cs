using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Reflection;
using ThCEx.Sorties;

namespace THCexRun
{
   class Program
    {
        /// <summary>
        /// Set from the -f argument. Main passes it to XMLLoad and also derives the output file
        /// name from it.
        /// </summary>
        static string inFilename = "";

        /// <summary>
        /// Any exception thrown in the try block is printed as one "E:" line. The method then falls
        /// through to the "." end marker and the optional pause, so it returns normally instead of
        /// ending with an unhandled exception.
        /// </summary>
        static void Main(string[] args)
        {
            // Starts true so that a failure before the -p check still leaves the console waiting
            // for enter. Once the arguments are parsed, the value follows -p.
            bool mustPause = true;
            try
            {
                WriteOut("V:" + Assembly.GetExecutingAssembly().GetName().Version.ToString());

                THCEX.THCEX_PROJET projet = new THCEX.THCEX_PROJET();
                WriteOut("I:proj initialized");

                //analyze args
                CommandLine.Utility.Arguments CommandLine = new CommandLine.Utility.Arguments(args);
                // Printing the help text does not stop the run. The remaining arguments are still
                // processed and the computation still starts.
                if (CommandLine["h"] != null)
                {
                    WriteOut("THCexRun -f \"xml input file\" -o \"output path\" -p");
                    WriteOut("  -p for pause after end of execution");
                }
                // Only the presence of -p matters, not its value.
                if (CommandLine["p"] != null) mustPause = true;
                else
                {
                    mustPause = false;
                }
                if (CommandLine["f"] == null)
                {
                    WriteOut("E:Input file name not defined, use -f parameter.");
                }
                inFilename = CommandLine["f"];

                // Without -o, outpath keeps whatever value the THCEX_PROJET constructor gave it.
                if (CommandLine["o"] != null)
                {
                    projet.outpath = CommandLine["o"];
                    WriteOut("I:" + projet.outpath);
                }

                //read input file.xml
                projet.XMLLoad(inFilename);
                //Compute with thcex
                projet.RUN();
                //read output from thcex, write output file.out.xml
                string afileName = Path.ChangeExtension(inFilename, ".out.xml");
                // File.Delete does nothing when the file does not exist, so a first run does not
                // fail at this point.
                File.Delete(afileName);

                // Builds the result tree from the project after RUN and saves it to afileName.
                readResult(projet, afileName);

                WriteOut("I:End");
                
            }
            catch (Exception E)
            {
                WriteOut("E:" + E.Message);
            }

            // Printed whether the run succeeded or failed, so a reader of stdout can tell that the
            // run has finished.
            WriteOut(".");
            if (mustPause)
            {
                WriteOut("Press enter to continue");
                // Console input is line-buffered, so this call returns only after enter is
                // pressed.
                Console.Read();
            }
        }
       
        /// <summary>
        /// Flushing after each line lets a process that reads this program's stdout receive every
        /// message as soon as it is written.
        /// </summary>
        private static void WriteOut(string src)
        {
            Console.Out.WriteLine(src);
            Console.Out.Flush();
        }
       
        /// <summary>
        /// XAttribute throws ArgumentNullException for a null value. A null string property passed
        /// here therefore aborts the rest of readResult's fill and ends up in its catch.
        /// </summary>
        private static void addAttr(XElement elem, string name, string valeur)
        {
            elem.Add(new XAttribute(name, valeur));
        }

        /// <summary>
        /// Booleans are written as "1" for true and "0" for false, not as "true" and "false".
        /// </summary>
        private static void addAttrB(XElement elem, string name, bool valeur)
        {
            if (valeur) elem.Add(new XAttribute(name, "1"));
            else elem.Add(new XAttribute(name, "0"));
        }

        /// <summary>
        /// Stores the value in a "v" attribute of a new child element. It returns the parent, not
        /// the new child.
        /// </summary>
        private static XElement addElem(XElement parent, string name, string valeur)
        {
            XElement elem = new XElement(name);
            addAttr(elem, "v", valeur);
            parent.Add(elem);
            return parent;
        }

        /// <summary>
        /// Joins the values with ";" into the element's text. For example, {1.5, 2, 0.25} gives
        /// "1.5;2;0.25". double.ToString uses the current culture, so under a culture with a comma
        /// decimal separator the same array gives "1,5;2;0,25". An empty array gives an empty
        /// element, and a null array throws from Count().
        /// </summary>
        private static XElement addElemArrayDouble(XElement parent, string name, double[] valeurs)
        {
            string sval = "";
            for (int i = 0; i < valeurs.Count(); i++)
            {
                if (sval != "") sval += ";";
                sval += valeurs[i].ToString();
            }
            XElement count = new XElement(name, sval);
            parent.Add(count);

            return count;
        }

        /// <summary>
        /// Writes one element per end use (poste) with seven e_1 to e_7 attributes. In order, these
        /// hold electricity, gas, fuel oil, solar, heat network, wood and other consumption.
        /// readResult calls it with postes "1", "2" and "3" for heating, cooling and hot water
        /// respectively.
        /// </summary>
        private static XElement addElemSortiesEnergies(XElement parent, string name,
            string poste, ThCExSortiesEnergies nrjs)
        {
            XElement count = new XElement(name);
            parent.Add(count);
            addAttr(count, "poste", poste);
            addAttr(count, "e_1", nrjs.ConsommationElectrique.ToString());
            addAttr(count, "e_2", nrjs.ConsommationGaz.ToString());
            addAttr(count, "e_3", nrjs.ConsommationFioul.ToString());
            addAttr(count, "e_4", nrjs.ConsommationSolaire.ToString());
            addAttr(count, "e_5", nrjs.ConsommationReseauDeChaleur.ToString());
            addAttr(count, "e_6", nrjs.ConsommationBois.ToString());
            addAttr(count, "e_7", nrjs.ConsommationAutre.ToString());

            return count;
        }  

        /// <summary>
        /// write output file
        /// </summary>
        /// <param name="rproj"></param>
        /// <param name="afileName"></param>
        private static void readResult(THCEX.THCEX_PROJET rproj, string afileName)
        {
            ThCExSortiesProjet sorties = rproj.Sorties;

            XElement root = new XElement("SortiesProjet");
            try
            {               
                //fill root
                addAttr(root, "version", sorties.Version);
                // Like every numeric value in this method, Calcul is converted with ToString under
                // the current culture.
                addAttr(root, "Calcul", sorties.Calcul.ToString());
                addAttr(root, "Nom", sorties.Nom);
                addAttr(root, "ZoneHiver", sorties.ZoneHiver);
                addAttr(root, "ZoneEte", sorties.ZoneEte);
                addAttr(root, "Climat", sorties.Climat);
                // A null message string as element content yields an empty element rather than an
                // exception.
                root.Add(new XElement("MessageErreur", rproj.MessageErreur));
                root.Add(new XElement("MessageAlerte", rproj.MessageAlerte));
                root.Add(new XElement("Rapport", sorties.Rapport));
                

                //fill batiments
                XElement batiments = new XElement("batiments");
                root.Add(batiments);

                XElement Generations = new XElement("Generations");
                root.Add(Generations);

                // Result building ibat is paired with input building ibat. This relies on both
                // collections holding the buildings in the same order. The input building is used
                // only to reach its zones.
                for (int ibat = 0; ibat < sorties.Batiments.Count; ibat++)
                {
                    ThCExSortiesBatiment batiment = sorties.Batiments.Item(ibat);
                    THCEX.THCEX_BATIMENT bat = rproj.BATIMENTS.Item(ibat);

                    XElement bat_elem = new XElement("batiment");
                    batiments.Add(bat_elem);
                    addAttr(bat_elem, "Nom", batiment.Nom);
                    addAttr(bat_elem, "SHON", batiment.SHON.ToString());
                    // The usage is "1" only for the exact string "Résidentiel" and "0" for any
                    // other value.
                    if (batiment.Usage == "Résidentiel") addAttr(bat_elem, "Usage", "1");
                    else addAttr(bat_elem, "Usage", "0");
                    addAttr(bat_elem, "C", batiment.C.ToString());
                    addAttr(bat_elem, "Cep", batiment.Cep.ToString());
                    addAttr(bat_elem, "Cep_p", batiment.Cep_p.ToString());
                    addAttr(bat_elem, "Cep_max", batiment.Cep_max.ToString());
                    addAttr(bat_elem, "Cep_ref", batiment.Cep_ref.ToString());
                    addAttr(bat_elem, "Cep_HPE_Reno_2009", batiment.Cep_HPE_Reno_2009.ToString());
                    addAttr(bat_elem, "Cep_BBC_Reno_2009", batiment.Cep_BBC_Reno_2009.ToString());
                    // The numeric suffixes follow the poste numbering used by the EnergiePrimaire
                    // and EnergieFinale elements below: 4 is ventilation, 5 auxiliaries, 6
                    // lighting and 7 photovoltaics.
                    addAttr(bat_elem, "EnergiePrimaire_7", batiment.EnergiePrimairePhotovoltaique.ToString());
                    addAttr(bat_elem, "EnergiePrimaire_5", batiment.EnergiePrimaireAuxiliaires.ToString());
                    addAttr(bat_elem, "EnergiePrimaire_4", batiment.EnergiePrimaireVentilation.ToString());
                    addAttr(bat_elem, "EnergiePrimaire_6", batiment.EnergiePrimaireEclairage.ToString());
                    addAttr(bat_elem, "EnergieFinale_7", batiment.EnergieFinalePhotovoltaique.ToString());
                    addAttr(bat_elem, "EnergieFinale_5", batiment.EnergieFinaleAuxiliaires.ToString());
                    addAttr(bat_elem, "EnergieFinale_4", batiment.EnergieFinaleVentilation.ToString());
                    addAttr(bat_elem, "EnergieFinale_6", batiment.EnergieFinaleEclairage.ToString());
                    addAttr(bat_elem, "TauxBiomasse", batiment.TauxBiomasse.ToString());
                    addAttr(bat_elem, "TauxSolaireThermiqueECS", batiment.TauxSolaireThermiqueECS.ToString());
                    addAttr(bat_elem, "TauxSolaireThermiqueChauffage", batiment.TauxSolaireThermiqueChauffage.ToString());
                    addAttr(bat_elem, "TauxSolaireThermique", batiment.TauxSolaireThermique.ToString());
                    addAttr(bat_elem, "ProductionLocaleElectricite", batiment.ProductionLocaleElectricite.ToString());
                    addAttr(bat_elem, "Ubat", batiment.Ubat.ToString());
                    addAttr(bat_elem, "UbatRef", batiment.UbatRef.ToString());
                    addAttr(bat_elem, "UbatBase", batiment.UbatBase.ToString());

                    addAttr(bat_elem, "Ht", batiment.Ht.ToString());
                    addAttr(bat_elem, "HvHorsPermeabilite", batiment.HvHorsPermeabilite.ToString());
                    addAttr(bat_elem, "HvTotal", batiment.HvTotal.ToString());
                    addAttr(bat_elem, "H", batiment.H.ToString());
                    addAttr(bat_elem, "EnergieRequiseChauffage", batiment.EnergieRequiseChauffage.ToString());
                    addAttr(bat_elem, "EnergieRequiseRefroidissement", batiment.EnergieRequiseRefroidissement.ToString());
                    addAttr(bat_elem, "EnergieRequiseECS", batiment.EnergieRequiseECS.ToString());
                    addAttr(bat_elem, "EnergieRequiseEclairage", batiment.EnergieRequiseEclairage.ToString());
                    // The attribute is named "CO2", while the source property is Co2.
                    addAttr(bat_elem, "CO2", batiment.Co2.ToString());
                    addAttr(bat_elem, "Generation_Requis_chauffage", batiment.Generation_Requis_chauffage.ToString());
                    addAttr(bat_elem, "Generation_Requis_refroidissement", batiment.Generation_Requis_refroidissement.ToString());
                    addAttr(bat_elem, "Generation_Requis_ecs", batiment.Generation_Requis_ecs.ToString());
                    addAttr(bat_elem, "Generation_Pertes_brutes_totales", batiment.Generation_Pertes_brutes_totales.ToString());
                    addAttr(bat_elem, "Generation_Conso_chauffage", batiment.Generation_Conso_chauffage.ToString());
                    addAttr(bat_elem, "Generation_Taux_couverture_solaire_chauffage", batiment.Generation_Taux_couverture_solaire_chauffage.ToString());
                    addAttr(bat_elem, "Generation_Conso_refroidissement", batiment.Generation_Conso_refroidissement.ToString());
                    addAttr(bat_elem, "Generation_Conso_ecs", batiment.Generation_Conso_ecs.ToString());
                    addAttr(bat_elem, "Generation_Taux_couverture_solaire_ECS", batiment.Generation_Taux_couverture_solaire_ECS.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_locaux", batiment.Generation_Conso_auxilliaires_locaux.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_centraux", batiment.Generation_Conso_auxilliaires_centraux.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_generation", batiment.Generation_Conso_auxilliaires_generation.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_distribution_ch", batiment.Generation_Conso_auxilliaires_distribution_ch.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_distribution_fr", batiment.Generation_Conso_auxilliaires_distribution_fr.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_distribution_ecs", batiment.Generation_Conso_auxilliaires_distribution_ecs.ToString());
                    addAttr(bat_elem, "Generation_Conso_auxilliaires_autres", batiment.Generation_Conso_auxilliaires_autres.ToString());
                    addAttr(bat_elem, "solaire_energie_ecs", batiment.solaire_energie_ecs.ToString());
                    addAttr(bat_elem, "solaire_energie_ch", batiment.solaire_energie_ch.ToString());

                    // Each array becomes a child element whose text is the semicolon-joined
                    // values.
                    addElemArrayDouble(bat_elem, "UMoyensClasseA", batiment.UMoyensClasseA);
                    addElemArrayDouble(bat_elem, "SurfacesClasseA", batiment.SurfacesClasseA);
                    addElemArrayDouble(bat_elem, "PsiMoyensClasseL", batiment.PsiMoyensClasseL);
                    addElemArrayDouble(bat_elem, "LongueursClasseL", batiment.LongueursClasseL);
                    

                    // The same element name repeats three times per building, and the poste
                    // attribute tells the copies apart.
                    addElemSortiesEnergies(bat_elem, "EnergiePrimaire", "1", batiment.EnergiePrimaireChauffage);
                    addElemSortiesEnergies(bat_elem, "EnergiePrimaire", "2", batiment.EnergiePrimaireRefroidissement);
                    addElemSortiesEnergies(bat_elem, "EnergiePrimaire", "3", batiment.EnergiePrimaireECS);
                    addElemSortiesEnergies(bat_elem, "EnergieFinale", "1", batiment.EnergieFinaleChauffage);
                    addElemSortiesEnergies(bat_elem, "EnergieFinale", "2", batiment.EnergieFinaleRefroidissement);
                    addElemSortiesEnergies(bat_elem, "EnergieFinale", "3", batiment.EnergieFinaleECS);
                    
                    XElement zones = new XElement("Zones");
                    bat_elem.Add(zones);
                    // Zones are paired by index with the input building's ZONES. The id comes from
                    // the input zone, and every other value comes from the result zone.
                    for (int iz = 0; iz < batiment.Zones.Count; iz++)
                    {
                        ThCExSortiesZone sortiezone = batiment.Zones.Item(iz);
                        THCEX.THCEX_ZONE zone = bat.ZONES.Item(iz);

                        XElement zone_elem = new XElement("Zone");
                        zones.Add(zone_elem);
                        addAttr(zone_elem, "id", zone.id.ToString());
                        addAttr(zone_elem, "Nom", sortiezone.Nom);
                        addAttr(zone_elem, "SurfaceUtile", sortiezone.SurfaceUtile.ToString());
                        addAttr(zone_elem, "Ht", sortiezone.Ht.ToString());
                        addAttr(zone_elem, "HvHorsPermeabilite", sortiezone.HvHorsPermeabilite.ToString());
                        addAttr(zone_elem, "HvTotal", sortiezone.HvTotal.ToString());
                        addAttr(zone_elem, "H", sortiezone.H.ToString());
                        addAttr(zone_elem, "EnergieRequiseChauffage", sortiezone.EnergieRequiseChauffage.ToString());
                        addAttr(zone_elem, "EnergieRequiseRefroidissement", sortiezone.EnergieRequiseRefroidissement.ToString());
                        addAttr(zone_elem, "EnergieRequiseECS", sortiezone.EnergieRequiseECS.ToString());
                        addAttr(zone_elem, "EnergieRequiseEclairage", sortiezone.EnergieRequiseEclairage.ToString());

                        XElement groupes = new XElement("Groupes");
                        zone_elem.Add(groupes);
                        // Groups are paired by index with the input zone's GROUPES in the same
                        // way. The id comes from the input group.
                        for (int ig = 0; ig < sortiezone.Groupes.Count; ig++)
                        {
                            ThCExSortiesGroupe Sortiegroup = sortiezone.Groupes.Item(ig);
                            THCEX.THCEX_GROUPE group = zone.GROUPES.Item(ig);
                            XElement groupe_elem = new XElement("Groupe");
                            groupes.Add(groupe_elem);
                            addAttr(groupe_elem, "id", group.id.ToString());
                            addAttr(groupe_elem, "Nom", Sortiegroup.Nom);
                            // Ind_CE1_CE2 is "1" only when the category is exactly "CE1", and "2"
                            // for any other value.
                            if (Sortiegroup.Categorie == "CE1") addAttr(groupe_elem, "Ind_CE1_CE2", "1");
                            else addAttr(groupe_elem, "Ind_CE1_CE2", "2");

                            addAttr(groupe_elem, "Categorie", Sortiegroup.Categorie);
                            addAttr(groupe_elem, "Tic", Sortiegroup.Tic.ToString());
                            addAttr(groupe_elem, "QvdefEnt_moy_occ", Sortiegroup.QvdefEnt_moy_occ.ToString());
                            addAttr(groupe_elem, "QvdefExt_moy_occ", Sortiegroup.QvdefExt_moy_occ.ToString());
                            addAttr(groupe_elem, "QvdefEnt_moy_inoc", Sortiegroup.QvdefEnt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvdefExt_moy_inoc", Sortiegroup.QvdefExt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QventEnt_moy_occ", Sortiegroup.QventEnt_moy_occ.ToString());
                            addAttr(groupe_elem, "QventExt_moy_occ", Sortiegroup.QventExt_moy_occ.ToString());
                            addAttr(groupe_elem, "QventEnt_moy_inoc", Sortiegroup.QventEnt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QventExt_moy_inoc", Sortiegroup.QventExt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvafenSou_moy_occ", Sortiegroup.QvafenSou_moy_occ.ToString());
                            addAttr(groupe_elem, "QvafenRep_moy_occ", Sortiegroup.QvafenRep_moy_occ.ToString());
                            addAttr(groupe_elem, "QvafenSou_moy_inoc", Sortiegroup.QvafenSou_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvafenRep_moy_inoc", Sortiegroup.QvafenRep_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvCondEnt_moy_occ", Sortiegroup.QvCondEnt_moy_occ.ToString());
                            addAttr(groupe_elem, "QvCondExt_moy_occ", Sortiegroup.QvCondExt_moy_occ.ToString());
                            addAttr(groupe_elem, "QvCondEnt_moy_inoc", Sortiegroup.QvCondEnt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvCondExt_moy_inoc", Sortiegroup.QvCondExt_moy_inoc.ToString());
                            addAttr(groupe_elem, "QvaSou_moy_occ", Sortiegroup.QvaSou_moy_occ.ToString());
                            addAttr(groupe_elem, "Qvarep_moy_occ", Sortiegroup.Qvarep_moy_occ.ToString());
                            addAttr(groupe_elem, "QvaSou_moy_inoc", Sortiegroup.QvaSou_moy_inoc.ToString());
                            addAttr(groupe_elem, "Qvarep_moy_inoc", Sortiegroup.Qvarep_moy_inoc.ToString());

                        } // for groupes
                    } // for zones
                } // for batiments

                //write generation res
                for (int gener = 0; gener < sorties.Generations.Count; gener++)
                {
                    ThCExSortiesGeneration gen = sorties.Generations.Item(gener);
                    THCEX.THCEX_GENERATION sgen = rproj.GENERATIONS.Item(gener);
                    XElement gen_elem = new XElement("Generation");
                    Generations.Add(gen_elem);
                    addAttr(gen_elem, "id", sgen.id.ToString());
                    addAttr(gen_elem, "nom", gen.Nom);
                    // The water network attributes, including resEau="1", are written only when
                    // Reseau_Inter is set. Otherwise resEau is absent rather than "0".
                    if (sgen.Reseau_Inter != null)
                    {
                        THCEX.THCEX_Reseau_eau_INTER res = sgen.Reseau_Inter;
                        addAttr(gen_elem, "resEau", "1");
                        addAttr(gen_elem, "Gestion_Dis_ch", res.Gestion_Dis_ch.ToString());
                        addAttr(gen_elem, "ClasseIsolant_ch", res.ClasseIsolant_ch.ToString());
                        addAttr(gen_elem, "Circulateur_vitesse_ch", res.Circulateur_vitesse_ch.ToString());
                        addAttr(gen_elem, "circulateur_puissance_ch", res.circulateur_puissance_ch.ToString());
                        addAttr(gen_elem, "ClasseIsolant_fr", res.ClasseIsolant_fr.ToString());
                        addAttr(gen_elem, "Circulateur_vitesse_fr", res.Circulateur_vitesse_fr.ToString());
                        addAttr(gen_elem, "circulateur_puissance_fr", res.circulateur_puissance_fr.ToString());
                    }
                    // Generators are read only from the result side, with no input counterpart and
                    // no id attribute.
                    for (int igener = 0; igener < gen.Generateurs.Count; igener++)
                    {
                        ThCExSortiesGenerateur g = gen.Generateurs.Item(igener);
                        XElement g_elem = new XElement("Generateur");
                        gen_elem.Add(g_elem);
                        addAttr(g_elem, "nom", g.Nom);
                        addAttrB(g_elem, "ProductionChaud", g.ProductionChaud);
                        addAttrB(g_elem, "ProductionECS", g.ProductionECS);
                        addAttrB(g_elem, "ProductionFroid", g.ProductionFroid);
                        addAttr(g_elem, "TypeEnergieChauffage", g.TypeEnergieChauffage);
                        addAttr(g_elem, "TypeEnergieFroid", g.TypeEnergieFroid);
                        addAttr(g_elem, "EnergieRequiseChauffage", g.EnergieRequiseChauffage.ToString());
                        addAttr(g_elem, "EnergieConsommeeChauffage", g.EnergieConsommeeChauffage.ToString());
                        addAttr(g_elem, "EfficaciteChauffage", g.EfficaciteChauffage.ToString());
                        addAttr(g_elem, "EnergieRequiseECS", g.EnergieRequiseECS.ToString());
                        addAttr(g_elem, "EnergieConsommeeECS", g.EnergieConsommeeECS.ToString());
                        addAttr(g_elem, "EfficaciteECS", g.EfficaciteECS.ToString());
                        addAttr(g_elem, "EnergieRequiseRefroidissement", g.EnergieRequiseRefroidissement.ToString());
                        addAttr(g_elem, "EnergieConsommeeRefroidissement", g.EnergieConsommeeRefroidissement.ToString());
                        addAttr(g_elem, "EfficaciteRefroidissement", g.EfficaciteRefroidissement.ToString());
                    }

                }
            }
            catch (Exception e)
            {
                // The error is reported and execution continues, so the R: line is printed and the
                // partial tree is saved.
                WriteOut("E:" + e.Message);
            }

            // The path is printed before Save runs. If Save then throws, the R: line has already
            // been printed.
            WriteOut("R:" + afileName);
            root.Save(afileName);

        }
    }
}
