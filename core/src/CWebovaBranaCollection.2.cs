using System;
using System.Collections;

namespace core
{
	/// <summary>
	/// Reprezentuje seznam volně dostupných bran
	/// </summary>
	[CLSCompliant(false)]
	public class CWebovaBranaCollection : System.Collections.CollectionBase
	{


		/// <summary>
		/// Vrací true, pokud se v kolekci najde brána se zadaným ID
		/// </summary>
		/// <param name="id">Id hledané brány</param>
		/// <returns>Vrací true pokud se brána najde</returns>
		public bool Contains(int id)
		{
			// Linear scan that returns true on the first gate with this ID.
			foreach (CWebovaBrana brana in List)
			{
				if (brana.ID == id)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Vloží novou bránu
		/// </summary>
		public int Add(CWebovaBrana item) { return List.Add(item); }
		/// <summary>
		/// Přidá další CWebovaBranaCollection.
		/// </summary>
		public void AddRange(CWebovaBranaCollection c) { InnerList.AddRange(c); }
		public void Insert(int index, CWebovaBrana item) { List.Insert(index, item); }
		public void Remove(CWebovaBrana item) { List.Remove(item); }
		public bool Contains(CWebovaBrana item) { return List.Contains(item); }
		public int IndexOf(CWebovaBrana item) { return List.IndexOf(item); }
		public void CopyTo(CWebovaBrana[] array, int index) { List.CopyTo(array, index); }

		/// <summary>
		/// Vrací normální pole bran
		/// </summary>
		public CWebovaBrana[] ToArray() { return (CWebovaBrana[])InnerList.ToArray(typeof(CWebovaBrana)); }

		/// <summary>
		/// vrací podle pořadového čísla v kolekci
		/// </summary>
		public CWebovaBrana this[int index]
		{
			get { return (CWebovaBrana)List[index]; }
			set { List[index] = value; }
		}

		public CWebovaBrana ItemByID(int id)
		{
			foreach (CWebovaBrana brana in List)
			{
				if (brana.ID == id)
				{
					return brana;
				}
			}
			// Throws instead of returning null; use Contains(int) first if the ID may be absent.
			throw new ArgumentException("brana se zadanym id neni v kolekci");
		}

	}
}
