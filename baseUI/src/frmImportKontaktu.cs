/*
 * Collects the settings for one of two import sources, and JeCSV tells which tab is selected. The
 * result properties read the controls at the moment they are called. On the CSV tab, editing the
 * file path or the separator rereads the file's first line and refills the five column combos.
 * Every relevant change reruns ObnovTlacitka, which enables the import only when a target group is
 * chosen and either the CSV number column and separator are set or the connection string, table
 * and number column are filled in.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace baseUI
{
	/// <summary>
	/// Where the contact import reads from: a CSV file with its separator and the columns of the
	/// contact's fields, or a table of an OLE DB source with the names of its columns; and the
	/// group the imported contacts go to.
	/// </summary>
	public class frmImportKontaktu : Form
	{
		private const string NEPOUZIT = "(nepoužít)";

		private TabControl tab_Zdroj;
		private TextBox tb_Soubor;
		private TextBox tb_Oddelovac;
		private ComboBox cmb_Jmeno, cmb_Prijmeni, cmb_Nick, cmb_Cislo, cmb_Email;
		private TextBox tb_Pripojeni, tb_Tabulka, tb_dbNick, tb_dbJmeno, tb_dbPrijmeni, tb_dbCislo, tb_dbKodZeme, tb_StandKodZeme;
		private ComboBox cmb_Skupina;
		private Button btn_OK;

		#region Výsledky

		public bool JeCSV { get { return tab_Zdroj.SelectedIndex == 0; } }

		/// <summary>
		/// Each read creates a new OleDbConnection from the current text, so the caller owns every
		/// instance it gets and must dispose it.
		/// </summary>
		public OleDbConnection dbConnection { get { return new OleDbConnection(tb_Pripojeni.Text); } }
		public string dbTable { get { return tb_Tabulka.Text; } }
		public string dbNick { get { return tb_dbNick.Text; } }
		public string dbJmeno { get { return tb_dbJmeno.Text; } }
		public string dbPrijmeni { get { return tb_dbPrijmeni.Text; } }
		public string dbCislo { get { return tb_dbCislo.Text; } }
		public string dbKodZeme { get { return tb_dbKodZeme.Text; } }
		public string StandKodZeme { get { return tb_StandKodZeme.Text; } }

		public string FilePath { get { return tb_Soubor.Text; } }
		public string Oddelovac { get { return tb_Oddelovac.Text; } }
		// The first item of each column combo is "not used", so its index less one is the column.
		public int IdxJmeno { get { return cmb_Jmeno.SelectedIndex - 1; } }
		public int IdxPrijmeni { get { return cmb_Prijmeni.SelectedIndex - 1; } }
		public int IdxNick { get { return cmb_Nick.SelectedIndex - 1; } }
		/// <summary>
		/// ObnovTlacitka requires this to be at least 0, so a CSV import always has a number
		/// column.
		/// </summary>
		public int IdxCislo { get { return cmb_Cislo.SelectedIndex - 1; } }
		public int IdxEmail { get { return cmb_Email.SelectedIndex - 1; } }

		public CKontaktGroup Skupina { get { return (CKontaktGroup)cmb_Skupina.SelectedItem; } }

		#endregion

		public frmImportKontaktu()
		{
			InitializeComponent();
			Uzivatel.Instance.Kontakty.Skupiny.Sort();
			// Groups with a negative ID are left out, so they can never be the import target.
			foreach (CKontaktGroup skupina in Uzivatel.Instance.Kontakty.Skupiny)
				if (skupina.ID >= 0)
					cmb_Skupina.Items.Add(skupina);
			cmb_Skupina.DisplayMember = "Nazev";
			if (cmb_Skupina.Items.Count > 0)
				cmb_Skupina.SelectedIndex = 0;
			// Run once here so that every column combo holds at least the "not used" item and OK
			// gets its first state; with the empty starting path no file is read.
			NactiSloupce(this, EventArgs.Empty);
		}

		/// <summary>
		/// Offers the columns of the file's first line in every column combo, keeping the choices
		/// that still exist.
		/// </summary>
		void NactiSloupce(object sender, EventArgs e)
		{
			// Stays empty when there is no separator, no file or an IOException, and then the
			// combos offer only "not used".
			string[] prvniRadka = new string[0];
			try
			{
				if (tb_Oddelovac.Text.Length > 0 && File.Exists(tb_Soubor.Text))
					using (StreamReader sr = new StreamReader(tb_Soubor.Text))
						prvniRadka = (sr.ReadLine() ?? string.Empty).Split(tb_Oddelovac.Text[0]);
			}
			catch (IOException) { }
			foreach (ComboBox cmb in new ComboBox[] { cmb_Jmeno, cmb_Prijmeni, cmb_Nick, cmb_Cislo, cmb_Email })
			{
				// Clearing the items resets the selection, so the old index is kept. Example:
				// index 4 survives if the new header yields at least 5 items, otherwise it falls
				// back to 0. The -1 of the first fill also becomes 0.
				int vybrano = cmb.SelectedIndex;
				cmb.Items.Clear();
				cmb.Items.Add(NEPOUZIT);
				for (int i = 0; i < prvniRadka.Length; i++)
					cmb.Items.Add(string.Format("{0}: {1}", i + 1, prvniRadka[i]));
				cmb.SelectedIndex = vybrano > 0 && vybrano < cmb.Items.Count ? vybrano : 0;
			}
			ObnovTlacitka(sender, e);
		}

		void ObnovTlacitka(object sender, EventArgs e)
		{
			btn_OK.Enabled = cmb_Skupina.SelectedItem != null && (JeCSV
				? IdxCislo >= 0 && tb_Oddelovac.Text.Length > 0
				: tb_Pripojeni.Text.Length > 0 && tb_Tabulka.Text.Length > 0 && tb_dbCislo.Text.Length > 0);
		}

		void Btn_ProchazetClick(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "CSV soubory (*.csv)|*.csv|Všechny soubory|*.*";
				if (ofd.ShowDialog(this) == DialogResult.OK)
					tb_Soubor.Text = ofd.FileName;
			}
		}

		#region Rozvržení

		/// <summary>
		/// Top of the next row for Pridej. It is reset to 10 for each tab page and set to 283 for
		/// the group row below the tabs.
		/// </summary>
		private int _radek;

		/// <summary>
		/// Puts a label at x=10 and the control at x=145 on the current row, then moves down 27 px.
		/// </summary>
		private T Pridej<T>(Control kam, string popis, T prvek) where T : Control
		{
			kam.Controls.Add(new Label() { Text = popis, Location = new Point(10, _radek + 3), Size = new Size(130, 20) });
			prvek.Location = new Point(145, _radek);
			prvek.Width = 200;
			kam.Controls.Add(prvek);
			_radek += 27;
			return prvek;
		}

		private ComboBox Sloupec(TabPage kam, string popis, string jmeno)
		{
			ComboBox cmb = Pridej(kam, popis, new ComboBox() { Name = jmeno, DropDownStyle = ComboBoxStyle.DropDownList });
			cmb.SelectedIndexChanged += new EventHandler(ObnovTlacitka);
			return cmb;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			tab_Zdroj = new TabControl() { Location = new Point(8, 8), Size = new Size(390, 265), Name = "tab_Zdroj" };
			TabPage csv = new TabPage("Soubor CSV");
			TabPage db = new TabPage("Databáze (OLE DB)");
			tab_Zdroj.TabPages.AddRange(new TabPage[] { csv, db });
			tab_Zdroj.SelectedIndexChanged += new EventHandler(ObnovTlacitka);

			_radek = 10;
			tb_Soubor = Pridej(csv, "Soubor:", new TextBox() { Name = "tb_Soubor" });
			tb_Soubor.Width = 160;
			tb_Soubor.TextChanged += new EventHandler(NactiSloupce);
			Button btn_Prochazet = new Button() { Text = "...", Location = new Point(310, 9), Size = new Size(35, 22) };
			btn_Prochazet.Click += new EventHandler(Btn_ProchazetClick);
			csv.Controls.Add(btn_Prochazet);
			tb_Oddelovac = Pridej(csv, "Oddělovač:", new TextBox() { Name = "tb_Oddelovac", Text = ";", MaxLength = 1 });
			tb_Oddelovac.TextChanged += new EventHandler(NactiSloupce);
			cmb_Jmeno = Sloupec(csv, "Jméno:", "cmb_Jmeno");
			cmb_Prijmeni = Sloupec(csv, "Příjmení:", "cmb_Prijmeni");
			cmb_Nick = Sloupec(csv, "Přezdívka:", "cmb_Nick");
			cmb_Cislo = Sloupec(csv, "Číslo:", "cmb_Cislo");
			cmb_Email = Sloupec(csv, "E-mail:", "cmb_Email");

			_radek = 10;
			tb_Pripojeni = Pridej(db, "Připojovací řetězec:", new TextBox() { Name = "tb_Pripojeni" });
			tb_Tabulka = Pridej(db, "Tabulka:", new TextBox() { Name = "tb_Tabulka" });
			tb_dbNick = Pridej(db, "Sloupec přezdívky:", new TextBox());
			tb_dbJmeno = Pridej(db, "Sloupec jména:", new TextBox());
			tb_dbPrijmeni = Pridej(db, "Sloupec příjmení:", new TextBox());
			tb_dbCislo = Pridej(db, "Sloupec čísla:", new TextBox() { Name = "tb_dbCislo" });
			tb_dbKodZeme = Pridej(db, "Sloupec kódu země:", new TextBox());
			tb_StandKodZeme = Pridej(db, "Výchozí kód země:", new TextBox() { Text = "+420" });
			foreach (TextBox tb in new TextBox[] { tb_Pripojeni, tb_Tabulka, tb_dbCislo })
				tb.TextChanged += new EventHandler(ObnovTlacitka);

			_radek = 283;
			cmb_Skupina = Pridej(this, "Do skupiny:", new ComboBox() { Name = "cmb_Skupina", DropDownStyle = ComboBoxStyle.DropDownList });
			cmb_Skupina.SelectedIndexChanged += new EventHandler(ObnovTlacitka);
			btn_OK = new Button() { Text = "Importovat", Name = "btn_OK", DialogResult = DialogResult.OK, Location = new Point(242, 318), Size = new Size(75, 23) };
			Button btn_Storno = new Button() { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(323, 318), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { tab_Zdroj, btn_OK, btn_Storno });
			AcceptButton = btn_OK;
			CancelButton = btn_Storno;
			ClientSize = new Size(406, 352);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Import kontaktů";
			ResumeLayout(false);
		}

		#endregion
	}
}
