namespace ThCEx.Parametres
{
	/// <summary>
	/// Conteneur des paramètres météo de la simulation thermique dynamique.
	/// </summary>
	internal class ThCExParametresMeteo : ThCExParametres
	{
		/// <summary>
		/// Retourne ou modifie le département.
		/// </summary>
		public int Departement { get; set; }

		/// <summary>
		/// Retourne ou modifie l'altitude du site géographique (en m).
		/// </summary>
		public double Altitude { get; set; }

		/// <summary>
		/// Retourne ou modifie le type de zone climatique.
		/// </summary>
		public string ZoneClimatique { get; set; }

		/// <summary>
		/// Retourne ou modifie le type de zone climatique intérieure.
		/// </summary>
		public int ZoneInterieur { get; set; }

		/// <summary>
		/// Retourne ou modifie la plage de simulation.
		/// </summary>
		public PeriodeMeteo Periode { get; set; }
	}
}
