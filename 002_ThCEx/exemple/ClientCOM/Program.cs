/*
 * Describes one single-family house through the THCEXPROXY classes, saves it to projet.xml, runs
 * the calculation on that file, then reads Sorties_THCEX.xml from the same folder and prints
 * results per building. The object tree is built top-down. The project holds the building, which
 * holds the zone; the zone holds its hot-water network, group and air-handling unit. The group
 * carries walls, windows, thermal bridge, lighting, emission and ventilation. The generation with
 * its boiler and tank hangs directly off the project. Links between branches are made by matching
 * id values, not by object references.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using THCEXPROXY;

namespace ClientCOM
{
    /// <summary>
    /// Exemple de client COM : decrit la maison de exemple/maison.xml avec les classes THCEXPROXY_*,
    /// l'enregistre (save), la calcule (Run) puis lit les resultats dans Sorties_THCEX.xml.
    /// Usage : ClientCOM [dossier de sortie] (par defaut ./sorties)
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // With no argument the folder is sorties under the current directory; GetFullPath
            // makes it absolute, and CreateDirectory does nothing if the folder already exists.
            string dossier = Path.GetFullPath(args.Length > 0 ? args[0] : "sorties");
            Directory.CreateDirectory(dossier);

            // Projet : maison individuelle a Trappes (78, zone H1A)
            var projet = new THCEXPROXY_PROJET { name = "Maison exemple", calcul_projet = 1, calcul_ThE = 1,
                Departement = 78, Projet_date = 20261210, Climat_interieur = 1, Altitude = 160, outpath = dossier };

            // The same 120 used for shon is given to the zone's nu, the group's AGr and the
            // ventilation's Agr_v.
            var batiment = new THCEXPROXY_BATIMENT { name = "Maison", hbat = 6, shon = 120 };
            projet.BATIMENTS.Add(batiment);

            // Zone d'usage 1 (maison individuelle)
            var zone = new THCEXPROXY_ZONE { name = "Logement", id = 1, usage = 1, nu = 120, nb_Logement = 1, hz = 5,
                Ind_TE = 0, TypeProgrammateur_ch = 1, TypeProgrammateur_fr = 1, Reduction_ecs = 0, nb_maison = 1, q4pasurf = 99 };
            batiment.ZONES.Add(zone);

            // Reseau d'eau chaude sanitaire, alimente par la generation 1
            zone.RESEAUX_ECS.Add(new THCEXPROXY_RESEAU_ECS { name = "ECS", id = 1, ID_generation_ecs = 1, ratio_ecs = 1,
                Type_distribution_ecs = 1, Lvc = -1, NBN = 1, Pcirc_ecs = -1 });

            // Groupe : inertie moyenne, categorie CE1
            var groupe = new THCEXPROXY_GROUPE { name = "Groupe", TypeGroupe = 1, classeInertie = 2, classeInertie_seq = 0,
                id = 1, AGr = 120, Ind_CE1_CE2 = 1 };
            zone.GROUPES.Add(groupe);

            // Parois opaques (ori : 1 S, 2 N, 3 E, 4 O, 5 horizontal)
            groupe.PAROI_OPAQUES.Add(Paroi("Mur sud", 1, 26, 1, 0.45, 1));
            // Paroi takes name, reference type, surface, b, U and orientation; the four walls
            // total 26 + 32 + 22 + 22 = 102, all with U 0.45 and b 1.
            groupe.PAROI_OPAQUES.Add(Paroi("Mur nord", 1, 32, 1, 0.45, 2));
            groupe.PAROI_OPAQUES.Add(Paroi("Mur est", 1, 22, 1, 0.45, 3));
            groupe.PAROI_OPAQUES.Add(Paroi("Mur ouest", 1, 22, 1, 0.45, 4));
            // Roof and low floor use reference types 2 and 3 with orientation 5; only the floor
            // has b below 1 (0.6), and the roof has the lowest U (0.25).
            groupe.PAROI_OPAQUES.Add(Paroi("Toiture", 2, 65, 1, 0.25, 5));
            groupe.PAROI_OPAQUES.Add(Paroi("Plancher bas", 3, 65, 0.6, 0.40, 5));

            // Baies
            groupe.BAIES_PROJET.Add(Baie("Fenetres sud", 10, 1));
            // Window surfaces total 10 + 4 + 6 = 20; the east and west windows form one entry with
            // orientation 3.
            groupe.BAIES_PROJET.Add(Baie("Fenetres nord", 4, 2));
            groupe.BAIES_PROJET.Add(Baie("Fenetres est et ouest", 6, 3));

            // Pont thermique lineaire
            groupe.LINEAIRES.Add(new THCEXPROXY_LINEAIRE { name = "Liaisons plancher bas", Longueur = 34, Psi = 0.5,
                Type_Lineaire_ref = 8, b = 1, ori = 1 });

            // Eclairage
            groupe.ECLAIRAGES.Add(new THCEXPROXY_ECLAIRAGE { name = "Eclairage", Pecl = 2, Part_Surfacique_Ecl = 1,
                Acces_E_N = 1, Gestion_Eclairage = 1 });

            // Emission : radiateurs a eau et leur reseau de distribution relie a la generation 1
            var emission = new THCEXPROXY_EMISSION { name = "Radiateurs", Type_emetteur_ch = 1, Type_emetteur_fr = 0,
                TypeRegulation_fr = 0, Type_Gest_Ventilateur = 0, ratio_emission_ch = 1, ratio_emission_fr = 0,
                classe_variation_spatiale_ch = 2, Dtvsch = -1, classe_variation_spatiale_fr = 1, Dtvsfr = -1,
                variation_temporelle_ch = 2, Dtvtch = -1, variation_temporelle_fr = 1, Dtvtfr = -1,
                hauteur_locaux = 1, Xb = 0, ventilateur_PUIS = 0, id_DAV = 0 };
            // The radiator network names generation 1 for heating (Id_Generation_ch = 1) and none
            // for cooling (Id_Generation_fr = 0), in line with the emitter's ratio_emission_fr of
            // 0.
            emission.RESEAU = new THCEXPROXY_RESEAU_EAU_EMETTEUR { name = "Reseau radiateurs", Grand_volume = 0, NBN = 1,
                Type_reseau_distribution_ch = 1, Type_reseau_distribution_fr = 1,
                ClasseIsolant_int_ch = 2, ClasseIsolant_ext_ch = 2, ClasseIsolant_int_fr = 1, ClasseIsolant_ext_fr = 1,
                Temp_distribution_ch = 2, Temp_distribution_fr = 1,
                Circulateur_presence_ch = 1, Circulateur_presence_fr = 0, circulateur_puissance_ch = -1, circulateur_puissance_fr = 0,
                Circulateur_vitesse_ch = 1, Circulateur_vitesse_fr = 0, Gestion_Dis_ch = 1, Lvc_ch = -1, Lvc_fr = 0,
                Sans_Pertes_ch = 0, Sans_Pertes_fr = 1, Id_Generation_ch = 1, Id_Generation_fr = 0, Ind_VC_HVC = 0 };
            groupe.EMISSIONS.Add(emission);

            // Ventilation : VMC simple flux reliee a la CTA 1 de la zone
            groupe.VENTILATIONS.Add(new THCEXPROXY_VENTILATION { name = "VMC simple flux", Id_CTA = 1, Type_ventilation = 1,
                Meagr_v = 0, b_equiv_v = 1, Agr_v = 120, Composant_ventilation = 1, type_ventilation_initiale = 3,
                QvaNomRep_occ = 105, QvaNomRep_inoc = 105, gestion = 1, systeme_ventilation = 1, Indicateur_etancheite = 0 });
            // The CTA is added to the zone, not the group; its id 1 is the value the ventilation's
            // Id_CTA refers to.
            zone.CTAS.Add(new THCEXPROXY_CTA { name = "VMC", id = 1, TypeCTA = 0, TypeRegul = 0, Echangeur_initial = 0,
                prechauffage_Tcons = 0, systeme_ventilation = 1 });

            // Generation 1 : chaudiere gaz a condensation (chauffage + ECS) avec un ballon de stockage
            var generation = new THCEXPROXY_GENERATION { name = "Chaufferie", id = 1, Type_gestion = 1,
                Gestion_Temperature = 1, Ind_VC_HVC = 0 };
            // Generation id 1 above, which holds this boiler, is the id named by both the
            // hot-water network and the radiator network.
            var chaudiere = new THCEXPROXY_GENERATEUR { name = "Chaudiere gaz a condensation", Energie_ch = 2, Energie_fr = 0,
                Mode_production = 4, Type_generateur = 205, Pnom = 24, QP0 = 0.1, Pelec_Aux = 60, Rpn = 0.97,
                Pint = 7.2, Rpint = 1.06, Pv = 0, Standard = 1, Maintenu = 0, Regulation_ch = 1, Loi_eau_ch = 1, Nb_identique = 1 };
            // The tank is attached to the boiler's STOCKAGES_ECS, not to the generation or the
            // zone.
            chaudiere.STOCKAGES_ECS.Add(new THCEXPROXY_STOCKAGE_ECS { name = "Ballon", Vs = 150, Cr = -1, Nb_identique = 1,
                Type_stockage = 1 });
            generation.GENERATEURS.Add(chaudiere);
            // The generation belongs to the project, not the building, and is reached from the
            // zone's networks only by its id.
            projet.GENERATIONS.Add(generation);

            // Enregistrement puis calcul
            string fichierEntree = Path.Combine(dossier, "projet.xml");
            // save writes the whole tree to projet.xml, and Run is given that same path.
            projet.save(fichierEntree);
            Console.WriteLine("Projet enregistre : " + fichierEntree);
            projet.Run(fichierEntree);

            // Lecture des resultats
            string fichierSorties = Path.Combine(dossier, "Sorties_THCEX.xml");
            // The results file is looked for in the folder passed to the project as outpath;
            // XElement.Load throws if it is absent.
            Console.WriteLine("Resultats : " + fichierSorties);
            XElement sorties = XElement.Load(fichierSorties);
            // Each Batiment child of the root gives one block; the string casts on attributes
            // yield null for a missing attribute, which prints as empty.
            foreach (XElement bat in sorties.Elements("Batiment"))
            {
                Console.WriteLine();
                Console.WriteLine("Batiment {0} (SHON {1} m2)", (string)bat.Attribute("Nom"), (string)bat.Attribute("SHON"));
                AfficheEnergies("Energie primaire (kWhep/m2/an)", bat.Element("Energie_primaire"));
                AfficheEnergies("Energie finale (kWhef/m2/an)", bat.Element("Energie_finale"));
                // Deperdition and Ubat are chained without checks, so a Batiment lacking either
                // element throws NullReferenceException.
                XElement ubat = bat.Element("Deperdition").Element("Ubat");
                Console.WriteLine("Ubat = {0} {1}", (string)ubat.Attribute("Valeur"), (string)ubat.Attribute("Unite"));
            }
        }

        // Paroi opaque
        static THCEXPROXY_Paroi_opaque Paroi(string nom, int typeRef, double surface, double b, double u, int ori)
        {
            // Maps positional arguments onto named properties, with typeRef going to
            // Type_paroi_ref.
            return new THCEXPROXY_Paroi_opaque { name = nom, Type_paroi_ref = typeRef, Surface = surface, b = b, U = u, ori = ori };
        }

        // Baie : fenetre double vitrage (classe de reference 6) avec protection solaire
        static THCEXPROXY_BAIE_PROJET Baie(string nom, double surface, int ori)
        {
            // Every window gets the same glazing values (U 1.6, Sw_1 0.45, Tl_1 0.6, Sw_2 0.2,
            // Tl_2 0.1); only name, surface (as Aparoi) and orientation vary.
            return new THCEXPROXY_BAIE_PROJET { name = nom, Type_baie = 1, Type_baie_ref = 6, Aparoi = surface, ori = ori,
                Sw_1 = 0.45, Tl_1 = 0.6, Sw_2 = 0.2, Tl_2 = 0.1, IBR = 1, U = 1.6, b = 1 };
        }

        // Affiche chaque poste avec sa valeur et, s'il en a, le detail par energie
        static void AfficheEnergies(string titre, XElement energies)
        {
            Console.WriteLine(titre);
            foreach (XElement poste in energies.Elements())
            {
                // Each child of the energies element is one line: its local name left-aligned in
                // 30 characters and its Valeur attribute right-aligned in 10.
                Console.WriteLine("  {0,-30} {1,10}", poste.Name.LocalName, (string)poste.Attribute("Valeur"));
                // Only entries that have children get a second, indented line listing each child's
                // name and Valeur, separated by commas.
                if (poste.HasElements)
                {
                    Console.WriteLine("      " + string.Join(", ",
                        poste.Elements().Select(e => e.Name.LocalName + " " + (string)e.Attribute("Valeur"))));
                }
            }
        }
    }
}
