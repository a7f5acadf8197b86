/*
 * One recipient of a new message: country code, national number and the message's own copy of
 * the gateway.
 */
namespace baseUI
{
	public class CPrijemce
	{
		public string Zeme
		{
			get { return _zeme; }
		}

		public string Cislo
		{
			get { return _cislo; }
		}

		public core.CWebovaBrana Brana
		{
			get { return _brana; }
		}

		public CPrijemce(string zeme, string cislo, core.CWebovaBrana brana)
		{
			_zeme = zeme;
			_cislo = cislo;
			_brana = brana;
		}

		private string _zeme;
		private string _cislo;
		private core.CWebovaBrana _brana;
	}
}
