/*
 * Modal dialog that reports an unexpected exception and lets the user open a form to send it.
 * Setting UnhandledException stores the exception and fills the read-only details box from
 * WebService.Instance. The details toggle resizes the form to show or hide that box, and the send
 * button hands the stored exception to frmSendError.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using core;





namespace baseUI {
	//https://msdn.microsoft.com/en-us/library/system.windows.forms.threadexceptioneventhandler.aspx
	internal class frmUnhandledExceptionInfo : Form {
        private Exception _ex;
        private System.ComponentModel.IContainer components;
        private Button btn_Odeslat;
        private Label label2;
        private CheckBox cbx_Podrobnosti;
        private Button btn_Zavrit;
        private RichTextBox tb_Podrobnosti;
        private Label label1;

        public Exception UnhandledException {
            set {
                _ex = value;
                tb_Podrobnosti.Text = WebService.Instance.innerExceptionString(value);
            }
        }

		public frmUnhandledExceptionInfo()
		{
			InitializeComponent();
		}

		private void Cbx_PodrobnostiCheckedChanged(object sender, EventArgs e)
		{
			// The box sits at Y 106, below the 95-pixel client area. Checked: height reaches its
			// bottom (106 + 151 = 257) plus caption and margin. Unchecked: height stops near its
			// top, hiding it again.
			Height = cbx_Podrobnosti.Checked
				? tb_Podrobnosti.Bottom + SystemInformation.CaptionHeight + 10
				: tb_Podrobnosti.Top + SystemInformation.CaptionHeight - 5;
        }

        void Btn_OdeslatClick(object sender, EventArgs e)
        {
            // _ex stays null unless UnhandledException was set before this click.
            new frmSendError { Ex = _ex }.ShowDialog(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            btn_Zavrit = new Button();
            cbx_Podrobnosti = new CheckBox();
            tb_Podrobnosti = new RichTextBox();
            label2 = new Label();
            btn_Odeslat = new Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.Location = new Point(22, 14);
            label1.Name = "label1";
            label1.Size = new Size(228, 23);
            label1.TabIndex = 0;
            label1.Text = "V aplikaci došlo k neočekávané vyjímce.";
            // 
            // btn_Zavrit
            // 
            btn_Zavrit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btn_Zavrit.DialogResult = DialogResult.Cancel;
            btn_Zavrit.Location = new Point(336, 63);
            btn_Zavrit.Name = "btn_Zavrit";
            btn_Zavrit.Size = new Size(75, 23);
            btn_Zavrit.TabIndex = 2;
            btn_Zavrit.Text = "Zavřít";
            btn_Zavrit.UseVisualStyleBackColor = true;
            // 
            // cbx_Podrobnosti
            // 
            cbx_Podrobnosti.Appearance = Appearance.Button;
            cbx_Podrobnosti.Location = new Point(255, 63);
            cbx_Podrobnosti.Name = "cbx_Podrobnosti";
            cbx_Podrobnosti.Size = new Size(75, 23);
            cbx_Podrobnosti.TabIndex = 4;
            cbx_Podrobnosti.Text = "Podrobnosti";
            cbx_Podrobnosti.UseVisualStyleBackColor = true;
            cbx_Podrobnosti.CheckedChanged += new EventHandler(Cbx_PodrobnostiCheckedChanged);
            // 
            // tb_Podrobnosti
            // 
            tb_Podrobnosti.AcceptsTab = true;
            tb_Podrobnosti.Location = new Point(12, 106);
            tb_Podrobnosti.Name = "tb_Podrobnosti";
            tb_Podrobnosti.ReadOnly = true;
            tb_Podrobnosti.Size = new Size(399, 151);
            tb_Podrobnosti.TabIndex = 5;
            tb_Podrobnosti.Text = "";
            // 
            // label2
            // 
            label2.Location = new Point(22, 37);
            label2.Name = "label2";
            label2.Size = new Size(270, 23);
            label2.TabIndex = 6;
            label2.Text = "Prosím odešlete informace o chybě správci aplikace.";
            // 
            // btn_Odeslat
            // 
            btn_Odeslat.Location = new Point(174, 63);
            btn_Odeslat.Name = "btn_Odeslat";
            btn_Odeslat.Size = new Size(75, 23);
            btn_Odeslat.TabIndex = 7;
            btn_Odeslat.Text = "Odeslat";
            btn_Odeslat.UseVisualStyleBackColor = true;
            btn_Odeslat.Click += new EventHandler(Btn_OdeslatClick);
            // 
            // frmUnhandledExceptionInfo
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(423, 95);
            Controls.Add(btn_Odeslat);
            Controls.Add(label2);
            Controls.Add(tb_Podrobnosti);
            Controls.Add(cbx_Podrobnosti);
            Controls.Add(btn_Zavrit);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmUnhandledExceptionInfo";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Vyjímka";
            ResumeLayout(false);
        }
    }
}
