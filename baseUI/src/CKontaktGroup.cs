/*
 * One contact group of the address book, sorted by name. Groups with a negative ID are local
 * only (the Outlook group).
 */
using System;

namespace baseUI
{
	public class CKontaktGroup : IComparable<CKontaktGroup>
	{
		#region -- Properties --

		public int ID
		{
			get { return _id; }
		}

		public string Nazev
		{
			get { return _nazev; }
			set { _nazev = value; }
		}

		public int IconIndex
		{
			get { return _iconIndex; }
			set { _iconIndex = value; }
		}

		#endregion

		public CKontaktGroup(int id, string nazev, int iconIndex)
		{
			_id = id;
			_nazev = nazev;
			_iconIndex = iconIndex;
		}

		public int CompareTo(CKontaktGroup other)
		{
			return string.Compare(_nazev, other == null ? null : other._nazev, StringComparison.CurrentCulture);
		}

		public override string ToString()
		{
			return _nazev;
		}

		#region -- interní deklarace --

		private int _id;
		private string _nazev;
		private int _iconIndex;

		#endregion
	}
}
