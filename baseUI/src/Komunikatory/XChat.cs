/*
 * Shows a contact's XChat online status and, when the context menu opens, asks the XChat script
 * server which rooms that nick is in. The rooms are listed as menu items built from XChatMistnost
 * objects. There is no default action and GetMenuItems returns nothing. Instead, the Opening
 * handler attached in the constructor clears cm_Actions and refills it on every opening. DoAction
 * opens only absolute http or https URLs in the browser.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace baseUI.Komunikatory
{
    public class XChat : CKomunikator
    {
        private const string STATUS_IMAGE_URL= "http://scripts.xchat.centrum.cz/scripts/online_img.php?nick={0}";

        #region Vlastnosti

        protected override string StatusImageUrl
        {
            get { return XChat.STATUS_IMAGE_URL; }
        }

        protected override bool MaSeZobrazovatStatus
        {
            get
            {
                return Uzivatel.Instance.Nastaveni.LoadXChatStatus;
            }
        }

        protected override string DefaultAction
        {
            // Returns null because XChat has no default action to run.
            get { return null; }
        }

        #endregion

        #region Konstruktor

        public XChat(IWin32Window owner, PictureBox picBox)
            : base(owner, picBox)
        {
            // Hooked up once here because the menu contents depend on the contact selected at the
            // moment the menu opens.
            cm_Actions.Opening += new System.ComponentModel.CancelEventHandler(cm_Actions_Opening);
        }
       
        #endregion

        #region Prekryté metody v předkovi

        protected override string GetIdent(CKontakt kontakt)
        {
            return kontakt.XChat;
        }

        /// <summary>
        /// Always uses a height of 18, whatever size the downloaded status image has.
        /// </summary>
        protected override int VyskaObrazku(Image img)
        {
            return 18;
        }

        #endregion
        #region Veřejné metody

        public override void  DoAction(string action)
        {
            try
            {
                Uri uri;
                // Any other string, including relative or non-web URIs, is refused with the same
                // message as a launch failure.
                if (Uri.TryCreate(action, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
                else
                {
                    MessageBox.Show(_owner, "Nezdařilo se spustit prohlížeč internetu.", "Chyba");
                }
            }
            catch(Exception)
            {
                MessageBox.Show(_owner, "Nezdařilo se spustit prohlížeč internetu.", "Chyba");
            }
        }

        public override ToolStripMenuItem[] GetMenuItems()
        {
            // Empty because cm_Actions_Opening builds the menu items itself.
            return new ToolStripMenuItem[0];
        }

        #endregion
        #region Pomocné metody

        /// <summary>
        /// A trimmed reply of "0" means the nick is in no room. Otherwise each non-empty line is
        /// split on spaces into at most four fields. Field 1 is the idle time, field 2 the room ID
        /// and field 3 the rest of the line, which is the name and may contain spaces. For example,
        /// "x 5m 123 Main room" gives ID "123", name "Main room" and idle "5m". Lines with fewer
        /// than four fields are skipped.
        /// </summary>
        private static List<XChatMistnost> DejMistnostiSUzivatelem(string uzivatel)
        {
            List<XChatMistnost> seznam = new List<XChatMistnost>();

            core.CWeboveSluzby cx = new core.CWeboveSluzby();
            cx.Protokol = "http://";
            cx.Server = "scripts.xchat.centrum.cz";

            String sOdpoved = cx.GetPageGET(String.Format(@"/scripts/wonline.php?nick={0}",uzivatel), true).Trim();

            if (sOdpoved == "0")
                return seznam;
            
            String[] radky= sOdpoved.Split(new string[]{"\n"}, StringSplitOptions.RemoveEmptyEntries);

            String[] mistnost;
            foreach (string s in radky)
            {
                mistnost = s.Split(new char[] { ' ' },4);
                if (mistnost.Length >= 4)
                {
                    seznam.Add(new XChatMistnost(mistnost[2],mistnost[3],mistnost[1]));
                }
            }
            return seznam;
        }

        #endregion

        void cm_Actions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cleared first so rooms from an earlier opening or another contact do not build up.
            cm_Actions.Items.Clear();
            // With no contact selected there are no rooms to ask for, and the menu stays closed.
            if (_vybranyKontakt == null)
            {
                e.Cancel = true;
                return;
            }
            // The server is queried on every opening, which happens on the UI thread.
            List<XChatMistnost> mistnosti = DejMistnostiSUzivatelem(_vybranyKontakt.XChat);

            if (mistnosti.Count == 0)
            {
                // A disabled placeholder keeps the menu from opening empty and tells the user the
                // contact is in no room.
                ToolStripMenuItem nonex = new ToolStripMenuItem(@"kontakt není v žádné místnosti");
                nonex.Enabled = false;
                cm_Actions.Items.Add(nonex);
            }
            else
            {
                foreach (XChatMistnost mistnost in mistnosti)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(String.Format(@"{0} ({1} nečinný)", mistnost.Nazev, mistnost.Necinnost));
                    // The room ID is kept in Tag for item_Click to read.
                    item.Tag = mistnost.ID;
                    item.Click += new EventHandler(item_Click);
                    cm_Actions.Items.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Holds one room from the server reply as read-only strings, taken exactly as they appear in
    /// the reply.
    /// </summary>
    public class XChatMistnost
    {
        private String _id;
        private String _nazev;
        private String _necinnost;

        public String ID
        {
            get { return _id; }
        }

        public String Nazev
        {
            get { return _nazev; }
        }

        public String Necinnost
        {
            get { return _necinnost; }
        }

        public XChatMistnost(String id, String nazev, String necinnost)
        {
            _id = id;
            _nazev = nazev;
            _necinnost = necinnost;
        }
    }
}
