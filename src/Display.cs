/*
 * Stores a rectangle as its x and y position, width and height.
 */
namespace visual
{
    public partial class Display
    {
        public Display(int x, int y, int width, int height)
        {
            this.xcord = x; this.ycord = y; this.width = width; this.height = height;
        }
    }
}
