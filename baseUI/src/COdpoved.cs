/*
 * Wraps a reply from the SMS service for a message list box, showing its text, the time it was
 * sent, and the sender as a contact name where one is found.
 */
using System;
using designSupport.MessageListBox;

namespace baseUI
{
	[Serializable]
	public class COdpoved : IListBoxSubItem
	{
		private string _id;
		private string _odesilatel;
		private string _text;
		private DateTime _odeslanoDne;

		public string ID
		{
			get { return _id; }
		}

		public string Odesilatel
		{
			get { return _odesilatel; }
		}

		public string Text
		{
			get { return _text; }
		}

		#region IListBoxSubItem Members

		public string MessageText
		{
			get { return _text; }
		}

		public string HeaderTextLeft
		{
			get 
			{
				// A sender starting with "+" loses its first four characters before the lookup;
				// for example "+420123456789" is looked up as "123456789" and shown as that if no
				// contact matches.
				string odesilatelCislo = _odesilatel != null && _odesilatel.StartsWith("+") && _odesilatel.Length > 3 ? _odesilatel.Substring(4) : _odesilatel;
				return Uzivatel.Instance.Kontakty.DejJmenoDef(odesilatelCislo); 
			}
		}

		public string HeaderTextRight
		{
			get { return _odeslanoDne.ToString(); }
		}

		#endregion

		public COdpoved(SMSservice.OdpovedNaZpravu odpoved)
		{
			_id = odpoved.ID;
			_odesilatel = odpoved.Odesilatel;
			_text = odpoved.Text;
			_odeslanoDne = odpoved.DatumOdeslani;
		}
	}
}
