/*
 * Carries one verification request from a gateway to the user interface: the image, the
 * recipient's number and name, and Kod. CKontrolniKodManager replaces Kod with the user's entry,
 * or with null when the dialog is cancelled.
 */
using System;
using System.Drawing;

namespace core
{
    public class KodEventArgs : EventArgs
    {
        private string _kod;
        private Image _image;
        private string _prijemceCislo;
        private string _prijemceJmeno;

        /// <summary>
        /// The value goes in as the dialog's starting code and comes back as the answer.
        /// </summary>
        public string Kod
        {
            get { return _kod; }
            set { _kod = value; }
        }

        public string PrijemceCislo
        {
            get { return _prijemceCislo; }
            set { _prijemceCislo = value; }
        }

        public string PrijemceJmeno
        {
            get { return _prijemceJmeno; }
            set { _prijemceJmeno = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }
    }
}
