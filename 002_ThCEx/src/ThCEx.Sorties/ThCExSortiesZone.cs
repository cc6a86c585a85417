namespace ThCEx.Sorties
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Représente les sorties d'une zone.
	/// </summary>
	[ProgId("ThCExSortiesZone")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ThCExSortiesZone
	{
		/// <summary>
		/// Groupes is created here and its setter is private, so it is never null. Callers can
		/// change its content but cannot replace it. Surface is in m², height in m, ventilation
		/// flows in m3/h, H in W/K, energies in kWh.
		/// </summary>
		internal ThCExSortiesZone()
		{
			Groupes = new ThCExSortiesGroupeListe();
		}

		#region Propriétés

		/// <summary>
		/// Retourne le nom de la zone.
		/// </summary>
		public string Nom { get; internal set; }

		/// <summary>
		/// Retourne la surface utile de la zone (en m²).
		/// </summary>
		public double SurfaceUtile { get; internal set; }

		/// <summary>
		/// Retourne la hauteur de la zone (en m).
		/// </summary>
		public double Ht { get; internal set; }

		/// <summary>
		/// Retourne le flux total de ventilation de la zone
		/// (hors contribution de la perméabilité à l'air) (en m3/h).
		/// </summary>
		public double HvHorsPermeabilite { get; internal set; }

		/// <summary>
		/// Retourne le flux total de ventilation de la zone (en m3/h).
		/// </summary>
		public double HvTotal { get; internal set; }

		/// <summary>
		/// Retourne la déperdition totale de la zone (en W/K).
		/// </summary>
		public double H { get; internal set; }

		/// <summary>
		/// Retourne l'énergie consommée en chauffage dynamique de la zone (en kWh).
		/// </summary>
		public double EnergieRequiseChauffage { get; internal set; }

		/// <summary>
		/// Retourne l'énergie consommée en refroidissement de la zone (en kWh).
		/// </summary>
		public double EnergieRequiseRefroidissement { get; internal set; }

		/// <summary>
		/// Retourne les besoins en ECS de la zone (en kWh).
		/// </summary>
		public double EnergieRequiseECS { get; internal set; }

		/// <summary>
		/// Retourne l'énergie (en kWh) consommée en éclairage de la zone.
		/// </summary>
		public double EnergieRequiseEclairage { get; internal set; }

		/// <summary>
		/// Retourne la liste des groupes de la zone.
		/// </summary>
		public ThCExSortiesGroupeListe Groupes { get; private set; }

		#endregion

	}

}
