/*
 * Adds one link label to the inherited settings panel that opens an account sign-up page in the
 * default browser. Load, Save and Reset are empty, so no settings are kept.
 */
using System.Windows.Forms;

namespace CZSMSSluzba
{
	public class CBranaSMSSluzbaGUI : core.CGateCustomSettings
	{
		public CBranaSMSSluzbaGUI()
		{				
			LinkLabel lbl = new LinkLabel();
			lbl.Top = 3;
			lbl.Left = 10;
			lbl.AutoSize = true;
			lbl.Text = "Založit nový účet";
			lbl.LinkClicked += new LinkLabelLinkClickedEventHandler(lbl_LinkClicked);
			base.GUI.Controls.Add(lbl);
				
			Reset();
		}

		private void lbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try 
			{
				System.Diagnostics.Process.Start("http://sms.sluzba.cz/users/new?prov_user=74");
			}
			catch
			{
				// Any failure to start the browser is caught and shown in a dialog owned by the
				// form that hosts the panel.
				MessageBox.Show(base.GUI.FindForm(), "Nepodařilo se spustit prohlížeč internetu.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}		
		}
		
		public override void Load()
		{
		}

		public override void Save()
		{
		}

		public override void Reset()
		{
		}
	}
}
