/*
 * Reads a set of curves from a text file and draws them all on a display. Each block of the file
 * starts with a header line whose first number is the point count. That many lines follow, with x
 * and y as their first two space-separated values. drawCurves aligns each curve to the area border
 * just before drawing it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Collections;

namespace visual
{
    public partial class Curves
    {
        ArrayList curves = new ArrayList();
        int quantity = 0;
        public Curves() { }
        public Curve getCurve(int i)
        {
            return (Curve)curves[i];
        }
        public Curves(string path)
        {
            using (StreamReader sr = File.OpenText(path))
            {
                string zn;
                string zn2;
                string zn3 = "";
                while ((zn = sr.ReadLine()) != null)
                {
                    // quantity counts the header lines read, one per curve.
                    quantity++;
                    zn = zn.Trim();
                    int number = 0;
                    // The count is the whole line, or else the part before the first space, or
                    // else the part before the first tab. For example, "12 a" gives 12.
                    if (zn.IndexOf(" ") == -1 && zn.IndexOf("\t") == -1) number = int.Parse(zn);
                    else if (zn.IndexOf(" ") != -1) number = int.Parse(zn.Substring(0, zn.IndexOf(" ")).Trim());
                    else number = int.Parse(zn.Substring(0, zn.IndexOf("\t")).Trim());

                    float x;
                    float y;

                    Curve c = new Curve(number);
                    curves.Add(c);

                    for (int i = 0; i < number; i++)
                    {
                        // Each point line needs a space after x, and values after y are ignored,
                        // so "1.5 2 9" gives x 1.5 and y 2. If the file ends early, ReadLine
                        // returns null and Trim throws.
                        zn = sr.ReadLine();
                        zn = zn.Trim();
                        zn2 = zn.Substring(0, zn.IndexOf(" ")).Trim();
                        zn = zn.Substring(zn.IndexOf(" ")).Trim();
                        if (zn.IndexOf(" ") != -1) zn3 = zn.Substring(0, zn.IndexOf(" ")).Trim();
                        else zn3 = zn.Trim();

                        x = (float)Parser.Parse(zn2);
                        y = (float)Parser.Parse(zn3);

                        c.setPoint(x, y, i);
                    }
                }
            }
        }
        public void drawCurves(Graphics g, Display d, PhisArea phisArea, int curve_width, Color c)
        {
            System.Collections.IEnumerator e = curves.GetEnumerator();
            for (int i = 0; i < curves.Count; i++)
            {
                e.MoveNext();
                Curve k = (Curve)e.Current;
                // alignAlongBorder overwrites the stored points, so each later draw starts from
                // the previous call's output.
                k.alignAlongBorder(phisArea);
                k.drawCurve(g, d, phisArea, curve_width, c);
            }
        }
    }
}
