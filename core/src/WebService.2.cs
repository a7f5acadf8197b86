using System;

using SMSservice;
using System.Collections.Generic;
using System.Reflection;

namespace core
{
	/// <summary>
	/// Zapouzdruje práci se vzdálenými procedurami a další prácí, která přímo nesouvisí ani s jedním z ostatních tříd
	/// </summary>
	public class WebService : IDisposable
	{
		/// <summary>
		/// Eagerly created shared instance; the constructor is still public, so other instances can
		/// exist with their own credentials and proxy.
		/// </summary>
		private static WebService _instance = new WebService();
		/// <summary>Událost nastává, když se změní nějaký stav např. přihlášení, odesílání, atd...</summary>
		public event EventDelegates.StatusEventHandler StatusChanged;
		/// <summary>
		/// Disposed and set to null in Dispose; any call made after that throws inside the try
		/// blocks and is reported as a failure result.
		/// </summary>
		private SMSservice26 _SMSservice;
		/// <summary>
		/// Set only through the write-only Jmeno and Heslo properties; every account call below
		/// sends them as they stand, even if they were never set.
		/// </summary>
		private string _jmeno;
		private string _heslo;

		public static WebService Instance
		{
			get { return _instance; }
		}

		/// <summary>Uživatelské jméno</summary>
		public string Jmeno
		{
			set { _jmeno = value; }
		}
		/// <summary>Uživatelské heslo</summary>
		public string Heslo
		{
			set { _heslo = value; }
		}

		/// <summary>
		/// Konstruktor, vytvoří odkaz na vzdálenou proceduru
		/// </summary>
		public WebService()
		{
			_SMSservice = new SMSservice26();
		}

		/// <summary>
		/// Metoda provede přihlášení uživatele
		/// </summary>
		/// <param name="login">Přihlašovací jméno</param>
		/// <param name="pass">Heslo</param>
		/// <param name="kod">Authentizační kod pokud je vyžádán</param>
		/// <returns>Kód výsledku přihlášení</returns>
		public StavPrihlaseni Login(string login, string pass, string kod)
		{
			// Default result if the assignment below never runs; on an exception it is replaced
			// with Chyba, so callers see Chyba for transport faults.
			StavPrihlaseni result = StavPrihlaseni.SpatneJmenoHeslo;
			try
			{
				// The version sent to the server is the version of the assembly that called Login,
				// not the version of this library.
				result = _SMSservice.Login(login, pass, kod, Assembly.GetCallingAssembly().GetName().Version.ToString());
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při přihlašování uživatele: " + ex.Message);
				result = StavPrihlaseni.Chyba;
			}
			return result;
		}

		/// <summary>Metoda získá authentizační tiket uživatele, při chybě vrací null</summary>
		public string AuthTicket(string login, string pass)
		{
			string result = null;
			try
			{
				// Every exception is swallowed, so null means either a failed call or a null
				// ticket from the server.
				result = _SMSservice.GetTicket(login, pass);
			}
			catch { }
			return result;
		}

		/// <summary>Metoda načte seznam skupin pro tohoto přihlášeného uživatele</summary>
		public List<ContactGroup> LoadCGroupList()
		{
			try
			{
				return new List<ContactGroup>(_SMSservice.LoadCGroupList(_jmeno, _heslo));
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání skupin kontaktů: " + ex.Message);
				return new List<ContactGroup>();
			}
		}

		/// <summary>Metoda vloží nový ContactGroup (skupinu kontaktů) pro tohoto přihlášeného uživatele, metoda nastaví v ContactGroup.ID nově vložené skupině její ID, při chybě vrací null</summary>
		/// <param name="nazev">Název skupiny kontaktů</param>
		/// <param name="iconIndex">Index ikony, která bude přiřazena skupině</param>
		public ContactGroup NovaSkupinaKontaktu(string nazev, int iconIndex)
		{
			ContactGroup contactGroup = new ContactGroup();
			contactGroup.Nazev = nazev;
			contactGroup.IconIndex = iconIndex;
			try
			{
				// The server returns the new ID, or a negative code: -1 means not logged in and -2
				// means the insert failed; other negative values return null without an event.
				contactGroup.ID = _SMSservice.InsertContactGroup(_jmeno, _heslo, contactGroup);
				if (contactGroup.ID < 0)
				{
					if (contactGroup.ID == -2)
						OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání skupiny kontaktů");
					if (contactGroup.ID == -1)
						OnStatusChanged(UdalostTyp.Varovani, "Nejste přihlášen, nemůžete přidat skupinu kontaktů");
					return null;
				}
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání skupiny kontaktů: " + ex.Message);
				return null;
			}
			return contactGroup;
		}

