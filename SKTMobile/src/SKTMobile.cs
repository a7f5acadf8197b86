/*
 * Defines the operator for country code +421 and its number prefixes, with one web gateway that is
 * both the default and the only one in its list.
 */
using System;
using core;

namespace SKTMobile
{
    public class SKTMobile : COperator
    {
	#region INCLUDE

	private const String NAZEV = "T-Mobile";

	#endregion

	#region OVERRIDE

	public override int ID { get { return 5; } }
	public override String Nazev { get { return NAZEV; } }

	public SKTMobile()
	    : base(new CZeme("+421", "SK"))
	{
	    _prefixy = "901,902,903,904,910,911,912,914";
	    _defaultniBrana = new CBranaTMobileLogin(this);
	    _weboveBrany.Add(_defaultniBrana);
	}

	#endregion
    }
}
