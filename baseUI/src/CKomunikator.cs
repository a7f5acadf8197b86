/*
 * Base of the messenger helpers (ICQ, Skype, XChat) shown beside the selected contact: the
 * online-status picture downloaded from the messenger's server, the default action on a click
 * and the action menu.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace baseUI
{
	public abstract class CKomunikator
	{
		#region Proměnné

		protected IWin32Window _owner;
		protected CKontakt _vybranyKontakt;
		protected ContextMenuStrip cm_Actions;
		private PictureBox _picBox;

		#endregion

		#region Vlastnosti

		/// <summary>Address of the status picture; {0} is the contact's identifier.</summary>
		protected abstract string StatusImageUrl { get; }
		protected abstract bool MaSeZobrazovatStatus { get; }
		/// <summary>Action of a click on the picture; null for none.</summary>
		protected abstract string DefaultAction { get; }

		/// <summary>
		/// The selected contact. The picture shows only for a contact with an identifier in this
		/// messenger, with the status loaded when the setting asks for it.
		/// </summary>
		public CKontakt VybranyKontakt
		{
			get { return _vybranyKontakt; }
			set
			{
				_vybranyKontakt = value;
				ObnovObrazek();
			}
		}

		#endregion

		#region Konstruktor

		protected CKomunikator(IWin32Window owner, PictureBox picBox)
		{
			_owner = owner;
			_picBox = picBox;
			cm_Actions = new ContextMenuStrip();
			cm_Actions.Opening += new System.ComponentModel.CancelEventHandler(cm_Actions_Opening);
			_picBox.ContextMenuStrip = cm_Actions;
			_picBox.Click += new EventHandler(picBox_Click);
			_picBox.Visible = false;
		}

		#endregion

		#region Metody

		protected abstract string GetIdent(CKontakt kontakt);

		protected virtual int VyskaObrazku(Image img)
		{
			return img.Height;
		}

		public abstract void DoAction(string action);

		public abstract ToolStripMenuItem[] GetMenuItems();

		protected void item_Click(object sender, EventArgs e)
		{
			DoAction((string)((ToolStripItem)sender).Tag);
		}

		private void ObnovObrazek()
		{
			string ident = _vybranyKontakt == null ? null : GetIdent(_vybranyKontakt);
			_picBox.Visible = !string.IsNullOrEmpty(ident);
			_picBox.Image = null;
			if (!_picBox.Visible || !MaSeZobrazovatStatus)
				return;
			try
			{
				using (WebClient wc = new WebClient())
				using (MemoryStream ms = new MemoryStream(wc.DownloadData(string.Format(StatusImageUrl, Uri.EscapeDataString(ident)))))
				{
					Image img = Image.FromStream(ms);
					_picBox.Image = new Bitmap(img);
					_picBox.Height = VyskaObrazku(img);
				}
			}
			catch (Exception ex)
			{
				MainForm.Instance.StatusMessage(core.UdalostTyp.Varovani, "Stav kontaktu se nepodařilo načíst: " + ex.Message);
			}
		}

		private void cm_Actions_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// XChat fills the menu in its own Opening handler (added after this one).
			cm_Actions.Items.Clear();
			foreach (ToolStripMenuItem item in GetMenuItems())
			{
				item.Click += new EventHandler(item_Click);
				cm_Actions.Items.Add(item);
			}
		}

		private void picBox_Click(object sender, EventArgs e)
		{
			MouseEventArgs me = e as MouseEventArgs;
			if (me != null && me.Button != MouseButtons.Left)
				return;
			if (DefaultAction != null)
				DoAction(DefaultAction);
			else
				cm_Actions.Show(_picBox, new Point(0, _picBox.Height));
		}

		#endregion
	}
}