		/// <summary>Metoda aktualizuje ContactGroup (skupinu kontaktů)</summary>
		/// <param name="id">ID skupiny, která bude aktualizována</param>
		/// <param name="nazev">Nový název skupiny kontaktů</param>
		/// <param name="iconIndex">Index nové ikony, která bude do skupiny přiřazena</param>
		public bool AktualizujSkupinuKontaktu(int id, string nazev, int iconIndex)
		{
			bool result = false;
			ContactGroup contactGroup = new ContactGroup();
			contactGroup.ID = id;
			contactGroup.Nazev = nazev;
			contactGroup.IconIndex = iconIndex;
			try
			{
				result = _SMSservice.EditContactGroup(_jmeno, _heslo, contactGroup);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání skupiny kontaktů: " + ex.Message);
			}
			return result;
		}

		/// <summary>Metoda smaže ContactGroup (skupinu kontaktů) a všechny v ní obsažené kontakty</summary>
		/// <param name="id">Id skupiny, která bude smazána</param>
		public bool SmazSkupinuKontaktu(int id)
		{
			bool result = false;
			try
			{
				result = _SMSservice.DeleteContactWithGroup(_jmeno, _heslo, id);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání skupiny kontaktů: " + ex.Message);
			}
			return result;
		} 

		/// <summary>Metoda smaže ContactGroup (skupinu kontaktů)</summary>
		/// <param name="id">Id skupiny, která bude smazána</param>
		/// <param name="newID">Id skupiny, do které budou přesunuty kontakty ze skupiny, která se má smazat</param>
		public bool SmazSkupinuKontaktu(int id, int newID)
		{
			bool result = false;
			try
			{
				result = _SMSservice.DeleteContactGroup(_jmeno, _heslo, id, newID);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání skupiny kontaktů: " + ex.Message);
			}
			return result;
		}

		/// <summary>Metoda načte seznam všech Contact (kontaktů) pro přihlášeného uživatele</summary>
		public Contact[] LoadCList()
		{
			// Initialised to an empty array, but the server's own return value, which may be null,
			// is passed through unchanged.
			Contact[] result = new Contact[0];
			try
			{
				result = _SMSservice.LoadCList(_jmeno, _heslo);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání kontaktů: " + ex.Message);
				return new Contact[0];
			}
			return result;
		}

		/// <summary>Metoda vloží Contact (kontakty) pro přihlášeného uživatele, metoda nastaví v contacts[i].ID novým kontaktům jejich ID</summary>
		/// <param name="kontakty">Seznam kontaktů, které se mají vložit</param>
		public void VlozKontakty(ref Contact[] kontakty)
		{
			string result = null;
			try
			{
				// The server may rewrite the array through ref to set new IDs; a non-empty
				// returned string is an error text and is reported after the call.
				result = _SMSservice.InsertContacts(_jmeno, _heslo, ref kontakty);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání nových kontaktů: " + ex.Message);
			}
			// Reached after both a successful call and an exception; after an exception result is
			// still null, so this reports nothing.
			if (!string.IsNullOrEmpty(result))
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při vkládání nových kontaktů: " + result);
		}

		/// <summary>Metoda aktualizuje Contact (kontakty) obsažené v předané kolekci</summary>
		/// <param name="kontakty">Seznam kontaktů, které se mají uložit do databáze</param>
		public void AktualizujKontakty(ref Contact[] kontakty)
		{
			string result = null;
			try
			{
				result = _SMSservice.UpdateContacts(_jmeno, _heslo, ref kontakty);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání kontaktů: " + ex.Message);
			}
			if (!string.IsNullOrEmpty(result))
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při ukládání kontaktů: " + result);
		}

		/// <summary>Metoda smaže kontakty z databáze</summary>
		/// <param name="kontaktyID">Seznam ID kontaktů, které se mají smazat</param>
		public bool SmazKontakty(int[] kontaktyID)
		{
			try
			{
				return _SMSservice.DeleteContacts(_jmeno, _heslo, kontaktyID);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při mazání kontaktů: " + ex.Message);
				return false;
			}
		}

		/// <summary>Metoda přičte ke statistikám brány zadaný počet</summary>
		/// <param name="branaID">ID brány</param>
		/// <param name="pocet">Počet, který má být přičten ke statistikám</param>
		public void IncStats(int branaID, int pocet)
		{
			try
			{
				// Failures are silently ignored; statistics are best-effort.
				_SMSservice.IncStats(_jmeno, _heslo, branaID, pocet);
			}
			catch { }
		}

		/// <summary>Metoda zjistí stav kreditu na uživatelském účtu. Vrátí -1, pokud došlo k nějaké chybě</summary>
		public decimal GetKredit()
		{
			try
			{
				return _SMSservice.GetKredit(_jmeno, _heslo);
			}
			catch (Exception ex)
			{
				OnStatusChanged(UdalostTyp.Chyba, "Chyba při načítání kreditu: " + ex.Message);
				// -1 marks a failure; callers must check for it before treating the value as a
				// real credit.
				return -1;
			}
		}

