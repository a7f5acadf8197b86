/*
 * The caller sets Ex and then shows the form. Odeslat sends the exception and the description
 * through the web service. It closes the form with OK only when the service reports success;
 * otherwise it shows a warning and the form stays open. Storno closes with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using core;

namespace baseUI
{
	/// <summary>
	/// Sends the report of an unexpected error with the user's description to the web service.
	/// </summary>
	public class frmSendError : Form
	{
		private Label label1;
		private TextBox tb_Popis;
		private Button btn_Odeslat;
		private Button btn_Storno;

		/// <summary>The exception reported; may be null.</summary>
		public Exception Ex
		{
			set { _ex = value; }
		}

		public frmSendError()
		{
			InitializeComponent();
		}

		void Btn_OdeslatClick(object sender, EventArgs e)
		{
			if (WebService.Instance.ChybovaZprava(_ex, tb_Popis.Text))
			{
				MessageBox.Show(this, "Informace o chybě byly odeslány. Děkujeme.", "Odesláno");
				DialogResult = DialogResult.OK;
			}
			else
				MessageBox.Show(this, "Informace o chybě se nepodařilo odeslat.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			tb_Popis = new TextBox();
			btn_Odeslat = new Button();
			btn_Storno = new Button();
			SuspendLayout();
			label1.Location = new Point(12, 9);
			label1.Size = new Size(380, 20);
			label1.Text = "Popište, prosím, co jste dělali, když k chybě došlo:";
			tb_Popis.Location = new Point(12, 32);
			tb_Popis.Multiline = true;
			tb_Popis.Name = "tb_Popis";
			tb_Popis.ScrollBars = ScrollBars.Vertical;
			tb_Popis.Size = new Size(380, 110);
			btn_Odeslat.Location = new Point(236, 150);
			btn_Odeslat.Name = "btn_Odeslat";
			btn_Odeslat.Size = new Size(75, 23);
			btn_Odeslat.Text = "Odeslat";
			btn_Odeslat.Click += new EventHandler(Btn_OdeslatClick);
			btn_Storno.DialogResult = DialogResult.Cancel;
			btn_Storno.Location = new Point(317, 150);
			btn_Storno.Size = new Size(75, 23);
			btn_Storno.Text = "Storno";
			CancelButton = btn_Storno;
			ClientSize = new Size(404, 185);
			Controls.AddRange(new Control[] { label1, tb_Popis, btn_Odeslat, btn_Storno });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Odeslat informace o chybě";
			ResumeLayout(false);
			PerformLayout();
		}

		private Exception _ex;
	}
}
