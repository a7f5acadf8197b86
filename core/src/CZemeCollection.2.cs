/*
 * Finds countries in a list by their code, using exact case-sensitive string comparison and taking
 * the first match in list order.
 */
using System;
using System.Collections.Generic;

namespace core
{
	/// <summary>
	/// Kolekce zemí
	/// </summary>
	public class CZemeCollection: System.Collections.Generic.List<CZeme>
	{
		public bool Contains(string kod)
		{
			foreach (CZeme zeme in this)
			{
				if (zeme.Kod == kod)
				{
					return true;
				}
			}
			return false;
		}
		public CZeme ZemePodleKodu(string kod)
		{
			foreach (CZeme zeme in this)
			{
				if (zeme.Kod == kod)
				{
					return zeme;
				}
			}
			// An unknown code throws here; Contains answers the same question with false instead.
			throw new ArgumentException("Země se zadaným kódem není v kolekci");
		}
	}
}
