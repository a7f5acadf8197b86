/*
 * Checks the designSupport controls: ColorHSL conversion and luminance shades, ImagePicker
 * selection on an ImageSelectionButton grid, and MessageListBox layout. The list tests add Zprava
 * items, a minimal IListBoxItem whose status, replies and display flags can be changed. After
 * changing an item's flags, each test calls RefreshItem before measuring with GetItemRectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using designSupport.ImageSelection;
using designSupport.MessageListBox;
using designSupport.TabControl;
using Xunit;

namespace Tests
{
    public class DesignSupportTests
    {
        /// <summary>
        /// Stav feeds both StatusText and the filter test. Zprava objects are also stored as
        /// replies in IListBoxSubItem arrays, so IListBoxItem must extend IListBoxSubItem.
        /// </summary>
        class Zprava : IListBoxItem
        {
            public string Stav;
            public IListBoxSubItem[] Odpovedi = new IListBoxSubItem[0];
            public string MessageText { get { return "Ahoj, zítra v osm."; } }
            public string HeaderTextLeft { get { return "Jan"; } }
            public string HeaderTextRight { get { return "1.1.2024"; } }
            public int ActiveLetters { get { return 4; } }
            public DateTime DatumOdeslani { get { return DateTime.MinValue; } }
            public IListBoxSubItem[] SubItems { get { return Odpovedi; } }
            public bool ShowSubItems { get; set; }
            public string SubItemsHeader { get { return "Odpovědi: {0}"; } }
            public bool ShowSubItemsHeader { get; set; }
            public string PauzaText { get { return "Pozastavit"; } }
            public string StatusText { get { return Stav; } }
            public int IconIndex { get { return 0; } }
            /// <summary>
            /// The item is shown only when Stav equals the filter cast to string.
            /// </summary>
            public bool Show(object filter) { return Stav == (string)filter; }
        }

        [Fact]
        public void HslVraciTutezBarvuAOdstinyVychoziKuze()
        {
            // Steps 15, 17 and 51 all divide 255, so each channel runs from 0 to 255 inclusive: 18
            // × 16 × 6 = 1728 colours, each converted to HSL and back.
            for (int r = 0; r < 256; r += 15)
                for (int g = 0; g < 256; g += 17)
                    for (int b = 0; b < 256; b += 51)
                    {
                        Color c = Color.FromArgb(r, g, b);
                        ColorHSL hsl = c;
                        // ToArgb is compared because Color equality also compares names, which a
                        // converted colour lacks.
                        Assert.Equal(c.ToArgb(), ((Color)hsl).ToArgb());
                    }
            // The default skin's shades of the caption colour (0, 84, 227): hue and full
            // saturation kept, luminance 0.6 and 0.3 (worked out by hand).
            ColorHSL odstin = Color.FromArgb(0, 84, 227);
            odstin.Luminance = 0.6;
            Assert.Equal(Color.FromArgb(51, 126, 255).ToArgb(), ((Color)odstin).ToArgb());
            // Only the luminance changes between the two checks; hue and saturation stay as taken
            // from the caption colour.
            odstin.Luminance = 0.3;
            Assert.Equal(Color.FromArgb(0, 57, 153).ToArgb(), ((Color)odstin).ToArgb());
        }

        [Fact]
        public void VyberVMrizceNastaviIndexObrazku()
        {
            // Ten images in a 4 × 3 grid leave cells 10 and 11 empty.
            ImageSelectionButton btn = new ImageSelectionButton();
            btn.ImageList = new ImageList();
            for (int i = 0; i < 10; i++)
                btn.ImageList.Images.Add(new Bitmap(16, 16));
            btn.Columns = 4;
            btn.Rows = 3;
            // Choose takes column then row: row 1 × 4 columns + column 2 = image 6.
            new ImagePicker(btn).Choose(2, 1);
            Assert.Equal(6, btn.ImageIndex);
            Assert.Equal(6, btn.SelectedImageIndex);
            // Cells without an image (10, 11) and outside the grid choose nothing.
            new ImagePicker(btn).Choose(3, 2);
            // Column 4 lies outside a 4-column grid.
            new ImagePicker(btn).Choose(4, 0);
            Assert.Equal(6, btn.ImageIndex);
        }

        [Fact]
        public void SeznamSkryvaPolozkyFiltremAOdebranim()
        {
            MessageListBox list = new MessageListBox();
            // The 2000-pixel height gives both items room in the list.
            list.Size = new Size(300, 2000);
            Zprava a = new Zprava { Stav = "Odesláno" }, b = new Zprava { Stav = "Doručeno" };
            list.Items.Add(a);
            list.Items.Add(b);
            list.SelectedItem = a;
            // Items are laid out one under another with no gap.
            Assert.Equal(list.GetItemRectangle(a).Bottom, list.GetItemRectangle(b).Top);

            // A filtered-out item gets an empty rectangle, the next item moves to the top, and the
            // hidden item loses the selection.
            list.Filter = "Doručeno";
            Assert.Equal(Rectangle.Empty, list.GetItemRectangle(a));
            Assert.Equal(0, list.GetItemRectangle(b).Top);
            Assert.Null(list.SelectedItem);
            list.Filter = null;
            Assert.NotEqual(Rectangle.Empty, list.GetItemRectangle(a));

            list.SelectedItem = a;
            // Removing the selected item clears the selection and moves the rest up.
            list.Items.Remove(a);
            Assert.Equal(Rectangle.Empty, list.GetItemRectangle(a));
            Assert.Equal(0, list.GetItemRectangle(b).Top);
            Assert.Null(list.SelectedItem);
        }

        [Fact]
        public void OdpovediATitulekZabirajiMistoJenKdyzSeZobrazuji()
        {
            MessageListBox list = new MessageListBox();
            list.Size = new Size(300, 2000);
            Zprava z = new Zprava();
            list.Items.Add(z);
            // Height with neither the header nor the replies shown.
            int bez = list.GetItemRectangle(z).Height;

            z.ShowSubItemsHeader = true;
            list.RefreshItem(z);
            int sTitulkem = list.GetItemRectangle(z).Height;
            Assert.True(sTitulkem > bez);

            z.Odpovedi = new IListBoxSubItem[] { new Zprava(), new Zprava() };
            list.RefreshItem(z);
            // Replies take no room while ShowSubItems is false, even though two are present.
            Assert.Equal(sTitulkem, list.GetItemRectangle(z).Height);
            z.ShowSubItems = true;
            list.RefreshItem(z);
            int sOdpovedmi = list.GetItemRectangle(z).Height;
            Assert.True(sOdpovedmi > sTitulkem);
            z.Odpovedi = new IListBoxSubItem[] { new Zprava() };
            list.RefreshItem(z);
            // With one reply instead of two, the item is lower again.
            Assert.True(list.GetItemRectangle(z).Height < sOdpovedmi);
        }
    }
}
