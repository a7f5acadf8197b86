/*
 * The constructor fills the countries and the non-negative groups, copies the contact's fields
 * into the controls, and then derives the country and gateway from the contact's stored gateway
 * ID. Choosing a country refills the gateways and picks the one that the typed number's operator
 * gives, falling back to the first. Leaving the number box repeats that pick. OK is enabled only
 * while the chosen gateway accepts the number and a group is chosen. OK writes every field back,
 * and the photo only if a new one was loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using core;

namespace baseUI
{
	/// <summary>
	/// Editor of one contact: names, number with its country and gateway, e-mail, messenger
	/// identifiers, group and photo. OK writes the fields into the contact.
	/// </summary>
	public class frmKontakt : Form
	{
		private TextBox tb_Jmeno, tb_Prijmeni, tb_Nick, tb_Cislo, tb_Email, tb_ICQ, tb_Skype, tb_XChat;
		private ComboBox cmb_Zeme, cmb_Brana, cmb_Skupina;
		private PictureBox pic_Foto;
		private Button btn_OK;
		private Image _foto;
		private bool _fotoZmenena;
		private CKontakt _kontakt;

		public frmKontakt(CKontakt kontakt)
		{
			_kontakt = kontakt;
			InitializeComponent();
			foreach (CZeme zeme in COperatori.Instance.SeznamZemi)
				cmb_Zeme.Items.Add(zeme);
			foreach (CKontaktGroup skupina in Uzivatel.Instance.Kontakty.Skupiny)
				if (skupina.ID >= 0)
					cmb_Skupina.Items.Add(skupina);

			tb_Jmeno.Text = kontakt.Jmeno;
			tb_Prijmeni.Text = kontakt.Prijmeni;
			tb_Nick.Text = kontakt.Nick;
			tb_Cislo.Text = kontakt.Cislo;
			tb_Email.Text = kontakt.Email;
			tb_ICQ.Text = kontakt.ICQ;
			tb_Skype.Text = kontakt.Skype;
			tb_XChat.Text = kontakt.XChat;
			// The current photo is kept in _foto so that OK can store a replacement.
			pic_Foto.Image = _foto = kontakt.Foto;

			CWebovaBrana brana = COperatori.Instance.DejBranu(kontakt.BranaID);
			// Setting the country fires Cmb_ZemeSelectedIndexChanged, which fills cmb_Brana, so
			// the gateway is restored only after this. A code that is not in the list selects
			// nothing, and then the first country is used.
			cmb_Zeme.SelectedItem = COperatori.Instance.SeznamZemi.Contains(brana.Operator.Zeme.Kod)
				? COperatori.Instance.SeznamZemi.ZemePodleKodu(brana.Operator.Zeme.Kod) : null;
			if (cmb_Zeme.SelectedItem == null && cmb_Zeme.Items.Count > 0)
				cmb_Zeme.SelectedIndex = 0;
			// Only a positive ID is restored; otherwise the gateway picked from the number stays
			// selected.
			if (kontakt.BranaID > 0 && cmb_Brana.Items.Contains(brana))
				cmb_Brana.SelectedItem = brana;
			// Selects the group whose ID matches; with no match the first group is selected below.
			foreach (CKontaktGroup skupina in cmb_Skupina.Items)
				if (skupina.ID == kontakt.SkupinaID)
					cmb_Skupina.SelectedItem = skupina;
			if (cmb_Skupina.SelectedItem == null && cmb_Skupina.Items.Count > 0)
				cmb_Skupina.SelectedIndex = 0;
			ObnovTlacitka(this, EventArgs.Empty);
		}

		/// <summary>The gateways of the chosen country, the number's own gateway first chosen.</summary>
		void Cmb_ZemeSelectedIndexChanged(object sender, EventArgs e)
		{
			cmb_Brana.Items.Clear();
			CZeme zeme = (CZeme)cmb_Zeme.SelectedItem;
			foreach (CWebovaBrana brana in zeme.Brany)
				cmb_Brana.Items.Add(brana);
			Tb_CisloLeave(sender, e);
		}

		void Tb_CisloLeave(object sender, EventArgs e)
		{
			CZeme zeme = cmb_Zeme.SelectedItem as CZeme;
			// With no country or no operators there is nothing to derive, and the current gateway
			// choice is left alone.
			if (zeme == null || zeme.Operatori.Count == 0)
				return;
			try
			{
				// An ArgumentException from the operator or gateway lookup is ignored, and the
				// fallback below then picks the first gateway.
				cmb_Brana.SelectedItem = COperatori.Instance.DejOperatora(tb_Cislo.Text, zeme.Kod).DejBranu(tb_Cislo.Text);
			}
			catch (ArgumentException) { }
			if (cmb_Brana.SelectedItem == null && cmb_Brana.Items.Count > 0)
				cmb_Brana.SelectedIndex = 0;
		}

		void ObnovTlacitka(object sender, EventArgs e)
		{
			CWebovaBrana brana = cmb_Brana.SelectedItem as CWebovaBrana;
			// This runs on text and selection changes, so OK follows the number as it is typed.
			btn_OK.Enabled = brana != null && brana.JeCisloPlatne(tb_Cislo.Text) && cmb_Skupina.SelectedItem != null;
		}

		void Btn_FotoClick(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "Obrázky|*.png;*.jpg;*.jpeg;*.gif;*.bmp|Všechny soubory|*.*";
				if (ofd.ShowDialog(this) != DialogResult.OK)
					return;
				try
				{
					using (Image img = Image.FromFile(ofd.FileName))
						pic_Foto.Image = _foto = new Bitmap(img, 96, 96 * img.Height / Math.Max(img.Width, 1));
					// Set only after a successful load, so a failed load leaves the contact's
					// photo untouched.
					_fotoZmenena = true;
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "Obrázek se nepodařilo načíst: " + ex.Message, "Chyba");
				}
			}
		}

		void Btn_OKClick(object sender, EventArgs e)
		{
			_kontakt.Jmeno = tb_Jmeno.Text;
			_kontakt.Prijmeni = tb_Prijmeni.Text;
			// The list names contacts by nick: without one the number stands in, as on import.
			_kontakt.Nick = tb_Nick.Text.Length > 0 ? tb_Nick.Text : tb_Cislo.Text;
			_kontakt.Cislo = tb_Cislo.Text;
			_kontakt.Email = tb_Email.Text;
			_kontakt.ICQ = tb_ICQ.Text;
			_kontakt.Skype = tb_Skype.Text;
			_kontakt.XChat = tb_XChat.Text;
			// OK is enabled only with both a gateway and a group chosen, so both casts have a
			// selection here.
			_kontakt.BranaID = ((CWebovaBrana)cmb_Brana.SelectedItem).ID;
			_kontakt.SkupinaID = ((CKontaktGroup)cmb_Skupina.SelectedItem).ID;
			if (_fotoZmenena)
				_kontakt.Foto = _foto;
		}

		#region Rozvržení

		/// <summary>
		/// Eleven rows end at 10 + 11·27 = 307, so the buttons sit at 312 and the client height is
		/// 347.
		/// </summary>
		private int _radek = 10;

		private T Pridej<T>(string popis, T prvek) where T : Control
		{
			Controls.Add(new Label() { Text = popis, Location = new Point(10, _radek + 3), Size = new Size(90, 20) });
			prvek.Location = new Point(105, _radek);
			prvek.Width = 180;
			Controls.Add(prvek);
			_radek += 27;
			return prvek;
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			tb_Jmeno = Pridej("Jméno:", new TextBox() { Name = "tb_Jmeno" });
			tb_Prijmeni = Pridej("Příjmení:", new TextBox() { Name = "tb_Prijmeni" });
			tb_Nick = Pridej("Přezdívka:", new TextBox() { Name = "tb_Nick" });
			cmb_Zeme = Pridej("Země:", new ComboBox() { Name = "cmb_Zeme", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Kod" });
			tb_Cislo = Pridej("Číslo:", new TextBox() { Name = "tb_Cislo" });
			cmb_Brana = Pridej("Brána:", new ComboBox() { Name = "cmb_Brana", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nazev" });
			tb_Email = Pridej("E-mail:", new TextBox() { Name = "tb_Email" });
			tb_ICQ = Pridej("ICQ:", new TextBox() { Name = "tb_ICQ" });
			tb_Skype = Pridej("Skype:", new TextBox() { Name = "tb_Skype" });
			tb_XChat = Pridej("XChat:", new TextBox() { Name = "tb_XChat" });
			cmb_Skupina = Pridej("Skupina:", new ComboBox() { Name = "cmb_Skupina", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nazev" });
			cmb_Zeme.SelectedIndexChanged += new EventHandler(Cmb_ZemeSelectedIndexChanged);
			tb_Cislo.Leave += new EventHandler(Tb_CisloLeave);
			foreach (Control c in new Control[] { tb_Cislo, cmb_Brana, cmb_Skupina })
				c.TextChanged += new EventHandler(ObnovTlacitka);
			cmb_Brana.SelectedIndexChanged += new EventHandler(ObnovTlacitka);

			pic_Foto = new PictureBox() { Location = new Point(300, 10), Size = new Size(96, 96), BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
			Button btn_Foto = new Button() { Text = "Fotografie...", Location = new Point(300, 112), Size = new Size(96, 23) };
			btn_Foto.Click += new EventHandler(Btn_FotoClick);
			btn_OK = new Button() { Text = "OK", Name = "btn_OK", DialogResult = DialogResult.OK, Location = new Point(240, _radek + 5), Size = new Size(75, 23) };
			btn_OK.Click += new EventHandler(Btn_OKClick);
			Button btn_Storno = new Button() { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(321, _radek + 5), Size = new Size(75, 23) };
			Controls.AddRange(new Control[] { pic_Foto, btn_Foto, btn_OK, btn_Storno });
			AcceptButton = btn_OK;
			CancelButton = btn_Storno;
			ClientSize = new Size(408, _radek + 40);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Kontakt";
			ResumeLayout(false);
		}

		#endregion
	}
}
