/*
 * Stands in for the missing designSupport control library: ImageSelectionButton, a button that
 * shows ImageList[ImageIndex] and, when clicked, opens a Columns x Rows grid of the list's images
 * to choose another one. Written here from its caller (the contact group dialog's icon button).
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

[assembly: InternalsVisibleTo("Tests")]

namespace designSupport.ImageSelection
{
    public class ImageSelectionButton : Button, ISupportInitialize
    {
        private Point _adjustImageLocation;
        private int _columns = 4;
        private int _rows = 3;
        private int _selectedImageIndex = -1;

        #region Properties

        /// <summary>Offset of the image from the middle of the button.</summary>
        public Point AdjustImageLocation
        {
            get { return _adjustImageLocation; }
            set { _adjustImageLocation = value; Invalidate(); }
        }

        /// <summary>Columns of the picker grid.</summary>
        public int Columns
        {
            get { return _columns; }
            set { _columns = Math.Max(1, value); }
        }

        /// <summary>Rows of the picker grid.</summary>
        public int Rows
        {
            get { return _rows; }
            set { _rows = Math.Max(1, value); }
        }

        /// <summary>Image highlighted when the picker opens; the last one chosen.</summary>
        public int SelectedImageIndex
        {
            get { return _selectedImageIndex; }
            set { _selectedImageIndex = value; }
        }
        #endregion

        #region ISupportInitialize Members

        // Nothing waits for the end of the designer's initialisation.
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion

        #region Overrides

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ImageList != null && ImageList.Images.Count > 0)
                new ImagePicker(this).Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PushButtonState state = !Enabled ? PushButtonState.Disabled
                : Capture && MouseButtons == MouseButtons.Left ? PushButtonState.Pressed
                : ClientRectangle.Contains(PointToClient(MousePosition)) ? PushButtonState.Hot
                : PushButtonState.Normal;
            ButtonRenderer.DrawButton(e.Graphics, ClientRectangle, Focused && ShowFocusCues, state);
            if (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count)
            {
                Size s = ImageList.ImageSize;
                int x = (Width - s.Width) / 2 + _adjustImageLocation.X;
                int y = (Height - s.Height) / 2 + _adjustImageLocation.Y;
                ImageList.Draw(e.Graphics, x, y, ImageIndex);
            }
        }
        #endregion
    }

    /// <summary>
    /// The drop-down grid of a button's images: the current one framed, the one under the mouse
    /// (at first SelectedImageIndex) highlighted; a click on a cell chooses its image.
    /// </summary>
    internal class ImagePicker : Control
    {
        private const int OKRAJ = 4;

        private ImageSelectionButton _button;
        private PickerDropDown _dropDown;
        private Size _cell;
        private int _hot;

        internal ImagePicker(ImageSelectionButton button)
        {
            _button = button;
            _hot = button.SelectedImageIndex;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
            _cell = button.ImageList.ImageSize + new Size(2 * OKRAJ, 2 * OKRAJ);
            Size = new Size(_cell.Width * button.Columns, _cell.Height * button.Rows);
            ToolStripControlHost host = new ToolStripControlHost(this);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            _dropDown = new PickerDropDown();
            _dropDown.Padding = Padding.Empty;
            _dropDown.Items.Add(host);
            _dropDown.Closed += delegate { _dropDown.Dispose(); };
        }

        internal void Show()
        {
            _dropDown.Show(_button, 0, _button.Height);
        }

        /// <summary>
        /// Chooses the image of the cell in this column and row (the image of index
        /// row * Columns + column); a cell without an image chooses nothing. Closes the picker.
        /// </summary>
        internal void Choose(int column, int row)
        {
            int index = row * _button.Columns + column;
            if (column >= 0 && column < _button.Columns && row >= 0 && row < _button.Rows
                && index < _button.ImageList.Images.Count)
            {
                _button.ImageIndex = index;
                _button.SelectedImageIndex = index;
            }
            _dropDown.Close();
        }

        private Rectangle CellBounds(int index)
        {
            return new Rectangle(new Point(index % _button.Columns * _cell.Width, index / _button.Columns * _cell.Height), _cell);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int hot = e.Y / _cell.Height * _button.Columns + e.X / _cell.Width;
            if (hot != _hot)
            {
                _hot = hot;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Choose(e.X / _cell.Width, e.Y / _cell.Height);
        }

        /// <summary>
        /// The picker's drop-down. Under Mono, Close leaves a drop-down the message loop's keyboard
        /// capture until a click outside the place where it was, and the loop reads it then, even
        /// disposed: closed, it lets the capture go as a clicked item does, before it is disposed.
        /// </summary>
        private class PickerDropDown : ToolStripDropDown
        {
            protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
            {
                OnItemClicked(new ToolStripItemClickedEventArgs(Items[0]));
                base.OnClosed(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int count = Math.Min(_button.ImageList.Images.Count, _button.Columns * _button.Rows);
            for (int i = 0; i < count; i++)
            {
                Rectangle r = CellBounds(i);
                r.Inflate(-1, -1);
                if (i == _hot)
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
                if (i == _button.ImageIndex)
                    e.Graphics.DrawRectangle(SystemPens.Highlight, r.X, r.Y, r.Width - 1, r.Height - 1);
                _button.ImageList.Draw(e.Graphics, r.X + OKRAJ - 1, r.Y + OKRAJ - 1, i);
            }
        }
    }
}
