namespace ThCEx.Noyau
{
	using System.Collections.Generic;

	/// <summary>
	/// Liste fortement typée de NoyauEclairage.
	/// </summary>
	internal class NoyauEclairagesListe : List<NoyauEclairage>
	{
	}

}
