/*
 * Abstract base for an SMS-sending gateway: it holds recipient, sender, login and the message
 * split into parts, plus character limits that subclasses supply. Setting Zprava splits the text
 * into numbered parts and resets the send position, which Odesli implementations advance.
 * PocetZprav and ZbyvaZnakuDoSMS compute part counts and free characters from the limits, and
 * events report status or ask for a control code.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace core
{
    [CLSCompliant(false)]
    public abstract class CWebovaBrana : ICloneable
    {
        protected string _nazev;
        protected string[] _zpravy;
        /// <summary>
        /// Index of the next part in _zpravy to send, reset to 0 whenever Zprava is set.
        /// </summary>
        protected int _odesilanaZprava;
        protected string _zemePrijemce;
        protected string _prijemce;
        protected string _odesilatel;
        protected string _login;
        protected string _pass;
        protected COperator _operator;
        private bool _pozastavit;

        #region Delegates
        public event EventDelegates.KodNezadanEventHandler KodNezadan;
        public event EventDelegates.StatusBranyEventHandler StatusBrany;
        public event EventDelegates.BranaPotrebujeZadatKodEventHandler ZadatKod;
        #endregion
        #region Abstract Properties

        protected string _smsID;

        public abstract int ID { get; }

        public abstract bool MaLogin { get; }

        public abstract short MaxZnakuCelkem { get; }
        public abstract short MaxZnakuOdeslanychNajednou { get; }
        public abstract byte PocetZnakuBranaPrida1SMS { get; }
        public abstract byte PocetZnakuBranaPridaViceSMS { get; }
        public virtual byte PocetZnakuBranaPridaPrvniZViceSMS
        {
            get { return PocetZnakuBranaPridaViceSMS; }
        }
        public abstract int ZobrazMaxPocetZnakuVSMS { get; }

        public virtual bool JeOmezenaVZemi
        {
            get { return true; }
        }

        public virtual bool JeVolna
        {
            get { return true; }
        }
        public virtual string NeplatnyPrijemce
        {
            get { return "Neplatné číslo"; }
        }

        public COperator Operator { get { return _operator; } }

        public string Login { get { return _login; } set { _login = value; } }
        public string Pass { get { return _pass; } set { _pass = value; } }

        public string Zprava { set { _odesilanaZprava = 0; _zpravy = RozdelZpravu(value); } }

        public string ZemePrijemce { get { return _zemePrijemce; } set { _zemePrijemce = value; } }

        public string Prijemce { get { return _prijemce; } set { _prijemce = value; } }

        public string Odesilatel { get { return _odesilatel; } set { _odesilatel = value; } }

        public abstract string Nazev { get; }

        #endregion
        #region Methods
        public string SmsID { get { return _smsID; } }

        /// <summary>
        /// Reading returns the pause flag and clears it, so a pause set by Pozastavit is reported
        /// only once.
        /// </summary>
        public bool Pozastaveno
        {
            get
            {
                bool pauza = _pozastavit;
                this._pozastavit = false;
                return pauza;
            }
        }

        protected void Status(UdalostTyp typUdalosti, string message)
        {
            if (StatusBrany != null) StatusBrany(typUdalosti, message);
        }

        /// <summary>
        /// Sets the flag and throws, so the caller's send is interrupted while the flag waits for a
        /// later read of Pozastaveno.
        /// </summary>
        protected void Pozastavit(string msg)
        {
            _pozastavit = true;
            throw new BranaPozastavitException(msg);
        }

        protected void OnKodNezadan()
        {
            if (KodNezadan != null) KodNezadan();
        }

        protected void OnZadatKod(KodEventArgs e)
        {
            if (ZadatKod != null) ZadatKod(e);
        }

        public abstract bool Odesli(BackgroundWorker bgw);
        /// <summary>
        /// Text up to MaxZnakuOdeslanychNajednou stays whole. Longer text is cut into chunks of
        /// that limit minus 4, and each chunk gets an "i/n " prefix. E.g. with a limit of 160, 300
        /// characters give chunks of 156 and 144, sent as "1/2 ..." and "2/2 ...". Empty text gives
        /// no parts.
        /// </summary>
        private string[] RozdelZpravu(string zprava)
        {
            List<string> zpravy = new List<string>();
            if (zprava.Length > 0)
            {
                if (zprava.Length <= MaxZnakuOdeslanychNajednou)
                {
                    zpravy.Add(zprava);
                }
                else
                {
                    while (zprava.Length > 0)
                    {
                        zpravy.Add(zprava.Substring(0, Math.Min(MaxZnakuOdeslanychNajednou - 4, zprava.Length))); // -4 znaky zabere (x/x mezera)
                        zprava = zprava.Remove(0, Math.Min(MaxZnakuOdeslanychNajednou - 4, zprava.Length));
                    }
                    // pokud je zpráv víc než jedna - předat číslo
                    for (int i = 0; i < zpravy.Count; i++)
                        zpravy[i] = string.Format("{0}/{1} {2}", i + 1, zpravy.Count, zpravy[i]);
                }
            }
            return zpravy.ToArray();
        }

        public virtual bool JeMeCislo(string cislo)
        { return false; }

        /// <summary>
        /// Default validity is exactly nine digits.
        /// </summary>
        public virtual bool JeCisloPlatne(string cislo)
        { return Regex.IsMatch(cislo, @"\A\d{9}\Z"); }

        /// <summary>
        /// Zero or more than MaxZnakuCelkem gives 0, and text within one-part capacity gives 1.
        /// Otherwise the first part holds the display size minus the first-of-many overhead, and
        /// each further part holds the display size minus the many overhead. E.g. size 160 with
        /// overheads 0, 7 and 7 and 200 characters: 153 go in the first part and 47 in a second,
        /// giving 2.
        /// </summary>
        public int PocetZprav(int napsanychZnaku)
        {
            if (napsanychZnaku == 0)
                return 0;
            if (napsanychZnaku > MaxZnakuCelkem)
                return 0;

            if (napsanychZnaku <= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPrida1SMS)
                return 1;
            int pocetZprav = 0;

            pocetZprav++;
            napsanychZnaku -= Math.Min(ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaPrvniZViceSMS, napsanychZnaku);

            for (; napsanychZnaku > 0; napsanychZnaku -= Math.Min(ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS, napsanychZnaku))
            {
                pocetZprav++;
            }
            return pocetZprav;
        }

        /// <summary>
        /// Returns the characters still free in the current part, using the same capacities as
        /// PocetZprav. E.g. size 160 with overheads 0, 7 and 7: 100 gives 60, and 200 leaves 47
        /// after the first 153, giving 153 minus 47, which is 106.
        /// </summary>
        public int ZbyvaZnakuDoSMS(int napsanychZnaku)
        {
            if (napsanychZnaku > MaxZnakuCelkem)
                return 0;

            if (napsanychZnaku <= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPrida1SMS)
                return ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPrida1SMS - napsanychZnaku;

            if (napsanychZnaku <= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaPrvniZViceSMS)
            {
            }
            else
            {
                napsanychZnaku -= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaPrvniZViceSMS;
            }

            while (napsanychZnaku > ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS)
            {
                napsanychZnaku -= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS;
            }
            return ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS - napsanychZnaku;
        }

        #endregion

		protected CWebovaBrana(COperator op)
        {
            _operator = op;
        }

        /// <summary>
        /// Builds a new instance of the runtime type through its constructor taking the operator,
        /// then copies login, password and name. Recipient, sender and message parts are not
        /// copied, and the send position starts at 0.
        /// </summary>
        public virtual object Clone()
        {
            CWebovaBrana nova = (CWebovaBrana)Activator.CreateInstance(this.GetType(), _operator);
            nova._operator = this._operator;
            nova._odesilanaZprava = 0;
            nova._login = this._login;
            nova._pass = this._pass;
            nova._nazev = this._nazev;
            nova._operator = this._operator;
            return nova;
        }

    }
}
