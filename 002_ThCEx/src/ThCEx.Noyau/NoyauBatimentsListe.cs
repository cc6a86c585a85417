namespace ThCEx.Noyau
{
	using System.Collections.Generic;

	/// <summary>
	/// Liste fortement typée de NoyauBatiment.
	/// </summary>
	internal class NoyauBatimentsListe : List<NoyauBatiment>
	{
	}

}
