/*
 * One contact of the address book: a record of the web service ("Native") or an Outlook contact
 * read through late binding. CKontaktList drives its state; the photo is cached as a PNG in the
 * user's photo folder and stored on the service.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using core;

namespace baseUI
{
	public class CKontakt : IDisposable
	{
		#region -- Properties --

		// The text properties give an empty string for a missing value (CKontaktList reads the
		// display name through them by name); ToWebContact sends the missing value as it is.
		public int ID { get { return _id; } set { _id = value; } }
		public string Jmeno { get { return _jmeno ?? string.Empty; } set { _jmeno = value; } }
		public string Prijmeni { get { return _prijmeni ?? string.Empty; } set { _prijmeni = value; } }
		public string Nick { get { return _nick ?? string.Empty; } set { _nick = value; } }
		public string Cislo { get { return _cislo ?? string.Empty; } set { _cislo = value; } }
		public string Email { get { return _email ?? string.Empty; } set { _email = value; } }
		public string ICQ { get { return _icq ?? string.Empty; } set { _icq = value; } }
		public string Skype { get { return _skype ?? string.Empty; } set { _skype = value; } }
		public string XChat { get { return _xchat ?? string.Empty; } set { _xchat = value; } }
		public int BranaID { get { return _branaID; } set { _branaID = value; } }
		public int SkupinaID { get { return _skupinaID; } set { _skupinaID = value; } }
		public StavKontaktu Stav { get { return _stav; } set { _stav = value; } }
		public TypKontaktu Typ { get { return _typ; } set { _typ = value; } }

		/// <summary>Outlook ContactItem of an Outlook contact.</summary>
		public object Data { get { return _data; } }

		/// <summary>Messages to the contact go to its number.</summary>
		public string DefaultniPrijem { get { return _cislo; } }

		/// <summary>Country code of the contact's gateway's operator.</summary>
		public string Zeme
		{
			get { return COperatori.Instance.DejBranu(_branaID).Operator.Zeme.Kod; }
		}

		/// <summary>Photo; a new one is stored by the next UlozFotku.</summary>
		public Image Foto
		{
			get { return _foto; }
			set
			{
				_foto = value;
				_fotoZmenena = true;
			}
		}

		#endregion

		#region -- Constructors --

		public CKontakt()
		{
			_typ = TypKontaktu.Native;
			_stav = StavKontaktu.Vytvoren;
		}

		public CKontakt(SMSservice.Contact c) : this()
		{
			_id = c.ID;
			_jmeno = c.Jmeno;
			_prijmeni = c.Prijmeni;
			_nick = c.Prezdivka;
			_cislo = c.Cislo;
			_email = c.Email;
			_icq = c.ICQ;
			_skype = c.Skype;
			_xchat = c.XChat;
			_branaID = c.BranaID;
			_skupinaID = c.SkupinaID;
			_fotoVelikost = c.FotoVelikost;
			_fotoHash = c.FotoHash;
			_stav = StavKontaktu.Aktualni;
		}

		#endregion

		#region -- Vlastní metody --

		public SMSservice.Contact ToWebContact()
		{
			SMSservice.Contact c = new SMSservice.Contact();
			c.ID = _id;
			c.Jmeno = _jmeno;
			c.Prijmeni = _prijmeni;
			c.Prezdivka = _nick;
			c.Cislo = _cislo;
			c.Email = _email;
			c.ICQ = _icq;
			c.Skype = _skype;
			c.XChat = _xchat;
			c.BranaID = _branaID;
			c.SkupinaID = _skupinaID;
			c.FotoVelikost = _fotoVelikost;
			c.FotoHash = _fotoHash;
			// The service echoes it; CKontaktList matches the replies to the contacts by it.
			c.HashCode = GetHashCode();
			return c;
		}

		/// <summary>
		/// Value of one export column (the captions of frmExportKontaktu).
		/// </summary>
		public object GetFieldValue(string sloupec)
		{
			switch (sloupec)
			{
				case "Jméno": return _jmeno;
				case "Příjmení": return _prijmeni;
				case "Přezdívka": return _nick;
				case "Země": return Zeme;
				case "Číslo": return _cislo;
				case "E-mail": return _email;
				case "ICQ": return _icq;
				case "Skype": return _skype;
				case "XChat": return _xchat;
			}
			return string.Empty;
		}

		public void ConvertToNative(CKontaktGroup novaSkupina)
		{
			_typ = TypKontaktu.Native;
			_skupinaID = novaSkupina.ID;
			_data = null;
		}

		/// <summary>
		/// The cached photo's file name: the contact ID and the photo hash, so a photo changed on
		/// the service is fetched again.
		/// </summary>
		public string GetFotoFileName()
		{
			return NastaveniAplikace.ToFileName(string.Format("{0}_{1}.png", _id, _fotoHash));
		}

		/// <summary>
		/// Loads the photo from the cache file, or from the service when it has one and the
		/// file is not cached yet.
		/// </summary>
		public void NactiFotku(FileInfo soubor)
		{
			if (soubor != null)
			{
				using (Image img = Image.FromFile(soubor.FullName))
					_foto = new Bitmap(img);
				return;
			}
			if (_fotoVelikost <= 0 && string.IsNullOrEmpty(_fotoHash))
				return;
			string base64 = WebService.Instance.DejFoto(_id);
			if (string.IsNullOrEmpty(base64))
				return;
			using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64)))
			using (Image img = Image.FromStream(ms))
				_foto = new Bitmap(img);
			UlozDoCache();
		}

		/// <summary>
		/// Stores a changed photo on the service and in the cache; nothing happens when the photo
		/// did not change or the contact has no service ID yet.
		/// </summary>
		public void UlozFotku()
		{
			if (!_fotoZmenena || _id <= 0 || _typ != TypKontaktu.Native)
				return;
			string base64 = string.Empty;
			if (_foto != null)
			{
				using (MemoryStream ms = new MemoryStream())
				{
					_foto.Save(ms, ImageFormat.Png);
					base64 = Convert.ToBase64String(ms.ToArray());
				}
			}
			string chyba = WebService.Instance.UpdateFoto(_id, base64);
			if (!string.IsNullOrEmpty(chyba))
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Fotografii kontaktu se nepodařilo uložit: " + chyba);
				return;
			}
			_fotoZmenena = false;
			_fotoVelikost = base64.Length;
			_fotoHash = base64.Length > 0 ? Utils.GetHash(base64) : null;
			UlozDoCache();
		}

		/// <summary>
		/// Fills the contact from an Outlook ContactItem; returns null, or the error text.
		/// </summary>
		public string NactiOutlookItem(object outlookItem)
		{
			try
			{
				Type t = outlookItem.GetType();
				_nick = (string)t.InvokeMember("NickName", BindingFlags.GetProperty, null, outlookItem, null);
				_jmeno = (string)t.InvokeMember("FirstName", BindingFlags.GetProperty, null, outlookItem, null);
				_prijmeni = (string)t.InvokeMember("LastName", BindingFlags.GetProperty, null, outlookItem, null);
				_email = (string)t.InvokeMember("Email1Address", BindingFlags.GetProperty, null, outlookItem, null);
				string mobil = (string)t.InvokeMember("MobileTelephoneNumber", BindingFlags.GetProperty, null, outlookItem, null);
				_data = outlookItem;
				_typ = TypKontaktu.Outlook;
				_stav = StavKontaktu.Aktualni;
				_cislo = null;
				if (!string.IsNullOrEmpty(mobil))
				{
					// Written as "<country> <number>"; without a country the number is Czech.
					string num = mobil.Replace(" ", "").Replace("-", "");
					string kodZeme = "+420";
					if (num.Length > 9)
					{
						kodZeme = num.Substring(0, num.Length - 9);
						if (kodZeme.StartsWith("00")) kodZeme = "+" + kodZeme.Remove(0, 2);
						num = num.Substring(num.Length - 9);
					}
					_cislo = num;
					_branaID = COperatori.Instance.DejOperatora(num, kodZeme).DejBranu(num).ID;
				}
				return null;
			}
			catch (Exception ex)
			{
				return ex.Message;
			}
		}

		public override string ToString()
		{
			return Uzivatel.Instance.Kontakty.DejJmeno(this);
		}

		private void UlozDoCache()
		{
			if (_foto == null)
				return;
			try
			{
				string dir = Uzivatel.Instance.Kontakty.FotoDirectory;
				Directory.CreateDirectory(dir);
				_foto.Save(Path.Combine(dir, GetFotoFileName()), ImageFormat.Png);
			}
			catch { }
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if (_foto != null)
			{
				_foto.Dispose();
				_foto = null;
			}
			_data = null;
		}

		#endregion

		#region -- interní deklarace --

		private int _id;
		private string _jmeno;
		private string _prijmeni;
		private string _nick;
		private string _cislo;
		private string _email;
		private string _icq;
		private string _skype;
		private string _xchat;
		private int _branaID;
		private int _skupinaID;
		private int _fotoVelikost;
		private string _fotoHash;
		private StavKontaktu _stav;
		private TypKontaktu _typ;
		private object _data;
		private Image _foto;
		private bool _fotoZmenena;

		#endregion
	}
}
