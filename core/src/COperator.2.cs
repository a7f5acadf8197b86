/*
 * Base for an operator that owns a country, a set of web gateways, a default gateway and phone
 * prefixes, and decides which gateway handles a number. Gateways are asked first. JeMeCislo still
 * claims a number that no gateway matches when it starts with a configured prefix, while DejBranu
 * falls back to the default gateway.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Reflection;

namespace core
{
    [CLSCompliant(false)]
    public abstract class COperator
    {
        protected string _prefixy;
        protected CZeme _zeme;
        protected CWebovaBranaCollection _WeboveBrany;
        protected CWebovaBrana _defaultniBrana;
        protected Bitmap _logo = null;
		protected Bitmap _logoSmall = null;

        public abstract int ID { get; }

        public CZeme Zeme { get { return _zeme; } }

        public CWebovaBrana DefaultniBrana { get { return _defaultniBrana; } set { _defaultniBrana = value; } }

        public string Prefixy { get { return _prefixy; } set { _prefixy = value; } }

        public CWebovaBranaCollection WeboveBrany { get { return _WeboveBrany; } }

        public abstract string Nazev { get; }
        public Bitmap Logo { get { return _logo; } }
		
		public Bitmap LogoSmall { get { return _logoSmall; } }
        protected COperator(CZeme zeme)
        {
            _zeme = zeme;
            _WeboveBrany = new CWebovaBranaCollection();
			try
			{
                // Logos come from the calling assembly's embedded resources named after the
                // assembly plus .img.logo.png and .img.logo16.png. A failure is ignored and leaves
                // any logo not yet loaded null.
                Assembly assembly = Assembly.GetCallingAssembly();
			string aName = assembly.GetName().Name;

			_logo =	(Bitmap)Bitmap.FromStream(assembly.GetManifestResourceStream(aName+".img.logo.png"));
			_logoSmall = (Bitmap)Bitmap.FromStream(assembly.GetManifestResourceStream(aName+".img.logo16.png"));
			}
			catch{}
        }

        public bool JeMeCislo(string cislo)
        {
            foreach (CWebovaBrana brana in _WeboveBrany)
                if (brana.JeMeCislo(cislo))
                    return true;
            if (_prefixy == null)
                return false;
            // Prefixes may be separated by commas or semicolons, with spaces removed, e.g. "601,
            // 602;603" gives 601, 602 and 603.
            string[] prefixy = _prefixy.Replace(" ", "").Replace(';', ',').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string prefix in prefixy)
                if (cislo.StartsWith(prefix))
                    return true;
            return false;
        }

        public CWebovaBrana DejBranu(string cislo)
        {
            foreach (CWebovaBrana brana in _WeboveBrany)
                if (brana.JeMeCislo(cislo))
                    return brana;
            return _defaultniBrana;
        }
    }
}
