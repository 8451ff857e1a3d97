/*
 * Stores the display's screen rectangle as origin, width and height. Setters replace one field or
 * all four. The getter pairs get_x/getX, get_y/getY, get_width/getWidth and get_height/getHeight
 * each return the same field.
 */
using System.Drawing;
using Microsoft.Win32;

namespace visual
{
	public partial class Display
	{
		/// <summary>
		/// The fields are public, so callers can also change them directly.
		/// </summary>
		public int xcord;
		public int ycord;
		public int  width;
		public int height;

		private SolidBrush brush = new SolidBrush(Color.Black);

		/// <summary>
		/// The values are not checked, so a zero or negative width or height is kept as given.
		/// </summary>
		public void change(int x, int y, int width, int height)
		{
			this.xcord = x;
			this.ycord = y;
			this.width = width;
			this.height = height;
		}

		public void change_x(int x)
		{
			this.xcord = x;
		}
		public void change_y(int y)
		{
			this.ycord = y;
		}
		public void change_width(int width)
		{
			this.width = width;
		}
		public void change_height(int height)
		{
			this.height = height;
		}

		public int get_x()
		{
			return this.xcord;
		}
		public int get_y()
		{
			return this.ycord;
		}
		public int get_width()
		{
			return this.width;
		}
		public int get_height()
		{
			return this.height;
		}

		public int  getX()
		{
			return this.xcord;
		}
		public int getY()
		{
			return this.ycord;
		}
		public int getWidth()
		{
			return this.width;
		}
		public int getHeight()
		{
			return this.height;
		}
	}
}
