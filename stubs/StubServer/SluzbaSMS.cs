/*
 * Stand-in for the SMS web service sms-posilac.example (not part of the program): SOAP 1.1 at
 * /SMSservice30.asmx with the operations the program's client SMSservice30 calls. Accounts come
 * from stubs/data/ucty.txt; groups, contacts, photos, credit and paid messages are kept per account
 * (StavUctu). Paid sending is billed: without credit it answers NedostatekKreditu, and nothing here
 * gives credit except PripisKredit, which only tests call. Replies to paid messages arrive through
 * POST /odpoved (the stand-in for the phone network). Registration is always refused.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Stubs
{
    public class SluzbaSMS
    {
        public const string SERVER = "sms-posilac.example";
        public const string SOUBOR_UCTU = "ucty.txt";
        private const string NS_T = "http://sms-posilac.example/SMSservice30";
        private const string NS_Z = "http://sms-posilac.zenrerel.cz/SMSservice30";
        private const string NS_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string NEPRIHLASEN = "Nejste přihlášen";

        /// <summary>Every gate the program has; the stand-ins serve all of them.</summary>
        private static readonly int[] VEREJNE_BRANY = { 1, 2, 6, 8, 11, 13, 14, 15 };

        private class Ucet
        {
            public string Login;
            public string Heslo;
            public string Tarif;
            public decimal Pausal;
            public decimal CenaSDorucenkou;
            public decimal CenaBezDorucenky;
            public string Soubor;
            public StavUctu Stav;
        }

        private readonly Dictionary<string, Ucet> _ucty = new Dictionary<string, Ucet>();
        private readonly string[] _odkazy;
        private readonly string _souborChyb;
        private readonly List<string> _chyboveZpravy = new List<string>();
        private readonly object _zamek = new object();

        public SluzbaSMS(string slozkaStubu, string slozkaDat)
        {
            foreach (string[] u in Radky(Path.Combine(slozkaStubu, SOUBOR_UCTU)))
            {
                Ucet ucet = new Ucet()
                {
                    Login = u[0], Heslo = u[1], Tarif = u[2], Pausal = Cislo(u[3]),
                    CenaSDorucenkou = Cislo(u[4]), CenaBezDorucenky = Cislo(u[5]),
                    Soubor = Path.Combine(slozkaDat, "sluzba-" + BezpecneJmeno(u[0]) + ".xml")
                };
                ucet.Stav = StavUctu.Nacti(ucet.Soubor);
                _ucty[ucet.Login] = ucet;
            }
            _odkazy = Radky(Path.Combine(slozkaStubu, "odkazy.txt")).SelectMany(r => r).ToArray();
            _souborChyb = Path.Combine(slozkaDat, "chybove-zpravy.txt");
            // The stub marks a message as delivered purely by how many times the client has asked,
            // whereas a real network reports delivery only once the phone has received the
            // message. With the default of 1, Dotazu starts at 0, so the first
            // DorucenkaPlaceneZpravy query fails the check 0 >= 1, raises Dotazu to 1 and answers
            // NEUSPESNE; the second query passes 1 >= 1 and answers DORUCENO, as does every query
            // after it.
            DotazuPredDorucenim = 1;
        }

        /// <summary>How many delivery queries of a message answer NEUSPESNE before DORUCENO.</summary>
        public int DotazuPredDorucenim { get; set; }

        /// <summary>Error reports received (ErrorMessage, ErrorMessageLogged).</summary>
        public IList<string> ChyboveZpravy
        {
            get { lock (_zamek) return _chyboveZpravy.ToArray(); }
        }

        public IEnumerable<string> Ucty()
        {
            return _ucty.Values.Select(u => u.Login + " / " + u.Heslo);
        }

        /// <summary>Gives the account credit. Only tests call this; the stub itself never does.</summary>
        public void PripisKredit(string login, decimal castka)
        {
            lock (_zamek)
            {
                _ucty[login].Stav.Kredit += castka;
                Uloz(_ucty[login]);
            }
        }

        /// <summary>Parts counted by IncStats for the account and gate.</summary>
        public int Statistika(string login, int branaID)
        {
            lock (_zamek)
                return _ucty[login].Stav.Statistiky.Where(s => s.BranaID == branaID).Sum(s => s.Pocet);
        }

        public HttpOdpoved Vyrid(HttpPozadavek p)
        {
            if (p.Metoda == "POST" && p.Cesta == "/odpoved")
                return PrijmiOdpoved(p);
            if (p.Metoda == "POST" && p.Cesta.Equals("/SMSservice30.asmx", StringComparison.OrdinalIgnoreCase))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(p.Text);
                XmlElement telo = Prvky(doc.DocumentElement).First(e => e.LocalName == "Body");
                XmlElement operace = Prvky(telo).First();
                lock (_zamek)
                    return Operace(operace.LocalName, operace);
            }
            return HttpOdpoved.Chyba(404, "Nenalezeno: " + p.Cesta);
        }

        #region SOAP operace

        private HttpOdpoved Operace(string op, XmlElement a)
        {
            Ucet u;
            _ucty.TryGetValue(Arg(a, "login") ?? "", out u);
            if (u != null && u.Heslo != Arg(a, "pass"))
                u = null;
            StavUctu s = u == null ? null : u.Stav;
            switch (op)
            {
                case "Login":
                    return Vysledek(op, u != null ? "Prihlasen" : "SpatneJmenoHeslo");
                case "GetTicket":
                    return Vysledek(op, u != null ? Guid.NewGuid().ToString("N") : null);
                case "GetPublicGates":
                    return Vysledek(op, string.Concat(VEREJNE_BRANY.Select(b => "<int>" + b + "</int>")));
                case "DejOdkazy":
                    return Vysledek(op, string.Format("<Levy>{0}{1}</Levy><Pravy>{2}{3}</Pravy>",
                        E("Text", _odkazy[0]), E("Url", _odkazy[1]), E("Text", _odkazy[2]), E("Url", _odkazy[3])));
                case "ErrorMessage":
                case "ErrorMessageLogged":
                    string zprava = string.Format("{0:s} {1} ({2}, verze {3}): {4}\n{5}", DateTime.Now, op,
                        Arg(a, "login") ?? "anonymní", Arg(a, "baseUIver"), Arg(a, "popis"), Arg(a, "stack"));
                    _chyboveZpravy.Add(zprava);
                    File.AppendAllText(_souborChyb, zprava + "\n\n");
                    return Vysledek(op, "true");
                case "GetRegistrationResult":
                case "GetRegistrationResultMobile":
                case "RequestRegistration":
                    return Fault("Registrace odmítnuta: licenční server nevydává licence.");
                case "InsertContactGroup":
                    if (u == null)
                        return Vysledek(op, "-1");
                    XmlElement g = Prvek(a, "group");
                    if (string.IsNullOrEmpty(Arg(g, "Nazev")))
                        return Vysledek(op, "-2");
                    Skupina nova = new Skupina() { ID = ++s.PosledniID, Nazev = Arg(g, "Nazev"), IconIndex = Int(Arg(g, "IconIndex")) };
                    s.Skupiny.Add(nova);
                    Uloz(u);
                    return Vysledek(op, nova.ID.ToString());
                case "InsertContacts":
                case "UpdateContacts":
                    return UlozKontakty(op, u, a);
                case "PosliPlacenouSDorucenkou":
                case "PosliPlacenouBezDorucenky":
                    return PosliPlacenou(op, u, a);
                case "DorucenkaPlaceneZpravy":
                    if (u == null)
                        return Vysledek(op, "NEPRIHLASEN");
                    Zprava z = s.Zpravy.FirstOrDefault(m => m.ID == Arg(a, "id"));
                    if (z == null)
                        return Vysledek(op, "CHYBA");
                    if (z.Dotazu >= DotazuPredDorucenim)
                        return Vysledek(op, "DORUCENO");
                    z.Dotazu++;
                    Uloz(u);
                    return Vysledek(op, "NEUSPESNE");
                case "IncStats":
                    if (u != null)
                    {
                        int brana = Int(Arg(a, "branaID"));
                        Statistika st = s.Statistiky.FirstOrDefault(x => x.BranaID == brana);
                        if (st == null)
                            s.Statistiky.Add(st = new Statistika() { BranaID = brana });
                        st.Pocet += Int(Arg(a, "pocet"));
                        Uloz(u);
                    }
                    return Vysledek(op, null);
                case "UpdateFoto":
                    return Vysledek(op, u == null ? NEPRIHLASEN : UlozFoto(u, Int(Arg(a, "id")), Arg(a, "fotoBase64")));
                case "PosliEmail":
                    return Vysledek(op, u != null && (Arg(a, "prijemce") ?? "").Contains("@") ? "true" : "false");
            }
            if (u == null)
                return Fault(NEPRIHLASEN);
            return OperaceUctu(op, u, a);
        }

        /// <summary>Operations that answer a wrong login with a fault (the client's fallback).</summary>
        private HttpOdpoved OperaceUctu(string op, Ucet u, XmlElement a)
        {
            StavUctu s = u.Stav;
            int id = Int(Arg(a, "id"));
            switch (op)
            {
                case "LoadCGroupList":
                    return Vysledek(op, string.Concat(s.Skupiny.Select(g => "<ContactGroup>" + Z("ID", g.ID) + Z("Nazev", g.Nazev) + Z("IconIndex", g.IconIndex) + "</ContactGroup>")));
                case "EditContactGroup":
                    XmlElement e = Prvek(a, "group");
                    Skupina skupina = s.Skupiny.FirstOrDefault(g => g.ID == Int(Arg(e, "ID")));
                    if (skupina == null || string.IsNullOrEmpty(Arg(e, "Nazev")))
                        return Vysledek(op, "false");
                    skupina.Nazev = Arg(e, "Nazev");
                    skupina.IconIndex = Int(Arg(e, "IconIndex"));
                    Uloz(u);
                    return Vysledek(op, "true");
                case "DeleteContactGroup":
                case "DeleteContactWithGroup":
                    int noveID = Int(Arg(a, "newID"));
                    if (!s.Skupiny.Any(g => g.ID == id) || (op == "DeleteContactGroup" && noveID != 0 && !s.Skupiny.Any(g => g.ID == noveID && noveID != id)))
                        return Vysledek(op, "false");
                    s.Skupiny.RemoveAll(g => g.ID == id);
                    if (op == "DeleteContactGroup")
                        s.Kontakty.Where(k => k.SkupinaID == id).ToList().ForEach(k => k.SkupinaID = noveID);
                    else
                        s.Kontakty.RemoveAll(k => k.SkupinaID == id);
                    Uloz(u);
                    return Vysledek(op, "true");
                case "LoadCList":
                    return Vysledek(op, string.Concat(s.Kontakty.Select(k => KontaktXml(k, 0, false))));
                case "DeleteContacts":
                    HashSet<int> ids = new HashSet<int>(Prvky(Prvek(a, "contactIDs")).Select(i => Int(i.InnerText)));
                    s.Kontakty.RemoveAll(k => ids.Contains(k.ID));
                    Uloz(u);
                    return Vysledek(op, "true");
                case "DejFoto":
                    Kontakt kontakt = s.Kontakty.FirstOrDefault(k => k.ID == id);
                    if (kontakt == null)
                        return Fault("Kontakt " + id + " neexistuje.");
                    return Vysledek(op, kontakt.Foto ?? "");
                case "GetKredit":
                    return Vysledek(op, s.Kredit.ToString(CultureInfo.InvariantCulture));
                case "InformaceOTarifu":
                    return Vysledek(op, Z("Nazev", u.Tarif) + Z("Pausal", u.Pausal) + Z("CenaSMSSDorucenkou", u.CenaSDorucenkou) + Z("CenaSMSBezDorucenky", u.CenaBezDorucenky));
                case "DejOdpovedi":
                    HashSet<string> zpravy = new HashSet<string>(Prvky(Prvek(a, "smsID")).Select(i => i.InnerText));
                    return Vysledek(op, string.Concat(s.Zpravy.Where(m => zpravy.Contains(m.ID)).SelectMany(m => m.Odpovedi.Select(o =>
                        "<OdpovedNaZpravu>" + Z("ID", o.ID) + Z("ZpravaID", m.ID) + Z("Text", o.Text) + Z("Odesilatel", o.Odesilatel)
                        + Z("DatumOdeslani", o.Datum.ToString("s")) + "</OdpovedNaZpravu>"))));
            }
            return Fault("Neznámá operace " + op);
        }

        /// <summary>
        /// InsertContacts gives each contact a new ID; UpdateContacts stores the fields of known IDs.
        /// Each contact goes back with the HashCode it came with and OperaceOK.
        /// </summary>
        private HttpOdpoved UlozKontakty(string op, Ucet u, XmlElement a)
        {
            StringBuilder vysledek = new StringBuilder();
            foreach (XmlElement e in Prvky(Prvek(a, "contacts")))
            {
                Kontakt k = new Kontakt()
                {
                    ID = Int(Arg(e, "ID")), Jmeno = Arg(e, "Jmeno"), Prijmeni = Arg(e, "Prijmeni"), Prezdivka = Arg(e, "Prezdivka"),
                    Cislo = Arg(e, "Cislo"), Email = Arg(e, "Email"), ICQ = Arg(e, "ICQ"), Skype = Arg(e, "Skype"), XChat = Arg(e, "XChat"),
                    BranaID = Int(Arg(e, "BranaID")), SkupinaID = Int(Arg(e, "SkupinaID"))
                };
                bool ok = false;
                if (u != null && op == "InsertContacts")
                {
                    k.ID = ++u.Stav.PosledniID;
                    u.Stav.Kontakty.Add(k);
                    ok = true;
                }
                else if (u != null)
                {
                    int i = u.Stav.Kontakty.FindIndex(x => x.ID == k.ID);
                    ok = i >= 0;
                    if (ok)
                    {
                        k.Foto = u.Stav.Kontakty[i].Foto;
                        u.Stav.Kontakty[i] = k;
                    }
                }
                vysledek.Append(KontaktXml(k, Int(Arg(e, "HashCode")), ok));
            }
            if (u != null)
                Uloz(u);
            return Vysledek(op, u == null ? NEPRIHLASEN : "", "<contacts>" + vysledek + "</contacts>");
        }

        private string UlozFoto(Ucet u, int id, string foto)
        {
            Kontakt k = u.Stav.Kontakty.FirstOrDefault(x => x.ID == id);
            if (k == null)
                return "Kontakt " + id + " neexistuje.";
            try
            {
                Convert.FromBase64String(foto ?? "");
            }
            catch (FormatException)
            {
                return "Fotografie není v kódování base64.";
            }
            k.Foto = string.IsNullOrEmpty(foto) ? null : foto;
            Uloz(u);
            return "";
        }

        /// <summary>
        /// A paid message costs the tariff's price per SMS (with receipt one SMS per call; without
        /// receipt the text is counted in SMS of 160, or 153 when it is longer). Without enough
        /// credit nothing is sent.
        /// </summary>
        private HttpOdpoved PosliPlacenou(string op, Ucet u, XmlElement a)
        {
            if (u == null)
                return Vysledek(op, E("Stav", "Neprihlasen"));
            bool sDorucenkou = op == "PosliPlacenouSDorucenkou";
            string text = Arg(a, "zprava") ?? "";
            string prijemce = Arg(a, "prijemce") ?? "";
            if (text.Length == 0 || prijemce.Length == 0 || !prijemce.All(char.IsDigit))
                return Vysledek(op, E("Stav", "Chyba"));
            int pocetSMS = sDorucenkou || text.Length <= 160 ? 1 : (text.Length + 152) / 153;
            decimal cena = pocetSMS * (sDorucenkou ? u.CenaSDorucenkou : u.CenaBezDorucenky);
            if (u.Stav.Kredit < cena)
                return Vysledek(op, E("Stav", "NedostatekKreditu"));
            Zprava z = new Zprava()
            {
                ID = "SMS-" + Guid.NewGuid().ToString("N").Substring(0, 12), Prijemce = prijemce, Text = text,
                SDorucenkou = sDorucenkou, Cena = cena, Odeslano = DateTime.Now
            };
            u.Stav.Kredit -= cena;
            u.Stav.Zpravy.Add(z);
            Uloz(u);
            return Vysledek(op, E("Stav", "Odeslano") + E("ID", z.ID));
        }

        #endregion

        /// <summary>
        /// POST /odpoved with id (of a paid message), text and optionally odesilatel (default: the
        /// message's recipient in international form), as form fields or in the query.
        /// </summary>
        private HttpOdpoved PrijmiOdpoved(HttpPozadavek p)
        {
            NameValueCollection f = p.Formular();
            NameValueCollection q = p.Parametry();
            string id = f["id"] ?? q["id"], text = f["text"] ?? q["text"], odesilatel = f["odesilatel"] ?? q["odesilatel"];
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(text))
                return HttpOdpoved.Chyba(400, "Chybí id nebo text.");
            lock (_zamek)
            {
                foreach (Ucet u in _ucty.Values)
                {
                    Zprava z = u.Stav.Zpravy.FirstOrDefault(m => m.ID == id);
                    if (z == null)
                        continue;
                    if (string.IsNullOrEmpty(odesilatel))
                        odesilatel = z.Prijemce.StartsWith("00") ? "+" + z.Prijemce.Substring(2) : z.Prijemce.Length == 9 ? "+420" + z.Prijemce : "+" + z.Prijemce;
                    Odpoved o = new Odpoved() { ID = "R-" + Guid.NewGuid().ToString("N").Substring(0, 12), Odesilatel = odesilatel, Text = text, Datum = DateTime.Now };
                    z.Odpovedi.Add(o);
                    Uloz(u);
                    return HttpOdpoved.Text(o.ID + "\n", "text/plain; charset=utf-8");
                }
            }
            return HttpOdpoved.Chyba(404, "Zpráva " + id + " neexistuje.");
        }

        #region XML

        private static HttpOdpoved Vysledek(string op, string vysledek, string dalsi = "")
        {
            string telo = vysledek == null ? "" : string.Format("<{0}Result>{1}</{0}Result>", op, vysledek);
            return Obalka(string.Format("<{0}Response xmlns=\"{1}\" xmlns:z=\"{2}\">{3}{4}</{0}Response>", op, NS_T, NS_Z, telo, dalsi), 200);
        }

        private static HttpOdpoved Fault(string text)
        {
            return Obalka("<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(text) + "</faultstring><detail /></soap:Fault>", 500);
        }

        private static HttpOdpoved Obalka(string telo, int kod)
        {
            HttpOdpoved o = HttpOdpoved.Text("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + NS_SOAP
                + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>"
                + telo + "</soap:Body></soap:Envelope>", "text/xml; charset=utf-8");
            o.Kod = kod;
            return o;
        }

        private static string KontaktXml(Kontakt k, int hashCode, bool ok)
        {
            byte[] foto = k.Foto == null ? new byte[0] : Convert.FromBase64String(k.Foto);
            string hash = null;
            if (k.Foto != null)
                using (SHA1 sha = SHA1.Create())
                    hash = BitConverter.ToString(sha.ComputeHash(foto));
            return "<Contact>" + Z("ID", k.ID) + Z("Jmeno", k.Jmeno) + Z("Prijmeni", k.Prijmeni) + Z("Prezdivka", k.Prezdivka)
                + Z("Cislo", k.Cislo) + Z("Email", k.Email) + Z("ICQ", k.ICQ) + Z("Skype", k.Skype) + Z("XChat", k.XChat)
                + Z("BranaID", k.BranaID) + Z("SkupinaID", k.SkupinaID) + Z("FotoVelikost", foto.Length) + Z("FotoHash", hash)
                + Z("HashCode", hashCode) + Z("OperaceOK", ok) + "</Contact>";
        }

        /// <summary>An element in the service's namespace T (null is left out).</summary>
        private static string E(string nazev, string hodnota)
        {
            return hodnota == null ? "" : string.Format("<{0}>{1}</{0}>", nazev, SecurityElement.Escape(hodnota));
        }

        /// <summary>A field of the types in namespace Z (Contact, ContactGroup, Tarif, OdpovedNaZpravu).</summary>
        private static string Z(string nazev, object hodnota)
        {
            if (hodnota == null)
                return "";
            string text = hodnota is bool ? ((bool)hodnota ? "true" : "false") : Convert.ToString(hodnota, CultureInfo.InvariantCulture);
            return string.Format("<z:{0}>{1}</z:{0}>", nazev, SecurityElement.Escape(text));
        }

        private static IEnumerable<XmlElement> Prvky(XmlElement e)
        {
            return e == null ? Enumerable.Empty<XmlElement>() : e.ChildNodes.OfType<XmlElement>();
        }

        private static XmlElement Prvek(XmlElement e, string nazev)
        {
            return Prvky(e).FirstOrDefault(x => x.LocalName == nazev);
        }

        /// <summary>Text of a child element; null when the element is missing.</summary>
        private static string Arg(XmlElement e, string nazev)
        {
            XmlElement x = Prvek(e, nazev);
            return x == null ? null : x.InnerText;
        }

        #endregion

        private void Uloz(Ucet u)
        {
            u.Stav.Uloz(u.Soubor);
        }

        private static int Int(string text)
        {
            int i;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : 0;
        }

        private static decimal Cislo(string text)
        {
            return decimal.Parse(text, CultureInfo.InvariantCulture);
        }

        internal static string BezpecneJmeno(string login)
        {
            return new string(login.Select(c => char.IsLetterOrDigit(c) || c == '.' || c == '@' || c == '-' ? c : '_').ToArray());
        }

        /// <summary>Data file lines split on ';', without blank lines and # comments.</summary>
        internal static IEnumerable<string[]> Radky(string soubor)
        {
            return File.ReadAllLines(soubor, Encoding.UTF8).Where(r => r.Trim().Length > 0 && !r.StartsWith("#"))
                .Select(r => r.Split(';').Select(c => c.Trim()).ToArray()).ToList();
        }
    }
}
