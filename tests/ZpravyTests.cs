/*
 * Drives the running main window through its own controls to check how messages are written, sent
 * through gateways, paused, filtered, removed, and followed by receipts and replies. Each test
 * runs its steps inside Okno.Spust and logs in with ProgramTests.Prihlas. It then sets user
 * options and gateway credentials and calls Napis to fill in recipients and text and click send.
 * Results are read from the message list through Seznam and Zpravy, state changes are awaited with
 * Okno.Cekej, and event texts are checked in Okno.Udalosti. When a server object is present, tests
 * also prepare it or inspect what it recorded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using baseUI;
using core;
using designSupport.MessageListBox;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>Writing and sending messages in the main window, their list, receipts and replies.</summary>
    [Collection("stub")]
    public class ZpravyTests
    {
        /// <summary>
        /// Null when the fixture passed in is null, and every check or setup on the server is then
        /// skipped.
        /// </summary>
        private readonly StubServer _stub;

        public ZpravyTests(Stub stub)
        {
            _stub = stub == null ? null : stub.Server;
        }

        /// <summary>
        /// Looked up again on each access, so it follows whatever MainForm.Instance is at the time,
        /// including after logging out and back in.
        /// </summary>
        static MessageListBox Seznam
        {
            get { return Okno.Prvek<MessageListBox>(MainForm.Instance, "mlb_Zpravy"); }
        }

        static CSMS[] Zpravy
        {
            // A snapshot array in list order, so tests read Zpravy again after each step. The
            // tests treat index 0 as the most recently sent message.
            get { return Seznam.Items.Cast<CSMS>().ToArray(); }
        }

        /// <summary>Adds the recipients and sends the text as a user does in the compose area.</summary>
        static void Napis(string text, params string[] cisla)
        {
            ListBox prijemci = Okno.Prvek<ListBox>(MainForm.Instance, "lbx_Prijemci");
            // Each pass selects the first recipient and clicks remove. The loop ends only because
            // each click removes one item.
            while (prijemci.Items.Count > 0)
            {
                prijemci.SelectedIndex = 0;
                Okno.Klikni(MainForm.Instance, "btn_OdebratPrijemce");
            }
            foreach (string cislo in cisla)
            {
                // Numbers are entered one at a time through the number box and the add button, the
                // same way a user types them.
                Okno.Prvek<TextBox>(MainForm.Instance, "tb_Cislo").Text = cislo;
                Okno.Klikni(MainForm.Instance, "btn_PridatPrijemce");
            }
            Okno.Prvek<TextBox>(MainForm.Instance, "tb_Text").Text = text;
            Okno.Klikni(MainForm.Instance, "btn_Odeslat");
        }

        static void CekejNa(CSMS sms, StavSMS stav)
        {
            // Polls until the message reaches the given state. Other threads can change the state
            // while this waits.
            Okno.Cekej(() => sms.Stav == stav);
        }

        [Fact]
        public void OdeslaniDvemaPrijemcumPresVolnouBranu()
        {
            Okno.Spust(delegate
            {
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                Uzivatel.Instance.Nastaveni.Signature = "Jan";
                // The final check that the recipient list is empty depends on this option.
                Uzivatel.Instance.Nastaveni.ClearTargetsOnSend = true;
                CWebovaBrana park = COperatori.Instance.Brany.ItemByID(1);
                park.Login = "jan@example.cz";
                park.Pass = "park1";

                // The list keeps the text with its accents. The server check below expects "1/1
                // Ahoj svete Jan", so the sent text has the accents stripped, a part prefix and
                // the signature added.
                Uzivatel.Instance.Nastaveni.DiakritikuOdebiratPrubezne = false;
                Napis("Ahoj světe", "777123456", "608111222");

                Assert.Equal(2, Zpravy.Length);
                foreach (CSMS sms in Zpravy)
                    CekejNa(sms, StavSMS.Odeslano);
                Assert.All(Zpravy, s => Assert.Equal(1, s.WebovaBrana.ID));
                Assert.Equal("Odesláno", Zpravy[0].StatusText);
                // ActiveLetters must equal the full text length: 10 for "Ahoj světe".
                Assert.Equal(Zpravy[0].MessageText.Length, Zpravy[0].ActiveLetters);
                Assert.Equal(0, Okno.Prvek<ListBox>(MainForm.Instance, "lbx_Prijemci").Items.Count);
            });
            // One record per recipient must exist on the gateway server, each with the same final
            // text.
            if (_stub != null)
                foreach (string cislo in new[] { "777123456", "608111222" })
                    Assert.Contains(_stub.Stranky.Odeslane, o => o.Server == "park.vodafone.cz" && o.Prijemce == cislo && o.Text == "1/1 Ahoj svete Jan");
        }

        [Fact]
        public void SpatneHesloBranyAChybejiciPrihlaseniPozastavi()
        {
            Okno.Spust(delegate
            {
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                CWebovaBrana park = COperatori.Instance.Brany.ItemByID(1);
                // Gateway 1 has no login yet, so this first send raises the name/password event.
                Napis("Bez hesla", "777123456");
                Okno.Cekej(() => Okno.Udalosti.Contains("webová brána požaduje jméno/heslo"));

                park.Login = "jan@example.cz";
                park.Pass = "spatne";
                Napis("Se spatnym heslem", "777123456");
                Okno.Cekej(() => Okno.Udalosti.Contains("Špatné číslo nebo heslo Vodafone parku"));
                // Zpravy[0] is the second message, the one sent with the wrong password.
                Assert.Equal(StavSMS.Pozastaveno, Zpravy[0].Stav);
            });
        }

        [Fact]
        public void PlacenaBezKredituPozastaviAZpravyVydrziOdhlaseni()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                Napis("Placena", "602123456");
                CSMS sms = Zpravy[0];
                // The number 602123456 routes to gateway 6, the paid one, without the test
                // choosing it.
                Assert.Equal(6, sms.WebovaBrana.ID);
                Okno.Cekej(() => Okno.Udalosti.Contains("Nemáte dostatek kreditu na odeslání placené SMS"));
                Assert.Equal(StavSMS.Pozastaveno, sms.Stav);

                // Logging out empties the list. Logging back in restores the paused message with
                // the same text, recipient, state and gateway.
                okno.Odhlasit();
                Assert.Empty(Zpravy);
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                CSMS zpet = Zpravy.Single();
                Assert.Equal("Placena", zpet.MessageText);
                Assert.Equal("602123456", zpet.Prijemce);
                Assert.Equal(StavSMS.Pozastaveno, zpet.Stav);
                Assert.Equal(6, zpet.WebovaBrana.ID);
            });
        }

        [Fact]
        public void PlacenaSKredityJeDorucenaAMaOdpoved()
        {
            // Credit is added before the window starts, so the paid gateway has funds when this
            // user logs in.
            if (_stub != null)
                _stub.Sluzba.PripisKredit("eva@example.cz", 10m);
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                // Both popups are set to 0, but the events are still expected in Okno.Udalosti
                // below.
                Uzivatel.Instance.Nastaveni.NotifyPopupZpravaDorucena = 0;
                Uzivatel.Instance.Nastaveni.NotifyPopupPrijataOdpoved = 0;
                Napis("Prijdes?", "602123456");
                CSMS sms = Zpravy[0];
                CekejNa(sms, StavSMS.Odeslano);
                // The external ID is the key that the reply post below refers to.
                Assert.False(string.IsNullOrEmpty(sms.ExterniID));

                // The stand-in answers "not yet" once.
                okno.ObnovStavyZprav();
                Assert.Equal(StavSMS.Odeslano, sms.Stav);
                okno.ObnovStavyZprav();
                Assert.Equal("Doručeno", sms.StatusText);
                Assert.Contains("Zpráva doručena", Okno.Udalosti);

                // The phone network (the stand-in's endpoint) delivers a reply.
                using (WebClient wc = new WebClient())
                    wc.UploadValues("http://sms-posilac.example/odpoved", new System.Collections.Specialized.NameValueCollection() { { "id", sms.ExterniID }, { "text", "Prijdu" }, { "odesilatel", "+420602123456" } });
                okno.ObnovStavyZprav();
                Assert.Equal("Prijdu", sms.SubItems.Single().MessageText);
                Assert.Contains("Přijata odpověď", Okno.Udalosti);
                // A second refresh must not add the same reply again.
                okno.ObnovStavyZprav();
                Assert.Single(sms.SubItems);
            });
        }

        [Fact]
        public void PauzaObnoveniSmazaniAFiltr()
        {
            Okno.Spust(delegate
            {
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                CWebovaBrana park = COperatori.Instance.Brany.ItemByID(1);
                park.Login = "jan@example.cz";
                park.Pass = "park1";
                Napis("Prvni", "777123456");
                CekejNa(Zpravy[0], StavSMS.Odeslano);
                // Clearing the login on the shared gateway makes the next message pause.
                park.Login = string.Empty;
                Napis("Druha", "777123456");
                CSMS pozastavena = Zpravy[0];
                CekejNa(pozastavena, StavSMS.Pozastaveno);
                // A paused message offers "Odeslat" as its pause-button text.
                Assert.Equal("Odeslat", pozastavena.PauzaText);

                ComboBox filtr = Okno.Prvek<ComboBox>(MainForm.Instance, "cmb_Filtr");
                filtr.SelectedValue = ZobrazitSMS.Odeslane.ToString();
                // An empty rectangle means the filter hides the item. "Odeslane" shows only the
                // sent message, and "PozastaveneIOdesilane" shows the paused one and hides the
                // sent one.
                Assert.True(Seznam.GetItemRectangle(pozastavena).IsEmpty);
                Assert.False(Seznam.GetItemRectangle(Zpravy[1]).IsEmpty);
                filtr.SelectedValue = ZobrazitSMS.PozastaveneIOdesilane.ToString();
                Assert.False(Seznam.GetItemRectangle(pozastavena).IsEmpty);
                Assert.True(Seznam.GetItemRectangle(Zpravy[1]).IsEmpty);
                filtr.SelectedValue = ZobrazitSMS.Vse.ToString();

                // The message's own gateway copy has no login: resuming pauses it again.
                pozastavena.PauzaPrepnout();
                // Resuming switches the state to OdesilaSe right away, before the send attempt
                // finishes.
                Assert.Equal(StavSMS.OdesilaSe, pozastavena.Stav);
                CekejNa(pozastavena, StavSMS.Pozastaveno);
                // Only the message's own gateway copy gets the login here. The shared gateway
                // keeps its empty login.
                pozastavena.WebovaBrana.Login = "jan@example.cz";
                pozastavena.PauzaPrepnout();
                CekejNa(pozastavena, StavSMS.Odeslano);

                pozastavena.Odstranit();
                // Removal is not immediate, so the test waits for the list to shrink before
                // checking the survivor.
                Okno.Cekej(() => Zpravy.Length == 1);
                Assert.Equal("Prvni", Zpravy[0].MessageText);
            });
        }

        [Fact]
        public void PoLimituPokusuSeZpravaPozastavi()
        {
            Okno.Spust(delegate
            {
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                // With a limit of 2, the second failed attempt pauses the message, as the expected
                // event text shows.
                Uzivatel.Instance.Nastaveni.BadSendAttemps = 2;
                CWebovaBrana park = COperatori.Instance.Brany.ItemByID(1);
                park.Login = "jan@example.cz";
                park.Pass = "park1";
                // The operator's site cannot be reached: every attempt fails.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
                Napis("Nedoletí", "777123456");
                CekejNa(Zpravy[0], StavSMS.Pozastaveno);
                Assert.Contains("Zprávu se nepodařilo odeslat ani na 2. pokus. Zpráva byla pozastavena.", Okno.Udalosti);
            });
        }

        [Fact]
        public void UpozorneniPodleNastaveni()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                CWebovaBrana park = COperatori.Instance.Brany.ItemByID(1);
                park.Login = "jan@example.cz";
                park.Pass = "park1";
                // 2: only while the window is minimized.
                Uzivatel.Instance.Nastaveni.NotifyPopupZpravaOdeslana = 2;
                Napis("Okno otevrene", "777123456");
                CekejNa(Zpravy[0], StavSMS.Odeslano);
                // The window is visible, so setting 2 records no sent event.
                Assert.DoesNotContain("Zpráva odeslána", Okno.Udalosti);

                // Minimized to the tray (its buttons cannot be clicked then).
                okno.Hide();
                // The form's methods are called directly because the hidden window's buttons
                // cannot be clicked. The country prefix is passed separately.
                okno.PridejPrijemce("+420", "777123456");
                Okno.Prvek<TextBox>(okno, "tb_Text").Text = "Okno zavrene";
                okno.Odeslat();
                CekejNa(Zpravy[0], StavSMS.Odeslano);
                // The event text joins the recipient number and the message text after a dash.
                Okno.Cekej(() => Okno.Udalosti.Contains("Zpráva odeslána - 777123456: Okno zavrene"));
            });
        }
    }
}
