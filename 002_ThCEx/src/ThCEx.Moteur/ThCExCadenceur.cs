namespace ThCEx.Moteur
{
	using System;
	using System.Collections.Generic;

	internal class ThCExCadenceur
	{
		#region Evénements

		/// <summary>
		/// Se produit au début de la simulation.
		/// </summary>
		public event EventHandler Depart;

		/// <summary>
		/// Se produit à chaque pas de temps.
		/// </summary>
		public event EventHandler NouveauPasDeTemps;

		/// <summary>
		/// Se produit à chaque pas de temps après que les calculs soient effectués.
		/// </summary>
		public event EventHandler<PasDeTempsEventArgs> CalculsPasDeTemps;

		/// <summary>
		/// Se produit à la fin de la simulation.
		/// </summary>
		public event EventHandler Fin;

		#endregion

		#region Constructeur

		/// <summary>
		/// Private so that the only instance comes from InstancePartagee.
		/// </summary>
		private ThCExCadenceur()
		{
			_elementsMoteur = new List<IThCExElementMoteur>();
		}

		#endregion

		#region Propriétés

		#region Membres statiques

		/// <summary>
		/// One shared instance. Registered elements stay across runs until
		/// EffaceListeElementsMoteur is called.
		/// </summary>
		public static ThCExCadenceur InstancePartagee
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ThCExCadenceur();
				}

				return _instance;
			}
		}

		#endregion

		#endregion

		#region Méthodes

		/// <summary>
		/// Ajoute un élément dans la liste des éléments du moteur.
		/// </summary>
		/// <param name="elementMoteur">L'élément du moteur à ajouter dans la liste des éléments</param>
		public void AjouteElementMoteur(IThCExElementMoteur elementMoteur)
		{
			_elementsMoteur.Add(elementMoteur);
		}

		/// <summary>
		/// Efface la liste des éléments du moteur.
		/// </summary>
		public void EffaceListeElementsMoteur()
		{
			_elementsMoteur.Clear();
		}

		/// <summary>
		/// Démarrer le processus de cycle de calcul de la thermique dynamique.
		/// </summary>
		/// <param name="pasDeTempsDeDepart">Pas de temps où lancer la simulation</param>
		/// <param name="pasDeTempsDeFin">Pas de temps où terminer la simulation</param>
		public void Demarre(int pasDeTempsDeDepart, int pasDeTempsDeFin)
		{
			// Set on every start, so an Arrete made before Demarre does not prevent the run.
			_estEnTrainDeTourner = true;

			if (this.Depart != null)
				this.Depart(this, new EventArgs());

			foreach (IThCExElementMoteur elementMoteur in _elementsMoteur)
			{
				elementMoteur.Demarre();
			}

			// The end step is excluded: Demarre(0, 8760) computes steps 0 to 8759. When start >=
			// end, no step runs, but Depart, Demarre, Fin and Termine still happen.
			for (int pasDeTemps = pasDeTempsDeDepart; pasDeTemps < pasDeTempsDeFin; pasDeTemps++)
			{
				// Arrete called from a handler or an element stops before the next step. Fin and
				// Termine are still raised.
				if (!_estEnTrainDeTourner)
					break;

				if (this.NouveauPasDeTemps != null)
					this.NouveauPasDeTemps(this, new EventArgs());

				// Elements are computed in registration order. Adding or clearing elements during
				// a run throws InvalidOperationException.
				foreach (IThCExElementMoteur elementMoteur in _elementsMoteur)
				{
					elementMoteur.CalculePasDeTemps(pasDeTemps);
				}

				if (CalculsPasDeTemps != null)
					this.CalculsPasDeTemps(this, new PasDeTempsEventArgs(pasDeTemps));
			}

			// Fin is raised before the elements' Termine.
			if (this.Fin != null)
				this.Fin(this, new EventArgs());

			foreach (IThCExElementMoteur elementMoteur in _elementsMoteur)
			{
				elementMoteur.Termine();
			}
		}

		/// <summary>
		/// Arrête le processus de cycle de calcul de la thermique dynamique.
		/// </summary>
		public void Arrete()
		{
			_estEnTrainDeTourner = false;
		}
		#endregion

		#region Membres privés

		#region Variables

		/// <summary>
		/// Indique si le processus de simulation est en cours.
		/// </summary>
		private bool _estEnTrainDeTourner;

		/// <summary>
		/// Liste des éléments du moteur.
		/// </summary>
		private List<IThCExElementMoteur> _elementsMoteur;

		/// <summary>
		/// Références vers le cadenceur. (Singleton).
		/// </summary>
		private static ThCExCadenceur _instance;

		#endregion
		#endregion

	}
}
