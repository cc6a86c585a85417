/*
 * Holds the results for one group and exposes them to COM, with public getters and internal
 * setters. The empty internal constructor leaves the strings null and the numbers zero. The flow
 * figures come in sets of four that share a prefix, each set holding two direction-named values
 * for the _occ suffix and the same two for _inoc.
 */
using System.Runtime.InteropServices;
using THCEX;
using ThCEx.Moteur;

namespace ThCEx.Sorties
{
	[ProgId("ThCExSortiesGroupe")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ThCExSortiesGroupe
	{
		internal ThCExSortiesGroupe()
		{

		}

		public string Nom { get; internal set; }
		public string Categorie { get; internal set; }
		public double Tic { get; internal set; }
		/// <summary>
		/// Has the same name and type as the group input field written by
		/// THCEXPROXY_GROUPE.CreeXML.
		/// </summary>
		public int Ind_CE1_CE2 { get; internal set; }

		/// <summary>
		/// All the mean flows below start at zero and are filled only by code in this assembly.
		/// </summary>
		public double QvdefEnt_moy_occ { get; internal set; }
		public double QvdefExt_moy_occ { get; internal set; }
		public double QvdefEnt_moy_inoc { get; internal set; }
		public double QvdefExt_moy_inoc { get; internal set; }

		public double QventEnt_moy_occ { get; internal set; }
		public double QventExt_moy_occ { get; internal set; }
		public double QventEnt_moy_inoc { get; internal set; }
		public double QventExt_moy_inoc { get; internal set; }

		public double QvafenSou_moy_occ { get; internal set; }
		public double QvafenRep_moy_occ { get; internal set; }
		public double QvafenSou_moy_inoc { get; internal set; }
		public double QvafenRep_moy_inoc { get; internal set; }

		public double QvCondEnt_moy_occ { get; internal set; }
		public double QvCondExt_moy_occ { get; internal set; }
		public double QvCondEnt_moy_inoc { get; internal set; }
		public double QvCondExt_moy_inoc { get; internal set; }

		public double QvaSou_moy_occ { get; internal set; }
		public double Qvarep_moy_occ { get; internal set; }
		public double QvaSou_moy_inoc { get; internal set; }
		public double Qvarep_moy_inoc { get; internal set; }
	}
}
