/*
 * Custom settings of one gateway: a name/value store and the panel that edits it in the settings
 * dialog. The store travels to the user config as one string (CustomSettings) and comes back
 * through Load(string).
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace core
{
    public abstract class CGateCustomSettings
    {
        #region protected
        protected Dictionary<string, string> _settings = new Dictionary<string, string>();
        #endregion

        #region public
        /// <summary>Panel s nastavením brány, vytvořený před konstruktorem potomka.</summary>
        public Control GUI
        {
            get { return _gui; }
        }

        /// <summary>
        /// The store as "name=value" pairs joined with '&amp;', each part URL-encoded.
        /// </summary>
        public string CustomSettings
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> pair in _settings)
                {
                    if (sb.Length > 0)
                        sb.Append('&');
                    sb.Append(HttpUtility.UrlEncode(pair.Key)).Append('=').Append(HttpUtility.UrlEncode(pair.Value ?? string.Empty));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Reads back the string written by CustomSettings; an empty or null string leaves the
        /// store as it is.
        /// </summary>
        public void Load(string customSettings)
        {
            if (string.IsNullOrEmpty(customSettings))
                return;
            foreach (string pair in customSettings.Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i < 0)
                    continue;
                _settings[HttpUtility.UrlDecode(pair.Substring(0, i))] = HttpUtility.UrlDecode(pair.Substring(i + 1));
            }
        }

        /// <summary>Hodnoty z úložiště do ovládacích prvků panelu.</summary>
        public abstract void Load();
        /// <summary>Hodnoty z ovládacích prvků panelu do úložiště.</summary>
        public abstract void Save();
        /// <summary>Výchozí hodnoty do úložiště.</summary>
        public abstract void Reset();

        /// <summary>
        /// Enables the features of the registered version; does nothing unless overridden.
        /// </summary>
        public virtual void Aktivuj(bool aktivni)
        {
        }
        #endregion

        #region private
        private Panel _gui = new Panel();
        #endregion
    }
}
