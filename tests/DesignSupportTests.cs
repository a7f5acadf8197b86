using System;
using System.Drawing;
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
    }
}
