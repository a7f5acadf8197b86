using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using baseUI;

namespace Tests
{
    /// <summary>
    /// The program's window thread: one thread with a message loop, on which the test code runs
    /// the main window as Program.Main does, with its settings folder in a fresh temp folder.
    /// </summary>
    static class Okno
    {
        private static Control _vlakno;

        static Okno()
        {
            // The settings folder (ApplicationData) moves to a temp folder; the certificates the
            // stub's CA is trusted by go along.
            string puvodni = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Kopiruj(Path.Combine(puvodni, ".mono"), Path.Combine(config, ".mono"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);

            ManualResetEvent pripraveno = new ManualResetEvent(false);
            Thread t = new Thread(delegate ()
            {
                _vlakno = new Control();
                _vlakno.CreateControl();
                pripraveno.Set();
                Application.Run();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            pripraveno.WaitOne();
        }

        static void Kopiruj(string z, string kam)
        {
            if (!Directory.Exists(z))
                return;
            Directory.CreateDirectory(kam);
            foreach (string soubor in Directory.GetFiles(z))
                File.Copy(soubor, Path.Combine(kam, Path.GetFileName(soubor)));
            foreach (string slozka in Directory.GetDirectories(z))
                Kopiruj(slozka, Path.Combine(kam, Path.GetFileName(slozka)));
        }

        /// <summary>Runs the action on the window thread and waits for it (a minute at most).</summary>
        public static void Spust(Action akce)
        {
            Exception chyba = null;
            IAsyncResult r = _vlakno.BeginInvoke((MethodInvoker)delegate
            {
                try { akce(); }
                catch (Exception e) { chyba = e; }
            });
            if (!r.AsyncWaitHandle.WaitOne(60000))
                throw new TimeoutException("Okno programu neodpovídá.");
            if (chyba != null)
                ExceptionDispatchInfo.Capture(chyba).Throw();
        }

        /// <summary>On the window thread: handles its messages until the condition holds.</summary>
        public static void Cekej(Func<bool> podminka)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!podminka())
            {
                if (sw.ElapsedMilliseconds > 30000)
                    throw new TimeoutException("Podmínka nenastala.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// On the window thread: when a window with this title opens (a dialog the program shows
        /// modally), the action runs on it.
        /// </summary>
        public static void Dialog(string titulek, Action<Form> akce)
        {
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer() { Interval = 50 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Text == titulek && f.Visible)
                    {
                        t.Stop();
                        t.Dispose();
                        akce(f);
                        return;
                    }
            };
            t.Start();
        }

        public static T Prvek<T>(Control kde, string jmeno) where T : Control
        {
            return (T)kde.Controls.Find(jmeno, true)[0];
        }

        public static void Klikni(Control kde, string polozka)
        {
            foreach (ToolStripItem i in MainForm.Instance.MainMenuStrip.Items)
                foreach (ToolStripItem mi in ((ToolStripMenuItem)i).DropDownItems)
                    if (mi.Name == polozka)
                    {
                        mi.PerformClick();
                        return;
                    }
            ((Button)kde.Controls.Find(polozka, true)[0]).PerformClick();
        }

        /// <summary>
        /// The main window, shown once as Program.Main shows it (its Load loads the operators
        /// from the stub); call on the window thread.
        /// </summary>
        public static MainForm Program
        {
            get
            {
                if (!MainForm.Instance.Visible)
                    MainForm.Instance.Show();
                return MainForm.Instance;
            }
        }

        /// <summary>The texts of the window's status log, newest first.</summary>
        public static string Udalosti
        {
            get
            {
                ListBox log = Prvek<ListBox>(MainForm.Instance, "lbx_Udalosti");
                string[] radky = new string[log.Items.Count];
                log.Items.CopyTo(radky, 0);
                return string.Join("\n", radky);
            }
        }
    }
}
