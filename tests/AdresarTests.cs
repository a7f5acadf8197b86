/*
 * Checks the address book calls of the shared WebService singleton: contacts are inserted,
 * changed, given a photo, deleted and read back, and groups are created, renamed and deleted with
 * their contacts moved or removed. Each test makes groups of its own and reads back only rows of
 * those groups or IDs, so data left in the account by other tests of the "stub" collection does
 * not count.
 */
using System;
using System.Linq;
using core;
using SMSservice;
using Xunit;

namespace Tests
{
    /// <summary>The address book's calls of the web service, kept by the stand-in per account.</summary>
    [Collection("stub")]
    public class AdresarTests
    {
        private readonly WebService _ws = WebService.Instance;

        /// <summary>
        /// The Stub parameter is the xUnit collection fixture, so it exists before the login. The
        /// constructor runs before every test and leaves the singleton signed in with these
        /// credentials.
        /// </summary>
        public AdresarTests(Stub stub)
        {
            Assert.Equal(StavPrihlaseni.Prihlasen, _ws.Login("jan@example.cz", "heslo1", ""));
            _ws.Jmeno = "jan@example.cz";
            _ws.Heslo = "heslo1";
        }

        static Contact Kontakt(string jmeno, string cislo, int skupina, int hash)
        {
            return new Contact() { Jmeno = jmeno, Cislo = cislo, BranaID = 6, SkupinaID = skupina, HashCode = hash };
        }

        [Fact]
        public void KontaktySFotkouSeUloziAZmeni()
        {
            ContactGroup skupina = _ws.NovaSkupinaKontaktu("Přátelé", 1);
            Contact[] nove = { Kontakt("Jan", "777123456", skupina.ID, 12345), Kontakt("Eva", "608111222", skupina.ID, -5), Kontakt("Petr", "603000111", skupina.ID, 7) };

            _ws.VlozKontakty(ref nove);

            // Hash codes come back unchanged and in input order, the negative -5 included. Each
            // row must also report OperaceOK and a positive ID, and all three IDs must differ.
            Assert.Equal(new[] { 12345, -5, 7 }, nove.Select(k => k.HashCode));
            Assert.All(nove, k => Assert.True(k.OperaceOK && k.ID > 0));
            Assert.Equal(3, nove.Select(k => k.ID).Distinct().Count());

            nove[0].Prijmeni = "Novák";
            Contact[] zmenene = { nove[0] };
            _ws.AktualizujKontakty(ref zmenene);
            Assert.True(zmenene[0].OperaceOK);
            string foto = Convert.ToBase64String(new byte[] { 137, 80, 78, 71, 1, 2, 3 });
            Assert.Equal("", _ws.UpdateFoto(nove[1].ID, foto));
            Assert.True(_ws.SmazKontakty(new[] { nove[2].ID }));

            Contact[] ulozene = _ws.LoadCList().Where(k => k.SkupinaID == skupina.ID).OrderBy(k => k.ID).ToArray();
            // Ordering by ID expects Jan's ID to be below Eva's, and Petr is gone. Eva's untouched
            // surname yields "Eva " whether it reads back null or empty, since string
            // concatenation treats null as empty.
            Assert.Equal(new[] { "Jan Novák", "Eva " }, ulozene.Select(k => k.Jmeno + " " + k.Prijmeni));
            // FotoVelikost is the decoded length: the Base64 text encodes 7 bytes.
            Assert.Equal(7, ulozene[1].FotoVelikost);
            Assert.Equal(foto, _ws.DejFoto(nove[1].ID));
        }

        [Fact]
        public void SmazanaSkupinaPresuneNeboSmazeSveKontakty()
        {
            ContactGroup rodina = _ws.NovaSkupinaKontaktu("Rodina", 2);
            ContactGroup prace = _ws.NovaSkupinaKontaktu("Práce", 3);
            Assert.True(_ws.AktualizujSkupinuKontaktu(prace.ID, "Práce a škola", 4));
            Contact[] nove = { Kontakt("Máma", "777000001", rodina.ID, 1), Kontakt("Šéf", "777000002", prace.ID, 2) };
            _ws.VlozKontakty(ref nove);

            Assert.True(_ws.SmazSkupinuKontaktu(prace.ID, rodina.ID));

            // Both contacts, Šéf from the deleted group included, now carry rodina's ID. Since
            // both values are equal, the order in which LoadCList returns them does not matter.
            Assert.Equal(new[] { rodina.ID, rodina.ID }, _ws.LoadCList().Where(k => k.ID == nove[0].ID || k.ID == nove[1].ID).Select(k => k.SkupinaID));
            Assert.DoesNotContain(_ws.LoadCGroupList(), g => g.ID == prace.ID);

            // Without a target group, the deletion removes the group's contacts as well.
            Assert.True(_ws.SmazSkupinuKontaktu(rodina.ID));

            Assert.DoesNotContain(_ws.LoadCList(), k => k.ID == nove[0].ID || k.ID == nove[1].ID);
            Assert.DoesNotContain(_ws.LoadCGroupList(), g => g.ID == rodina.ID);
        }
    }
}
