/*
 * Defines color schemes for a tab control and two list boxes. CSkin keeps the colors in protected
 * fields that a derived skin sets in its constructor, and exposes them through read-only
 * properties. CSkinDefault fills them mostly from system colors. It makes its tab shades by
 * converting ActiveCaption to ColorHSL, fixing the luminance and converting back implicitly.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using designSupport.TabControl;

namespace baseUI.Skiny
{
	/// <summary>
	/// Základní třída pro skiny
	/// </summary>
	public class CSkin
	{
		#region Proměnné

		//GuineaTab
		protected System.Drawing.Color _guineaTabRealBackColor;
		/// <summary>
		/// Any field a derived constructor leaves unset stays Color.Empty, the struct's default
		/// value.
		/// </summary>
		protected System.Drawing.Color _guineaTabDeselectedFontColor;
		protected System.Drawing.Color _guineaTabPageDeselectedBackColor;
		protected System.Drawing.Color _guineaTabPageBorderColor;

		//ColorListBox
		protected System.Drawing.Color _colorListBoxBackColor;
		protected System.Drawing.Color _colorListBoxForeColor;
		protected System.Drawing.Color _colorListBoxSelectedBackground;
		protected System.Drawing.Color _colorListBoxSelectedBorder;
		protected System.Drawing.Color _colorListBoxSelectedText;

		//MessageListBox
		protected System.Drawing.Color _messageListBoxBackColor;
		protected System.Drawing.Color _messageListBoxForeColor;
		protected System.Drawing.Color _messageListBoxSelectedBackground;
		protected System.Drawing.Color _messageListBoxSelectedText;
		#endregion

		#region Properties
		//GuineaTab
		public System.Drawing.Color GuineaTabRealBackColor{ get{return _guineaTabRealBackColor;}}
		/// <summary>
		/// Getters only: callers read the colors, and only derived classes can change the backing
		/// fields.
		/// </summary>
		public System.Drawing.Color GuineaTabDeselectedFontColor{ get{return _guineaTabDeselectedFontColor;} }
		public System.Drawing.Color GuineaTabPageDeselectedBackColor{ get{return _guineaTabPageDeselectedBackColor;} }
		public System.Drawing.Color GuineaTabPageBorderColor{ get{return _guineaTabPageBorderColor;} }

		//ColorListBox
		public System.Drawing.Color ColorListBoxBackColor{ get{return _colorListBoxBackColor;}}
		public System.Drawing.Color ColorListBoxForeColor{ get{return _colorListBoxForeColor;}}
		public System.Drawing.Color ColorListBoxSelectedBackground{ get{return _colorListBoxSelectedBackground;}}
		public System.Drawing.Color ColorListBoxSelectedBorder{ get{return _colorListBoxSelectedBorder;}}
		public System.Drawing.Color ColorListBoxSelectedText{ get{return _colorListBoxSelectedText;}}

		//MessageListBox
		public System.Drawing.Color MessageListBoxBackColor{ get{return _messageListBoxBackColor;}}
		public System.Drawing.Color MessageListBoxForeColor{ get{return _messageListBoxForeColor;}}
		public System.Drawing.Color MessageListBoxSelectedBackground{ get{return _messageListBoxSelectedBackground;}}
		public System.Drawing.Color MessageListBoxSelectedText{ get{return _messageListBoxSelectedText;}}
		#endregion
	}

	/// <summary>
	/// Zkinování - --Default--
	/// </summary>
	public class CSkinDefault : CSkin
	{
		public CSkinDefault()
		{
			//GuineaTab
			_guineaTabRealBackColor = SystemColors.ControlDark;
			_guineaTabDeselectedFontColor = Color.White;
			// The caption color is converted to HSL so only luminance changes. 0.6 gives a lighter
			// shade for deselected pages and 0.3 a darker one for the border, and both keep the
			// caption's hue and saturation.
			ColorHSL hsl = SystemColors.ActiveCaption;
			hsl.Luminance = 0.6; 
			_guineaTabPageDeselectedBackColor = hsl;
			// Reassigned from ActiveCaption so the border shade starts from the original color,
			// not from the 0.6 version.
			hsl = SystemColors.ActiveCaption;
			hsl.Luminance = 0.3; 
			_guineaTabPageBorderColor = hsl;

			//ColorListBox
			_colorListBoxBackColor = SystemColors.Window;
			_colorListBoxForeColor = Color.Black;
			// These are fixed RGB values, so this selection look does not follow the system theme,
			// unlike the message list box below.
			_colorListBoxSelectedBackground = Color.FromArgb(193, 210, 238);
			_colorListBoxSelectedBorder = Color.FromArgb(49, 106, 197);
			_colorListBoxSelectedText = Color.Black;

			//MessageListBox
			_messageListBoxBackColor = SystemColors.Window;
			_messageListBoxForeColor = Color.Black;
			// Uses the system highlight pair, so selected messages match the current Windows
			// theme.
			_messageListBoxSelectedBackground = SystemColors.Highlight;
			_messageListBoxSelectedText = SystemColors.HighlightText;
		}
	}
}
