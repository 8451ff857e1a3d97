/*
 * Holds a curve as two parallel lists of integer coordinates and draws it as joined line segments.
 * formDouble parses one x and one y string into a point and appends it to both lists, keeping them
 * the same length. drawCurve builds a Mapper from the PhisArea and Display, maps each point and
 * the next one to screen pixels, and skips any segment whose start lies too close to the display's
 * edge. The remaining segments are drawn with a pen as wide as the symbol size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace visual
{
	public partial class Curve
	{
		ArrayList x_values = new ArrayList();
        ArrayList y_values = new ArrayList();

		/// <summary>
		/// Each constructed curve holds exactly one point, taken from x and y.
		/// </summary>
		public Curve( string x, string y )
		{
			this.formDouble( x, y );	
		}
		public void drawCurve( int symbol, Graphics g, Display d, PhisArea a,
		    int size_of_symmap, Color c )
		{
			try
			{
				IEnumerator first = x_values.GetEnumerator(),
                second = y_values.GetEnumerator();
				Mapper m = new Mapper(a.getXMin(), a.getXMax(), a.getYMin(), a.getYMax(), d);

				// The loop stops at Count-1 because each step also reads point i+1, so zero or one
				// point draws nothing.
				for( int i=0; i < x_values.Count-1; i++)
				{
					int x = 0, y = 0;
					// Both enumerators advance once per step, so Current is always point i,
					// matching the indexed point i+1 below.
					first.MoveNext();
					second.MoveNext();
					m.phys_screen( (int)first.Current, (int)second.Current, ref x, ref y );			
				
					int x2 = 0, y2 = 0;
					m.phys_screen(
						(int)x_values[i+1],
						(int)y_values[i+1],
						ref x2, ref y2
						);
				
				int brd = 0;

					// The start point must lie more than size_of_symmap inside the left, right,
					// top and bottom edges, or the segment is skipped. For example, with display x
					// 10, width 100 and size 5, x must lie strictly between 15 and 105.
					if ( x > d.get_x() )
						brd = d.get_x();
					else
						continue;
					if ( x + size_of_symmap < d.get_x() + d.get_width() )
						brd += size_of_symmap;
					else
						continue;
					if ( x - size_of_symmap > d.get_x() )
						brd += size_of_symmap;
					else
						continue;
					if ( y < d.get_y() + d.get_height() )
						brd += d.get_x();
					else
						continue;
					if ( y + size_of_symmap < d.get_y() + d.get_height() )
						brd += size_of_symmap;
					else
						continue;
					if ( y - size_of_symmap > d.get_y() )
						brd += size_of_symmap;
					else
						continue;

					// Both ends must also be positive and must not pass the display's right or
					// bottom edge.
					if( x2 <= d.get_width() + d.get_x() && y2 <= d.get_height() + d.get_y() && x2 > 0 && y2 > 0 && 
						x <= d.get_width() + d.get_x() && y <= d.get_height() + d.get_y() && x > 0 && y > 0)
				    {
				    
				    Pen p;
				    
				    // With an empty color, each segment gets its own color from its index. For
				    // example, i=3 gives RGB(3, 9, 12).
				    if( c.IsEmpty )
				    	p = new Pen( 
				    		new SolidBrush( 
				    		Color.FromArgb( i%256, (i*i)%256, (i*(i+1))%256 ) 
				    		), size_of_symmap );
				    else
				    	p = new Pen( 
				    		new SolidBrush( c ), size_of_symmap );
				    	
				    g.DrawLine( p, x, y, x2, y2);
				    }
				}
			}
			catch ( Exception de )
			{
				// Any exception ends drawing for the whole curve and shows its stack trace.
				MessageBox.Show( de.StackTrace );
			}
		}

		/// <summary>
		/// Each string is read up to its first ')'. The text before it is parsed with Parser.Parse,
		/// then truncated toward zero to an int before it is stored.
		/// </summary>
		public void formDouble( string x, string y )
		{
			x.Trim();
			y.Trim();

			double x1, y1;
			x1 = y1 = 0;
			int i;
			string buf = "";

			i = 0;
			while( i < x.Length )
			{
				if( x[i] == ')' )
					break;
				buf += x[i];
				i++;
			}

			x1 = (int)Parser.Parse(buf);
			buf = "";
			i = 0;
			while( i < y.Length )
			{
				if( y[i] == ')' )
					break;
				buf += y[i];
				i++;
			}

			y1 = (int)Parser.Parse(buf);
			buf = "";

			x_values.Add((int)x1);
			y_values.Add((int)y1);
		}
	}
}
