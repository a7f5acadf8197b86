/*
 * Builds a settings panel for a sender number: a fixed "+420" prefix label, a text box that stays
 * disabled until activation, and a red asterisk with a balloon tooltip. Load and Save copy between
 * the text box and the "Odesilatel" entry of the inherited settings, and Reset clears that entry.
 * Aktivuj(true) removes the asterisk and tooltip and enables the text box.
 */
using System.Drawing;
using System.Windows.Forms;
using core;

namespace CZVodafone
{
    public class CBranaVodafoneFreeGUI : CGateCustomSettings
    {
        private TextBox tbOdesilatel;
        private Label lbl_Aktivni;
        private ToolTip toolTip;
        
        public CBranaVodafoneFreeGUI()
        {
            Label l = new Label();
            l.Top = 3;
            l.Left = 10;
            l.AutoSize = true;
            l.Text = "Odesílatel: ";
            GUI.Controls.Add(l);

            Label l2 = new Label();
            l2.Top = 3;
            l2.AutoSize = true;
            l2.Text = "+420";
            l2.Left = 75;
            GUI.Controls.Add(l2);

            tbOdesilatel = new TextBox();
            tbOdesilatel.Top = 0;
            tbOdesilatel.Left = 110;
            tbOdesilatel.Enabled = false;
            GUI.Controls.Add(tbOdesilatel);

            lbl_Aktivni = new Label();
            // Puts the asterisk 5 pixels past the text box's right edge, at 110 plus the box width
            // plus 5.
            lbl_Aktivni.Location = new Point(115 + tbOdesilatel.Width, 0);
            lbl_Aktivni.Text = "*";
            lbl_Aktivni.Font = new Font(lbl_Aktivni.Font, FontStyle.Bold);
            lbl_Aktivni.ForeColor = Color.Red;
            GUI.Controls.Add(lbl_Aktivni);

            toolTip = new ToolTip();
            toolTip.IsBalloon = true;
            toolTip.ToolTipIcon = ToolTipIcon.Info;
            toolTip.ToolTipTitle = "Neregistrovaná verze";
            toolTip.SetToolTip(tbOdesilatel, "Tato funkce je dostupná pouze v registrované verzi SMS posílace Zenrerel.");
            toolTip.SetToolTip(lbl_Aktivni, "Tato funkce je dostupná pouze v registrované verzi SMS posílace Zenrerel.");

            // Only clears the stored value; the text box keeps its text until Load runs.
            Reset();
        }

        public override void Load()
        {
            tbOdesilatel.Text = _settings["Odesilatel"];
        }

        public override void Save()
        {
            _settings["Odesilatel"] = tbOdesilatel.Text;
        }

        public override void Reset()
        {
            _settings["Odesilatel"] = "";
        }

        public override void Aktivuj(bool aktivni)
        {
            // Passing false changes nothing, so it never disables a box that is already enabled.
            if (!aktivni)
            {
                return;
            }

            lbl_Aktivni.Hide();
            // Once disposed, the asterisk and tooltip are gone for good, because no code here
            // creates them again.
            lbl_Aktivni.Dispose();
            toolTip.Dispose();
            tbOdesilatel.Enabled = true;
        }
    }
}
