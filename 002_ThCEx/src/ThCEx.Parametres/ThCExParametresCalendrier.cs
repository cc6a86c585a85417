namespace ThCEx.Parametres
{
	/// <summary>
	/// Paramètres liés à la création du calendrier mensuel / annuel
	/// </summary>
	class ThCExParametresCalendrier : ThCExParametres
	{
		#region Propriétés

		/// <summary>
		/// The constructor leaves Periode at its default until a caller assigns it.
		/// </summary>
		public PeriodeMeteo Periode { get; set; }
		
		#endregion

		#region Constructeur

		public ThCExParametresCalendrier()
		{
		}

		#endregion
	}
}
