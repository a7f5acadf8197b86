/*
 * Paid gateway without receipts: the whole message of up to 761 characters goes to WebService in
 * one upload that covers up to five SMS. The recipient is built from the country code without "+"
 * followed by the number. Credit and login failures stop sending through Pozastavit. Any state
 * other than Odeslano ends sending with false.
 */
using System;
using System.ComponentModel;

namespace core.Zenrerel
{
    [CLSCompliant(false)]
    public class CBranaPlacenaBezDorucenky 
        : CWebovaBrana
    {
        #region consts
        private const string NAZEV = "Placená bez doručenky";
        private const string PAGE_ODESLAT_PARAMETERS = "{0}{1}";
        private const string INFO_NENACTEN_KREDIT = "Nepodařilo se načíst kredit";
        private const string INFO_NEDOSTATEK_KREDITU = "Nemáte dostatek kreditu na odeslání placené SMS";
        private const string INFO_NEPRIHLASEN = "Nejste přihlášen";
        private const string PLUS = "+";
        #endregion

        #region constructors
        public CBranaPlacenaBezDorucenky(COperator op)
            : base(op)
        {
        }
        #endregion

        #region CWebovaBrana Members
        public override int ID
        {
            get { return 13; }
        }

        public override bool MaLogin
        {
            get { return false; }
        }

        /// <summary>
        /// 761 is exactly five multi-part SMS: the first holds 160 - 11 = 149 characters and the
        /// other four hold 160 - 7 = 153 each, and 149 + 4*153 = 761.
        /// </summary>
        public override short MaxZnakuCelkem
        {
            get
            {
                return 761;
            }
        }

        public override short MaxZnakuOdeslanychNajednou
        {
            get { return 761; }
        }

        public override byte PocetZnakuBranaPrida1SMS
        {
            // A single SMS holds 160 - 4 = 156 characters, so PocetZprav gives 2 from 157
            // characters on.
            get { return 4; }
        }

        public override byte PocetZnakuBranaPridaViceSMS
        {
            get { return 7; }
        }

        public override byte PocetZnakuBranaPridaPrvniZViceSMS
        {
            get { return 11; }
        }

        public override int ZobrazMaxPocetZnakuVSMS
        {
            get { return 160; }
        }

        public override string Nazev
        {            
            get { return NAZEV; }
        }

        public override bool Odesli(BackgroundWorker bgw)
        {            
            while (!JeOdeslanoCele)
            {
                // For example, ZemePrijemce "+420" and Prijemce "123456789" give "420123456789".
                SMSservice.PlacenaZprava result = WebService.Instance.PosliPlacenouBezDorucenky(string.Format(PAGE_ODESLAT_PARAMETERS, _zemePrijemce.Replace(PLUS, string.Empty), _prijemce), OdesilanaCast);

                switch (result.Stav)
                {
                    case SMSservice.StavOdeslaniZpravy.Chyba:
                        return false;
                    case SMSservice.StavOdeslaniZpravy.KreditNenacten:
                        Pozastavit(INFO_NENACTEN_KREDIT);
                        break;
                    case SMSservice.StavOdeslaniZpravy.NedostatekKreditu:
                        Pozastavit(INFO_NEDOSTATEK_KREDITU);
                        break;
                    case SMSservice.StavOdeslaniZpravy.Neprihlasen:
                        Pozastavit(INFO_NEPRIHLASEN);
                        break;
                }

                // Progress advances only on Odeslano. An unhandled state returns false, and so
                // does any state that Pozastavit did not already turn into an exception.
                if (result.Stav == SMSservice.StavOdeslaniZpravy.Odeslano)
                    OnCastOdeslana();
                else
                    return false;
            }

            return true;
        }

        #endregion
    }
}
