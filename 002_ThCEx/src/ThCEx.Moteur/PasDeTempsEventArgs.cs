/*
 * Event data holding one time-step number, passed to handlers after that step's calculations.
 */
namespace ThCEx.Moteur
{
	using System;

	internal class PasDeTempsEventArgs : EventArgs
	{
		public PasDeTempsEventArgs(int pasDeTemps)
		{
			this.PasDeTemps = pasDeTemps;
		}

		public int PasDeTemps { get; set; }
	}
}