		/// <summary>Metoda pošle email prostřednictvím webové služby</summary>
		/// <param name="prijemce">E-mailová adresa příjemce</param>
		/// <param name="zprava">Obsah zprávy</param>
		public bool PosliEmail(string prijemce, string zprava)
		{
			try
			{
				return _SMSservice.PosliEmail(_jmeno, _heslo, prijemce, zprava);
			}
			catch { }
			return false;
		}

		/// <summary>metoda pošle placenou zprávu bez doručenky</summary>
		/// <param name="prijemce">příjemce SMSky</param>
		/// <param name="zprava">kodovana zprava</param>
		public PlacenaZprava PosliPlacenouBezDorucenky(string prijemce, string zprava)
		{
			try
			{
				return _SMSservice.PosliPlacenouBezDorucenky(_jmeno, _heslo, prijemce, zprava);
			}
			catch { return new PlacenaZprava() { Stav = StavOdeslaniZpravy.Chyba }; }
		}

		/// <summary>metoda pošle placenou zprávu s doručenkou</summary>
		/// <param name="prijemce">příjemce SMSky</param>
		/// <param name="zprava">kodovana zprava</param>
		public PlacenaZprava PosliPlacenouSDorucenkou(string prijemce, string zprava)
		{
			try
			{
				return _SMSservice.PosliPlacenouSDorucenkou(_jmeno, _heslo, prijemce, zprava);
			}
			catch { return new PlacenaZprava() { Stav = StavOdeslaniZpravy.Chyba }; }
		}

		/// <summary>dorucenka placene zpravy</summary>
		/// <param name="smsID">ID SMSky</param>
		public StavDoruceniZpravy DorucenkaPlaceneZpravy(string smsID)
		{
			try
			{
				return _SMSservice.DorucenkaPlaceneZpravy(_jmeno, _heslo, smsID);
			}
			catch { return StavDoruceniZpravy.Chyba; }
		}

		/// <summary>Metoda pošle chybovou zprávu</summary>
		/// <param name="ex">Instance výjimky, která zachytila chybu</param>
		/// <param name="popis">Obsah zprávy</param>
		public bool ChybovaZprava(Exception ex, string popis)
		{
			try
			{
				// A logged-in user is taken to be one with a non-empty name; the report then
				// includes the credentials, otherwise the anonymous method is used.
				if (!string.IsNullOrEmpty(_jmeno))
					return _SMSservice.ErrorMessageLogged(innerExceptionString(ex), popis, _jmeno, _heslo, System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location).FileVersion.ToString());
				else
					return _SMSservice.ErrorMessage(innerExceptionString(ex), popis, System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location).FileVersion.ToString());
			}
			catch { return false; }
		}

		/// <summary>Metoda načte seznam volně dostupných bran</summary>
		/// <returns>Pole ID bran</returns>
		public int[] GetPublicGates()
		{
			try
			{
				return _SMSservice.GetPublicGates();
			}
			catch (Exception)
			{
				// Unlike the other loaders, this returns null rather than an empty array on
				// failure.
				return null;
			}
		}

		/// <summary>Metoda načte informace o aktuálním tarifu</summary>
		/// <returns>Položky tarifu</returns>
		public Tarif InformaceOTarifu()
		{
			try
			{
				return _SMSservice.InformaceOTarifu(_jmeno, _heslo);
			}
			catch { }
			// On failure a fake tariff named "Chyba" is returned with prices of 9999; callers must
			// not treat it as a real price.
			return new Tarif() 
			{
				CenaSMSBezDorucenky = 9999,
				CenaSMSSDorucenkou = 9999,
				Pausal = 9999,
				Nazev = "Chyba"
			};
		}

		/// <summary>Metoda zavolá na serveru KeepAlive</summary>
		public void KeepAlive()
		{
			try
			{
				_SMSservice.KeepAlive();
			}
			catch { }
		}

		private void OnStatusChanged(UdalostTyp typUdalosti, string status)
		{
			// Fired on the calling thread with no contact info; a UI handler may need to marshal
			// to its own thread.
			if (StatusChanged != null)
				StatusChanged(typUdalosti, null, status);
		}

		/// <summary>
		/// Builds a readable report recursively down the InnerException chain; for example, an
		/// exception with one inner exception gives two blocks joined by a blank line.
		/// </summary>
		public string innerExceptionString(Exception ex)
		{
			string str = "Exception type: " + ex.GetType().FullName + "\n";
			str += "Message: " + ex.Message + "\n";
			str += "StackTrace: " + ex.StackTrace + "\n";
			str += "Source: " + ex.Source;
			if (ex.InnerException != null)
				str += "\n\nInner exception:\n\n" + innerExceptionString(ex.InnerException);
			return str;
		}

		public void Dispose()
		{
			if (_SMSservice != null)
			{
				_SMSservice.Dispose();
				_SMSservice = null;
			}
			// There is no finalizer here, so this call has no effect; it is kept as the usual
			// Dispose pattern.
			GC.SuppressFinalize(this);
		}
	}
}
