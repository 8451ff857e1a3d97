/*
 * Loads a color scale from a file and picks colors for values. A ".lvl" file gives each level its
 * own value and color. Any other file gives a range, from its first line or from begin/end when
 * be_exist is true, followed by "R G B" lines whose values are spread evenly over that range. Each
 * reader counts the lines first, then reopens the file to fill the arrays. getColor maps a value
 * to the color of its interval, and OnPaint draws a legend.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace visual
{
	public class Palette
	{
		public Color[] colors;
		public double[] values;
		int quantity = 0;

		public Palette( string path, double begin, double end, bool be_exist )
		{
			try
			{
				using (StreamReader sr = File.OpenText(path))
				{
					// The type is the file name's extension; a name without one has none.
					string type = Path.GetExtension(path);

					// The extension is compared exactly, so ".LVL" takes the other branch.
					if( type == ".lvl" )
					{
						string s = "";

						while ((s = sr.ReadLine()) != null) {quantity++;}
						// The two header lines are not levels, so the array size is the line count
						// minus two.
						quantity = quantity - 2;

						colors = new Color[quantity];
						values = new double[quantity];

						// The file is closed and opened again, because counting used up the first
						// reader.
						sr.Close();

						StreamReader sr2 = File.OpenText(path);

						string s2 = sr2.ReadLine();
						s2 = sr2.ReadLine();
						int i = 0;

						while ((s2 = sr2.ReadLine()) != null)
						{
							s2 = s2.Trim();
							// Quotes are removed before splitting, so quoted fields parse as plain
							// text.
							s2 = s2.Replace("\"", "");

							string val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();

							// Field 1 is the level's value. Fields 2 to 5 are read and thrown
							// away.
							values[i] = Double.Parse(val);

							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();
							
							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();

							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();

							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();

							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();
							// Fields 6, 7 and 8 hold red, green and blue, each with its first
							// character dropped. Each field is cut at the next space, so a line
							// must go on after the blue field.
							val = val.Substring(1,val.Length-1);

							int r = int.Parse( val );
							
							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();
							val = val.Substring(1,val.Length-1);

							int g = int.Parse( val );

							val = s2.Substring(0, s2.IndexOf(" "));
							s2 = s2.Substring( s2.IndexOf(" ") );
							s2 = s2.Trim();
							val = val.Substring(1,val.Length-1);

							int b = int.Parse( val );


							colors[i] = Color.FromArgb( r, g, b );

							i++;
						}
						sr2.Close();

					}
					else
					{

					string s = "";

					while ((s = sr.ReadLine()) != null) {quantity++;}
					// The first line is a header, not a color, so it is left out of the count.
					quantity--;

					colors = new Color[quantity];
					values = new double[quantity];

					sr.Close();

					StreamReader sr2 = File.OpenText(path);

					string s2 = sr2.ReadLine();

					double begin_ = 0, end_ = 0;
					
					string start, finish, l_color;
					
					// A '.' in the range is changed to the current culture's decimal separator
					// before parsing.
					string sep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
					
					if( !be_exist )
					{
						start = s2.Substring(0, s2.IndexOf(" "));
						s2 = s2.Substring( s2.IndexOf(" ") ).Trim();
						finish = s2;

						start = start.Replace( ".", sep );
						finish = finish.Replace( ".", sep );
					
						begin_ = Double.Parse(start);
						end_ = Double.Parse(finish);

					}
					else
					{
						begin_ = begin;
						end_ = end;
					}

					int i = 0;

					while ((s2 = sr2.ReadLine()) != null)
					{
						s2 = s2.Trim();
						// Values are spaced evenly and the end itself never appears. For example,
						// begin 0, end 100 and 4 colors give 0, 25, 50 and 75.
						values[i] = begin_ + i * ((end_-begin_)/quantity);

						l_color = s2.Substring(0, s2.IndexOf(" "));
						s2 = s2.Substring( s2.IndexOf(" ") );
						s2 = s2.Trim();
						int iR = int.Parse( l_color );


						l_color = s2.Substring(0, s2.IndexOf(" "));
						s2 = s2.Substring( s2.IndexOf(" ") );
						s2 = s2.Trim();
						int iG = int.Parse( l_color );

						// Blue is the rest of the line after the second space.
						l_color = s2;
						int iB = int.Parse( l_color );

						colors[i] = Color.FromArgb( iR, iG, iB );

						i++;
					}
					sr2.Close();

					}
				}
			}
						
			catch (Exception pe)
			{
				// On any read failure, errors.txt in the working directory is overwritten with the
				// exception text. The palette keeps only what was read before the failure.
				string workDir = System.Environment.CurrentDirectory;
				string pathToError = workDir + "\\errors.txt";
				

				using (FileStream fs = File.Create(pathToError)) 
				{
					byte[] writeArr = new UTF8Encoding(true).GetBytes(pe.ToString() + "Exception during reading palette");
					
					fs.Write(writeArr, 0, writeArr.Length);
				}

			}
			
		}
		/// <summary>
		/// A value below the first level gives the first color, and one at or above the last level
		/// gives the last color. Otherwise a linear scan finds s with values[s] &lt;= f &lt;
		/// values[s+1]. For example, levels 0, 25, 50 and 75 with f=30 give colors[1]. This relies
		/// on values rising in order.
		/// </summary>
		public Color getColor( double f )
		{
			bool found = false;
			int s = 0;

			if( f < values[0] ) return colors[0];
			else if ( f >= values[quantity-1] ) return colors[quantity-1];
			else {

			while( !found && s != quantity )
			{
				if( f >= values[s] && f < values[s+1] )
				{
					found = true;
					return colors[s];
				}
				s++;
			}

			}

			return colors[0];
		}
		/// <summary>
		/// Draws a 20 by 12 swatch for each level, stacked downward from (x, y). Beside each swatch
		/// it writes the level's value cut to four characters, in the first color. For example,
		/// 12345 shows as 1234.
		/// </summary>
		public void OnPaint( Graphics g, int x, int y )
		{
			int f;
			for( int i=0; i<quantity; i++)
			{
				g.FillRectangle(new SolidBrush(colors[i]), x, y+12*i, 20, 12);
				
				f = values[i].ToString().Length;
				if( f > 4 ) f = 4;

				g.DrawString(values[i].ToString().Substring(0, f ), new Font("Helvetica", 8, FontStyle.Italic), new SolidBrush(colors[0]), x+22, y+i*12);

			}
		}
	}
}
