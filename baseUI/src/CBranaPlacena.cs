/*
 * Sends paid SMS through the shared web service one part per request, and looks up delivery
 * receipts. Odesli loops until the base class reports the whole text sent. Each round it posts
 * OdesilanaCast, then calls OnCastOdeslana once a part is accepted. The ID of the last accepted
 * part is kept in _smsID, and DejDorucenku asks the service for the receipt state of any ID it is
 * given.
 */
namespace baseUI {
    using System.ComponentModel;

    using core;

    using SMSservice;

    [System.CLSCompliant(false)]
    public class CBranaPlacena : CWebovaBrana, IPodporujeDorucenky, IPrijimaOdpovedi {
        private const string NAZEV = "Placená s doručenkou";
        private const string INFO_NENACTEN_KREDIT = "Nepodařilo se načíst kredit";
        private const string INFO_NEDOSTATEK_KREDITU = "Nemáte dostatek kreditu na odeslání placené SMS";
        private const string INFO_NEPRIHLASEN = "Nejste přihlášen";
        private const string PLUS = "+";
        private const string ZEROS = "00";

        public CBranaPlacena(COperator op) : base(op) { }

        public override int ID { get { return 6; } }
        public override bool MaLogin { get { return false; } }
        /// <summary>
        /// The whole text may be up to 780 characters, but one request carries at most 160, so a
        /// longer text goes out over several rounds of the loop in Odesli.
        /// </summary>
        public override short MaxZnakuCelkem { get { return 780; } }
        public override short MaxZnakuOdeslanychNajednou { get { return 160; } }
        public override byte PocetZnakuBranaPrida1SMS { get { return 0; } }
        public override byte PocetZnakuBranaPridaViceSMS { get { return 4; } }
        public override int ZobrazMaxPocetZnakuVSMS { get { return 160; } }
        public override string Nazev { get { return NAZEV; } }

        public override bool Odesli(BackgroundWorker bgw) {
            while (!JeOdeslanoCele) {
                // Each plus in the recipient becomes the 00 international prefix, so +420123456789
                // is sent as 00420123456789. Replace changes every plus, not just a leading one.
                PlacenaZprava message = WebService.Instance.PosliPlacenouSDorucenkou(Prijemce.Replace(PLUS,ZEROS), OdesilanaCast);
                // Chyba ends the send; the three pause states throw from Pozastavit, so their part
                // is neither recorded nor counted as sent.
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

                // Any state not handled above, including success, falls through to here. The part
                // is then recorded with the returned ID and counted as sent.
                _smsID = message.ID;
                OnCastOdeslana();
            }
            return true;
        }

        public StavDoruceniZpravy DejDorucenku(string smsID) {
            return WebService.Instance.DorucenkaPlaceneZpravy(smsID);
        }
    }
}
