/*
 * Tests the address book of the main window through Okno.Spust, so each body runs on the window
 * thread of a program process logged in against the stub server. A dialog script is registered
 * with Okno.Dialog before the button or menu item that opens it is clicked. The click shows a
 * modal dialog and returns only after the script has closed it. Results are checked both on the
 * server, through WebService.Instance.LoadCList, and in Uzivatel.Instance's local contact list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using baseUI;
using core;
using SMSservice;
using Xunit;

namespace Tests
{
    /// <summary>The address book in the main window: contacts, photos, import and export, Outlook, messengers.</summary>
    [Collection("stub")]
    public class KontaktyTests
    {
        /// <summary>
        /// Taking the Stub fixture ties the class to the "stub" collection, so xUnit creates that
        /// fixture before these tests run.
        /// </summary>
        public KontaktyTests(Stub stub)
        {
        }

        /// <summary>
        /// Returns null when the server has no contact with this nick; a duplicate nick makes
        /// SingleOrDefault throw.
        /// </summary>
        static Contact NaServeru(string prezdivka)
        {
            return WebService.Instance.LoadCList().SingleOrDefault(c => c.Prezdivka == prezdivka);
        }

        /// <summary>
        /// Throws unless exactly one local contact has this nick.
        /// </summary>
        static CKontakt Kontakt(string nick)
        {
            return Uzivatel.Instance.Kontakty.ContactList.Single(k => k.Nick == nick);
        }

        /// <summary>
        /// Selecting in lbx_Kontakty is what the contact panel and the edit and delete buttons
        /// follow.
        /// </summary>
        static void Vyber(CKontakt kontakt)
        {
            Okno.Prvek<ListBox>(MainForm.Instance, "lbx_Kontakty").SelectedItem = kontakt;
        }

        [Fact]
        public void KontaktPridatUpravitSmazat()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                // Registered first because the click below blocks in the modal dialog; the timer
                // behind Dialog still ticks inside that dialog's message loop.
                Okno.Dialog("Kontakt", d =>
                {
                    Okno.Prvek<TextBox>(d, "tb_Jmeno").Text = "Karel";
                    Okno.Prvek<TextBox>(d, "tb_Prijmeni").Text = "Dvořák";
                    Okno.Prvek<TextBox>(d, "tb_Nick").Text = "Kája";
                    Okno.Prvek<TextBox>(d, "tb_Cislo").Text = "602555666";
                    Okno.Prvek<TextBox>(d, "tb_Email").Text = "karel@example.cz";
                    Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                });
                Okno.Klikni(okno, "btn_NovyKontakt");
                Contact ulozeny = NaServeru("Kája");
                Assert.Equal("602555666", ulozeny.Cislo);
                // The saved contact got gateway 6, the paid gateway with delivery receipt that the
                // recipient text below names.
                Assert.Equal(6, ulozeny.BranaID);
                // The local contact carries the ID the server assigned.
                Assert.Equal(ulozeny.ID, Kontakt("Kája").ID);

                // The contact as a recipient, named by its nick.
                Vyber(Kontakt("Kája"));
                Okno.Klikni(okno, "btn_PoslatKontaktu");
                ListBox prijemci = Okno.Prvek<ListBox>(okno, "lbx_Prijemci");
                // A recipient shows as nick, number with country code, and gateway name.
                Assert.Equal("Kája (+420 602555666, Placená s doručenkou)", prijemci.GetItemText(prijemci.Items[0]));

                Okno.Dialog("Kontakt", d =>
                {
                    // Only the nick is changed; the e-mail checked below must survive the edit.
                    Okno.Prvek<TextBox>(d, "tb_Nick").Text = "Karel D.";
                    Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                });
                Okno.Klikni(okno, "btn_UpravitKontakt");
                Assert.Equal("karel@example.cz", NaServeru("Karel D.").Email);

                // Logging out and in again reloads the contacts, so the renamed contact is found
                // in what was read back.
                okno.Odhlasit();
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                Vyber(Kontakt("Karel D."));
                // The delete confirmation is a message box titled "Smazat kontakt", answered with
                // Yes.
                Okno.Dialog("Smazat kontakt", m => m.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
                Okno.Klikni(okno, "btn_SmazatKontakt");
                Assert.Null(NaServeru("Karel D."));
                Assert.DoesNotContain(Uzivatel.Instance.Kontakty.ContactList, k => k.Nick == "Karel D.");
            });
        }

        [Fact]
        public void FotkaKontaktuSeUloziANactePriDalsimPrihlaseni()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                CKontakt kontakt = new CKontakt() { Nick = "Fotka", Cislo = "602000111", BranaID = 6, SkupinaID = Uzivatel.Instance.Kontakty.Skupiny[0].ID };
                // The contact is inserted first, and the photo is set only afterwards.
                // AktualizujKontakty then uploads it, so the server holds a non-empty photo
                // string.
                Uzivatel.Instance.Kontakty.VlozKontakty(new[] { kontakt });
                Bitmap foto = new Bitmap(20, 10);
                foto.SetPixel(3, 4, Color.Red);
                kontakt.Foto = foto;
                Uzivatel.Instance.Kontakty.AktualizujKontakty(new[] { kontakt });
                Assert.False(string.IsNullOrEmpty(WebService.Instance.DejFoto(kontakt.ID)));
                string slozka = Uzivatel.Instance.Kontakty.FotoDirectory;

                okno.Odhlasit();
                // With the local photo folder deleted, the next login must fetch the photo from
                // the server. It then writes the file into the same folder.
                Directory.Delete(slozka, true);
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                Bitmap zpet = (Bitmap)Kontakt("Fotka").Foto;
                Assert.Equal(new Size(20, 10), zpet.Size);
                Assert.Equal(Color.Red.ToArgb(), zpet.GetPixel(3, 4).ToArgb());
                Assert.True(File.Exists(Path.Combine(slozka, Kontakt("Fotka").GetFotoFileName())));

                // Logging out disposes the photos: the panel lets go of the contact.
                Vyber(Kontakt("Fotka"));
                PictureBox pic = Okno.Prvek<PictureBox>(okno, "pic_Foto");
                // The panel shows the very bitmap the contact holds.
                Assert.Same(zpet, pic.Image);
                okno.Odhlasit();
                // After logout the panel shows no photo or name, and editing is disabled.
                Assert.Null(pic.Image);
                Assert.Equal("", Okno.Prvek<Label>(okno, "lbl_Kontakt").Text);
                Assert.False(Okno.Prvek<Button>(okno, "btn_UpravitKontakt").Enabled);
            });
        }

        [Fact]
        public void ImportZCSVAExport()
        {
            string csv = Path.GetTempFileName();
            // Three rows: a Czech number with spaces, a Slovak one with the 00421 prefix, and a
            // British +44 number.
            File.WriteAllText(csv, "Jméno;Příjmení;Číslo\nPetr;Svoboda;+420 602 111 222\nAnna;Králová;00421904123456\nJohn;Doe;+447911123456\n");
            // The same name in the test run and in the program process.
            string vystup = Path.Combine(Path.GetTempPath(), "SMSposilac-export-kontaktu.csv");
            // The test body runs in the program process too, so only that process removes an old
            // export before writing a new one. The test run reads the file that process leaves
            // once it exits.
            if (Okno.VProgramu)
                File.Delete(vystup);
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                bool hlaseni = false;
                Okno.Dialog("Import kontaktů", d =>
                {
                    Okno.Prvek<TextBox>(d, "tb_Soubor").Text = csv;
                    Okno.Prvek<ComboBox>(d, "cmb_Jmeno").SelectedIndex = 1;
                    Okno.Prvek<ComboBox>(d, "cmb_Prijmeni").SelectedIndex = 2;
                    Okno.Prvek<ComboBox>(d, "cmb_Cislo").SelectedIndex = 3;
                    Okno.Prvek<Button>(d, "btn_OK").PerformClick();
                    // The report of the contacts of a country the program cannot send to.
                    Okno.Dialog("", m =>
                    {
                        // Set only if the report appeared; checked after the import.
                        hlaseni = true;
                        m.Controls.OfType<Button>().First().PerformClick();
                    });
                });
                Okno.Klikni(okno, "mi_Import");
                Assert.True(hlaseni);
                Contact[] naServeru = WebService.Instance.LoadCList();
                Contact petr = naServeru.Single(c => c.Jmeno == "Petr");
                // The number is stored without +420 and spaces, and gets gateway 6; Anna's 00421
                // number gets the Slovak gateway 8, and John's is not imported.
                Assert.Equal(new object[] { "Svoboda", "602111222", 6 }, new object[] { petr.Prijmeni, petr.Cislo, petr.BranaID });
                Assert.Equal(8, naServeru.Single(c => c.Jmeno == "Anna").BranaID);
                Assert.DoesNotContain(naServeru, c => c.Jmeno == "John");

                Okno.Dialog("Export kontaktů", d => Okno.Prvek<Button>(d, "btn_OK").PerformClick());
                // The export dialog leads to a Save As dialog, whose editable DropDown combo box
                // takes the file name.
                Okno.Dialog("Save As", s =>
                {
                    s.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = vystup;
                    s.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                Okno.Klikni(okno, "mi_Export");
            });
            string[] radky = File.ReadAllLines(vystup);
            // Each exported line repeats the imported columns, then adds the country code, the
            // bare number and four empty fields.
            Assert.Contains("Petr;Svoboda;+420 602 111 222;+420;602111222;;;;", radky);
            Assert.Contains("Anna;Králová;00421904123456;+421;904123456;;;;", radky);
        }

        /// <summary>What Outlook hands over for one contact (read by late binding).</summary>
        public class OutlookKontakt
        {
            public string NickName { get; set; }
            public string FirstName { get; set; }
            public string LastName { get; set; }
            public string MobileTelephoneNumber { get; set; }
            public string Email1Address { get; set; }
        }

        [Fact]
        public void OutlookNeniAKontaktyZNejSePrevedou()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("jan@example.cz", "heslo1");
                // With Outlook sync on, reloading the contacts is expected to log that Outlook
                // contacts could not be read.
                Uzivatel.Instance.Nastaveni.SyncOutlook = true;
                ProgramTests.NactiKontakty(() => Uzivatel.Instance.Kontakty.NactiSe());
                Assert.Contains("Outlook kontakty se nepodařilo načíst", Okno.Udalosti);

                // A contact as the Outlook reading makes it, in its local group.
                CKontakt kontakt = new CKontakt();
                // NactiOutlookItem returns null for this item, marks the contact as an Outlook one
                // and picks gateway 8 from the +421 number.
                Assert.Null(kontakt.NactiOutlookItem(new OutlookKontakt() { NickName = "Z Outlooku", FirstName = "Olga", MobileTelephoneNumber = "+421 904 555 666" }));
                Assert.Equal(TypKontaktu.Outlook, kontakt.Typ);
                Assert.Equal(8, kontakt.BranaID);
                // Group -1 is the local Outlook group the test adds by hand next to the contact.
                kontakt.SkupinaID = -1;
                Uzivatel.Instance.Kontakty.ContactList.Add(kontakt);
                Uzivatel.Instance.Kontakty.Skupiny.Add(new CKontaktGroup(-1, "Outlook", 0));

                // The title must match the dialog's Text exactly as written here.
                Okno.Dialog("Převést kntakty", d => Okno.Prvek<Button>(d, "btn_OK").PerformClick());
                Okno.Klikni(okno, "mi_PrevestOutlook");
                // After conversion the contact is native and the -1 group is gone. The server copy
                // has its number without +421 and sits in the one remaining group.
                Assert.Equal(TypKontaktu.Native, kontakt.Typ);
                Assert.DoesNotContain(Uzivatel.Instance.Kontakty.Skupiny, g => g.ID == -1);
                Contact naServeru = NaServeru("Z Outlooku");
                Assert.Equal("904555666", naServeru.Cislo);
                Assert.Equal(Uzivatel.Instance.Kontakty.Skupiny.Single().ID, naServeru.SkupinaID);
            });
        }

        [Fact]
        public void KomunikatoryVybranehoKontaktu()
        {
            Okno.Spust(delegate
            {
                MainForm okno = Okno.Program;
                ProgramTests.Prihlas("eva@example.cz", "heslo2");
                // Only ICQ and XChat are filled in, so the Skype picture stays hidden.
                CKontakt kontakt = new CKontakt() { Nick = "Chatar", Cislo = "602000222", BranaID = 6, ICQ = "123-456-789", XChat = "jan_x", SkupinaID = Uzivatel.Instance.Kontakty.Skupiny[0].ID };
                Uzivatel.Instance.Kontakty.VlozKontakty(new[] { kontakt });
                Vyber(kontakt);

                PictureBox icq = Okno.Prvek<PictureBox>(okno, "pic_ICQ");
                Assert.True(icq.Visible);
                Assert.NotNull(icq.Image);
                Assert.False(Okno.Prvek<PictureBox>(okno, "pic_Skype").Visible);
                // The menu is opened before its items are read and closed after the check.
                icq.ContextMenuStrip.Show(icq, Point.Empty);
                Assert.Equal(new[] { "Poslat zprávu", "Zobrazit informace", "Přidat do kontaktů", "Spustit ICQ2GO" }, icq.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                icq.ContextMenuStrip.Close();

                PictureBox xchat = Okno.Prvek<PictureBox>(okno, "pic_XChat");
                xchat.ContextMenuStrip.Show(xchat, Point.Empty);
                // The XChat menu lists rooms with their idle time, and the first item's Tag holds
                // "1234".
                Assert.Equal(new[] { "Pokec místnost (5m nečinný)", "Druhá (1h nečinný)" }, xchat.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("1234", xchat.ContextMenuStrip.Items[0].Tag);
                xchat.ContextMenuStrip.Close();
            });
        }
    }
}
