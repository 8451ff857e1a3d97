/*
 * Converts between physical coordinates in the rectangle rx1..rx2, ry1..ry2 and pixels inside a
 * Display. The y axis is flipped, so a larger physical y sits higher on screen.
 */
namespace visual
{
	public class Mapper
	{
		Display d;
		double rx1;
		double rx2;
		double ry1;
		double ry2;

		public void phys_screen( double x1, double y1,
			ref int x2, ref int y2)
		{
			// For example, with rx 0..10, display x 20 and width 100, x1=5 gives 20+5*100/10=70.
			x2 = (int)( d.getX() + (x1 - rx1)*d.getWidth() / (rx2 - rx1) );
			// For example, with ry 0..10, display y 0 and height 100, y1=10 maps to 0, the top.
			y2 = (int)( d.getY() + (ry2 - y1)*d.getHeight() / (ry2 - ry1) );
		}

		public void screen_phys( ref double x1, ref double y1,
			int x2, int y2)
		{
			double buf;
	
			buf = (x2 - d.getX());
			buf /= d.getWidth();
			buf *= (rx2 - rx1);
			x1 = rx1 + buf;
	
			y1 = ry1 + ((ry2 - ry1)/(double)d.getHeight()) * ( d.getHeight() + d.getY() - y2 );
		}

		public Mapper(double rx1, double rx2, double ry1, double ry2, Display d)
		{
			this.d = d;
			this.rx1 = rx1; 
			this.rx2 = rx2; 
			this.ry1 = ry1; 
			this.ry2 = ry2; 
		}
	}
}
