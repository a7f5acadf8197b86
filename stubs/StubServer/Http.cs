/*
 * Stand-in servers (not part of the program): one HTTP request and one response as the stub's
 * proxy reads and writes them, with the form, query and cookie parsing the stand-in sites need.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;

namespace Stubs
{
    /// <summary>
    /// A request as it reached the proxy: an absolute-form request (plain http), or an origin-form
    /// one inside a CONNECT tunnel (https; the host is the tunnel's).
    /// </summary>
    public class HttpPozadavek
    {
        public string Metoda;
        public string Host;
        public string Cesta;
        public string Dotaz = "";
        public bool Https;
        public string Verze;
        public Dictionary<string, string> Hlavicky = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Telo = new byte[0];

        public string Text
        {
            get { return Encoding.UTF8.GetString(Telo); }
        }

        public string Hlavicka(string nazev)
        {
            string hodnota;
            return Hlavicky.TryGetValue(nazev, out hodnota) ? hodnota : null;
        }

        /// <summary>
        /// Form fields of the body (application/x-www-form-urlencoded). A leading '?' is dropped,
        /// a repeated key keeps its first value.
        /// </summary>
        public NameValueCollection Formular()
        {
            return Rozloz(Text.TrimStart('?'));
        }

        public NameValueCollection Parametry()
        {
            return Rozloz(Dotaz);
        }

        public string Cookie(string nazev)
        {
            string cookies = Hlavicka("Cookie");
            if (cookies == null)
                return null;
            foreach (string cast in cookies.Split(';'))
            {
                string[] nv = cast.Trim().Split(new[] { '=' }, 2);
                if (nv.Length == 2 && nv[0] == nazev)
                    return nv[1];
            }
            return null;
        }

        public bool ZavritSpojeni
        {
            get
            {
                // An HTTP/1.0 request closes the connection here even when it sends Connection:
                // keep-alive, which HTTP/1.0 clients may use to keep it open.
                return Verze == "HTTP/1.0"
                    || string.Equals(Hlavicka("Connection"), "close", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Hlavicka("Proxy-Connection"), "close", StringComparison.OrdinalIgnoreCase);
            }
        }

        private static NameValueCollection Rozloz(string text)
        {
            NameValueCollection pole = new NameValueCollection();
            foreach (string cast in text.Split('&'))
            {
                if (cast.Length == 0)
                    continue;
                string[] nv = cast.Split(new[] { '=' }, 2);
                string klic = HttpUtility.UrlDecode(nv[0]);
                if (pole[klic] == null)
                    pole[klic] = nv.Length > 1 ? HttpUtility.UrlDecode(nv[1]) : "";
            }
            return pole;
        }

        /// <summary>
        /// Reads one request head and body; null when the client closed the connection.
        /// </summary>
        public static HttpPozadavek Cti(Stream stream, string tunel)
        {
            string hlava = CtiHlavu(stream);
            if (hlava == null)
                return null;
            string[] radky = hlava.Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] prvni = radky[0].Split(' ');
            if (prvni.Length != 3)
                throw new InvalidDataException("Chybný požadavek: " + radky[0]);

            HttpPozadavek p = new HttpPozadavek();
            p.Metoda = prvni[0];
            p.Verze = prvni[2];
            for (int i = 1; i < radky.Length; i++)
            {
                int dvojtecka = radky[i].IndexOf(':');
                if (dvojtecka > 0)
                    p.Hlavicky[radky[i].Substring(0, dvojtecka).Trim()] = radky[i].Substring(dvojtecka + 1).Trim();
            }

            string cil = prvni[1];
            if (p.Metoda == "CONNECT")
            {
                p.Host = cil.Split(':')[0];
                p.Cesta = cil;
            }
            else
            {
                if (cil.StartsWith("http://") || cil.StartsWith("https://"))
                {
                    Uri uri = new Uri(cil);
                    p.Host = uri.Host;
                    p.Https = uri.Scheme == "https";
                    cil = uri.PathAndQuery;
                }
                else
                {
                    p.Host = tunel ?? (p.Hlavicka("Host") ?? "").Split(':')[0];
                    p.Https = tunel != null;
                }
                int otaznik = cil.IndexOf('?');
                p.Cesta = otaznik < 0 ? cil : cil.Substring(0, otaznik);
                p.Dotaz = otaznik < 0 ? "" : cil.Substring(otaznik + 1);
            }

            int delka;
            // Only Content-Length sizes the body. A chunked body, which HTTP/1.1 allows, is not
            // read here, so its bytes stay in the stream and are taken as the next request's head.
            if (int.TryParse(p.Hlavicka("Content-Length"), out delka) && delka > 0)
            {
                p.Telo = new byte[delka];
                int precteno = 0;
                while (precteno < delka)
                {
                    int n = stream.Read(p.Telo, precteno, delka - precteno);
                    if (n <= 0)
                        throw new EndOfStreamException();
                    precteno += n;
                }
            }
            return p;
        }

        /// <summary>
        /// Byte by byte up to the blank line, so nothing of the next request (or of a TLS handshake
        /// after CONNECT) is read ahead.
        /// </summary>
        private static string CtiHlavu(Stream stream)
        {
            MemoryStream hlava = new MemoryStream();
            while (true)
            {
                int b = stream.ReadByte();
                if (b < 0)
                    return null;
                hlava.WriteByte((byte)b);
                byte[] buf = hlava.GetBuffer();
                long n = hlava.Length;
                if (n >= 4 && buf[n - 4] == '\r' && buf[n - 3] == '\n' && buf[n - 2] == '\r' && buf[n - 1] == '\n')
                    break;
            }
            string text = Encoding.UTF8.GetString(hlava.ToArray());
            return text.Substring(0, text.Length - 4);
        }
    }

    public class HttpOdpoved
    {
        public int Kod = 200;
        /// <summary>Content-Type; null sends none.</summary>
        public string Typ = "text/html; charset=utf-8";
        public byte[] Telo = new byte[0];
        public List<KeyValuePair<string, string>> Hlavicky = new List<KeyValuePair<string, string>>();

        public static HttpOdpoved Html(string text)
        {
            return Text(text, "text/html; charset=utf-8");
        }

        public static HttpOdpoved Text(string text, string typ)
        {
            return new HttpOdpoved() { Typ = typ, Telo = Encoding.UTF8.GetBytes(text) };
        }

        public static HttpOdpoved Chyba(int kod, string text)
        {
            HttpOdpoved o = Text(text, "text/plain; charset=utf-8");
            o.Kod = kod;
            return o;
        }

        public HttpOdpoved Hlavicka(string nazev, string hodnota)
        {
            Hlavicky.Add(new KeyValuePair<string, string>(nazev, hodnota));
            return this;
        }

        public void Zapis(Stream stream, bool zavrit)
        {
            StringBuilder sb = new StringBuilder();
            // Reason phrases are known only for 200, 302, 404 and 500. Any other code goes out
            // with the word Error instead of its standard phrase.
            sb.AppendFormat("HTTP/1.1 {0} {1}\r\n", Kod, Kod == 200 ? "OK" : Kod == 302 ? "Found" : Kod == 404 ? "Not Found" : Kod == 500 ? "Internal Server Error" : "Error");
            if (Typ != null)
                sb.AppendFormat("Content-Type: {0}\r\n", Typ);
            sb.AppendFormat("Content-Length: {0}\r\n", Telo.Length);
            foreach (KeyValuePair<string, string> h in Hlavicky)
                sb.AppendFormat("{0}: {1}\r\n", h.Key, h.Value);
            if (zavrit)
                sb.Append("Connection: close\r\n");
            sb.Append("\r\n");
            byte[] hlava = Encoding.ASCII.GetBytes(sb.ToString());
            stream.Write(hlava, 0, hlava.Length);
            stream.Write(Telo, 0, Telo.Length);
            stream.Flush();
        }
    }
}
