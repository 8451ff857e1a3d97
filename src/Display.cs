namespace visual
{
    /// <summary>
    /// Screen rectangle in pixels for the mapped area; the origin is its top-left corner.
    /// </summary>
    public class Display
    {
        int x;
        int y;
        int width;
        int height;

        public Display(int x, int y, int width, int height)
        {
            this.x = x; this.y = y; this.width = width; this.height = height;
        }
        public int getX() { return x; }
        public int getY() { return y; }
        public int getWidth() { return width; }
        public int getHeight() { return height; }
    }
}
