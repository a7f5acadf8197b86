/*
 * Stands in for the missing designSupport control library: NastaveniUpozorneni, one row of the
 * notification settings (caption, when to show a popup, when to play a sound, which sound).
 * Written here from its callers (the settings dialog's "Zvuky" page).
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace designSupport.NastaveniUpozorneni
{
    public delegate void PrehratZvukEventHandler(NastaveniUpozorneni sender);

    /// <summary>
    /// The caption is the Text. The two choices (popup, sound) are 0 always, 1 when the window is
    /// inactive, 2 when minimized, 3 never: four radio columns, 43 px apart from x 224, which sit
    /// under the settings dialog's diagonal header (it starts 203 px right of the rows).
    /// </summary>
    public class NastaveniUpozorneni : UserControl
    {
        private const int PRVNI_SLOUPEC = 224;
        private const int SLOUPEC = 43;

        private RadioButton[] _popup;
        private RadioButton[] _zvuk;
        private Label _lblSoubor;
        private string _soundFile;
        private string _defaultSoundFile;

        public event PrehratZvukEventHandler PrehratZvuk;

        public NastaveniUpozorneni()
        {
            Size = new Size(452, 56);
            _popup = PridejRadek("Zobrazit okno:", 18);
            _zvuk = PridejRadek("Přehrát zvuk:", 36);
            _lblSoubor = new Label();
            _lblSoubor.Bounds = new Rectangle(PRVNI_SLOUPEC - 4, 1, 232, 15);
            _lblSoubor.TextAlign = ContentAlignment.TopRight;
            _lblSoubor.ForeColor = SystemColors.GrayText;
            Controls.Add(_lblSoubor);
            PridejTlacitko("...", 372, 26, new EventHandler(Vybrat_Click));
            PridejTlacitko("Přehrát", 400, 52, new EventHandler(Prehrat_Click));
            VyvolaniPopupu = 3;
            VyvolaniZvuku = 3;
        }

        #region Properties

        /// <summary>When to show a popup: 0 always … 3 never.</summary>
        public byte VyvolaniPopupu
        {
            get { return Vybrano(_popup); }
            set { _popup[Math.Min((int)value, 3)].Checked = true; }
        }

        /// <summary>When to play the sound: 0 always … 3 never.</summary>
        public byte VyvolaniZvuku
        {
            get { return Vybrano(_zvuk); }
            set { _zvuk[Math.Min((int)value, 3)].Checked = true; }
        }

        /// <summary>
        /// The sound: a name relative to the program's Sounds folder, or a rooted path; the
        /// default sound while none is chosen.
        /// </summary>
        public string SoundFile
        {
            get { return string.IsNullOrEmpty(_soundFile) ? _defaultSoundFile : _soundFile; }
            set { _soundFile = value; _lblSoubor.Text = SoundFile; }
        }

        /// <summary>Sound used while SoundFile is not chosen.</summary>
        public string DefaultSoundFile
        {
            get { return _defaultSoundFile; }
            set { _defaultSoundFile = value; _lblSoubor.Text = SoundFile; }
        }
        #endregion

        #region Private methods

        private RadioButton[] PridejRadek(string popis, int y)
        {
            Label lbl = new Label();
            lbl.Text = popis;
            lbl.Bounds = new Rectangle(12, y + 1, 150, 16);
            Controls.Add(lbl);
            // Each row in its own panel, so that its four radio buttons form one group.
            Panel pnl = new Panel();
            pnl.Bounds = new Rectangle(PRVNI_SLOUPEC - 24, y, 4 * SLOUPEC, 18);
            RadioButton[] radky = new RadioButton[4];
            for (int i = 0; i < 4; i++)
            {
                radky[i] = new RadioButton();
                radky[i].Bounds = new Rectangle(17 + i * SLOUPEC, 1, 16, 16);
                pnl.Controls.Add(radky[i]);
            }
            Controls.Add(pnl);
            return radky;
        }

        private void PridejTlacitko(string text, int x, int sirka, EventHandler klik)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.Bounds = new Rectangle(x, 33, sirka, 23);
            btn.Click += klik;
            Controls.Add(btn);
        }

        private static byte Vybrano(RadioButton[] radky)
        {
            for (byte i = 0; i < radky.Length; i++)
                if (radky[i].Checked)
                    return i;
            return 3;
        }

        private void Vybrat_Click(object sender, EventArgs e)
        {
            string zvuky = Path.Combine(Application.StartupPath, "Sounds");
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "Zvuky (*.wav)|*.wav";
                dlg.InitialDirectory = zvuky;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // A file of the Sounds folder is kept by its name, as the defaults are.
                bool vZvucich = string.Equals(Path.GetDirectoryName(dlg.FileName), zvuky, StringComparison.OrdinalIgnoreCase);
                SoundFile = vZvucich ? Path.GetFileName(dlg.FileName) : dlg.FileName;
            }
        }

        private void Prehrat_Click(object sender, EventArgs e)
        {
            if (PrehratZvuk != null)
                PrehratZvuk(this);
        }
        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font tucne = new Font(Font, FontStyle.Bold))
            using (Brush b = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                e.Graphics.DrawString(Text, tucne, b, 0, 1);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
        #endregion
    }
}
