/*
 * Tests the compose area of the main window. Recipient numbers are checked and each recipient gets
 * its own gateway. Diacritics are stripped as text is set, and the counter and MaxLength follow
 * the first recipient's gateway. The templates menu and the recipient list's scrolling after a
 * removal are also tested. A paid-gateway subclass raises the code request, so that the program
 * shows its code dialog and gets the code back. Logins go through ProgramTests.Prihlas.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using baseUI;
using core;
using Xunit;

namespace Tests
{
    /// <summary>The compose area's rules: recipients, counter, diacritics, templates, and a gateway asking for a code.</summary>
    [Collection("stub")]
    public class PsaniTests
    {
        /// <summary>
        /// The Stub parameter is unused; asking for it makes xUnit start the stub servers first.
        /// </summary>
        public PsaniTests(Stub stub)
        {
        }

        [Fact]
        public void PrijemciPocitadloDiakritikaASablony()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                Uzivatel.Instance.Nastaveni.Sablony = new[] { "Přijdu pozdě", "Volej" };
                ListBox prijemci = Okno.Prvek<ListBox>(okno, "lbx_Prijemci");
                TextBox text = Okno.Prvek<TextBox>(okno, "tb_Text");

                // A five-digit number is refused and logged, and +44 is not among the loaded
                // countries (+420, +421).
                Assert.False(okno.PridejPrijemce("+420", "12345"));
                Assert.Contains("Neplatné číslo: 12345", Okno.Udalosti);
                Assert.False(okno.PridejPrijemce("+44", "791112345"));
                Assert.True(okno.PridejPrijemce("+421", "904 123 456"));
                Assert.True(okno.PridejPrijemce("+420", "602123456"));
                // Recipients stay in the order they were added; the Slovak number gets gateway 8
                // and the Czech one gets 6.
                Assert.Equal(new[] { 8, 6 }, prijemci.Items.Cast<CPrijemce>().Select(p => p.Brana.ID));

                text.Text = "Příliš žluťoučký kůň";
                // The diacritics are stripped as soon as the text is assigned.
                Assert.Equal("Prilis zlutoucky kun", text.Text);
                text.Text = new string('a', 200);
                // Counted by the first recipient's gateway (T-Mobile: 156 characters a part).
                Assert.Equal("Znaků: 200/468, SMS: 2/3, zbývá do konce SMS: 112", Okno.Prvek<Label>(okno, "lbl_Pocitadlo").Text);
                Assert.Equal(468, text.MaxLength);

                ContextMenuStrip sablony = Okno.Prvek<Button>(okno, "btn_Sablony").ContextMenuStrip;
                Okno.Klikni(okno, "btn_Sablony");
                Assert.Equal(new[] { "Přijdu pozdě", "Volej" }, sablony.Items.Cast<ToolStripItem>().Select(i => i.Text));
                sablony.Items[0].PerformClick();
                sablony.Close();
                // Text inserted from a template is stripped of diacritics too.
                Assert.Equal("Prijdu pozde", text.Text);

                // Removing the top line of the scrolled list leaves the rest drawn and in view.
                Assert.True(okno.PridejPrijemce("+420", "731123456") && okno.PridejPrijemce("+420", "777123456"));
                prijemci.TopIndex = 2;
                for (int i = 0; i < 3; i++)
                {
                    prijemci.SelectedIndex = prijemci.TopIndex;
                    Okno.Klikni(okno, "btn_OdebratPrijemce");
                    // The upper bound is the item count minus the visible rows; for example, 3
                    // items with 2 visible rows allow at most 1.
                    Assert.InRange(prijemci.TopIndex, 0, System.Math.Max(0, prijemci.Items.Count - prijemci.ClientSize.Height / prijemci.ItemHeight));
                    using (Bitmap b = new Bitmap(prijemci.Width, prijemci.Height))
                        prijemci.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
                }
            });
        }

        /// <summary>A gateway of a plug-in that asks the user for a verification code.</summary>
        class BranaSKodem : core.Zenrerel.CBranaPlacena
        {
            public string Kod;
            public BranaSKodem(COperator op) : base(op) { }
            public override bool Odesli(BackgroundWorker bgw)
            {
                // The code starts empty, and a blank 60×20 image is what the dialog shows.
                KodEventArgs e = new KodEventArgs() { Kod = string.Empty, PrijemceCislo = Prijemce, Image = new Bitmap(60, 20) };
                OnZadatKod(e);
                Kod = e.Kod;
                // A null code means the user gave none: OnKodNezadan is raised and the send
                // reports false.
                if (Kod == null)
                {
                    OnKodNezadan();
                    return false;
                }
                // Each OnCastOdeslana reports one part; the loop ends once JeOdeslanoCele holds.
                while (!JeOdeslanoCele)
                    OnCastOdeslana();
                return true;
            }
        }

        [Fact]
        public void BranaSeZeptaNaKontrolniKod()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                BranaSKodem brana = new BranaSKodem(COperatori.Instance.DefaultniOperator);
                string prijemce = null;
                Okno.Dialog("Zadejte kontrolní kód", d =>
                {
                    // The first label of the code dialog names the recipient number.
                    prijemce = d.Controls.OfType<Label>().First().Text;
                    d.Controls.OfType<TextBox>().Single().Text = "1234";
                    d.Controls.OfType<Button>().First(b => b.DialogResult == DialogResult.OK).PerformClick();
                });
                CSMS sms = new CSMS("Kod", new CPrijemce("+420", "602123456", brana));
                sms.Odeslat();
                // Sending finishes after Odeslat returns, so the test waits for the state.
                Okno.Cekej(() => sms.Stav == StavSMS.Odeslano);
                Assert.Equal("1234", brana.Kod);
                Assert.Equal("Příjemce: 602123456", prijemce);
                Assert.Contains("Brána požaduje zadání kontrolního kódu", Okno.Udalosti);
            });
        }
    }
}
