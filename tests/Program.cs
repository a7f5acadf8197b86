using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// Where the built program lies (the repository's bin folder); and, as Tests.exe, the program
    /// process in which Okno runs one test as the program's own code.
    /// </summary>
    static class Program
    {
        public static string Root
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "SMSposilac.slnx")))
                    dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
                return dir;
            }
        }

        public static string Dir
        {
            get { return Path.Combine(Root, "bin"); }
        }

        /// <summary>Runs the test method args[1] of the class args[0]; prints what fails.</summary>
        [STAThread]
        public static int Main(string[] args)
        {
            Okno.VProgramu = true;
            try
            {
                Type trida = typeof(Program).Assembly.GetType(args[0]);
                ConstructorInfo ctor = trida.GetConstructors()[0];
                object test = ctor.Invoke(new object[ctor.GetParameters().Length]);
                trida.GetMethod(args[1]).Invoke(test, null);
                // The window closes as when the user ends the program (its tray icon with it).
                Okno.Spust(delegate
                {
                    baseUI.MainForm.Instance.Close();
                    baseUI.MainForm.Instance.Dispose();
                });
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }
    }
}
