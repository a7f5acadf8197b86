/*
 * Lists the current user's contact groups through a BindingSource over the shared group list and
 * offers add, edit and delete. Each action shows a child dialog, asks the web service to apply the
 * change and touches local data only when the service reports success, then resets the binding and
 * recomputes button states in ObnovTlacitka.
 */
using core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace baseUI
{
	public class frmSkupiny : Form
	{
		private System.ComponentModel.IContainer components;
		private BindingSource bsrc_Skupiny;
		private ListBox lbx_Skupiny;
		private Button btn_Upravit;
		private Button btn_OK;
		private Button btn_Pridat;
		private Button btn_Smazat;
		private Panel panel1;
		
		public frmSkupiny()
		{
			InitializeComponent();
		}
		void FrmSkupinyLoad(object sender, EventArgs e)
		{
			// Sorts the shared list in place before binding, so the list box shows it in sorted
			// order.
			Uzivatel.Instance.Kontakty.Skupiny.Sort();
			this.bsrc_Skupiny.DataSource = Uzivatel.Instance.Kontakty.Skupiny;
			this.lbx_Skupiny.DisplayMember = "Nazev";
			this.lbx_Skupiny.ValueMember = "ID";
			this.lbx_Skupiny.SelectedIndex = 0;
			ObnovTlacitka();
		}
		
		private void ObnovTlacitka()
		{
			// Edit needs a selected group with a non-negative ID; delete needs the same plus
			// another non-negative group as a move target.
			this.btn_Upravit.Enabled = lbx_Skupiny.SelectedIndex >= 0 && !(((CKontaktGroup)lbx_Skupiny.SelectedItem).ID < 0);
			bool enable = lbx_Skupiny.SelectedIndex >= 0 && !(((CKontaktGroup)lbx_Skupiny.SelectedItem).ID < 0);
			if (enable)
			{
				// The count starts at 1 for the selected group and adds each negative-ID group: 5
				// items with 2 negative give 3, and 5 > 3 enables delete, while 3 items with 2
				// negative give 3 > 3, which disables it.
				int pocetFiktivnich = 1;
				foreach (CKontaktGroup skup in lbx_Skupiny.Items)
					if (skup.ID < 0) ++pocetFiktivnich;
				enable = lbx_Skupiny.Items.Count > pocetFiktivnich;
			}
			this.btn_Smazat.Enabled = enable;
		}

		void Lbx_SkupinySelectedIndexChanged(object sender, EventArgs e)
		{
			ObnovTlacitka();
		}
		
		void Btn_PridatClick(object sender, EventArgs e)
		{
			frmSkupinaEdit dlg = new frmSkupinaEdit();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Null means the group wasn't created; otherwise the local copy uses the ID the
				// service returned.
				SMSservice.ContactGroup novaSkupina = WebService.Instance.NovaSkupinaKontaktu(dlg.Nazev, dlg.IconIndex);
				if (novaSkupina != null)
				{
					Uzivatel.Instance.Kontakty.Skupiny.Add(new CKontaktGroup(novaSkupina.ID, novaSkupina.Nazev, novaSkupina.IconIndex));
					Uzivatel.Instance.Kontakty.Skupiny.Sort();
					this.bsrc_Skupiny.ResetBindings(false);
					ObnovTlacitka();
				}
				else
					MessageBox.Show(this, "Nepodařilo se vytvořit novou skupinu kontaktů", "Chyba");
			}
		}
		
		void Btn_UpravitClick(object sender, EventArgs e)
		{
			CKontaktGroup platna = (CKontaktGroup)lbx_Skupiny.SelectedItem;
			frmSkupinaEdit dlg = new frmSkupinaEdit();
			dlg.Nazev = platna.Nazev;
			dlg.IconIndex = platna.IconIndex;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (WebService.Instance.AktualizujSkupinuKontaktu(platna.ID, dlg.Nazev, dlg.IconIndex))
				{
					platna.Nazev = dlg.Nazev;
					platna.IconIndex = dlg.IconIndex;
					Uzivatel.Instance.Kontakty.Skupiny.Sort();
					this.bsrc_Skupiny.ResetBindings(false);
					ObnovTlacitka();
				}
				else
					MessageBox.Show(this, "Nepodařilo se upravit skupinu kontaktů", "Chyba");
			}
		}
		
		void Btn_SmazatClick(object sender, EventArgs e)
		{
			CKontaktGroup platna = (CKontaktGroup)lbx_Skupiny.SelectedItem;
			frmSkupinaSmazat dlg = new frmSkupinaSmazat();
			dlg.SkupinaSmazat = platna;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				if (dlg.Presunout)
				{
					CKontaktGroup nova = dlg.SkupinaNova;
					// The server moves the contacts in the same call; locally each contact
					// pointing at the removed group is repointed before the group leaves the list.
					if (WebService.Instance.SmazSkupinuKontaktu(platna.ID, nova.ID))
					{
						foreach(CKontakt kontakt in Uzivatel.Instance.Kontakty.ContactList)
						{
							if (kontakt.SkupinaID == platna.ID)
								kontakt.SkupinaID = nova.ID;
						}
						Uzivatel.Instance.Kontakty.Skupiny.Remove(platna);
						this.bsrc_Skupiny.ResetBindings(false);
						ObnovTlacitka();
					}
					else
						MessageBox.Show(this, "Nepodařilo se smazat skupinu kontaktů", "Chyba");
				}
				else
				{
					if (WebService.Instance.SmazSkupinuKontaktu(platna.ID))
					{
						// This branch changes no local contact or group directly. It relies on
						// Kontakty.NactiSe instead, which empties the groups and refills them in the
						// background; the list box is reset now and again when loading ends.
						EventHandler nacteno = null;
						// Unsubscribes itself so it runs once, and skips the refresh if the form
						// was disposed before loading ended.
						nacteno = delegate
						{
							Uzivatel.Instance.Kontakty.KonecNacitaniKontaktu -= nacteno;
							if (IsDisposed) return;
							this.bsrc_Skupiny.ResetBindings(false);
							ObnovTlacitka();
						};
						Uzivatel.Instance.Kontakty.KonecNacitaniKontaktu += nacteno;
						Uzivatel.Instance.Kontakty.NactiSe();
						this.bsrc_Skupiny.ResetBindings(false);
						ObnovTlacitka();
					}
					else
						MessageBox.Show(this, "Nepodařilo se smazat skupinu kontaktů", "Chyba");
				}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// OK is both the accept and the cancel button, so Enter and Esc both close with an OK
		/// result.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btn_Smazat = new System.Windows.Forms.Button();
			this.btn_Pridat = new System.Windows.Forms.Button();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Upravit = new System.Windows.Forms.Button();
			this.lbx_Skupiny = new System.Windows.Forms.ListBox();
			this.bsrc_Skupiny = new System.Windows.Forms.BindingSource(this.components);
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bsrc_Skupiny)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btn_Smazat);
			this.panel1.Controls.Add(this.btn_Pridat);
			this.panel1.Controls.Add(this.btn_OK);
			this.panel1.Controls.Add(this.btn_Upravit);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(268, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(86, 207);
			this.panel1.TabIndex = 1;
			// 
			// btn_Smazat
			// 
			this.btn_Smazat.Enabled = false;
			this.btn_Smazat.Location = new System.Drawing.Point(6, 70);
			this.btn_Smazat.Name = "btn_Smazat";
			this.btn_Smazat.Size = new System.Drawing.Size(75, 23);
			this.btn_Smazat.TabIndex = 3;
			this.btn_Smazat.Text = "Smazat";
			this.btn_Smazat.UseVisualStyleBackColor = true;
			this.btn_Smazat.Click += new System.EventHandler(this.Btn_SmazatClick);
			// 
			// btn_Pridat
			// 
			this.btn_Pridat.Location = new System.Drawing.Point(6, 12);
			this.btn_Pridat.Name = "btn_Pridat";
			this.btn_Pridat.Size = new System.Drawing.Size(75, 23);
			this.btn_Pridat.TabIndex = 1;
			this.btn_Pridat.Text = "Přidat";
			this.btn_Pridat.UseVisualStyleBackColor = true;
			this.btn_Pridat.Click += new System.EventHandler(this.Btn_PridatClick);
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(6, 172);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Upravit
			// 
			this.btn_Upravit.Location = new System.Drawing.Point(6, 41);
			this.btn_Upravit.Name = "btn_Upravit";
			this.btn_Upravit.Size = new System.Drawing.Size(75, 23);
			this.btn_Upravit.TabIndex = 2;
			this.btn_Upravit.Text = "Upravit";
			this.btn_Upravit.UseVisualStyleBackColor = true;
			this.btn_Upravit.Click += new System.EventHandler(this.Btn_UpravitClick);
			// 
			// lbx_Skupiny
			// 
			this.lbx_Skupiny.DataSource = this.bsrc_Skupiny;
			this.lbx_Skupiny.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbx_Skupiny.Location = new System.Drawing.Point(0, 0);
			this.lbx_Skupiny.Name = "lbx_Skupiny";
			this.lbx_Skupiny.Size = new System.Drawing.Size(268, 199);
			this.lbx_Skupiny.TabIndex = 0;
			this.lbx_Skupiny.SelectedIndexChanged += new System.EventHandler(this.Lbx_SkupinySelectedIndexChanged);
			// 
			// frmSkupiny
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_OK;
			this.ClientSize = new System.Drawing.Size(354, 207);
			this.Controls.Add(this.lbx_Skupiny);
			this.Controls.Add(this.panel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSkupiny";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Skupiny kontaktů";
			this.Load += new System.EventHandler(this.FrmSkupinyLoad);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bsrc_Skupiny)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
