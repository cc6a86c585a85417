/*
 * Wraps a private list of lighting entries for COM clients, offering a count, zero-based lookup,
 * append, and removal by index or by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace THCEXPROXY
{
	[ClassInterface(ClassInterfaceType.AutoDual), ProgId("THCEXPROXY_ECLAIRAGES")]
	public class THCEXPROXY_ECLAIRAGES
	{
		private List<THCEXPROXY_ECLAIRAGE> _eclairages;

		public THCEXPROXY_ECLAIRAGES()
		{
			_eclairages = new List<THCEXPROXY_ECLAIRAGE>();
		}

		public int Count
		{
			get { return _eclairages.Count; }
		}

		public THCEXPROXY_ECLAIRAGE Item(int index)
		{
			return _eclairages[index];
		}

		public void Add(THCEXPROXY_ECLAIRAGE eclairage)
		{
			_eclairages.Add(eclairage);
		}

		public void Remove(int index)
		{
			_eclairages.RemoveAt(index);
		}

		public void Remove(String name)
		{
			// Only the first entry with an equal name is removed, and a name with no match leaves
			// the list unchanged.
			THCEXPROXY_ECLAIRAGE eclairage = (from ecl in _eclairages where name == ecl.name select ecl).FirstOrDefault<THCEXPROXY_ECLAIRAGE>();
			if (eclairage != null)
				_eclairages.Remove(eclairage);
		}
	}
}
