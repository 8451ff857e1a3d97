/*
 * A drawing task that loads the curves from a BLN file named in its settings. It draws them with
 * the loaded thickness and color.
 */
using System;
using System.Drawing;
using System.IO;

namespace visual
{
	public class Line: Task
	{
		string locationOfBLNFile;
		int thickness;
		Color color;
		
		public void Paint(Graphics g, Display d, PhisArea a)
		{
			// The file name is taken relative to the current working directory. If the file is
			// missing, nothing is drawn.
			string blnPath = System.Environment.CurrentDirectory + "\\" + locationOfBLNFile;
			if ( System.IO.File.Exists(blnPath) )
			{
				Curves curves = new Curves(blnPath);
				curves.drawCurves(g,d,a,thickness,color);
			}
		}

		/// <summary>
		/// Reads label and value lines in turn, throwing each label away: the file name, the
		/// thickness, then an "r g b" line split at its spaces.
		/// </summary>
		public void Load(StreamReader sr)
		{
			string s = sr.ReadLine();
			this.locationOfBLNFile = sr.ReadLine().Trim();
			s = sr.ReadLine();
			this.thickness = int.Parse(sr.ReadLine().Trim());
			s = sr.ReadLine();
			s = sr.ReadLine().Trim();
			string r = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string g = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string b = s.Trim();
			color = Color.FromArgb(int.Parse(r),int.Parse(g),int.Parse(b));
		}	
	}
}
