/*
 * Sends one text part through a web gateway in four steps: it requests the site root, logs in with
 * URL-encoded credentials, scrapes the login response for a form action, a gateway link and a
 * send-button id, and posts the recipient and text to the path built from the first two. A send
 * counts as successful only when the response contains the confirmation text, and then
 * OnCastOdeslana is called. The three compiled regexes are built once in the constructor and
 * shared with clones.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;

using core;

namespace CZVodafone
{
	public class CBranaVodafoneFree : CWebovaBrana
	{
		private const string NAZEV = "Vodafone park";

		private const string SERVER = "park.vodafone.cz";
		private const string PAGE_LOGIN = "/login";
		/// <summary>
		/// Placeholder {0} takes the encoded login and {1} the encoded password.
		/// </summary>
		private const string PAGE_LOGIN_PARAMETERS = "login=x&email={0}&password={1}";
		private const string PAGE_SEND_PARAMETERS = "recipients:recipientInput={0}&text={1}&sendButton=";

		/// <summary>
		/// Captures the href of the anchor titled "Brána"; the lazy group stops at the first
		/// closing quote.
		/// </summary>
		private const string REGEX_URL = "<a href=\"(?<formurl>.+?)\" title=\"Brána\">";
		private const string MATCH_GROUP_URL = "formurl";
		/// <summary>
		/// Captures the third quoted argument of the script call that registers 'sendButton' with a
		/// Wicket.hideIncrementally callback.
		/// </summary>
		private const string REGEX_FORM = "', '(?<formaction>.+?)', 'sendButton' ,function\\(\\) \\{ ;Wicket.hideIncrementally\\(";
		private const string MATCH_GROUP_FORM = "formaction";
		private const string REGEX_SEND_BUTTON = "name=\"sendButton\" id=\"(?<sendbutton>.+?)\"";
		private const string MATCH_GROUP_BUTTON = "sendbutton";

		private const string SEARCH_SPATNE_HESLO = "Zadaný e-mail nebo heslo nejsou platné. Prosím zkuste to znovu ;-)";
		private const string SEARCH_ODESLANO = "Zpráva byla úspěšně odeslána";

		private const string INFO_SPATNE_HESLO = "Špatné číslo nebo heslo Vodafone parku";

		private Regex _regexForm;
		private Regex _regexUrl;
		private Regex _regexButton;

		public override int ID
		{
			get
			{
				return 1;
			}
		}
		public override bool MaLogin
		{
			get
			{
				return true;
			}
		}
		public override short MaxZnakuCelkem
		{
			get
			{
				return 760;
			}
		}
		public override short MaxZnakuOdeslanychNajednou
		{
			get
			{
				return 760;
			}
		}
		public override byte PocetZnakuBranaPrida1SMS
		{
			get
			{
				return 0;
			}
		}
		public override byte PocetZnakuBranaPridaViceSMS
		{
			get
			{
				return 8;
			}
		}
		public override int ZobrazMaxPocetZnakuVSMS
		{
			get
			{
				return 160;
			}
		}

		public override string Nazev
		{
			get
			{
				return NAZEV;
			}
		}

		public CBranaVodafoneFree(COperator op) : base(op)
		{
			_regexForm = new Regex(REGEX_FORM, RegexOptions.Compiled);
			_regexUrl = new Regex(REGEX_URL, RegexOptions.Compiled);
			_regexButton = new Regex(REGEX_SEND_BUTTON, RegexOptions.Compiled);
			_newUserURL = "https://park.vodafone.cz/";
		}

		public override bool Odesli(BackgroundWorker bgw)
		{
			CWeboveSluzby cws = new CWeboveSluzby();
			string page;

			cws.Protokol = "https://";
			cws.Server = SERVER;
			// This response is overwritten by the login response, so only the page returned after
			// login is parsed.
			page = cws.GetPage(string.Empty);
			// Each cancellation check returns false without calling OnCastOdeslana.
			if (bgw.CancellationPending)
				return false;
			page = cws.GetPage(PAGE_LOGIN, string.Format(PAGE_LOGIN_PARAMETERS, HttpUtility.UrlEncode(_login), HttpUtility.UrlEncode(_pass)));
			if (bgw.CancellationPending)
				return false;
			if (page.IndexOf(SEARCH_SPATNE_HESLO) > -1)
				Pozastavit(INFO_SPATNE_HESLO);

			// All three regexes run against the same post-login page.
			Match match = _regexForm.Match(page);
			if (!match.Success)
				Pozastavit("Nepodařilo se najít formulář.");
			string action = match.Groups[MATCH_GROUP_FORM].Value.Trim();

			match = _regexUrl.Match(page);
			if (!match.Success)
				Pozastavit("Nepodařilo se najít adresu formuláře.");
			string url = match.Groups[MATCH_GROUP_URL].Value.Trim();

			match = _regexButton.Match(page);
			if (!match.Success)
				Pozastavit("Nepodařilo se najít odesílací tlačítko Vodafonu.");
			string buttonID = match.Groups[MATCH_GROUP_BUTTON].Value.Trim();

			// Joins the link and the action behind a leading slash, e.g. url "x" and action "?y"
			// give "/x?y".
			string page_url = string.Format("/{0}{1}", url, action);
			// These headers mark the post as a Wicket Ajax request triggered by the scraped button
			// id.
			cws.Headers.Add("Wicket-ajax", "true");
			cws.Headers.Add("Wicket-FocusedElementId", buttonID);
			page = cws.GetPage(page_url, string.Format(PAGE_SEND_PARAMETERS, _prijemce, HttpUtility.UrlEncode(OdesilanaCast)));
			// Clearing right after the send keeps the Ajax headers off any later request on this
			// client.
			cws.Headers.Clear();
			if (page.IndexOf(SEARCH_ODESLANO) == -1)
				return false;
			OnCastOdeslana();
			return true;
		}

		public override object Clone()
		{
			// The regex instances are shared with the clone rather than rebuilt.
			CBranaVodafoneFree klon = (CBranaVodafoneFree)base.Clone();
			klon._regexForm = _regexForm;
			klon._regexUrl = _regexUrl;
			klon._regexButton = _regexButton;
			return klon;
		}
	}
}
