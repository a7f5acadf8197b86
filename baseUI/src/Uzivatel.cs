/*
 * The user of the program: logging in to the web service and out, the user's settings in the
 * program's config file in the settings folder (one CUserSettings per user in the personal
 * section, which also holds the window and the last user) and the user's address book.
 */
using System;
using System.Configuration;
using System.IO;
using config;
using core;
using SMSservice;

namespace baseUI
{
	public sealed class Uzivatel
	{
		#region Inicializace singletonu

		private const string SEKCE = "personal";

		private static Uzivatel _instance = new Uzivatel();

		public static Uzivatel Instance
		{
			get { return _instance; }
		}

		private Uzivatel()
		{
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = Path.Combine(NastaveniAplikace.SettingsPath, "SMSposilac.exe.config");
			_config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
			_osobni = _config.Sections[SEKCE] as CPersonalSection;
			if (_osobni == null)
			{
				_osobni = new CPersonalSection();
				_config.Sections.Add(SEKCE, _osobni);
			}
			_kontakty = new CKontaktList(this);
		}

		#endregion

		#region Vlastnosti

		public bool Prihlasen
		{
			get { return _nastaveni != null; }
		}

		public string Jmeno
		{
			get { return _jmeno; }
		}

		/// <summary>Nastavení přihlášeného uživatele (null, když nikdo přihlášen není).</summary>
		public CUserSettings Nastaveni
		{
			get { return _nastaveni; }
		}

		/// <summary>Nastavení programu: okno, poslední uživatel, uživatelé.</summary>
		public CPersonalSection OsobniNastaveni
		{
			get { return _osobni; }
		}

		public CKontaktList Kontakty
		{
			get { return _kontakty; }
		}

		public bool CheckUpdatesOnStartup
		{
			get { return _osobni.CheckUpdatesOnStartup; }
			set { _osobni.CheckUpdatesOnStartup = value; }
		}

		public bool StartMinimized
		{
			get { return _osobni.StartMinimized; }
			set { _osobni.StartMinimized = value; }
		}

		#endregion

		#region Veřejné metody

		/// <summary>
		/// Logs in to the web service. On success the user's settings are read (created for a
		/// new user), the operators get their logins and the address book starts loading;
		/// remembering keeps the password for the automatic login of the next start.
		/// </summary>
		public StavPrihlaseni Prihlasit(string jmeno, string heslo, bool pamatovat)
		{
			if (Prihlasen)
				Odhlasit();
			StavPrihlaseni stav = WebService.Instance.Login(jmeno, heslo, string.Empty);
			if (stav != StavPrihlaseni.Prihlasen)
				return stav;

			WebService.Instance.Jmeno = jmeno;
			WebService.Instance.Heslo = heslo;
			_jmeno = jmeno;

			CUserSettings nastaveni = _osobni.Users[jmeno];
			if (nastaveni == null)
			{
				nastaveni = new CUserSettings(jmeno);
				_osobni.Users.Add(nastaveni);
			}
			nastaveni.Password = pamatovat ? heslo : string.Empty;
			_osobni.LastUserName = jmeno;
			_osobni.AutoLoginUser = pamatovat ? jmeno : string.Empty;
			_nastaveni = nastaveni;
			UlozNastaveni();

			COperatori.Instance.NactiNastaveni();
			_kontakty.NactiSe();
			return stav;
		}

		/// <summary>
		/// Saves the operators' settings and the config file, then forgets the user, the logins
		/// and the address book.
		/// </summary>
		public void Odhlasit()
		{
			if (!Prihlasen)
				return;
			COperatori.Instance.UlozSe();
			UlozNastaveni();
			COperatori.Instance.ZrusNastaveni();

			foreach (CKontakt kontakt in _kontakty.ContactList)
				kontakt.Dispose();
			_kontakty.ContactList.Clear();
			_kontakty.Skupiny.Clear();

			_nastaveni = null;
			_jmeno = null;
			WebService.Instance.Jmeno = null;
			WebService.Instance.Heslo = null;
		}

		public void UlozNastaveni()
		{
			_config.Save(ConfigurationSaveMode.Full);
		}

		/// <summary>
		/// "ticket=…" for the web shop's address, or null when nobody is logged in or the service
		/// gives no ticket.
		/// </summary>
		public string GetTicketForQueryString()
		{
			if (!Prihlasen)
				return null;
			string ticket = WebService.Instance.AuthTicket(WebService.Instance.Jmeno, WebService.Instance.Heslo);
			return string.IsNullOrEmpty(ticket) ? null : "ticket=" + Uri.EscapeDataString(ticket);
		}

		#endregion

		#region Privátní proměnné

		private Configuration _config;
		private CPersonalSection _osobni;
		private CUserSettings _nastaveni;
		private CKontaktList _kontakty;
		private string _jmeno;

		#endregion
	}
}
