using System;

namespace core
{
	/// <summary>
	/// Zapouzdřuje informace o zemi (zkratka, brány, operátoři a podobně)
	/// </summary>
	public class CZeme
	{
		string _zkratkaNazvu;
		string _kod;
		COperatorCollection _operatori;
		CWebovaBranaCollection _brany;

		/// <summary>Název země</summary>
		public string ZkratkaNazvu
		{
			get { return _zkratkaNazvu; }
		}

		/// <summary>Kód země (420, 421, atd.)</summary>
		public string Kod
		{
			get { return _kod; }
		}

		/// <summary>Operátoři podporovaní v dané zemi</summary>
		[CLSCompliant(false)]
		public COperatorCollection Operatori
		{
			get { return _operatori; }
		}

		/// <summary>Brány dostupné v dané zemi</summary>
		[CLSCompliant(false)]
		public CWebovaBranaCollection Brany
		{
			get { return _brany; }
		}

		public CZeme(string kod, string zkratkaNazvu)
		{
			_kod = kod;
			_zkratkaNazvu = zkratkaNazvu;
			_operatori = new COperatorCollection();
			_brany = new CWebovaBranaCollection();
		}

		public override bool Equals(object obj)
		{
			// nesouhlasí datové typy
			if (obj == null || obj.GetType() != GetType())
				return false;
			
			// stejné typy, porovnám kód a zkratku názvu
			CZeme zeme = (CZeme)obj;
			
			// Equality needs both the code and the abbreviation, but the hash uses only the code,
			// which is consistent with it.
			return _kod.Equals(zeme._kod) && _zkratkaNazvu.Equals(zeme._zkratkaNazvu);
		}

		public override int GetHashCode()
		{
			// A null code throws here and in Equals.
			return (_kod).GetHashCode();
		}
	}
}
