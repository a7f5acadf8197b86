/*
 * Stand-in for the operators' web sites the gateways drive like a browser (not part of the
 * program): park.vodafone.cz (Vodafone park), samoobsluha2.vodafone.cz (Můj Vodafone),
 * www.t-mobile.sk (T-Zones) and the XML interface smsgateapi.sluzba.cz (SMS služba). Each follows
 * its gateway's request sequence with a session cookie, checks the login against
 * stubs/data/ucty-operatoru.txt, records every sent text (Odeslane, and odeslane-sms.txt in the
 * data folder) and answers the success, wrong-password and error pages the gateway looks for.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Security;
using System.Text.RegularExpressions;
using System.Xml;

namespace Stubs
{
    /// <summary>A text an operator site took for sending.</summary>
    public class OdeslanaSMS
    {
        public string Server;
        public string Login;
        public string Prijemce;
        public string Text;
    }

    public class WeboveStranky
    {
        private const string PARK = "park.vodafone.cz";
        private const string MUJ_VODAFONE = "samoobsluha2.vodafone.cz";
        private const string T_MOBILE = "www.t-mobile.sk";
        private const string SMS_SLUZBA = "smsgateapi.sluzba.cz";
        private const string COOKIE = "SID";

        private class UcetOperatora
        {
            public string Server;
            public string Login;
            public string Heslo;
            public int Kredit;
        }

        /// <summary>One browser session on one site (cookie SID).</summary>
        private class Relace
        {
            public string Server;
            public UcetOperatora Ucet;
            public string Prijemce;
            public string Text;
        }

        private readonly List<UcetOperatora> _ucty;
        private readonly Dictionary<string, Relace> _relace = new Dictionary<string, Relace>();
        private readonly List<OdeslanaSMS> _odeslane = new List<OdeslanaSMS>();
        private readonly string _souborOdeslanych;
        private readonly object _zamek = new object();

        public WeboveStranky(string slozkaStubu, string slozkaDat)
        {
            _ucty = SluzbaSMS.Radky(Path.Combine(slozkaStubu, "ucty-operatoru.txt")).Select(u => new UcetOperatora()
            {
                Server = u[0], Login = u[1], Heslo = u[2], Kredit = u.Length > 3 ? int.Parse(u[3]) : 0
            }).ToList();
            _souborOdeslanych = Path.Combine(slozkaDat, "odeslane-sms.txt");
        }

        public IList<OdeslanaSMS> Odeslane
        {
            get { lock (_zamek) return _odeslane.ToArray(); }
        }

        public bool Obsluhuje(string server)
        {
            return server == PARK || server == MUJ_VODAFONE || server == T_MOBILE || server == SMS_SLUZBA;
        }

        public HttpOdpoved Vyrid(HttpPozadavek p)
        {
            lock (_zamek)
            {
                if (p.Host == SMS_SLUZBA)
                    return SmsSluzba(p);
                string sid = p.Cookie(COOKIE);
                Relace r;
                // Sessions in this stub never expire. A request starts a fresh, logged-out session
                // only when the SID cookie is missing, unknown, or belongs to another host. A real
                // site also drops a session after a period without requests, so the expired-login
                // and not-logged-in pages here appear only when the cookie is lost.
                bool nova = sid == null || !_relace.TryGetValue(sid, out r) || r.Server != p.Host;
                if (nova)
                {
                    sid = Guid.NewGuid().ToString("N");
                    r = new Relace() { Server = p.Host };
                    _relace[sid] = r;
                }
                else
                    r = _relace[sid];
                HttpOdpoved o = p.Host == PARK ? Park(p, r) : p.Host == MUJ_VODAFONE ? MujVodafone(p, r) : TMobile(p, r);
                if (nova)
                    o.Hlavicka("Set-Cookie", COOKIE + "=" + sid + "; Path=/");
                return o;
            }
        }

        #region park.vodafone.cz

        private HttpOdpoved Park(HttpPozadavek p, Relace r)
        {
            NameValueCollection f = p.Formular();
            switch (p.Cesta)
            {
                case "/":
                    return Stranka("Vodafone park", "<form action=\"login\" method=\"post\">E-mail <input name=\"email\"/> Heslo <input name=\"password\" type=\"password\"/></form>");
                case "/login":
                    r.Ucet = Prihlas(p.Host, f["email"], f["password"]);
                    if (r.Ucet == null)
                        return Stranka("Vodafone park", "<p class=\"chyba\">Zadaný e-mail nebo heslo nejsou platné. Prosím zkuste to znovu ;-)</p>");
                    return Presmeruj("/home");
                case "/home":
                    if (r.Ucet == null)
                        return Presmeruj("/");
                    return Stranka("Vodafone park", "<p>Přihlášen: " + Html(r.Ucet.Login) + "</p>\n"
                        + "<a href=\"brana\" title=\"Brána\">Brána</a>\n"
                        + "<form id=\"form3\"><input name=\"recipients:recipientInput\"/><textarea name=\"text\"></textarea>\n"
                        + "<input type=\"submit\" name=\"sendButton\" id=\"sendButton7\" value=\"Odeslat\"/></form>\n"
                        + "<script>var wcall=wicketSubmitFormById('form3', '?wicket:interface=:1:smsForm::IActivePageBehaviorListener:0:&amp;wicket:ignoreIfNotActive=true', 'sendButton' ,function() { ;Wicket.hideIncrementally('x');}</script>");
                case "/brana":
                    string vysledek;
                    if (r.Ucet == null)
                        vysledek = "Platnost přihlášení vypršela.";
                    else if (!PlatneCislo(f["recipients:recipientInput"]) || string.IsNullOrEmpty(f["text"]))
                        vysledek = "Zadejte platné číslo příjemce a text zprávy.";
                    else
                    {
                        Zaznamenej(r.Ucet, f["recipients:recipientInput"], f["text"]);
                        vysledek = "Zpráva byla úspěšně odeslána";
                    }
                    return HttpOdpoved.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?><ajax-response><component id=\"feedback\"><![CDATA[<span>"
                        + vysledek + "</span>]]></component></ajax-response>", "text/xml; charset=utf-8");
            }
            return Nenalezeno(p);
        }

        #endregion

        #region samoobsluha2.vodafone.cz

        private HttpOdpoved MujVodafone(HttpPozadavek p, Relace r)
        {
            NameValueCollection f = p.Formular();
            switch (p.Cesta)
            {
                case "/":
                    return Stranka("Můj Vodafone", "<form action=\"/login.php\" method=\"post\">Číslo <input name=\"msisdn\"/> Heslo <input name=\"passwd\" type=\"password\"/></form>");
                case "/login.php":
                    r.Ucet = Prihlas(p.Host, f["msisdn"], f["passwd"]);
                    if (r.Ucet == null)
                        return Stranka("Můj Vodafone", "<p>Zadali jste špatné telefonní číslo nebo heslo. Zkuste to prosím znovu.</p>");
                    return Stranka("Můj Vodafone", "<p>Vítejte, " + Html(r.Ucet.Login) + ".</p><a href=\"/smsgw_composer.php\">Poslat SMS</a>");
                case "/smsgw_composer.php":
                    if (r.Ucet == null)
                        return Stranka("Můj Vodafone", "<div class=\"warningbox\">Nejste přihlášen.</div>");
                    if (p.Metoda == "GET")
                        return Stranka("SMS", "<form method=\"post\">Příjemce <input name=\"receiver\"/> <textarea name=\"message\"></textarea></form>");
                    if (f["pushed_button[add_msisdn]"] != null)
                    {
                        if (!PlatneCislo(f["receiver"]))
                            return Stranka("SMS", "<div class=\"warningbox\">Neplatné telefonní číslo.</div>");
                        r.Prijemce = f["receiver"];
                        return Stranka("SMS", "<p>Příjemci: " + Html(r.Prijemce) + "</p>");
                    }
                    if (f["pushed_button[preview]"] != null)
                    {
                        r.Text = f["message"];
                        return Stranka("SMS", "<p>Náhled: " + Html(r.Text) + "</p><p>Odeslat zprávu?</p>");
                    }
                    if (f["pushed_button[send]"] != null && r.Prijemce != null && !string.IsNullOrEmpty(r.Text))
                    {
                        Zaznamenej(r.Ucet, r.Prijemce, r.Text);
                        r.Prijemce = r.Text = null;
                        return Stranka("SMS", "<p>Šlo to jako po másle - vaše zpráva byla úspěšně odeslána.</p>");
                    }
                    return Stranka("SMS", "<div class=\"warningbox\">Zadejte příjemce a text zprávy.</div>");
            }
            return Nenalezeno(p);
        }

        #endregion

        #region www.t-mobile.sk

        private HttpOdpoved TMobile(HttpPozadavek p, Relace r)
        {
            NameValueCollection f = p.Formular();
            switch (p.Cesta)
            {
                case "/sk/!pages.get":
                    return Stranka("T-Mobile", "<form action=\"/sk/!pages.LogIn\" method=\"post\">Meno <input name=\"name\"/> Heslo <input name=\"passwd\" type=\"password\"/></form>");
                case "/sk/!pages.LogIn":
                    r.Ucet = Prihlas(p.Host, f["name"], f["passwd"]);
                    if (r.Ucet == null)
                        return Stranka("T-Mobile", "<p class=\"chyba\">Nesprávne meno alebo heslo!</p>");
                    return Stranka("T-Mobile", "<p>Prihlásený: " + Html(r.Ucet.Login) + "</p>");
                case "/sk/!sms_web.send_sms2":
                    if (r.Ucet == null)
                        return Stranka("T-Zones", "<p class=\"error\">Nie ste prihlásený.</p>");
                    if (!PlatneCislo(f["ADDR"]) || string.IsNullOrEmpty(f["MSG_TEXT"]))
                        return Stranka("T-Zones", "<p class=\"error\">Zadajte platné telefónne číslo a text správy.</p>");
                    Zaznamenej(r.Ucet, f["ADDR"], f["MSG_TEXT"]);
                    return Stranka("T-Zones", "<p><strong>Tvoja správa bola úspešne odoslaná na telefónne číslo:</strong> " + Html(f["ADDR"]) + "<br></p>");
            }
            return Nenalezeno(p);
        }

        #endregion

        #region smsgateapi.sluzba.cz

        /// <summary>
        /// One XML request per message; each SMS (160 characters, 153 in a longer text) takes one
        /// from the account's credit.
        /// </summary>
        private HttpOdpoved SmsSluzba(HttpPozadavek p)
        {
            if (p.Cesta != "/apixml10/receiver" || p.Metoda != "POST")
                return Nenalezeno(p);
            NameValueCollection q = p.Parametry();
            UcetOperatora ucet = Prihlas(p.Host, q["login"], q["password"]);
            if (ucet == null)
                return StavSluzby("Chybne prihlaseni");
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(p.Text);
            }
            catch (XmlException)
            {
                return StavSluzby("Chybny format pozadavku");
            }
            XmlNode text = doc.SelectSingleNode("/outgoing_message/text");
            XmlNode prijemce = doc.SelectSingleNode("/outgoing_message/recipient");
            if (text == null || prijemce == null || text.InnerText.Length == 0 || !PlatneCislo(prijemce.InnerText))
                return StavSluzby("Chybny prijemce nebo text");
            int casti = text.InnerText.Length <= 160 ? 1 : (text.InnerText.Length + 152) / 153;
            if (ucet.Kredit < casti)
                return StavSluzby("Nedostatecny kredit");
            ucet.Kredit -= casti;
            Zaznamenej(ucet, prijemce.InnerText, text.InnerText);
            return HttpOdpoved.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<odpoved>\n<message><parts>" + casti
                + "</parts></message>\n<credit>" + ucet.Kredit + "</credit>\n</odpoved>\n", "text/xml; charset=utf-8");
        }

        private static HttpOdpoved StavSluzby(string zprava)
        {
            return HttpOdpoved.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<status>\n<message>" + SecurityElement.Escape(zprava)
                + "</message>\n</status>\n", "text/xml; charset=utf-8");
        }

        #endregion

        private UcetOperatora Prihlas(string server, string login, string heslo)
        {
            return _ucty.FirstOrDefault(u => u.Server == server && u.Login == login && u.Heslo == heslo);
        }

        private void Zaznamenej(UcetOperatora ucet, string prijemce, string text)
        {
            _odeslane.Add(new OdeslanaSMS() { Server = ucet.Server, Login = ucet.Login, Prijemce = prijemce, Text = text });
            File.AppendAllText(_souborOdeslanych, string.Format("{0:s} {1} {2} -> {3}: {4}\n", DateTime.Now, ucet.Server, ucet.Login, prijemce, text));
        }

        /// <summary>The national number the gateways send: nine digits.</summary>
        private static bool PlatneCislo(string cislo)
        {
            return cislo != null && Regex.IsMatch(cislo, "\\A\\d{9}\\z");
        }

        private static HttpOdpoved Stranka(string titulek, string obsah)
        {
            return HttpOdpoved.Html("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + Html(titulek) + "</title></head><body>\n" + obsah + "\n</body></html>\n");
        }

        private static HttpOdpoved Presmeruj(string kam)
        {
            HttpOdpoved o = HttpOdpoved.Html("");
            o.Kod = 302;
            return o.Hlavicka("Location", kam);
        }

        private static HttpOdpoved Nenalezeno(HttpPozadavek p)
        {
            return HttpOdpoved.Chyba(404, "Nenalezeno: " + p.Metoda + " " + p.Cesta);
        }

        private static string Html(string text)
        {
            return System.Web.HttpUtility.HtmlEncode(text);
        }
    }
}
