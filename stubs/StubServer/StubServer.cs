/*
 * Stand-in for every outside server the program reaches (the SMS web service, the operators' web
 * sites, the messenger status hosts). It is the local HTTP proxy the program is pointed at with
 * http_proxy=http://127.0.0.1:PORT: plain-http requests come in absolute form and are served
 * directly; "CONNECT host:443" is answered and TLS is ended here with the stub's own certificate
 * (made by stubs/certs.sh), and the requests in the tunnel are served the same way.
 *
 *   mono stubs/StubServer/bin/StubServer.exe [port] [data folder]     (default 8888, stubs/data/state)
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace Stubs
{
    public class StubServer
    {
        public const int VYCHOZI_PORT = 8888;
        private const string HESLO_CERTIFIKATU = "stub";

        /// <summary>The https hosts: CONNECT is answered only for these (the certificate names them).</summary>
        private static readonly string[] HTTPS_SERVERY = { SluzbaSMS.SERVER, "park.vodafone.cz", "samoobsluha2.vodafone.cz", "www.t-mobile.sk", "smsgateapi.sluzba.cz" };

        private int _port;
        private readonly string _slozkaStubu;
        private TcpListener _listener;
        private X509Certificate2 _certifikat;
        private readonly List<TcpClient> _spojeni = new List<TcpClient>();
        private readonly SluzbaSMS _sluzba;
        private readonly WeboveStranky _stranky;
        private readonly Komunikatory _komunikatory;

        /// <param name="port">Port on 127.0.0.1; 0 takes a free one (see Port after Start).</param>
        /// <param name="slozkaDat">Folder for the kept state (address books, messages, sent texts).</param>
        /// <param name="slozkaStubu">The stubs folder (data/ and certs/); found beside the program when null.</param>
        public StubServer(int port, string slozkaDat, string slozkaStubu = null)
        {
            _port = port;
            _slozkaStubu = slozkaStubu ?? NajdiSlozkuStubu();
            Directory.CreateDirectory(slozkaDat);
            string data = Path.Combine(_slozkaStubu, "data");
            _sluzba = new SluzbaSMS(data, slozkaDat);
            _stranky = new WeboveStranky(data, slozkaDat);
            _komunikatory = new Komunikatory(data);
        }

        public int Port
        {
            get { return _port; }
        }

        /// <summary>The SMS web service (sms-posilac.example).</summary>
        public SluzbaSMS Sluzba
        {
            get { return _sluzba; }
        }

        /// <summary>The operators' web sites.</summary>
        public WeboveStranky Stranky
        {
            get { return _stranky; }
        }

        /// <summary>When set, each request line is written here.</summary>
        public TextWriter Zaznam { get; set; }

        public void Start()
        {
            _certifikat = new X509Certificate2(Path.Combine(_slozkaStubu, "certs", "leaf.p12"), HESLO_CERTIFIKATU);
            _listener = new TcpListener(IPAddress.Loopback, _port);
            _listener.Start();
            _port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Thread vlakno = new Thread(Prijimej) { IsBackground = true, Name = "StubServer" };
            vlakno.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            lock (_spojeni)
            {
                foreach (TcpClient klient in _spojeni)
                    klient.Close();
                _spojeni.Clear();
            }
        }

        private void Prijimej()
        {
            while (true)
            {
                TcpClient klient;
                try
                {
                    klient = _listener.AcceptTcpClient();
                }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                lock (_spojeni)
                    _spojeni.Add(klient);
                new Thread(() => Obsluz(klient)) { IsBackground = true }.Start();
            }
        }

        private void Obsluz(TcpClient klient)
        {
            Stream stream = klient.GetStream();
            string tunel = null;
            try
            {
                while (true)
                {
                    HttpPozadavek p = HttpPozadavek.Cti(stream, tunel);
                    if (p == null)
                        break;
                    Zapis("{0} {1}{2}{3}", p.Metoda, p.Metoda == "CONNECT" ? "" : (p.Https ? "https://" : "http://") + p.Host, p.Cesta, p.Dotaz.Length > 0 ? "?" + p.Dotaz : "");
                    if (p.Metoda == "CONNECT")
                    {
                        // A general forwarding proxy opens a tunnel to any host it can reach. This
                        // one answers CONNECT only for the hosts listed in HTTPS_SERVERY, and only
                        // once per connection, because a second CONNECT inside an open tunnel is
                        // refused too. Any other request gets a 502 and the connection is closed,
                        // so https traffic to an unlisted host never gets through.
                        if (tunel != null || Array.IndexOf(HTTPS_SERVERY, p.Host) < 0)
                        {
                            HttpOdpoved.Chyba(502, "Neznámý server " + p.Host).Zapis(stream, true);
                            break;
                        }
                        byte[] ok = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                        stream.Write(ok, 0, ok.Length);
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(_certifikat, false, SslProtocols.Tls12, false);
                        stream = ssl;
                        tunel = p.Host;
                        continue;
                    }
                    HttpOdpoved o;
                    try
                    {
                        o = Vyrid(p);
                    }
                    catch (Exception ex)
                    {
                        Zapis("  chyba: {0}", ex);
                        o = HttpOdpoved.Chyba(500, ex.Message);
                    }
                    o.Zapis(stream, p.ZavritSpojeni);
                    if (p.ZavritSpojeni)
                        break;
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is ObjectDisposedException || ex is SocketException))
                    Zapis("  spojení: {0}", ex.Message);
            }
            finally
            {
                stream.Dispose();
                klient.Close();
                lock (_spojeni)
                    _spojeni.Remove(klient);
            }
        }

        private HttpOdpoved Vyrid(HttpPozadavek p)
        {
            if (p.Host == SluzbaSMS.SERVER)
                return _sluzba.Vyrid(p);
            if (_stranky.Obsluhuje(p.Host))
                return _stranky.Vyrid(p);
            if (_komunikatory.Obsluhuje(p.Host))
                return _komunikatory.Vyrid(p);
            return HttpOdpoved.Chyba(502, "Neznámý server " + p.Host);
        }

        private void Zapis(string format, params object[] args)
        {
            TextWriter zaznam = Zaznam;
            if (zaznam != null)
                lock (zaznam)
                    zaznam.WriteLine(format, args);
        }

        /// <summary>The stubs folder above the program (stubs/StubServer/bin, or a test's bin).</summary>
        private static string NajdiSlozkuStubu()
        {
            for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar)))
            {
                if (File.Exists(Path.Combine(dir, "data", SluzbaSMS.SOUBOR_UCTU)))
                    return dir;
                if (File.Exists(Path.Combine(dir, "stubs", "data", SluzbaSMS.SOUBOR_UCTU)))
                    return Path.Combine(dir, "stubs");
            }
            throw new DirectoryNotFoundException("Složka stubs/ nenalezena.");
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : VYCHOZI_PORT;
            string slozkaStubu = NajdiSlozkuStubu();
            string slozkaDat = args.Length > 1 ? args[1] : Path.Combine(slozkaStubu, "data", "state");
            StubServer server = new StubServer(port, slozkaDat, slozkaStubu);
            server.Zaznam = Console.Out;
            server.Start();
            Console.WriteLine("Stub proxy: http_proxy=http://127.0.0.1:{0}  data: {1}", server.Port, Path.GetFullPath(slozkaDat));
            foreach (string ucet in server.Sluzba.Ucty())
                Console.WriteLine("  účet služby: {0}", ucet);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
