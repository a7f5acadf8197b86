/*
 * Paid gateway with delivery receipts: each chunk of at most 160 characters, prefix included, goes
 * to WebService as one paid SMS. The ID returned for it is kept in SmsID, so that DejDorucenku can
 * later ask the service whether that SMS arrived. A failing credit or login state stops sending
 * through Pozastavit.
 */
using System;
using System.ComponentModel;
using System.Web;

namespace core.Zenrerel
{
    [CLSCompliant(false)]
    public class CBranaPlacena
        : CWebovaBrana, IPodporujeDorucenky, IPrijimaOdpovedi
    {
        #region consts
        private const string NAZEV = "Placená s doručenkou";
        private const string INFO_NENACTEN_KREDIT = "Nepodařilo se načíst kredit";
        private const string INFO_NEDOSTATEK_KREDITU = "Nemáte dostatek kreditu na odeslání placené SMS";
        private const string INFO_NEPRIHLASEN = "Nejste přihlášen";
        private const string PLUS = "+";
        private const string ZEROS = "00";
        #endregion

        #region constructors
        public CBranaPlacena(COperator op)
            : base(op)
        {            
        }
        #endregion

        #region CWebovaBrana Members

        public override int ID
        {
            get { return 6; }
        }

        public override bool MaLogin
        {
            get { return false; }
        }

        /// <summary>
        /// 780 characters make exactly five SMS of 156, because every part of a multi-part message
        /// loses 4 characters.
        /// </summary>
        public override short MaxZnakuCelkem
        {
            get { return 780; }
        }

        public override short MaxZnakuOdeslanychNajednou
        {
            get { return 160; }
        }

        public override byte PocetZnakuBranaPrida1SMS
        {
            get { return 0; }
        }

        public override byte PocetZnakuBranaPridaViceSMS
        {
            get { return 4; }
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
                // The number's leading "+" becomes "00", so "+420…" is sent as "00420…".
                SMSservice.PlacenaZprava result = WebService.Instance.PosliPlacenouSDorucenkou(Prijemce.Replace(PLUS, ZEROS),
                    OdesilanaCast);

                switch (result.Stav)
                {
                    // Chyba makes Odesli return false. The three credit and login states throw
                    // from Pozastavit, so their break is never reached.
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

                // Every other state, including success, reaches this point. SmsID is overwritten
                // per chunk, so after a multi-part message it holds the last part's ID.
                _smsID = result.ID;
                
                OnCastOdeslana();
            }

            return true;
        }
        #endregion

        #region Implementation of IPodporujeDorucenky

        /// <summary>
        /// The ID passed in is usually the SmsID stored by Odesli.
        /// </summary>
        public SMSservice.StavDoruceniZpravy DejDorucenku(string smsID)
        {
            return WebService.Instance.DorucenkaPlaceneZpravy(smsID);
        }        

        #endregion
    }
}
