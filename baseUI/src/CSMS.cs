namespace baseUI {
	using System;
	using System.Text;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using System.Threading;

	using core;
	using designSupport.MessageListBox;

	/// <summary>
	/// Zprava odesilaná pomocí JSMS.
	/// Implementuje serializovatelný model SMS.
	/// </summary>
	/// <remarks>Kdokoliv editující tuto třídu, nechť dbá na to, aby umožnil serializaci, tedy že třída je serializable.</remarks>
	[Serializable]
	public sealed class CSMS : IListBoxItem, IListBoxSubItem, ISerializable, IDisposable, IComparable<CSMS>, IComparable
	{
		private event ItemChangedEventHandler ItemChangedEvent;
		/// <summary>
		/// probehne kdyz se zmeni popisek zpravy
		/// </summary>
		public event ItemChangedEventHandler ItemChanged { add { ItemChangedEvent += value; } remove { ItemChangedEvent -= value; } }

		private event SMSEventHandler SMSOdstranenaEvent;
		/// <summary>
		/// probehne pred odstranenim zpravy
		/// </summary>
		public event SMSEventHandler SMSOdstranena { add { SMSOdstranenaEvent += value; } remove { SMSOdstranenaEvent -= value; } }

		private event SMSEventHandler SMSOdeslanaEvent;
		/// <summary>
		/// probehne po odeslani zpravy
		/// </summary>
		public event SMSEventHandler SMSOdeslana { add { SMSOdeslanaEvent += value; } remove { SMSOdeslanaEvent -= value; } }

		private event SMSEventHandler SMSPozastavenaEvent;
		/// <summary>
		/// probehne kdyz se zmeni stav na pozastavenou
		/// </summary>
		public event SMSEventHandler SMSPozastavena { add { SMSPozastavenaEvent += value; } remove { SMSPozastavenaEvent -= value; } }

		private string _text;
		/// <summary>
		/// Text zasílané správy
		/// </summary>
		public string MessageText {
			get { return _text; }
			set { _text = value; OnItemChanged(); }
		}

		private string _zemePrijemce;
		/// <summary>
		/// Země příjemce
		/// </summary>
		public string ZemePrijemce { get { return _zemePrijemce; } set { _zemePrijemce = value; } }

		private string _prijemce;
		/// <summary>
		/// Telefoni číslo příjemce
		/// </summary>
		public string Prijemce { get { return _prijemce; } set { _prijemce = value; OnItemChanged(); } }


		private DateTime _datum;

		private CWebovaBrana _webovaBrana;

		private StavSMS _stav; 
		/// <summary>
		/// Aktuální stav SMS
		/// </summary>
		public StavSMS Stav { get { return _stav; } }
		
		private const string STAV_ODESILA_SE = "Odesílá se";
		private const string STAV_ODESLANO = "Odesláno";
		private const string STAV_POZASTAVENO = "Pozastaveno";
		private const string STAV_DORUCENO = "Doručeno";

		private const string NEREGISTROVANA_VERZE = "[nereg]";

		private const string SUB_ITEMS_HEADER = "Odpovědi: {0}";
		
		private BackgroundWorker _worker;
		private int _pokus;
		
		#region IListBoxItem Members

		/// <summary>
		/// Text levého horního titlu
		/// </summary>
		public string HeaderTextLeft { get { return Uzivatel.Instance.Kontakty.DejJmenoDef(_prijemce); } }

		/// <summary>
		/// Text pravého horního titlu
		/// </summary>
		public string HeaderTextRight {
			get {
                // A new message starts with the minimum date until it is sent. Loaded messages
                // take their saved date, so attempts are shown only while nothing has been sent.
                if (_datum != DateTime.MinValue)
                    return _datum.ToString();
                else
                    return String.Format("Pokus: {0}; Odesláno částí: {1}/{2}", _pokus, ApplicationClass.IsRegistered ? _webovaBrana.OdeslanoCastiZobraz.ToString() : NEREGISTROVANA_VERZE, _webovaBrana.PocetCastiZpravyZobraz);
			}
		}

        /// <summary>
        /// Pocet znaku zpravy, ktere jsou odeslany
        /// </summary>
        public int ActiveLetters {
            get {
                if (_stav == StavSMS.Doruceno || _stav == StavSMS.Odeslano) { //pokud je odeslana vsechna zprava
                    return _text.Length;
                } else if (_webovaBrana.OdeslanoCastiZobraz == 0) { //pokud zadna cast zpravy neni odeslana
                    return 0;
                }
                // The first part holds the gateway maximum minus the characters the gateway adds
                // to the first of several messages; each later part subtracts a different added
                // count. Example: with a maximum of 160, 10 added to the first and 7 to each
                // other, two sent parts cover 150 + 153 = 303 characters, capped at the text
                // length.
                int activeLength = _webovaBrana.ZobrazMaxPocetZnakuVSMS - _webovaBrana.PocetZnakuBranaPridaPrvniZViceSMS;
                if (_webovaBrana.OdeslanoCastiZobraz == 1) //pokud je odeslana jen prvni cast
                    return activeLength;
                int activeLengthInOthers = _webovaBrana.ZobrazMaxPocetZnakuVSMS - _webovaBrana.PocetZnakuBranaPridaViceSMS;
                for (int i = 1; i < _webovaBrana.OdeslanoCastiZobraz; i++) { //odectu aktivni pocet ze vsech casti, nez je posledni neodeslana
                    activeLength += activeLengthInOthers;
                }
                return Math.Min(activeLength, _text.Length);
            }
        }

		/// <summary>
		/// Datum odeslání
		/// </summary>
		public DateTime DatumOdeslani { get { return _datum; } }

        private List<COdpoved> _odpovedi;

        /// <summary>
        /// Vraci vsechna SubItems. Pokud jsou i jejich potomci, tak je take vraci.
        /// Znaci se jako ReadOnly. Pro pridavani SubItem nebo ziskani spravne reference se pouziva IListBoxSubItem
        /// </summary>
        public IListBoxSubItem[] SubItems {
            get {
                return _odpovedi.ToArray();
            }
        }

        private bool _showSubItems;

        /// <summary>
        /// Rikajici componente, zda se maji zobrazit vsechny SubItems
        /// </summary>
        public bool ShowSubItems {
            get {
                return _showSubItems;
            }
            set {
                _showSubItems = value;
                OnItemChanged();
            }
        }

        /// <summary>
        /// Text titulku nad SubItems == Odpovedi
        /// </summary>
        public string SubItemsHeader { get { return SUB_ITEMS_HEADER; } }

        /// <summary>
        /// Maji se zobrazit titulky nad SubItems
        /// </summary>
        public bool ShowSubItemsHeader { get { return _webovaBrana is IPrijimaOdpovedi; } }

		/// <summary>
		/// Webova brana zpravy
		/// </summary>
		[CLSCompliant(false)]
		public CWebovaBrana WebovaBrana {
			get { return _webovaBrana;  }
			set { _webovaBrana = value; }
		}

		private const string PAUSE = "Pozastavit";
		private const string UNPAUSE =  "Odeslat";

		/// <summary>
		/// Text na tlacitku Odeslat/Pozastavit - podle stavu odesilani
		/// </summary>
		public string PauzaText {
			get {
				return (_stav == StavSMS.OdesilaSe) ? PAUSE : UNPAUSE;
			}
		}

		/// <summary>
		/// Text odpovidajici aktualnimu stavu odesilani
		/// </summary>
		public string StatusText {
			get {
				switch (_stav)
				{
					case StavSMS.OdesilaSe:		return STAV_ODESILA_SE;
					case StavSMS.Odeslano:		return STAV_ODESLANO;
					case StavSMS.Pozastaveno:	return STAV_POZASTAVENO;
					case StavSMS.Doruceno:		return STAV_DORUCENO;
					default:					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Index ikony podle stavu odesilani v ikonach v MainForm.Instance.IconList
		/// </summary>
		public int IconIndex {
			get {
				switch (_stav) 
				{
					case StavSMS.OdesilaSe:		return 0;
					case StavSMS.Pozastaveno:	return 1;
					case StavSMS.Doruceno:		return 3;
					default:					return 2;
				}
			}
		}
	
		#endregion

		/// <summary>
		/// Muze zminena zprava ziskat dorucenku? Brana je schopna dorucenek, zprava je odeslana a ma externi ID.
		/// </summary>
		public bool MuzeZiskatDorucenku {
			get {
				return (_webovaBrana is IPodporujeDorucenky && 
						_stav == StavSMS.Odeslano && 
						!string.IsNullOrEmpty(_externiID));
			}
		}

		/// <summary>
		/// Muze zminena zprava ziskat odpovedi?
		/// </summary>
		public bool MuzeZiskatOdpoved {
			get {
				return (_webovaBrana is IPrijimaOdpovedi && 
						(_stav == StavSMS.Odeslano || _stav == StavSMS.Doruceno) && 
						_datum < DateTime.Now && DateTime.Now <= _datum.AddDays(7) && 
						!string.IsNullOrEmpty(_externiID));
			}
		}

		private string _externiID;

		/// <summary>
		/// ID zpravy, do ktere se ulozi ID z webove sluzby, u ktere lze zjistit dorucenku odpovidajici teto zprave
		/// </summary>
		public string ExterniID { get { return _externiID; } }


		#region SERIALIZACE

		/// <summary>
		/// Inicializuje neco a nastavuje eventHandlery
		/// </summary>
		private CSMS()
		{
			_worker = new BackgroundWorker();
			_worker.DoWork += new DoWorkEventHandler(this.ZkousetOdesilat);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ZpravaOdeslana);
			_worker.WorkerReportsProgress = false;
			_worker.WorkerSupportsCancellation = true;
			// The maximum date is a placeholder; both public constructors overwrite it.
			_datum = DateTime.MaxValue;
            _odpovedi = new List<COdpoved>();
		}

        private const string SERIALIZE_STAV = "stav";
        private const string SERIALIZE_TEXT = "text";
        private const string SERIALIZE_ZEME = "zemePrijemce";
        private const string SERIALIZE_EXTERNI_ID = "externiID";
        private const string SERIALIZE_PRIJEMCE = "prijemce";
        private const string SERIALIZE_DATUM = "datum";
        private const string SERIALIZE_ODPOVEDI = "odpovedi";
        private const string SERIALIZE_BRANA_ID = "branaID";
        private const string SERIALIZE_ODESILATEL = "odesilatel";

		/// <summary>
		/// Konstruktor pro serializaci
		/// </summary>
		private CSMS(SerializationInfo info, StreamingContext context) : this()
		{
			_stav = (StavSMS) info.GetInt32(SERIALIZE_STAV);
			// A message saved while sending comes back paused, because no background worker runs
			// after loading; the user must start it again.
			if (_stav == StavSMS.OdesilaSe)
				_stav = StavSMS.Pozastaveno;
			_text = info.GetString(SERIALIZE_TEXT);
			// Older saved data may lack the country or the replies, so missing entries are ignored
			// and the defaults are kept: the gateway operator's country and an empty reply list.
			try
			{
				_zemePrijemce = info.GetString(SERIALIZE_ZEME);
			}
			catch{ }
            _externiID = info.GetString(SERIALIZE_EXTERNI_ID);
            _prijemce = info.GetString(SERIALIZE_PRIJEMCE);
            _datum = (DateTime)info.GetValue(SERIALIZE_DATUM, typeof(DateTime));
            try {
                _odpovedi = (List<COdpoved>)info.GetValue(SERIALIZE_ODPOVEDI, typeof(List<COdpoved>));
            } catch{}
            
			// The gateway is cloned from the shared registry by its ID so that the recipient,
			// sender and text set below stay on this message only.
			_webovaBrana = (CWebovaBrana) COperatori.Instance.DejBranu(info.GetInt32(SERIALIZE_BRANA_ID)).Clone();
			if (string.IsNullOrEmpty(_zemePrijemce))
				_zemePrijemce = _webovaBrana.Operator.Zeme.Kod;

			_webovaBrana.ZemePrijemce = _zemePrijemce;
			_webovaBrana.Prijemce = _prijemce;
			// The sender is stored only on the gateway, so it is read from there when saving and
			// written back here.
			_webovaBrana.Odesilatel = info.GetString(SERIALIZE_ODESILATEL);
			_webovaBrana.Zprava = _text;

			// Both constructors must attach the same gateway handlers; a missing code pauses the
			// message.
			_webovaBrana.KodNezadan += new EventDelegates.KodNezadanEventHandler(Pozastavit);
			_webovaBrana.StatusBrany += new EventDelegates.StatusBranyEventHandler(this.StatusBrany);
			_webovaBrana.ZadatKod +=new EventDelegates.BranaPotrebujeZadatKodEventHandler(this.brana_ZadatKod);
		}

		/// <summary>
		/// Serializace csms.
		/// </summary>
		/// <param name="info"></param>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags=System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(SERIALIZE_TEXT, _text);
			info.AddValue(SERIALIZE_ODESILATEL, _webovaBrana.Odesilatel);
			info.AddValue(SERIALIZE_ZEME, _zemePrijemce);
			info.AddValue(SERIALIZE_PRIJEMCE, _prijemce);
			info.AddValue(SERIALIZE_BRANA_ID, _webovaBrana.ID);
			info.AddValue(SERIALIZE_STAV, (int) _stav);
			info.AddValue(SERIALIZE_DATUM, _datum, typeof(DateTime));
            info.AddValue(SERIALIZE_EXTERNI_ID, _externiID);
            info.AddValue(SERIALIZE_ODPOVEDI, _odpovedi, typeof(List<COdpoved>));
		}

		#endregion

		/// <summary>
		/// Inicializuje podle parametru
		/// Operator se bere aktualni
		/// </summary>
		/// <param name="zprava"></param>
		/// <param name="prijemce"></param>
		[CLSCompliant(false)]
		public CSMS(string zprava, CPrijemce prijemce) : this()
		{
			_datum = DateTime.MinValue;
			_stav = StavSMS.Pozastaveno;
			_text = zprava;
			_zemePrijemce = prijemce.Zeme;
			_prijemce = prijemce.Cislo;

			// The recipient's gateway instance is used directly, without cloning as the loading
			// constructor does.
			_webovaBrana = prijemce.Brana;
			_webovaBrana.ZemePrijemce = prijemce.Zeme;
			_webovaBrana.Prijemce = prijemce.Cislo;
			_webovaBrana.Odesilatel = string.Empty;			
			_webovaBrana.Zprava = zprava;

			_webovaBrana.KodNezadan += new EventDelegates.KodNezadanEventHandler(Pozastavit);
			_webovaBrana.StatusBrany += new EventDelegates.StatusBranyEventHandler(this.StatusBrany);
			_webovaBrana.ZadatKod +=new EventDelegates.BranaPotrebujeZadatKodEventHandler(this.brana_ZadatKod);
            

		}

		private void StatusBrany(UdalostTyp typUdalosti, string status)
		{
			this.OnItemChanged();
			EventDelegates.StatusEventHandler sndr = new EventDelegates.StatusEventHandler(MainForm.Instance.StatusMessage);
			// Gateway status can arrive from the worker thread, so the status bar is updated
			// through Invoke on the main form.
			MainForm.Instance.Invoke(sndr, new object[]{typUdalosti, new CKontaktInfo(Uzivatel.Instance.Kontakty.DejJmenoDef(_prijemce), _webovaBrana.Nazev), status});
		}

		private void brana_ZadatKod(KodEventArgs e)
		{
			EventDelegates.BranaPotrebujeZadatKodEventHandler gui_sndr = new EventDelegates.BranaPotrebujeZadatKodEventHandler(MainForm.Instance.ZadatKodRucne);
			MainForm.Instance.Invoke(gui_sndr, new object[]{e});
			// The name is set after the manual input call returns and before the code manager
			// receives the arguments.
			e.PrijemceJmeno = Uzivatel.Instance.Kontakty.DejJmenoDef(e.PrijemceCislo); //nastavit jmeno jeste tady
			MainForm.Instance.KontrolniKodManager.ZadatKod(MainForm.Instance, e);
		}

		const string INFO_ODESILAM = "Odesílám zprávu";
		const string INFO_NEPRIHLASEN = "Zprávu nelze odeslat, protože nejste přihlášen. Zpráva byla pozastavena.";
		const string INFO_BRANA_POTREBUJE_HESLO = "Zprávu nelze odeslat, protože webová brána požaduje jméno/heslo. Vyplňte tyto údaje v nastavení. Zpráva byla pozastavena.";
		const string INFO_NEODESLANO_NA_X_POKUS = "Zprávu se nepodařilo odeslat ani na {0}. pokus. Zpráva byla pozastavena.";
		private const string INFO_NEODESLANO = "Zprávu se nepodařilo odeslat";

		/// <summary>
		/// Zkousi odesilat, dokud se nepodari
		/// </summary>
		/// <param name="sender">BackgroundWorker</param>
		/// <param name="e"></param>
		private void ZkousetOdesilat(object sender, DoWorkEventArgs e)
		{
			this.StatusBrany(UdalostTyp.Debug, INFO_ODESILAM);
			
			_pokus = 1;
			this.OnItemChanged();

			BackgroundWorker worker = (BackgroundWorker) sender;

            // The start delay comes from the argument passed by Odeslat(int); a cancel requested
            // during the delay pauses the message before any attempt is made.
            Thread.Sleep((int)e.Argument);
            if (worker.CancellationPending) {
                Pozastavit();
                this.OnSMSPozastavena();
                return;
            }

			bool success = false;
			while (!success)
			{
                // This runs on the worker thread, not the UI thread.
                Application.DoEvents();
                try {
                    if (!Uzivatel.Instance.Prihlasen) { //pokud neni uzivatel prihlasen
                        StatusBrany(UdalostTyp.Warning, INFO_NEPRIHLASEN);
                        Pozastavit();
                        this.OnSMSPozastavena();
                    } else {
                        // The pause checks only cancel the worker; they do not leave the loop. The
                        // loop ends at the cancellation check below, so that check must stay
                        // between these checks and the send call.
                        if (_webovaBrana.MaLogin && ( //pokud webova brana potrebuje login, ja ho ale nemam
                                string.IsNullOrEmpty(_webovaBrana.Login) || string.IsNullOrEmpty(_webovaBrana.Pass)
                            )) {
                                StatusBrany(UdalostTyp.Warning, INFO_BRANA_POTREBUJE_HESLO);
                                Pozastavit();
                                this.OnSMSPozastavena();
                        } else if (Uzivatel.Instance.Nastaveni.BadSendAttemps > 0 && //pokud je nastaven max pocet pokusu
                             _pokus > Uzivatel.Instance.Nastaveni.BadSendAttemps ) { //a pocet pokusu je vetsi, nez vyse zmineny pocet
                                // The count was raised once past the limit by the failed attempt,
                                // so it is lowered to report the last attempt made. Example: with
                                // a limit of 3, the count reaches 4 and the message reports 3
                                // attempts.
                                _pokus--;
                                StatusBrany( UdalostTyp.Error, string.Format(INFO_NEODESLANO_NA_X_POKUS, _pokus));
                                Pozastavit();
                                this.OnSMSPozastavena();
                        }
                    }

                    if (worker.CancellationPending) {
                        break;
                    }
                    // Returning false is turned into an exception so that failed sends and thrown
                    // errors share the retry and pause handling below.
                    success = _webovaBrana.Odesli(worker);
                    if (!success) {
                        //pokud zprava neni odeslana, zacne znovu
                        throw new NepovedenyPokusException(INFO_NEODESLANO);
                    }
                    // The external ID is stored only after a successful send; delivery receipts
                    // and replies both need it.
                    _externiID = _webovaBrana.SmsID;
                    WebService.Instance.IncStats(_webovaBrana.ID, _webovaBrana.PocetCastiZpravyZobraz);
                }catch (Exception exp){
                    // When the gateway asks to pause, the attempt count is not raised, so a later
                    // restart does not count it toward the limit.
                    if (_webovaBrana.Pozastaveno) { //pokud brana pozada o pozastaveni, pozastavi
                        Pozastavit();
                        this.OnSMSPozastavena();
                    } else {
                        _pokus++;
                        OnItemChanged();
                    }
                    if (exp is NepovedenyPokusException) {
                        StatusBrany(UdalostTyp.Warning, exp.Message);
                    } else {
                        StatusBrany(UdalostTyp.Error, exp.Message);
                    }
                    success = false;
                }
			}
            // Marking the result as cancelled keeps ZpravaOdeslana from setting the message to
            // sent after a pause or removal.
            if (worker.CancellationPending)
                e.Cancel = true;
		}

		/// <summary>
		/// Po uskutecneni odeslani zpravy
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ZpravaOdeslana(object sender, AsyncCompletedEventArgs e)
		{
			if (!e.Cancelled)
			{
				// Only a run that was not cancelled sets the sent state and the send date; the
				// date is the completion time, not the queue time.
				_stav = StavSMS.Odeslano;
				_datum = DateTime.Now;
				this.ObnovStav();
				if (this.SMSOdeslanaEvent != null)
					this.SMSOdeslanaEvent(this);
			}
			else
				this.ObnovStav();
		}

		#region UDALOSTI

		private void OnItemChanged() {
			if (ItemChangedEvent != null) {
				ItemChangedEvent(this);
			}
		}

		private void OnSMSPozastavena() {
			if (this.SMSPozastavenaEvent != null)
				this.SMSPozastavenaEvent(this);
		}

		#endregion

		private void ObnovStav()
		{
			this.OnItemChanged();
		}

		/// <summary>
		/// Rozhodne, zda se ma cislo zprava zobrazit nebo ne.
		/// </summary>
		/// <param name="filter">ZobrazitSMS - nelze pretypovat na, protoze je bool - nelze pridat jako parametr metody a CSharp pak hazi error</param>
		/// <returns></returns>
		public bool Show(object filter)
		{
			ZobrazitSMS z = (ZobrazitSMS)filter;
			switch (z)
			{
				case ZobrazitSMS.Odeslane:
					return (this._stav == StavSMS.Odeslano);
				case ZobrazitSMS.Dorucene:
					return (this._stav == StavSMS.Doruceno);
				case ZobrazitSMS.PozastaveneIOdesilane:
					return (this._stav == StavSMS.Pozastaveno ||this._stav == StavSMS.OdesilaSe );
			}
			// Any other filter value shows every message.
			return true;
		}

		/// <summary>
		/// Odstrani vsechny udalosti. Pouziva se predevsim pri smazani/odstraneni zpravy
		/// </summary>
		public void OdstranUdalosti()
		{
			this.SMSOdeslanaEvent = null;
			this.SMSOdstranenaEvent = null;
			this.ItemChangedEvent = null;
			this.SMSPozastavenaEvent = null;
		}

		/// <summary>
		/// Odeslani, dalsi operace, ani pozastaveni neni mozne! Pouze po odesilani je mozne Dispose!
		/// </summary>
		public void Odstranit()
		{
            // Removal runs only once: after the first call cancellation is pending and later calls
            // do nothing. The removing state keeps removal from raising the paused event.
            if (_worker != null && !_worker.CancellationPending)
            {
                _stav = StavSMS.OdstranujeSe;
                _worker.CancelAsync();

                if (this.SMSOdstranenaEvent != null)
                    this.SMSOdstranenaEvent(this);
            }
		}

		/// <summary>
		/// Prepne stav zprávy:
		/// Pozastaveno - Odesila se
		/// Odesila se - Pozastavit
		/// </summary>
		public void PauzaPrepnout()
		{
			if (this._stav == StavSMS.OdesilaSe)
				this.Pozastavit();
			else
				this.Odeslat();
		}
		/// <summary>
		/// Odesle zpravu.
		/// </summary>
		public void Odeslat() {
            Odeslat(0);
        }

        /// <summary>
        /// Odesle zpravu. Pred odeslanim zpravy "uspi" vlakno o waitms milisekund
        /// </summary>
        /// <param name="waitms">Pocet milisekund, o ktere se vlakno uspi</param>
        public void Odeslat(int waitms)
        {
            // A worker that is still running, even if cancelled, is not restarted, so a quick
            // resume after a pause can be ignored until the run ends.
            if (_worker != null && !_worker.IsBusy)
            {
                _stav = StavSMS.OdesilaSe;
                this.ObnovStav();
                _worker.RunWorkerAsync(waitms);
            }
		}

		/// <summary>
		/// Zastavi aktualni odesilani zpravy
		/// </summary>
		public void Pozastavit()
		{            
			// Pausing needs the worker; calling it after Dispose fails because the worker has been
			// set to null.
			if (!_worker.CancellationPending)
			{
				this._stav = StavSMS.Pozastaveno;
                Monitor.Enter(_worker);
                try {
                    _worker.CancelAsync();
                } finally {
                    Monitor.Exit(_worker);
                }
            }
		}

		/// <summary>
		/// Zjisti doruceni zpravy, pokud ma webova brana podporu dorucenek
		/// </summary>
		public bool ZiskejStavDoruceni()
		{
			IPodporujeDorucenky dorucitel = _webovaBrana as IPodporujeDorucenky;
			// Requires a gateway that supports receipts, a sent state and an external ID;
			// otherwise no request is made and false is returned.
			if (dorucitel == null || _stav != StavSMS.Odeslano || string.IsNullOrEmpty(_externiID))
				return false;

			SMSservice.StavDoruceniZpravy s = dorucitel.DejDorucenku(_externiID);
			switch (s)
			{
				case SMSservice.StavDoruceniZpravy.DORUCENO:
					_stav = StavSMS.Doruceno;
					ObnovStav();
					StatusBrany(UdalostTyp.Debug, "Zpráva byla doručena.");
					break;
				case SMSservice.StavDoruceniZpravy.CHYBA:
					StatusBrany(UdalostTyp.Error, "Chyba při získávání doručenky.");
					break;
				case SMSservice.StavDoruceniZpravy.NEPRIHLASEN:
					StatusBrany(UdalostTyp.Warning, "Nejste přihlášen, nemůže být zjištěn stav zprávy.");
					break;
				case SMSservice.StavDoruceniZpravy.NEUSPESNE:
					StatusBrany(UdalostTyp.Debug, "Zpráva zatím nebyla doručena.");
					break;
			}
			
			// True only when the message is now delivered; errors and not-yet-delivered results
			// leave the state unchanged.
			return _stav == StavSMS.Doruceno;
		}

		public int PrijmiOdpovedi(COdpoved[] odpovedi) {
            int prijatychOdpovedi = 0;
            foreach (COdpoved odpoved in odpovedi) { //pro kazdou odpoved
                // Replies are matched by ID, so duplicates already stored or repeated in the input
                // are added only once. The return value counts only new replies.
                if (_odpovedi.Find(delegate(COdpoved o) { return o.ID == odpoved.ID; }) == null) { //pokud se odpoved jeste neobjevila,
                    _odpovedi.Add(odpoved); //pridam ji, inkrementuji prijate odpovedi
                    prijatychOdpovedi++;
                }
            }
            if (prijatychOdpovedi > 0) //pokud nejaka novinka, tak zmena item
                OnItemChanged();
            return prijatychOdpovedi;
		}

		/// <summary>
		/// Get field value of specified column
		/// </summary>
		/// <param name="name"></param>
		/// <returns>Column's value</returns>
		public string GetFieldValue(string name)
		{
			switch (name)
			{
				case "Země příjemce":
					return _zemePrijemce;
				case "Číslo příjemce":
					return _prijemce;
				case "Příjemce":
					return Uzivatel.Instance.Kontakty.DejJmenoDef(_prijemce);
				case "Text zprávy":
					return _text;
				case "Datum odeslání":
					// The minimum date means the message was not sent, so the export shows an
					// empty cell.
					return _datum != DateTime.MinValue ? _datum.ToShortDateString() : string.Empty;
				case "Čas odeslání":
					return _datum != DateTime.MinValue ? _datum.ToShortTimeString() : string.Empty;
				case "Datum a čas odeslání":
					return _datum != DateTime.MinValue ? _datum.ToString() : string.Empty;
			}
            // Unknown column names give an empty string.
            return string.Empty;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			if (this._worker != null)
			{
				_worker.Dispose();
				_worker = null;
			}
			GC.SuppressFinalize(this);
		}

		#region IComparable<CSMS> Members

        /// <summary>
        /// Porovnává se podle data odeslání.
        /// </summary>
        public int CompareTo(CSMS other)
        {
            // The arguments are reversed, so sorting puts the newest send date first.
            return other.DatumOdeslani.CompareTo(_datum);
        }

		#endregion

		#region IComparable Members

		/// <summary>
		/// Porovnava se podle data odeslani
		/// </summary>
		public int CompareTo(object obj)
		{
			CSMS s = obj as CSMS;
			if (s != null)
				return CompareTo(s);
			// Only another CSMS can be compared; null or any other type throws.
			throw new ArgumentException("Parametr musí být typu CSMS");
		}

		#endregion
	}
}
