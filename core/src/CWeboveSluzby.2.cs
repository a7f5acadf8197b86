using System;
using System.Net;
using System.Text;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;



namespace core
{
	/// <summary>Zapouzdřuje jeden web</summary>
	public class CWeboveSluzby
	{
		//protokol, server
		private string m_Protocol;
		private string m_Server;
		/// <summary>
		/// The last requested URL, sent as the Referer of the next request made by this instance.
		/// </summary>
		private string m_Referrer;

		/// <summary>
		/// A single shared container, so cookies persist across all requests made by this instance.
		/// </summary>
		private CookieContainer m_Container;

		/// <summary>
		/// Location headers followed so far in the current page or image fetch; a chain longer
		/// than 50, such as a loop, ends with a WebException.
		/// </summary>
		private int m_Redirects;

		/// <summary>Nastaví protokol (http:// nebo https://). Vždy je nutné nastavit Server a Protocol</summary>
		public string Protocol
		{
			set{m_Protocol = value;}
			get{return m_Protocol;}
		}

		/// <summary>Nastaví server. Vždy je nutné nastavit Server a Protocol</summary>
		public string Server
		{
			get{return m_Server;}
			set{m_Server = value;}
		}

		/// <summary>CookieContainer pro dané připojení</summary>
		public CookieContainer Cookies
		{
			get{return m_Container;}
		}

