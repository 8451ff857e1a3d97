/*
 * Zond is one point in physical coordinates, drawn as a filled circle or square. Zonds reads
 * points from a text file, one "x y" pair per line, and draws every point with the same size,
 * shape and color. Each point goes through Mapper to screen pixels and is drawn only when it lies
 * strictly inside the display.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace visual
{
	public class Zond
	{
		float x;
		float y;

		public Zond( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
		public float getX()
		{
			return x;
		}
		public float getY()
		{
			return y;
		}


		/// <summary>
		/// symbol 1 draws a circle and any other value draws a square. Either shape is zond_width
		/// across and centred on the mapped point.
		/// </summary>
		public void drawZond( Graphics g, Display d, PhisArea a, int zond_width, int symbol, Color c )
		{
			int x_res, y_res;
			x_res = y_res = 0;

			Mapper m = new Mapper( a.getXMin(), a.getXMax(), a.getYMin(), a.getYMax(), d );

			m.phys_screen( this.x, this.y, ref x_res, ref y_res );

			SolidBrush sb = new SolidBrush(c);

			// The comparisons are strict, so points exactly on the display's border are skipped
			// too.
			if( x_res > d.getX() && x_res < d.getX()+d.getWidth() && y_res > d.getY() && y_res < d.getY()+d.getHeight() )
				if( symbol == 1)
					g.FillEllipse( sb, x_res - zond_width/2, y_res - zond_width/2, zond_width, zond_width  );
				else
					g.FillRectangle( sb, x_res - zond_width/2, y_res - zond_width/2, zond_width, zond_width  );
			sb.Dispose();
					
		}
	}

	public class Zonds
	{
		ArrayList zonds = new ArrayList(); // список объектов Zond	

		/// <summary>
		/// Each line needs at least two numbers separated by a space, and any further fields are
		/// ignored. A line with no space throws and stops the read, but the points already added
		/// are kept.
		/// </summary>
		public Zonds( string path )
		{
			try
			{
				using (StreamReader sr = File.OpenText(path))
				{
					float f;
					float f2;	
					
					string s, s1, s2;
			
					while ((s = sr.ReadLine()) != null)
					{
						s = s.Trim();
						s1 = s.Substring(0, s.IndexOf(" "));
						s = s.Substring( s.IndexOf(" ") ).Trim();

						if( s.IndexOf(" ") != -1 )
							s2 = s.Substring(0, s.IndexOf(" "));
						else
							s2 = s.Trim();

						f = (float)Parser.Parse(s1);
						f2 = (float)Parser.Parse(s2);

						zonds.Add( new Zond(f, f2));
					}
				} // тут и close()

			}
			catch (Exception e)
			{
				// errors.txt in the working directory is overwritten with the exception text.
				string workDir = System.Environment.CurrentDirectory;
				string pathToError = workDir + "\\errors.txt";
				

				using (FileStream fs = File.Create(pathToError)) 
				{
					byte[] writeArr = new UTF8Encoding(true).GetBytes(e.ToString() + "Exception during reading sources");
					
					fs.Write(writeArr, 0, writeArr.Length);
				}

			}

		}


		public void drawZonds( Graphics g, Display d, PhisArea a, int zond_width, int symbol, Color c )
		{
			
			// The enumerator advances once per counted step, so each stored Zond is drawn once.
			IEnumerator en = zonds.GetEnumerator();
			for( int i=0; i< zonds.Count; i++)
			{
				en.MoveNext();
				((Zond)en.Current).drawZond(g, d, a, zond_width, symbol, c);
			}
		}

	}
}
