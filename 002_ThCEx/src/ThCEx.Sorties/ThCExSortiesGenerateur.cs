namespace ThCEx.Sorties
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Représente les sorties d'un générateur.
	/// </summary>
	[ProgId("ThCExSortiesGenerateur")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ThCExSortiesGenerateur
	{
		/// <summary>
		/// The internal constructor and setters make this a read-only result outside the assembly.
		/// Instances are created and filled only inside it. Energies are in kWh. The Production
		/// flags tell which of the chauffage, ECS and refroidissement figures concern this
		/// generator.
		/// </summary>
		internal ThCExSortiesGenerateur()
		{
		}

		#region Propriétés

		/// <summary>
		/// Retourne le nom du générateur.
		/// </summary>
		public string Nom { get; internal set; }

		/// <summary>
		/// Retourne si oui ou non le générateur produit des besoins en chaud.
		/// </summary>
		public bool ProductionChaud { get; internal set; }

		/// <summary>
		/// Retourne si oui ou non le générateur produit des besoins en ECS.
		/// </summary>
		public bool ProductionECS { get; internal set; }

		/// <summary>
		/// Retourne si oui ou non le générateur produit des besoins en froid.
		/// </summary>
		public bool ProductionFroid { get; internal set; }

		/// <summary>
		/// Retourne le type d'énergie utilisée en chauffage par le générateur.
		/// </summary>
		public string TypeEnergieChauffage { get; internal set; }

		/// <summary>
		/// Retourne le type d'énergie utilisée en froid par le générateur.
		/// </summary>
		public string TypeEnergieFroid { get; internal set; }

		/// <summary>
		/// Retourne l'énergie (en kWh) requise en chauffage par le générateur.
		/// </summary>
		public double EnergieRequiseChauffage { get; internal set; }

		/// <summary>
		/// Retourne l'énergie consommée (en kWh) en chauffage par le générateur.
		/// </summary>
		public double EnergieConsommeeChauffage { get; internal set; }

		/// <summary>
		/// Retourne l'efficacité en chauffage du générateur.
		/// </summary>
		public double EfficaciteChauffage { get; internal set; }

		/// <summary>
		/// Retourne l'énergie (en kWh) requise en ECS par le générateur.
		/// </summary>
		public double EnergieRequiseECS { get; internal set; }

		/// <summary>
		/// Retourne l'énergie consommée (en kWh) en ECS par le générateur.
		/// </summary>
		public double EnergieConsommeeECS { get; internal set; }

		/// <summary>
		/// Retourne l'efficacité en ECS du générateur.
		/// </summary>
		public double EfficaciteECS { get; internal set; }

		/// <summary>
		/// Retourne l'énergie (en kWh) requise en refroidissement par le générateur.
		/// </summary>
		public double EnergieRequiseRefroidissement { get; internal set; }

		/// <summary>
		/// Retourne l'énergie (en kWh) consommée en refroidissement par le générateur.
		/// </summary>
		public double EnergieConsommeeRefroidissement { get; internal set; }

		/// <summary>
		/// Retourne l'efficacité en refroidissement du générateur.
		/// </summary>
		public double EfficaciteRefroidissement { get; internal set; }

		#endregion

	}

}
