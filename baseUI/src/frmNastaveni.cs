/*
 * Shows and edits the application and per-user settings in a modal dialog. The constructor binds
 * the action combo boxes, fills the controls from `Uzivatel.Instance` (only when a user is logged
 * in) and reads the autostart state from the registry. It then builds one tab per operator at
 * runtime, recording which editor control belongs to which operator or gate in three hashtables.
 * When OK is clicked, the handler copies the controls back into `Uzivatel.Instance`, writes the
 * registry autostart value and pushes the gate edits back through those hashtables. The checkbox
 * handlers keep dependent controls enabled or disabled to match their parent option.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using baseUI.Komunikatory;
using Microsoft.Win32;
using core;
using designSupport;

namespace baseUI
{
    /// <summary>
    /// frmNastaveni
    /// </summary>
    internal partial class frmNastaveni : Form
    {
        /// <summary>
        /// Backing store for the `Nastaveni` property.
        /// </summary>
        private NastaveniAplikace m_Nastaveni;
        /// <summary>
        /// Nastaveni aplikace
        /// </summary>
        public NastaveniAplikace Nastaveni
        {
            get { return m_Nastaveni; }
            set { m_Nastaveni = value; }
        }

        /// <summary>
        /// Name of the value under the current user's Run key; whether this value is present is all
        /// that `IsStartUp` reports.
        /// </summary>
        private const string STARTUP_KEY_NAME = "SMS posílač Zenrerel";
        /// <summary>
        /// The getter opens the Run key read-only, returns false if the key is missing, and
        /// otherwise returns true whenever the named value exists, whatever path it holds. The
        /// setter opens the key writable and silently does nothing if it is missing. True writes
        /// (or overwrites) the current executable path. False deletes the value only if it exists,
        /// because `DeleteValue` throws when the value is absent.
        /// </summary>
        private bool IsStartUp
        {
            get
            {
                RegistryKey rkStartUp = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", false);
                if (rkStartUp == null)
                    return false;
                else
                {
                    bool ret = (rkStartUp.GetValue(STARTUP_KEY_NAME) != null);
                    rkStartUp.Close();
                    return ret;
                }
            }
            set
            {	
				RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
				if (rk == null)
					return;
				if (value == true)
                    rk.SetValue(STARTUP_KEY_NAME, Application.ExecutablePath);
				else
					if (rk.GetValue(STARTUP_KEY_NAME) != null)
						rk.DeleteValue(STARTUP_KEY_NAME);
				rk.Close();
            }
        }
        
        /// <summary>
        /// Maps each `COperator` to the ComboBox that picks its default gate; filled by
        /// `NactiOperatory` and read back by `UlozOperatory`. `Hashtable.Add` throws on a duplicate
        /// key, so each operator must occur once in the operator list.
        /// </summary>
        private System.Collections.Hashtable tableDefGates;
        /// <summary>
        /// Maps each `CWebovaBrana` that has a login to the TextBox holding its user name.
        /// </summary>
        private System.Collections.Hashtable tableLogins;
        /// <summary>
        /// Maps each `CWebovaBrana` that has a login to the masked TextBox holding its password.
        /// </summary>
        private System.Collections.Hashtable tablePasses;
        /// <summary>
        /// Working copy of the composer font: shown on `btn_Font`, changed by the font dialog and
        /// written to the user settings only on OK.
        /// </summary>
        private System.Drawing.Font _font;
        
        #region frmNastaveni()

		/// <summary>
		/// `InitializeComponent` must run first so that every designer control exists. The
		/// hashtables must exist before `NactiOperatory` fills them.
		/// </summary>
		public frmNastaveni() 
		{
			InitializeComponent();

            tableDefGates = new System.Collections.Hashtable();
            tableLogins = new System.Collections.Hashtable();
            tablePasses = new System.Collections.Hashtable();

            // Binds the ICQ actions as Key/Value pairs. Index 0 is the default that stays when no
            // user is logged in, and the stored Key is selected later through `SelectedValue`.
            cmb_ICQAction.DataSource = baseUI.EnumHelper.GetList(typeof(ICQAkce));
            cmb_ICQAction.DisplayMember = "Value";
            cmb_ICQAction.ValueMember = "Key";
            cmb_ICQAction.SelectedIndex = 0;

            // Same binding for the Skype actions; the OK handler casts `SelectedValue` to string,
            // so the Key must be a string.
            cmb_SkypeAction.DataSource = baseUI.EnumHelper.GetList(typeof(SkypeAkce));
            cmb_SkypeAction.DisplayMember = "Value";
            cmb_SkypeAction.ValueMember = "Key";
            cmb_SkypeAction.SelectedIndex = 0;
            
            // For an unregistered copy the whole notification tab is disabled, and the red notice
            // is shown instead.
            this.moztab_Upozorneni.Enabled = ApplicationClass.IsRegistered;
            lblNeregistrovanaVerze.Visible = !ApplicationClass.IsRegistered;

            // Autostart comes from the registry, not from the user settings, so it is read even
            // when nobody is logged in.
            cbx_AutoStartUp.Checked = IsStartUp;
            // Every per-user value is loaded only for a logged-in user; otherwise the controls
            // keep their designer defaults.
            if (Uzivatel.Instance.Prihlasen)
            {
                nuZpravaOdeslana.VyvolaniPopupu = Uzivatel.Instance.Nastaveni.NotifyPopupZpravaOdeslana;
                nuZpravaDorucena.VyvolaniPopupu = Uzivatel.Instance.Nastaveni.NotifyPopupZpravaDorucena;
                nuZpravaPozastavena.VyvolaniPopupu = Uzivatel.Instance.Nastaveni.NotifyPopupZpravaPozastavena;
                nuOdpovedPrijata.VyvolaniPopupu = Uzivatel.Instance.Nastaveni.NotifyPopupPrijataOdpoved;

                nuZpravaOdeslana.VyvolaniZvuku = Uzivatel.Instance.Nastaveni.NotifyZvukZpravaOdeslana;
                nuZpravaDorucena.VyvolaniZvuku = Uzivatel.Instance.Nastaveni.NotifyZvukZpravaDorucena;
                nuZpravaPozastavena.VyvolaniZvuku = Uzivatel.Instance.Nastaveni.NotifyZvukZpravaPozastavena;
                nuOdpovedPrijata.VyvolaniZvuku = Uzivatel.Instance.Nastaveni.NotifyZvukPrijataOdpoved;

                nuZpravaOdeslana.SoundFile = Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaOdeslana;
                nuZpravaDorucena.SoundFile = Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaDorucena;
                nuZpravaPozastavena.SoundFile = Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaPozastavena;
                nuOdpovedPrijata.SoundFile = Uzivatel.Instance.Nastaveni.NotifyZvukCestaPrijataOdpoved;

                // The sync option is set before the mobile-only option, so its handler, which may
                // clear mobile-only, cannot overwrite the stored value loaded next.
                cbx_SyncOutlook.Checked = Uzivatel.Instance.Nastaveni.SyncOutlook;
                cbx_OutlookMobileNumberOnly.Checked = Uzivatel.Instance.Nastaveni.OutlookReadMobileOnly;
                cbx_OutlookMobileNumberOnly.Enabled = cbx_SyncOutlook.Checked;

                // The stored count must fall inside the control's Minimum..Maximum range (the
                // designer leaves the defaults), or the `Value` assignment throws. Per the label,
                // 0 means a message is never paused.
                nud_BadAttemps.Value = Uzivatel.Instance.Nastaveni.BadSendAttemps;
                cbx_OdstranovatPrijemce.Checked = Uzivatel.Instance.Nastaveni.ClearTargetsOnSend;
                cbx_SaveMessages.Checked = Uzivatel.Instance.Nastaveni.SaveMessagesOnLogout;
                cbx_AktualizaceKontrolovat.Checked = Uzivatel.Instance.CheckUpdatesOnStartup;

                // Changing `Checked` raises `Cbx_StatusICQCheckedChanged`, which enables or
                // disables the ICQ action panel to match.
                cbx_StatusICQ.Checked = Uzivatel.Instance.Nastaveni.LoadICQStatus;
                cmb_ICQAction.SelectedValue = Uzivatel.Instance.Nastaveni.ICQAction;

                cbx_StatusSkype.Checked = Uzivatel.Instance.Nastaveni.LoadSkypeStatus;
                cbx_StatusXChat.Checked = Uzivatel.Instance.Nastaveni.LoadXChatStatus;
                cmb_SkypeAction.SelectedValue = Uzivatel.Instance.Nastaveni.SkypeAction;
                cbx_mirandaCompability.Checked = Uzivatel.Instance.Nastaveni.MirandaCompability;

                tb_Podpis.Text = Uzivatel.Instance.Nastaveni.Signature;

                cbx_ZobrazovatSmajliky.Checked = Uzivatel.Instance.Nastaveni.ShowSmilies;

                cbx_SmazatTextPredSablonou.Checked = Uzivatel.Instance.Nastaveni.ClearBeforeInsertingTemplate;
                // Templates are stored as an array and edited one per line. For example, the items
                // "A" and "B" become the text "A", newline, "B". The OK handler splits them back
                // the same way.
                tb_Sablony.Text = string.Join(Environment.NewLine, Uzivatel.Instance.Nastaveni.Sablony);

                // Must be set before `UpdateFont` below, which reads it.
                _font = Uzivatel.Instance.Nastaveni.Font;

                cbx_ZabarvovatZpravy.Checked = Uzivatel.Instance.Nastaveni.ZabarvovatZpravy;
                // Set directly as well, because `CheckedChanged` does not fire when the loaded
                // value equals the designer default.
                pnl_ZabarvovatZpravy.Enabled = Uzivatel.Instance.Nastaveni.ZabarvovatZpravy;
                pnl_Barva1.BackColor = Uzivatel.Instance.Nastaveni.BarvaZpravy1;
                pnl_Barva2.BackColor = Uzivatel.Instance.Nastaveni.BarvaZpravy2;

                UpdateFont();

                // Minimized start can only be edited while autostart is on.
                cbx_StartMinimized.Checked = Uzivatel.Instance.StartMinimized;
                cbx_StartMinimized.Enabled = cbx_AutoStartUp.Checked;

                // Both radio buttons are assigned from one flag, so exactly one of them ends up
                // checked.
                rb_DiakritikaPrubezne.Checked = Uzivatel.Instance.Nastaveni.DiakritikuOdebiratPrubezne;
                rb_DiakritikaPredOdeslanim.Checked = !Uzivatel.Instance.Nastaveni.DiakritikuOdebiratPrubezne;
            }
                        
            // Operator tabs are built whether or not a user is logged in, because the gate data
            // comes from `COperatori`, not from the user.
            NactiOperatory();
			mozTabControl1.PerformLayout();
        }

        /// <summary>
        /// Labels the button with the family and size, e.g. "Arial, 10pt", and seeds the font
        /// dialog so that it opens on the current font.
        /// </summary>
        private void UpdateFont()
        {
            btn_Font.Text = string.Format("{0}, {1}pt", _font.FontFamily.Name, _font.SizeInPoints);
            fontDialog1.Font = _font;
        }
        #endregion

        /// <summary>
        /// Builds one tab per operator. Each tab holds a group box with the number prefixes and a
        /// default-gate combo, followed by one group box for each gate that has a login or
        /// registered custom settings. These boxes are stacked vertically, starting at y 109, with
        /// each next box placed at the previous top plus its height plus 10.
        /// </summary>
        private void NactiOperatory()
        {
            CGateCustomSettings customSettings;
            foreach (COperator oper in COperatori.Instance.Operatori)
            {
                // Operators whose country code is "+420" show their bare name on the tab; the
                // others get the country abbreviation in brackets. The group box title always
                // includes the abbreviation.
                string operName = (oper.Zeme.Kod == "+420") 
                    ? oper.Nazev
                    : string.Format("{0} [{1}]", oper.Nazev, oper.Zeme.ZkratkaNazvu);
                designSupport.MozTabs.MozTab mt = new designSupport.MozTabs.MozTab(operName, oper.Logo);
                GroupBox gbxOperator = new GroupBox();
                gbxOperator.Text = string.Format("{0} [{1}]", oper.Nazev, oper.Zeme.ZkratkaNazvu);
                gbxOperator.Location = new System.Drawing.Point(10, 10);
                // Width is taken from the new tab's current size, and the anchor keeps the box
                // stretching with the tab afterwards.
                gbxOperator.Width = mt.Width - 20;
                gbxOperator.Height = 79;
                gbxOperator.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                mt.Controls.Add(gbxOperator);
                Control lbl = new Label();
                lbl.Text = "Prefix tel. čísel:";
                lbl.Location = new System.Drawing.Point(20, 25);
                lbl.Height = 18;
                ((Label)lbl).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                gbxOperator.Controls.Add(lbl);

                lbl = new Label();
                lbl.Text = oper.Prefixy;
                lbl.Location = new System.Drawing.Point(120, 28);
                lbl.AutoSize = true;
                gbxOperator.Controls.Add(lbl);

                lbl = new Label();
                lbl.Text = "Výchozí brána:";
                lbl.Location = new System.Drawing.Point(20, 50);
                lbl.Height = 18;
                ((Label)lbl).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                gbxOperator.Controls.Add(lbl);

                ComboBox cbx = new ComboBox();
                cbx.Location = new System.Drawing.Point(120, 50);
                cbx.Width = 141;
                cbx.DropDownStyle = ComboBoxStyle.DropDownList;
                cbx.DisplayMember = "Nazev";
                cbx.Items.AddRange(oper.WeboveBrany.ToArray());
                // If the stored default gate is not among the items (or is null), the first gate
                // is chosen. An operator with no gates keeps no selection, and `UlozOperatory`
                // will then write null as its default.
                cbx.SelectedItem = oper.DefaultniBrana;
                if ((cbx.SelectedItem == null) && (oper.WeboveBrany.Count > 0))
                    cbx.SelectedItem = oper.WeboveBrany[0];
                gbxOperator.Controls.Add(cbx);

                // Remembers which combo belongs to this operator so that `UlozOperatory` can read
                // the choice back.
                tableDefGates.Add(oper, cbx);

                int gbxspan = 109;
                foreach (CWebovaBrana br in oper.WeboveBrany)
                {
                    // Gates with neither a login nor custom settings get no box and take no
                    // vertical space.
                    if ((br.MaLogin) || CustomSettings.Instance.Contains(br.GetType()))
                    {
                        //display gates
                        GroupBox gbx = new GroupBox();
                        gbx.Text = "Brána: " + br.Nazev;
                        gbx.Location = new System.Drawing.Point(10, gbxspan);
                        gbx.Width = mt.Width - 20;
                        gbx.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        mt.Controls.Add(gbx);
                        // Running y offset inside the gate box; each row adds 25, and the final
                        // value becomes the box height.
                        int spacer = 20;
                        //login section
                        if (br.MaLogin)
                        {
                            lbl = new Label();
                            lbl.Text = "Jméno:";
                            lbl.Location = new System.Drawing.Point(20, spacer);
                            lbl.Height = 18;
                            ((Label)lbl).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                            gbx.Controls.Add(lbl);

                            // Declared as `Control`; only `Text` and `Location` are needed here,
                            // and both are on `Control`.
                            Control txb = new TextBox();
                            txb.Text = br.Login;
                            txb.Location = new System.Drawing.Point(120, spacer);
                            gbx.Controls.Add(txb);
                            // Keyed by the gate object itself, so `UlozOperatory` writes the
                            // edited name back to that same gate.
                            tableLogins.Add(br, txb);

                            spacer += 25;
                            lbl = new Label();
                            lbl.Text = "Heslo:";
                            lbl.Location = new System.Drawing.Point(20, spacer);
                            lbl.Height = 18;
                            ((Label)lbl).TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                            gbx.Controls.Add(lbl);

                            txb = new TextBox();
                            ((TextBox)txb).PasswordChar = '●';
                            txb.Text = br.Pass;
                            txb.Location = new System.Drawing.Point(120, spacer);
                            gbx.Controls.Add(txb);
                            tablePasses.Add(br, txb);
                            spacer += 25;

                            // The sign-up link appears only when the gate supplies a URL, which is
                            // kept in `Tag` for `NewUser_LinkClicked`.
                            if(!String.IsNullOrEmpty(br.NewUserURL))
                            {
                                LinkLabel link = new LinkLabel();
                                link.Location = new System.Drawing.Point(20, spacer);
                                link.AutoSize = true;
                                link.Text = "Založit nový účet";
                                link.Tag = br.NewUserURL;
                                link.LinkClicked += new LinkLabelLinkClickedEventHandler(this.NewUser_LinkClicked);
                                gbx.Controls.Add(link);
                                spacer += 25;
                            }
                        }
                        //custom section
                        if (CustomSettings.Instance.Contains(br.GetType()))
                        {
                            customSettings = CustomSettings.Instance[br.GetType()];                                                       
                            // The gate's custom settings are loaded before their panel is placed,
                            // so the panel shows current values.
                            customSettings.Load();
                            customSettings.GUI.Location = new System.Drawing.Point(10, spacer);
                            customSettings.GUI.Width = gbx.Width - 20;
                            customSettings.GUI.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                            gbx.Controls.Add(customSettings.GUI);
                            mt.PerformLayout();
                            // The gate box grows by the custom panel's height plus 5.
                            spacer += customSettings.GUI.Height + 5;
                        } else
                            spacer += 5;

                        // Example: a login without a sign-up link and no custom part gives 20 + 25
                        // + 25 + 5 = 75. The first such box then spans y 109 to 184, and the next
                        // starts at 109 + 75 + 10 = 194.
                        gbx.Height = spacer;
                        gbxspan += gbx.Height + 10;
                    }
                }
                mt.PerformLayout();
                moztabs_Operatori.Controls.Add(mt);
            }
            // After all tabs are added, the first page of both tab controls is selected.
            mozTabControl1.SelectIndex(0);
            moztabs_Operatori.SelectIndex(0);            
        }

        /// <summary>
        /// Copies the edited default gates, user names and passwords back onto the same operator
        /// and gate objects that `NactiOperatory` used as keys. Each entry is independent, so the
        /// hashtable order does not matter.
        /// </summary>
        private void UlozOperatory()
        {
            foreach (COperator oper in tableDefGates.Keys)
                oper.DefaultniBrana = (CWebovaBrana)((ComboBox)tableDefGates[oper]).SelectedItem;
            foreach (CWebovaBrana gate in tableLogins.Keys)
                gate.Login = ((System.Windows.Forms.TextBox)tableLogins[gate]).Text;
            foreach (CWebovaBrana gate in tablePasses.Keys)
                gate.Pass = ((System.Windows.Forms.TextBox)tablePasses[gate]).Text;
        }
        #region VnitrniUdalosti
        /// <summary>
        /// `btn_OK` has `DialogResult.OK`, so the form closes after this handler returns. Per-user
        /// values are saved only for a logged-in user, but the registry autostart value and the
        /// gate data are always written.
        /// </summary>
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            if (Uzivatel.Instance.Prihlasen)
            {
                Uzivatel.Instance.Nastaveni.NotifyPopupZpravaOdeslana = nuZpravaOdeslana.VyvolaniPopupu;
                Uzivatel.Instance.Nastaveni.NotifyPopupZpravaDorucena = nuZpravaDorucena.VyvolaniPopupu;
                Uzivatel.Instance.Nastaveni.NotifyPopupZpravaPozastavena = nuZpravaPozastavena.VyvolaniPopupu;
                Uzivatel.Instance.Nastaveni.NotifyPopupPrijataOdpoved = nuOdpovedPrijata.VyvolaniPopupu;

                Uzivatel.Instance.Nastaveni.NotifyZvukZpravaOdeslana = nuZpravaOdeslana.VyvolaniZvuku;
                Uzivatel.Instance.Nastaveni.NotifyZvukZpravaDorucena = nuZpravaDorucena.VyvolaniZvuku;
                Uzivatel.Instance.Nastaveni.NotifyZvukZpravaPozastavena = nuZpravaPozastavena.VyvolaniZvuku;
                Uzivatel.Instance.Nastaveni.NotifyZvukPrijataOdpoved = nuOdpovedPrijata.VyvolaniZvuku;

                Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaOdeslana = nuZpravaOdeslana.SoundFile;
                Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaDorucena = nuZpravaDorucena.SoundFile;
                Uzivatel.Instance.Nastaveni.NotifyZvukCestaZpravaPozastavena = nuZpravaPozastavena.SoundFile;
                Uzivatel.Instance.Nastaveni.NotifyZvukCestaPrijataOdpoved = nuOdpovedPrijata.SoundFile;

                Uzivatel.Instance.Nastaveni.SyncOutlook = cbx_SyncOutlook.Checked;
                Uzivatel.Instance.Nastaveni.OutlookReadMobileOnly = cbx_OutlookMobileNumberOnly.Checked;

                // `NumericUpDown.Value` is a decimal; the designer sets no decimal places, so the
                // int cast keeps the shown count.
                Uzivatel.Instance.Nastaveni.BadSendAttemps = (int)nud_BadAttemps.Value;
                Uzivatel.Instance.Nastaveni.ClearTargetsOnSend = cbx_OdstranovatPrijemce.Checked;
                Uzivatel.Instance.Nastaveni.SaveMessagesOnLogout = cbx_SaveMessages.Checked;
                Uzivatel.Instance.CheckUpdatesOnStartup = cbx_AktualizaceKontrolovat.Checked;

                Uzivatel.Instance.Nastaveni.LoadICQStatus = cbx_StatusICQ.Checked;
                // Gives the Key of the selected action, or null if nothing is selected.
                Uzivatel.Instance.Nastaveni.ICQAction = (string)cmb_ICQAction.SelectedValue;

                Uzivatel.Instance.Nastaveni.LoadSkypeStatus = cbx_StatusSkype.Checked;
                Uzivatel.Instance.Nastaveni.LoadXChatStatus = cbx_StatusXChat.Checked;
                Uzivatel.Instance.Nastaveni.SkypeAction = (string)cmb_SkypeAction.SelectedValue;
                Uzivatel.Instance.Nastaveni.MirandaCompability = cbx_mirandaCompability.Checked;

                Uzivatel.Instance.Nastaveni.Signature = tb_Podpis.Text;

                Uzivatel.Instance.Nastaveni.ClearBeforeInsertingTemplate = cbx_SmazatTextPredSablonou.Checked;
                Uzivatel.Instance.Nastaveni.ShowSmilies = cbx_ZobrazovatSmajliky.Checked;
                // Blank lines are dropped: the text "A", empty line, "B" becomes the two templates
                // "A" and "B".
                Uzivatel.Instance.Nastaveni.Sablony = tb_Sablony.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                // Holds the font chosen in the dialog, or the loaded font if the dialog was never
                // confirmed.
                Uzivatel.Instance.Nastaveni.Font = _font;

                Uzivatel.Instance.Nastaveni.ZabarvovatZpravy = cbx_ZabarvovatZpravy.Checked;
                Uzivatel.Instance.Nastaveni.BarvaZpravy1 = pnl_Barva1.BackColor;
                Uzivatel.Instance.Nastaveni.BarvaZpravy2 = pnl_Barva2.BackColor;

                Uzivatel.Instance.StartMinimized = cbx_StartMinimized.Checked;

                Uzivatel.Instance.Nastaveni.DiakritikuOdebiratPrubezne = rb_DiakritikaPrubezne.Checked;                
            }
            // Runs outside the login check because autostart applies to the current Windows
            // account, not to the application user.
            IsStartUp = cbx_AutoStartUp.Checked;
            UlozOperatory();
        }

      /// <summary>
      /// Turning sync off also clears mobile-only, so a disabled option is never saved as checked
      /// through this path.
      /// </summary>
      private void Cbx_SyncOutlookCheckedChanged(object sender, System.EventArgs e)
        {
            cbx_OutlookMobileNumberOnly.Enabled = cbx_SyncOutlook.Checked;
            if (!cbx_OutlookMobileNumberOnly.Enabled)
                cbx_OutlookMobileNumberOnly.Checked = false;
        }

		private void Cbx_StatusSkypeCheckedChanged(object sender, System.EventArgs e)
		{
			// The Skype click action can be chosen only while Skype status loading is on.
			pnl_SkypeAction.Enabled = cbx_StatusSkype.Checked;
		}

		private void Cbx_StatusICQCheckedChanged(object sender, System.EventArgs e)
		{
			// The ICQ click action and the Miranda option, which share this panel, can be edited
			// only while ICQ status loading is on.
			pnl_ICQAction.Enabled = cbx_StatusICQ.Checked;
		}

		private void Tb_SablonyTextChanged(object sender, System.EventArgs e)
        {
            // Strips diacritics from the templates as they are typed. Assigning `Text` raises this
            // handler again, and that repeat ends once stripping leaves the text unchanged.
            tb_Sablony.Text = Utils.ZbavDiakritiky(tb_Sablony.Text);
		}

        private void Btn_FontClick(object sender, System.EventArgs e)
        {
            // Cancelling keeps the previous font; on OK the working copy and the button label are
            // both updated.
            if (fontDialog1.ShowDialog() == DialogResult.OK)
            {
                _font = fontDialog1.Font;
                UpdateFont();
            }
		}

		private void Cbx_ZabarvovatZpravyCheckedChanged(object sender, System.EventArgs e)
		{
			// The two colour rows are editable only while message colouring is on.
			pnl_ZabarvovatZpravy.Enabled = cbx_ZabarvovatZpravy.Checked;
		}

		private void Btn_Barva1Click(object sender, System.EventArgs e)
		{
			// The swatch panel's `BackColor` is the stored value itself. The dialog opens on it,
			// and Cancel leaves it untouched.
			colorDialog1.Color = pnl_Barva1.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				pnl_Barva1.BackColor = colorDialog1.Color;
			}
		}

		private void Btn_Barva2Click(object sender, System.EventArgs e)
		{
			// Same as the first colour, for the second swatch.
			colorDialog1.Color = pnl_Barva2.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK)
			{
				pnl_Barva2.BackColor = colorDialog1.Color;
			}
        }

        private void Cbx_AutoStartUpCheckedChanged(object sender, System.EventArgs e)
        {
            // Starting minimized only matters when autostart is enabled; the option's checked
            // state is kept even while it is disabled.
            cbx_StartMinimized.Enabled = cbx_AutoStartUp.Checked;
        }

        // custom settings event: gate web new user request
        void NewUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Hands the sign-up URL stored in `Tag` to the shell, which opens it in the
                // default browser.
                Process.Start((string)((LinkLabel)sender).Tag);
            }
            catch
            {
                // Any failure to start the browser is reported as a warning instead of
                // propagating.
                MessageBox.Show(this, "Nepodařilo se spustit prohlížeč internetu.", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        private void NuPrehratZvuk(designSupport.NastaveniUpozorneni.NastaveniUpozorneni sender)
        {
            // Shared by all four notification controls: it plays the sound file currently set on
            // whichever control raised the event.
            Notifikator.PrehrajZvuk(sender.SoundFile);
        }
    }
}
