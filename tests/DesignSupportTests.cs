using System;
using System.Drawing;
using System.Windows.Forms;
using designSupport.ImageSelection;
using designSupport.TabControl;
using Xunit;

namespace Tests
{
    public class DesignSupportTests
    {
        [Fact]
        public void HslVraciTutezBarvuAOdstinyVychoziKuze()
        {
            for (int r = 0; r < 256; r += 15)
                for (int g = 0; g < 256; g += 17)
                    for (int b = 0; b < 256; b += 51)
                    {
                        Color c = Color.FromArgb(r, g, b);
                        ColorHSL hsl = c;
                        Assert.Equal(c.ToArgb(), ((Color)hsl).ToArgb());
                    }
            // The default skin's shades of the caption colour (0, 84, 227): hue and full
            // saturation kept, luminance 0.6 and 0.3 (worked out by hand).
            ColorHSL odstin = Color.FromArgb(0, 84, 227);
            odstin.Luminance = 0.6;
            Assert.Equal(Color.FromArgb(51, 126, 255).ToArgb(), ((Color)odstin).ToArgb());
            odstin.Luminance = 0.3;
            Assert.Equal(Color.FromArgb(0, 57, 153).ToArgb(), ((Color)odstin).ToArgb());
        }

        [Fact]
        public void VyberVMrizceNastaviIndexObrazku()
        {
            ImageSelectionButton btn = new ImageSelectionButton();
            btn.ImageList = new ImageList();
            for (int i = 0; i < 10; i++)
                btn.ImageList.Images.Add(new Bitmap(16, 16));
            btn.Columns = 4;
            btn.Rows = 3;
            new ImagePicker(btn).Choose(2, 1);
            Assert.Equal(6, btn.ImageIndex);
            Assert.Equal(6, btn.SelectedImageIndex);
            // Cells without an image (10, 11) and outside the grid choose nothing.
            new ImagePicker(btn).Choose(3, 2);
            new ImagePicker(btn).Choose(4, 0);
            Assert.Equal(6, btn.ImageIndex);
        }
    }
}