		/// <summary>Konstruktor</summary>
		public CWeboveSluzby()
		{
			m_Container = new CookieContainer();
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		/// <param name="path">cela cesta k webove sluzbe (adresar/soubor.php)</param>
		/// <returns>vrátí HTML kód stránky</returns>
		public string GetPageGET(string path)
		{
			return GetPageGET(path, false);
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		/// <param name="path">cela cesta k webove sluzbe (adresar/soubor.php)</param>
		/// <param name="safe">Příznak znamenající zda načítat pomocí bezpečné metody (pomalejší)</param>
		/// <returns>vrátí HTML kód stránky</returns>
		public string GetPageGET(string path, bool safe)
		{
			string request;
			HttpWebResponse response = null;
			string contentType = "";

			StringBuilder stringResult = new StringBuilder();
			
			HttpWebRequest sendedRequest;
			Stream responseStream;
			Encoding encoding = null;

			// Absolute URLs are used as given; anything else is appended to Protocol + Server, so
			// both must be set beforehand.
			if (path.StartsWith("http://") || path.StartsWith("https://"))
			{
				request = path;
			}
			else
			{
				request = m_Protocol + m_Server + path;
			}

			// Replaces a process-wide callback; this affects every HTTPS connection in the
			// application, not just this instance.
			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);
			// Redirects are followed manually below so that Set-Cookie headers on every hop go
			// through SetCookies.
			sendedRequest.AllowAutoRedirect = false;

			//příprava na nastavení cookies
			foreach (Cookie ck in sendedRequest.CookieContainer.GetCookies(sendedRequest.RequestUri))
			{
				// Stored cookies are reset to version 0 with no path or domain before sending, so
				// the server receives them as plain name=value pairs.
				ck.Version = 0;
				ck.Path = null;
				ck.Domain = null;
			}

			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				//nastavení cookies
				if (!string.IsNullOrEmpty(response.Headers["Set-Cookie"]))
				{
					SetCookies(response.Headers["Set-Cookie"]);
				}
				// Server follows the responding host and port; later relative paths resolve against it.
				m_Server = response.ResponseUri.Authority;

				m_Referrer = request;

				// A redirect is followed recursively with GET, keeping the safe flag, for at most 50
				// hops.
				string location = NormalizeLocation(response.Headers.Get("location"), request);
				if (!string.IsNullOrEmpty(location))
				{
					response.Close();
					if (++m_Redirects > 50)
						throw new WebException("Příliš mnoho přesměrování: " + request);
					return GetPageGET(location, safe);
				}

				contentType = response.Headers.Get("Content-Type") ?? "";
				responseStream = response.GetResponseStream();
				// The text after the last "charset=", up to a ";" and without quotes, is passed to
				// GetEncoding; for example, 'text/html; charset="windows-1250"' yields windows-1250.
				if (contentType.IndexOf("charset=") > -1)
				{
					contentType = contentType.Remove(0, contentType.LastIndexOf("charset=") + ("charset=").Length).Split(';')[0].Trim().Trim('"');
					encoding = Encoding.GetEncoding(contentType);
				}

				// The safe path reads all bytes first and decodes without a detected charset using
				// Encoding.Default, the system code page, not UTF-8.
				if (safe)
				{
					byte[] buffer = GetBytesSafe(responseStream);
					stringResult.Append(encoding != null ? encoding.GetString(buffer) : Encoding.Default.GetString(buffer));
				}
				else
				{
					StreamReader stRead = encoding != null ? new StreamReader(responseStream, encoding) : new StreamReader(responseStream);
					Char[] buffer = new Char[256];
					int count = stRead.Read(buffer, 0, 256);
					while (count > 0)
					{
						stringResult.Append(new String(buffer, 0, count));
						count = stRead.Read(buffer, 0, 256);
					}
				}

				return stringResult.ToString();
			}
			finally
			{
				response.Close();
				m_Redirects = 0;
			}
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		public string GetPage(string path)
		{
			return GetPage(path, null);
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		/// <param name="path">cela cesta k webove sluzbe (adresar/soubor.php)</param>
		/// <param name="safe">Příznak znamenající zda načítat pomocí bezpečné metody (pomalejší)</param>
		public string GetPage(string path, bool safe)
		{
			return GetPage(path, null, safe);
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		public string GetPage(string path, string parameters)
		{
			return GetPage(path, parameters, false);
		}

		/// <summary>Načte stránku pro webovou službu</summary>
		/// <param name="path">cela cesta k webove sluzbe (adresar/soubor.php)</param>
		/// <param name="parameters">POST parametry</param>
		/// <param name="safe">Příznak znamenající zda načítat pomocí bezpečné metody (pomalejší)</param>
		/// <returns>vrátí HTML kód stránky</returns>
		public string GetPage(string path, string parameters, bool safe)
		{
			string request;
			HttpWebResponse response = null;
			string contentType = "";

			StringBuilder stringResult = new StringBuilder();

			HttpWebRequest sendedRequest;
			Stream responseStream, webStream;
			Encoding encoding = null;

			if (path.StartsWith("http://") || path.StartsWith("https://"))
			{
				request = path;
			}
			else
			{
				request = m_Protocol + m_Server + path;
			}

			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);
			sendedRequest.Headers.Add("Pragma", "no-cache");
			sendedRequest.Method = "POST";
			sendedRequest.ContentType = "application/x-www-form-urlencoded";
			sendedRequest.AllowAutoRedirect = false;
			
			if (parameters != null)
			{
				StringBuilder strBuilder = new StringBuilder();
				// Only the text between ?, = and & is URL-encoded, while the separators are kept;
				// for example, "a=b c&d=e" becomes "a=b+c&d=e".
				char[] delimiters = new char[] {'?', '=', '&'};
				int start = 0;
				int pos;
				bool loop = true;

				while ((loop) && (start < parameters.Length))
				{
					pos = parameters.IndexOfAny(delimiters, start);
					if (pos == -1)
					{
						strBuilder.Append(HttpUtility.UrlEncode(parameters.Substring(start, parameters.Length - start)));
						loop = false;
					}
					else
					{
						strBuilder.Append(HttpUtility.UrlEncode(parameters.Substring(start, pos - start)));
						strBuilder.Append(parameters.Substring(pos, 1));
						start = pos + 1;
					}
				}
				parameters = strBuilder.ToString();

				byte[] data = Encoding.UTF8.GetBytes(parameters);
				
				sendedRequest.ContentLength = data.Length;
                
				webStream = sendedRequest.GetRequestStream();
				webStream.Write(data, 0, data.Length);
				webStream.Close();
			}
			else
			{
				// A POST with no body still needs Content-Length 0 to be set explicitly.
				sendedRequest.ContentLength = 0;
			}

			//příprava na nastavení cookies
			foreach (Cookie ck in sendedRequest.CookieContainer.GetCookies(sendedRequest.RequestUri))
			{
				ck.Version = 0;
				ck.Path = null;
			}

			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				//nastavení cookies
				if (!string.IsNullOrEmpty(response.Headers["Set-Cookie"]))
				{
					SetCookies(response.Headers["Set-Cookie"]);
				}
				m_Server = response.ResponseUri.Authority;

				m_Referrer = request;

				string location = NormalizeLocation(response.Headers.Get("location"), request);
				if (!string.IsNullOrEmpty(location))
				{
					response.Close();
					// After a POST, the redirect target is fetched with GET.
					return GetPageGET(location, safe);
				}

				contentType = response.Headers.Get("Content-Type") ?? "";
				responseStream = response.GetResponseStream();
				if (contentType.IndexOf("charset=") > -1)
				{
					contentType = contentType.Remove(0, contentType.LastIndexOf("charset=") + ("charset=").Length).Split(';')[0].Trim().Trim('"');
					encoding = Encoding.GetEncoding(contentType);
				}

				if (safe)
				{
					byte[] buffer = GetBytesSafe(responseStream);
					stringResult.Append(encoding != null ? encoding.GetString(buffer) : Encoding.Default.GetString(buffer));
				}
				else
				{
					StreamReader stRead = encoding != null ? new StreamReader(responseStream, encoding) : new StreamReader(responseStream);
					Char[] buffer = new Char[256];
					int count = stRead.Read(buffer, 0, 256);
					while (count > 0)
					{
						stringResult.Append(new String(buffer, 0, count));
						count = stRead.Read(buffer, 0, 256);
					}
				}

				return stringResult.ToString();
			}
			finally
			{
				response.Close();
			}
		}

		/// <summary>získá XML dokument na konkrétní adrese</summary>
		/// <param name="path">cela cesta k webove sluzbe (adresar/soubor.php)</param>
		/// <returns>vrátí XML kód stránky</returns>
		public XmlDocument GetXMLDocument(string path)
		{
			string request;
			HttpWebResponse response = null;
			string contentType = "";

			StringBuilder stringResult = new StringBuilder();
			
			// As in the page loaders, an absolute URL (a redirect's) is used as given.
			request = path.StartsWith("http://") || path.StartsWith("https://") ? path : m_Protocol + m_Server + path;

			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			HttpWebRequest sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);

			sendedRequest.ContentType = "text/xml";
			sendedRequest.UserAgent = "SMS posilac Zenrerel";

			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				// The container is not updated from Set-Cookie here; cookies are handled only by the
				// framework through the request's CookieContainer.
				response.Cookies = sendedRequest.CookieContainer.GetCookies(sendedRequest.RequestUri);

				m_Container = sendedRequest.CookieContainer;
				m_Server = response.ResponseUri.Authority;

				//přesměrován ?
				string location = NormalizeLocation(response.Headers.Get("location"), request);
				if (location != null && location != "")
				{
					response.Close();
					return GetXMLDocument(location);
				}

				contentType = response.Headers.Get("Content-Type");
				Stream responseStream = response.GetResponseStream();

				XmlDocument doc = new XmlDocument();
				// With no resolver, loading never fetches external DTDs or entities.
				doc.XmlResolver = null;
				doc.Load(responseStream);

				m_Referrer = request;

				return doc;
			}
			finally
			{
				response.Close();
			}
		}

