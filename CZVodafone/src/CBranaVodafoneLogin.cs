/*
 * Sends one text part through a self-service web gateway. It logs in, reports any warning box,
 * opens the composer, adds the recipient in one post, posts the message with character and part
 * counts, and confirms in a third post. Counts depend on whether the text fits in one displayed
 * SMS. Success is detected by the confirmation text, after which OnCastOdeslana is called.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;

using core;

namespace CZVodafone
{
	public class CBranaVodafoneLogin : CWebovaBrana
	{
		private const string NAZEV = "Můj Vodafone";

		private const string SERVER = "samoobsluha2.vodafone.cz";
		private const string PAGE_LOGIN = "/login.php";
		private const string PAGE_LOGIN_PARAMETERS = "lang=cs&redirect=&msisdn={0}&passwd={1}";
		private const string PAGE_COMPOSER = "/smsgw_composer.php";
		private const string PAGE_NAHLED_PARAMETERS = "action=&sender_name=&receiver={0}&pushed_button[add_msisdn]=Přidat&message=&split=on";
		/// <summary>
		/// Placeholders: {0} encoded text, {1} used chars, {2} remaining chars, {3} optional split
		/// flag, {4} part count.
		/// </summary>
		private const string PAGE_SEND_PARAMETERS = "action=&sender_name=&receiver=&message={0}&used={1}&rest={2}{3}&sms_count={4}&pushed_button[preview]=Odeslat";
		private const string PAGE_POTVRDIT_PARAMETERS = "message_id=&pushed_button[send]=Ano";
		/// <summary>
		/// The greedy group spans from the first warningbox div to the last closing div on the same
		/// line.
		/// </summary>
		private const string REGEX_WARNING = "<div class=\"warningbox\">(.+)</div>";

		private const string SEARCH_SPATNE_HESLO = "Zadali jste špatné telefonní číslo nebo heslo. Zkuste to prosím znovu.";
		private const string SEARCH_ODESLANO = "Šlo to jako po másle - vaše zpráva byla úspěšně odeslána.";

		private const string INFO_SPATNE_HESLO = "Špatné číslo nebo heslo do Můj Vodafone";
		private const string INFO_OZNAMENI = "Vodafone oznamuje: {0}";
		private const string INFO_CHYBA = "Chyba u Vodafona: {0}";

		/// <summary>
		/// Appended only when the text needs more than one part.
		/// </summary>
		private const string SPLIT = "&split=on";

		private Regex _regexWarning;

		public override int ID
		{
			get
			{
				return 2;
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
				return 780;
			}
		}
		public override short MaxZnakuOdeslanychNajednou
		{
			get
			{
				return 780;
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
				return 4;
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

		public CBranaVodafoneLogin(COperator op) : base(op)
		{
			_regexWarning = new Regex(REGEX_WARNING, RegexOptions.Compiled);
			_newUserURL = "https://samoobsluha.vodafone.cz/first1.php?lang=cs";
		}

		public override bool Odesli(BackgroundWorker bgw)
		{
			CWeboveSluzby cws = new CWeboveSluzby();
			string page;
			Match match;
			int total;
			// Stays 1 for a single-part message.
			int count = 1;
			string fields = string.Empty;
			int chars;
			int rest;

			cws.Protokol = "https://";
			cws.Server = SERVER;

			page = cws.GetPage(string.Empty);
			if (bgw.CancellationPending)
				return false;
			page = cws.GetPage(PAGE_LOGIN, string.Format(PAGE_LOGIN_PARAMETERS, HttpUtility.UrlEncode(_login), HttpUtility.UrlEncode(_pass)));
			if (bgw.CancellationPending)
				return false;
			if (page.IndexOf(SEARCH_SPATNE_HESLO) > -1)
				Pozastavit(INFO_SPATNE_HESLO);

			match = _regexWarning.Match(page);
			// A warning after login is reported as an announcement; one on the composer page as an
			// error.
			if (match.Success)
				Pozastavit(string.Format(INFO_OZNAMENI, match.Groups[1].Value));

			page = cws.GetPageGET(PAGE_COMPOSER);
			if (bgw.CancellationPending)
				return false;
			match = _regexWarning.Match(page);
			if (match.Success)
				Pozastavit(string.Format(INFO_CHYBA, match.Groups[1].Value));

			total = OdesilanaCast.Length;

			// Example: 100 chars gives chars 100, rest 60, count 1 and no split flag; 300 chars
			// gives count ceil(300/156)=2, chars 300+2*4=308, rest 800-308=492.
			if (total <= ZobrazMaxPocetZnakuVSMS)
			{
				chars = total;
				rest = ZobrazMaxPocetZnakuVSMS - total;
			}
			else
			{
				fields = SPLIT;
				count = (int)Math.Ceiling(total / (double)(ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS));
				chars = total + (count * PocetZnakuBranaPridaViceSMS);
				rest = 800 - chars;
			}

			// The recipient is added in its own post before the message is submitted.
			page = cws.GetPage(PAGE_COMPOSER, string.Format(PAGE_NAHLED_PARAMETERS, _prijemce));
			if (bgw.CancellationPending)
				return false;
			// The message is posted URL-encoded; the confirm request then completes the send.
			page = cws.GetPage(PAGE_COMPOSER, string.Format(PAGE_SEND_PARAMETERS, HttpUtility.UrlEncode(OdesilanaCast), chars, rest, fields, count));

			if (bgw.CancellationPending)
				return false;
			page = cws.GetPage(PAGE_COMPOSER, PAGE_POTVRDIT_PARAMETERS);

			// Returns false unless the confirm response contains the success text.
			if (page.IndexOf(SEARCH_ODESLANO) == -1)
				return false;
			OnCastOdeslana();
			return true;
		}

		public override object Clone()
		{
			CBranaVodafoneLogin klon = (CBranaVodafoneLogin)base.Clone();
			// The warning regex is shared with the clone rather than rebuilt.
			klon._regexWarning = _regexWarning;
			return klon;
		}
	}
}
