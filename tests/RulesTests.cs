/*
 * Checks small building blocks directly: parsing numbers under two cultures, finding a colour by
 * palette threshold, loading grid files and mapping physical points to the screen.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using Xunit;

namespace visual.Tests
{
    public class RulesTests
    {
        [Fact]
        public void ParserReadsDecimalsUnderEnUsAndRuRu()
        {
            // The thread culture is changed and then restored in finally, so later tests parse
            // under the original culture.
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(2.5, Parser.Parse("2.5"));
                Assert.Equal(-125, Parser.Parse("-1.25e2"));
                // ru-RU uses a comma as its decimal separator, yet a dot still parses here, so
                // Parse accepts both.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                Assert.Equal(2.5, Parser.Parse("2.5"));
                Assert.Equal(2.5, Parser.Parse("2,5"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void PaletteGetColorPicksThresholdColour()
        {
            using (WorkDir dir = new WorkDir())
            {
                // Four colours over 0..100 give the thresholds 0, 25, 50 and 75.
                Palette p = new Palette(dir.Write("pal.txt", "0 100\n1 0 0\n2 0 0\n3 0 0\n4 0 0\n"), 0, 100, true);
                // Values below 0 take the first colour, a value equal to a threshold takes that
                // threshold's colour, and values past 100 stay on the last colour.
                Assert.Equal(1, p.getColor(-5).R);
                Assert.Equal(2, p.getColor(25).R);
                Assert.Equal(2, p.getColor(49.9).R);
                Assert.Equal(4, p.getColor(75).R);
                Assert.Equal(4, p.getColor(500).R);
            }
        }

        [Fact]
        public void OpenFileFillsXFirstAndMarksLoadedOnlyWhenFull()
        {
            using (WorkDir dir = new WorkDir())
            {
                // The header gives 3 columns by 2 rows, x over 0..10, y over 0..5 and values over
                // 1..6.
                string head = "DSAA\n3 2\n0 10\n0 5\n1 6\n";
                // Values fill x first across each row, so 1 2 3 is the y = 0 row and 4 5 6 the y =
                // 1 row; index (2, 0) is then 3 and (0, 1) is 4. The line break after 2 makes no
                // difference.
                InputDataFile full = new InputDataFile(0, 0).openFile(dir.Write("full.grd", head + "1 2\n3 4 5 6\n"));
                Assert.True(full.isLoaded());
                Assert.Equal(3, full.getValueByIndexes(2, 0));
                Assert.Equal(4, full.getValueByIndexes(0, 1));
                Assert.Equal(5, full.getY2());
                Assert.Equal(6, full.getMaxValues());

                // Only five of the six values are present, so the file opens but is not loaded.
                InputDataFile part = new InputDataFile(0, 0).openFile(dir.Write("part.grd", head + "1 2 3 4 5\n"));
                Assert.False(part.isLoaded());
            }
        }

        [Fact]
        public void MapperPhysScreenFlipsY()
        {
            Mapper m = new Mapper(0, 10, 0, 10, new Display(10, 20, 100, 50));
            int x = 0, y = 0;
            // Physical (0, 10), the top-left corner, lands on the display's corner at (10, 20),
            // and (10, 0) lands on (10 + 100, 20 + 50), so y grows downward on screen.
            m.phys_screen(0, 10, ref x, ref y);
            Assert.Equal(new Point(10, 20), new Point(x, y));
            m.phys_screen(10, 0, ref x, ref y);
            Assert.Equal(new Point(110, 70), new Point(x, y));
        }
    }
}
