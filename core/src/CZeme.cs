/*
 * A country identified by its code and short name, owning an operator list and a gateway list.
 * Both lists are created empty in the constructor and exposed as fixed references whose contents
 * callers fill.
 */
using System;

namespace core
{
    public class CZeme
    {
        private string _zkratkaNazvu;
        /// <summary>
        /// ISO kód
        /// </summary>
        private string _kod;
        /// <summary>
        /// operátoři v dané zemi
        /// </summary>
        private COperatorCollection _operatori;
        /// <summary>
        /// API brány v dané země
        /// </summary>
        private CWebovaBranaCollection _brany;
        /// <summary>
        /// Zkratka názvu
        /// </summary>
        public string ZkratkaNazvu
        {
            get
            {
                return _zkratkaNazvu;
            }
        }
        /// <summary>
        /// ISO kód vlastní země
        /// </summary>
        public string Kod
        {
            get { return _kod; }
        }
        /// <summary>
        /// operátoři v dané zemi
        /// </summary>
        [CLSCompliant(false)]
        public COperatorCollection Operatori
        {
            get
            {
                return _operatori;
            }
        }
        /// <summary>
        /// API brány v dané země
        /// </summary>
        [CLSCompliant(false)]
        public CWebovaBranaCollection Brany
        {
            get
            {
                return _brany;
            }
        }

        public CZeme(string kod, string zkratkaNazvu)
        {
            _kod = kod;
            _zkratkaNazvu = zkratkaNazvu;
            _operatori = new COperatorCollection();
            _brany = new CWebovaBranaCollection();
        }

        /// <summary>
        /// Equal only for objects of exactly the same runtime type with the same code and short
        /// name; a derived class never equals a base instance, and a null code throws here.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !obj.GetType().Equals(GetType())) return false;
            CZeme zeme = (CZeme)obj;
            return (_kod.Equals(zeme._kod) &&
                    _zkratkaNazvu.Equals(zeme._zkratkaNazvu));
        }

        /// <summary>
        /// Hashes the code alone, which stays consistent with Equals because equal countries always
        /// share a code.
        /// </summary>
        public override int GetHashCode()
        {
            return _kod.GetHashCode();
        }
    }
}
