/*
 * Stands in for the missing designSupport control library: MessageListBox, the owner-drawn,
 * scrollable list of sent messages with their replies, and the two interfaces its items
 * implement. Written here from its callers (baseUI's CSMS and COdpoved) and the main window's
 * needs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace designSupport.MessageListBox
{
    /// <summary>A reply shown under its message: a header line and the text.</summary>
    public interface IListBoxSubItem
    {
        string MessageText { get; }
        string HeaderTextLeft { get; }
        string HeaderTextRight { get; }
    }

    /// <summary>
    /// A message of the list. Its changes reach the list through the owner, which calls
    /// MessageListBox.RefreshItem (the item's change event is declared by the item's assembly).
    /// </summary>
    public interface IListBoxItem : IListBoxSubItem
    {
        /// <summary>Count of the leading characters of MessageText that are sent.</summary>
        int ActiveLetters { get; }
        DateTime DatumOdeslani { get; }
        IListBoxSubItem[] SubItems { get; }
        bool ShowSubItems { get; set; }
        /// <summary>Caption of the replies; {0} stands for their count.</summary>
        string SubItemsHeader { get; }
        bool ShowSubItemsHeader { get; }
        string PauzaText { get; }
        string StatusText { get; }
        int IconIndex { get; }
        bool Show(object filter);
    }

    public delegate void ListBoxItemEventHandler(IListBoxItem item);

    /// <summary>
    /// Each item shows its icon, a header line (left and right text), the message with its sent
    /// part in the full text colour and the rest paler, the status with the pause/resume and
    /// delete links, the replies' caption (a click shows or hides the replies) and the replies.
    /// </summary>
    public class MessageListBox : ScrollableControl
    {
        private const int OKRAJ = 4;
        private const int ODSAZENI = 16;
        private const string SMAZAT = "Smazat";

        private class ItemLayout
        {
            public IListBoxItem Item;
            public Rectangle Bounds;
            public Rectangle Pauza;
            public Rectangle Smazat;
            public Rectangle SubItemsHeader;
        }

        private ItemCollection _items;
        private List<ItemLayout> _layout = new List<ItemLayout>();
        private bool _dirty;
        private int _layoutWidth;
        private object _filter;
        private IListBoxItem _selectedItem;
        private ImageList _imageList;
        private Color _selectedBackColor = SystemColors.Highlight;
        private Color _selectedForeColor = SystemColors.HighlightText;
        private Color _alternateBackColor = Color.Empty;
        private Font _boldFont;
        private Font _linkFont;
        private StringFormat _oneLine = new StringFormat(StringFormatFlags.NoWrap);

        /// <summary>The pause/resume link of an item was clicked.</summary>
        public event ListBoxItemEventHandler PauzaClick;
        /// <summary>The delete link of an item was clicked.</summary>
        public event ListBoxItemEventHandler SmazatClick;

        public MessageListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            _items = new ItemCollection(this);
            _oneLine.Trimming = StringTrimming.EllipsisCharacter;
            AutoScroll = true;
            BackColor = SystemColors.Window;
            OnFontChanged(EventArgs.Empty);
        }

        #region Properties

        public ItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Passed to each item's Show; items that answer false are hidden. Null shows all.</summary>
        public object Filter
        {
            get { return _filter; }
            set { _filter = value; Changed(); }
        }

        /// <summary>The selected item; always one that is shown, or null.</summary>
        public IListBoxItem SelectedItem
        {
            get { EnsureLayout(); return _selectedItem; }
            set
            {
                EnsureLayout();
                _selectedItem = _layout.Exists(l => l.Item == value) ? value : null;
                Invalidate();
            }
        }

        /// <summary>Icons of the items, by their IconIndex.</summary>
        public ImageList ImageList
        {
            get { return _imageList; }
            set { _imageList = value; Changed(); }
        }

        public Color SelectedBackColor
        {
            get { return _selectedBackColor; }
            set { _selectedBackColor = value; Invalidate(); }
        }

        public Color SelectedForeColor
        {
            get { return _selectedForeColor; }
            set { _selectedForeColor = value; Invalidate(); }
        }

        /// <summary>Back colour of every second shown item; Color.Empty for none.</summary>
        public Color AlternateBackColor
        {
            get { return _alternateBackColor; }
            set { _alternateBackColor = value; Invalidate(); }
        }
        #endregion

        #region Public methods

        /// <summary>Shows the item's new state; callable from any thread (wire it to the item's change event).</summary>
        public void RefreshItem(object item)
        {
            if (InvokeRequired)
                BeginInvoke(new Action<object>(RefreshItem), item);
            else if (_items.Contains(item as IListBoxItem))
                Changed();
        }

        /// <summary>Bounds of the item in client coordinates; empty when it is not shown.</summary>
        public Rectangle GetItemRectangle(IListBoxItem item)
        {
            EnsureLayout();
            ItemLayout l = _layout.Find(x => x.Item == item);
            if (l == null)
                return Rectangle.Empty;
            Rectangle r = l.Bounds;
            r.Offset(AutoScrollPosition);
            return r;
        }
        #endregion

        #region Layout and drawing

        private void Changed()
        {
            _dirty = true;
            Invalidate();
        }

        private void EnsureLayout()
        {
            // Again while the width changes: the scroll bar may come or go with the new height.
            while (_dirty || _layoutWidth != DisplayRectangle.Width)
                Relayout();
        }

        private void Relayout()
        {
            _dirty = false;
            _layoutWidth = DisplayRectangle.Width;
            _layout.Clear();
            bool selectedShown = false;
            int top = 0;
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                foreach (IListBoxItem item in _items)
                {
                    if (_filter != null && !item.Show(_filter))
                        continue;
                    ItemLayout l = new ItemLayout();
                    l.Item = item;
                    int height = LayOutItem(g, l, top, _layoutWidth, _layout.Count, false);
                    l.Bounds = new Rectangle(0, top, _layoutWidth, height);
                    _layout.Add(l);
                    selectedShown |= item == _selectedItem;
                    top += height;
                }
            }
            if (!selectedShown)
                _selectedItem = null;
            AutoScrollMinSize = new Size(0, top);
        }

        /// <summary>
        /// Lays out (draw false: stores the link areas in l) or draws one item from top; returns
        /// its height.
        /// </summary>
        private int LayOutItem(Graphics g, ItemLayout l, int top, int width, int index, bool draw)
        {
            IListBoxItem item = l.Item;
            bool selected = item == _selectedItem;
            Color back = selected ? _selectedBackColor
                : index % 2 == 1 && !_alternateBackColor.IsEmpty ? _alternateBackColor : BackColor;
            Color fore = selected ? _selectedForeColor : ForeColor;
            int line = _boldFont.Height;
            int x = 2 * OKRAJ + (_imageList != null ? _imageList.ImageSize.Width : 16);
            int w = Math.Max(1, width - x - OKRAJ);
            int y = top + OKRAJ;
            int textHeight = TextHeight(g, item.MessageText, w);
            if (draw)
            {
                using (Brush b = new SolidBrush(back))
                    g.FillRectangle(b, 0, top, width, l.Bounds.Height);
                if (_imageList != null && item.IconIndex >= 0 && item.IconIndex < _imageList.Images.Count)
                    _imageList.Draw(g, OKRAJ, y, item.IconIndex);
                Header(g, item, x, y, w, fore);
                Message(g, item.MessageText ?? "", item.ActiveLetters, new Rectangle(x, y + line, w, textHeight), fore, back);
            }
            y += line + textHeight;

            Rectangle smazat = Link(g, SMAZAT, x + w - TextWidth(g, SMAZAT, _linkFont), y);
            Rectangle pauza = Link(g, item.PauzaText, smazat.Left - 2 * OKRAJ - TextWidth(g, item.PauzaText, _linkFont), y);
            Rectangle subHeader = Rectangle.Empty;
            if (item.ShowSubItemsHeader)
            {
                IListBoxSubItem[] subItems = item.SubItems ?? new IListBoxSubItem[0];
                string text = (item.ShowSubItems ? "- " : "+ ") + string.Format(item.SubItemsHeader ?? "", subItems.Length);
                subHeader = Link(g, text, x, y + line);
                if (draw)
                    DrawLink(g, text, subHeader, fore, selected);
            }
            if (draw)
            {
                using (Brush b = new SolidBrush(fore))
                    g.DrawString(item.StatusText, Font, b, new RectangleF(x, y, Math.Max(1, pauza.Left - x), line), _oneLine);
                DrawLink(g, item.PauzaText, pauza, fore, selected);
                DrawLink(g, SMAZAT, smazat, fore, selected);
            }
            else
            {
                l.Pauza = pauza;
                l.Smazat = smazat;
                l.SubItemsHeader = subHeader;
            }
            y += line + subHeader.Height;

            if (item.ShowSubItems && item.SubItems != null)
            {
                foreach (IListBoxSubItem sub in item.SubItems)
                {
                    int sw = Math.Max(1, w - ODSAZENI);
                    int h = TextHeight(g, sub.MessageText, sw);
                    if (draw)
                    {
                        Header(g, sub, x + ODSAZENI, y, sw, fore);
                        using (Brush b = new SolidBrush(fore))
                            g.DrawString(sub.MessageText, Font, b, new RectangleF(x + ODSAZENI, y + line, sw, h));
                    }
                    y += line + h;
                }
            }
            y += OKRAJ;
            if (draw)
                g.DrawLine(SystemPens.ControlDark, 0, y - 1, width, y - 1);
            return y - top;
        }

        /// <summary>The left header in bold (shortened if needed), the right one at the right edge.</summary>
        private void Header(Graphics g, IListBoxSubItem item, int x, int y, int w, Color fore)
        {
            int right = TextWidth(g, item.HeaderTextRight, Font);
            using (Brush b = new SolidBrush(fore))
            {
                g.DrawString(item.HeaderTextRight, Font, b, x + w - right, y);
                g.DrawString(item.HeaderTextLeft, _boldFont, b, new RectangleF(x, y, Math.Max(1, w - right - OKRAJ), _boldFont.Height), _oneLine);
            }
        }

        /// <summary>The text, its first active characters in the fore colour, the rest paler.</summary>
        private void Message(Graphics g, string text, int active, Rectangle r, Color fore, Color back)
        {
            Color unsent = Color.FromArgb((fore.R + back.R) / 2, (fore.G + back.G) / 2, (fore.B + back.B) / 2);
            active = Math.Max(0, Math.Min(active, text.Length));
            Region sent = null;
            using (StringFormat format = new StringFormat())
            {
                if (active > 0)
                {
                    format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, active) });
                    sent = g.MeasureCharacterRanges(text, Font, r, format)[0];
                }
                GraphicsState state = g.Save();
                if (sent != null)
                    g.SetClip(sent, CombineMode.Exclude);
                using (Brush b = new SolidBrush(unsent))
                    g.DrawString(text, Font, b, r, format);
                g.Restore(state);
                if (sent == null)
                    return;
                state = g.Save();
                g.SetClip(sent, CombineMode.Intersect);
                using (Brush b = new SolidBrush(fore))
                    g.DrawString(text, Font, b, r, format);
                g.Restore(state);
                sent.Dispose();
            }
        }

        private void DrawLink(Graphics g, string text, Rectangle r, Color fore, bool selected)
        {
            using (Brush b = new SolidBrush(selected ? fore : SystemColors.HotTrack))
                g.DrawString(text, _linkFont, b, r.X, r.Y);
        }

        private Rectangle Link(Graphics g, string text, int x, int y)
        {
            return new Rectangle(x, y, TextWidth(g, text, _linkFont), _boldFont.Height);
        }

        private int TextWidth(Graphics g, string text, Font font)
        {
            return string.IsNullOrEmpty(text) ? 0 : (int)Math.Ceiling(g.MeasureString(text, font).Width);
        }

        private int TextHeight(Graphics g, string text, int width)
        {
            return (int)Math.Ceiling(g.MeasureString(text ?? "", Font, width).Height);
        }
        #endregion

        #region Overrides

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            base.OnPaint(e);
            for (int i = 0; i < _layout.Count; i++)
            {
                Rectangle r = _layout[i].Bounds;
                r.Offset(AutoScrollPosition);
                if (r.IntersectsWith(e.ClipRectangle))
                    LayOutItem(e.Graphics, _layout[i], r.Top, r.Width, i, true);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Point p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            EnsureLayout();
            ItemLayout l = _layout.Find(x => x.Bounds.Contains(p));
            if (l == null || e.Button != MouseButtons.Left)
                return;
            SelectedItem = l.Item;
            if (l.Pauza.Contains(p) && PauzaClick != null)
                PauzaClick(l.Item);
            else if (l.Smazat.Contains(p) && SmazatClick != null)
                SmazatClick(l.Item);
            else if (l.SubItemsHeader.Contains(p))
            {
                l.Item.ShowSubItems = !l.Item.ShowSubItems;
                Changed();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            if (_boldFont != null)
            {
                _boldFont.Dispose();
                _linkFont.Dispose();
            }
            _boldFont = new Font(Font, FontStyle.Bold);
            _linkFont = new Font(Font, FontStyle.Underline);
            Changed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _boldFont.Dispose();
                _linkFont.Dispose();
                _oneLine.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>The list's items; adding or removing one updates the list.</summary>
        public class ItemCollection : Collection<IListBoxItem>
        {
            private MessageListBox _owner;

            internal ItemCollection(MessageListBox owner)
            {
                _owner = owner;
            }

            protected override void InsertItem(int index, IListBoxItem item)
            {
                base.InsertItem(index, item);
                _owner.Changed();
            }

            protected override void SetItem(int index, IListBoxItem item)
            {
                base.SetItem(index, item);
                _owner.Changed();
            }

            protected override void RemoveItem(int index)
            {
                base.RemoveItem(index);
                _owner.Changed();
            }

            protected override void ClearItems()
            {
                base.ClearItems();
                _owner.Changed();
            }
        }
    }
}
