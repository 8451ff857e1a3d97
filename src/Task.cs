/*
 * Supplies empty, non-virtual Paint and Load methods that Contour and Dots build on.
 */
using System.Drawing;
using System.IO;

namespace visual
{
    public class Task
    {
        public void Paint(Graphics g, Display d, PhisArea a)
        {
        }
        public void Load(ref StreamReader sr)
        {
        }
    }
}
