/*
 * Runs the program's private static Main by reflection inside a fresh working folder, where Main
 * reads config.txt and writes its output. A complete config with one line record must produce a
 * PNG of the expected size with the line in place. A config that stops after Out must produce
 * errors.txt and no image.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using Xunit;

namespace visual.Tests
{
    public class RenderTests
    {
        private static void RunMain()
        {
            typeof(Form1).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        [Fact]
        public void MainRendersConfigToPngInWorkingFolder()
        {
            using (WorkDir dir = new WorkDir())
            {
                dir.Write("line.bln", "2 1\n0.5 5\n9.5 5\n");
                // This sets a 300 by 200 plot over 0..10 in x and y, then a record of kind 2 with
                // Line's fields; the line runs along y = 5 from x = 0.5 to 9.5.
                dir.Write("config.txt",
                    "300 200\nX\n0 10\nY\n0 10\nStep\n2.5 2\nOut\nout.png\nTitle\nTest\nWidth\n1\n" +
                    "*\n2\nFile\nline.bln\nThickness\n3\nColour\n255 0 0\n");
                RunMain();
                Assert.False(File.Exists(Path.Combine(dir.Path, "errors.txt")));
                using (Bitmap png = new Bitmap(Path.Combine(dir.Path, "out.png")))
                {
                    // The image is 170 pixels wider and 80 pixels taller than the plot size given
                    // in config.txt.
                    Assert.Equal(new Size(470, 280), png.Size);
                    // y = 5 is the middle of the 200 pixel plot that starts at y = 20.
                    Assert.Equal(Color.Red.ToArgb(), png.GetPixel(190, 120).ToArgb());
                }
            }
        }

        [Fact]
        public void MainWritesErrorsAndNoPngWhenConfigLacksALine()
        {
            using (WorkDir dir = new WorkDir())
            {
                dir.Write("config.txt", "300 200\nX\n0 10\nY\n0 10\nStep\n2 2\nOut\nout.png\n");
                RunMain();
                Assert.Contains("Exception during reading config.txt", File.ReadAllText(Path.Combine(dir.Path, "errors.txt")));
                Assert.Empty(Directory.GetFiles(dir.Path, "*.png"));
                // The parent folder is the WorkDir root, which holds only the run folder, so no
                // file was written outside the working folder.
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(dir.Path)));
            }
        }
    }
}
