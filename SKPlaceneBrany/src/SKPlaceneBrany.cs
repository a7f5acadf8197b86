/*
 * Defines a Slovak (+421, SK) operator and its two paid gateways, each subclassing a core gateway
 * and giving it a fixed ID. The operator's constructor creates both, makes the first the default,
 * and lists both as web gateways.
 */
using core;

namespace SKPlaceneBrany
{
    /*****  ZENREREL  *****/
    /************ BRANA ZENREREL  ************/
    /// <summary>
    /// Брана (приставка) для Trecapalceno
    /// </summary>
    public class CBranaPlacena : core.Zenrerel.CBranaPlacena
    {
        /// <summary>
        /// Fixed ID 14, distinct from the sibling gateway's 15.
        /// </summary>
        public override int ID { get { return 14; } }
        public CBranaPlacena(COperator op) : base(op) { }
    }
    /************ BRANA BEZ DORUCENKY **********/
    public class CBranaPlacenaBezDorucenky : core.Zenrerel.CBranaPlacenaBezDorucenky
    {
        public override int ID { get { return 15; } }
        public CBranaPlacenaBezDorucenky(COperator op) : base(op) { }
    }
    /************  COperator Zenrerel ***********/
    public class COperatorZenrerel : COperator
    {
        private const string NAZEV = "Zenrerel";
        public override int ID { get { return 6; } }
        public override string Nazev { get { return NAZEV; } }
        public COperatorZenrerel()
            : base(new CZeme("+421", "SK"))
        {
            // The default gateway is also added to the web list first, so it appears in both.
            this._defaultniBrana = new CBranaPlacena(this);
            this._weboveBrany.Add(this._defaultniBrana);
            // This gateway is reachable only through the web list, never as the default.
            this._weboveBrany.Add(new CBranaPlacenaBezDorucenky(this));
        }
    }
}
