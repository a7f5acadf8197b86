/*
 * Drives the program's main window through the Okno helpers against the stub servers: operators
 * and gateways loaded at start, login and logout with settings kept, a second start signalling the
 * first, the settings dialog, group dialogs with real mouse clicks, a refused activation and an
 * error report. Each Okno.Dialog handler is registered before the click or call that opens that
 * dialog. Prihlas and NactiKontakty are public and static, so PsaniTests reuses them. The
 * persistence test runs helper methods as separate Tests.exe processes through Okno.SpustProces.
 * Those helpers then also construct this class with a null Stub.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using baseUI;
using config;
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
        /// <summary>
        /// This is null when Program.Main constructs the class in the program process.
        /// </summary>
        private readonly StubServer _stub;

        /// <summary>In the program process there is no stub object (the stub runs in the test run).</summary>
        public ProgramTests(Stub stub)
        {
            // Program.Main invokes the constructor with all-null arguments, so stub can be null
            // here.
            _stub = stub == null ? null : stub.Server;
        }

        /// <summary>Logs in and waits until the address book is loaded.</summary>
        public static void Prihlas(string jmeno, string heslo)
        {
            // The persistence test passes true here instead and later finds the user saved as
            // AutoLoginUser.
            NactiKontakty(() => Assert.True(Okno.Program.Prihlasit(jmeno, heslo, false)));
        }

        /// <summary>Runs what starts loading the address book and waits until it is loaded.</summary>
        public static void NactiKontakty(Action akce)
        {
            bool nacteno = false;
            // The handler is attached before akce runs, so a load that finishes during akce is
            // still caught.
            EventHandler konec = delegate { nacteno = true; };
            Uzivatel.Instance.Kontakty.KonecNacitaniKontaktu += konec;
            akce();
            Okno.Cekej(() => nacteno);
            // The handler is detached so later calls don't leave extra handlers on the shared
            // address book.
            Uzivatel.Instance.Kontakty.KonecNacitaniKontaktu -= konec;
        }

        [Fact]
        public void StartNactiOperatoryIZasuvnych()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                // IDs are sorted, so the order of loading doesn't matter: 4 operators and 8
                // gateways, matching the message checked below.
                Assert.Equal(new[] { 1, 4, 5, 6 }, COperatori.Instance.Operatori.Select(o => o.ID).OrderBy(i => i));
                Assert.Equal(new[] { 1, 2, 6, 8, 11, 13, 14, 15 }, COperatori.Instance.Brany.Select(b => b.ID).OrderBy(i => i));
                // SMS služba has no operator of its own: it joins the default one.
                Assert.Equal(4, COperatori.Instance.Brany.ItemByID(11).Operator.ID);
                // Unlike the IDs, the countries are compared in the order SeznamZemi gives them.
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
                // A wrong password returns false, leaves the user logged out and logs the message
                // checked below.
                Assert.False(okno.Prihlasit("jan@example.cz", "spatne", false));
                Assert.False(Uzivatel.Instance.Prihlasen);
                Assert.Contains("Špatné jméno nebo heslo.", Okno.Udalosti);

                Prihlas("jan@example.cz", "heslo1");
                Assert.Equal("SMS posílač Zenrerel - jan@example.cz", okno.Text);
                // The dot is replaced so the assertion holds whichever decimal separator the
                // culture uses.
                Assert.Equal("Kredit: 0,00 Kč", Okno.Prvek<StatusStrip>(okno, "status").Items["lbl_Kredit"].Text.Replace('.', ','));
                // The signature set here still reads "Jan" after logout and a new login, so it is
                // stored per user.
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
        /// <summary>
        /// Three starts on one settings folder, each closed by the window's closing path: the
        /// auto-login and a gate login saved at the first stay through the next starts and closes.
        /// </summary>
        [Fact]
        public void NastaveniVydrziDalsiStartyAKonce()
        {
            // One fresh folder serves all three processes, which run one after another.
            string slozka = Okno.NovaSlozka();
            // Each call runs the named method in its own Tests.exe, whose Main then closes the
            // main window.
            Okno.SpustProces(GetType().FullName, "PrvniStartUlozPrihlaseni", slozka);
            Okno.SpustProces(GetType().FullName, "DalsiStartPrihlasiAutomaticky", slozka);
            // The second auto-login start checks that a start that only auto-logs in and closes
            // keeps the saved values.
            Okno.SpustProces(GetType().FullName, "DalsiStartPrihlasiAutomaticky", slozka);

            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Path.Combine(slozka, "SMS posílač Zenrerel", "SMSposilac.exe.config");
            CPersonalSection osobni = (CPersonalSection)ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).GetSection("personal");
            // The folder is deleted before the asserts, so a failing assert does not leave it
            // behind.
            Directory.Delete(slozka, true);
            Assert.Equal("jan@example.cz", osobni.AutoLoginUser);
            Assert.Equal("heslo1", osobni.Users["jan@example.cz"].Password);
            Assert.Contains(osobni.Users["jan@example.cz"].Gates.Cast<CWebGateSettings>(), g => g.GateID == 1 && g.Login == "jan@example.cz");
        }

        /// <summary>
        /// This is not a Fact; only the process started by NastaveniVydrziDalsiStartyAKonce runs
        /// it.
        /// </summary>
        public void PrvniStartUlozPrihlaseni()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                NactiKontakty(() => Assert.True(okno.Prihlasit("jan@example.cz", "heslo1", true)));
                // The gateway login set while logged in must be in the config once this process
                // has closed its window.
                COperatori.Instance.Brany.ItemByID(1).Login = "jan@example.cz";
            });
        }

        public void DalsiStartPrihlasiAutomaticky()
        {
            Okno.Spust(delegate
            {
                // No explicit login happens here; reaching Okno.Program is the action whose
                // address-book load is awaited.
                NactiKontakty(() => Assert.NotNull(Okno.Program));
                Assert.Equal("jan@example.cz", Uzivatel.Instance.Jmeno);
                Assert.Equal("jan@example.cz", COperatori.Instance.Brany.ItemByID(1).Login);
            });
        }

        [Fact]
        public void DruheSpusteniPredaParametryAOknoVystoupi()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                string[] predane = null;
                // As Program.Main joins them.
                Event prvni = new Event();
                prvni.SetObject(okno);
                // No event exists yet, so prvni acts as the first running instance.
                Assert.False(prvni.EventAlreadyExists());
                okno.eventSignalled += new EventSignalledHandler(okno.evnt_EventSignalled);
                okno.eventSignalled += delegate (string[] args) { predane = args; };
                // The window is hidden so that the later Visible check shows the signal brought it
                // back.
                okno.Hide();

                Event druhe = new Event();
                // The second Event sees the first one and passes its arguments through SignalEvent
                // instead.
                Assert.True(druhe.EventAlreadyExists());
                druhe.SignalEvent(new[] { "777123456", "Ahoj" });

                // The handler runs after the signal, not inside SignalEvent, hence the wait.
                Okno.Cekej(() => predane != null);
                Assert.Equal(new[] { "777123456", "Ahoj" }, predane);
                Assert.True(okno.Visible);
                prvni.Running = false;
                prvni.SignalEvent(null);
            });
        }

        [Fact]
        public void NastaveniUloziPrihlaseniBranyAJejiPanel()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                Prihlas("jan@example.cz", "heslo1");
                Okno.Dialog("Nastavení", f =>
                {
                    GroupBox park = Vsechny<GroupBox>(f).First(g => g.Text == "Brána: Vodafone park");
                    // The first two text boxes directly in the group are the login and the
                    // password.
                    TextBox[] prihlaseni = park.Controls.OfType<TextBox>().ToArray();
                    prihlaseni[0].Text = "jan@example.cz";
                    prihlaseni[1].Text = "park1";
                    // Vsechny also finds nested boxes; removing the two direct ones must leave
                    // exactly one, the sender number.
                    Vsechny<TextBox>(park).Except(prihlaseni).Single().Text = "777000111";
                    Okno.Prvek<Button>(f, "btn_OK").PerformClick();
                });
                // The menu click opens the dialog, and the handler registered above fills it in.
                Okno.Klikni(okno, "mi_Nastaveni");
                CWebovaBrana brana = COperatori.Instance.Brany.ItemByID(1);
                Assert.Equal("jan@example.cz", brana.Login);

                okno.Odhlasit();
                // Logout clears the login and resets the custom settings to an empty sender.
                Assert.Equal("", brana.Login);
                Assert.Equal("Odesilatel=", CustomSettings.Instance[brana.GetType()].CustomSettings);

                Prihlas("jan@example.cz", "heslo1");
                // A new login restores the password and the sender from what the dialog saved.
                Assert.Equal("park1", brana.Pass);
                Assert.Equal("Odesilatel=777000111", CustomSettings.Instance[brana.GetType()].CustomSettings);
                okno.Odhlasit();
            });
        }

        /// <summary>
        /// Depth-first: each control is yielded before its descendants, at any nesting depth.
        /// </summary>
        static System.Collections.Generic.IEnumerable<T> Vsechny<T>(Control kde) where T : Control
        {
            foreach (Control c in kde.Controls)
            {
                if (c is T)
                    yield return (T)c;
                foreach (T vnoreny in Vsechny<T>(c))
                    yield return vnoreny;
            }
        }

        /// <summary>Clicks these screen points one after another, as the user's mouse (xdotool).</summary>
        static void Mys(params Point[] body)
        {
            foreach (Point b in body)
            {
                // With a 700 ms pause before each click, three points take at least 2.1 s.
                Thread.Sleep(700);
                // Waiting for xdotool to exit keeps the clicks in the given order.
                System.Diagnostics.Process.Start("xdotool", string.Format("mousemove {0} {1} click 1", b.X, b.Y)).WaitForExit();
            }
        }

        static string[] SkupinyNaServeru()
        {
            // The names come from the server, not from the user's local group list.
            return WebService.Instance.LoadCGroupList().Select(g => g.Nazev).ToArray();
        }

        /// <summary>
        /// In a group dialog: the icon of this column of the picker's first row, then this button,
        /// chosen with the mouse through the dialog's message loop.
        /// </summary>
        static void IkonaMysi(Form d, int sloupec, string tlacitko)
        {
            Control ikona = Okno.Prvek<Control>(d, "btn_Image");
            // Icons are 24 px cells in a row just below the button, so column 2 is centred at x 60
            // and y = button height + 12.
            Point bunka = ikona.PointToScreen(new Point(24 * sloupec + 24 / 2, ikona.Height + 24 / 2));
            Point konec = Okno.Prvek<Button>(d, tlacitko).PointToScreen(new Point(10, 10));
            // The clicks run on another thread so this handler can return and the dialog's message
            // loop can process them.
            new Thread(() => Mys(ikona.PointToScreen(new Point(10, 10)), bunka, konec)).Start();
        }

        [Fact]
        public void SkupinyPridatPrejmenovatSmazat()
        {
            Point text = Point.Empty;
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                Prihlas("eva@example.cz", "heslo2");
                Okno.Dialog("Skupiny kontaktů", f =>
                {
                    ListBox seznam = Okno.Prvek<ListBox>(f, "lbx_Skupiny");
                    Okno.Dialog("Nová skupina kontaktů", d =>
                    {
                        Okno.Prvek<TextBox>(d, "tb_Nazev").Text = "Sousedé";
                        IkonaMysi(d, 1, "btn_OK");
                    });
                    Okno.Prvek<Button>(f, "btn_Pridat").PerformClick();
                    // Column 1 of the picker gives IconIndex 1 on the server.
                    Assert.Equal(1, WebService.Instance.LoadCGroupList().Single(g => g.Nazev == "Sousedé").IconIndex);

                    seznam.SelectedItem = Uzivatel.Instance.Kontakty.Skupiny.Single(g => g.Nazev == "Sousedé");
                    // Storno after an icon chosen with the mouse (Storno lies where the picker was).
                    Okno.Dialog("Upravit skupinu kontaktů", d => IkonaMysi(d, 2, "btn_Storno"));
                    Okno.Prvek<Button>(f, "btn_Upravit").PerformClick();
                    // Storno leaves the icon stored on the server unchanged.
                    Assert.Equal(1, WebService.Instance.LoadCGroupList().Single(g => g.Nazev == "Sousedé").IconIndex);

                    Okno.Dialog("Upravit skupinu kontaktů", d =>
                    {
                        Okno.Prvek<TextBox>(d, "tb_Nazev").Text = "Sousedi";
                        Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                    });
                    Okno.Prvek<Button>(f, "btn_Upravit").PerformClick();
                    Assert.Contains("Sousedi", SkupinyNaServeru());
                    Assert.DoesNotContain("Sousedé", SkupinyNaServeru());

                    seznam.SelectedItem = Uzivatel.Instance.Kontakty.Skupiny.Single(g => g.Nazev == "Sousedi");
                    // Plain OK keeps the dialog's default delete option.
                    Okno.Dialog("Odstranit skupinu kontaktů", d => Okno.Prvek<Button>(d, "btn_OK").PerformClick());
                    Okno.Prvek<Button>(f, "btn_Smazat").PerformClick();

                    // Deleted with its contacts: the address book loads again and the list follows.
                    Okno.Dialog("Nová skupina kontaktů", d =>
                    {
                        Okno.Prvek<TextBox>(d, "tb_Nazev").Text = "Kolegové";
                        Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                    });
                    Okno.Prvek<Button>(f, "btn_Pridat").PerformClick();
                    seznam.SelectedItem = Uzivatel.Instance.Kontakty.Skupiny.Single(g => g.Nazev == "Kolegové");
                    Okno.Dialog("Odstranit skupinu kontaktů", d =>
                    {
                        // Choosing rbVymazat makes the delete reload the address book, so that
                        // click is wrapped in NactiKontakty.
                        Okno.Prvek<RadioButton>(d, "rbVymazat").Checked = true;
                        Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                    });
                    NactiKontakty(() => Okno.Prvek<Button>(f, "btn_Smazat").PerformClick());
                    Assert.DoesNotContain("Kolegové", SkupinyNaServeru());
                    Assert.DoesNotContain(seznam.Items.Cast<CKontaktGroup>(), g => g.Nazev == "Kolegové");
                    // The dialog is closed here so that the menu click below returns.
                    f.Close();
                });
                Okno.Klikni(okno, "mi_Skupiny");
                Assert.DoesNotContain("Sousedi", SkupinyNaServeru());
                Assert.DoesNotContain(Uzivatel.Instance.Kontakty.Skupiny, g => g.Nazev == "Sousedi");
                // The point is taken inside Spust and used outside it, in the program process.
                text = Okno.Prvek<TextBox>(okno, "tb_Text").PointToScreen(new Point(10, 10));
            });
            // Only in the program process do the real click and key go through the main window's
            // own loop.
            if (Okno.VProgramu)
            {
                // The main window's own message loop then takes the user's click and key.
                Mys(text);
                System.Diagnostics.Process.Start("xdotool", "type a").WaitForExit();
                Okno.Spust(delegate
                {
                    // The typed character reaches the box only after the loop runs, so the test
                    // waits for it.
                    Okno.Cekej(() => Okno.Prvek<TextBox>(Okno.Program, "tb_Text").Text == "a");
                    Okno.Program.Odhlasit();
                });
            }
        }

        [Fact]
        public void AktivacePlneVerzeJeOdmitnuta()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                Okno.Dialog("Aktivace plné verze", d =>
                {
                    // The stub refuses this variable symbol, so activation fails and the program
                    // stays unregistered.
                    Okno.Prvek<NumericUpDown>(d, "nud_VarSymbol").Value = 12345;
                    Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                });
                Okno.Klikni(okno, "mi_Aktivovat");
                Assert.Contains("Aktivace se nezdařila", Okno.Udalosti);
                Assert.False(ApplicationClass.IsRegistered);
            });
        }

        [Fact]
        public void HlaseniChybyDorazi()
        {
            Okno.Spust(delegate
            {
                // The handlers are nested in the order the dialogs open: the exception window, the
                // report form, then the "Odesláno" message, which is just closed.
                Okno.Dialog("Vyjímka", v =>
                {
                    Okno.Dialog("Odeslat informace o chybě", d =>
                    {
                        Okno.Dialog("Odesláno", m => m.Close());
                        Okno.Prvek<TextBox>(d, "tb_Popis").Text = "Spadlo při testu";
                        Okno.Prvek<Button>(d, "btn_Odeslat").PerformClick();
                    });
                    Okno.Prvek<Button>(v, "btn_Odeslat").PerformClick();
                    v.Close();
                });
                // The thread-exception handler is called directly, with a null sender.
                MainForm.Application_ThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("Testovací chyba")));
            });
            // The check runs only in the test run, because the program process has no stub object.
            if (_stub != null)
                Assert.Contains(_stub.Sluzba.ChyboveZpravy, z => z.Contains("Spadlo při testu") && z.Contains("Testovací chyba"));
        }
    }
}
