/*
 * Each record kind is loaded from in-memory key and value text, painted onto a fresh transparent
 * bitmap and checked at chosen pixels. The display is 100 by 100 pixels over the 0..10 area. Data
 * files are written into a WorkDir under relative names, which resolve against the current
 * directory that WorkDir sets. On screen, pixel x is 10 times physical x, and pixel y is 100 minus
 * 10 times physical y.
 */
using System.Drawing;
using Xunit;

namespace visual.Tests
{
    // Each record is loaded from the lines that follow its kind in config.txt, then painted.
    public class RecordTests
    {
        private static readonly Display display = new Display(0, 0, 100, 100);
        private static readonly PhisArea area = new PhisArea(0, 10, 0, 10);
        // A 2 by 2 grid: 0 along y = 0, 10 along y = 10.
        private const string Grid = "DSAA\n2 2\n0 10\n0 10\n0 10\n0 0\n10 10\n";

        /// <summary>
        /// The bitmap is 150 pixels wide so there is room for the legend to the right of the 100
        /// pixel display.
        /// </summary>
        private static Bitmap PaintContour(WorkDir dir, string palette)
        {
            dir.Write("grid.grd", Grid);
            Contour contour = new Contour();
            contour.Load(WorkDir.Reader("Grid\ngrid.grd\nPalette\n" + palette + "\nRange\n0 10\n\n"));
            Bitmap bmp = new Bitmap(150, 100);
            using (Graphics g = Graphics.FromImage(bmp))
                contour.Paint(g, display, area);
            return bmp;
        }

