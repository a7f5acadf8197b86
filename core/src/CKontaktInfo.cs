/*
 * Plain holder pairing a contact string with a gateway string; both are set in the constructor and
 * may be changed later through the properties.
 */
using System.Windows.Forms;

namespace core
{   
    public class CKontaktInfo
    {
        #region Private Variables

        private string _kontakt;
        private string _brana;

        #endregion

        public string Kontakt
        {
            get { return _kontakt; }
            set { _kontakt = value; }
        }


        public string Brana
        {
            get { return _brana; }
            set { _brana = value; }
        }



        #region Constructors

        public CKontaktInfo(string kontakt, string brana)
        {

            _kontakt = kontakt;
            _brana = brana;
        }

        #endregion
    }
}
