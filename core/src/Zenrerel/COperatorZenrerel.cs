/*
 * Czech operator ("+420", "CZ") offering both paid gateways, with the receipt gateway as default.
 * Neither gateway overrides JeMeCislo, so DejBranu always returns the default.
 */
using System;

namespace core.Zenrerel
{
    [CLSCompliant(false)]
    public class COperatorZenrerel
        : COperator
    {
        #region consts
        private const string NAZEV = "Zenrerel";
        #endregion

        #region overrides
        public override int ID
        {
            get { return 4; }
        }

        public override string Nazev
        {
            get { return NAZEV; }
        }
        #endregion

        public COperatorZenrerel()
            : base(new CZeme("+420", "CZ"))
        {
            _defaultniBrana = new CBranaPlacena(this);

            _weboveBrany.Add(_defaultniBrana);
            _weboveBrany.Add(new CBranaPlacenaBezDorucenky(this));
        }        
    }
}