		public XmlDocument PostXMLDocument(string path, string xml)
		{
			string request;
			HttpWebResponse response = null;
			string contentType = "";

			StringBuilder stringResult = new StringBuilder();
			
			request = path.StartsWith("http://") || path.StartsWith("https://") ? path : m_Protocol + m_Server + path;

			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			HttpWebRequest sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);

			sendedRequest.Method = "POST";
			sendedRequest.ContentType = "text/xml";
			sendedRequest.UserAgent = "SMS posilac Zenrerel";

			byte[] data = Encoding.UTF8.GetBytes(xml);
			sendedRequest.ContentLength = data.Length;

			Stream requestStream = sendedRequest.GetRequestStream();
			requestStream.Write(data, 0, data.Length);
			requestStream.Close();

			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				response.Cookies = sendedRequest.CookieContainer.GetCookies(sendedRequest.RequestUri);

				m_Server = response.ResponseUri.Authority;

				//přesměrován ?
				string location = NormalizeLocation(response.Headers.Get("location"), request);
				if (location != null && location != "")
				{
					response.Close();
					// The same body is posted again to the redirect target.
					return PostXMLDocument(location, xml);
				}

				contentType = response.Headers.Get("Content-Type");
				Stream responseStream = response.GetResponseStream();

				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(responseStream);

