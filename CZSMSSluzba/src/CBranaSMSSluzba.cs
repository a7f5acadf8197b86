/*
 * Sends one part of a text message through an HTTPS XML gateway, as a gateway type for the shared
 * core framework. The constructor registers a settings GUI for the type. Odesli then builds an XML
 * request from the outgoing part and the recipient, and posts it with the account credentials in
 * the query string. It reports the result through the base class's pause, part-sent and status
 * calls.
 */
using System;
using System.Text;
using System.Security;
using System.Xml;
using System.ComponentModel;
using core;

namespace CZSMSSluzba
{
    public class CBranaSMSSluzba : CWebovaBrana
    {
        private const String NAZEV = "SMS služba";
        private const String SERVER = "smsgateapi.sluzba.cz";
        public override int ID
        {
            get { return 11; }
        }

        public override bool MaLogin
        {
            get { return true; }
        }

        public override short MaxZnakuCelkem
        {
            get { return 459; }
        }

        public override short MaxZnakuOdeslanychNajednou { get { return 459; } }

        public override byte PocetZnakuBranaPrida1SMS
        {
            get { return 0; }
        }

        public override byte PocetZnakuBranaPridaViceSMS
        {
            get { return 7; }
        }

        public override int ZobrazMaxPocetZnakuVSMS
        {
            get { return 160; }
        }
        public override string Nazev
        {
            get { return NAZEV; }
        }

        public override bool JeVolna { get { return true; } }

        public override bool JeOmezenaVZemi
        {
            get { return true; }
        }

        public CBranaSMSSluzba(COperator op)
            : base(op)
        {
            _newUserURL = "http://sms.sluzba.cz/users/new?prov_user=74";
            // The type check keeps the settings GUI registered only once, however many instances
            // are created.
            if (!CustomSettings.Instance.Contains(typeof(CBranaSMSSluzba)))
                CustomSettings.Instance.Add(typeof(CBranaSMSSluzba), new CBranaSMSSluzbaGUI());
        }

        public override bool Odesli(BackgroundWorker bgw)
        {
            var agent = new CWeboveSluzby();
            agent.Protokol = "https://";
            agent.Server = SERVER;
            XmlDocument odpoved;
            var zprava = new StringBuilder();
            zprava.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            zprava.AppendLine("<outgoing_message>");
            zprava.AppendLine("<dr_request>0</dr_request>");
            // SecurityElement.Escape turns characters such as < and & into entities so the message
            // text cannot break the XML, e.g. "a<b" becomes "a&lt;b".
            zprava.AppendLine(String.Format("<text>{0}</text>", SecurityElement.Escape(OdesilanaCast)));
            zprava.AppendLine(String.Format("<recipient>{0}</recipient>", SecurityElement.Escape(_prijemce)));
            zprava.AppendLine("</outgoing_message>");
            // Credentials are percent-escaped for the query string, and a null login or password
            // is sent as an empty value.
            odpoved = agent.PostXMLDocument(
                String.Format(
                    "/apixml10/receiver?login={0}&password={1}&affiliate=74",
                    Uri.EscapeDataString(_login ?? String.Empty),
                    Uri.EscapeDataString(_pass ?? String.Empty)), zprava.ToString());
            // A root element named status carries an error message: the exact login-failure text
            // gets its own pause message, and any other text is quoted inside the pause message.
            if (odpoved.DocumentElement.Name == "status")
            {
                String message = odpoved.DocumentElement.SelectSingleNode("message").InnerText;
                if (message == "Chybne prihlaseni")
                {
                    Pozastavit("Špatné jméno nebo heslo do sms.sluzba.cz");
                }
                else
                {
                    Pozastavit(String.Format("sms.sluzba.cz: {0}. Zpráva byla pozastavena.", message));
                }
            }
            OnCastOdeslana();
            // Part count and remaining credit are read from the response and shown together as one
            // status line.
            var odesláno = odpoved.DocumentElement.SelectSingleNode("message/parts").InnerText;
            var kredit = odpoved.DocumentElement.SelectSingleNode("credit").InnerText;
            Status(UdalostTyp.Nic, String.Format("Stav SMS na sms.sluzba.cz: Odesláno {0}, Zbývající kredit {1}", odesláno, kredit));
            return true;
        }
    }
}
