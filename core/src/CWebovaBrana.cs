/*
 * Splits a message into numbered uploads, counts how many SMS it makes and how many characters are
 * left, and tracks sending progress for one gateway. Each subclass supplies the limits: total
 * characters, characters per upload, display length of one SMS, and characters the gateway adds
 * per SMS. Setting Zprava fills the chunk array and resets the position. The subclass's Odesli
 * then loops on OdesilanaCast and OnCastOdeslana until JeOdeslanoCele is true. A failure that
 * should stop sending goes through Pozastavit: it sets a flag and throws, and the caller reads
 * Pozastaveno once to learn the stop was deliberate.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace core
{
    [CLSCompliant(false)]
    public abstract class CWebovaBrana
        : ICloneable
    {
        public abstract int ID { get; }

        public abstract bool MaLogin { get; }  

        public abstract short MaxZnakuCelkem { get; }

        /// <summary>
        /// Maximalni pocet vsech znaku co lze odeslat najednou, jedna se o
        /// odeslani na server.
        /// </summary>
        public abstract short MaxZnakuOdeslanychNajednou { get; }

        /// <summary>
        /// Kolik znaku nam brana pridava kazde sms.
        /// </summary>
        public abstract byte PocetZnakuBranaPrida1SMS { get; }

        /// <summary>
        /// Kolik znaku nam brana pridava kazde sms pokud se posilaji vice sms.
        /// </summary>
        public abstract byte PocetZnakuBranaPridaViceSMS { get; }

        /// <summary>
        /// Kolik znaku nam brana pridava prvni sms pokud se posilaji vice sms.
        /// </summary>
        public virtual byte PocetZnakuBranaPridaPrvniZViceSMS
        {
            get { return PocetZnakuBranaPridaViceSMS; }
        }

        public abstract int ZobrazMaxPocetZnakuVSMS{ get; }

        public abstract string Nazev { get; }

        public event EventDelegates.KodNezadanEventHandler KodNezadan;

        public event EventDelegates.StatusBranyEventHandler StatusBrany;

        public event EventDelegates.BranaPotrebujeZadatKodEventHandler ZadatKod;

        private const string NEPLATNE_CISLO = "Neplatné číslo";

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bgw">BackgroundWorker, kterej odesila</param>
        /// <returns>Vraci false pokud je nejaka chyba, pokud jde odesilat dal, pak vrati true</returns>
        public abstract bool Odesli(BackgroundWorker bgw);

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
            get { return NEPLATNE_CISLO; }
        }


        #region propertys
        public COperator Operator
        {
            get { return _operator; }
        }

        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public string Pass
        {
            get { return _pass; }
            set { _pass = value; }
        }

        public string NewUserURL
        {
            get { return _newUserURL; }
        }

        /// <summary>
        /// Zprava must be set before Odesli is called, because _zpravy stays null until then. The
        /// displayed part count uses the full text length, not the length of the prefixed chunks.
        /// </summary>
        public string Zprava
        {
            set
            {
                _odesilanaZprava = 0;
                _zpravy = RozdelZpravu(value);
                _pocetCastiZpravyZobraz = PocetZprav(value.Length);
            }
        }

        public string ZemePrijemce
        {
            get { return _zemePrijemce; }
            set { _zemePrijemce = value; }
        }

        public string Prijemce
        {
            get { return _prijemce; }
            set { _prijemce = value; }
        }

        public string Odesilatel
        {
            get { return _odesilatel; }
            set { _odesilatel = value; }
        }

        public string SmsID
        {
            get { return _smsID; }
        }

        /// <summary>
        /// Reading the flag also clears it, so only the first read after a Pozastavit call returns
        /// true.
        /// </summary>
        public bool Pozastaveno
        {
            get
            {
                bool retValue = _pozastavit;
                _pozastavit = false;
                return retValue;
            }
        }

        /// <summary>
        /// Ktera cast je odeslana
        /// promenna pro zobrazeni 
        /// </summary>
        public int OdeslanoCastiZobraz
        {
            get { return Math.Min(_odesilanaZprava * _pocetZpravOdeslanychNajednou, _pocetCastiZpravyZobraz); }
        }

        /// <summary>
        /// Pocet castic jsou zobrazeny
        /// promenna pro zobrazeni
        /// </summary>
        public int PocetCastiZpravyZobraz
        {
            get { return _pocetCastiZpravyZobraz; }
        }

        /// <summary>
        /// Proved se odeslani cele zpravy.
        /// </summary>
        public bool JeOdeslanoCele
        {
            get { return _odesilanaZprava >= _zpravy.Length; }
        }

        /// <summary>
        /// Ktera cast zpravy je odesilana 
        /// </summary>
        protected int OdesilanaZprava
        {
            get { return _odesilanaZprava; }
        }

        /// <summary>
        /// Odesliavana cast textu
        /// </summary>
        protected string OdesilanaCast
        {
            get { return _zpravy[_odesilanaZprava]; }
        }

        /// <summary>
        /// Kolik castic ma odesliavana zprava
        /// </summary>
        protected int PocetCastiZpravy
        {
            get { return _zpravy.Length; }
        }

        /// <summary>
        /// For CBranaPlacena this is PocetZprav(780): the first SMS takes 160 - 4 = 156 characters,
        /// and five SMS of 156 use up all 780, giving 5.
        /// </summary>
        public int MaxPocetZprav
        {
            get { return PocetZprav(MaxZnakuCelkem); }
        }

        public Image LogoSmall
        {
            get { return _operator.LogoSmall; }
        }

        protected void Status(UdalostTyp typUdalosti, string message)
        {
            if (StatusBrany != null)
                StatusBrany(typUdalosti, message);
        }

        /// <summary>
        /// The flag is set before the throw so that Pozastaveno can report the stop after the
        /// exception has unwound Odesli.
        /// </summary>
        protected void Pozastavit(string msg)
        {
            _pozastavit = true;
            throw new BranaPozastavitException(msg);
        }

        protected void OnKodNezadan()
        {
            if (KodNezadan != null)
                KodNezadan();
        }

        protected void OnZadatKod(KodEventArgs e)
        {
            if (ZadatKod != null)
                ZadatKod(e);
        }
        #endregion

        #region private
        /// <summary>
        /// Neco jako event kdyz je odeslana cast.
        /// </summary>
        protected void OnCastOdeslana()
        {                        
            List<string> cisla = new List<string>();
            for(int i = Math.Min(_odesilanaZprava * _pocetZpravOdeslanychNajednou + 1, _pocetCastiZpravyZobraz);        
             i <= Math.Min((_odesilanaZprava+1) * _pocetZpravOdeslanychNajednou, _pocetCastiZpravyZobraz); i++)
                cisla.Add(string.Format("{0}.", i));

            _odesilanaZprava++;

            // The progress message is raised only when ApplicationClass.IsRegistered is true, and
            // only to a subscribed handler.
            if (ApplicationClass.IsRegistered)
                Status(UdalostTyp.Informace, string.Format("Odeslána {0} část zprávy z {1}", string.Join(", ", cisla.ToArray()), PocetCastiZpravyZobraz));
        }

        /// <summary>
        /// Zpravu rozdeli na vice casti.
        /// </summary>
        /// <param name="zprava"></param>
        /// <returns></returns>
        private string[] RozdelZpravu(string zprava)
        {
            List<string> casti = new List<string>();
            if (zprava.Length > 0)
            {
                while (zprava.Length > 0)
                {
                    // Every part gets its "i/n " prefix, so a part may fill the upload only up to
                    // four characters short of it.
                    if (zprava.Length <= MaxZnakuOdeslanychNajednou - 4)
                    {   
                        casti.Add(zprava);
                        break;
                    }

                    casti.Add(zprava.Substring(0, Math.Min(MaxZnakuOdeslanychNajednou - 4, zprava.Length)));
         
                    zprava = zprava.Remove(0, Math.Min(MaxZnakuOdeslanychNajednou - 4, zprava.Length));
                }

                for (int i = 0; i < casti.Count; i++)                
                    casti[i] = string.Format("{0}/{1} {2}", i + 1, casti.Count, casti[i]);
            }

            return casti.ToArray();
        }

        /// <summary>
        /// The base never claims a number; COperator.DejBranu then falls back to the default
        /// gateway.
        /// </summary>
        public virtual bool JeMeCislo(string cislo)
        {
            return false;
        }

        public virtual bool JeCisloPlatne(string cislo)
        {                       
            // Accepts exactly nine digits with nothing around them.
            return Regex.IsMatch(cislo, "\\A\\d{9}\\Z");
        }
        #endregion

        #region public

        /// <summary>
        /// 
        /// </summary>
        /// <param name="napsanychZnaku"></param>
        /// <returns></returns>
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
            while (napsanychZnaku > 0)
            {
                pocetZprav++;
                napsanychZnaku -= Math.Min(ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS, napsanychZnaku);
            }

            return pocetZprav;
        }

        /// <summary>
        /// Returns the room left in the SMS the text currently ends in. For CBranaPlacena, 100
        /// characters leave 160 - 100 = 60. At 200 characters, 156 go into the first part, and 156
        /// - 44 = 112 are left in the second. Exactly 312 characters leave 0.
        /// </summary>
        public int ZbyvaZnakuDoSMS(int napsanychZnaku)
        {
            if (napsanychZnaku > MaxZnakuCelkem)
                return 0;
            if (napsanychZnaku <= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPrida1SMS)
                return (ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPrida1SMS) - napsanychZnaku;

            if (napsanychZnaku > ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaPrvniZViceSMS)
                napsanychZnaku -= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaPrvniZViceSMS;
            while (napsanychZnaku > ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS)
                napsanychZnaku -= ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS;

            return (ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS) - napsanychZnaku;
        }


        #endregion

        #region constructors
        /// <summary>
        /// nemelo by se pouzivat 
        /// </summary>
        /// <param name="op"></param>
        protected CWebovaBrana(COperator op)
        {
            _operator = op;
            // Works out how many SMS one upload covers, using the subclass's overridden limits: 1
            // for CBranaPlacena and 5 for CBranaPlacenaBezDorucenky.
            _pocetZpravOdeslanychNajednou = PocetZprav(MaxZnakuOdeslanychNajednou);
        }
        #endregion        

        #region ICloneable
        /// <summary>
        /// Creates the copy through a public constructor of the runtime type that takes a
        /// COperator. Only the operator and credentials carry over. The recipient, sender and
        /// message do not, so Zprava must be set again before the copy sends.
        /// </summary>
        public virtual Object Clone()
        {            
            CWebovaBrana brana = (CWebovaBrana)Activator.CreateInstance(this.GetType(), _operator);
            brana._operator = _operator;
            brana._odesilanaZprava = 0;
            brana._login = _login;
            brana._pass = _pass;
            brana._newUserURL = _newUserURL;
            brana._operator = _operator;
            return brana;
        }
        #endregion
        #region Implementation of Icomponent

        public string Text
        {
            get { return Nazev; }
        }
        #endregion

        #region IImage

        public Image Image
        {
            get { return _operator.LogoSmall; }
        }
        #endregion

        #region privates
        /// <summary>
        /// Index of the next upload chunk in _zpravy; it also counts the uploads already done.
        /// </summary>
        private int _odesilanaZprava;
        private string[] _zpravy;
        /// <summary>
        /// SMS count of the whole message as shown to the user, computed from the unprefixed text
        /// length.
        /// </summary>
        private int _pocetCastiZpravyZobraz;
        /// <summary>
        /// Number of SMS that fit into one upload; it is fixed at construction.
        /// </summary>
        private int _pocetZpravOdeslanychNajednou;
        private bool _pozastavit;
        #endregion

        #region protecteds
        protected string _zemePrijemce;
        protected string _prijemce;
        protected string _odesilatel;
        protected string _login;
        protected string _pass;
        protected string _newUserURL;
        protected COperator _operator;
        protected string _smsID;
        #endregion
    }
}
