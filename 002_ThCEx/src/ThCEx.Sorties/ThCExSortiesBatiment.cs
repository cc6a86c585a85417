/*
 * Holds the computed results for one building and exposes them through an automatic dual COM
 * interface. Getters are public and setters internal, so only code in this assembly fills the
 * values. The constructor creates the six energy breakdown objects and the zone list. Their
 * setters are private, so the same instances last for the object's life, while the four arrays
 * stay null and all scalars stay null or zero until they are assigned.
 */
using System.Runtime.InteropServices;

namespace ThCEx.Sorties
{
	[ProgId("ThCExSortiesBatiment")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ThCExSortiesBatiment
	{
		/// <summary>
		/// Internal, so instances are created only inside this assembly.
		/// </summary>
		internal ThCExSortiesBatiment() 
		{
			EnergiePrimaireChauffage = new ThCExSortiesEnergies();
			EnergiePrimaireRefroidissement = new ThCExSortiesEnergies();
			EnergiePrimaireECS = new ThCExSortiesEnergies();
			EnergieFinaleChauffage = new ThCExSortiesEnergies();
			EnergieFinaleRefroidissement = new ThCExSortiesEnergies();
			EnergieFinaleECS = new ThCExSortiesEnergies();
			Zones = new ThCExSortiesZoneListe();
		}

		public double Co2{ get; internal set; }

		/// <summary>
		/// These generation totals stay at zero until assembly code assigns them.
		/// </summary>
		public double Generation_Requis_chauffage { get; internal set; }
		public double Generation_Requis_refroidissement { get; internal set; }
		public double Generation_Requis_ecs { get; internal set; }
		public double Generation_Pertes_brutes_totales { get; internal set; }
		public double Generation_Conso_chauffage { get; internal set; }
		public double Generation_Taux_couverture_solaire_chauffage { get; internal set; }
		public double Generation_Conso_refroidissement { get; internal set; }
		public double Generation_Conso_ecs { get; internal set; }
		public double Generation_Taux_couverture_solaire_ECS { get; internal set; }
		public double Generation_Conso_auxilliaires_locaux { get; internal set; }
		public double Generation_Conso_auxilliaires_centraux { get; internal set; }
		public double Generation_Conso_auxilliaires_generation { get; internal set; }
		public double Generation_Conso_auxilliaires_distribution_ch { get; internal set; }
		public double Generation_Conso_auxilliaires_distribution_fr { get; internal set; }
		public double Generation_Conso_auxilliaires_distribution_ecs { get; internal set; }
		public double Generation_Conso_auxilliaires_autres { get; internal set; }
		public double solaire_energie_ecs { get; internal set; }
		public double solaire_energie_ch { get; internal set; }

		public string Nom { get; internal set; }
		public double SHON { get; internal set; }
		public string Usage { get; internal set; }

		/// <summary>
		/// These Cep values and their comparison figures remain 0 until set; nothing here checks
		/// one against another.
		/// </summary>
		public double C { get; internal set; }
		public double Cep { get; internal set; }
		public double Cep_p { get; internal set; }
		public double Cep_max { get; internal set; }
		public double Cep_ref { get; internal set; }
		public double Cep_HPE_Reno_2009 { get; internal set; }
		public double Cep_BBC_Reno_2009 { get; internal set; }

		public double EnergiePrimairePhotovoltaique { get; internal set; }
		public double EnergiePrimaireAuxiliaires { get; internal set; }
		public double EnergiePrimaireVentilation { get; internal set; }
		public double EnergiePrimaireEclairage { get; internal set; }

		public double EnergieFinalePhotovoltaique { get; internal set; }
		public double EnergieFinaleAuxiliaires { get; internal set; }
		public double EnergieFinaleVentilation { get; internal set; }
		public double EnergieFinaleEclairage { get; internal set; }

		public double TauxBiomasse { get; internal set; }
		public double TauxSolaireThermiqueECS { get; internal set; }
		public double TauxSolaireThermiqueChauffage { get; internal set; }
		public double TauxSolaireThermique { get; internal set; }
		public double ProductionLocaleElectricite { get; internal set; }

		/// <summary>
		/// The three Ubat variants are stored separately with no relation enforced between them.
		/// </summary>
		public double Ubat { get; internal set; }
		public double UbatRef { get; internal set; }
		public double UbatBase { get; internal set; }

		public double Ht { get; internal set; }
		public double HvHorsPermeabilite { get; internal set; }
		public double HvTotal { get; internal set; }
		public double H { get; internal set; }

		public double EnergieRequiseChauffage { get; internal set; }
		public double EnergieRequiseRefroidissement { get; internal set; }
		public double EnergieRequiseECS { get; internal set; }
		public double EnergieRequiseEclairage { get; internal set; }

		/// <summary>
		/// These arrays are null until assigned, and nothing here ties the length of one array to
		/// another.
		/// </summary>
		public double[] UMoyensClasseA { get; internal set; }
		public double[] SurfacesClasseA { get; internal set; }
		public double[] PsiMoyensClasseL { get; internal set; }
		public double[] LongueursClasseL { get; internal set; }

		/// <summary>
		/// With private setters these objects cannot be replaced after construction, so a reference
		/// taken from them stays valid.
		/// </summary>
		public ThCExSortiesEnergies EnergiePrimaireChauffage { get; private set; }
		public ThCExSortiesEnergies EnergiePrimaireRefroidissement { get; private set; }
		public ThCExSortiesEnergies EnergiePrimaireECS { get; private set; }
		public ThCExSortiesEnergies EnergieFinaleChauffage { get; private set; }
		public ThCExSortiesEnergies EnergieFinaleRefroidissement { get; private set; }
		public ThCExSortiesEnergies EnergieFinaleECS { get; private set; }

		/// <summary>
		/// Starts as an empty list created in the constructor.
		/// </summary>
		public ThCExSortiesZoneListe Zones { get; private set; }
	}
}
