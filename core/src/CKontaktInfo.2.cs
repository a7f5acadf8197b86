/*
 * Holds a contact string paired with a gateway string, set in the constructor and both writable
 * later.
 */
namespace core
{
    public class CKontaktInfo
    {
        public string Kontakt
        {
            get { return _kontakt; }
            set { _kontakt = value; }
        }
        private string _kontakt;

        public string Brana
        {
            get { return _brana; }
            set { _brana = value; }
        }
        private string _brana;

        public CKontaktInfo(string kontakt, string brana)
        {
            _kontakt = kontakt;
            _brana = brana;
        }
    }
}
