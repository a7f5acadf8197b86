/*
 * Tests paid web gateway 6 of the Zenrerel operator against the shared stub server: a login with a
 * wrong password, a send refused for lack of credit, and a credited send whose charge, delivery
 * receipt and reply are checked. Prihlas logs into the WebService singleton and copies the
 * credentials onto it. Placena then builds a gateway addressed within the operator's own country.
 * Because the singleton carries the login, Prihlas must run before a gateway sends.
 */
using System.ComponentModel;
using System.Net;
using core;
using SMSservice;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>The paid gateways of the web service: billing, delivery receipts and replies.</summary>
    [Collection("stub")]
    public class PlaceneTests
    {
        private readonly StubServer _stub;

        public PlaceneTests(Stub stub)
        {
            // Only the server is kept, so a test can credit an account directly through its
            // service object.
            _stub = stub.Server;
        }

        static void Prihlas(string login, string heslo)
        {
            // Only the Prihlasen result lets the test go on to store the credentials.
            Assert.Equal(StavPrihlaseni.Prihlasen, WebService.Instance.Login(login, heslo, ""));
            // As the user object does after a successful login.
            WebService.Instance.Jmeno = login;
            WebService.Instance.Heslo = heslo;
        }

        static CWebovaBrana Placena(int id, string cislo, string text)
        {
            // The gateway comes from a newly constructed operator, not from the COperatori
            // singleton the main window uses.
            CWebovaBrana brana = new core.Zenrerel.COperatorZenrerel().WeboveBrany.ItemByID(id);
            // The reply test later expects this country code in front of the number, as
            // +420777123456.
            brana.ZemePrijemce = brana.Operator.Zeme.Kod;
            brana.Prijemce = cislo;
            brana.Odesilatel = string.Empty;
            brana.Zprava = text;
            return brana;
        }

        [Fact]
        public void PrihlaseniSeSpatnymHeslemSluzbaOdmitne()
        {
            Assert.Equal(StavPrihlaseni.SpatneJmenoHeslo, WebService.Instance.Login("jan@example.cz", "spatne", ""));
        }

        [Fact]
        public void PlacenaBezKredituSePozastavi()
        {
            Prihlas("jan@example.cz", "heslo1");
            CWebovaBrana brana = Placena(6, "777123456", "Ahoj");

            // A missing credit shows as this exception, not as a false result from Odesli.
            BranaPozastavitException ex = Assert.Throws<BranaPozastavitException>(() => brana.Odesli(new BackgroundWorker()));

            Assert.Equal("Nemáte dostatek kreditu na odeslání placené SMS", ex.Message);
        }

        [Fact]
        public void PlacenaSKreditemMaDorucenkuAOdpoved()
        {
            Prihlas("eva@example.cz", "heslo2");
            // The credit is added before the balance is read, so kredit already includes these 10.
            _stub.Sluzba.PripisKredit("eva@example.cz", 10m);
            decimal kredit = WebService.Instance.GetKredit();
            CWebovaBrana brana = Placena(6, "777123456", "Přijdeš? Dej vědět.");

            Assert.True(brana.Odesli(new BackgroundWorker()));

            string id = brana.SmsID;
            Assert.False(string.IsNullOrEmpty(id));
            // One paid SMS costs 1.10; for example, a balance of 10.00 drops to 8.90.
            Assert.Equal(kredit - 1.10m, WebService.Instance.GetKredit());
            IPodporujeDorucenky dorucenky = (IPodporujeDorucenky)brana;
            StavDoruceniZpravy stav = dorucenky.DejDorucenku(id);
            // While the receipt reads NEUSPESNE it is asked again, at most three more times, four
            // queries in all.
            for (int i = 0; i < 3 && stav == StavDoruceniZpravy.NEUSPESNE; i++)
                stav = dorucenky.DejDorucenku(id);
            Assert.Equal(StavDoruceniZpravy.DORUCENO, stav);

            // The recipient answers: the phone network hands the reply to the service.
            using (WebClient sit = new WebClient())
            {
                sit.Encoding = System.Text.Encoding.UTF8;
                sit.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // WebClient uses WebRequest.DefaultWebProxy, so this form reaches the stub like
                // the program's own requests; the reply text is URL-encoded because of its
                // diacritics and comma.
                sit.UploadString("http://sms-posilac.example/odpoved", "id=" + id + "&text=" + WebUtility.UrlEncode("Jasně, v šest"));
            }
            OdpovedNaZpravu[] odpovedi = WebService.Instance.DejOdpovedi(new[] { id });

            OdpovedNaZpravu odpoved = Assert.Single(odpovedi);
            Assert.Equal(new[] { id, "Jasně, v šest", "+420777123456" }, new[] { odpoved.ZpravaID, odpoved.Text, odpoved.Odesilatel });
            // An unknown message id yields an empty array rather than an error.
            Assert.Empty(WebService.Instance.DejOdpovedi(new[] { "SMS-neznama" }));
        }
    }
}
