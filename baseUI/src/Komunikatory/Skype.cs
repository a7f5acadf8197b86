/*
 * Links a contact's Skype name to Skype actions. Status display, the status-image URL and the
 * default action come from the user's settings. DoAction hands the shell a skype: URI made from
 * the selected contact's name and the action string, so a contact "alice" with action "call" gives
 * "skype:alice?call". The context menu is built from the SkypeAkce enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace baseUI.Komunikatory
{
    public class Skype : CKomunikator
    {
        private const string STATUS_IMAGE_URL = "http://mystatus.skype.com/smallicon/{0}";

        #region Vlastnosti

        protected override string StatusImageUrl
        {
            get { return Skype.STATUS_IMAGE_URL; }
        }

        protected override bool MaSeZobrazovatStatus
        {
            get
            {
                return Uzivatel.Instance.Nastaveni.LoadSkypeStatus;
            }
        }

        protected override string DefaultAction
        {
            get { return Uzivatel.Instance.Nastaveni.SkypeAction; }
        }

        #endregion

        #region Konstruktor

        public Skype(IWin32Window owner, PictureBox picBox)
            : base(owner, picBox){}
        
        #endregion

        #region Prekryté metody v předkovi

        protected override string GetIdent(CKontakt kontakt)
        {
            // Returned unchanged, since a Skype name is used as stored.
            return kontakt.Skype;
        }

        #endregion

        #region Veřejné metody

        public override void DoAction(string action)
        {
            try
            {
                // When no contact is selected or its Skype name is empty, nothing is launched and
                // no message is shown.
                if (_vybranyKontakt != null && !string.IsNullOrEmpty(_vybranyKontakt.Skype))
                    System.Diagnostics.Process.Start("skype:" + _vybranyKontakt.Skype + "?" + action);
            }
            catch
            {
                // Shown when the shell cannot open the skype: URI, for example when no program
                // handles that scheme.
                MessageBox.Show(_owner, "Nepodařilo se spustit Skype", "Chyba", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public override ToolStripMenuItem[] GetMenuItems()
        {
            // The item text is the pair's value and the Tag is its key, as in the ICQ menu.
            KeyValuePair<String, String>[] items = EnumHelper.GetList(typeof(SkypeAkce));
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
    }
}
