namespace baseUI
{
    partial class frmNastaveni
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmNastaveni));
            this.pnl_Bottom = new System.Windows.Forms.Panel();
            this.btn_Storno = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.mozTabControl1 = new designSupport.MozTabs.MozTabControl();
            this.moztab_Zpravy = new designSupport.MozTabs.MozTab();
            this.gbx_Vzhled = new System.Windows.Forms.GroupBox();
            this.btn_Font = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.rb_DiakritikaPredOdeslanim = new System.Windows.Forms.RadioButton();
            this.rb_DiakritikaPrubezne = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.pnl_ZabarvovatZpravy = new System.Windows.Forms.Panel();
            this.pnl_Barva2 = new System.Windows.Forms.Panel();
            this.btn_Barva2 = new System.Windows.Forms.Button();
            this.pnl_Barva1 = new System.Windows.Forms.Panel();
            this.btn_Barva1 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbx_ZabarvovatZpravy = new System.Windows.Forms.CheckBox();
            this.gbx_Zprávy = new System.Windows.Forms.GroupBox();
            this.tb_Podpis = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbx_OdstranovatPrijemce = new System.Windows.Forms.CheckBox();
            this.cbx_SaveMessages = new System.Windows.Forms.CheckBox();
            this.nud_BadAttemps = new System.Windows.Forms.NumericUpDown();
            this.lbl_BadAttemps = new System.Windows.Forms.Label();
            this.moztab_Nastaveni = new designSupport.MozTabs.MozTab();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbx_ZobrazovatSmajliky = new System.Windows.Forms.CheckBox();
            this.gbx_Spusteni = new System.Windows.Forms.GroupBox();
            this.cbx_StartMinimized = new System.Windows.Forms.CheckBox();
            this.cbx_AutoStartUp = new System.Windows.Forms.CheckBox();
            this.cbx_AktualizaceKontrolovat = new System.Windows.Forms.CheckBox();
            this.gbx_Kontakty = new System.Windows.Forms.GroupBox();
            this.cbx_SyncOutlook = new System.Windows.Forms.CheckBox();
            this.cbx_OutlookMobileNumberOnly = new System.Windows.Forms.CheckBox();
            this.moztab_Statusy = new designSupport.MozTabs.MozTab();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbx_StatusXChat = new System.Windows.Forms.CheckBox();
            this.pnl_ICQAction = new System.Windows.Forms.Panel();
            this.cbx_mirandaCompability = new System.Windows.Forms.CheckBox();
            this.cmb_ICQAction = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnl_SkypeAction = new System.Windows.Forms.Panel();
            this.cmb_SkypeAction = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbx_StatusSkype = new System.Windows.Forms.CheckBox();
            this.cbx_StatusICQ = new System.Windows.Forms.CheckBox();
            this.moztab_Upozorneni = new designSupport.MozTabs.MozTab();
            this.lblNeregistrovanaVerze = new System.Windows.Forms.Label();
            this.diagonalLabel1 = new designSupport.DiagonalLabel();
            this.nuOdpovedPrijata = new designSupport.NastaveniUpozorneni.NastaveniUpozorneni();
            this.nuZpravaPozastavena = new designSupport.NastaveniUpozorneni.NastaveniUpozorneni();
            this.nuZpravaDorucena = new designSupport.NastaveniUpozorneni.NastaveniUpozorneni();
            this.nuZpravaOdeslana = new designSupport.NastaveniUpozorneni.NastaveniUpozorneni();
            this.borderLine2 = new designSupport.BorderLine();
            this.moztab_Sablony = new designSupport.MozTabs.MozTab();
            this.gbx_Sablony = new System.Windows.Forms.GroupBox();
            this.cbx_SmazatTextPredSablonou = new System.Windows.Forms.CheckBox();
            this.tb_Sablony = new System.Windows.Forms.TextBox();
            this.moztab_Operatori = new designSupport.MozTabs.MozTab();
            this.moztabs_Operatori = new designSupport.MozTabs.MozTabControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.mozTab2 = new designSupport.MozTabs.MozTab();
            this.mozTab1 = new designSupport.MozTabs.MozTab();
            this.mozTab3 = new designSupport.MozTabs.MozTab();
            this.pnl_Bottom.SuspendLayout();
            this.mozTabControl1.SuspendLayout();
            this.moztab_Zpravy.SuspendLayout();
            this.gbx_Vzhled.SuspendLayout();
            this.pnl_ZabarvovatZpravy.SuspendLayout();
            this.gbx_Zprávy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BadAttemps)).BeginInit();
            this.moztab_Nastaveni.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbx_Spusteni.SuspendLayout();
            this.gbx_Kontakty.SuspendLayout();
            this.moztab_Statusy.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnl_ICQAction.SuspendLayout();
            this.pnl_SkypeAction.SuspendLayout();
            this.moztab_Upozorneni.SuspendLayout();
            this.moztab_Sablony.SuspendLayout();
            this.gbx_Sablony.SuspendLayout();
            this.moztab_Operatori.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Bottom
            // 
            this.pnl_Bottom.Controls.Add(this.btn_Storno);
            this.pnl_Bottom.Controls.Add(this.btn_OK);
            this.pnl_Bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Bottom.Location = new System.Drawing.Point(0, 432);
            this.pnl_Bottom.Name = "pnl_Bottom";
            this.pnl_Bottom.Size = new System.Drawing.Size(560, 40);
            this.pnl_Bottom.TabIndex = 0;
            // 
            // btn_Storno
            // 
            this.btn_Storno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Storno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Storno.Location = new System.Drawing.Point(472, 8);
            this.btn_Storno.Name = "btn_Storno";
            this.btn_Storno.Size = new System.Drawing.Size(75, 23);
            this.btn_Storno.TabIndex = 1;
            this.btn_Storno.Text = "Storno";
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(392, 8);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // mozTabControl1
            // 
            this.mozTabControl1.Controls.Add(this.moztab_Nastaveni);
            this.mozTabControl1.Controls.Add(this.moztab_Zpravy);
            this.mozTabControl1.Controls.Add(this.moztab_Statusy);
            this.mozTabControl1.Controls.Add(this.moztab_Upozorneni);
            this.mozTabControl1.Controls.Add(this.moztab_Sablony);
            this.mozTabControl1.Controls.Add(this.moztab_Operatori);
            this.mozTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mozTabControl1.ItemSize = new System.Drawing.Size(80, 70);
            this.mozTabControl1.Location = new System.Drawing.Point(0, 0);
            this.mozTabControl1.Name = "mozTabControl1";
            this.mozTabControl1.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
            this.mozTabControl1.ShowLine = false;
            this.mozTabControl1.Size = new System.Drawing.Size(560, 432);
            this.mozTabControl1.TabIndex = 3;
            // 
            // moztab_Zpravy
            // 
            this.moztab_Zpravy.Controls.Add(this.gbx_Vzhled);
            this.moztab_Zpravy.Controls.Add(this.gbx_Zprávy);
            this.moztab_Zpravy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Zpravy.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Zpravy.Icon")));
            this.moztab_Zpravy.Location = new System.Drawing.Point(80, 12);
            this.moztab_Zpravy.Name = "moztab_Zpravy";
            this.moztab_Zpravy.ShowType = null;
            this.moztab_Zpravy.Size = new System.Drawing.Size(480, 420);
            this.moztab_Zpravy.TabIndex = 2;
            this.moztab_Zpravy.Text = "Zprávy";
            // 
            // gbx_Vzhled
            // 
            this.gbx_Vzhled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_Vzhled.Controls.Add(this.btn_Font);
            this.gbx_Vzhled.Controls.Add(this.label6);
            this.gbx_Vzhled.Controls.Add(this.rb_DiakritikaPredOdeslanim);
            this.gbx_Vzhled.Controls.Add(this.rb_DiakritikaPrubezne);
            this.gbx_Vzhled.Controls.Add(this.label3);
            this.gbx_Vzhled.Controls.Add(this.pnl_ZabarvovatZpravy);
            this.gbx_Vzhled.Controls.Add(this.cbx_ZabarvovatZpravy);
            this.gbx_Vzhled.Location = new System.Drawing.Point(18, 6);
            this.gbx_Vzhled.Name = "gbx_Vzhled";
            this.gbx_Vzhled.Size = new System.Drawing.Size(449, 208);
            this.gbx_Vzhled.TabIndex = 0;
            this.gbx_Vzhled.TabStop = false;
            this.gbx_Vzhled.Text = "Psaní zprávy";
            // 
            // btn_Font
            // 
            this.btn_Font.Location = new System.Drawing.Point(177, 175);
            this.btn_Font.Name = "btn_Font";
            this.btn_Font.Size = new System.Drawing.Size(162, 23);
            this.btn_Font.TabIndex = 10;
            this.btn_Font.UseVisualStyleBackColor = true;
            this.btn_Font.Click += new System.EventHandler(this.Btn_FontClick);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(7, 175);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(164, 23);
            this.label6.TabIndex = 9;
            this.label6.Text = "Písmo okna pro psaní zprávy:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rb_DiakritikaPredOdeslanim
            // 
            this.rb_DiakritikaPredOdeslanim.Location = new System.Drawing.Point(27, 60);
            this.rb_DiakritikaPredOdeslanim.Name = "rb_DiakritikaPredOdeslanim";
            this.rb_DiakritikaPredOdeslanim.Size = new System.Drawing.Size(104, 17);
            this.rb_DiakritikaPredOdeslanim.TabIndex = 8;
            this.rb_DiakritikaPredOdeslanim.TabStop = true;
            this.rb_DiakritikaPredOdeslanim.Text = "před odesláním";
            this.rb_DiakritikaPredOdeslanim.UseVisualStyleBackColor = true;
            // 
            // rb_DiakritikaPrubezne
            // 
            this.rb_DiakritikaPrubezne.Location = new System.Drawing.Point(27, 37);
            this.rb_DiakritikaPrubezne.Name = "rb_DiakritikaPrubezne";
            this.rb_DiakritikaPrubezne.Size = new System.Drawing.Size(104, 17);
            this.rb_DiakritikaPrubezne.TabIndex = 7;
            this.rb_DiakritikaPrubezne.TabStop = true;
            this.rb_DiakritikaPrubezne.Text = "průběžně";
            this.rb_DiakritikaPrubezne.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(7, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Diakritiku ze zprávy odstraňovat";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_ZabarvovatZpravy
            // 
            this.pnl_ZabarvovatZpravy.Controls.Add(this.pnl_Barva2);
            this.pnl_ZabarvovatZpravy.Controls.Add(this.btn_Barva2);
            this.pnl_ZabarvovatZpravy.Controls.Add(this.pnl_Barva1);
            this.pnl_ZabarvovatZpravy.Controls.Add(this.btn_Barva1);
            this.pnl_ZabarvovatZpravy.Controls.Add(this.label8);
            this.pnl_ZabarvovatZpravy.Controls.Add(this.label7);
            this.pnl_ZabarvovatZpravy.Location = new System.Drawing.Point(6, 106);
            this.pnl_ZabarvovatZpravy.Name = "pnl_ZabarvovatZpravy";
            this.pnl_ZabarvovatZpravy.Size = new System.Drawing.Size(431, 60);
            this.pnl_ZabarvovatZpravy.TabIndex = 3;
            // 
            // pnl_Barva2
            // 
            this.pnl_Barva2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Barva2.Location = new System.Drawing.Point(95, 34);
            this.pnl_Barva2.Name = "pnl_Barva2";
            this.pnl_Barva2.Size = new System.Drawing.Size(50, 20);
            this.pnl_Barva2.TabIndex = 5;
            // 
            // btn_Barva2
            // 
            this.btn_Barva2.Location = new System.Drawing.Point(160, 32);
            this.btn_Barva2.Name = "btn_Barva2";
            this.btn_Barva2.Size = new System.Drawing.Size(77, 23);
            this.btn_Barva2.TabIndex = 4;
            this.btn_Barva2.Text = "Změnit...";
            this.btn_Barva2.UseVisualStyleBackColor = true;
            this.btn_Barva2.Click += new System.EventHandler(this.Btn_Barva2Click);
            // 
            // pnl_Barva1
            // 
            this.pnl_Barva1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Barva1.Location = new System.Drawing.Point(95, 5);
            this.pnl_Barva1.Name = "pnl_Barva1";
            this.pnl_Barva1.Size = new System.Drawing.Size(50, 20);
            this.pnl_Barva1.TabIndex = 3;
            // 
            // btn_Barva1
            // 
            this.btn_Barva1.Location = new System.Drawing.Point(160, 3);
            this.btn_Barva1.Name = "btn_Barva1";
            this.btn_Barva1.Size = new System.Drawing.Size(77, 23);
            this.btn_Barva1.TabIndex = 2;
            this.btn_Barva1.Text = "Změnit...";
            this.btn_Barva1.UseVisualStyleBackColor = true;
            this.btn_Barva1.Click += new System.EventHandler(this.Btn_Barva1Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(25, 33);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 21);
            this.label8.TabIndex = 1;
            this.label8.Text = "Barva 2:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(25, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 21);
            this.label7.TabIndex = 0;
            this.label7.Text = "Barva 1:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbx_ZabarvovatZpravy
            // 
            this.cbx_ZabarvovatZpravy.Location = new System.Drawing.Point(6, 83);
            this.cbx_ZabarvovatZpravy.Name = "cbx_ZabarvovatZpravy";
            this.cbx_ZabarvovatZpravy.Size = new System.Drawing.Size(395, 24);
            this.cbx_ZabarvovatZpravy.TabIndex = 2;
            this.cbx_ZabarvovatZpravy.Text = "Zvýrazňovat jednotlivé zprávy barvou";
            this.cbx_ZabarvovatZpravy.UseVisualStyleBackColor = true;
            this.cbx_ZabarvovatZpravy.CheckedChanged += new System.EventHandler(this.Cbx_ZabarvovatZpravyCheckedChanged);
            // 
            // gbx_Zprávy
            // 
            this.gbx_Zprávy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_Zprávy.Controls.Add(this.tb_Podpis);
            this.gbx_Zprávy.Controls.Add(this.label5);
            this.gbx_Zprávy.Controls.Add(this.cbx_OdstranovatPrijemce);
            this.gbx_Zprávy.Controls.Add(this.cbx_SaveMessages);
            this.gbx_Zprávy.Controls.Add(this.nud_BadAttemps);
            this.gbx_Zprávy.Controls.Add(this.lbl_BadAttemps);
            this.gbx_Zprávy.Location = new System.Drawing.Point(18, 220);
            this.gbx_Zprávy.Name = "gbx_Zprávy";
            this.gbx_Zprávy.Size = new System.Drawing.Size(449, 128);
            this.gbx_Zprávy.TabIndex = 1;
            this.gbx_Zprávy.TabStop = false;
            this.gbx_Zprávy.Text = "Odesílání";
            // 
            // tb_Podpis
            // 
            this.tb_Podpis.Location = new System.Drawing.Point(123, 100);
            this.tb_Podpis.Name = "tb_Podpis";
            this.tb_Podpis.Size = new System.Drawing.Size(100, 20);
            this.tb_Podpis.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(9, 98);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(125, 23);
            this.label5.TabIndex = 9;
            this.label5.Text = "Automatický podpis:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbx_OdstranovatPrijemce
            // 
            this.cbx_OdstranovatPrijemce.Location = new System.Drawing.Point(9, 51);
            this.cbx_OdstranovatPrijemce.Name = "cbx_OdstranovatPrijemce";
            this.cbx_OdstranovatPrijemce.Size = new System.Drawing.Size(319, 24);
            this.cbx_OdstranovatPrijemce.TabIndex = 5;
            this.cbx_OdstranovatPrijemce.Text = "Po odeslání odstranit příjemce";
            this.cbx_OdstranovatPrijemce.UseVisualStyleBackColor = true;
            // 
            // cbx_SaveMessages
            // 
            this.cbx_SaveMessages.Location = new System.Drawing.Point(9, 71);
            this.cbx_SaveMessages.Name = "cbx_SaveMessages";
            this.cbx_SaveMessages.Size = new System.Drawing.Size(321, 24);
            this.cbx_SaveMessages.TabIndex = 6;
            this.cbx_SaveMessages.Text = "Ukládat SMS zprávy";
            this.cbx_SaveMessages.UseVisualStyleBackColor = true;
            // 
            // nud_BadAttemps
            // 
            this.nud_BadAttemps.Location = new System.Drawing.Point(9, 25);
            this.nud_BadAttemps.Name = "nud_BadAttemps";
            this.nud_BadAttemps.Size = new System.Drawing.Size(56, 20);
            this.nud_BadAttemps.TabIndex = 4;
            // 
            // lbl_BadAttemps
            // 
            this.lbl_BadAttemps.AutoSize = true;
            this.lbl_BadAttemps.Location = new System.Drawing.Point(71, 27);
            this.lbl_BadAttemps.Name = "lbl_BadAttemps";
            this.lbl_BadAttemps.Size = new System.Drawing.Size(347, 13);
            this.lbl_BadAttemps.TabIndex = 5;
            this.lbl_BadAttemps.Text = "pokusů o odeslání, než bude zpráva pozastavena. (0 - nepozastavovat)";
            this.lbl_BadAttemps.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // moztab_Nastaveni
            // 
            this.moztab_Nastaveni.Controls.Add(this.groupBox2);
            this.moztab_Nastaveni.Controls.Add(this.gbx_Spusteni);
            this.moztab_Nastaveni.Controls.Add(this.gbx_Kontakty);
            this.moztab_Nastaveni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Nastaveni.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Nastaveni.Icon")));
            this.moztab_Nastaveni.Location = new System.Drawing.Point(80, 12);
            this.moztab_Nastaveni.Name = "moztab_Nastaveni";
            this.moztab_Nastaveni.ShowType = null;
            this.moztab_Nastaveni.Size = new System.Drawing.Size(480, 420);
            this.moztab_Nastaveni.TabIndex = 1;
            this.moztab_Nastaveni.Text = "Nastavení";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cbx_ZobrazovatSmajliky);
            this.groupBox2.Location = new System.Drawing.Point(19, 181);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(449, 49);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Ostatní";
            // 
            // cbx_ZobrazovatSmajliky
            // 
            this.cbx_ZobrazovatSmajliky.Location = new System.Drawing.Point(6, 19);
            this.cbx_ZobrazovatSmajliky.Name = "cbx_ZobrazovatSmajliky";
            this.cbx_ZobrazovatSmajliky.Size = new System.Drawing.Size(396, 24);
            this.cbx_ZobrazovatSmajliky.TabIndex = 7;
            this.cbx_ZobrazovatSmajliky.Text = "Zobrazovat smajlíky";
            this.cbx_ZobrazovatSmajliky.UseVisualStyleBackColor = true;
            // 
            // gbx_Spusteni
            // 
            this.gbx_Spusteni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_Spusteni.Controls.Add(this.cbx_StartMinimized);
            this.gbx_Spusteni.Controls.Add(this.cbx_AutoStartUp);
            this.gbx_Spusteni.Controls.Add(this.cbx_AktualizaceKontrolovat);
            this.gbx_Spusteni.Location = new System.Drawing.Point(18, 6);
            this.gbx_Spusteni.Name = "gbx_Spusteni";
            this.gbx_Spusteni.Size = new System.Drawing.Size(449, 89);
            this.gbx_Spusteni.TabIndex = 0;
            this.gbx_Spusteni.TabStop = false;
            this.gbx_Spusteni.Text = "Spuštění";
            // 
            // cbx_StartMinimized
            // 
            this.cbx_StartMinimized.Enabled = false;
            this.cbx_StartMinimized.Location = new System.Drawing.Point(24, 39);
            this.cbx_StartMinimized.Name = "cbx_StartMinimized";
            this.cbx_StartMinimized.Size = new System.Drawing.Size(413, 24);
            this.cbx_StartMinimized.TabIndex = 1;
            this.cbx_StartMinimized.Text = "Spouštět minimalizovaně";
            this.cbx_StartMinimized.UseVisualStyleBackColor = true;
            // 
            // cbx_AutoStartUp
            // 
            this.cbx_AutoStartUp.Location = new System.Drawing.Point(6, 19);
            this.cbx_AutoStartUp.Name = "cbx_AutoStartUp";
            this.cbx_AutoStartUp.Size = new System.Drawing.Size(412, 24);
            this.cbx_AutoStartUp.TabIndex = 0;
            this.cbx_AutoStartUp.Text = "Spouštět automaticky po startu Windows";
            this.cbx_AutoStartUp.UseVisualStyleBackColor = true;
            this.cbx_AutoStartUp.CheckedChanged += new System.EventHandler(this.Cbx_AutoStartUpCheckedChanged);
            // 
            // cbx_AktualizaceKontrolovat
            // 
            this.cbx_AktualizaceKontrolovat.Location = new System.Drawing.Point(6, 59);
            this.cbx_AktualizaceKontrolovat.Name = "cbx_AktualizaceKontrolovat";
            this.cbx_AktualizaceKontrolovat.Size = new System.Drawing.Size(413, 24);
            this.cbx_AktualizaceKontrolovat.TabIndex = 2;
            this.cbx_AktualizaceKontrolovat.Text = "Při startu aplikace kontrolovat aktualizace";
            this.cbx_AktualizaceKontrolovat.UseVisualStyleBackColor = true;
            // 
            // gbx_Kontakty
            // 
            this.gbx_Kontakty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_Kontakty.Controls.Add(this.cbx_SyncOutlook);
            this.gbx_Kontakty.Controls.Add(this.cbx_OutlookMobileNumberOnly);
            this.gbx_Kontakty.Location = new System.Drawing.Point(18, 101);
            this.gbx_Kontakty.Name = "gbx_Kontakty";
            this.gbx_Kontakty.Size = new System.Drawing.Size(449, 74);
            this.gbx_Kontakty.TabIndex = 1;
            this.gbx_Kontakty.TabStop = false;
            this.gbx_Kontakty.Text = "Kontakty";
            // 
            // cbx_SyncOutlook
            // 
            this.cbx_SyncOutlook.Location = new System.Drawing.Point(6, 19);
            this.cbx_SyncOutlook.Name = "cbx_SyncOutlook";
            this.cbx_SyncOutlook.Size = new System.Drawing.Size(395, 24);
            this.cbx_SyncOutlook.TabIndex = 1;
            this.cbx_SyncOutlook.Text = "Synchronizovat kontakty s MS Outlook";
            this.cbx_SyncOutlook.UseVisualStyleBackColor = true;
            this.cbx_SyncOutlook.CheckedChanged += new System.EventHandler(this.Cbx_SyncOutlookCheckedChanged);
            // 
            // cbx_OutlookMobileNumberOnly
            // 
            this.cbx_OutlookMobileNumberOnly.Enabled = false;
            this.cbx_OutlookMobileNumberOnly.Location = new System.Drawing.Point(27, 39);
            this.cbx_OutlookMobileNumberOnly.Name = "cbx_OutlookMobileNumberOnly";
            this.cbx_OutlookMobileNumberOnly.Size = new System.Drawing.Size(375, 24);
            this.cbx_OutlookMobileNumberOnly.TabIndex = 2;
            this.cbx_OutlookMobileNumberOnly.Text = "Načítat pouze kontakty se zadaným mobilním číslem";
            this.cbx_OutlookMobileNumberOnly.UseVisualStyleBackColor = true;
            // 
            // moztab_Statusy
            // 
            this.moztab_Statusy.Controls.Add(this.groupBox1);
            this.moztab_Statusy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Statusy.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Statusy.Icon")));
            this.moztab_Statusy.Location = new System.Drawing.Point(80, 12);
            this.moztab_Statusy.Name = "moztab_Statusy";
            this.moztab_Statusy.ShowType = null;
            this.moztab_Statusy.Size = new System.Drawing.Size(480, 420);
            this.moztab_Statusy.TabIndex = 3;
            this.moztab_Statusy.Text = "Statusy";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cbx_StatusXChat);
            this.groupBox1.Controls.Add(this.pnl_ICQAction);
            this.groupBox1.Controls.Add(this.pnl_SkypeAction);
            this.groupBox1.Controls.Add(this.cbx_StatusSkype);
            this.groupBox1.Controls.Add(this.cbx_StatusICQ);
            this.groupBox1.Location = new System.Drawing.Point(18, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 187);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Při vybrání kontaktu načíst jeho status";
            // 
            // cbx_StatusXChat
            // 
            this.cbx_StatusXChat.Location = new System.Drawing.Point(27, 150);
            this.cbx_StatusXChat.Name = "cbx_StatusXChat";
            this.cbx_StatusXChat.Size = new System.Drawing.Size(104, 24);
            this.cbx_StatusXChat.TabIndex = 4;
            this.cbx_StatusXChat.Text = "XChat";
            this.cbx_StatusXChat.UseVisualStyleBackColor = true;
            // 
            // pnl_ICQAction
            // 
            this.pnl_ICQAction.Controls.Add(this.cbx_mirandaCompability);
            this.pnl_ICQAction.Controls.Add(this.cmb_ICQAction);
            this.pnl_ICQAction.Controls.Add(this.label4);
            this.pnl_ICQAction.Enabled = false;
            this.pnl_ICQAction.Location = new System.Drawing.Point(52, 43);
            this.pnl_ICQAction.Name = "pnl_ICQAction";
            this.pnl_ICQAction.Size = new System.Drawing.Size(338, 44);
            this.pnl_ICQAction.TabIndex = 1;
            // 
            // cbx_mirandaCompability
            // 
            this.cbx_mirandaCompability.Location = new System.Drawing.Point(0, 24);
            this.cbx_mirandaCompability.Name = "cbx_mirandaCompability";
            this.cbx_mirandaCompability.Size = new System.Drawing.Size(216, 21);
            this.cbx_mirandaCompability.TabIndex = 1;
            this.cbx_mirandaCompability.Text = "Zapnout kompatibilitu s Mirandou";
            this.toolTip1.SetToolTip(this.cbx_mirandaCompability, "Pro tuto funkci je nutní mít v Mirandě nainstalovn plugin Protolink. Více informac" +
        "í v nápovědě programu.");
            this.cbx_mirandaCompability.UseVisualStyleBackColor = true;
            // 
            // cmb_ICQAction
            // 
            this.cmb_ICQAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_ICQAction.FormattingEnabled = true;
            this.cmb_ICQAction.Location = new System.Drawing.Point(76, 0);
            this.cmb_ICQAction.Name = "cmb_ICQAction";
            this.cmb_ICQAction.Size = new System.Drawing.Size(140, 21);
            this.cmb_ICQAction.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 20);
            this.label4.TabIndex = 0;
            this.label4.Text = "Při kliknutí";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnl_SkypeAction
            // 
            this.pnl_SkypeAction.Controls.Add(this.cmb_SkypeAction);
            this.pnl_SkypeAction.Controls.Add(this.label2);
            this.pnl_SkypeAction.Enabled = false;
            this.pnl_SkypeAction.Location = new System.Drawing.Point(52, 121);
            this.pnl_SkypeAction.Name = "pnl_SkypeAction";
            this.pnl_SkypeAction.Size = new System.Drawing.Size(338, 23);
            this.pnl_SkypeAction.TabIndex = 3;
            // 
            // cmb_SkypeAction
            // 
            this.cmb_SkypeAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_SkypeAction.FormattingEnabled = true;
            this.cmb_SkypeAction.Location = new System.Drawing.Point(76, 1);
            this.cmb_SkypeAction.Name = "cmb_SkypeAction";
            this.cmb_SkypeAction.Size = new System.Drawing.Size(140, 21);
            this.cmb_SkypeAction.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "Při kliknutí";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbx_StatusSkype
            // 
            this.cbx_StatusSkype.Location = new System.Drawing.Point(27, 91);
            this.cbx_StatusSkype.Name = "cbx_StatusSkype";
            this.cbx_StatusSkype.Size = new System.Drawing.Size(104, 24);
            this.cbx_StatusSkype.TabIndex = 2;
            this.cbx_StatusSkype.Text = "Skype";
            this.cbx_StatusSkype.UseVisualStyleBackColor = true;
            this.cbx_StatusSkype.CheckedChanged += new System.EventHandler(this.Cbx_StatusSkypeCheckedChanged);
            // 
            // cbx_StatusICQ
            // 
            this.cbx_StatusICQ.Location = new System.Drawing.Point(27, 19);
            this.cbx_StatusICQ.Name = "cbx_StatusICQ";
            this.cbx_StatusICQ.Size = new System.Drawing.Size(104, 24);
            this.cbx_StatusICQ.TabIndex = 0;
            this.cbx_StatusICQ.Text = "ICQ";
            this.cbx_StatusICQ.UseVisualStyleBackColor = true;
            this.cbx_StatusICQ.CheckedChanged += new System.EventHandler(this.Cbx_StatusICQCheckedChanged);
            // 
            // moztab_Upozorneni
            // 
            this.moztab_Upozorneni.Controls.Add(this.lblNeregistrovanaVerze);
            this.moztab_Upozorneni.Controls.Add(this.diagonalLabel1);
            this.moztab_Upozorneni.Controls.Add(this.nuOdpovedPrijata);
            this.moztab_Upozorneni.Controls.Add(this.nuZpravaPozastavena);
            this.moztab_Upozorneni.Controls.Add(this.nuZpravaDorucena);
            this.moztab_Upozorneni.Controls.Add(this.nuZpravaOdeslana);
            this.moztab_Upozorneni.Controls.Add(this.borderLine2);
            this.moztab_Upozorneni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Upozorneni.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Upozorneni.Icon")));
            this.moztab_Upozorneni.Location = new System.Drawing.Point(80, 12);
            this.moztab_Upozorneni.Name = "moztab_Upozorneni";
            this.moztab_Upozorneni.ShowType = null;
            this.moztab_Upozorneni.Size = new System.Drawing.Size(480, 420);
            this.moztab_Upozorneni.TabIndex = 6;
            this.moztab_Upozorneni.Text = "Zvuky";
            // 
            // lblNeregistrovanaVerze
            // 
            this.lblNeregistrovanaVerze.BackColor = System.Drawing.SystemColors.Control;
            this.lblNeregistrovanaVerze.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNeregistrovanaVerze.ForeColor = System.Drawing.Color.Red;
            this.lblNeregistrovanaVerze.Location = new System.Drawing.Point(16, 353);
            this.lblNeregistrovanaVerze.Name = "lblNeregistrovanaVerze";
            this.lblNeregistrovanaVerze.Size = new System.Drawing.Size(452, 52);
            this.lblNeregistrovanaVerze.TabIndex = 24;
            this.lblNeregistrovanaVerze.Text = "Pouze v registrované verzi programu";
            this.lblNeregistrovanaVerze.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // diagonalLabel1
            // 
            this.diagonalLabel1.LineOffset = 43;
            this.diagonalLabel1.Location = new System.Drawing.Point(219, 4);
            this.diagonalLabel1.Name = "diagonalLabel1";
            this.diagonalLabel1.Size = new System.Drawing.Size(252, 107);
            this.diagonalLabel1.TabIndex = 23;
            this.diagonalLabel1.Text = "Vždy\r\nPři neaktivním okně\r\nV minimalizovaném stavu\r\nNikdy";
            // 
            // nuOdpovedPrijata
            // 
            this.nuOdpovedPrijata.DefaultSoundFile = "prijata-odpoved.wav";
            this.nuOdpovedPrijata.Location = new System.Drawing.Point(16, 293);
            this.nuOdpovedPrijata.Name = "nuOdpovedPrijata";
            this.nuOdpovedPrijata.Size = new System.Drawing.Size(452, 56);
            this.nuOdpovedPrijata.SoundFile = null;
            this.nuOdpovedPrijata.TabIndex = 3;
            this.nuOdpovedPrijata.Text = "Přijata odpověď";
            this.nuOdpovedPrijata.VyvolaniPopupu = ((byte)(3));
            this.nuOdpovedPrijata.VyvolaniZvuku = ((byte)(3));
            this.nuOdpovedPrijata.PrehratZvuk += new designSupport.NastaveniUpozorneni.PrehratZvukEventHandler(this.NuPrehratZvuk);
            // 
            // nuZpravaPozastavena
            // 
            this.nuZpravaPozastavena.DefaultSoundFile = "sms-pozastavena.wav";
            this.nuZpravaPozastavena.Location = new System.Drawing.Point(16, 236);
            this.nuZpravaPozastavena.Name = "nuZpravaPozastavena";
            this.nuZpravaPozastavena.Size = new System.Drawing.Size(452, 56);
            this.nuZpravaPozastavena.SoundFile = null;
            this.nuZpravaPozastavena.TabIndex = 2;
            this.nuZpravaPozastavena.Text = "Zpráva pozastavena";
            this.nuZpravaPozastavena.VyvolaniPopupu = ((byte)(3));
            this.nuZpravaPozastavena.VyvolaniZvuku = ((byte)(3));
            this.nuZpravaPozastavena.PrehratZvuk += new designSupport.NastaveniUpozorneni.PrehratZvukEventHandler(this.NuPrehratZvuk);
            // 
            // nuZpravaDorucena
            // 
            this.nuZpravaDorucena.DefaultSoundFile = "sms-dorucena.wav";
            this.nuZpravaDorucena.Location = new System.Drawing.Point(16, 179);
            this.nuZpravaDorucena.Name = "nuZpravaDorucena";
            this.nuZpravaDorucena.Size = new System.Drawing.Size(452, 56);
            this.nuZpravaDorucena.SoundFile = null;
            this.nuZpravaDorucena.TabIndex = 1;
            this.nuZpravaDorucena.Text = "Zpráva doručena";
            this.nuZpravaDorucena.VyvolaniPopupu = ((byte)(3));
            this.nuZpravaDorucena.VyvolaniZvuku = ((byte)(3));
            this.nuZpravaDorucena.PrehratZvuk += new designSupport.NastaveniUpozorneni.PrehratZvukEventHandler(this.NuPrehratZvuk);
            // 
            // nuZpravaOdeslana
            // 
            this.nuZpravaOdeslana.DefaultSoundFile = "sms-odeslana.wav";
            this.nuZpravaOdeslana.Location = new System.Drawing.Point(16, 122);
            this.nuZpravaOdeslana.Name = "nuZpravaOdeslana";
            this.nuZpravaOdeslana.Size = new System.Drawing.Size(452, 56);
            this.nuZpravaOdeslana.SoundFile = null;
            this.nuZpravaOdeslana.TabIndex = 0;
            this.nuZpravaOdeslana.Text = "Zpráva odeslána";
            this.nuZpravaOdeslana.VyvolaniPopupu = ((byte)(3));
            this.nuZpravaOdeslana.VyvolaniZvuku = ((byte)(3));
            this.nuZpravaOdeslana.PrehratZvuk += new designSupport.NastaveniUpozorneni.PrehratZvukEventHandler(this.NuPrehratZvuk);
            // 
            // borderLine2
            // 
            this.borderLine2.LineStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.borderLine2.Location = new System.Drawing.Point(16, 117);
            this.borderLine2.Name = "borderLine2";
            this.borderLine2.Size = new System.Drawing.Size(452, 4);
            this.borderLine2.TabIndex = 22;
            // 
            // moztab_Sablony
            // 
            this.moztab_Sablony.Controls.Add(this.gbx_Sablony);
            this.moztab_Sablony.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Sablony.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Sablony.Icon")));
            this.moztab_Sablony.Location = new System.Drawing.Point(80, 12);
            this.moztab_Sablony.Name = "moztab_Sablony";
            this.moztab_Sablony.ShowType = null;
            this.moztab_Sablony.Size = new System.Drawing.Size(480, 420);
            this.moztab_Sablony.TabIndex = 4;
            this.moztab_Sablony.Text = "Šablony";
            // 
            // gbx_Sablony
            // 
            this.gbx_Sablony.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbx_Sablony.Controls.Add(this.cbx_SmazatTextPredSablonou);
            this.gbx_Sablony.Controls.Add(this.tb_Sablony);
            this.gbx_Sablony.Location = new System.Drawing.Point(18, 6);
            this.gbx_Sablony.Name = "gbx_Sablony";
            this.gbx_Sablony.Size = new System.Drawing.Size(449, 405);
            this.gbx_Sablony.TabIndex = 1;
            this.gbx_Sablony.TabStop = false;
            this.gbx_Sablony.Text = "Šablony";
            // 
            // cbx_SmazatTextPredSablonou
            // 
            this.cbx_SmazatTextPredSablonou.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbx_SmazatTextPredSablonou.Location = new System.Drawing.Point(6, 375);
            this.cbx_SmazatTextPredSablonou.Name = "cbx_SmazatTextPredSablonou";
            this.cbx_SmazatTextPredSablonou.Size = new System.Drawing.Size(431, 24);
            this.cbx_SmazatTextPredSablonou.TabIndex = 1;
            this.cbx_SmazatTextPredSablonou.Text = "Smazat text zprávy před vložením šablony";
            this.cbx_SmazatTextPredSablonou.UseVisualStyleBackColor = true;
            // 
            // tb_Sablony
            // 
            this.tb_Sablony.AcceptsReturn = true;
            this.tb_Sablony.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tb_Sablony.Location = new System.Drawing.Point(6, 21);
            this.tb_Sablony.Multiline = true;
            this.tb_Sablony.Name = "tb_Sablony";
            this.tb_Sablony.Size = new System.Drawing.Size(431, 348);
            this.tb_Sablony.TabIndex = 0;
            this.toolTip1.SetToolTip(this.tb_Sablony, "Každý řádek představuje jednu šablonu.\r\nPo vložení šablony bude kurzor zobrazen ta" +
        "m, kde se v šabloně vyskytuje znak \"|\".");
            this.tb_Sablony.TextChanged += new System.EventHandler(this.Tb_SablonyTextChanged);
            // 
            // moztab_Operatori
            // 
            this.moztab_Operatori.Controls.Add(this.moztabs_Operatori);
            this.moztab_Operatori.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztab_Operatori.Icon = ((System.Drawing.Bitmap)(resources.GetObject("moztab_Operatori.Icon")));
            this.moztab_Operatori.Location = new System.Drawing.Point(80, 12);
            this.moztab_Operatori.Name = "moztab_Operatori";
            this.moztab_Operatori.ShowType = null;
            this.moztab_Operatori.Size = new System.Drawing.Size(480, 420);
            this.moztab_Operatori.TabIndex = 5;
            this.moztab_Operatori.Text = "Brány";
            // 
            // moztabs_Operatori
            // 
            this.moztabs_Operatori.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moztabs_Operatori.ItemSize = new System.Drawing.Size(90, 70);
            this.moztabs_Operatori.Location = new System.Drawing.Point(0, 0);
            this.moztabs_Operatori.Name = "moztabs_Operatori";
            this.moztabs_Operatori.Size = new System.Drawing.Size(480, 420);
            this.moztabs_Operatori.TabIndex = 0;
            this.moztabs_Operatori.TabMenuAlignment = System.Windows.Forms.TabAlignment.Top;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            // 
            // mozTab2
            // 
            this.mozTab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mozTab2.Icon = null;
            this.mozTab2.Location = new System.Drawing.Point(100, 0);
            this.mozTab2.Name = "mozTab2";
            this.mozTab2.ShowType = null;
            this.mozTab2.Size = new System.Drawing.Size(380, 423);
            this.mozTab2.TabIndex = 2;
            this.mozTab2.Text = "mozTab2";
            // 
            // mozTab1
            // 
            this.mozTab1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mozTab1.Icon = null;
            this.mozTab1.Location = new System.Drawing.Point(100, 0);
            this.mozTab1.Name = "mozTab1";
            this.mozTab1.ShowType = null;
            this.mozTab1.Size = new System.Drawing.Size(380, 423);
            this.mozTab1.TabIndex = 1;
            this.mozTab1.Text = "mozTab1";
            // 
            // mozTab3
            // 
            this.mozTab3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mozTab3.Icon = null;
            this.mozTab3.Location = new System.Drawing.Point(100, 0);
            this.mozTab3.Name = "mozTab3";
            this.mozTab3.ShowType = null;
            this.mozTab3.Size = new System.Drawing.Size(380, 423);
            this.mozTab3.TabIndex = 3;
            this.mozTab3.Text = "mozTab3";
            // 
            // frmNastaveni
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Storno;
            this.ClientSize = new System.Drawing.Size(560, 472);
            this.Controls.Add(this.mozTabControl1);
            this.Controls.Add(this.pnl_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNastaveni";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Nastavení";
            this.pnl_Bottom.ResumeLayout(false);
            this.mozTabControl1.ResumeLayout(false);
            this.moztab_Zpravy.ResumeLayout(false);
            this.gbx_Vzhled.ResumeLayout(false);
            this.pnl_ZabarvovatZpravy.ResumeLayout(false);
            this.gbx_Zprávy.ResumeLayout(false);
            this.gbx_Zprávy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BadAttemps)).EndInit();
            this.moztab_Nastaveni.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.gbx_Spusteni.ResumeLayout(false);
            this.gbx_Kontakty.ResumeLayout(false);
            this.moztab_Statusy.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.pnl_ICQAction.ResumeLayout(false);
            this.pnl_SkypeAction.ResumeLayout(false);
            this.moztab_Upozorneni.ResumeLayout(false);
            this.moztab_Sablony.ResumeLayout(false);
            this.gbx_Sablony.ResumeLayout(false);
            this.gbx_Sablony.PerformLayout();
            this.moztab_Operatori.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Panel pnl_Bottom;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Storno;
        private designSupport.MozTabs.MozTabControl moztabs_Operatori;
        private System.Windows.Forms.Label lblNeregistrovanaVerze;
        private designSupport.DiagonalLabel diagonalLabel1;
        private designSupport.NastaveniUpozorneni.NastaveniUpozorneni nuOdpovedPrijata;
        private designSupport.NastaveniUpozorneni.NastaveniUpozorneni nuZpravaPozastavena;
        private designSupport.NastaveniUpozorneni.NastaveniUpozorneni nuZpravaDorucena;
        private designSupport.NastaveniUpozorneni.NastaveniUpozorneni nuZpravaOdeslana;
        private designSupport.BorderLine borderLine2;
        private designSupport.MozTabs.MozTab moztab_Upozorneni;        
        private System.Windows.Forms.RadioButton rb_DiakritikaPrubezne;
        private System.Windows.Forms.RadioButton rb_DiakritikaPredOdeslanim;
        private designSupport.MozTabs.MozTab moztab_Nastaveni;
        private designSupport.MozTabs.MozTab mozTab3;
        private designSupport.MozTabs.MozTab mozTab1;
        private designSupport.MozTabs.MozTab mozTab2;
        private designSupport.MozTabs.MozTabControl mozTabControl1;
        private System.Windows.Forms.ToolTip toolTip1;        
        private System.Windows.Forms.CheckBox cbx_OdstranovatPrijemce;
        private System.Windows.Forms.GroupBox gbx_Spusteni;
        private System.Windows.Forms.CheckBox cbx_AutoStartUp;
        private System.Windows.Forms.CheckBox cbx_StartMinimized;
        private System.Windows.Forms.CheckBox cbx_StatusXChat;
        private System.Windows.Forms.CheckBox cbx_mirandaCompability;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmb_ICQAction;
        private System.Windows.Forms.Panel pnl_ICQAction;
        private System.Windows.Forms.Panel pnl_SkypeAction;
        private System.Windows.Forms.CheckBox cbx_StatusICQ;
        private System.Windows.Forms.CheckBox cbx_StatusSkype;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmb_SkypeAction;
        private System.Windows.Forms.GroupBox groupBox1;
        private designSupport.MozTabs.MozTab moztab_Statusy;
        private System.Windows.Forms.CheckBox cbx_AktualizaceKontrolovat;
        private System.Windows.Forms.CheckBox cbx_SaveMessages;
        private System.Windows.Forms.Label lbl_BadAttemps;
        private System.Windows.Forms.GroupBox gbx_Zprávy;
        private System.Windows.Forms.NumericUpDown nud_BadAttemps;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox gbx_Kontakty;
        private System.Windows.Forms.CheckBox cbx_SyncOutlook;
        private System.Windows.Forms.CheckBox cbx_OutlookMobileNumberOnly;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.CheckBox cbx_ZabarvovatZpravy;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btn_Barva1;
        private System.Windows.Forms.Panel pnl_Barva1;
        private System.Windows.Forms.Button btn_Barva2;
        private System.Windows.Forms.Panel pnl_Barva2;
        private System.Windows.Forms.Panel pnl_ZabarvovatZpravy;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbx_ZobrazovatSmajliky;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btn_Font;
        private System.Windows.Forms.GroupBox gbx_Vzhled;
        private designSupport.MozTabs.MozTab moztab_Zpravy;
        private System.Windows.Forms.TextBox tb_Sablony;
        private System.Windows.Forms.CheckBox cbx_SmazatTextPredSablonou;
        private System.Windows.Forms.GroupBox gbx_Sablony;
        private designSupport.MozTabs.MozTab moztab_Sablony;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tb_Podpis;
        private designSupport.MozTabs.MozTab moztab_Operatori;
    }
}