				m_Referrer = request;

				return doc;
			}
			finally
			{
				response.Close();
			}
		}

		/// <summary>získání bitmapy na specifickém umístění</summary>
		/// <param name="path">cela cesta k obrázku (adresar/soubor.php)</param>
		public Image GetImage(string path)
		{
			return GetImage(path, false);
		}

		/// <summary>získání bitmapy na specifickém umístění</summary>
		/// <param name="path">cela cesta k obrázku (adresar/soubor.php)</param>
		/// <param name="safe">Příznak znamenající zda načítat pomocí bezpečné metody (pomalejší)</param>
		public Image GetImage(string path, bool safe)
		{
			string request;
			HttpWebResponse response = null;

			if (path.StartsWith("http://") || path.StartsWith("https://"))
			{
				request = path;
			}
			else
			{
				request = m_Protocol + m_Server + path;
			}

			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			HttpWebRequest sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);
            
			sendedRequest.Accept = "*/*";
			sendedRequest.ContentType = "application/x-www-form-urlencoded";
			sendedRequest.AllowAutoRedirect = false;
			
			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				//nastavení cookies
				if (!string.IsNullOrEmpty(response.Headers["Set-Cookie"]))
				{
					SetCookies(response.Headers["Set-Cookie"]);
				}
				m_Server = response.ResponseUri.Authority;

				//přesměrován ?
				string location = NormalizeLocation(response.Headers.Get("location"), request);
				if (!string.IsNullOrEmpty(location))
				{
					response.Close();
					// The image at the redirect target loads with the same safe flag.
					if (++m_Redirects > 50)
						throw new WebException("Příliš mnoho přesměrování: " + request);
					return GetImage(location, safe);
				}

				Stream s = response.GetResponseStream();
				Image img;
				if (safe)
					img = GetImageSafe(s);
				else
					// FromStream needs its stream for the image's life, so the pixels are copied
					// before the response is closed.
					using (Image obrazek = System.Drawing.Image.FromStream(s))
						img = new Bitmap(obrazek);

				return img;
			}
			finally
			{
				response.Close();
				m_Redirects = 0;
			}
		}

		//načte obrázek ze streamu po jednotlivých bajtech
		private Image GetImageSafe(Stream inputStream) 
		{
			List<byte> bytes = new List<byte>();
			try
			{
				// Reads byte by byte; a read error ends the data silently, so a truncated image
				// may then fail inside FromStream.
				for (int i = inputStream.ReadByte(); i > -1; i = inputStream.ReadByte())
				{
					bytes.Add((byte)i);
				}
			}
			catch { }

			Image img;
			using (MemoryStream memoryStream = new MemoryStream())
			{
				memoryStream.Write(bytes.ToArray(), 0, bytes.Count);
				memoryStream.Position = 0;
				// Image.FromStream needs its stream to stay open for the life of the image, and
				// this one is disposed on return, so the pixels are copied.
				using (Image obrazek = Image.FromStream(memoryStream))
					img = new Bitmap(obrazek);
			}
			return img;
		}

		private byte[] GetBytesSafe(Stream inputStream) 
		{
			List<byte> bytes = new List<byte>();
			try
			{
				
				for (int i = inputStream.ReadByte(); i > -1; i = inputStream.ReadByte())
				{
					bytes.Add((byte)i);
				}
			}
			catch { }

			return bytes.ToArray();
		}

		/// <summary>Vrátí stream na zadané URL</summary>
		/// <param name="path">relativní cesta URL (protokol a server budou připojeny před ni)</param>
		/// <returns>Stream s obsahem z URL</returns>
		public Stream GetStream(string path)
		{
			string request;
			HttpWebResponse response = null;
			MemoryStream myResult = new MemoryStream();

			request = m_Protocol + m_Server + path;

			ServicePointManager.ServerCertificateValidationCallback =
				new RemoteCertificateValidationCallback(ValidateCertificateCallback);

			HttpWebRequest sendedRequest = (HttpWebRequest)WebRequest.Create(request);
			SetStandardRequest(sendedRequest);
            
			sendedRequest.ContentType = "application/x-www-form-urlencoded";
			response = (HttpWebResponse)sendedRequest.GetResponse();
			try
			{
				response.Cookies = sendedRequest.CookieContainer.GetCookies(sendedRequest.RequestUri);

				m_Server = response.ResponseUri.Authority;

				Stream strm = response.GetResponseStream();
				byte[] data = new Byte[4096];
				int count = strm.Read(data, 0, data.Length);
				while (count > 0)
				{
					myResult.Write(data, 0, count);
					count = strm.Read(data, 0, data.Length);
				}


				// Rewound, so the caller reads from the start.
				myResult.Position = 0;
				return myResult;
			}
			finally
			{
				response.Close();
			}
		}

		/// <summary>Metoda sloužící jako callback pro kontrolu SSL certifikátů</summary>
		public static bool ValidateCertificateCallback(
			Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
		{
			return errors == SslPolicyErrors.None;
		}

		private string NormalizeLocation(string location, string previousUrl)
		{
			if (string.IsNullOrEmpty(location))
				return null;

			if (!location.StartsWith("http://") && !location.StartsWith("https://") && !location.StartsWith(@"/"))
			{
				if (previousUrl.LastIndexOf('/') - 1 == previousUrl.IndexOf("//"))
				{
					return string.Format(@"/{0}", location);
				}
				else
				{
					return string.Format(@"{0}/{1}", previousUrl.Substring(0, previousUrl.LastIndexOf('/')), location);
				}
			}
			return location;
		}

		private void SetStandardRequest(HttpWebRequest request)
		{
			request.Method = "GET";
			request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.0; Trident/4.0; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; .NET CLR 3.5.21022; .NET CLR 3.5.30729; .NET CLR 3.0.30618)";
			request.Accept = "image/gif, image/jpeg, image/pjpeg, application/x-ms-application, application/vnd.ms-xpsdocument, application/xaml+xml, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, application/x-silverlight, application/x-silverlight-2-b2, */*";
			request.Referer = m_Referrer;
			request.CookieContainer = m_Container;
			request.Headers.Add("Accept-Language", "cs");
		}

		private void SetCookies(string cookies)
		{
			try
			{
				// Domain attributes for these specific hosts are removed so that the cookies are
				// stored under the current server instead.
				cookies = cookies.Replace("Domain=sms.t-zones.cz;", "").Replace("Domain=.client.tmo.cz;", "")
							 .Replace("; domain=portace.vodafone.cz", "")
							 .Replace("; domain=1188.cz", "").Replace("; domain=.1188.cz", "");
				// Uses the current Server, which callers update to the responding host before
				// calling this method.
				Uri uri = new Uri(m_Protocol + m_Server);			
			
				CookieContainer tempContainer = new CookieContainer();
				tempContainer.SetCookies(uri, cookies);
			
				//projdu nové cookies a porovnám je s existujícími. 
				//Když mají stejné jméno, nastavím existujícím nové hodnoty, jinak je přidám
				foreach (Cookie newCookie in tempContainer.GetCookies(uri))
				{
					newCookie.Version = 0;
                    newCookie.Path = null;
                    bool found = false;
					foreach (Cookie cook1 in m_Container.GetCookies(uri))
					{
						if (cook1.Name == newCookie.Name)
						{
							cook1.Value = newCookie.Value;
							cook1.Expires = newCookie.Expires;
                            cook1.Discard = newCookie.Discard;
							found = true;
							break;
						}
					}
					if (!found)
					{
						// The domain is cleared after the cookie is added, changing the stored
						// instance.
						m_Container.Add(newCookie);
						newCookie.Domain = null;
					}
				}

				// When two live cookies share a name, the inner loop expires the other one; by
				// this loop's order, one copy of each name is kept.
				foreach (Cookie cook1 in m_Container.GetCookies(uri))
				{
					foreach (Cookie cook2 in m_Container.GetCookies(uri))
					{
						if (cook2 != cook1 && cook2.Name == cook1.Name)
						{
							if (!cook2.Expired && !cook1.Expired)
							{
								cook2.Expired = true;
							}
						}
					}
				}
                // Reading the header makes the container drop the expired cookies.
                m_Container.GetCookieHeader(uri);
				//tím se ukončí platnost všem duplicitním cookies
				
			}
			catch 
			{ }
		}

	}
}
