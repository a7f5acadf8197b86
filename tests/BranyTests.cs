/*
 * Runs the gateways of the CZVodafone, SKTMobile and SMS služba plug-ins against the pages of the
 * Stub fixture's StubServer and checks what those pages record as sent. It also checks that a
 * wrong password pauses a gateway with its operator's message. A small TCP server of the test's
 * own, on a free loopback port, checks how CWeboveSluzby reads an answer without a content type,
 * one with a quoted charset, and a redirect that never ends.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using core;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>The operators' gateways sending through the stand-in sites.</summary>
    [Collection("stub")]
    public class BranyTests
    {
        private readonly StubServer _stub;

        /// <summary>
        /// Every test reads the shared StubServer's list of sent messages, so assertions look at
        /// its last entry or compare counts rather than its whole content.
        /// </summary>
        public BranyTests(Stub stub)
        {
            _stub = stub.Server;
        }

        /// <summary>
        /// The gateway as the program has it: from its operator plug-in; SMS služba, which has no
        /// operator of its own, on the built-in default operator.
        /// </summary>
        static CWebovaBrana Brana(int id, string login, string heslo, string cislo, string text)
        {
            COperator[] operatori = { new CZVodafone.CZVodafone(), new SKTMobile.SKTMobile() };
            // Single throws unless exactly one gateway of the two operators has the ID. Gateway 11
            // is built directly on the COperatorZenrerel operator instead.
            CWebovaBrana brana = id == 11
                ? new CZSMSSluzba.CBranaSMSSluzba(new core.Zenrerel.COperatorZenrerel())
                : operatori.SelectMany(o => o.WeboveBrany.Cast<CWebovaBrana>()).Single(b => b.ID == id);
            brana.Login = login;
            brana.Pass = heslo;
            // The recipient country is set to the country code of the gateway's operator, and the
            // sender is left empty.
            brana.ZemePrijemce = brana.Operator.Zeme.Kod;
            brana.Prijemce = cislo;
            brana.Odesilatel = string.Empty;
            brana.Zprava = text;
            return brana;
        }

        [Theory]
        [InlineData(1, "park.vodafone.cz", "eva+sms@example.cz", "a&b=c?d+e%f", "777123456")]
        [InlineData(2, "samoobsluha2.vodafone.cz", "608000111", "m&1=2?+%", "608111222")]
        [InlineData(8, "www.t-mobile.sk", "eva&tm=1", "t&z=1?+%", "903123456")]
        [InlineData(11, "smsgateapi.sluzba.cz", "jan.sluzba", "sluzba1", "777654321")]
        public void BranaOdesleZpravuPresStrankyOperatora(int id, string server, string login, string heslo, string cislo)
        {
            // The text, login and password mix diacritics with &, =, ?, +, % and #, which would be
            // cut or changed if sent unescaped in a query or form. The site must record them
            // exactly.
            string text = "Ahoj světe, brána " + id + " (čaj) už jede: 1+1=2 & 50% #ano?";
            CWebovaBrana brana = Brana(id, login, heslo, cislo, text);

            Assert.True(brana.Odesli(new BackgroundWorker()));

            Assert.True(brana.JeOdeslanoCele);
            OdeslanaSMS sms = _stub.Stranky.Odeslane.Last();
            // The recorded text is expected to be the message behind a "1/1 " prefix, and
            // JeOdeslanoCele confirms that the whole message went.
            Assert.Equal(new[] { server, login, cislo, "1/1 " + text }, new[] { sms.Server, sms.Login, sms.Prijemce, sms.Text });
        }

        /// <summary>
        /// A web server of the test on this machine: answers every request with what odpoved gives
        /// for its path; counts the requests.
        /// </summary>
        sealed class Server : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, and Adresa reads the one chosen.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public int Pozadavku;

            public Server(Func<string, HttpOdpoved> odpoved)
            {
                _listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        // Clients are served one at a time until Stop makes AcceptTcpClient throw,
                        // and the catches below turn that into the thread's end. As a background
                        // thread, it does not keep the process alive.
                        while (true)
                            using (TcpClient klient = _listener.AcceptTcpClient())
                            {
                                NetworkStream proud = klient.GetStream();
                                HttpPozadavek p = HttpPozadavek.Cti(proud, null);
                                // Interlocked, because the test thread reads the count while this
                                // thread adds to it.
                                Interlocked.Increment(ref Pozadavku);
                                odpoved(p.Cesta).Zapis(proud, true);
                            }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true }.Start();
            }

            public string Adresa
            {
                get { return "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port; }
            }

            public void Dispose()
            {
                _listener.Stop();
            }
        }

        [Fact]
        public void StrankyWebuBezTypuSKodovanimVUvozovkachAPresmerovanimDokola()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Requests to the loopback server go without a proxy. The default proxy is
            // process-wide, so it is restored in finally for the other tests.
            WebRequest.DefaultWebProxy = null;
            try
            {
                // /bez-typu answers with no content type, and /uvozovky with a quoted charset
                // followed by another parameter. Any other path gets a 302 to /dokola, so /dokola
                // redirects to itself.
                using (Server server = new Server(cesta =>
                    cesta == "/bez-typu" ? HttpOdpoved.Text("Ahoj", null)
                    : cesta == "/uvozovky" ? HttpOdpoved.Text("čaj", "text/html; charset=\"utf-8\"; x=1")
                    : new HttpOdpoved() { Kod = 302 }.Hlavicka("Location", "/dokola")))
                {
                    CWeboveSluzby web = new CWeboveSluzby() { Protokol = "http://", Server = server.Adresa };
                    Assert.Equal("Ahoj", web.GetPageGET("/bez-typu"));
                    // The next relative path goes to the same port.
                    Assert.Equal("čaj", web.GetPageGET("/uvozovky"));

                    // The endless redirect must end in a WebException. A count of at most 60
                    // requests shows it was cut off after a bounded number of hops.
                    Assert.Throws<WebException>(() => web.GetPageGET("/dokola"));
                    Assert.InRange(server.Pozadavku, 2, 60);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Theory]
        [InlineData(1, "jan@example.cz", "Špatné číslo nebo heslo Vodafone parku")]
        [InlineData(2, "777123456", "Špatné číslo nebo heslo do Můj Vodafone")]
        [InlineData(8, "jan.tm", "Špatné jméno nebo heslo do T-Zones")]
        [InlineData(11, "jan.sluzba", "Špatné jméno nebo heslo do sms.sluzba.cz")]
        public void SpatneHesloBranuPozastavi(int id, string login, string hlaseni)
        {
            // The site refuses "spatne" as a password, and the count taken next shows that no
            // message gets recorded.
            CWebovaBrana brana = Brana(id, login, "spatne", "777123456", "Ahoj");
            int odeslano = _stub.Stranky.Odeslane.Count;

            BranaPozastavitException ex = Assert.Throws<BranaPozastavitException>(() => brana.Odesli(new BackgroundWorker()));

            Assert.Equal(hlaseni, ex.Message);
            // The gateway is left paused.
            Assert.True(brana.Pozastaveno);
            Assert.Equal(odeslano, _stub.Stranky.Odeslane.Count);
        }
    }
}
