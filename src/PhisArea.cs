/*
 * Holds the physical rectangle, as x and y minimum and maximum, that Mapper maps onto the display.
 * The values are stored without checks.
 */
namespace visual
{
	public class PhisArea
	{
		double xmin;
		double xmax;
		double ymin;
		double ymax;
		
		public PhisArea(double xmin, double xmax, double ymin, double ymax)
		{
			this.xmax = xmax;
			this.xmin = xmin;
			this.ymax = ymax;
			this.ymin = ymin;
		}

		public double getXMin()
		{
			return xmin;
		}
		public double getXMax()
		{
			return xmax;
		}
		public double getYMin()
		{
			return ymin;
		}
		public double getYMax()
		{
			return ymax;
		}
	}
}
