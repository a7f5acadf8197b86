using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using baseUI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs tests of the program as the program runs: in its own process, on its window thread.
    /// </summary>
    static class Okno
    {
        /// <summary>True in the program process (Tests.exe), false in the test run.</summary>
        public static bool VProgramu;

        private static Control _vlakno;

        /// <summary>
        /// In the test run: runs the calling test again in its own program process, Tests.exe in
        /// the tests' folder (so the program's folder, with Operators/, is that folder), pointed at
        /// the stub with http_proxy, the kernel32 stand-in preloaded and a fresh settings folder;
        /// fails with what that process printed. In the program process: runs the action on the
        /// window thread, a thread with a message loop as Program.Main has.
        /// </summary>
        public static void Spust(Action akce, [CallerMemberName] string test = null)
        {
            if (!VProgramu)
            {
                SpustProces(new StackFrame(1).GetMethod().DeclaringType.FullName, test);
                return;
            }
            if (_vlakno == null)
                SpustVlakno();
            Exception chyba = null;
            IAsyncResult r = _vlakno.BeginInvoke((MethodInvoker)delegate
            {
                try { akce(); }
                catch (Exception e) { chyba = e; }
            });
            if (!r.AsyncWaitHandle.WaitOne(90000))
                throw new TimeoutException("Okno programu neodpovídá.");
            if (chyba != null)
                ExceptionDispatchInfo.Capture(chyba).Throw();
        }

        static void SpustProces(string trida, string test)
        {
            string config = NovaSlozka();
            SpustProces(trida, test, config);
            Directory.Delete(config, true);
        }

        /// <summary>
        /// A fresh folder for ApplicationData, whose "SMS posílač Zenrerel" is the settings
        /// folder; the certificates that trust the stub's CA go along. Files named as the *.config
        /// of the tests' folder are already there, so the program's import of old settings moves none.
        /// </summary>
        public static string NovaSlozka()
        {
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Kopiruj(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono"), Path.Combine(config, ".mono"));
            string nastaveni = Directory.CreateDirectory(Path.Combine(config, "SMS posílač Zenrerel")).FullName;
            foreach (string stary in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.config"))
                File.WriteAllText(Path.Combine(nastaveni, Path.GetFileName(stary)), string.Empty);
            return config;
        }

        /// <summary>Runs the method test of the class trida in a program process with this ApplicationData folder.</summary>
        public static void SpustProces(string trida, string test, string config)
        {
            string slozka = AppDomain.CurrentDomain.BaseDirectory;
            ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} {2}", Path.Combine(slozka, "Tests.exe"), trida, test))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            psi.EnvironmentVariables["XDG_CONFIG_HOME"] = config;
            psi.EnvironmentVariables["http_proxy"] = ((WebProxy)WebRequest.DefaultWebProxy).Address.ToString();
            // Mono's hybrid thread suspension now and then aborts a window process (STATE_BLOCKING).
            psi.EnvironmentVariables["MONO_THREADS_SUSPEND"] = "preemptive";
            psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(global::Tests.Program.Root, "stubs/kernel32/libkernel32.so");
            using (Process p = Process.Start(psi))
            {
                Task<string> chyby = p.StandardError.ReadToEndAsync();
                string vystup = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(180000))
                {
                    p.Kill();
                    throw new TimeoutException("Program neskončil: " + vystup);
                }
                Assert.True(p.ExitCode == 0, vystup + chyby.Result);
            }
        }

        static void SpustVlakno()
        {
            ManualResetEvent pripraveno = new ManualResetEvent(false);
            Thread t = new Thread(delegate ()
            {
                Control vlakno = new Control();
                IntPtr handle = vlakno.Handle;
                _vlakno = vlakno;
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
