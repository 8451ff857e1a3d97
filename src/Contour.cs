/*
 * Paints a grid image together with its colour scale. A palette is built from a scale file and the
 * begin–end range and drawn beside the display. A grid file is then opened, calculated against
 * that palette and stretched to fill the display. Load must run first to supply the file names and
 * the range.
 */
using System;
using System.Text;
using System.Drawing;
using System.IO;

namespace visual
{
    public class Contour : Task
    {
        private string locationOfGRDFile;
        private string scaleForVizualization;
        private double begin;
        private double end;

        /// <summary>
        /// Declared with new rather than override, so a call through a Task reference runs the
        /// empty base Paint instead of this one.
        /// </summary>
        public new void Paint(Graphics g, Display display, PhisArea a)
        {
            Palette p = new Palette(Environment.CurrentDirectory + "\\" + scaleForVizualization, begin, end, true);
            // The palette is placed 20 pixels right of the display's right edge, level with its
            // top.
            p.OnPaint(g, display.getX() + display.getWidth() + 20, display.getY());

            InputDataFile idf = new InputDataFile(0, 0);
            try
            {
                idf = idf.openFile(Environment.CurrentDirectory + "\\" + locationOfGRDFile);
            }
            catch (Exception ex)
            {
                // If opening throws, idf keeps the placeholder made above, and the exception text
                // overwrites errors.txt in the working directory.
                string path = Environment.CurrentDirectory + "\\errors.txt";

                using (FileStream fs = File.Create(path))
                {
                    Byte[] exception = new UTF8Encoding(true).GetBytes(ex.ToString() + "Exception during reading .grd");
                    fs.Write(exception, 0, exception.Length);
                }
            }

            if (idf != null)
            {
                idf.calculate(p, display);

                if (idf.isLoaded() && !idf.isCalculated()) idf.calculate(p, display);

                g.DrawImage(idf.getImage(), display.getX(), display.getY(), display.getWidth(), display.getHeight());
            }
        }

        public void Load(StreamReader sr)
        {
            string c = sr.ReadLine();

            locationOfGRDFile = sr.ReadLine().Trim();

            c = sr.ReadLine();
            scaleForVizualization = sr.ReadLine().Trim();

            c = sr.ReadLine();
            c = sr.ReadLine().Trim();

            // The range line holds begin and end split at the first space, so "0 100" gives 0 and
            // 100. A line with no space makes Substring throw.
            string beginStr = c.Substring(0, c.IndexOf(" ")).Trim();
            string endStr = c.Substring(c.IndexOf(" ")).Trim();

            begin = Parser.Parse(beginStr);
            end = Parser.Parse(endStr);

            c = sr.ReadLine();
        }
    }
}
