/*
 * Modal dialog returning a group name and an icon index picked from its image list; the caller
 * reads Nazev and IconIndex after an OK result.
 */
using System;
using System.Windows.Forms;

namespace baseUI
{
	public class frmSkupinaEdit : Form
	{
		private Button btn_Storno;
		private Button btn_OK;
		
		private System.ComponentModel.IContainer components;
		private ImageList imgl_Icons;
		private designSupport.ImageSelection.ImageSelectionButton btn_Image;
		private TextBox tb_Nazev;
		private Label label1;
		private Label label2;
		public string Nazev
		{
			get { return tb_Nazev.Text; }
			// Assigning a name switches the caption from the new-group title to the edit title.
			set { tb_Nazev.Text = value; this.Text = "Upravit skupinu kontaktů"; }
		}
		
		public int IconIndex
		{
			get { return btn_Image.ImageIndex; }
			set { btn_Image.ImageIndex = value; }
		}
		
		public frmSkupinaEdit()
		{
			InitializeComponent();
		}
		
		void Tb_NazevTextChanged(object sender, EventArgs e)
		{
			// OK is enabled only while the name box holds text.
			btn_OK.Enabled = !string.IsNullOrEmpty(tb_Nazev.Text);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSkupinaEdit));
			this.label1 = new Label();
			this.tb_Nazev = new TextBox();
			this.btn_OK = new Button();
			this.btn_Storno = new Button();
			this.label2 = new Label();
			this.btn_Image = new designSupport.ImageSelection.ImageSelectionButton();
			this.imgl_Icons = new ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.btn_Image)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "Název:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_Nazev
			// 
			this.tb_Nazev.Location = new System.Drawing.Point(71, 10);
			this.tb_Nazev.Name = "tb_Nazev";
			this.tb_Nazev.Size = new System.Drawing.Size(129, 20);
			this.tb_Nazev.TabIndex = 1;
			this.tb_Nazev.TextChanged += new System.EventHandler(this.Tb_NazevTextChanged);
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Enabled = false;
			this.btn_OK.Location = new System.Drawing.Point(24, 71);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			// 
			// btn_Storno
			// 
			this.btn_Storno.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Storno.Location = new System.Drawing.Point(108, 71);
			this.btn_Storno.Name = "btn_Storno";
			this.btn_Storno.Size = new System.Drawing.Size(75, 23);
			this.btn_Storno.TabIndex = 3;
			this.btn_Storno.Text = "Storno";
			this.btn_Storno.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 20);
			this.label2.TabIndex = 4;
			this.label2.Text = "Ikona:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btn_Image
			// 
			this.btn_Image.AdjustImageLocation = new System.Drawing.Point(0, 0);
			this.btn_Image.Columns = 4;
			this.btn_Image.ImageIndex = 0;
			this.btn_Image.ImageList = this.imgl_Icons;
			this.btn_Image.Location = new System.Drawing.Point(71, 36);
			this.btn_Image.Name = "btn_Image";
			this.btn_Image.Rows = 3;
			this.btn_Image.SelectedImageIndex = 0;
			this.btn_Image.Size = new System.Drawing.Size(28, 23);
			this.btn_Image.TabIndex = 5;
			this.btn_Image.UseVisualStyleBackColor = true;
			// 
			// imgl_Icons
			// 
			this.imgl_Icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgl_Icons.ImageStream")));
			this.imgl_Icons.TransparentColor = System.Drawing.Color.Transparent;
			this.imgl_Icons.Images.SetKeyName(0, "");
			this.imgl_Icons.Images.SetKeyName(1, "");
			this.imgl_Icons.Images.SetKeyName(2, "Family.gif");
			this.imgl_Icons.Images.SetKeyName(3, "");
			this.imgl_Icons.Images.SetKeyName(4, "");
			this.imgl_Icons.Images.SetKeyName(5, "");
			this.imgl_Icons.Images.SetKeyName(6, "Football.gif");
			this.imgl_Icons.Images.SetKeyName(7, "");
			this.imgl_Icons.Images.SetKeyName(8, "lightbulb_48.png");
			this.imgl_Icons.Images.SetKeyName(9, "warning_16.png");
			this.imgl_Icons.Images.SetKeyName(10, "beer_48.png");
			this.imgl_Icons.Images.SetKeyName(11, "coffee_mug.png");
			// 
			// frmSkupinaEdit
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btn_Storno;
			this.ClientSize = new System.Drawing.Size(213, 106);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btn_Storno);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.tb_Nazev);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btn_Image);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSkupinaEdit";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Nová skupina kontaktů";
			((System.ComponentModel.ISupportInitialize)(this.btn_Image)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
