/*
 * Modal dialog for picking a target group from the current user's shared group list, leaving out
 * groups with negative IDs; the caller reads SkupinaNova after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace baseUI
{
	public class frmSkupinaPrevestFiktivni : Form
	{
		private Button btn_Storno;
		private Button btn_OK;
		
		private System.ComponentModel.IContainer components;
		private ComboBox cmb_Skupiny;
		private Label label1;
		public frmSkupinaPrevestFiktivni()
		{
			InitializeComponent();
			cmb_Skupiny.Items.Clear();
			// Sorts the shared list in place, so the new order is seen by every other reader of
			// it.
			Uzivatel.Instance.Kontakty.Skupiny.Sort();
			cmb_Skupiny.Items.AddRange(Uzivatel.Instance.Kontakty.Skupiny.ToArray());
			// Loops over the source list, not the combo items, so removing combo entries inside
			// the loop is allowed.
			foreach (CKontaktGroup skupina in Uzivatel.Instance.Kontakty.Skupiny)
			{
				if (skupina.ID < 0)
					cmb_Skupiny.Items.Remove(skupina);
			}
			cmb_Skupiny.DisplayMember = "Nazev";
			// Index 0 needs at least one group with a non-negative ID to remain in the combo.
			cmb_Skupiny.SelectedIndex = 0;
		}
		
		public CKontaktGroup SkupinaNova { get { return (CKontaktGroup)cmb_Skupiny.SelectedItem; } }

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
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cmb_Skupiny = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Storno = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(121, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Přesunout kontakty do:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmb_Skupiny
			// 
			this.cmb_Skupiny.DisplayMember = "Nazev";
			this.cmb_Skupiny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Skupiny.FormattingEnabled = true;
			this.cmb_Skupiny.Location = new System.Drawing.Point(134, 12);
			this.cmb_Skupiny.Name = "cmb_Skupiny";
			this.cmb_Skupiny.Size = new System.Drawing.Size(121, 21);
			this.cmb_Skupiny.TabIndex = 1;
			this.cmb_Skupiny.ValueMember = "ID";
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(53, 48);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Storno
			// 
			this.btn_Storno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Storno.Location = new System.Drawing.Point(134, 48);
			this.btn_Storno.Name = "btn_Storno";
			this.btn_Storno.Size = new System.Drawing.Size(75, 23);
			this.btn_Storno.TabIndex = 3;
			this.btn_Storno.Text = "Storno";
			this.btn_Storno.UseVisualStyleBackColor = true;
			// 
			// frmSkupinaPrevestFiktivni
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Storno;
			this.ClientSize = new System.Drawing.Size(273, 85);
			this.Controls.Add(this.btn_Storno);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.cmb_Skupiny);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSkupinaPrevestFiktivni";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Převést kntakty";
			this.ResumeLayout(false);
		}
	}
}
