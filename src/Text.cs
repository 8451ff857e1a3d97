/*
 * A drawing task that places a text label at a physical point. It maps the point to screen pixels
 * with Mapper and draws the text in Arial, at the loaded size and color.
 */
using System;
using System.Drawing;
using System.IO;

namespace visual
{
	public class Text: Task
	{
		string text;
		int type;
		int size;
		Color color;
		double px;
		double py;
		
		public void Paint(Graphics g, Display d, PhisArea a)
		{
			Font f;
			if( type == 1 ) f = new Font("Arial", size);
			else f = new Font("Arial", size  );

			int x=0, y=0;
			Mapper m = new Mapper(a.getXMin(), a.getXMax(), a.getYMin(), a.getYMax(), d);
			// The mapped point becomes the top-left corner of the drawn text.
			m.phys_screen(px, py, ref x, ref y);
			g.DrawString( text, f, new SolidBrush(color), x, y);
		}

		/// <summary>
		/// Reads pairs of a label line, which is thrown away, and a value line. The values come in
		/// this order: text, "x y" position, type, font size, then an "r g b" color.
		/// </summary>
		public void Load( StreamReader sr )
		{
			string s = sr.ReadLine();
			this.text = sr.ReadLine().Trim();
			s = sr.ReadLine();
			s = sr.ReadLine().Trim();
			// The position is split at the first space, so the line needs at least two fields.
			string x = s.Substring(0, s.IndexOf(" ")).Trim();
			string y = s.Substring( s.IndexOf(" ") ).Trim();

			px = Parser.Parse(x);
			py = Parser.Parse(y);

			s = sr.ReadLine();
			this.type = int.Parse(sr.ReadLine().Trim());
			s = sr.ReadLine();
			this.size = int.Parse(sr.ReadLine().Trim());
			s = sr.ReadLine();
			s = sr.ReadLine().Trim();
			string r = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string g = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string b = s.Trim();
			// Color.FromArgb throws for any component outside 0 to 255.
			color = Color.FromArgb(int.Parse(r),int.Parse(g),int.Parse(b));
		}	
	}
}
