/*
 * Enumerations and delegates of the user interface: message and contact states, the message-list
 * filter, the messenger actions and the events of messages and of a second program launch.
 */
using System.ComponentModel;

namespace baseUI
{
	/// <summary>
	/// Stav zprávy. The numbers are stored in saved messages (*.sms) and must not change.
	/// </summary>
	public enum StavSMS
	{
		OdesilaSe = 0,
		Pozastaveno = 1,
		Odeslano = 2,
		Doruceno = 3,
		OdstranujeSe = 4
	}

	/// <summary>
	/// Které zprávy seznam zobrazuje.
	/// </summary>
	public enum ZobrazitSMS
	{
		[Description("Všechny zprávy")]
		Vse,
		[Description("Odeslané")]
		Odeslane,
		[Description("Doručené")]
		Dorucene,
		[Description("Pozastavené a odesílané")]
		PozastaveneIOdesilane
	}

	/// <summary>
	/// Stav kontaktu vůči serveru nebo Outlooku.
	/// </summary>
	public enum StavKontaktu
	{
		Aktualni,
		Vytvoren,
		Zmenen,
		Smazan
	}

	/// <summary>
	/// Kde je kontakt uložen.
	/// </summary>
	public enum TypKontaktu
	{
		Native,
		Outlook
	}

	/// <summary>
	/// Akce ICQ; the names are stored in the user settings.
	/// </summary>
	public enum ICQAkce
	{
		[Description("Poslat zprávu")]
		Message,
		[Description("Zobrazit informace")]
		ShowInfo,
		[Description("Přidat do kontaktů")]
		AddContact,
		[Description("Spustit ICQ2GO")]
		RunICQ2GO
	}

	/// <summary>
	/// Akce Skype; the names are the commands of a skype: address.
	/// </summary>
	public enum SkypeAkce
	{
		[Description("Zavolat")]
		call,
		[Description("Chat")]
		chat,
		[Description("Přidat do kontaktů")]
		add,
		[Description("Poslat soubor")]
		sendfile,
		[Description("Zobrazit profil")]
		userinfo
	}

	/// <summary>Položka seznamu se změnila a má se překreslit.</summary>
	public delegate void ItemChangedEventHandler(object item);

	/// <summary>Událost jedné zprávy.</summary>
	public delegate void SMSEventHandler(CSMS sms);

	/// <summary>Druhé spuštění programu předalo své parametry.</summary>
	public delegate void EventSignalledHandler(string[] args);
}
