/*
 * The main window: the menu, the status bar with the account's credit, tariff and links, the log
 * of status messages and the tray icon. It loads the operators at start, logs the user in and
 * out and opens the settings, contact groups and registration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using core;
using designSupport.MessageListBox;
using SMSservice;

namespace baseUI
{
	/// <summary>
	/// Single main window, reached through Instance. The constructor binds the contact list and
	/// subscribes to contact loading and web service status. OnLoad then loads operators, restores
	/// the layout and may log in automatically. Logging in (Prihlasit) loads the user's saved
	/// messages and refreshes the account and the look; logging out (Odhlasit, also run on closing)
	/// saves or deletes them. Sent messages live in both _zpravy and mlb_Zpravy. A 30-second timer
	/// refreshes their delivery state and replies on a pool thread, so the handlers reached from it
	/// marshal back with BeginInvoke before touching controls.
	/// </summary>
	public class MainForm : Form
	{
		#region Inicializace singletonu

		/// <summary>
		/// Set only by the Instance getter. Application_ThreadException reads the field directly,
		/// so reporting an error never creates the window.
		/// </summary>
		private static MainForm _instance;

		public static MainForm Instance
		{
			get
			{
				// Created on the first read of Instance, so the constructor, and with it
				// InitializeComponent, runs at that moment.
				if (_instance == null)
					_instance = new MainForm();
				return _instance;
			}
		}

		/// <summary>
		/// InitializeComponent must run first: every line after it uses controls or _komunikatory
		/// that it creates.
		/// </summary>
		private MainForm()
		{
			InitializeComponent();
			// Owned by the window and disposed in Dispose.
			_kontrolniKodManager = new CKontrolniKodManager();
			lbx_Kontakty.DataSource = Uzivatel.Instance.Kontakty.ContactList;
			// The list is disabled while contacts load and enabled again when loading ends, so a
			// selection cannot be made on a half-filled list.
			Uzivatel.Instance.Kontakty.ZacatekNacitaniKontaktu += delegate { lbx_Kontakty.Enabled = false; };
			Uzivatel.Instance.Kontakty.KonecNacitaniKontaktu += delegate { lbx_Kontakty.Enabled = true; };
			// Mono's ListBox raises no selection change when the bound list changes under it (the
			// loaded contacts come with one ListChanged).
			Uzivatel.Instance.Kontakty.ContactList.ListChanged += delegate { Lbx_KontaktySelectedIndexChanged(this, EventArgs.Empty); };
			// Run once by hand so the photo, details, communicator pictures and contact buttons
			// match the starting selection, usually none, before any event arrives.
			Lbx_KontaktySelectedIndexChanged(this, EventArgs.Empty);
			// Web service status then reaches the status bar and log; StatusMessage itself moves
			// the call to the window's thread when it comes from another one.
			WebService.Instance.StatusChanged += new EventDelegates.StatusEventHandler(StatusMessage);
			// Sets menus, buttons and title to match whatever login state Uzivatel reports at this
			// point.
			ObnovPrihlaseni();
		}

		#endregion

		#region Události

		/// <summary>Druhé spuštění programu předalo své parametry.</summary>
		public event EventSignalledHandler eventSignalled;

		/// <summary>Raised by Event on this window's thread.</summary>
		internal void OnEventSignalled(string[] args)
		{
			// With no subscriber the event is null and the call does nothing.
			if (eventSignalled != null)
				eventSignalled(args);
		}

		#endregion

		#region Veřejné vlastnosti a metody

		public CKontrolniKodManager KontrolniKodManager
		{
			get { return _kontrolniKodManager; }
		}

		/// <summary>Ikony stavů zpráv (CSMS.IconIndex).</summary>
		public ImageList IconList
		{
			get { return _iconList; }
		}

		/// <summary>
		/// Shorthand for an Informace message with no contact.
		/// </summary>
		public void StatusMessage(string message)
		{
			StatusMessage(UdalostTyp.Informace, null, message);
		}

		public void StatusMessage(UdalostTyp typ, string message)
		{
			StatusMessage(typ, null, message);
		}

		/// <summary>
		/// Shows a status message in the status bar and the log; callable from any thread.
		/// </summary>
		public void StatusMessage(UdalostTyp typ, CKontaktInfo kontaktInfo, string message)
		{
			// Before the handle exists there is no thread to marshal to, so the call goes straight
			// on. BeginInvoke does not wait, and calls posted from one thread keep their order in
			// the queue.
			if (IsHandleCreated && InvokeRequired)
			{
				BeginInvoke(new EventDelegates.StatusEventHandler(StatusMessage), typ, kontaktInfo, message);
				return;
			}
			// With a contact the text names it and its gateway: contact K on gateway B with
			// message "x" gives "K (B): x".
			string text = kontaktInfo == null ? message : string.Format("{0} ({1}): {2}", kontaktInfo.Kontakt, kontaktInfo.Brana, message);
			lbl_Status.Text = text;
			// Chyba is dark red, Varovani dark orange, and any other type takes the normal text
			// colour.
			lbl_Status.ForeColor = typ == UdalostTyp.Chyba ? Color.DarkRed : typ == UdalostTyp.Varovani ? Color.DarkOrange : SystemColors.ControlText;
			// Newest entry first; a line reads like "14:05:09 Chyba: text", with the type written
			// by its enum name.
			lbx_Udalosti.Items.Insert(0, string.Format("{0:HH:mm:ss} {1}: {2}", DateTime.Now, typ, text));
		}

		/// <summary>
		/// The format string and arguments follow string.Format rules, so a brace in a message must
		/// be doubled.
		/// </summary>
		public void StatusMessageFormat(string format, params object[] args)
		{
			StatusMessage(string.Format(format, args));
		}

		public void StatusMessageFormat(UdalostTyp typ, string format, params object[] args)
		{
			StatusMessage(typ, string.Format(format, args));
		}

		/// <summary>
		/// A gateway asks for a code: the window comes to the front before the code dialog opens.
		/// </summary>
		public void ZadatKodRucne(KodEventArgs e)
		{
			// The window is restored and activated first so the request is seen even when it sits
			// in the tray.
			ZobrazOkno();
			StatusMessage(UdalostTyp.Informace, "Brána požaduje zadání kontrolního kódu");
		}

		/// <summary>
		/// Static handler for unhandled UI exceptions. The dialog gets the main window as owner
		/// only when the window exists and is visible; otherwise it opens without an owner.
		/// </summary>
		public static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			using (frmUnhandledExceptionInfo frm = new frmUnhandledExceptionInfo())
			{
				frm.UnhandledException = e.Exception;
				frm.ShowDialog(_instance != null && _instance.Visible ? _instance : null);
			}
		}

		/// <summary>
		/// A second launch of the program: the window comes to the front.
		/// </summary>
		public void evnt_EventSignalled(string[] args)
		{
			// The arguments are not used here; a second launch only brings the existing window
			// forward.
			ZobrazOkno();
		}

		#endregion

		#region Start a konec

		protected override void OnLoad(EventArgs e)
		{
			// Base first so Load subscribers run before the saved layout is applied.
			base.OnLoad(e);
			config.CPersonalSection osobni = Uzivatel.Instance.OsobniNastaveni;
			Bounds = new Rectangle(osobni.WindowLeft, osobni.WindowTop, osobni.WindowWidth, osobni.WindowHeight);
			// The splitter is kept at least 50 pixels from the left and 100 from the right edge.
			// With width 694, a saved 900 becomes min(900, 594) = 594 and a saved 10 becomes 50;
			// when width - 100 falls under 50, the 50 wins.
			spl_Hlavni.SplitterDistance = Math.Max(50, Math.Min(osobni.SplitterContactsPosition, spl_Hlavni.Width - 100));

			StatusMessage("Načítám operátory...");
			// Returns the error text, or null on success; the counts are shown only on success.
			string chyba = COperatori.Instance.NactiOperatory();
			if (chyba != null)
				StatusMessage(UdalostTyp.Chyba, chyba);
			else
				StatusMessageFormat("Načteno operátorů: {0}, bran: {1}", COperatori.Instance.Operatori.Count, COperatori.Instance.Brany.Count);
			// Countries are filled from the loaded operators; the first one is preselected so
			// Přidat works without a choice.
			foreach (CZeme zeme in COperatori.Instance.SeznamZemi)
				cmb_Zeme.Items.Add(zeme);
			if (cmb_Zeme.Items.Count > 0)
				cmb_Zeme.SelectedIndex = 0;
			// Must follow operator loading, since with no recipients the counter falls back to the
			// default operator's gateway.
			ObnovPocitadlo();

			// Either link may be null; NastavOdkaz leaves that label blank.
			Odkazy odkazy = WebService.Instance.DejOdkazy();
			if (odkazy != null)
			{
				NastavOdkaz(lnk_Levy, odkazy.Levy);
				NastavOdkaz(lnk_Pravy, odkazy.Pravy);
			}

			// Started minimized: to the tray once the window has been shown.
			if (Uzivatel.Instance.StartMinimized)
				BeginInvoke((MethodInvoker)delegate { WindowState = FormWindowState.Minimized; Hide(); });

			// Automatic login of the user who asked to be remembered.
			string auto = osobni.AutoLoginUser;
			// Auto-login needs a remembered name, an entry for it in Users and a stored, non-empty
			// password; pamatovat stays true so the user remains remembered.
			if (!string.IsNullOrEmpty(auto) && osobni.Users[auto] != null && !string.IsNullOrEmpty(osobni.Users[auto].Password))
				Prihlasit(auto, osobni.Users[auto].Password, true);
		}

		/// <summary>
		/// Saves layout, logs out and saves settings; nothing here looks at e.Cancel.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			config.CPersonalSection osobni = Uzivatel.Instance.OsobniNastaveni;
			// When minimized or maximized, RestoreBounds holds the normal size, so the next start
			// opens in a normal window of that size.
			Rectangle r = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
			osobni.WindowLeft = r.Left;
			osobni.WindowTop = r.Top;
			osobni.WindowWidth = r.Width;
			osobni.WindowHeight = r.Height;
			osobni.SplitterContactsPosition = spl_Hlavni.SplitterDistance;
			// Must run before UlozNastaveni: Odhlasit saves the messages under the user's name,
			// and the settings written afterwards include the changes made above.
			Odhlasit();
			Uzivatel.Instance.UlozNastaveni();
			// Takes the icon out of the tray at once instead of leaving it there until the process
			// ends.
			ni_Tray.Visible = false;
		}

		protected override void OnResize(EventArgs e)
		{
			// Hidden windows come back only through ZobrazOkno, from the tray icon, its menu or a
			// second launch.
			base.OnResize(e);
			// A minimized window goes to the tray.
			if (WindowState == FormWindowState.Minimized && NastaveniAplikace.Instance.MinimizeToTray)
				Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The tray icon is disposed by hand; it is not among the window's controls.
				_kontrolniKodManager.Dispose();
				ni_Tray.Dispose();
			}
			base.Dispose(disposing);
		}

		private void ZobrazOkno()
		{
			// Show alone leaves a minimized window minimized, so the state is reset before
			// Activate brings it forward.
			Show();
			if (WindowState == FormWindowState.Minimized)
				WindowState = FormWindowState.Normal;
			Activate();
		}

		#endregion

		#region Přihlášení

		/// <summary>
		/// Logs the user in; a refusal is shown in the status bar. True when logged in.
		/// </summary>
		public bool Prihlasit(string jmeno, string heslo, bool pamatovat)
		{
			// Shows the progress line, asks Uzivatel to log in and refreshes the menus whatever
			// the result.
			StatusMessageFormat("Přihlašuji uživatele {0}...", jmeno);
			StavPrihlaseni stav = Uzivatel.Instance.Prihlasit(jmeno, heslo, pamatovat);
			// Only these two outcomes get their own message; any other StavPrihlaseni leaves just
			// the progress line.
			if (stav == StavPrihlaseni.SpatneJmenoHeslo)
				StatusMessage(UdalostTyp.Chyba, "Špatné jméno nebo heslo.");
			else if (stav == StavPrihlaseni.Prihlasen)
			{
				StatusMessageFormat("Uživatel {0} je přihlášen", jmeno);
				// Account, look and saved messages are loaded only on success, since they depend
				// on the logged-in user.
				ObnovUcet();
				ObnovVzhled();
				NactiZpravy();
			}
			ObnovPrihlaseni();
			return stav == StavPrihlaseni.Prihlasen;
		}

		public void Odhlasit()
		{
			// Does nothing when no one is logged in, so a second call, for example from
			// OnFormClosing after a menu logout, has no effect.
			if (!Uzivatel.Instance.Prihlasen)
				return;
			// Must come before Uzivatel.Odhlasit, because SouborZprav and the save setting come
			// from the current user.
			UlozZpravy();
			Uzivatel.Instance.Odhlasit();
			StatusMessage("Uživatel byl odhlášen");
			ObnovPrihlaseni();
		}

		/// <summary>Kredit, tarif of the logged-in account.</summary>
		private void ObnovUcet()
		{
			decimal kredit = WebService.Instance.GetKredit();
			// A negative credit leaves the label blank; 12.5 shows as "Kredit: 12.50 Kč", with the
			// current culture's decimal separator.
			lbl_Kredit.Text = kredit < 0 ? string.Empty : string.Format("Kredit: {0:0.00} Kč", kredit);
			Tarif tarif = WebService.Instance.InformaceOTarifu();
			lbl_Tarif.Text = string.Format("Tarif: {0}", tarif.Nazev);
		}

		private void ObnovPrihlaseni()
		{
			// Login menu, logout menu, groups, contacts and the new-contact button follow the
			// state, and the title gets the user name; when logged out, the credit and tariff
			// labels are cleared.
			bool prihlasen = Uzivatel.Instance.Prihlasen;
			mi_Prihlasit.Enabled = !prihlasen;
			mi_Odhlasit.Enabled = prihlasen;
			mi_Skupiny.Enabled = mi_Kontakty.Enabled = btn_NovyKontakt.Enabled = prihlasen;
			Text = prihlasen ? string.Format("{0} - {1}", TITULEK, Uzivatel.Instance.Jmeno) : TITULEK;
			if (!prihlasen)
				lbl_Kredit.Text = lbl_Tarif.Text = string.Empty;
		}

		private void Mi_PrihlasitClick(object sender, EventArgs e)
		{
			// The login dialog is built in code; using disposes it together with its controls
			// after the values are read.
			using (Form dlg = new Form())
			{
				dlg.Text = "Přihlášení";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.MaximizeBox = dlg.MinimizeBox = dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(270, 125);
				TextBox tb_Jmeno = new TextBox() { Name = "tb_Jmeno", Location = new Point(90, 10), Width = 170, Text = Uzivatel.Instance.OsobniNastaveni.LastUserName };
				TextBox tb_Heslo = new TextBox() { Name = "tb_Heslo", Location = new Point(90, 37), Width = 170, PasswordChar = '●' };
				CheckBox cbx_Pamatovat = new CheckBox() { Name = "cbx_Pamatovat", Location = new Point(90, 64), Width = 170, Text = "Přihlašovat automaticky" };
				Button btn_OK = new Button() { Name = "btn_OK", Text = "Přihlásit", DialogResult = DialogResult.OK, Location = new Point(104, 92) };
				Button btn_Storno = new Button() { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(185, 92) };
				dlg.Controls.AddRange(new Control[] {
					new Label() { Text = "Jméno:", Location = new Point(10, 13), Width = 75 }, tb_Jmeno,
					new Label() { Text = "Heslo:", Location = new Point(10, 40), Width = 75 }, tb_Heslo,
					cbx_Pamatovat, btn_OK, btn_Storno });
				dlg.AcceptButton = btn_OK;
				dlg.CancelButton = btn_Storno;
				// Enter presses Přihlásit and Esc presses Storno through AcceptButton and
				// CancelButton; only OK leads to a login.
				if (dlg.ShowDialog(this) == DialogResult.OK)
					Prihlasit(tb_Jmeno.Text, tb_Heslo.Text, cbx_Pamatovat.Checked);
			}
		}

		#endregion

		#region Psaní zprávy

		/// <summary>
		/// Adds a recipient by number and country: the operator and gateway for the number
		/// decide; an invalid number is refused with the gateway's own text.
		/// </summary>
		public bool PridejPrijemce(string zeme, string cislo)
		{
			// Null counts as empty, and spaces are dropped: "603 123 456" becomes "603123456".
			cislo = (cislo ?? string.Empty).Replace(" ", string.Empty);
			CWebovaBrana brana;
			// Any exception from finding the operator or gateway, whatever its cause, is reported
			// as the country not taking messages.
			try
			{
				brana = COperatori.Instance.DejOperatora(cislo, zeme).DejBranu(cislo);
			}
			catch (Exception)
			{
				StatusMessageFormat(UdalostTyp.Varovani, "Do země {0} nelze posílat zprávy.", zeme);
				return false;
			}
			return PridejPrijemce(new CPrijemce(zeme, cislo, brana));
		}

		/// <summary>Adds a contact as a recipient, with the contact's own gateway.</summary>
		public bool PridejPrijemce(CKontakt kontakt)
		{
			// The recipient's country code comes from the gateway's operator, not from the
			// contact's own Zeme.
			CWebovaBrana brana = COperatori.Instance.DejBranu(kontakt.BranaID);
			return PridejPrijemce(new CPrijemce(brana.Operator.Zeme.Kod, kontakt.Cislo, brana));
		}

		private bool PridejPrijemce(CPrijemce prijemce)
		{
			// The gateway decides whether the number is valid, and its NeplatnyPrijemce text
			// starts the warning.
			if (!prijemce.Brana.JeCisloPlatne(prijemce.Cislo))
			{
				StatusMessageFormat(UdalostTyp.Varovani, "{0}: {1}", prijemce.Brana.NeplatnyPrijemce, prijemce.Cislo);
				return false;
			}
			// The counter is refreshed because the new recipient may bring a lower character
			// limit.
			lbx_Prijemci.Items.Add(prijemce);
			ObnovPocitadlo();
			return true;
		}

		/// <summary>The text that goes out: the written text, the signature, no diacritics.</summary>
		private string TextZpravy
		{
			get
			{
				// The signature is added after one space only when a user is logged in and it is
				// non-empty; "Ahoj" with signature "S" gives "Ahoj S", and diacritics are removed
				// after that.
				string text = tb_Text.Text;
				if (Uzivatel.Instance.Prihlasen && !string.IsNullOrEmpty(Uzivatel.Instance.Nastaveni.Signature))
					text += " " + Uzivatel.Instance.Nastaveni.Signature;
				return Utils.ZbavDiakritiky(text);
			}
		}

		/// <summary>
		/// Parts and characters left by the gateway of the first recipient (or the default
		/// gateway); the text may not be longer than the shortest limit of the recipients.
		/// </summary>
		private void ObnovPocitadlo()
		{
			// The counter uses the first recipient's gateway, while MaxLength takes the lowest
			// MaxZnakuCelkem of all recipients. With limits 765 (first) and 459, MaxLength is 459,
			// but the counter still shows "/765". Starting max at short.MaxValue means the loop's
			// minimum always comes from a recipient.
			CWebovaBrana brana = null;
			int max = short.MaxValue;
			foreach (CPrijemce prijemce in lbx_Prijemci.Items)
			{
				if (brana == null)
					brana = prijemce.Brana;
				max = Math.Min(max, prijemce.Brana.MaxZnakuCelkem);
			}
			// With no recipients, the default operator's default gateway is used, but only when
			// that operator was loaded.
			if (brana == null && COperatori.Instance.Operatori.Contains(COperatori.DEFAULT_OPERATOR_ID))
				brana = COperatori.Instance.DefaultniOperator.DefaultniBrana;
			// With no gateway at all, the label and MaxLength stay as they were.
			if (brana == null)
				return;
			// Counts TextZpravy, which includes the signature, while MaxLength limits only the
			// typed text, so the count can go past the limit.
			int znaku = TextZpravy.Length;
			tb_Text.MaxLength = Math.Min(max, brana.MaxZnakuCelkem);
			lbl_Pocitadlo.Text = string.Format("Znaků: {0}/{1}, SMS: {2}/{3}, zbývá do konce SMS: {4}",
				znaku, brana.MaxZnakuCelkem, brana.PocetZprav(znaku), brana.MaxPocetZprav, brana.ZbyvaZnakuDoSMS(znaku));
		}

		private void Tb_TextTextChanged(object sender, EventArgs e)
		{
			// Live removal of diacritics applies only for a logged-in user who turned it on.
			if (Uzivatel.Instance.Prihlasen && Uzivatel.Instance.Nastaveni.DiakritikuOdebiratPrubezne)
			{
				string bez = Utils.ZbavDiakritiky(tb_Text.Text);
				if (bez != tb_Text.Text)
				{
					int pozice = tb_Text.SelectionStart;
					// Setting Text raises TextChanged again; that second pass finds nothing to
					// strip and updates the counter, so this pass returns.
					tb_Text.Text = bez;
					// The caret is kept where it was, cut to the new length.
					tb_Text.SelectionStart = Math.Min(pozice, bez.Length);
					return;
				}
			}
			ObnovPocitadlo();
		}

		private void Btn_PridatPrijemceClick(object sender, EventArgs e)
		{
			CZeme zeme = cmb_Zeme.SelectedItem as CZeme;
			// The number box is cleared only when the recipient was added, so a refused number can
			// be corrected.
			if (zeme != null && PridejPrijemce(zeme.Kod, tb_Cislo.Text))
				tb_Cislo.Clear();
		}

		private void Btn_OdebratPrijemceClick(object sender, EventArgs e)
		{
			if (lbx_Prijemci.SelectedIndex >= 0)
			{
				lbx_Prijemci.Items.RemoveAt(lbx_Prijemci.SelectedIndex);
				// Mono's ListBox keeps its top index past the end after a removal.
				lbx_Prijemci.TopIndex = 0;
			}
			ObnovPocitadlo();
		}

		private void Lbx_PrijemciFormat(object sender, ListControlConvertEventArgs e)
		{
			CPrijemce prijemce = (CPrijemce)e.ListItem;
			// Shows the contact name for the number (or a default from DejJmenoDef), then country,
			// number and gateway name.
			e.Value = string.Format("{0} ({1} {2}, {3})", Uzivatel.Instance.Kontakty.DejJmenoDef(prijemce.Cislo), prijemce.Zeme, prijemce.Cislo, prijemce.Brana.Nazev);
		}

		/// <summary>The user's templates, read each time the menu opens.</summary>
		private void Cm_SablonyOpening(object sender, CancelEventArgs e)
		{
			// Rebuilt on every opening. Empty templates are skipped, and with none left a single
			// disabled placeholder item is shown.
			cm_Sablony.Items.Clear();
			if (Uzivatel.Instance.Prihlasen)
				foreach (string sablona in Uzivatel.Instance.Nastaveni.Sablony)
					if (sablona.Length > 0)
						cm_Sablony.Items.Add(sablona, null, Sablona_Click);
			if (cm_Sablony.Items.Count == 0)
				cm_Sablony.Items.Add("(žádné šablony)").Enabled = false;
		}

		private void Sablona_Click(object sender, EventArgs e)
		{
			// Nastaveni is read without a login check; template items exist only when
			// Cm_SablonyOpening found a logged-in user.
			if (Uzivatel.Instance.Nastaveni.ClearBeforeInsertingTemplate)
				tb_Text.Clear();
			// SelectedText replaces the selection, or inserts at the caret when nothing is
			// selected.
			tb_Text.SelectedText = ((ToolStripItem)sender).Text;
		}

		/// <summary>
		/// One message per recipient, each with its own copy of the gateway, started at once.
		/// </summary>
		public void Odeslat()
		{
			// The check uses only the typed text, so a signature alone does not count as a
			// message.
			if (lbx_Prijemci.Items.Count == 0 || tb_Text.TextLength == 0)
			{
				StatusMessage(UdalostTyp.Varovani, "Zadejte příjemce a text zprávy.");
				return;
			}
			string text = TextZpravy;
			foreach (CPrijemce prijemce in lbx_Prijemci.Items)
			{
				// Each message gets its own recipient and a cloned gateway, so messages sent at
				// the same time do not share gateway state.
				CSMS sms = new CSMS(text, new CPrijemce(prijemce.Zeme, prijemce.Cislo, (CWebovaBrana)prijemce.Brana.Clone()));
				// Added, with its handlers attached, before Odeslat, so no event it raises is
				// missed.
				PridejZpravu(sms);
				sms.Odeslat();
			}
			tb_Text.Clear();
			// Recipients are kept unless a logged-in user asked to clear them after sending.
			if (Uzivatel.Instance.Prihlasen && Uzivatel.Instance.Nastaveni.ClearTargetsOnSend)
				lbx_Prijemci.Items.Clear();
			ObnovPocitadlo();
		}

		#endregion

		#region Zprávy

		/// <summary>
		/// Every message shown in mlb_Zpravy and subscribed to by this window. Pool-thread readers
		/// work on a ToArray copy.
		/// </summary>
		private List<CSMS> _zpravy = new List<CSMS>();
		/// <summary>
		/// Set while a state refresh is queued or running, so timer ticks do not start a second
		/// one.
		/// </summary>
		private bool _obnovujiStavy;

		private void PridejZpravu(CSMS sms)
		{
			// These subscriptions are undone through OdstranUdalosti in Sms_Odstranena and
			// UlozZpravy.
			sms.ItemChanged += new ItemChangedEventHandler(Sms_ItemChanged);
			sms.SMSOdeslana += new SMSEventHandler(Sms_Odeslana);
			sms.SMSPozastavena += new SMSEventHandler(Sms_Pozastavena);
			sms.SMSOdstranena += new SMSEventHandler(Sms_Odstranena);
			_zpravy.Add(sms);
			// Newest message at the top of the list.
			mlb_Zpravy.Items.Insert(0, sms);
		}

		private void Sms_ItemChanged(object item)
		{
			// Messages can change on pool threads, so the row refresh is posted to the window's
			// thread.
			if (InvokeRequired)
				BeginInvoke(new ItemChangedEventHandler(Sms_ItemChanged), item);
			else
				mlb_Zpravy.RefreshItem(item);
		}

		private void Sms_Odeslana(CSMS sms)
		{
			config.CUserSettings n = Uzivatel.Instance.Nastaveni;
			// Settings can be null, for example with no user logged in, and then there is no
			// notification; Notifikuj moves itself to the window's thread.
			if (n != null)
				Notifikuj(n.NotifyPopupZpravaOdeslana, n.NotifyZvukZpravaOdeslana, n.NotifyZvukCestaZpravaOdeslana, "sms-odeslana.wav", "Zpráva odeslána", sms);
		}

		private void Sms_Pozastavena(CSMS sms)
		{
			config.CUserSettings n = Uzivatel.Instance.Nastaveni;
			if (n != null)
				Notifikuj(n.NotifyPopupZpravaPozastavena, n.NotifyZvukZpravaPozastavena, n.NotifyZvukCestaZpravaPozastavena, "sms-pozastavena.wav", "Zpráva pozastavena", sms);
		}

		private void Sms_Odstranena(CSMS sms)
		{
			// Removal touches the list, so it runs only on the window's thread.
			if (InvokeRequired)
			{
				BeginInvoke(new SMSEventHandler(Sms_Odstranena), sms);
				return;
			}
			// Handlers are detached before the message leaves both lists.
			sms.OdstranUdalosti();
			_zpravy.Remove(sms);
			mlb_Zpravy.Items.Remove(sms);
		}

		/// <summary>
		/// Delivery receipts and replies of the sent messages that can get them; the timer runs
		/// it off the window's thread.
		/// </summary>
		public void ObnovStavyZprav()
		{
			// Runs on a pool thread from Tmr_ZpravyTick. It walks a copy of the messages, checks
			// receipts one by one, then fetches replies for all of them in one web call.
			if (!Uzivatel.Instance.Prihlasen)
				return;
			config.CUserSettings n = Uzivatel.Instance.Nastaveni;
			CSMS[] zpravy = _zpravy.ToArray();
			List<string> idOdpovedi = new List<string>();
			foreach (CSMS sms in zpravy)
			{
				// A notification goes out only when ZiskejStavDoruceni returns true for this call.
				if (sms.MuzeZiskatDorucenku && sms.ZiskejStavDoruceni())
					Notifikuj(n.NotifyPopupZpravaDorucena, n.NotifyZvukZpravaDorucena, n.NotifyZvukCestaZpravaDorucena, "sms-dorucena.wav", "Zpráva doručena", sms);
				if (sms.MuzeZiskatOdpoved)
					idOdpovedi.Add(sms.ExterniID);
			}
			// No message can get a reply, so the web service is not called.
			if (idOdpovedi.Count == 0)
				return;
			OdpovedNaZpravu[] odpovedi = WebService.Instance.DejOdpovedi(idOdpovedi.ToArray());
			if (odpovedi == null)
				return;
			// Replies are matched to messages by ZpravaID against ExterniID; a message is notified
			// only when PrijmiOdpovedi reports that it took more than zero of them.
			foreach (CSMS sms in zpravy)
			{
				List<COdpoved> jeho = new List<COdpoved>();
				foreach (OdpovedNaZpravu odpoved in odpovedi)
					if (odpoved.ZpravaID == sms.ExterniID)
						jeho.Add(new COdpoved(odpoved));
				if (jeho.Count > 0 && sms.PrijmiOdpovedi(jeho.ToArray()) > 0)
					Notifikuj(n.NotifyPopupPrijataOdpoved, n.NotifyZvukPrijataOdpoved, n.NotifyZvukCestaPrijataOdpoved, "odpoved-prijata.wav", "Přijata odpověď", sms);
			}
		}

		private void Tmr_ZpravyTick(object sender, EventArgs e)
		{
			// Skips the tick while a refresh is still running or when no one is logged in. The
			// interval is 30000 ms, or 30 seconds.
			if (_obnovujiStavy || !Uzivatel.Instance.Prihlasen)
				return;
			// Set before queuing so a tick arriving before the work item starts is also skipped.
			_obnovujiStavy = true;
			System.Threading.ThreadPool.QueueUserWorkItem(delegate
			{
				// The flag is cleared in finally so a failed refresh does not stop later ones.
				try { ObnovStavyZprav(); }
				finally { _obnovujiStavy = false; }
			});
		}

		/// <summary>
		/// Popup (tray balloon, also written to the log) and sound when the setting says so:
		/// 0 always, 1 when the window is not active, 2 when minimized, 3 never.
		/// </summary>
		private void Notifikuj(byte popup, byte zvuk, string soubor, string vychozi, string titulek, CSMS sms)
		{
			// Posts itself to the window's thread, because the tray balloon, the log and
			// ActiveForm are used below.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate { Notifikuj(popup, zvuk, soubor, vychozi, titulek, sms); });
				return;
			}
			// The same text goes to the balloon (shown for 5000 ms) and to the log.
			string text = string.Format("{0}: {1}", sms.HeaderTextLeft, sms.MessageText);
			if (MaSeUpozornit(popup))
			{
				ni_Tray.ShowBalloonTip(5000, titulek, text, ToolTipIcon.Info);
				StatusMessage(UdalostTyp.Informace, titulek + " - " + text);
			}
			// Sound also needs a logged-in user with sounds enabled; soubor is the user's chosen
			// file and vychozi the default file name.
			if (Uzivatel.Instance.Prihlasen && Uzivatel.Instance.Nastaveni.ZvukyPovoleny && MaSeUpozornit(zvuk))
				Notifikator.PrehrajZvuk(soubor, vychozi);
		}

		private bool MaSeUpozornit(byte kdy)
		{
			// A window hidden in the tray counts as minimized. With value 1, a visible window
			// loses to another active application (ActiveForm is not this) and gets notified, and
			// any value above 2 gives false.
			bool minimalizovano = !Visible || WindowState == FormWindowState.Minimized;
			switch (kdy)
			{
				case 0: return true;
				case 1: return minimalizovano || Form.ActiveForm != this;
				case 2: return minimalizovano;
				default: return false;
			}
		}

		private string SouborZprav
		{
			// One file per user in the settings folder, named from ToFileName of the user name
			// plus ".sms"; read it only while that user is logged in.
			get { return Path.Combine(NastaveniAplikace.SettingsPath, NastaveniAplikace.ToFileName(Uzivatel.Instance.Jmeno) + ".sms"); }
		}

		/// <summary>The user's messages saved at the last logout.</summary>
		private void NactiZpravy()
		{
			// With no saved file, the message list stays empty.
			if (!File.Exists(SouborZprav))
				return;
			try
			{
				List<CSMS> zpravy;
				using (FileStream fs = File.OpenRead(SouborZprav))
					zpravy = (List<CSMS>)new BinaryFormatter().Deserialize(fs);
				// Sort, then Reverse, then PridejZpravu inserting each at the top: [a,b,c] becomes
				// [c,b,a] and is shown as a, b, c, so the list ends in Sort's order from top to
				// bottom.
				zpravy.Sort();
				zpravy.Reverse();
				foreach (CSMS sms in zpravy)
					PridejZpravu(sms);
			}
			catch (Exception ex)
			{
				// Any read or cast failure is only a warning; messages added before it stay.
				StatusMessage(UdalostTyp.Varovani, "Uložené zprávy se nepodařilo načíst: " + ex.Message);
			}
		}

		/// <summary>
		/// Saves the messages when the setting asks for it, then stops and removes them all.
		/// </summary>
		private void UlozZpravy()
		{
			try
			{
				// With saving off, the old file is deleted; File.Delete does not throw for a file
				// that is not there.
				if (Uzivatel.Instance.Nastaveni.SaveMessagesOnLogout)
					using (FileStream fs = File.Create(SouborZprav))
						new BinaryFormatter().Serialize(fs, _zpravy);
				else
					File.Delete(SouborZprav);
			}
			catch (Exception ex)
			{
				// A save failure is only reported; the messages are removed anyway.
				StatusMessage(UdalostTyp.Varovani, "Zprávy se nepodařilo uložit: " + ex.Message);
			}
			// Handlers are detached before Odstranit. A SMSOdstranena reaching Sms_Odstranena here
			// would remove from _zpravy while this loop enumerates it.
			foreach (CSMS sms in _zpravy)
			{
				sms.OdstranUdalosti();
				sms.Odstranit();
			}
			_zpravy.Clear();
			mlb_Zpravy.Items.Clear();
		}

		/// <summary>
		/// Pause or resume of a single message, chosen in its row.
		/// </summary>
		private void Mlb_ZpravyPauza(IListBoxItem item)
		{
			((CSMS)item).PauzaPrepnout();
		}

		/// <summary>
		/// The row is left in place here; it goes away through Sms_Odstranena, subscribed in
		/// PridejZpravu.
		/// </summary>
		private void Mlb_ZpravySmazat(IListBoxItem item)
		{
			((CSMS)item).Odstranit();
		}

		private void Cmb_FiltrSelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedValue is the Key string of EnumHelper's list, parsed back to a ZobrazitSMS
			// value for the filter.
			mlb_Zpravy.Filter = Enum.Parse(typeof(ZobrazitSMS), (string)cmb_Filtr.SelectedValue);
		}

		/// <summary>The message font and alternating colours of the user's settings.</summary>
		private void ObnovVzhled()
		{
			// Without a user the list keeps its current font and colours.
			if (!Uzivatel.Instance.Prihlasen)
				return;
			config.CUserSettings n = Uzivatel.Instance.Nastaveni;
			mlb_Zpravy.Font = n.Font;
			// Each colour falls back to the skin's list background when coloring is off or that
			// colour is empty; then both backgrounds match and no rows alternate.
			mlb_Zpravy.AlternateBackColor = n.ZabarvovatZpravy && !n.BarvaZpravy2.IsEmpty ? n.BarvaZpravy2 : _skin.MessageListBoxBackColor;
			mlb_Zpravy.BackColor = n.ZabarvovatZpravy && !n.BarvaZpravy1.IsEmpty ? n.BarvaZpravy1 : _skin.MessageListBoxBackColor;
		}

		#endregion

		#region Kontakty

		private CKontakt VybranyKontakt
		{
			// Null when nothing is selected or the item is not a CKontakt.
			get { return lbx_Kontakty.SelectedItem as CKontakt; }
		}

		private void Lbx_KontaktyFormat(object sender, ListControlConvertEventArgs e)
		{
			// The list shows the name from the contacts collection, not the object's own ToString.
			e.Value = Uzivatel.Instance.Kontakty.DejJmeno((CKontakt)e.ListItem);
		}

		/// <summary>Kontakty in the default skin's list colours.</summary>
		private void Lbx_KontaktyDrawItem(object sender, DrawItemEventArgs e)
		{
			// Owner drawing can be asked for an index outside the items, for example -1 on an
			// empty list.
			if (e.Index < 0 || e.Index >= lbx_Kontakty.Items.Count)
				return;
			// Background, border and text follow the default skin, with separate colours for the
			// selected row.
			bool vybran = (e.State & DrawItemState.Selected) != 0;
			using (Brush pozadi = new SolidBrush(vybran ? _skin.ColorListBoxSelectedBackground : _skin.ColorListBoxBackColor))
				e.Graphics.FillRectangle(pozadi, e.Bounds);
			if (vybran)
				using (Pen okraj = new Pen(_skin.ColorListBoxSelectedBorder))
					e.Graphics.DrawRectangle(okraj, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
			TextRenderer.DrawText(e.Graphics, lbx_Kontakty.GetItemText(lbx_Kontakty.Items[e.Index]), e.Font, e.Bounds,
				vybran ? _skin.ColorListBoxSelectedText : _skin.ColorListBoxForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}

		/// <summary>The selected contact's photo, details and messenger pictures.</summary>
		private void Lbx_KontaktySelectedIndexChanged(object sender, EventArgs e)
		{
			// With no contact, the photo and text are cleared and the edit, delete and send
			// buttons are disabled.
			CKontakt kontakt = VybranyKontakt;
			pic_Foto.Image = kontakt == null ? null : kontakt.Foto;
			// Three lines: first and last name, then country and number, then email.
			lbl_Kontakt.Text = kontakt == null ? string.Empty : string.Format("{0} {1}{2}{3} {4}{2}{5}",
				kontakt.Jmeno, kontakt.Prijmeni, Environment.NewLine, kontakt.Zeme, kontakt.Cislo, kontakt.Email);
			// Each communicator picture is told about the selected contact, including null.
			foreach (CKomunikator komunikator in _komunikatory)
				komunikator.VybranyKontakt = kontakt;
			btn_UpravitKontakt.Enabled = btn_SmazatKontakt.Enabled = btn_PoslatKontaktu.Enabled = kontakt != null;
		}

		private void Btn_NovyKontaktClick(object sender, EventArgs e)
		{
			// New contacts only for a logged-in user; the dialog fills the new object, which is
			// stored only on OK.
			if (!Uzivatel.Instance.Prihlasen)
				return;
			CKontakt kontakt = new CKontakt();
			using (frmKontakt frm = new frmKontakt(kontakt))
				if (frm.ShowDialog(this) == DialogResult.OK)
					Uzivatel.Instance.Kontakty.VlozKontakty(new CKontakt[] { kontakt });
		}

		private void Btn_UpravitKontaktClick(object sender, EventArgs e)
		{
			CKontakt kontakt = VybranyKontakt;
			if (kontakt == null)
				return;
			// The dialog edits the selected object in place; the details are redrawn by hand
			// because the selection itself does not change.
			using (frmKontakt frm = new frmKontakt(kontakt))
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					Uzivatel.Instance.Kontakty.AktualizujKontakty(new CKontakt[] { kontakt });
					Lbx_KontaktySelectedIndexChanged(sender, e);
				}
		}

		private void Btn_SmazatKontaktClick(object sender, EventArgs e)
		{
			CKontakt kontakt = VybranyKontakt;
			// The confirmation names the contact by the text the list shows for it.
			if (kontakt != null && MessageBox.Show(this, string.Format("Smazat kontakt {0}?", lbx_Kontakty.GetItemText(kontakt)), "Smazat kontakt", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				Uzivatel.Instance.Kontakty.SmazKontakty(new CKontakt[] { kontakt });
		}

		private void Btn_PoslatKontaktuClick(object sender, EventArgs e)
		{
			// Also run on a double click in the contact list.
			if (VybranyKontakt != null)
				PridejPrijemce(VybranyKontakt);
		}

		private void Mi_PrevestOutlookClick(object sender, EventArgs e)
		{
			// The group chosen in the dialog is passed to the contacts for conversion.
			using (frmSkupinaPrevestFiktivni frm = new frmSkupinaPrevestFiktivni())
				if (frm.ShowDialog(this) == DialogResult.OK)
					Uzivatel.Instance.Kontakty.ConvertOutlookToNative(frm.SkupinaNova);
		}

		#endregion

		#region Menu

		private void Mi_NastaveniClick(object sender, EventArgs e)
		{
			// Saves operators and settings and applies the look only when ZobrazMoznosti returns
			// true and a user is logged in.
			if (NastaveniAplikace.Instance.ZobrazMoznosti(this) && Uzivatel.Instance.Prihlasen)
			{
				COperatori.Instance.UlozSe();
				Uzivatel.Instance.UlozNastaveni();
				ObnovVzhled();
			}
		}

		private void Mi_SkupinyClick(object sender, EventArgs e)
		{
			using (frmSkupiny frm = new frmSkupiny())
				frm.ShowDialog(this);
		}

		private void Mi_ObjednatClick(object sender, EventArgs e)
		{
			Registrace.ObjednatLicenci(this);
		}

		private void Mi_AktivovatClick(object sender, EventArgs e)
		{
			using (Form dlg = new Form())
			{
				dlg.Text = "Aktivace plné verze";
				dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
				dlg.MaximizeBox = dlg.MinimizeBox = dlg.ShowInTaskbar = false;
				dlg.StartPosition = FormStartPosition.CenterParent;
				dlg.ClientSize = new Size(270, 70);
				// Maximum is int.MaxValue, so the cast of Value to int below cannot overflow.
				NumericUpDown nud_VarSymbol = new NumericUpDown() { Name = "nud_VarSymbol", Location = new Point(120, 10), Width = 140, Maximum = int.MaxValue };
				Button btn_OK = new Button() { Name = "btn_OK", Text = "Aktivovat", DialogResult = DialogResult.OK, Location = new Point(104, 40) };
				Button btn_Storno = new Button() { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(185, 40) };
				dlg.Controls.AddRange(new Control[] { new Label() { Text = "Variabilní symbol:", Location = new Point(10, 13), Width = 105 }, nud_VarSymbol, btn_OK, btn_Storno });
				dlg.AcceptButton = btn_OK;
				dlg.CancelButton = btn_Storno;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					RegistrationResult vysledek = Registrace.AktivovatPlnouVerzi((int)nud_VarSymbol.Value);
					// On Chyba, Data holds the error text; otherwise it is handed to
					// UlozLicencniSoubor, and the message box shows only when that returns true.
					if (vysledek.State == RegistrationState.Chyba)
						StatusMessage(UdalostTyp.Chyba, "Aktivace se nezdařila: " + vysledek.Data);
					else if (Registrace.UlozLicencniSoubor(vysledek.Data))
						MessageBox.Show(this, "Licence byla uložena.", "Aktivace");
				}
				catch (Exception ex)
				{
					// Exceptions from the activation or from saving are shown in the status bar
					// instead of escaping the menu handler.
					StatusMessage(UdalostTyp.Chyba, "Aktivace se nezdařila: " + ex.Message);
				}
			}
		}

		private void NastavOdkaz(ToolStripStatusLabel lnk, Odkaz odkaz)
		{
			// A null link leaves the label as it was.
			if (odkaz == null)
				return;
			lnk.Text = odkaz.Text;
			// The URL is kept in Tag for Lnk_OdkazClick.
			lnk.Tag = odkaz.Url;
		}

		private void Lnk_OdkazClick(object sender, EventArgs e)
		{
			try
			{
				// The URL is opened with the system's default handler; any failure, including an
				// empty Tag, ends in the same message box.
				Process.Start((string)((ToolStripItem)sender).Tag);
			}
			catch
			{
				MessageBox.Show(this, "Nepodařilo se spustit prohlížeč internetu.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#endregion

		#region Rozvržení

		/// <summary>
		/// Base text for the window title and the tray icon.
		/// </summary>
		private const string TITULEK = "SMS posílač Zenrerel";

		private CKontrolniKodManager _kontrolniKodManager;
		private ImageList _iconList;
		private MenuStrip menu;
		private ToolStripMenuItem mi_Prihlasit, mi_Odhlasit, mi_Skupiny, mi_Kontakty;
		private StatusStrip status;
		private ToolStripStatusLabel lbl_Status, lbl_Kredit, lbl_Tarif, lnk_Levy, lnk_Pravy;
		private SplitContainer spl_Hlavni;
		private ListBox lbx_Udalosti;
		private NotifyIcon ni_Tray;
		private ComboBox cmb_Zeme;
		private TextBox tb_Cislo, tb_Text;
		private ListBox lbx_Prijemci;
		private Label lbl_Pocitadlo;
		private Button btn_Sablony, btn_Odeslat;
		private ContextMenuStrip cm_Sablony;
		private ListBox lbx_Kontakty;
		private Button btn_NovyKontakt, btn_UpravitKontakt, btn_SmazatKontakt, btn_PoslatKontaktu;
		private PictureBox pic_Foto, pic_ICQ, pic_Skype, pic_XChat;
		private Label lbl_Kontakt;
		/// <summary>
		/// Communicator pictures for the selected contact, filled in InitializeComponent.
		/// </summary>
		private CKomunikator[] _komunikatory;
		private ComboBox cmb_Filtr;
		private MessageListBox mlb_Zpravy;
		/// <summary>
		/// A Windows Forms timer, so Tick runs on the window's thread, and Tmr_ZpravyTick moves the
		/// network work to the pool.
		/// </summary>
		private Timer tmr_Zpravy;
		/// <summary>
		/// Skin for list colours; ObnovVzhled falls back to it.
		/// </summary>
		private Skiny.CSkin _skin = new Skiny.CSkinDefault();

		/// <summary>
		/// 75×23 button at x, y inside kam, wired to click; the button is returned so callers can
		/// keep or anchor it.
		/// </summary>
		private Button Tlacitko(Control kam, string text, string name, int x, int y, EventHandler click)
		{
			Button btn = new Button() { Text = text, Name = name, Location = new Point(x, y), Size = new Size(75, 23) };
			btn.Click += click;
			kam.Controls.Add(btn);
			return btn;
		}

		/// <summary>
		/// Adds a named menu item under menu, wires its click and returns it.
		/// </summary>
		private ToolStripMenuItem Polozka(ToolStripMenuItem menu, string text, string name, EventHandler click)
		{
			ToolStripMenuItem mi = new ToolStripMenuItem(text, null, click) { Name = name };
			menu.DropDownItems.Add(mi);
			return mi;
		}

		/// <summary>
		/// Builds all controls in code. The four state images go into _iconList in order 0 to 3,
		/// and the Kontakty menu is inserted at index 1, between Program and Nástroje. Docked
		/// controls are laid out from the last one added, so the bottom log, the writing panel and
		/// the filter take their edges first, and the message list fills the rest; the form
		/// likewise takes menu, then status, then the split container. The message timer starts at
		/// once with a 30000 ms interval.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();
			Icon = Resources.GetIcon("baseUI.img.SMSposilac.ico");
			_iconList = new ImageList() { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
			for (int i = 0; i < 4; i++)
				_iconList.Images.Add(Resources.GetBitmap(string.Format("baseUI.img.stav{0}.png", i)));

			menu = new MenuStrip();
			ToolStripMenuItem m_Program = new ToolStripMenuItem("&Program");
			mi_Prihlasit = Polozka(m_Program, "&Přihlásit...", "mi_Prihlasit", Mi_PrihlasitClick);
			mi_Odhlasit = Polozka(m_Program, "&Odhlásit", "mi_Odhlasit", delegate { Odhlasit(); });
			m_Program.DropDownItems.Add(new ToolStripSeparator());
			Polozka(m_Program, "&Konec", "mi_Konec", delegate { Close(); });
			ToolStripMenuItem m_Nastroje = new ToolStripMenuItem("&Nástroje");
			Polozka(m_Nastroje, "&Nastavení...", "mi_Nastaveni", Mi_NastaveniClick);
			mi_Skupiny = Polozka(m_Nastroje, "&Skupiny kontaktů...", "mi_Skupiny", Mi_SkupinyClick);
			ToolStripMenuItem m_Registrace = new ToolStripMenuItem("&Registrace");
			Polozka(m_Registrace, "&Objednat licenci...", "mi_Objednat", Mi_ObjednatClick);
			Polozka(m_Registrace, "&Aktivovat plnou verzi...", "mi_Aktivovat", Mi_AktivovatClick);
			menu.Items.AddRange(new ToolStripItem[] { m_Program, m_Nastroje, m_Registrace });

			status = new StatusStrip() { Name = "status" };
			lbl_Status = new ToolStripStatusLabel() { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
			lbl_Kredit = new ToolStripStatusLabel() { Name = "lbl_Kredit" };
			lbl_Tarif = new ToolStripStatusLabel() { Name = "lbl_Tarif" };
			lnk_Levy = new ToolStripStatusLabel() { Name = "lnk_Levy", IsLink = true };
			lnk_Pravy = new ToolStripStatusLabel() { Name = "lnk_Pravy", IsLink = true };
			lnk_Levy.Click += new EventHandler(Lnk_OdkazClick);
			lnk_Pravy.Click += new EventHandler(Lnk_OdkazClick);
			status.Items.AddRange(new ToolStripItem[] { lbl_Status, lbl_Kredit, lbl_Tarif, lnk_Levy, lnk_Pravy });

			ToolStripMenuItem m_Kontakty = mi_Kontakty = new ToolStripMenuItem("&Kontakty");
			Polozka(m_Kontakty, "&Import...", "mi_Import", delegate { Uzivatel.Instance.Kontakty.ImportujKontakty(this); });
			Polozka(m_Kontakty, "&Export...", "mi_Export", delegate { Uzivatel.Instance.Kontakty.ExportujKontakty(this); });
			Polozka(m_Kontakty, "&Převést kontakty z Outlooku...", "mi_PrevestOutlook", Mi_PrevestOutlookClick);
			menu.Items.Insert(1, m_Kontakty);

			spl_Hlavni = new SplitContainer() { Dock = DockStyle.Fill, Name = "spl_Hlavni" };

			// Psaní zprávy
			Panel pnl_Psani = new Panel() { Dock = DockStyle.Top, Size = new Size(420, 178) };
			pnl_Psani.Controls.Add(new Label() { Text = "Příjemce:", Location = new Point(5, 8), Size = new Size(60, 20) });
			cmb_Zeme = new ComboBox() { Name = "cmb_Zeme", Location = new Point(65, 5), Width = 70, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" };
			tb_Cislo = new TextBox() { Name = "tb_Cislo", Location = new Point(140, 5), Width = 110 };
			pnl_Psani.Controls.AddRange(new Control[] { cmb_Zeme, tb_Cislo });
			Tlacitko(pnl_Psani, "Přidat", "btn_PridatPrijemce", 255, 4, Btn_PridatPrijemceClick);
			Tlacitko(pnl_Psani, "Odebrat", "btn_OdebratPrijemce", 335, 4, Btn_OdebratPrijemceClick);
			lbx_Prijemci = new ListBox() { Name = "lbx_Prijemci", Location = new Point(5, 32), Size = new Size(410, 45), FormattingEnabled = true, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			lbx_Prijemci.Format += new ListControlConvertEventHandler(Lbx_PrijemciFormat);
			tb_Text = new TextBox() { Name = "tb_Text", Location = new Point(5, 82), Size = new Size(410, 62), Multiline = true, ScrollBars = ScrollBars.Vertical, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			tb_Text.TextChanged += new EventHandler(Tb_TextTextChanged);
			lbl_Pocitadlo = new Label() { Name = "lbl_Pocitadlo", Location = new Point(5, 150), Size = new Size(250, 26), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			pnl_Psani.Controls.AddRange(new Control[] { lbx_Prijemci, tb_Text, lbl_Pocitadlo });
			btn_Sablony = Tlacitko(pnl_Psani, "Šablony", "btn_Sablony", 260, 150, delegate { cm_Sablony.Show(btn_Sablony, new Point(0, btn_Sablony.Height)); });
			btn_Odeslat = Tlacitko(pnl_Psani, "Odeslat", "btn_Odeslat", 340, 150, delegate { Odeslat(); });
			btn_Sablony.Anchor = btn_Odeslat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			cm_Sablony = new ContextMenuStrip();
			cm_Sablony.Opening += new CancelEventHandler(Cm_SablonyOpening);
			btn_Sablony.ContextMenuStrip = cm_Sablony;

			// Zprávy
			Panel pnl_Filtr = new Panel() { Dock = DockStyle.Top, Height = 27 };
			pnl_Filtr.Controls.Add(new Label() { Text = "Zobrazit:", Location = new Point(5, 6), Size = new Size(60, 20) });
			cmb_Filtr = new ComboBox() { Name = "cmb_Filtr", Location = new Point(65, 3), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList,
				DataSource = EnumHelper.GetList(typeof(ZobrazitSMS)), DisplayMember = "Value", ValueMember = "Key" };
			cmb_Filtr.SelectedIndexChanged += new EventHandler(Cmb_FiltrSelectedIndexChanged);
			pnl_Filtr.Controls.Add(cmb_Filtr);
			mlb_Zpravy = new MessageListBox() { Name = "mlb_Zpravy", Dock = DockStyle.Fill, ImageList = _iconList,
				BackColor = _skin.MessageListBoxBackColor, ForeColor = _skin.MessageListBoxForeColor,
				SelectedBackColor = _skin.MessageListBoxSelectedBackground, SelectedForeColor = _skin.MessageListBoxSelectedText };
			mlb_Zpravy.PauzaClick += Mlb_ZpravyPauza;
			mlb_Zpravy.SmazatClick += Mlb_ZpravySmazat;
			tmr_Zpravy = new Timer() { Interval = 30000, Enabled = true };
			tmr_Zpravy.Tick += new EventHandler(Tmr_ZpravyTick);

			lbx_Udalosti = new ListBox() { Dock = DockStyle.Bottom, Height = 80, Name = "lbx_Udalosti", HorizontalScrollbar = true };
			spl_Hlavni.Panel1.Controls.AddRange(new Control[] { mlb_Zpravy, pnl_Filtr, pnl_Psani, lbx_Udalosti });

			// Kontakty
			lbx_Kontakty = new ListBox() { Name = "lbx_Kontakty", Dock = DockStyle.Fill, FormattingEnabled = true, DrawMode = DrawMode.OwnerDrawFixed, IntegralHeight = false,
				BackColor = _skin.ColorListBoxBackColor, ForeColor = _skin.ColorListBoxForeColor };
			lbx_Kontakty.Format += new ListControlConvertEventHandler(Lbx_KontaktyFormat);
			lbx_Kontakty.DrawItem += new DrawItemEventHandler(Lbx_KontaktyDrawItem);
			lbx_Kontakty.SelectedIndexChanged += new EventHandler(Lbx_KontaktySelectedIndexChanged);
			lbx_Kontakty.DoubleClick += new EventHandler(Btn_PoslatKontaktuClick);
			Panel pnl_Tlacitka = new Panel() { Dock = DockStyle.Top, Size = new Size(170, 58) };
			btn_NovyKontakt = Tlacitko(pnl_Tlacitka, "Nový", "btn_NovyKontakt", 3, 3, Btn_NovyKontaktClick);
			btn_UpravitKontakt = Tlacitko(pnl_Tlacitka, "Upravit", "btn_UpravitKontakt", 81, 3, Btn_UpravitKontaktClick);
			btn_SmazatKontakt = Tlacitko(pnl_Tlacitka, "Smazat", "btn_SmazatKontakt", 3, 30, Btn_SmazatKontaktClick);
			btn_PoslatKontaktu = Tlacitko(pnl_Tlacitka, "Napsat", "btn_PoslatKontaktu", 81, 30, Btn_PoslatKontaktuClick);
			Panel pnl_Detail = new Panel() { Dock = DockStyle.Bottom, Size = new Size(230, 100) };
			pic_Foto = new PictureBox() { Name = "pic_Foto", Location = new Point(3, 3), Size = new Size(64, 64), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
			lbl_Kontakt = new Label() { Name = "lbl_Kontakt", Location = new Point(72, 3), Size = new Size(150, 60), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			pic_ICQ = new PictureBox() { Name = "pic_ICQ", Location = new Point(3, 72), Size = new Size(24, 18), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
			pic_Skype = new PictureBox() { Name = "pic_Skype", Location = new Point(32, 72), Size = new Size(24, 18), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
			pic_XChat = new PictureBox() { Name = "pic_XChat", Location = new Point(61, 72), Size = new Size(24, 18), SizeMode = PictureBoxSizeMode.Zoom, Cursor = Cursors.Hand };
			pnl_Detail.Controls.AddRange(new Control[] { pic_Foto, lbl_Kontakt, pic_ICQ, pic_Skype, pic_XChat });
			spl_Hlavni.Panel2.Controls.AddRange(new Control[] { lbx_Kontakty, pnl_Tlacitka, pnl_Detail });
			_komunikatory = new CKomunikator[] { new Komunikatory.ICQ(this, pic_ICQ), new Komunikatory.Skype(this, pic_Skype), new Komunikatory.XChat(this, pic_XChat) };

			ni_Tray = new NotifyIcon() { Icon = Icon, Text = TITULEK, Visible = true };
			ni_Tray.DoubleClick += delegate { ZobrazOkno(); };
			ni_Tray.ContextMenuStrip = new ContextMenuStrip();
			ni_Tray.ContextMenuStrip.Items.Add("Zobrazit", null, delegate { ZobrazOkno(); });
			ni_Tray.ContextMenuStrip.Items.Add("Konec", null, delegate { Close(); });

			Controls.Add(spl_Hlavni);
			Controls.Add(status);
			Controls.Add(menu);
			MainMenuStrip = menu;
			ClientSize = new Size(694, 480);
			Name = "MainForm";
			StartPosition = FormStartPosition.Manual;
			Text = TITULEK;
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
