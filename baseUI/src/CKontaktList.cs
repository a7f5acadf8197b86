/*
 * Keeps the logged-in user's contacts in a bindable list together with a list of contact groups,
 * fills them on a background worker from the web service and optionally from Outlook through
 * late-bound COM, and writes inserts, updates and deletes back to those sources. The public edit
 * methods set each contact's Stav, change the in-memory list, route contacts by Typ to the web or
 * Outlook helpers, and then raise KontaktListZmenen. The helpers set Stav to Aktualni for each
 * contact a source accepts. NactiSe fills the list; its start and end events are marshalled
 * through the SynchronizationContext captured when it starts. CSV and OLE DB import add Native
 * contacts in the Vytvoren state, and UlozSe then saves them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using SMSservice;
using core;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Data.OleDb;
using System.Data;

namespace baseUI
{
	public sealed class CKontaktList : IDisposable
	{
		#region -- Events --

		/// <summary>
		/// Raised from the worker thread, but sent through _sc, so handlers run on the context that
		/// called NactiSe and the worker waits for them.
		/// </summary>
		public event EventHandler ZacatekNacitaniKontaktu;

		/// <summary>
		/// Raised after the loaded contacts have been added, including when loading failed and
		/// nothing was added.
		/// </summary>
		public event EventHandler KonecNacitaniKontaktu;

		/// <summary>
		/// Raised on the caller's thread by the insert, update and delete methods once they pass
		/// the login and empty-array checks, even when a source reported a failure.
		/// </summary>
		public event EventHandler KontaktListZmenen;

		#endregion

		#region -- Properties --

		/// <summary>
		/// Returns the live list itself, so callers that add or remove items change this object's
		/// state directly.
		/// </summary>
		public BindingList<CKontakt> ContactList
		{
			get { return _contactList; }
		}

		public List<CKontaktGroup> Skupiny
		{
			get { return _skupiny; }
		}

		public string FotoDirectory
		{
			// Example layout: SettingsPath\Kontakty\<user name passed through ToFileName>.
			// NactiWebKontakty creates the folder if it is missing.
			get { return Path.Combine(Path.Combine(NastaveniAplikace.SettingsPath, "Kontakty"), NastaveniAplikace.ToFileName(_uzivatel.Jmeno)); }
		}

		#endregion

		#region -- Constructor --

		/// <summary>
		/// The worker is wired once here and reused by every NactiSe call.
		/// </summary>
		public CKontaktList(Uzivatel uzivatel)
		{
			_contactList = new BindingList<CKontakt>();
			_skupiny = new List<CKontaktGroup>();
			_uzivatel = uzivatel;

			_bgw = new BackgroundWorker();
			_bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
			_bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
		}

		#endregion

		#region -- Vlastní metody --

		/// <summary>
		/// Does nothing while a previous load is still running. A thread without a context gets a
		/// plain SynchronizationContext, whose Send runs the delegate synchronously on the calling
		/// thread, which here is the worker thread.
		/// </summary>
		public void NactiSe()
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba,"Nelze načíst kontakty, nejste přihlášen");
				return;
			}

			if (!_bgw.IsBusy)
			{
				_sc = SynchronizationContext.Current;
				if (_sc == null) _sc = new SynchronizationContext();

				// Old groups and contacts are dropped before the worker starts, because the worker
				// adds to _skupiny and the completion step appends to _contactList.
				_skupiny.Clear();
				foreach (CKontakt kontakt in _contactList)
					kontakt.Dispose();
				_contactList.Clear();

				_bgw.RunWorkerAsync();
			}
		}

		public void VlozKontakty(CKontakt[] kontakty)
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze vložit kontakty, nejste přihlášen");
				return;
			}

			if (kontakty.Length < 1) return;

			// Every contact passed in is forced to Vytvoren whatever its Typ, and is added only if
			// the list does not already contain it.
			foreach (CKontakt kontakt in kontakty)
			{
				kontakt.Stav = StavKontaktu.Vytvoren;
				if (!_contactList.Contains(kontakt))
					_contactList.Add(kontakt);
			}

			// Only contacts still in Vytvoren are sent. Those the server accepts get their server
			// ID and become Aktualni; the rest stay Vytvoren.
			VlozWebKontakty(kontakty);

			OnKontaktListZmenen();
		}

		public void AktualizujKontakty(CKontakt[] kontakty)
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze aktualizovat kontakty, nejste přihlášen");
				return;
			}

			if (kontakty.Length < 1) return;

			List<CKontakt> wkontakty = new List<CKontakt>();
			List<CKontakt> okontakty = new List<CKontakt>();

			// The contacts are not looked up in or added to _contactList. A Typ other than Native
			// or Outlook is marked Zmenen but sent nowhere.
			foreach (CKontakt kontakt in kontakty)
			{
				kontakt.Stav = StavKontaktu.Zmenen;
				switch (kontakt.Typ)
				{
					case TypKontaktu.Native:
						wkontakty.Add(kontakt);
						break;
					case TypKontaktu.Outlook:
						okontakty.Add(kontakt);
						break;
				}
			}

			if (wkontakty.Count > 0) AktualizujWebKontakty(wkontakty);
			if (okontakty.Count > 0) AktualizujOutlookKontakty(okontakty);

			OnKontaktListZmenen();
		}

		public void SmazKontakty(CKontakt[] kontakty)
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze smazat kontakty, nejste přihlášen");
				return;
			}

			if (kontakty.Length < 1) return;

			List<CKontakt> wkontakty = new List<CKontakt>();
			List<CKontakt> okontakty = new List<CKontakt>();

			foreach (CKontakt kontakt in kontakty)
			{
				// A contact leaves the list before any source is contacted, so one whose delete
				// fails is gone from the list but stays Smazan.
				kontakt.Stav = StavKontaktu.Smazan;
				if (_contactList.Contains(kontakt)) _contactList.Remove(kontakt);

				switch (kontakt.Typ)
				{
					case TypKontaktu.Native:
						wkontakty.Add(kontakt);
						break;
					case TypKontaktu.Outlook:
						okontakty.Add(kontakt);
						break;
				}
			}

			if (wkontakty.Count > 0) SmazWebKontakty(wkontakty);
			if (okontakty.Count > 0) SmazOutlookKontakty(okontakty);

			OnKontaktListZmenen();
		}

		public void SmazVse()
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze načíst kontakty, nejste přihlášen");
				return;
			}

			if (_contactList.Count < 1) return;

			// A copy is needed because SmazKontakty removes items from _contactList, and removing
			// during a foreach over that list would throw.
			List<CKontakt> lst = new List<CKontakt>();
			foreach (CKontakt kontakt in _contactList)
				lst.Add(kontakt);

			SmazKontakty(lst.ToArray());
		}

		/// <summary>
		/// Works in batches. Each pass collects Native contacts by Stav until any bucket reaches
		/// 1000, then inserts, updates, saves the photos of every listed contact, and deletes.
		/// Example with 2500 new contacts: the inner loop breaks at j=999, so i becomes 1000; the
		/// next break leaves i at 2000; the last pass collects 500 and ends with i at 2500.
		/// </summary>
		public void UlozSe()
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze uložit kontakty, nejste přihlášen");
				return;
			}

			List<CKontakt> vklst = new List<CKontakt>();
			List<CKontakt> zklst = new List<CKontakt>();
			List<CKontakt> sklst = new List<CKontakt>();

			for (int i = 0; i < _contactList.Count;)
			{
				vklst.Clear();
				zklst.Clear();
				sklst.Clear();
				for (int j = i; j < _contactList.Count; j++)
				{
					i = j;
					CKontakt k = _contactList[j];
					if (k.Typ != TypKontaktu.Native) continue;
					switch (k.Stav)
					{
						case StavKontaktu.Vytvoren:
							vklst.Add(k);
							break;
						case StavKontaktu.Zmenen:
							zklst.Add(k);
							break;
						case StavKontaktu.Smazan:
							// Only contacts with a positive ID are deleted on the server, so one
							// that never received a server ID is skipped.
							if (k.ID > 0) sklst.Add(k);
							break;
					}
					if (vklst.Count >= 1000 || zklst.Count >= 1000 || sklst.Count >= 1000) break;
				}
				i++;

				VlozKontakty(vklst.ToArray());
				AktualizujKontakty(zklst.ToArray());

				foreach (CKontakt kontakt in _contactList)
				{
					kontakt.UlozFotku();
				}
				SmazKontakty(sklst.ToArray());
			}
		}

		public string DejJmeno(CKontakt kontakt)
		{
			// The property named by the user's CListSortBy setting, or Nick when nobody is logged
			// in, is read by name through TypeDescriptor, so the displayed name follows the chosen
			// sort field. A null contact yields null.
			string pname = _uzivatel.Prihlasen ? _uzivatel.Nastaveni.CListSortBy : "Nick";
			return kontakt != null ? TypeDescriptor.GetProperties(typeof(CKontakt)).Find(pname, false).GetValue(kontakt).ToString() : null;
		}

		public string DejJmeno(string cislo)
		{
			string pname = _uzivatel.Prihlasen ? _uzivatel.Nastaveni.CListSortBy : "Nick";

			CKontakt kontakt = DejKontakt(cislo);

			return kontakt != null ? TypeDescriptor.GetProperties(typeof(CKontakt)).Find(pname, false).GetValue(kontakt).ToString() : null;
		}

		public string DejJmenoDef(string cislo)
		{
			// Falls back to the number itself, so an unknown "123456789" is shown as "123456789".
			string name = DejJmeno(cislo);
			if (name == null) return cislo; else return name;
		}

		/// <summary>
		/// A linear scan with exact string comparison on DefaultniPrijem; the first match wins and
		/// no match gives null.
		/// </summary>
		public CKontakt DejKontakt(string cislo)
		{
			foreach (CKontakt kontakt in _contactList)
				if (kontakt.DefaultniPrijem == cislo) return kontakt;
			return null;
		}

		public void ImportujKontakty(IWin32Window owner)
		{
			if (!_uzivatel.Prihlasen)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Nelze importovat kontakty, nejste přihlášen");
				return;
			}

			frmImportKontaktu frm = new frmImportKontaktu();
			DialogResult rslt = frm.ShowDialog(owner);

			if (rslt == DialogResult.OK)
			{
				MainForm.Instance.StatusMessage("Importuji kontakty");

				// List notifications are off while importing, so bound controls are not refreshed
				// for each added row; ResetBindings then sends a single reset.
				_contactList.RaiseListChangedEvents = false;

				if (frm.JeCSV)
					ImportujKontaktyZCSV(frm);
				else
					ImportujKontaktyZDB(frm);

				_contactList.RaiseListChangedEvents = true;
				_contactList.ResetBindings();

				MainForm.Instance.StatusMessage("Import dokončen");

				// Imported contacts are only in memory and in Vytvoren at this point; UlozSe sends
				// them to the server.
				UlozSe();
			}
			frm.Dispose();
		}

		/// <summary>
		/// Unlike the editing methods, export does not check for a login. The file dialog is shown
		/// only after the column dialog returns OK.
		/// </summary>
		public void ExportujKontakty(IWin32Window owner)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.DefaultExt = "csv";
			sfd.Filter = "CSV soubory (*.csv)|*.csv|Všechny soubory|*.*";

			frmExportKontaktu frm = new frmExportKontaktu();
			DialogResult rslt = frm.ShowDialog(owner);

			if (rslt == DialogResult.OK)
			{
				if (sfd.ShowDialog(owner) == DialogResult.OK)
				{
					StringBuilder sb = new StringBuilder();
					foreach (CKontakt k in _contactList)
					{
						foreach (string sloupec in frm.PouziteSloupce)
						{
							// Each field is followed by the separator and the last character of
							// the row is then removed. With columns Jmeno and Cislo and ";",
							// "A;123456789;" becomes "A;123456789".
							sb.AppendFormat("{0}{1}", k.GetFieldValue(sloupec), frm.Oddelovac);
						}
						sb.Remove(sb.Length - 1, 1);
						sb.AppendLine();
					}

					// File.WriteAllText with Encoding.UTF8 writes a byte order mark at the start
					// of the file.
					File.WriteAllText(sfd.FileName, sb.ToString(), Encoding.UTF8);
				}
			}
			frm.Dispose();
			sfd.Dispose();
		}

		/// <summary>
		/// Each Outlook contact is converted into the given group and then inserted, so
		/// VlozKontakty marks it Vytvoren and sends it to the server.
		/// </summary>
		public void ConvertOutlookToNative(CKontaktGroup novaSkupina)
		{
			List<CKontakt> lkt = new List<CKontakt>();

			foreach (CKontakt kkt in _contactList)
			{
				if (kkt.Typ == TypKontaktu.Outlook)
				{
					kkt.ConvertToNative(novaSkupina);
					lkt.Add(kkt);
				}
			}

			VlozKontakty(lkt.ToArray());
			CKontaktGroup kSkupina = null;
			// Removes the group with ID -1, which is the ID NactiOutlookKontakty gives its Outlook
			// group; if several match, the last one found is removed.
			foreach (CKontaktGroup kg in _skupiny)
			{
				if (kg.ID == -1) kSkupina = kg;
			}
			_skupiny.Remove(kSkupina);
		}

		#endregion
		#region -- private Vlastní metody --

		/// <summary>
		/// Any exception while opening, querying or reading ends the import with a message box.
		/// Rows added before that stay in the list, and the connection is closed in finally.
		/// </summary>
		private void ImportujKontaktyZDB(frmImportKontaktu frm)
		{
			OleDbConnection oCn = frm.dbConnection;
			List<string> neimportovane = new List<string>();

			try
			{
				oCn.Open();

				// User-chosen column names are bracket-quoted and aliased to fixed names, so the
				// reader below can always read nick, jmeno, prijmeni, cislo and kodzeme.
				string query = "SELECT [" + OsetriIdentifikator(frm.dbNick) + "] AS nick, [" + OsetriIdentifikator(frm.dbJmeno) + "] AS jmeno, [" + OsetriIdentifikator(frm.dbPrijmeni) + "] AS prijmeni, [" + OsetriIdentifikator(frm.dbCislo) + "] AS cislo";
				if (!string.IsNullOrEmpty(frm.dbKodZeme))
					query += ", [" + OsetriIdentifikator(frm.dbKodZeme) + "] AS kodzeme";
				query += " FROM [" + OsetriIdentifikator(frm.dbTable) + "];";

				OleDbCommand oCmd = new OleDbCommand(query, oCn);
				OleDbDataReader reader = oCmd.ExecuteReader();

				CKontaktGroup skupina = frm.Skupina;

				while (reader.Read())
				{
					// čte kontakty

					if (reader["cislo"] == DBNull.Value) continue;

					string num = reader["cislo"].ToString();
					num = num.Replace(" ", "");
					num = num.Replace("-", "");

					// Rows with no number, or with fewer than nine characters after spaces and
					// hyphens are removed, are skipped.
					if (num.Length < 9) continue;

					string kodZeme;
					CKontakt newCon = new CKontakt();
					if (reader["jmeno"] != DBNull.Value)
						newCon.Jmeno = reader["jmeno"].ToString();
					if (reader["prijmeni"] != DBNull.Value)
						newCon.Prijmeni = reader["prijmeni"].ToString();
					if (reader["nick"] != DBNull.Value)
						newCon.Nick = reader["nick"].ToString();

					// When a country-code column is chosen, its value is used, or StandKodZeme
					// when it is null, and the number is not split. Otherwise any characters
					// before the last nine form the code; for example "00421987654321" gives
					// "+421" and "987654321".
					if (!string.IsNullOrEmpty(frm.dbKodZeme))
						kodZeme = reader["kodzeme"] != DBNull.Value ? reader["kodzeme"].ToString() : frm.StandKodZeme;
					else
						if (num.Length > 9)
						{
							kodZeme = num.Substring(0, num.Length - 9);
							if (kodZeme.StartsWith("00")) kodZeme = "+" + kodZeme.Remove(0, 2);
							num = num.Remove(0, num.Length - 9);
						}
						else
							kodZeme = frm.StandKodZeme;

					newCon.Cislo = num;

					COperator oper;
					try
					{
						// A failed operator lookup is collected for the final message instead of
						// stopping the import.
						oper = COperatori.Instance.DejOperatora(num, kodZeme);
					}
					catch (Exception)
					{
						neimportovane.Add(string.Format("{0} {1} ({2}); tel: {3}; země: {4}", newCon.Jmeno, newCon.Prijmeni, newCon.Nick, newCon.Cislo, kodZeme));
						continue;
					}
					newCon.BranaID = oper.DejBranu(num).ID;
					newCon.Stav = StavKontaktu.Vytvoren;
					newCon.Typ = TypKontaktu.Native;
					newCon.SkupinaID = skupina.ID;

					_contactList.Add(newCon);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Import kontaktů se nezdařil: " + ex.Message, "Chyba");
			}
			finally
			{
				oCn.Close();
			}

			if (neimportovane.Count > 0)
				MessageBox.Show(string.Format("Tyto kontakty se nepodařilo naimportovat, protože do zadané země z tohoto programu nelze posílat sms.{0}{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, neimportovane.ToArray())));
		}

		/// <summary>
		/// Doubling a closing bracket keeps a name from ending the bracketed identifier early; for
		/// example "a]b" is written as [a]]b]. Null passes through unchanged.
		/// </summary>
		private static string OsetriIdentifikator(string nazev)
		{
			return nazev == null ? null : nazev.Replace("]", "]]");
		}

		private void ImportujKontaktyZCSV(frmImportKontaktu frm)
		{
			CKontaktGroup skupina = frm.Skupina;
			string[] data = null;
			try
			{
				// The whole file is read at once. Lines are split on every occurrence of the first
				// separator character, with no handling of quoted fields.
				data = File.ReadAllLines(frm.FilePath);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Import kontaktů se nezdařil, soubor se nepodařilo otevřít.\n" + ex.Message);
				return;
			}

			char oddelovac = frm.Oddelovac[0];

			int iJmeno = frm.IdxJmeno;
			int iPrijmeni = frm.IdxPrijmeni;
			int iNick = frm.IdxNick;
			int iCislo = frm.IdxCislo;
			int iEmail = frm.IdxEmail;

			List<string> neimportovane = new List<string>();

			foreach (string radka in data)
			{
				string sCislo;
				string sKodZeme;
				CKontakt kontakt;

				string[] prvky = radka.Split(oddelovac);

				// Lines without a number field, or with an empty one, are skipped.
				if (prvky.Length <= iCislo) continue;
				if (string.IsNullOrEmpty(prvky[iCislo])) continue;

				sCislo = prvky[frm.IdxCislo];
				sCislo = sCislo.Replace(" ", "");
				sCislo = sCislo.Replace("-", "");

				if (sCislo.Length < 9) continue;

				kontakt = new CKontakt();
				// When there is no name or nick column (index -1), the raw number field is used,
				// before spaces and hyphens are removed.
				kontakt.Jmeno = iJmeno > -1 ? DejVlastnost(prvky, iJmeno) : prvky[iCislo];
				kontakt.Prijmeni = DejVlastnost(prvky, iPrijmeni);
				kontakt.Nick = iNick > -1 ? DejVlastnost(prvky, iNick) : prvky[iCislo];

				// Same split as the database import, but numbers of exactly nine characters
				// default to "+420". Example: "+420 123 456 789" becomes "+420123456789"; its
				// first four characters give "+420" and the rest "123456789".
				if (sCislo.Length > 9)
				{
					sKodZeme = sCislo.Substring(0, sCislo.Length - 9);
					if (sKodZeme.StartsWith("00")) sKodZeme = "+" + sKodZeme.Remove(0, 2);
					sCislo = sCislo.Remove(0, sCislo.Length - 9);
				}
				else
				{
					sKodZeme = "+420";
				}

				kontakt.Cislo = sCislo;
				kontakt.Email = DejVlastnost(prvky, iEmail);

				COperator oper;
				try
				{
					oper = COperatori.Instance.DejOperatora(sCislo, sKodZeme);
				}
				catch (Exception)
				{
					neimportovane.Add(string.Format("{0} {1} ({2}); tel: {3}; země: {4}", kontakt.Jmeno, kontakt.Prijmeni, kontakt.Nick, kontakt.Cislo, sKodZeme));
					continue;
				}

				kontakt.BranaID = oper.DejBranu(sCislo).ID;
				kontakt.Stav = StavKontaktu.Vytvoren;
				kontakt.Typ = TypKontaktu.Native;
				kontakt.SkupinaID = skupina.ID;

				_contactList.Add(kontakt);
			}

			if (neimportovane.Count > 0)
				MessageBox.Show(string.Format("Tyto kontakty se nepodařilo naimportovat, protože do zadané země z tohoto programu nelze posílat sms.{0}{0}{1}", Environment.NewLine, string.Join(Environment.NewLine, neimportovane.ToArray())));
		}

		/// <summary>
		/// Returns null for index -1 or for an index past the end of the row, so optional columns
		/// never throw.
		/// </summary>
		private string DejVlastnost(string[] vlastnosti, int index)
		{
			if (index == -1) return null;
			if (vlastnosti.Length <= index) return null;
			return vlastnosti[index];
		}

		private void VlozWebKontakty(CKontakt[] kontakty)
		{
			List<Contact> lkt = new List<Contact>();
			// Contacts are keyed by GetHashCode because each returned Contact carries a HashCode,
			// which lets the replies be matched without relying on their order.
			Dictionary<int, CKontakt> ndk = new Dictionary<int, CKontakt>();

			foreach (CKontakt kkt in kontakty)
			{
				if (kkt.Stav == StavKontaktu.Vytvoren)
				{
					lkt.Add(kkt.ToWebContact());
					ndk.Add(kkt.GetHashCode(), kkt);
				}
			}

			// vložit kontakt na server
			if (lkt.Count > 0)
			{
				Contact[] kkts = lkt.ToArray();
				try
				{
					WebService.Instance.VlozKontakty(ref kkts);

					foreach (Contact wkt in kkts)
					{
						if (wkt.OperaceOK)
						{
							ndk[wkt.HashCode].ID = wkt.ID;
							ndk[wkt.HashCode].Stav = StavKontaktu.Aktualni;
						}
					}
				}
				catch (Exception ex)
				{
					MainForm.Instance.StatusMessageFormat(UdalostTyp.Varovani, "Nové kontakty se nepodařilo přidat do kontaktů na serveru. {0}", ex.Message);
				}
			}

			// Photos are saved for every contact passed in, whether or not the server accepted it.
			foreach (CKontakt kkt in kontakty)
			{
				kkt.UlozFotku();
			}
		}

		/// <summary>
		/// Any failure shows a warning and returns the contacts built so far, or an empty list if
		/// the service call itself failed.
		/// </summary>
		private List<CKontakt> NactiWebKontakty()
		{
			Contact[] kkts = null;
			List<CKontakt> klst = new List<CKontakt>();
			try
			{
				MainForm.Instance.StatusMessage("Načítám osobní kontakty...");
				kkts = WebService.Instance.LoadCList();

				foreach (Contact w in kkts)
				{
					klst.Add(new CKontakt(w));
				}
				
				Directory.CreateDirectory(FotoDirectory);
				DirectoryInfo dir = new DirectoryInfo(FotoDirectory);

				// Photos are matched by file name among the *.png files in FotoDirectory; a
				// contact with no matching file gets NactiFotku(null).
				Dictionary<string, FileInfo> slst = new Dictionary<string, FileInfo>();
				foreach (FileInfo fl in dir.GetFiles("*.png"))
					slst.Add(fl.Name, fl);

				string fn;
				foreach (CKontakt kkt in klst)
				{
					fn = kkt.GetFotoFileName();
					if (slst.ContainsKey(fn))
						kkt.NactiFotku(slst[fn]);
					else
						kkt.NactiFotku(null);
				}

				MainForm.Instance.StatusMessageFormat("{0} osobních kontaktů načteno", kkts.Length);
			}
			catch
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Osobní kontakty se nepodařilo načíst");
			}

			return klst;
		}

		/// <summary>
		/// Outlook is reached through its ProgID and reflection. kde records the last step that was
		/// reached, so the warning can name where loading stopped.
		/// </summary>
		private List<CKontakt> NactiOutlookKontakty()
		{
			CKontaktGroup skupina = new CKontaktGroup(-1, "Outlook", 0);
			CKontakt kkt;
			List<CKontakt> klst = new List<CKontakt>();

			string kde = "Typ Application nevytvořen";
			try
			{
				MainForm.Instance.StatusMessage("Načítám Outlook kontakty...");
				Type oType = Type.GetTypeFromProgID("Outlook.Application");

				kde = "Application nevytvořena";
				object oInstance = Activator.CreateInstance(oType);
				kde = "Namespace nevytvořen";
				object oNS = oType.InvokeMember("GetNamespace", BindingFlags.InvokeMethod, null, oInstance, new object[] { "mapi" });
				Type tNS = oNS.GetType();

				kde = "Logon neproveden";
				tNS.InvokeMember("Logon", BindingFlags.InvokeMethod, null, oNS, new object[] { "Outlook", null, false, true });

				kde = "Složka kontaktů nenačtena";
				object oFolder = tNS.InvokeMember("GetDefaultFolder", BindingFlags.InvokeMethod, null, oNS, new object[] { 10 });
				Type tFolder = oFolder.GetType();

				kde = "Seznam kontaktů nenačten";
				object oItems = tFolder.InvokeMember("Items", BindingFlags.GetProperty, null, oFolder, new object[] { });
				Type tItems = oItems.GetType();
				// Restrict limits the folder's items to those with message class IPM.Contact.
				IEnumerable ocl = (IEnumerable)tItems.InvokeMember("Restrict", BindingFlags.InvokeMethod, null, oItems, new object[] { "[MessageClass]='IPM.Contact'" });

				int index = 1;
				foreach (object ptr in ocl)
				{
					kde = string.Format("Načítání {0}. Outlook kontaktu", index);
					kkt = new CKontakt();
					string err = kkt.NactiOutlookItem(ptr);
					kde = string.Format("{0}. Outlook kontakt načten", index);
					if (string.IsNullOrEmpty(err))
					{
						// With OutlookReadMobileOnly set, contacts without a Cislo are skipped.
						if (!_uzivatel.Nastaveni.OutlookReadMobileOnly || !string.IsNullOrEmpty(kkt.Cislo))
						{
							kkt.SkupinaID = skupina.ID;
							klst.Add(kkt);
						}
					}
					else
					{
						// A single unreadable item stops the loop; contacts read before it are
						// kept and returned.
						throw new Exception(err);
					}
					index++;
				}

				MainForm.Instance.StatusMessageFormat("{0} Outlook kontaktů načteno", klst.Count);
			}
			catch (Exception ex)
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, string.Format("Outlook kontakty se nepodařilo načíst: {0}. {1}", kde, ex.Message));
			}
			finally
			{
				// The synthetic group with ID -1 is added to Uzivatel.Instance.Kontakty.Skupiny
				// and sorted only if at least one contact was read.
				if (klst.Count > 0)
				{
					Uzivatel.Instance.Kontakty.Skupiny.Add(skupina);
					Uzivatel.Instance.Kontakty.Skupiny.Sort();
				}
			}

			return klst;
		}

		/// <summary>
		/// Works like VlozWebKontakty, but without a try/catch, so an exception from the service
		/// call reaches AktualizujKontakty and its callers. Rejected contacts stay in Zmenen and
		/// produce one warning.
		/// </summary>
		private void AktualizujWebKontakty(List<CKontakt> kontakty)
		{
			List<Contact> lkt = new List<Contact>();
			Dictionary<int, CKontakt> ndk = new Dictionary<int, CKontakt>();

			foreach (CKontakt kkt in kontakty)
			{
				if (kkt.Stav == StavKontaktu.Zmenen)
				{
					lkt.Add(kkt.ToWebContact());
					ndk.Add(kkt.GetHashCode(), kkt);
				}
			}

			if (lkt.Count > 0)
			{
				Contact[] kkts;
				bool ok;

				kkts = lkt.ToArray();
				ok = true;
				WebService.Instance.AktualizujKontakty(ref kkts);
				foreach (Contact wkt in kkts)
				{
					if (wkt.OperaceOK)
					{
						ndk[wkt.HashCode].Stav = StavKontaktu.Aktualni;
					}
					else
						ok = false;
				}
				if (!ok) MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Změny v editovaných kontaktech se nepodařilo uložit na server.");
			}

			foreach (CKontakt kkt in kontakty)
			{
				kkt.UlozFotku();
			}
		}

		private void AktualizujOutlookKontakty(List<CKontakt> kontakty)
		{
			Type tooI = null;
			try
			{
				foreach (CKontakt kkt in kontakty)
				{
					if (kkt.Stav == StavKontaktu.Zmenen)
					{
						// The reflected type is taken from the first changed item and reused for
						// the rest.
						if (tooI == null) tooI = kkt.Data.GetType();

						tooI.InvokeMember("NickName", BindingFlags.SetProperty, null, kkt.Data, new object[] { kkt.Nick });
						tooI.InvokeMember("FirstName", BindingFlags.SetProperty, null, kkt.Data, new object[] { kkt.Jmeno });
						tooI.InvokeMember("LastName", BindingFlags.SetProperty, null, kkt.Data, new object[] { kkt.Prijmeni });
						// The mobile number is written as "<ZemePrijemce of the contact's gateway>
						// <Cislo>", or as an empty string when there is no number.
						tooI.InvokeMember("MobileTelephoneNumber", BindingFlags.SetProperty, null, kkt.Data, new object[] { string.IsNullOrEmpty(kkt.Cislo) ? string.Empty : string.Format("{0} {1}", COperatori.Instance.DejBranu(kkt.BranaID).ZemePrijemce, kkt.Cislo) });
						tooI.InvokeMember("Email1Address", BindingFlags.SetProperty, null, kkt.Data, new object[] { kkt.Email });

						tooI.InvokeMember("Save", BindingFlags.InvokeMethod, null, kkt.Data, null);

						kkt.Stav = StavKontaktu.Aktualni;
					}
				}
			}
			catch
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Změny v editovaných kontaktech se nepodařilo promítnout do kontaktů v Outlooku.");
			}
		}

		private void SmazWebKontakty(List<CKontakt> kontakty)
		{
			List<int> lid = new List<int>();
			List<CKontakt> dlc = new List<CKontakt>();

			foreach (CKontakt kkt in kontakty)
			{
				if (kkt.Stav == StavKontaktu.Smazan)
				{
					lid.Add(kkt.ID);
					dlc.Add(kkt);
				}
			}

			if (lid.Count > 0)
			{
				try
				{
					// All IDs are deleted in one call. Only a true result marks the contacts
					// Aktualni and disposes them; a false result leaves them in Smazan without a
					// message.
					if (WebService.Instance.SmazKontakty(lid.ToArray()))
					{
						foreach (CKontakt kkt in dlc)
						{
							kkt.Stav = StavKontaktu.Aktualni;
							kkt.Dispose();
						}
					}
				}
				catch
				{
					MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Osobní kontakty se nepodařilo smazat.");
				}
			}
		}

		private void SmazOutlookKontakty(List<CKontakt> kontakty)
		{
			try
			{
				foreach (CKontakt kkt in kontakty)
				{
					if (kkt.Stav == StavKontaktu.Smazan)
					{
						// Delete is called on the Outlook item held in Data before the contact is
						// disposed.
						kkt.Data.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod, null, kkt.Data, null);
						kkt.Stav = StavKontaktu.Aktualni;
						kkt.Dispose();
					}
				}
			}
			catch
			{
				MainForm.Instance.StatusMessage(UdalostTyp.Varovani, "Outlook kontakty se nepodařilo smazat.");
			}
		}

		private void OnZacatekNacitaniKontaktu()
		{
			// cross-thread operations
			if (ZacatekNacitaniKontaktu != null) _sc.Send(delegate { ZacatekNacitaniKontaktu(this, EventArgs.Empty); }, null);
		}

		private void OnKonecNacitaniKontaktu(List<CKontakt> kontakty)
		{
			// Runs on the captured context. Notifications are paused so that appending every
			// loaded contact causes one reset instead of one event per item.
			_contactList.RaiseListChangedEvents = false;
			if (kontakty != null)
				foreach (CKontakt kkt in kontakty)
					_contactList.Add(kkt);
			_contactList.RaiseListChangedEvents = true;
			_contactList.ResetBindings();

			if (KonecNacitaniKontaktu != null) KonecNacitaniKontaktu(this, EventArgs.Empty);
		}

		private void OnKontaktListZmenen()
		{
			if (KontaktListZmenen != null) KontaktListZmenen(this, EventArgs.Empty);
		}

		#endregion

		#region -- Event Handlers --

		void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// cross-thread operations; a failed load is reported and ends like a failed group list
			if (e.Error != null)
				MainForm.Instance.StatusMessage(UdalostTyp.Chyba, "Kontakty se nepodařilo načíst: " + e.Error.Message);
			// e.Result is read only when there is no error, because reading Result when Error is
			// set throws.
			_sc.Send(delegate { OnKonecNacitaniKontaktu(e.Error == null ? (List<CKontakt>)e.Result : null); }, null);
		}

		/// <summary>
		/// Groups are loaded first, then web contacts, then Outlook contacts when SyncOutlook is
		/// on. A null group list returns without setting Result, so the completion step receives
		/// null and adds nothing.
		/// </summary>
		void bgw_DoWork(object sender, DoWorkEventArgs e)
		{
			OnZacatekNacitaniKontaktu();

			MainForm.Instance.StatusMessage("Načítám skupiny kontaktů...");
			List<ContactGroup> skl = WebService.Instance.LoadCGroupList();
			if (skl == null) return;
			// _skupiny is filled here on the worker thread.
			foreach (ContactGroup cg in skl) _skupiny.Add(new CKontaktGroup(cg.ID, cg.Nazev, cg.IconIndex));

			List<CKontakt> klc = NactiWebKontakty();
			if (_uzivatel.Nastaveni.SyncOutlook) klc.AddRange(NactiOutlookKontakty());
			e.Result = klc;
		}

		#endregion

		#region -- interní deklarace --

		private BindingList<CKontakt> _contactList;

		private Uzivatel _uzivatel;

		private List<CKontaktGroup> _skupiny;

		private BackgroundWorker _bgw;

		/// <summary>
		/// Replaced by each NactiSe call and used for both loading events.
		/// </summary>
		private SynchronizationContext _sc;

		#endregion

		#region IDisposable Members

		private bool disposed;

		/// <summary>
		/// Only the worker is released; the contacts in the list are not disposed here.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					_bgw.Dispose();
				}
			}
			disposed = true;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
