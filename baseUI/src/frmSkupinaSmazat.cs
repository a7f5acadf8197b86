/*
 * Dialog for removing a contact group: the caller assigns SkupinaSmazat before showing it, then on
 * OK reads Presunout to learn whether the group's contacts move or are erased, and SkupinaNova for
 * the move target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace baseUI
{
	public class frmSkupinaSmazat : Form
	{
		private System.ComponentModel.IContainer components;
		private RadioButton rbPresunout;
		private RadioButton rbVymazat;
		private GroupBox groupBox1;
		private Label lbl_Skupina;
		private Label label2;
		private Button btn_Storno;
		private Button btn_OK;
		private ComboBox cmb_Skupiny;
		
		public frmSkupinaSmazat()
		{
			InitializeComponent();
			
		}
		
		/// <summary>
		/// Set-only; sorts the shared list in place, fills the combo with every other group whose
		/// ID is not negative and selects the first one.
		/// </summary>
		public CKontaktGroup SkupinaSmazat
		{
			set
			{
				lbl_Skupina.Text = value.Nazev;
				cmb_Skupiny.Items.Clear();
				Uzivatel.Instance.Kontakty.Skupiny.Sort();
				cmb_Skupiny.Items.AddRange(Uzivatel.Instance.Kontakty.Skupiny.ToArray());
				cmb_Skupiny.Items.Remove(value);
				foreach (CKontaktGroup skupina in Uzivatel.Instance.Kontakty.Skupiny)
				{
					if (skupina.ID < 0)
						cmb_Skupiny.Items.Remove(skupina);
				}
				cmb_Skupiny.DisplayMember = "Nazev";
				cmb_Skupiny.SelectedIndex = 0;
			}
		}
		
		public CKontaktGroup SkupinaNova { get { return (CKontaktGroup)cmb_Skupiny.SelectedItem; } }
		public bool Presunout { get { return rbPresunout.Checked; } }
		
		void RbPresunoutCheckedChanged(object sender, EventArgs e)
		{
			// The target is only selectable while moving is chosen, which is the initial state.
			cmb_Skupiny.Enabled = rbPresunout.Checked;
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
		private void InitializeComponent()
		{
			this.cmb_Skupiny = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Storno = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lbl_Skupina = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rbPresunout = new System.Windows.Forms.RadioButton();
			this.rbVymazat = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// cmb_Skupiny
			// 
			this.cmb_Skupiny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmb_Skupiny.DisplayMember = "Nazev";
			this.cmb_Skupiny.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmb_Skupiny.FormattingEnabled = true;
			this.cmb_Skupiny.Location = new System.Drawing.Point(116, 22);
			this.cmb_Skupiny.Name = "cmb_Skupiny";
			this.cmb_Skupiny.Size = new System.Drawing.Size(121, 21);
			this.cmb_Skupiny.TabIndex = 1;
			this.cmb_Skupiny.ValueMember = "ID";
			// 
			// btn_OK
			// 
			this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(59, 139);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Storno
			// 
			this.btn_Storno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btn_Storno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Storno.Location = new System.Drawing.Point(140, 139);
			this.btn_Storno.Name = "btn_Storno";
			this.btn_Storno.Size = new System.Drawing.Size(75, 23);
			this.btn_Storno.TabIndex = 3;
			this.btn_Storno.Text = "Storno";
			this.btn_Storno.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(121, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "Odstraňovaná skupina:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbl_Skupina
			// 
			this.lbl_Skupina.Location = new System.Drawing.Point(134, 9);
			this.lbl_Skupina.Name = "lbl_Skupina";
			this.lbl_Skupina.Size = new System.Drawing.Size(100, 20);
			this.lbl_Skupina.TabIndex = 5;
			this.lbl_Skupina.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rbVymazat);
			this.groupBox1.Controls.Add(this.rbPresunout);
			this.groupBox1.Controls.Add(this.cmb_Skupiny);
			this.groupBox1.Location = new System.Drawing.Point(12, 44);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(249, 78);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Kontakty ze skupiny";
			// 
			// rbPresunout
			// 
			this.rbPresunout.Checked = true;
			this.rbPresunout.Location = new System.Drawing.Point(6, 19);
			this.rbPresunout.Name = "rbPresunout";
			this.rbPresunout.Size = new System.Drawing.Size(104, 24);
			this.rbPresunout.TabIndex = 0;
			this.rbPresunout.TabStop = true;
			this.rbPresunout.Text = "přesunout do:";
			this.rbPresunout.UseVisualStyleBackColor = true;
			this.rbPresunout.CheckedChanged += new System.EventHandler(this.RbPresunoutCheckedChanged);
			// 
			// rbVymazat
			// 
			this.rbVymazat.Location = new System.Drawing.Point(6, 48);
			this.rbVymazat.Name = "rbVymazat";
			this.rbVymazat.Size = new System.Drawing.Size(104, 24);
			this.rbVymazat.TabIndex = 2;
			this.rbVymazat.Text = "vymazat";
			this.rbVymazat.UseVisualStyleBackColor = true;
			// 
			// frmSkupinaSmazat
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Storno;
			this.ClientSize = new System.Drawing.Size(273, 174);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lbl_Skupina);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btn_Storno);
			this.Controls.Add(this.btn_OK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSkupinaSmazat";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Odstranit skupinu kontaktů";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
