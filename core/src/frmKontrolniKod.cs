/*
 * Dialog for one verification code a gateway asks for: the picture to read the code from, the
 * recipient, the code box and how many requests are waiting. CKontrolniKodManager creates it per
 * request and reads Kod after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace core
{
    public class frmKontrolniKod : Form
    {
        #region constructor
        public frmKontrolniKod()
        {
            Text = "Zadejte kontrolní kód";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 230);

            _lblPrijemce = new Label() { Location = new Point(10, 10), Size = new Size(300, 20) };
            _picKod = new PictureBox() { Location = new Point(10, 35), Size = new Size(300, 90), SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
            Label lblKod = new Label() { Location = new Point(10, 138), AutoSize = true, Text = "Kód:" };
            _tbKod = new TextBox() { Location = new Point(60, 135), Width = 250 };
            _lblZbyva = new Label() { Location = new Point(10, 165), Size = new Size(300, 20) };
            Button btnOK = new Button() { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 195) };
            Button btnStorno = new Button() { Text = "Storno", DialogResult = DialogResult.Cancel, Location = new Point(235, 195) };
            Controls.AddRange(new Control[] { _lblPrijemce, _picKod, lblKod, _tbKod, _lblZbyva, btnOK, btnStorno });
            AcceptButton = btnOK;
            CancelButton = btnStorno;
        }
        #endregion

        #region public
        /// <summary>
        /// Set from the gateway's thread while the dialog may be open, so the label is updated on
        /// the dialog's own thread.
        /// </summary>
        public int ZbyvaZadatKodu
        {
            set
            {
                string text = string.Format("Čekajících žádostí o kód: {0}", value);
                if (IsHandleCreated && InvokeRequired)
                    BeginInvoke((MethodInvoker)delegate() { _lblZbyva.Text = text; });
                else
                    _lblZbyva.Text = text;
            }
        }

        public Image ImageOriginal
        {
            set { _picKod.Image = value; }
        }

        public string Kod
        {
            get { return _tbKod.Text; }
            set { _tbKod.Text = value; }
        }

        public string Prijemce
        {
            set { _lblPrijemce.Text = "Příjemce: " + value; }
        }
        #endregion

        #region privates
        private Label _lblPrijemce;
        private PictureBox _picKod;
        private TextBox _tbKod;
        private Label _lblZbyva;
        #endregion
    }
}
