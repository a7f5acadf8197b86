/*
 * Sends paid SMS without a delivery receipt through the shared web service. Odesli posts
 * OdesilanaCast to a recipient built from the country code and the number. A part counts as sent
 * only when the service answers Odeslano, and any other state ends the send with false. No message
 * ID is kept, and the class takes no part in the receipt interfaces.
 */
namespace baseUI {
    using System.ComponentModel;

    using core;

    using SMSservice;

    [System.CLSCompliant(false)]
    public class CBranaPlacenaBezDorucenky : CWebovaBrana {
        private const string NAZEV = "Placená bez doručenky";
        private const string PAGE_ODESLAT_PARAMETERS = "{0}{1}";
        private const string INFO_NENACTEN_KREDIT = "Nepodařilo se načíst kredit";
        private const string INFO_NEDOSTATEK_KREDITU = "Nemáte dostatek kreditu na odeslání placené SMS";
        private const string INFO_NEPRIHLASEN = "Nejste přihlášen";
        private const string PLUS = "+";

        public CBranaPlacenaBezDorucenky(COperator op) : base(op) { }

        public override int ID { get { return 13; } }
        public override bool MaLogin { get { return false; } }
        public override short MaxZnakuCelkem { get { return 761; } }
        /// <summary>
        /// The per-request limit equals the total limit, so any text within 761 characters can go
        /// out in a single request.
        /// </summary>
        public override short MaxZnakuOdeslanychNajednou { get { return 761; } }
        public override byte PocetZnakuBranaPrida1SMS { get { return 4; } }
        public override byte PocetZnakuBranaPridaViceSMS { get { return 7; } }
        public override byte PocetZnakuBranaPridaPrvniZViceSMS { get { return 11; } }
        public override int ZobrazMaxPocetZnakuVSMS { get { return 160; } }
        public override string Nazev { get { return NAZEV; } }

        public override bool Odesli(BackgroundWorker bgw) {
            while (!JeOdeslanoCele) {
                // The number is the country code without its plus, followed by _prijemce, so +420
                // and 123456789 give 420123456789. This differs from the receipt gate, which sends
                // 00-prefixed numbers.
                PlacenaZprava message = WebService.Instance.PosliPlacenouBezDorucenky(string.Format(PAGE_ODESLAT_PARAMETERS, _zemePrijemce.Replace(PLUS, string.Empty), _prijemce), OdesilanaCast);
                switch (message.Stav) {
                    case StavOdeslaniZpravy.Chyba:
                        return false;
                    case StavOdeslaniZpravy.KreditNenacten:
                        Pozastavit(INFO_NENACTEN_KREDIT);
                        break;
                    case StavOdeslaniZpravy.NedostatekKreditu:
                        Pozastavit(INFO_NEDOSTATEK_KREDITU);
                        break;
                    case StavOdeslaniZpravy.Neprihlasen:
                        Pozastavit(INFO_NEPRIHLASEN);
                        break;
                }

                // Only Odeslano moves on to the next part. Any unlisted state, or one that comes
                // back from Pozastavit, ends the send with false.
                if (message.Stav == StavOdeslaniZpravy.Odeslano) {
                    OnCastOdeslana();
                } else {
                    return false;
                }
            }
            return true;
        }
    }
}
