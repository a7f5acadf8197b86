/*
 * Sets up the operator with country +420/CZ, number prefixes, and two gateways, the first also
 * made default.
 */
using core;

namespace CZVodafone
{
	public class CZVodafone : COperator
	{
		private const string NAZEV = "Vodafone";

		public override int ID
		{
			get
			{
				return 1;
			}
		}
		public override string Nazev
		{
			get
			{
				return NAZEV;
			}
		}

		public CZVodafone() : base(new CZeme("+420", "CZ"))
		{
			_prefixy = "608,77";
			_defaultniBrana = new CBranaVodafoneFree(this);
			_weboveBrany.Add(_defaultniBrana);
			_weboveBrany.Add(new CBranaVodafoneLogin(this));
			// The check registers the GUI for this gateway type only once across instances.
			if (!CustomSettings.Instance.Contains(typeof(CBranaVodafoneFree)))
				CustomSettings.Instance.Add(typeof(CBranaVodafoneFree), new CBranaVodafoneFreeGUI());
		}
	}
}
