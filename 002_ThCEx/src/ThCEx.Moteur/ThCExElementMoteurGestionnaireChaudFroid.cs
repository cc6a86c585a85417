/*
 * Computes two season flags, heating and cooling, at each time step of the engine. The inputs are
 * the configured period, an optional pre-heating rule and the flags of other linked elements.
 * Demarre sets starting values from the period alone. In a heating period, CalculePasDeTemps
 * clears both flags and then raises them, first through the rule based on day of year and 28-day
 * mean temperature, then through an OR over the linked flag lists. JourDeLAnnee and
 * TemperatureMoyenne28jours are dereferenced only when PrechauffageCTA is set and the current-step
 * heating value is 1, so they must be assigned before a step in that case.
 */
using System.Collections.Generic;

using ThCEx.Gestion;
using ThCEx.ServicesDonnees;
using ThCEx.Parametres;

namespace ThCEx.Moteur
{
	internal class ThCExElementMoteurGestionnaireChaudFroid : ThCExElementMoteur
	{
		public ThCExElementMoteurGestionnaireChaudFroid(ThCExParametresGestionnaireChaudFroid parametres)
			: base(parametres)
		{
			// Both lists start empty and are filled from outside through the public getters. The
			// two output links are created here, so Demarre can write to them immediately.
			FlagsSaisonChauffe = new List<ThCExLienMoteur<int>>();
			FlagsSaisonRefroidissement = new List<ThCExLienMoteur<int>>();
			FlagSaisonChauffe = new ThCExLienMoteur<int>();
			FlagSaisonRefroidissement = new ThCExLienMoteur<int>();
		}

		public ThCExParametresGestionnaireChaudFroid Parametres
		{
			get
			{
				return (_parametres as ThCExParametresGestionnaireChaudFroid);
			}
		}

		public List<ThCExLienMoteur<int>> FlagsSaisonChauffe { get; private set; }
		public List<ThCExLienMoteur<int>> FlagsSaisonRefroidissement { get; private set; }

		public ThCExLienMoteur<int> JourDeLAnnee { get; set; }
		public ThCExLienMoteur<double> TemperatureMoyenne28jours { get; set; }

		public ThCExLienMoteur<int> FlagSaisonChauffe { get; private set; }
		public ThCExLienMoteur<int> FlagSaisonRefroidissement { get; private set; }

		/// <summary>
		/// The base class runs first. A heating period then starts with heating 1 and cooling 0;
		/// any other period value starts with heating 0 and cooling 1.
		/// </summary>
		public override void Demarre()
		{
			base.Demarre();
			switch (Parametres.Periode)
			{
				case ThCExEnumGestionnaireChaudFroidPeriode.Chauffage:
					FlagSaisonChauffe.ValeurDirecte = 1;
					FlagSaisonRefroidissement.ValeurDirecte = 0;
					break;
				default:
					FlagSaisonChauffe.ValeurDirecte = 0;
					FlagSaisonRefroidissement.ValeurDirecte = 1;
					break;
			}
		}

		/// <summary>
		/// The base step runs before the flags are recomputed. Outside a heating period the flags
		/// are constants and the linked lists are never read.
		/// </summary>
		public override void CalculePasDeTemps(int pasDeTemps)
		{
			base.CalculePasDeTemps(pasDeTemps);
			switch (Parametres.Periode)
			{
				case ThCExEnumGestionnaireChaudFroidPeriode.Chauffage:
					// Both flags are cleared so that only the rule and the links below can raise
					// them for this step.
					FlagSaisonChauffe.ValeurDirecte = 0;
					FlagSaisonRefroidissement.ValeurDirecte = 0;
					// The condition reads ValeurAuPasDeTemps, not the ValeurDirecte just cleared.
					// The && order skips the day and temperature checks when pre-heating is off.
					// For example, on day 40 a mean of 12.0 gives heating 1 and a mean of 16.0
					// gives 0, while on day 27 the rule is skipped entirely.
					if (Parametres.PrechauffageCTA && (FlagSaisonChauffe.ValeurAuPasDeTemps == 1) && (JourDeLAnnee.ValeurDirecte >= 28))
					{
						// On vérifie la température moyenne sur 28 jours
						if (TemperatureMoyenne28jours.ValeurDirecte <= 15.0)
						{
							FlagSaisonChauffe.ValeurDirecte = 1;
						}
						else
						{
							FlagSaisonChauffe.ValeurDirecte = 0;
						}
					}

					// This is an OR over the linked heating flags: the first link at 1 sets the
					// flag and ends the loop. The loop can only raise the flag, so a 1 set by the
					// pre-heating rule survives.
					foreach (ThCExLienMoteur<int> lien in FlagsSaisonChauffe)
					{
						if (lien.ValeurDirecte == 1)
						{
							FlagSaisonChauffe.ValeurDirecte = 1;
							break;
						}
					}
					// In a heating period, cooling becomes 1 only when some linked cooling flag is
					// 1; with an empty list it stays 0.
					foreach (ThCExLienMoteur<int> lien in FlagsSaisonRefroidissement)
					{
						if (lien.ValeurDirecte == 1)
						{
							FlagSaisonRefroidissement.ValeurDirecte = 1;
							break;
						}
					}
					break;
				default:
					FlagSaisonChauffe.ValeurDirecte = 0;
					FlagSaisonRefroidissement.ValeurDirecte = 1;
					break;
			}
		}

		/// <summary>
		/// Adds nothing to the base shutdown.
		/// </summary>
		public override void Termine()
		{
			base.Termine();
		}
	}
}
