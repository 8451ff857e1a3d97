/*
 * Paints Form1 onto a bitmap after putting a loaded grid into its private inputFile field. It then
 * checks the palette colours at the bottom and top of the display, and checks that a grid with
 * missing data paints nothing. Both private members are reached by reflection, so renaming either
 * one breaks these tests only when they run.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace visual.Tests
{
    public class FormTests
    {
        // Loads the grid as Open File does, then paints the form onto a bitmap.
        private static Bitmap PaintForm(string grid)
        {
            Bitmap bmp = new Bitmap(608, 473);
            using (WorkDir dir = new WorkDir())
            using (Form1 form = new Form1())
            using (Graphics g = Graphics.FromImage(bmp))
            {
                InputDataFile file = new InputDataFile(0, 0).openFile(dir.Write("grid.grd", grid));
                // GetField returns null for an unknown name, and the SetValue call would then
                // throw.
                typeof(Form1).GetField("inputFile", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, file);
                typeof(Form1).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 608, 473)) });
            }
            return bmp;
        }

        [Fact]
        public void PaintsLoadedGridWithDefaultPalette()
        {
            using (Bitmap bmp = PaintForm("DSAA\n2 2\n0 10\n0 10\n0 10\n0 0\n10 10\n"))
            {
                // The display spans (40, 20) to (440, 420); the grid's 0..10 spans the palette.
                Assert.Equal(Color.FromArgb(0, 0, 255), bmp.GetPixel(240, 410));
                Assert.Equal(Color.FromArgb(255, 0, 0), bmp.GetPixel(240, 30));
            }
        }

        [Fact]
        public void PaintsNothingWhenGridIsNotLoaded()
        {
            // Only three of the four values follow the header, so the grid is not loaded and the
            // transparent bitmap stays empty at the centre.
            using (Bitmap bmp = PaintForm("DSAA\n2 2\n0 10\n0 10\n0 10\n0 0\n10\n"))
                Assert.Equal(0, bmp.GetPixel(240, 220).A);
        }
    }
}
