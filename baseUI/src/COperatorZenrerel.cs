/*
 * Defines a Czech (+420) operator with two paid gates. The receipt gate is the default and comes
 * first in the list, followed by the gate without receipts.
 */
namespace baseUI {
    using core;

    [System.CLSCompliant(false)]
    public class COperatorZenrerel : COperator {
        private const string NAZEV = "Zenrerel";

        public override int ID { get { return 4; } }
        public override string Nazev { get { return NAZEV; } }
 
        public COperatorZenrerel()
            : base(new CZeme("+420", "CZ")) {
            _defaultniBrana = new CBranaPlacena(this);
            _weboveBrany.Add(_defaultniBrana);
            _weboveBrany.Add(new CBranaPlacenaBezDorucenky(this));
         }
    }
}
