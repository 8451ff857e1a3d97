/*
 * Draws scattered points from a data file. Load reads the file name, symbol, dot size and RGB
 * colour from a settings stream. Paint then loads the data into Zonds and draws them with those
 * settings.
 */
using System;
using System.Drawing;
using System.IO;

namespace visual
{
    public class Dots : Task
    {
        private string locationOfDATFile;
        private int symbol;
        private int sizeOfDots;
        private Color color;

        /// <summary>
        /// Hides Task.Paint, so it runs only through a Dots reference. It rereads the data file on
        /// every call.
        /// </summary>
        public new void Paint(Graphics g, Display d, PhisArea a)
        {
            Zonds z = new Zonds(Environment.CurrentDirectory + "\\" + locationOfDATFile);
            z.drawZonds(g, d, a, sizeOfDots, symbol, color);
        }

        public void Load(StreamReader sr)
        {
            string c = sr.ReadLine();
            locationOfDATFile = sr.ReadLine().Trim();
            c = sr.ReadLine();
            symbol = int.Parse(sr.ReadLine().Trim());
            c = sr.ReadLine();
            sizeOfDots = int.Parse(sr.ReadLine().Trim());
            c = sr.ReadLine();

            // The colour line holds red, green and blue separated by spaces, so "255 0 0" gives
            // red. Color.FromArgb throws if any value is outside 0–255.
            c = sr.ReadLine().Trim();

            string r = c.Substring(0, c.IndexOf(" ")).Trim();
            c = c.Substring(c.IndexOf(" ")).Trim();
            string g = c.Substring(0, c.IndexOf(" ")).Trim();
            c = c.Substring(c.IndexOf(" ")).Trim();
            string b = c.Trim();
            color = Color.FromArgb(int.Parse(r), int.Parse(g), int.Parse(b));
        }
    }
}