        [Fact]
        public void ContourDrawsGridWithRgbPalette()
        {
            using (WorkDir dir = new WorkDir())
            {
                dir.Write("pal.txt", "0 10\n0 0 255\n255 0 0\n");
                using (Bitmap bmp = PaintContour(dir, "pal.txt"))
                {
                    // Row 90 is physical y = 1, near the grid's 0 row, so it takes the first
                    // palette colour; row 10 is y = 9, near the 10 row, so it takes the last.
                    Assert.Equal(Color.FromArgb(0, 0, 255), bmp.GetPixel(50, 90));
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(50, 10));
                    // The legend's second swatch, 20 pixels right of the display.
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(125, 18));
                }
                // A palette file named without an extension is read the same way.
                dir.Write("pal", "0 10\n0 0 255\n255 0 0\n");
                using (Bitmap bmp = PaintContour(dir, "pal"))
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(50, 10));
            }
        }

        // A dot in a folder of the path does not hide the .lvl type.
        [Fact]
        public void ContourDrawsGridWithLvlPalette()
        {
            // WorkDir creates both nested folders and deletes them together with its root.
            using (WorkDir dir = new WorkDir("tmp.xE0nMKNb56/run"))
            {
                // There are two levels, 0 and 8, and each gives its fill colour as R, G and B
                // parts.
                dir.Write("pal.lvl", "LVL2\n'Level Flags LColor LStyle LWidth FVersion FFGColor\n" +
                    "0 0 \"Black\" \"Solid\" 0 \"R255 G255 B0\" x\n" +
                    "8 0 \"Black\" \"Solid\" 0 \"R0 G128 B0\" x\n");
                using (Bitmap bmp = PaintContour(dir, "pal.lvl"))
                {
                    // Row 50 is physical y = 5, between levels 0 and 8, so it takes level 0's
                    // yellow; row 10 is y = 9, at or above 8, so it takes green.
                    Assert.Equal(Color.FromArgb(255, 255, 0), bmp.GetPixel(50, 50));
                    Assert.Equal(Color.FromArgb(0, 128, 0), bmp.GetPixel(50, 10));
                }
            }
        }

        // Runs Curves(path) and drawCurves of Curves.cs, the halves kept by the merge. The last
        // two curves cross the area from border to border, and their inside parts are drawn.
        [Fact]
        public void LineDrawsBlnFile()
        {
            using (WorkDir dir = new WorkDir())
            {
                // There are three blocks, each a point count and a second number followed by that
                // many x y pairs. They give an L through (1,1), (9,1) and (9,9), a vertical line
                // at x = 3 and a horizontal line at y = 3, and the last two both run past the
                // 0..10 area.
                dir.Write("line.bln", "3 1\n1 1\n9 1\n9 9\n2 1\n3 -5\n3 15\n2 1\n-5 3\n15 3\n");
                Line line = new Line();
                line.Load(WorkDir.Reader("File\nline.bln\nThickness\n3\nColour\n255 0 0\n"));
                using (Bitmap bmp = new Bitmap(100, 100))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        line.Paint(g, display, area);
                    // (90, 50) is physical (9, 5) on the L's right side, (30, 30) is (3, 7) on the
                    // vertical line, and (20, 70) is (2, 3) on the horizontal line.
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(90, 50));
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(30, 30));
                    Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(20, 70));
                }
            }
        }

        [Fact]
        public void DotsDrawCirclesOrSquares()
        {
            using (WorkDir dir = new WorkDir())
            {
                // A single point at the area's centre, which is (50, 50) on screen, followed by a
                // label.
                dir.Write("p.dat", "5 5 P1\n");
                foreach (int symbol in new[] { 1, 2 })
                {
                    Dots dots = new Dots();
                    dots.Load(WorkDir.Reader("File\np.dat\nSymbol\n" + symbol + "\nSize\n20\nColour\n0 0 255\n"));
                    using (Bitmap bmp = new Bitmap(100, 100))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                            dots.Paint(g, display, area);
                        // Pixel (41, 41) lies inside the 20 pixel square that spans 40..60, but it
                        // is about 12.7 pixels from the centre, beyond a radius of 10. Its blue
                        // channel is therefore 0 for symbol 1, the circle, and 255 for symbol 2,
                        // the square.
                        Assert.Equal(Color.FromArgb(0, 0, 255), bmp.GetPixel(50, 50));
                        // A corner of the 20 pixel square lies outside the circle.
                        Assert.Equal(symbol == 1 ? 0 : 255, bmp.GetPixel(41, 41).B);
                    }
                }
            }
        }

        [Fact]
        public void VectorDrawsArrowsAboveMinimum()
        {
            using (WorkDir dir = new WorkDir())
            {
                // The length values are 10 10 on the y = 0 row and 10 0 on the y = 10 row, and
                // every angle is 0. Three nodes equal Max 10, and the one node with 0 is under Min
                // 1.
                dir.Write("anis.grd", "DSAA\n2 2\n0 10\n0 10\n0 10\n10 10\n10 0\n");
                dir.Write("angle.grd", "DSAA\n2 2\n0 10\n0 10\n0 0\n0 0\n0 0\n");
                Vector vector = new Vector();
                vector.Load(WorkDir.Reader("Length\nanis.grd\nAngle\nangle.grd\nMax\n10\nMin\n1\n" +
                    "Pixels\n40\nColour\n0 128 0\n\n"));
                using (Bitmap bmp = new Bitmap(100, 100))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        vector.Paint(g, display, area);
                    // Node [0, 1] sits at (0, 50); node [1, 1] at (50, 50) is below the minimum.
                    Assert.Equal(Color.FromArgb(0, 128, 0), bmp.GetPixel(10, 50));
                    Assert.Equal(0, bmp.GetPixel(60, 50).A);
                }
            }
        }

        [Fact]
        public void TextDrawsLabel()
        {
            Text text = new Text();
            // Position (2, 8) maps to pixel (20, 20).
            text.Load(WorkDir.Reader("Text\nHello\nPosition\n2 8\nType\n1\nSize\n20\nColour\n255 0 0\n"));
            using (Bitmap bmp = new Bitmap(100, 100))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    text.Paint(g, display, area);
                // Every painted pixel must lie at or right of and below (20, 20). Only some of
                // them need to be exactly red, since glyph edges may be blended.
                int red = 0;
                for (int x = 0; x < 100; x++)
                    for (int y = 0; y < 100; y++)
                        if (bmp.GetPixel(x, y).A > 0)
                        {
                            Assert.True(x >= 20 && y >= 20);
                            if (bmp.GetPixel(x, y).ToArgb() == Color.Red.ToArgb()) red++;
                        }
                Assert.True(red > 0);
            }
        }
    }
}
