/*
 * Starts ICQ actions for a contact: sending a message, adding a contact, opening a profile page
 * and opening a web client. When the user's MirandaCompability setting is on, message and add load
 * an icq.com command URL in a hidden WebBrowser. Otherwise they write a small .uin file to the
 * temp folder and open it through the shell, so whichever program is associated with that
 * extension handles it. A failed start shows an error box owned by MainForm.Instance.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;

namespace baseUI
{
    public class ICQ
    {
        public static void SendMessage(string icq)
        {
            if (Uzivatel.Instance.Nastaveni.MirandaCompability)
            {
                WebBrowser browser =  new WebBrowser();
                // The handler disposes the browser once the page has loaded, since nothing else
                // holds a reference to it.
                browser.DocumentCompleted+=new WebBrowserDocumentCompletedEventHandler(browser_DocumetCompleted);
                // The icq string is inserted into the query as given, without escaping.
                browser.Url = new Uri("http://www.icq.com/people/cmd.php?uin=" + icq + "&action=message");
            }
            else
            {
                string file = GetTempFile("msg");
                // INI-style content: a section header followed by the UIN key.
                File.WriteAllText(file, "[ICQ Message User]" + Environment.NewLine + "UIN=" + icq);
                try { Process.Start(file); }
                catch
                {
                    MessageBox.Show(MainForm.Instance, "Nepodařilo se otevřít okno ICQ", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

        }
        public static void AddContact(CKontakt kontakt)
        {
            if (Uzivatel.Instance.Nastaveni.MirandaCompability)
            {
                WebBrowser browser = new WebBrowser();
                browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(browser_DocumetCompleted);
                // Dashes are stripped, so "123-456-789" is sent as uin=123456789.
                browser.Url = new Uri("http://www.icq.com/people/cmd.php?uin=" + kontakt.ICQ.Replace("-","") + "&action=add");
            }
            else
            {
                string file = GetTempFile("contact");
                // Empty or null contact fields produce keys with empty values.
                File.WriteAllText(file, "[ICQ User]" + Environment.NewLine + "UIN=" + kontakt.ICQ.Replace("-", "") + Environment.NewLine + "Email=" + kontakt.Email + Environment.NewLine + "NickName=" + kontakt.Nick + Environment.NewLine + "FirstName=" + kontakt.Jmeno + Environment.NewLine + "LastName=" + kontakt.Prijmeni + Environment.NewLine);
                try { Process.Start(file); }
                catch
                {
                    MessageBox.Show(MainForm.Instance, "Nepodařilo se přidat kontakt do ICQ", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        public static void ShowInfo(string icq)
        {
            // A null ICQ number becomes an empty string and is escaped before being appended to
            // the URL.
            try { Process.Start("http://www.icq.com/people/about_me.php?uin=" + Uri.EscapeDataString(icq ?? "")); }
            catch
            {
                MessageBox.Show(MainForm.Instance, "Nepodařilo se spustit prohlížeč internetu", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public static void RunICQ2GO()
        {
            try { Process.Start("http://o.aolcdn.com/aim/gromit/centrum/gm/090224.2.1.1.cs-cz/WidgetMain.html"); }
            catch
            {
                MessageBox.Show(MainForm.Instance, "Nepodařilo se spustit prohlížeč internetu", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// Counts up from zero to the first unused name: if msg0.uin and msg1.uin already exist, it
        /// returns msg2.uin in the temp folder.
        /// </summary>
        static string GetTempFile(string name)
        {
            name = Path.Combine(Path.GetTempPath(), name);
            int i = 0;
            while (File.Exists(name + i + ".uin")) i++;
            return name + i + ".uin";
        }

        /// <summary>
        /// The sender is cast to the WebBrowser that raised the event, then disposed.
        /// </summary>
        static void browser_DocumetCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).Dispose();
        }
    }
}
