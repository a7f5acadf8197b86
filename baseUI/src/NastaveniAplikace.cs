/*
 * Holds application-wide settings and file locations as a single instance, reached through
 * Instance. The static constructor runs before any of these are used. It records the program
 * folder, makes sure a settings folder exists under the roaming application-data folder, and
 * brings .sms and .config files over from the program folder. ZobrazMoznosti opens the settings
 * dialog for this instance and raises NastaveniZmeneno only when the user confirms. ToFileName
 * makes any text usable as a file name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace baseUI
{
    public sealed class NastaveniAplikace
    {
        /// <summary>
        /// Událost zmeny nastavení aplikacei
        /// </summary>
        public event EventHandler NastaveniZmeneno;


        /// <summary>
        /// Static field initializers run before the static constructor body, so this instance is
        /// created before the paths are set. That works only because the instance constructor uses
        /// none of them.
        /// </summary>
        private static NastaveniAplikace _instance = new NastaveniAplikace();
        public static NastaveniAplikace Instance
        {
            get { return NastaveniAplikace._instance; }
        }


#region nastaveni aplikace


        /// <summary>
        /// Nastaví zda se aplikace sbaluje do ikony
        /// </summary>
        public bool MinimizeToTray
        {
            get { return true; }
            set { }
        }

#endregion

#region Cesty

        private static String _appPath;
        /// <summary>
        /// Cesta k souborům nastavení
        /// </summary>
        private static String _settingsPath;
        public static String SettingsPath
        {
            get { return NastaveniAplikace._settingsPath; }
        }

        public static String OperatorsPath
        {
            // Built from the program folder, not the settings folder.
            get { return Path.Combine(_appPath, @"Operators"); }
        }

        public static String SoundsPath
        {
            get { return Path.Combine(_appPath, "Sounds"); }
        }


#endregion

        static NastaveniAplikace()
        {
            NastaveniAplikace._appPath = Application.StartupPath;
            NastaveniAplikace._settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),"SMS posílač Zenrerel");
            // The empty SMSposilac.exe file is written only when the folder is first created.
            if (!Directory.Exists(_settingsPath))
            {
                Directory.CreateDirectory(_settingsPath);
                File.WriteAllText(Path.Combine(_settingsPath,"SMSposilac.exe"),String.Empty );
            }

            // Runs on every start, but ImportOldFiles skips any file that already exists in the
            // settings folder, so the files are moved at most once.
            NastaveniAplikace.ImportOldFiles(Directory.GetFiles(_appPath,"*.sms"));
            NastaveniAplikace.ImportOldFiles(Directory.GetFiles(_appPath,"*.config"));
        }

        /// <summary>
        /// A file already present in the settings folder is never overwritten. A move is tried
        /// first. If it fails, a copy is tried, and a failed copy is ignored so startup carries on.
        /// </summary>
        private static void ImportOldFiles(String[] files)
        {

            String newFile;
            foreach (String oldFile in files)
            {
                newFile = Path.Combine(_settingsPath, Path.GetFileName(oldFile));
                if (!File.Exists(newFile))
                {
                    try
                    {
                        File.Move(oldFile, newFile);
                    }
                    catch
                    {
                        try
                        {
                            File.Copy(oldFile, newFile);
                        }
                        catch { }
                    }
                }
            }
        }

        public NastaveniAplikace()
        {
        }

        public bool ZobrazMoznosti(System.Windows.Forms.IWin32Window owner)
        {
            frmNastaveni frm = new frmNastaveni();
            frm.Nastaveni = this;
            // The dialog edits this instance directly. Cancelling returns false and raises no
            // event.
            if (frm.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
            {
                OnNastaveniZmeneno();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Hlási aplikaci že se změnilo nastavení
        /// </summary>
        private void OnNastaveniZmeneno()
        {
            // The null check covers the case where nothing has subscribed.
            if (NastaveniZmeneno != null)
                NastaveniZmeneno(this, EventArgs.Empty);
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name with '_', so "a/b:c" becomes
        /// "a_b_c". Length is unchanged and the result is not checked for reserved names.
        /// </summary>
        public static String ToFileName(String s)
        {
            String r = s;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                r = r.Replace(c, '_');
            }
            return r;
        }
    }
}
