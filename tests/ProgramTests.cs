using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using baseUI;
using core;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program as its user runs it: the main window against the stand-ins, its menus and
    /// dialogs.
    /// </summary>
    [Collection("stub")]
    public class ProgramTests
    {
        private readonly StubServer _stub;

        /// <summary>In the program process there is no stub object (the stub runs in the test run).</summary>
        public ProgramTests(Stub stub)
        {
            _stub = stub == null ? null : stub.Server;
        }

        static void Prihlas(string jmeno, string heslo)
        {
            Assert.True(Okno.Program.Prihlasit(jmeno, heslo, false));
            Okno.Cekej(() => Okno.Prvek<ListBox>(MainForm.Instance, "lbx_Kontakty").Enabled);
        }

        [Fact]
        public void StartNactiOperatoryIZasuvnych()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                Assert.Equal(new[] { 1, 4, 5, 6 }, COperatori.Instance.Operatori.Select(o => o.ID).OrderBy(i => i));
                Assert.Equal(new[] { 1, 2, 6, 8, 11, 13, 14, 15 }, COperatori.Instance.Brany.Select(b => b.ID).OrderBy(i => i));
                // SMS služba has no operator of its own: it joins the default one.
                Assert.Equal(4, COperatori.Instance.Brany.ItemByID(11).Operator.ID);
                Assert.Equal(new[] { "+420", "+421" }, COperatori.Instance.SeznamZemi.Select(z => z.Kod));
                Assert.Contains("Načteno operátorů: 4, bran: 8", Okno.Udalosti);
            });
        }

        [Fact]
        public void PrihlaseniSpatneHesloAOdhlaseniSNastavenim()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                Assert.False(okno.Prihlasit("jan@example.cz", "spatne", false));
                Assert.False(Uzivatel.Instance.Prihlasen);
                Assert.Contains("Špatné jméno nebo heslo.", Okno.Udalosti);

                Prihlas("jan@example.cz", "heslo1");
                Assert.Equal("SMS posílač Zenrerel - jan@example.cz", okno.Text);
                Assert.Equal("Kredit: 0,00 Kč", Okno.Prvek<StatusStrip>(okno, "status").Items["lbl_Kredit"].Text.Replace('.', ','));
                Uzivatel.Instance.Nastaveni.Signature = "Jan";
                okno.Odhlasit();
                Assert.False(Uzivatel.Instance.Prihlasen);
                Assert.Null(WebService.Instance.Jmeno);

                Prihlas("jan@example.cz", "heslo1");
                Assert.Equal("Jan", Uzivatel.Instance.Nastaveni.Signature);
                Assert.Equal("jan@example.cz", Uzivatel.Instance.OsobniNastaveni.LastUserName);
                okno.Odhlasit();
            });
        }
    }
}
