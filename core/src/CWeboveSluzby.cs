/*
 * Fetches HTML, XML, images and raw bytes over HTTP or HTTPS for one session, sharing a cookie
 * store, the current protocol and host, and the last URL as Referer. Every fetch builds its
 * request through SetStandardRequest and joins relative paths with GetFullPath. The page and image
 * methods turn automatic redirects off, pass Set-Cookie text to SetCookies, and follow a Location
 * header by calling themselves again after NormalizeLocation, up to MAX_PRESMEROVANI hops. Each
 * response overwrites the stored host and port, so a later relative path goes to the server that
 * answered last. The response is closed however a fetch ends.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace core
{
  /// <summary>
  /// Třída poskytuje funkcionalitu pro stahování URL složky
  /// </summary>
  public class CWeboveSluzby
  {
        #region constants

        public const string ROOT_PATH = "/";

        private const string HEADER_SET_COOKIE = "Set-Cookie";
        private const string HEADER_LOCATION = "location";
        private const string HEADER_CONTENT_TYPE = "Content-Type";
        private const string HEADER_CHARSET = "charset=";
        private const string HEADER_X_WWW_FORM = "application/x-www-form-urlencoded";
        private const string HEADER_METHOD_GET = "GET";
        private const string HEADER_METHOD_POST = "POST";
        /// <summary>
        /// Browser-style User-Agent that SetStandardRequest puts on every request; the XML methods
        /// replace it afterwards.
        /// </summary>
        private const string HEADER_USER_AGENT = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
        private const string HEADER_ACCEPT = "image/gif, image/jpeg, image/pjpeg, application/x-ms-application, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, application/x-silverlight, application/x-silverlight-2-b2, */*";
        private const string HEADER_ACCEPT_LANGUAGE_NAME = "Accept-Language";
        private const string HEADER_ACCEPT_LANGUAGE_VALUE = "cs";

        /// <summary>
        /// SetCookies cuts these domain attributes out of the Set-Cookie text, so those cookies are
        /// filed under the host of the Uri built there.
        /// </summary>
        private const string REPLACE_DOMAIN_1 = "Domain=sms.t-zones.cz;";
        private const string REPLACE_DOMAIN_2 = "Domain=.client.tmo.cz;";
        private const string REPLACE_DOMAIN_3 = "; domain=portace.vodafone.cz";
        private const string REPLACE_DOMAIN_4 = "; domain=1188.cz";
        private const string REPLACE_DOMAIN_5 = "; domain=.1188.cz";

        /// <summary>
        /// Plain concatenation with no separator, so Protokol must end with "://" and a relative
        /// path must start with "/".
        /// </summary>
        private const string FORMAT_FULLPATH = "{0}{1}{2}";

        /// <summary>
        /// Most Location headers one page or image fetch follows, as many as the framework's own
        /// redirects; a longer chain, such as a loop, ends with a WebException.
        /// </summary>
        private const int MAX_PRESMEROVANI = 50;

        #endregion

        #region variables

        /// <summary>
        /// Protokol GET metody
        /// </summary>
        private string _protokol;
        /// <summary>
        /// DNS jméno nebo IP adresa cílového serveru
        /// </summary>
        private string _server;

        /// <summary>
        /// hlavičky
        /// </summary>
        private Dictionary<string, string> _headers = new Dictionary<string, string>();

        /// <summary>
        /// URL of the last page, form or XML request, sent as Referer by SetStandardRequest; it is
        /// null until the first such request completes.
        /// </summary>
        private string _referrer = null;

        /// <summary>
        /// Single cookie store handed to every request and merged into by SetCookies;
        /// GetXMLDocument reassigns it from the request, which already holds this same object.
        /// </summary>
        CookieContainer m_Container;

        /// <summary>
        /// Location headers followed so far in the current page or image fetch.
        /// </summary>
        private int _presmerovani;

        #endregion

        #region public properties

        /// <summary>
        /// Protokol GET metody
        /// </summary>
        public string Protokol
        {
            set
            {
                _protokol = value;
            }
            get
            {
                return _protokol;
            }
        }

        /// <summary>
        /// DNS jméno nebo IP adresa cílového serveru
        /// </summary>
        public string Server
        {
            // Every request overwrites this with the host (and port) that answered, so a value set
            // here lasts only until the next response.
            set
            {
                _server = value;
            }
            get
            {
                return _server;
            }
        }

        /// <summary>
        /// Zapouzřené cookies
        /// </summary>
        public CookieContainer Cookies
        {
            get
            {
                return m_Container;
            }
        }

        public string Referrer
        {
            get { return _referrer; }
            set { _referrer = value; }
        }

        /// <summary>
        /// Seznam hlaviček
        /// </summary>
        public Dictionary<string, string> Headers
        {
            // Extra headers that GetPage adds to POST requests only; they are added again on every
            // call and are never cleared here.
            get
            {
                return _headers;
            }
            set
            {
                _headers = value;
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Konstruktor objektu pro stahování stránek serveru pomocí metody GET
        /// </summary>
        public CWeboveSluzby()
        {
            // Only the cookie store is created here; Protokol and Server stay null, which
            // string.Format turns into empty text, so set both before requesting a relative path.
            m_Container = new CookieContainer();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Vrací html obsah stránky pomocí metody GET
        /// </summary>
        public string GetPageGET()
        {
            return GetPageGET(CWeboveSluzby.ROOT_PATH);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody GET
        /// </summary>
        /// <param name="safe">bezpecne cteni paketu</param>
        public string GetPageGET(bool safe)
        {
            return GetPageGET(CWeboveSluzby.ROOT_PATH, safe);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody GET
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        public string GetPageGET(string path)
        {
            return GetPageGET(path, false);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody GET
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        /// <param name="safe">bezpecne cteni paketu</param>
        public string GetPageGET(string path, bool safe)
        {
            string url;
            HttpWebResponse adResponse = null;
            string encoding;
            StringBuilder sb = new StringBuilder();

            if (!path.StartsWith("http://") && !path.StartsWith("https://"))
            {
                url = GetFullPath(path);
            }
            else
            {
                url = path;
            }

            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            // The request is created after the process-wide certificate callback has been
            // replaced, so that check governs this connection.
            SetStandardRequest(webRequest);
            // Redirects are followed by hand below, so each hop's Set-Cookie passes through
            // SetCookies and each hop updates the host and the Referer.
            webRequest.AllowAutoRedirect = false;

            // Version, Path and Domain are reset on every stored cookie that matches this URI
            // before it is sent; Version 0 is the plain cookie form.
            foreach (Cookie c in webRequest.CookieContainer.GetCookies(webRequest.RequestUri))
            {
                c.Version = 0;
                c.Path = null;
                c.Domain = null;
            }
            // GetResponse throws WebException for error status codes, so nothing below runs and
            // the host and Referer keep their old values.
            adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                // The indexer joins all Set-Cookie headers of the response into one comma-separated
                // string, which SetCookies parses as a list.
                if (!string.IsNullOrEmpty(adResponse.Headers[HEADER_SET_COOKIE]))
                {
                    SetCookies(adResponse.Headers[HEADER_SET_COOKIE]);
                }

                // This runs after SetCookies, so the cookies above were filed under the host held
                // before this response.
                _server = adResponse.ResponseUri.Authority;
                _referrer = url;

                // Null when the response has no Location header; a relative value is resolved against
                // this hop's URL.
                string newLocation = NormalizeLocation(adResponse.Headers.Get(HEADER_LOCATION), url);

                if (!string.IsNullOrEmpty(newLocation))
                {
                    //presmerovat jinam
                    adResponse.Close();
                    // Each redirect adds one recursive call with the same safe flag, and the next hop
                    // sends this URL as its Referer.
                    if (++_presmerovani > MAX_PRESMEROVANI)
                        throw new WebException("Příliš mnoho přesměrování: " + url);
                    return GetPageGET(newLocation, safe);
                }
                else
                {
                    encoding = adResponse.Headers.Get(HEADER_CONTENT_TYPE) ?? string.Empty;
                    Stream stream = adResponse.GetResponseStream();
                    Encoding systemEncoding = null;
                    // Example: 'text/html; charset="UTF-8"; x=y' leaves UTF-8 for GetEncoding, without
                    // the quotes and later parameters; with no Content-Type or no charset the encoding
                    // stays null and a default is used below.
                    if (encoding.IndexOf(CWeboveSluzby.HEADER_CHARSET) > -1)
                    {
                        encoding = encoding.Remove(0, encoding.LastIndexOf(CWeboveSluzby.HEADER_CHARSET) + CWeboveSluzby.HEADER_CHARSET.Length).Split(';')[0].Trim().Trim('"');
                        systemEncoding = Encoding.GetEncoding(encoding);
                    }

                    if (safe)
                    {
                        // All bytes are read first and decoded at once, falling back to
                        // Encoding.Default, the system code page, when no charset was given.
                        byte[] bytes = GetBytesSafe(stream);
                        sb.Append(systemEncoding != null ? systemEncoding.GetString(bytes) : Encoding.Default.GetString(bytes));
                    }
                    else
                    {
                        // Without a charset the StreamReader decodes as UTF-8 unless the body starts
                        // with a byte order mark naming another encoding.
                        System.IO.StreamReader objreader = systemEncoding != null ? new System.IO.StreamReader(stream, systemEncoding) : new System.IO.StreamReader(stream);
                        char[] rdBuffer = new char[256];
                        int rdcBufferCount;
                        rdcBufferCount = objreader.Read(rdBuffer, 0, 256);
                        while (rdcBufferCount > 0)
                        {
                            sb.Append(new string(rdBuffer, 0, rdcBufferCount));
                            rdcBufferCount = objreader.Read(rdBuffer, 0, 256);
                        }
                    }
                    return sb.ToString();
                }
            }
            finally
            {
                adResponse.Close();
                _presmerovani = 0;
            }
        }


        /// <summary>
        /// Vrací html obsah stránky pomocí metody POST
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        public string GetPage(string path)
        {
            return GetPage(path, null);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody POST
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        /// <param name="safe">bezpecne cteni paketu</param>
        public string GetPage(string path, bool safe)
        {
            return GetPage(path, null, safe);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody POST
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        /// <param name="parameters">Parametry</param>
        public string GetPage(string path, string parameters)
        {
            return GetPage(path, parameters, false);
        }

        /// <summary>
        /// Vrací html obsah stránky pomocí metody POST
        /// </summary>
        /// <param name="path">Cesta ke stránce</param>
        /// <param name="parameters">Parametry</param>
        /// <param name="safe">bezpecne cteni paketu</param>
        public string GetPage(string path, string parameters, bool safe)
        {
            string url;
            HttpWebResponse adResponse = null;
            string encoding;
            StringBuilder sb = new StringBuilder();

            if (!path.StartsWith("http://") && !path.StartsWith("https://"))
            {
                url = GetFullPath(path);
            }
            else
            {
                url = path;
            }

            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);

			SetStandardRequest(webRequest);

            webRequest.Headers.Add("Pragma", "no-cache");
            foreach(KeyValuePair<string, string> header in _headers)
            {
                webRequest.Headers.Add(header.Key, header.Value);
            }

            // This must come after SetStandardRequest, which sets the method to GET.
            webRequest.Method = CWeboveSluzby.HEADER_METHOD_POST;
            webRequest.ContentType = CWeboveSluzby.HEADER_X_WWW_FORM;
            webRequest.AllowAutoRedirect = false;

            Stream requestStream;
            // With null parameters no body is written and ContentLength is 0; an empty string
            // still opens the stream and writes an empty body.
            if (parameters != null)
            {
                int start, pos;
				byte[] content;
				StringBuilder parameterSource = new StringBuilder();
				// These delimiters are copied unchanged while the text between them is decoded
				// and URL-encoded again, so the fixed names and values may stay raw and callers
				// pass the values they insert URL-encoded (a raw "&" or "=" would split them).
				char[] charsToSearch = new char[] { '?', '=', '&' };

				start = 0;
				bool moreSegments = true;
				// Example: "a=x y&b=1%262" becomes "a=x+y&b=1%262", because "a", "x y", "b" and
				// "1%262" are encoded one by one and each "=" or "&" is copied. Input ending in a
				// delimiter stops when start reaches the length.
				while (moreSegments && start < parameters.Length)
				{
					// Index of the next delimiter at or after start, or -1 when only the last
					// segment is left.
					pos = parameters.IndexOfAny(charsToSearch, start);
					if (pos == -1)
					{
						parameterSource.Append(System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlDecode(parameters.Substring(start, parameters.Length - start))));
						moreSegments = false;
						break;
					}
					parameterSource.Append(System.Web.HttpUtility.UrlEncode(System.Web.HttpUtility.UrlDecode(parameters.Substring(start, pos - start))));
					parameterSource.Append(parameters.Substring(pos, 1));
					start = pos + 1;
				}

				// The encoded text is pure ASCII, so its UTF-8 bytes match its length;
				// ContentLength must be set before the request stream is opened.
				content = Encoding.UTF8.GetBytes(parameterSource.ToString());
				webRequest.ContentLength = content.Length;
				requestStream = webRequest.GetRequestStream();
				requestStream.Write(content, 0, content.Length);
				requestStream.Close();
            }
            else
            {
                webRequest.ContentLength = 0;
            }

            // Unlike GetPageGET, only Version and Path are reset here; Domain is kept.
            foreach(Cookie c in webRequest.CookieContainer.GetCookies(webRequest.RequestUri))
            {
                c.Version = 0;
                c.Path = null;
            }
            
			adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                if (!string.IsNullOrEmpty(adResponse.Headers[HEADER_SET_COOKIE]))
                {
                    SetCookies(adResponse.Headers[HEADER_SET_COOKIE]);
                }

                _server = adResponse.ResponseUri.Authority;
                _referrer = url;

                string newLocation = NormalizeLocation(adResponse.Headers.Get(HEADER_LOCATION), url);

                if(!string.IsNullOrEmpty(newLocation))
                {
                    //presmerovat jinam
                    adResponse.Close();
                    // The redirect target is requested with GET, without the form body or the extra
                    // headers.
                    return GetPageGET(newLocation, safe);
                }
                else
                {
                    encoding = adResponse.Headers.Get(HEADER_CONTENT_TYPE) ?? string.Empty;
                    Stream stream = adResponse.GetResponseStream();
                    Encoding systemEncoding = null;
                    if (encoding.IndexOf(CWeboveSluzby.HEADER_CHARSET) > -1)
                    {
                        encoding = encoding.Remove(0, encoding.LastIndexOf(CWeboveSluzby.HEADER_CHARSET) + CWeboveSluzby.HEADER_CHARSET.Length).Split(';')[0].Trim().Trim('"');
                        systemEncoding = Encoding.GetEncoding(encoding);
                    }

                    if (safe)
                    {
                        byte[] bytes = GetBytesSafe(stream);
                        sb.Append(systemEncoding != null ? systemEncoding.GetString(bytes) : Encoding.Default.GetString(bytes));
                    }
                    else
                    {
                        System.IO.StreamReader objreader = systemEncoding != null ? new System.IO.StreamReader(stream, systemEncoding) : new System.IO.StreamReader(stream);
                        char[] rdBuffer = new char[256];
                        int rdcBufferCount;
                        rdcBufferCount = objreader.Read(rdBuffer, 0, 256);
                        while (rdcBufferCount > 0)
                        {
                            sb.Append(new string(rdBuffer, 0, rdcBufferCount));
                            rdcBufferCount = objreader.Read(rdBuffer, 0, 256);
                        }
                    }
                    return sb.ToString();
                }
            }
            finally
            {
                adResponse.Close();
            }
        }

        /// <summary>
        /// Vrací xml dokument
        /// </summary>
        /// <param name="path">Cesta</param>
        public System.Xml.XmlDocument GetXMLDocument(string path)
        {
            // Fetches and parses an XML document with GET; the path always goes through
            // GetFullPath.
            string url;
            HttpWebResponse adResponse = null;

            url = GetFullPath(path);

            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            SetStandardRequest(webRequest);
            // Sets a text/xml Content-Type on the GET and replaces the browser User-Agent from
            // SetStandardRequest.
            webRequest.ContentType = "text/xml";
            webRequest.UserAgent = "SMS posilac Zenrerel";

            // AllowAutoRedirect keeps its default of true here, so the framework follows redirects
            // itself and the Location check below sees only a final response that still carries
            // one.
            adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                // With a CookieContainer on the request, the framework has already stored any cookies
                // this response set; this line only fills the response's own list.
                adResponse.Cookies = webRequest.CookieContainer.GetCookies(webRequest.RequestUri);
                m_Container = webRequest.CookieContainer;
                _server = adResponse.ResponseUri.Authority;

                string newLocation = NormalizeLocation(adResponse.Headers.Get(HEADER_LOCATION), url);

                if (!string.IsNullOrEmpty(newLocation))
                {
                    //presmerovat jinam
                    adResponse.Close();
                    return GetXMLDocument(newLocation);
                }

                Stream stream = adResponse.GetResponseStream();

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(stream);

                _referrer = url;

                return doc;
            }
            finally
            {
                adResponse.Close();
            }
        }

        /// <summary>
        /// Posts an XML string as a UTF-8 text/xml body and parses the XML reply; if a Location
        /// header remains, the same XML is posted there again.
        /// </summary>
        public System.Xml.XmlDocument PostXMLDocument(string path, string xml)
        {
            string url;
            HttpWebResponse adResponse = null;

            url = GetFullPath(path);

            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            SetStandardRequest(webRequest);
            webRequest.Method = CWeboveSluzby.HEADER_METHOD_POST;
            webRequest.ContentType = "text/xml";
            webRequest.UserAgent = "SMS posilac Zenrerel";

            Stream requestStream;
            byte[] content = Encoding.UTF8.GetBytes(xml);
            webRequest.ContentLength = content.Length;
            requestStream = webRequest.GetRequestStream();
            requestStream.Write(content, 0, content.Length);
            requestStream.Close();

            adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                adResponse.Cookies = webRequest.CookieContainer.GetCookies(webRequest.RequestUri);
                _server = adResponse.ResponseUri.Authority;

                string newLocation = NormalizeLocation(adResponse.Headers.Get(HEADER_LOCATION), url);

                if (!string.IsNullOrEmpty(newLocation))
                {
                    //presmerovat jinam
                    adResponse.Close();
                    return PostXMLDocument(newLocation, xml);
                }

                Stream stream = adResponse.GetResponseStream();

                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.XmlResolver = null;
                doc.Load(stream);

                _referrer = url;

                return doc;
            }
            finally
            {
                adResponse.Close();
            }
        }
        public System.Drawing.Image GetImage(string path)
        {
            return GetImage(path, false);
        }

        /// <summary>
        /// Downloads an image with redirects followed by hand and cookies merged as in GetPageGET,
        /// but leaves the Referer unchanged.
        /// </summary>
        public System.Drawing.Image GetImage(string path, bool safe)
        {
            string url;
            HttpWebResponse adResponse = null;
            if (!path.StartsWith("http://") && !path.StartsWith("https://"))
            {
                url = GetFullPath(path);
            }
            else
            {
                url = path;
            }


            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            SetStandardRequest(webRequest);

            webRequest.Accept = "*/*";
            webRequest.ContentType = CWeboveSluzby.HEADER_X_WWW_FORM;
            webRequest.AllowAutoRedirect = false;

            adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                if (!string.IsNullOrEmpty(adResponse.Headers[HEADER_SET_COOKIE]))
                {
                    SetCookies(adResponse.Headers[HEADER_SET_COOKIE]);
                }

                _server = adResponse.ResponseUri.Authority;

                string newLocation = NormalizeLocation(adResponse.Headers.Get(HEADER_LOCATION), url);

                if (!string.IsNullOrEmpty(newLocation))
                {
                    //presmerovat jinam
                    adResponse.Close();
                    // The redirect target is read with the same safe flag.
                    if (++_presmerovani > MAX_PRESMEROVANI)
                        throw new WebException("Příliš mnoho přesměrování: " + url);
                    return GetImage(newLocation, safe);
                }

                Stream stream = adResponse.GetResponseStream();

                System.Drawing.Image resultImage;
                if (safe)
                {
                    resultImage = GetImageSafe(stream);
                }
                else
                {
                    // Image.FromStream needs its stream open for the image's lifetime, so the pixels
                    // are copied into a new Bitmap before the response is closed.
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                    {
                        resultImage = new System.Drawing.Bitmap(image);
                    }
                }

                return resultImage;
            }
            finally
            {
                adResponse.Close();
                _presmerovani = 0;
            }
        }

        /// <summary>
        /// The whole stream is buffered before decoding, so the returned image does not depend on
        /// the network stream.
        /// </summary>
        private System.Drawing.Image GetImageSafe(Stream inputStream)
        {
            List<byte> bytes = new List<byte>();
            int b;
            try
            {
                // Reads one byte at a time until -1; an exception stops the read and keeps the
                // bytes received so far, which FromStream must then decode.
                for (b = inputStream.ReadByte(); b > -1; b = inputStream.ReadByte())
                {
                    bytes.Add((byte)b);
                }
            }
            catch
            {
                //v tom pripade... to je spatne, ale nelze to otestovat na simulatoru
            }
            
            System.Drawing.Image result;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                memoryStream.Write(bytes.ToArray(), 0, bytes.Count);
                // Write leaves the position at the end; without this rewind FromStream would find
                // no data.
                memoryStream.Position = 0;
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
                {
                    result = new System.Drawing.Bitmap(image);
                }
            }
            return result;
        }

        /// <summary>
        /// Same byte-by-byte read as GetImageSafe; a failing read returns whatever arrived before
        /// the error, possibly nothing.
        /// </summary>
        private byte[] GetBytesSafe(Stream inputStream)
        {
            List<byte> bytes = new List<byte>();
            int b;
            try
            {
                for (b = inputStream.ReadByte(); b > -1; b = inputStream.ReadByte())
                {
                    bytes.Add((byte)b);
                }
            }
            catch
            {
                //v tom pripade... to je spatne, ale nelze to otestovat na simulatoru
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Copies a whole response body into memory; redirects are left to the framework, and
        /// cookies reach the shared store through the request's container.
        /// </summary>
        public System.IO.Stream GetStream(string path)
        {
            string url;
            HttpWebResponse adResponse = null;
            MemoryStream oStream = new MemoryStream();

            url = GetFullPath(path);

            //ověřování certifikatu
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(ValidateCertificateCallback);

            //zaslani pozadavku na aplikacni server 
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            SetStandardRequest(webRequest);
            webRequest.ContentType = CWeboveSluzby.HEADER_X_WWW_FORM;
            
            adResponse = (HttpWebResponse)webRequest.GetResponse();
            try
            {
                adResponse.Cookies = webRequest.CookieContainer.GetCookies(webRequest.RequestUri);
                _server = adResponse.ResponseUri.Authority;

                Stream stream = adResponse.GetResponseStream();
                // CopyTo leaves the memory stream at its end, so it is rewound for the reader.
                stream.CopyTo(oStream);
                oStream.Position = 0;

                return oStream;
            }
            finally
            {
                adResponse.Close();
            }
        }

        #endregion

        /// <summary>
        /// Accepts a server certificate only when the platform reported no SSL policy errors; each
        /// fetch installs it as the static ServicePointManager callback, so it governs every HTTPS
        /// connection in the process.
        /// </summary>
        public static bool ValidateCertificateCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
        #region private methods

        /// <summary>
        /// Absolute URLs and paths from the root pass through unchanged, other relative values are
        /// resolved against the previous URL, and an empty header gives null, which ends the
        /// redirect chain.
        /// </summary>
        private string NormalizeLocation(string location, string previousUrl)
        {
            if (string.IsNullOrEmpty(location))
            {
                return null;
            }
            if (!location.StartsWith("http://") && !location.StartsWith("https://") && !location.StartsWith("/"))
            {
                if (previousUrl.LastIndexOf('/') - 1 == previousUrl.IndexOf("//"))
                {
                    return string.Format("/{0}", location);
                }
                else
                {
                    return string.Format("{0}/{1}", previousUrl.Substring(0, previousUrl.LastIndexOf('/')), location);
                }
            }
            else
            {
                return location;
            }
        }

        /// <summary>
        /// Setup shared by every request: GET, browser headers, Referer from the last URL and the
        /// shared cookie store; callers that post must set Method after this call.
        /// </summary>
        private void SetStandardRequest(HttpWebRequest request)
        {
            request.Method = CWeboveSluzby.HEADER_METHOD_GET;
            request.UserAgent = CWeboveSluzby.HEADER_USER_AGENT;
            request.Accept = CWeboveSluzby.HEADER_ACCEPT;
            request.Referer = _referrer;
            request.CookieContainer = m_Container;
            request.Headers.Add(CWeboveSluzby.HEADER_ACCEPT_LANGUAGE_NAME, CWeboveSluzby.HEADER_ACCEPT_LANGUAGE_VALUE);
        }

        /// <summary>
        /// Metoda zpracuje cookies
        /// </summary>
        /// <param name="cookies">Nezpracované cookies</param>
        private void SetCookies(string cookies)
        {
            // Parses raw Set-Cookie text for the current host and merges it into m_Container by
            // name, updating existing cookies, adding new ones and then expiring duplicates. Any
            // exception drops the whole header without notice.
            try
            {
                cookies = cookies.Replace(REPLACE_DOMAIN_1, string.Empty).Replace(REPLACE_DOMAIN_2, string.Empty).Replace(REPLACE_DOMAIN_3, string.Empty).
                    Replace(REPLACE_DOMAIN_4, string.Empty).Replace(REPLACE_DOMAIN_5, string.Empty);

                CookieContainer container = new CookieContainer();

                // Built from the protocol and host held at call time; if either is unset, the Uri
                // constructor throws and the catch below discards every cookie.
                Uri newUri = new Uri(_protokol + _server);
                container.SetCookies(newUri, cookies);

                // Each parsed cookie gets Version 0 and no path before it is matched against the
                // stored cookies for the same URI.
                foreach (Cookie cookie in container.GetCookies(newUri))
                {
                    cookie.Version = 0;
                    cookie.Path = null;
                    bool found = false;
                    // Cookies are matched by name only; the first stored cookie with that name
                    // takes the new value, expiry and discard flag.
                    foreach (Cookie currentCookie in m_Container.GetCookies(newUri))
                    {
                        if (currentCookie.Name == cookie.Name)
                        {
                            currentCookie.Value = cookie.Value;
                            currentCookie.Expires = cookie.Expires;
                            currentCookie.Discard = cookie.Discard;

                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        // A cookie with a new name is added as parsed, and its Domain is cleared
                        // only after Add.
                        m_Container.Add(cookie);
                        cookie.Domain = null;
                    }
                }

                // Leaves one live cookie per name: for live cookies A then B with the same name,
                // the pass for A expires B, and the pass for B then skips because B is expired.
                foreach (Cookie cookie in m_Container.GetCookies(newUri))
                {
                    foreach (Cookie currentCookie in m_Container.GetCookies(newUri))
                    {
                        if (!object.ReferenceEquals(currentCookie, cookie) &&
                            currentCookie.Name == cookie.Name &&
                            !currentCookie.Expired &&
                            !cookie.Expired)
                        {
                            currentCookie.Expired = true;
                        }
                    }
                }
            }
            catch
            {
                //nemusí to nést vždy s sebou nějaké cookies... tak když to spadne, tak to nevadí
            }
        }

        /// <summary>
        /// A relative path joined to the current protocol and host; an absolute URL, such as a
        /// redirect's Location, is used as it is.
        /// </summary>
        private string GetFullPath(string path)
        {
            if (path.StartsWith("http://") || path.StartsWith("https://"))
                return path;
            return string.Format(CWeboveSluzby.FORMAT_FULLPATH, _protokol, _server, path);
        }

        #endregion    
  }
}
