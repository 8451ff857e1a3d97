/*
 * A drawing task that draws a field of line segments from two grids loaded with InputDataFile. One
 * grid gives the length and the other gives the direction in degrees. Each cell whose value is
 * above anis_min gets a segment centred on the cell's screen position, scaled so that anis_max
 * becomes vector_max pixels. Load must run before Paint, because Paint reads the grids Load
 * creates.
 */
using System;
using System.IO;
using System.Drawing;

namespace visual
{
	public class Vector: Task
	{
		string anis_path;
		string angle_path;
		Color vector_color = Color.Green;
		double anis_max;
		double anis_min;
		double vector_max;
		InputDataFile anis;
		InputDataFile angle;

		public void Paint(Graphics g, Display d, PhisArea a)
		{			

			// Both grids are walked with the size of anis, so angle must be at least as large.
			for(int i=0; i<anis.getStepsY(); i++)
			{
				for(int j=0; j<anis.getStepsX(); j++)
				{
					if( anis.getValueByIndexes(j,i) > this.anis_min )
					{
				
					int l;
					int m;
					
					// Cell steps use integer division. For example, width 100 with 3 columns gives
					// 33-pixel steps, so the last cells may not reach the display's edge.
					l = d.getX() + j*(d.getWidth()/anis.getStepsX());
					m = d.getY() + i*(d.getHeight()/anis.getStepsY());
				
					double anis_vel = 0;

					// For example, vector_max 20, anis_max 5 and a cell value of 2.5 give a
					// 10-pixel segment.
					anis_vel = this.vector_max * ( anis.getValueByIndexes( j, i ) / this.anis_max );
				
					double lx, ly, lxx;

					double lyy = 0;
					double ang = this.angle.getValueByIndexes( j, i );

					ang = Math.PI * ang / 180; // из градусов в радианы

					// Screen y grows downward, so a positive angle turns clockwise on screen.
					lxx = Math.Cos( ang )*anis_vel;
					lyy = Math.Sin( ang )*anis_vel;

					// Half the segment lies on each side of (l, m), so the segment is centred on
					// the cell.
					lx = l - lxx/2;
					ly = m - lyy/2;

					lxx = l + lxx/2;
					lyy = m + lyy/2;
					
					g.DrawLine( new Pen(new SolidBrush( vector_color )), (float)lx, (float)ly, (float)lxx, (float)lyy );
					}


				}

			}

		}

		/// <summary>
		/// Reads pairs of a label line, which is thrown away, and a value line. The values come in
		/// this order: magnitude file path, angle file path, anis_max, anis_min, vector_max, then
		/// an "r g b" color.
		/// </summary>
		public void Load( StreamReader sr )
		{
			string s = sr.ReadLine();
			this.anis_path = sr.ReadLine().Trim();
			s = sr.ReadLine();
			this.angle_path = sr.ReadLine().Trim();
			s = sr.ReadLine();
			s = sr.ReadLine().Trim();
			this.anis_max = Parser.Parse(s);
			s = sr.ReadLine().Trim();
			s = sr.ReadLine().Trim();
			this.anis_min = Parser.Parse(s);
			s = sr.ReadLine().Trim();
			s = sr.ReadLine().Trim();

			this.vector_max = Parser.Parse(s);
			s = sr.ReadLine().Trim();
			s = sr.ReadLine().Trim();
			
			string r = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string g = s.Substring(0, s.IndexOf(" ")).Trim();
			s = s.Substring( s.IndexOf(" ") ).Trim();
			string b = s;
			
			vector_color = Color.FromArgb(int.Parse(r),int.Parse(g),int.Parse(b));

			s = sr.ReadLine();

			// загружаем входные данные
			this.anis = new InputDataFile(0,0);
			// openFile returns a new object, so the 0 by 0 instance is only used to call it.
			this.anis = this.anis.openFile( anis_path );
			this.angle = new InputDataFile(0,0);
			this.angle = this.angle.openFile( angle_path );
		}


	}
}
