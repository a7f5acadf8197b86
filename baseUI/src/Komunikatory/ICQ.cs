/*
 * Links a contact's ICQ number to ICQ actions, taking the status-image URL template, whether to
 * show status and the default action from the user's settings. DoAction maps an action name to one
 * of four routines and runs it on the selected contact. Sending a message and adding a contact go
 * one of two ways. With Miranda compatibility on, a hidden WebBrowser loads an icq.com command
 * page and disposes of itself once the page completes. Otherwise a numbered .uin file is written
 * to the temp folder and opened through the shell. Launch failures are caught and shown as an
 * error box owned by _owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace baseUI.Komunikatory
{
    public class ICQ : CKomunikator
    {
        /// <summary>
        /// {0} is filled with the contact's number with its dashes removed, as returned by
        /// GetIdent.
        /// </summary>
        private const string STATUS_IMAGE_URL = "http://status.icq.com/online.gif?icq={0}&img=5";

        #region Vlastnosti

        protected override string StatusImageUrl
        {
            get { return ICQ.STATUS_IMAGE_URL; }
        }

        protected override bool MaSeZobrazovatStatus
        {
            get
            {
                return Uzivatel.Instance.Nastaveni.LoadICQStatus;
            }
        }

        protected override string DefaultAction
        {
            get { return Uzivatel.Instance.Nastaveni.ICQAction; }
        }

        #endregion

        #region Konstruktor

        public ICQ(IWin32Window owner, PictureBox picBox)
            : base(owner, picBox) { }

        #endregion

        #region Prekryté metody v předkovi

        /// <summary>
        /// Removes the dashes from the stored number, so "123-456-789" becomes "123456789". A null
        /// or empty value gives String.Empty.
        /// </summary>
        protected override string GetIdent(CKontakt kontakt)
        {
            if (!String.IsNullOrEmpty(kontakt.ICQ))
                return kontakt.ICQ.Replace("-", String.Empty);
            return String.Empty;
        }

        #endregion

        #region Veřejné metody

        public override void  DoAction(string action)
        {
            // Enum.Parse is case-sensitive and throws ArgumentException when the name is not an
            // ICQAkce member. Any other member that parses but has no case below does nothing.
            ICQAkce akce = (ICQAkce)Enum.Parse(typeof(ICQAkce), action);
            // The identifier is worked out once here, but AddContact is given the whole contact
            // because it also writes e-mail, nick and name fields.
            String icq = this.GetIdent(_vybranyKontakt);
            switch (akce)
            {
                case ICQAkce.Message:
                    SendMessage(icq);
                    break;
                case ICQAkce.ShowInfo:
                    ShowInfo(icq);
                    break;
                case ICQAkce.AddContact:
                    AddContact(_vybranyKontakt);
                    break;
                case ICQAkce.RunICQ2GO:
                    RunICQ2GO();
                    break;
            }
        }

        public override ToolStripMenuItem[] GetMenuItems()
        {
            // Each pair becomes one menu item: the value is the visible text and the key goes into
            // Tag.
            KeyValuePair<String, String>[] items = EnumHelper.GetList(typeof(ICQAkce));
            List<ToolStripMenuItem> result = new List<ToolStripMenuItem>();
            ToolStripMenuItem item;
            foreach (KeyValuePair<String, String> s in items)
            {
                item = new ToolStripMenuItem(s.Value);
                item.Tag = s.Key;
                result.Add(item);
            }
            return result.ToArray();
        }

        #endregion 

        #region Provedení akcí

        private void SendMessage(String icq)
        {
            if (Uzivatel.Instance.Nastaveni.MirandaCompability)
            {
                // The browser is not shown. The DocumentCompleted handler disposes of it after the
                // command page has loaded, so nothing else keeps hold of it.
                WebBrowser browser = new WebBrowser();
                browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumetCompleted);
                browser.Url = new Uri(String.Format("http://www.icq.com/people/cmd.php?uin={0}&action=message", icq));
            }
            else
            {
                // Writes a two-line file, e.g. "[ICQ Message User]" and then "UIN=123456789".
                // Process.Start opens it with whatever program is registered for .uin files.
                String file = GetTempFile("msg");
                File.WriteAllText(file, String.Format("[ICQ Message User]{1}UIN={0}", icq, Environment.NewLine));

                try
                {
                    // Any exception from the shell launch, such as a missing file association,
                    // ends up in the message box below.
                    Process.Start(file);
                }
                catch
                {
                    MessageBox.Show(_owner, "Nepodařilo se otevřít okno ICQ", "Chyba",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void AddContact(CKontakt kontakt)
        {
            if (Uzivatel.Instance.Nastaveni.MirandaCompability)
            {
                // Does the same as the compatibility branch of SendMessage, but with action=add.
                // It strips the dashes itself instead of calling GetIdent.
                WebBrowser browser = new WebBrowser();
                browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumetCompleted);
                browser.Url = new Uri(String.Format("http://www.icq.com/people/cmd.php?uin={0}&action=add", kontakt.ICQ.Replace("-", "")));
            }
            else
            {
                // Builds one "Key=value" line per field under an "[ICQ User]" header, in the order
                // UIN, Email, NickName, FirstName, LastName.
                String file = GetTempFile("contact");
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("[ICQ User]");
                sb.Append("UIN=");
                sb.AppendLine(kontakt.ICQ.Replace("-", ""));
                sb.Append("Email=");
                sb.AppendLine(kontakt.Email);
                sb.Append("NickName=");
                sb.AppendLine(kontakt.Nick);
                sb.Append("FirstName=");
                sb.AppendLine(kontakt.Jmeno);
                sb.Append("LastName=");
                sb.AppendLine(kontakt.Prijmeni);
                File.WriteAllText(file, sb.ToString());

                try
                {
                    Process.Start(file);
                }
                catch
                {
                    MessageBox.Show(_owner, "Nepodařilo se přidat kontakt do ICQ", "Chyba",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void ShowInfo(String icq)
        {
            try
            {
                // Hands the profile URL to the shell, which opens it in the default browser.
                Process.Start(String.Format(@"http://www.icq.com/people/about_me.php?uin={0}", icq));
            }
            catch
            {
                MessageBox.Show(_owner, "Nepodařilo se spustit prohlížeč internetu", "Chyba",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void RunICQ2GO()
        {
            try
            {
                Process.Start(@"http://o.aolcdn.com/aim/gromit/centrum/gm/090224.2.1.1.cs-cz/WidgetMain.html");
            }
            catch
            {
                MessageBox.Show(_owner, "Nepodařilo se spustit prohlížeč internetu", "Chyba",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion
        #region Pomocné metody

        /// <summary>
        /// Returns the first free numbered name in the temp folder. If msg0.uin and msg1.uin
        /// already exist, it returns msg2.uin. The check and the later write are separate steps.
        /// </summary>
        private static String GetTempFile(String name)
        {
            name = Path.Combine(Path.GetTempPath(), name);
            int i = 0;
            while (File.Exists(String.Format("{0}{1}.uin", name, i))) i++;

            return String.Format("{0}{1}.uin", name, i);
        }

        /// <summary>
        /// Shared by SendMessage and AddContact. The sender is the browser that finished loading,
        /// so each browser frees only itself.
        /// </summary>
        void browser_DocumetCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Dispose();
        }

        #endregion
    }
}
