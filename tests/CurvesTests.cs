using System.Drawing;
using Xunit;

namespace visual.Tests
{
    public class CurvesTests
    {
        // A segment leaving the area is cut at the border, so its inside part is drawn.
        [Fact]
        public void AlignAlongBorderInsertsCrossingPoint()
        {
            Curve curve = new Curve(2);
            curve.setPoint(5, 5, 0);
            curve.setPoint(15, 5, 1);
            curve.alignAlongBorder(new PhisArea(0, 10, 0, 10));
            using (Bitmap bmp = new Bitmap(120, 100))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                curve.drawCurve(g, new Display(0, 0, 100, 100), new PhisArea(0, 10, 0, 10), 3, Color.Red);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(95, 50).ToArgb());
                Assert.Equal(0, bmp.GetPixel(110, 50).A);
            }
        }
    }
}
