/*
 * Base of an operator: holds its country, its gateways, the default gateway, the number prefixes
 * and the logos. It decides which gateway handles a recipient. Gateways are asked first; the
 * prefixes only decide whether the number belongs to this operator, and unclaimed numbers go to
 * the default gateway.
 */
using System;
using System.Reflection;
using System.Timers;

namespace core
{
    /// <summary>    
    /// Nema smysl v gui se zobrazovat nazev presneho operatora.
    /// </summary>
    [CLSCompliant(false)]
    public abstract class COperator
    {
        #region constructor
        protected COperator(CZeme zeme)
        {
            _zeme = zeme;
            _weboveBrany = new CWebovaBranaCollection();

            try
            {
                // The calling assembly is that of the code invoking this constructor, normally the
                // derived operator's constructor, so the logos come from that assembly's embedded
                // img folder. The streams stay open, because GDI+ may read from them for as long
                // as the logos live.
                Assembly assembly = Assembly.GetCallingAssembly();

                _logo = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(assembly.GetName().Name + ".img.logo.png"));

                _logoSmall = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(assembly.GetManifestResourceStream(assembly.GetName().Name + ".img.logo16.png"));
            }
            catch
            {
            }
        }
        #endregion
        #region propertys
        public abstract int ID { get; }

        public abstract string Nazev { get; }

        public CZeme Zeme
        {
            get { return _zeme; }
        }

        public CWebovaBrana DefaultniBrana
        {
            get { return _defaultniBrana; }
            set { _defaultniBrana = value; }
        }        

        public string Prefixy
        {
            get { return _prefixy; }
            set { _prefixy = value; }
        }        

        public CWebovaBranaCollection WeboveBrany
        {
            get { return _weboveBrany; }
        }

        public System.Drawing.Bitmap Logo
        {
            get { return _logo; }
        }

        public System.Drawing.Bitmap LogoSmall
        {
            get { return _logoSmall; }
        }

        #endregion

        #region publics                        
        /// <summary>
        /// A gateway claim wins first. Then the prefix list is read with spaces removed and ";" or
        /// "," as separators, so "601; 602,603" gives "601", "602" and "603". Empty entries, as
        /// from a trailing separator, are dropped.
        /// </summary>
        public bool JeMeCislo(string cislo)
        {
            foreach (CWebovaBrana brana in _weboveBrany)            
                if (brana.JeMeCislo(cislo))                
                    return true;            

            if (_prefixy == null)
                return false;

            string[] prefixs = _prefixy.Replace(" ", "").Replace(';', ',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach(string prefix in prefixs)
                if (cislo.StartsWith(prefix))
                    return true;

            return false;
        }

        /// <summary>
        /// Returns the first gateway in collection order that claims the number, otherwise the
        /// default, which may be null if none was set.
        /// </summary>
        public CWebovaBrana DejBranu(string cislo)
        {
            foreach (CWebovaBrana brana in _weboveBrany)         
                if (brana.JeMeCislo(cislo))           
                    return brana;            

            return _defaultniBrana;
        }
        #endregion

        #region protecteds
        protected string _prefixy;
        protected CZeme _zeme;
        protected CWebovaBranaCollection _weboveBrany;
        protected CWebovaBrana _defaultniBrana;
        protected System.Drawing.Bitmap _logo;
        protected System.Drawing.Bitmap _logoSmall;
        #endregion
    }
}
