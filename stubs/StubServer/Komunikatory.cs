/*
 * Stand-in for the messenger hosts (not part of the program), plain http: status.icq.com,
 * mystatus.skype.com and scripts.xchat.centrum.cz answer the status pictures with a blank
 * placeholder image, and XChat's wonline.php lists the rooms of a nick from stubs/data/xchat.txt
 * ("0" when the nick is in none).
 */
using System;
using System.IO;
using System.Linq;

namespace Stubs
{
    public class Komunikatory
    {
        /// <summary>A transparent 16×16 GIF, the size of a status icon.</summary>
        private static readonly byte[] PRAZDNY_OBRAZEK = Convert.FromBase64String("R0lGODlhEAAQAPAAAAAAAAAAACH5BAEAAAAALAAAAAAQABAAAAIOhI+py+0Po5y02ouzPgUAOw==");

        private readonly string _souborMistnosti;

        public Komunikatory(string slozkaStubu)
        {
            _souborMistnosti = Path.Combine(slozkaStubu, "xchat.txt");
        }

        public bool Obsluhuje(string server)
        {
            return server == "status.icq.com" || server == "mystatus.skype.com" || server == "scripts.xchat.centrum.cz";
        }

        public HttpOdpoved Vyrid(HttpPozadavek p)
        {
            if (p.Cesta == "/scripts/wonline.php")
            {
                string nick = p.Parametry()["nick"];
                string[] mistnosti = SluzbaSMS.Radky(_souborMistnosti).Where(m => m[0] == nick)
                    .Select(m => string.Format("{0} {1} {2} {3}", m[0], m[1], m[2], m[3])).ToArray();
                return HttpOdpoved.Text(mistnosti.Length == 0 ? "0" : string.Join("\n", mistnosti), "text/plain; charset=utf-8");
            }
            if (p.Cesta == "/online.gif" || p.Cesta.StartsWith("/smallicon/") || p.Cesta == "/scripts/online_img.php")
                return new HttpOdpoved() { Typ = "image/gif", Telo = PRAZDNY_OBRAZEK };
            return HttpOdpoved.Chyba(404, "Nenalezeno: " + p.Cesta);
        }
    }
}
