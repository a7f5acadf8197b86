/*
 * Lists every export column, all checked at first, and gives back the checked ones in list order
 * together with the separator text. OK is enabled only while the separator is exactly one
 * character and at least one column is checked. Both a change of the check marks and an edit of
 * the separator recompute this through ObnovTlacitka.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace baseUI
{
	/// <summary>
	/// Options of the contact export: the columns in their order and the one-character separator.
	/// </summary>
	public class frmExportKontaktu : Form
	{
		private static readonly string[] SLOUPCE = { "Jméno", "Příjmení", "Přezdívka", "Země", "Číslo", "E-mail", "ICQ", "Skype", "XChat" };

		private CheckedListBox clb_Sloupce;
		private Label label1;
		private Label label2;
		private TextBox tb_Oddelovac;
		private Button btn_OK;
		private Button btn_Storno;

		public IEnumerable<string> PouziteSloupce
		{
			get
			{
				foreach (object sloupec in clb_Sloupce.CheckedItems)
					yield return (string)sloupec;
			}
		}

		public object Oddelovac
		{
			get { return tb_Oddelovac.Text; }
		}

		public frmExportKontaktu()
		{
			InitializeComponent();
			foreach (string sloupec in SLOUPCE)
				clb_Sloupce.Items.Add(sloupec, true);
			clb_Sloupce.ItemCheck += new ItemCheckEventHandler(Clb_SloupceItemCheck);
		}

		// CKontaktList removes one trailing separator character per line, so the separator must be
		// one character and at least one column must be chosen.
		void ObnovTlacitka(int sloupcu)
		{
			btn_OK.Enabled = tb_Oddelovac.Text.Length == 1 && sloupcu > 0;
		}

		/// <summary>
		/// Example: unchecking the last checked column gives Count 1, plus 0 for NewValue and minus
		/// 1 for CurrentValue, so 0 columns, and OK is disabled.
		/// </summary>
		void Clb_SloupceItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The checked items change only after this event.
			ObnovTlacitka(clb_Sloupce.CheckedItems.Count + (e.NewValue == CheckState.Checked ? 1 : 0) - (e.CurrentValue == CheckState.Checked ? 1 : 0));
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			clb_Sloupce = new CheckedListBox();
			label2 = new Label();
			tb_Oddelovac = new TextBox();
			btn_OK = new Button();
			btn_Storno = new Button();
			SuspendLayout();
			label1.Location = new Point(12, 9);
			label1.Size = new Size(200, 20);
			label1.Text = "Sloupce:";
			clb_Sloupce.CheckOnClick = true;
			clb_Sloupce.Location = new Point(12, 30);
			clb_Sloupce.Name = "clb_Sloupce";
			clb_Sloupce.Size = new Size(200, 150);
			label2.Location = new Point(12, 190);
			label2.Size = new Size(80, 20);
			label2.Text = "Oddělovač:";
			tb_Oddelovac.Location = new Point(100, 188);
			tb_Oddelovac.MaxLength = 1;
			tb_Oddelovac.Name = "tb_Oddelovac";
			tb_Oddelovac.Size = new Size(30, 20);
			tb_Oddelovac.Text = ";";
			tb_Oddelovac.TextChanged += delegate { ObnovTlacitka(clb_Sloupce.CheckedItems.Count); };
			btn_OK.DialogResult = DialogResult.OK;
			btn_OK.Location = new Point(56, 220);
			btn_OK.Name = "btn_OK";
			btn_OK.Size = new Size(75, 23);
			btn_OK.Text = "OK";
			btn_Storno.DialogResult = DialogResult.Cancel;
			btn_Storno.Location = new Point(137, 220);
			btn_Storno.Size = new Size(75, 23);
			btn_Storno.Text = "Storno";
			AcceptButton = btn_OK;
			CancelButton = btn_Storno;
			ClientSize = new Size(224, 255);
			Controls.AddRange(new Control[] { label1, clb_Sloupce, label2, tb_Oddelovac, btn_OK, btn_Storno });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Export kontaktů";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
