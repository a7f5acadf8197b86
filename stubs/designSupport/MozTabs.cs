/*
 * Stands in for the missing designSupport control library: MozTabControl, a strip of icon and
 * caption buttons (at the left, or at the top) that shows one page at a time, and MozTab, one of
 * its pages. Written here from its callers (the settings dialog and its operator pages).
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace designSupport.MozTabs
{
    /// <summary>
    /// Pages are the MozTab children in the order of Controls; each gets a button of ItemSize in
    /// the strip, and a click on the button shows its page.
    /// </summary>
    public class MozTabControl : Control
    {
        private Size _itemSize = new Size(80, 70);
        private bool _showLine = true;
        private TabAlignment _tabMenuAlignment = TabAlignment.Left;
        private MozTab _selected;

        public MozTabControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        #region Properties

        /// <summary>Size of one button of the strip.</summary>
        public Size ItemSize
        {
            get { return _itemSize; }
            set { _itemSize = value; PerformLayout(); Invalidate(); }
        }

        /// <summary>Draw a line between the strip and the page.</summary>
        public bool ShowLine
        {
            get { return _showLine; }
            set { _showLine = value; Invalidate(); }
        }

        /// <summary>Top puts the strip above the pages; anything else at their left.</summary>
        public TabAlignment TabMenuAlignment
        {
            get { return _tabMenuAlignment; }
            set { _tabMenuAlignment = value; PerformLayout(); Invalidate(); }
        }

        private bool Horizontal
        {
            get { return _tabMenuAlignment == TabAlignment.Top; }
        }

        /// <summary>The area of the pages: the padded client area less the strip.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = base.DisplayRectangle;
                if (Horizontal)
                    return new Rectangle(r.X, r.Y + _itemSize.Height, r.Width, Math.Max(0, r.Height - _itemSize.Height));
                return new Rectangle(r.X + _itemSize.Width, r.Y, Math.Max(0, r.Width - _itemSize.Width), r.Height);
            }
        }
        #endregion

        #region Public methods

        /// <summary>Shows the page with this index (an index out of range changes nothing).</summary>
        public void SelectIndex(int index)
        {
            int i = 0;
            foreach (Control c in Controls)
            {
                MozTab page = c as MozTab;
                if (page != null && i++ == index)
                {
                    ShowPage(page);
                    return;
                }
            }
        }
        #endregion

        #region Private methods

        private void ShowPage(MozTab page)
        {
            _selected = page;
            foreach (Control c in Controls)
                if (c is MozTab)
                    c.Visible = c == page;
            Invalidate();
        }

        private Rectangle ButtonBounds(int index)
        {
            Rectangle r = base.DisplayRectangle;
            return Horizontal
                ? new Rectangle(r.X + index * _itemSize.Width, r.Y, _itemSize.Width, _itemSize.Height)
                : new Rectangle(r.X, r.Y + index * _itemSize.Height, _itemSize.Width, _itemSize.Height);
        }
        #endregion

        #region Overrides

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            MozTab page = e.Control as MozTab;
            if (page == null)
                return;
            page.Dock = DockStyle.Fill;
            if (_selected == null)
                ShowPage(page);
            else
                page.Visible = false;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control == _selected)
            {
                _selected = null;
                SelectIndex(0);
            }
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int i = 0;
            foreach (Control c in Controls)
            {
                MozTab page = c as MozTab;
                if (page != null && ButtonBounds(i++).Contains(e.Location))
                {
                    ShowPage(page);
                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Far;
            int i = 0;
            foreach (Control c in Controls)
            {
                MozTab page = c as MozTab;
                if (page == null)
                    continue;
                Rectangle r = ButtonBounds(i++);
                r.Inflate(-2, -2);
                if (page == _selected)
                {
                    using (Brush b = new SolidBrush(Color.FromArgb(60, SystemColors.Highlight)))
                        g.FillRectangle(b, r);
                    g.DrawRectangle(SystemPens.Highlight, r.X, r.Y, r.Width - 1, r.Height - 1);
                }
                if (page.Icon != null)
                {
                    int size = Math.Min(32, Math.Min(page.Icon.Width, page.Icon.Height));
                    g.DrawImage(page.Icon, r.X + (r.Width - size) / 2, r.Y + 4, size, size);
                }
                using (Brush b = new SolidBrush(page.Enabled ? ForeColor : SystemColors.GrayText))
                    g.DrawString(page.Text, Font, b, new RectangleF(r.X, r.Y, r.Width, r.Height - 3), format);
            }
            format.Dispose();
            if (_showLine)
            {
                Rectangle d = DisplayRectangle;
                if (Horizontal)
                    g.DrawLine(SystemPens.ControlDark, d.Left, d.Top - 1, d.Right, d.Top - 1);
                else
                    g.DrawLine(SystemPens.ControlDark, d.Left - 1, d.Top, d.Left - 1, d.Bottom);
            }
        }
        #endregion
    }

    /// <summary>One page of a MozTabControl; its Text and Icon make its button.</summary>
    public class MozTab : Panel
    {
        private Image _icon;

        /// <summary>Content taller or wider than the page scrolls.</summary>
        public MozTab()
        {
            AutoScroll = true;
        }

        public MozTab(string text, Image icon) : this()
        {
            Text = text;
            _icon = icon;
        }

        #region Properties

        /// <summary>Picture of the page's button (may be null).</summary>
        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; if (Parent != null) Parent.Invalidate(); }
        }

        /// <summary>Display option written by the designer; the strip has a single look.</summary>
        public object ShowType { get; set; }
        #endregion

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (Parent != null)
                Parent.Invalidate();
        }
    }
}
