using System;


namespace core
{
	/// <summary>Předává potřebné informace, když brána potřebuje authentizační kód od 3. strany</summary>
	public class KodEventArgs : EventArgs
	{
		/// <summary>
		/// All fields are set by the gate; the handler fills in Kod.
		/// </summary>
		public KodEventArgs() {}

		private string _kod;
		/// <summary>Authentizační kód</summary>
		public string Kod
		{
			get{ return _kod; }
			set{ _kod = value;}
		}

		private string _prijemceCislo;
		/// <summary>Telefonní číslo příjemce</summary>
		public string PrijemceCislo
		{
			get{ return _prijemceCislo; }
			set{ _prijemceCislo = value;}
		}

		private string _prijemceJmeno;
		/// <summary>Jmeno příjemce</summary>
		public string PrijemceJmeno
		{
			get{ return _prijemceJmeno; }
			set{ _prijemceJmeno = value;}
		}

		/// <summary>
		/// Image the user reads the code from; whoever receives it is responsible for disposing it.
		/// </summary>
		private System.Drawing.Image _image;
		/// <summary>Obrázek, který je nutný k získání authentizačního kódu</summary>
		public System.Drawing.Image Image
		{
			get{ return _image; }
			set{ _image = value;}
		}
	}

	/// <summary>Výjímka nastává, když brána vyžádá zadání authentizačního kódu 3. strany</summary>
	public class BranaPozastavitException : Exception
	{
		/// <summary>
		/// Thrown to stop the gate while it waits for a third-party code.
		/// </summary>
		public BranaPozastavitException (string message) : base(message) {}
	}
}
