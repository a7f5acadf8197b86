/*
 * Sends one SMS part through a web gateway that needs a login. Odesli makes three requests in
 * order on one CWeboveSluzby instance: it loads a start page, posts the login name and password,
 * and then posts the message text and recipient. It checks for cancellation between these
 * requests. It then scans the returned HTML for an error paragraph and fixed status phrases,
 * calling Pozastavit when one matches. It returns true only when the success phrase is found.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Web;
using core;

namespace SKTMobile
{
    public class CBranaTMobileLogin : CWebovaBrana
    {
	#region Include

	private const String SERVER = "www.t-mobile.sk";
	private const String NAZEV = "T-Zones SR";

	#endregion

	#region Override

	public override int ID { get { return 8; } }
	public override String Nazev { get { return NAZEV; } }
	public override bool MaLogin { get { return true; } }
	public override short MaxZnakuCelkem { get { return 468; } }
	public override short MaxZnakuOdeslanychNajednou { get { return 468; } }
	public override byte PocetZnakuBranaPrida1SMS { get { return 0; } }
	public override byte PocetZnakuBranaPridaViceSMS { get { return 4; } }
	public override int ZobrazMaxPocetZnakuVSMS { get { return 160; } }

	public CBranaTMobileLogin(COperator op)
	    : base(op)
	{
	    _newUserURL = "http://www.t-mobile.sk/portal/dt?htmlsk/personal.setSelected=htmlsk%2Fpersonal%2Fregistration&last=false&action=process&provider=PortletWindowProcessChannel&windowProvider.targetPortletChannel=htmlsk/personal/registration/Registration&containerName=htmlsk/personal/registration&windowProvider.currentChannelMode=VIEW&window.newWindowState=NORMAL&window.portletAction=RENDER&sk.datalan.portal.core.RenderAction=viewConditions";
	}

	/// <summary>
	/// Odesílání zprávy pomocí webové služby
	/// </summary>
	/// <returns>True = zpráva odeslána, False = zpráva byla pozastavena nebo vrátila chybnou odpověď</returns>
	public override bool Odesli(BackgroundWorker bgw)
	{
	    CWeboveSluzby ws = new CWeboveSluzby();
	    String output = String.Empty;
	    ws.Protokol = "https://";
	    ws.Server = SERVER;
	    output = ws.GetPage("/sk/!pages.get", "id=140802");
	    // A cancel requested during the first request returns false before the credentials are
	    // sent.
	    if (bgw.CancellationPending) { return false; }
	    output = ws.GetPage("/sk/!pages.LogIn", "id=140802&page=&name=" + HttpUtility.UrlEncode(_login) + "&passwd=" + HttpUtility.UrlEncode(_pass) + "&imageField.x=41&imageField.y=8");
	    if (bgw.CancellationPending) { return false; }
	    if (output.IndexOf("Nesprávne meno alebo heslo!") > -1) Pozastavit("Špatné jméno nebo heslo do T-Zones");
	    int odesilaLen = this.OdesilanaCast.Length;
	    // Texts up to 160 characters count as one SMS; longer ones are split into parts of 156
	    // (160 minus the 4 characters the gateway adds), e.g. 300 characters gives ceil(300 / 156)
	    // = 2 and 320 gives 3.
	    int pocetSMS = odesilaLen > ZobrazMaxPocetZnakuVSMS ? (int)Math.Ceiling((double)odesilaLen / (ZobrazMaxPocetZnakuVSMS - PocetZnakuBranaPridaViceSMS)) : 1;
	    output = ws.GetPage("/sk/!sms_web.send_sms2", "?VERROR=No&ZIP=N&SEND_TIME=&PERIOD=&SMSID=&FLASH=off&SMSMsgLen=114&SMScount=" + pocetSMS + "&MSG_TEXT=" + HttpUtility.UrlEncode(this.OdesilanaCast) + "&CODE=&IARCHIVE=YES&ID=140802&PAGE=1&SENDER=on&ADDR=" + _prijemce + "&ID=140802&PAGE=1&ODOSLAT.x=42&ODOSLAT.y=11");
	    Regex regex = new Regex(@"<p class=""error"">(.*?)</p>", RegexOptions.None);
	    Match match = regex.Match(output);
	    // Passes the inner text of the first error paragraph in the response to Pozastavit.
	    if (match.Success) Pozastavit(match.Groups[1].Value);

	    regex = new Regex(@"<br><strong>Aktuálny stav tvojich t-zones Kreditov: (\d+)</strong><br>", RegexOptions.None);
	    match = regex.Match(output);
	    // With no match the group value is an empty string.
	    String pocetCreditu = match.Groups[1].Value;
	    // The credit-shortage pause applies only when both the "not sent" and the "saved to
	    // archive" phrases appear.
	    if (output.IndexOf("<strong>Správa nebola odoslaná.</strong>") > -1 && output.IndexOf("<strong><br>Správa bola úspešne uložená do archívu</a>.</strong><br>") > -1)
	    {
		Pozastavit("Zpráva nebyla odeslána - nedostatek kreditů");
	    }

	    if (output.IndexOf("<strong>Tvoja správa bola úspešne odoslaná na telefónne číslo:</strong>") > -1)
	    {
		OnCastOdeslana();
		return true;
	    }

	    // Any response without the success phrase, including one that only triggered a pause
	    // above, ends here with false.
	    return false;
	}

	#endregion
    }
}
