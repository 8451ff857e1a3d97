/*
 * Holds a polyline in physical coordinates and draws it on a display. alignAlongBorder rebuilds
 * the point list so that segments crossing a border line of the area get their crossing points
 * inserted, and it updates length to match. drawCurve then maps each segment to screen coordinates
 * and draws only the segments whose two ends both fall inside the display. Points are filled in
 * through setPoint after the length constructor, which is the constructor that creates the list.
 */
using System.Drawing;
using System.Collections;

namespace visual
{
    public partial class Curve
    {
        int length;
        ArrayList points;
        private class Point
        {
            public float x;
            public float y;
            public Point(float x, float y)
            {
                this.x = x;
                this.y = y;
            }
        };
        public Curve(int length)
        {
            this.length = length;

            // length only sets the initial capacity; the list starts empty and grows through
            // setPoint.
            points = new ArrayList(length);
        }
        public Curve() { }
        public void setPoint(float x, float y, int i)
        {
            // ArrayList.Insert needs i to be between 0 and the current count, so points are set as
            // 0, 1, 2 and so on. Inserting at an existing index shifts the later points along.
            points.Insert(i, new Point(x, y));
        }
        /// <summary>
        /// Tests each pair of consecutive points against the four lines x = x_min, x = x_max, y =
        /// y_min and y = y_max. A product of the two endpoint offsets below zero means the ends lie
        /// strictly on opposite sides, so an endpoint exactly on a line is not a crossing.
        /// </summary>
        public void alignAlongBorder(PhisArea a)
        {
            Point p1;
            Point p2;

            float x1; float y1; float x2; float y2;

            float x_new = 0;
            float y_new = 0;

            float x_new2 = 0;
            float y_new2 = 0;

            float x_min = (float)a.getXMin();
            float y_min = (float)a.getYMin();
            float x_max = (float)a.getXMax();
            float y_max = (float)a.getYMax();

            bool pushed = false;

            ArrayList points_new = new ArrayList();

            for (int i = 0; i < points.Count - 1; i++)
            {
                p1 = (Point)points[i];
                p2 = (Point)points[i + 1];

                x1 = p1.x; y1 = p1.y;
                x2 = p2.x; y2 = p2.y;

                // Only a count of 1 or 2 inserts points, so a segment crossing three or four lines
                // is copied unchanged.
                int how_many_found = 0;
                if ((y1 - y_min) * (y2 - y_min) < 0) how_many_found++;
                if ((y1 - y_max) * (y2 - y_max) < 0)    how_many_found++;
                if ((x1 - x_min) * (x2 - x_min) < 0)    how_many_found++;
                if ((x1 - x_max) * (x2 - x_max) < 0)    how_many_found++;
                
                // The order is p1, then any crossing points, then p2. Since p2 is added again as
                // the next segment's p1, interior points appear twice in the result.
                points_new.Add(p1);

                if (how_many_found == 1)
                {
                    if ((y1 - y_min) * (y2 - y_min) < 0)
                    {
                        // A strict crossing means y1 and y2 differ, so this never divides by zero.
                        // For example, (0,0) to (4,2) with y_min = 1 gives x = 4 + (-4/2)*1 = 2.
                        x_new = x2 + (x1 - x2) / (y2 - y1) * (y2 - y_min);
                        y_new = y_min;
                        pushed = true;
                    }
                    if ((y1 - y_max) * (y2 - y_max) < 0)
                    {
                        x_new = x2 + (x1 - x2) / (y2 - y1) * (y2 - y_max);
                        y_new = y_max;
                        pushed = true;
                    }
                    if ((x1 - x_min) * (x2 - x_min) < 0)
                    {
                        x_new = x_min;
                        // For example, (0,0) to (4,2) with x_min = 1 gives y = 0 + (2/4)*1 = 0.5.
                        y_new = y1 + (y2 - y1) / (x2 - x1) * (x_min - x1);
                        pushed = true;
                    }
                    if ((x1 - x_max) * (x2 - x_max) < 0)
                    {
                        x_new = x_max;
                        y_new = y1 + (y2 - y1) / (x2 - x1) * (x_max - x1);
                        pushed = true;
                    }

                    if (pushed)
                    {
                        points_new.Add(new Point(x_new, y_new));
                        pushed = false;
                    }
                }
                if (how_many_found == 2)
                {
                    // The first crossing, checked in the order y_min, y_max, x_min, x_max, fills
                    // x_new and y_new; the second fills x_new2 and y_new2. They are inserted in
                    // that check order, not by distance from p1.
                    int how_many_found2 = 0;

                    if ((y1 - y_min) * (y2 - y_min) < 0 && how_many_found2 == 0)
                    {
                        x_new = x2 + (x1 - x2) / (y2 - y1) * (y2 - y_min);
                        y_new = y_min;
                        pushed = true; how_many_found2++;
                    }

                    if ((y1 - y_max) * (y2 - y_max) < 0)
                        if (how_many_found2 == 0)
                        {
                            x_new = x2 + (x1 - x2) / (y2 - y1) * (y2 - y_max);
                            y_new = y_max;
                            pushed = true;
                            how_many_found2++;
                        }
                        else
                            if (how_many_found2 == 1)
                            {
                                x_new2 = x2 + (x1 - x2) / (y2 - y1) * (y2 - y_max);
                                y_new2 = y_max;
                                pushed = true;
                                how_many_found2++;
                            }

                    if ((x1 - x_min) * (x2 - x_min) < 0)
                        if (how_many_found2 == 0)
                        {
                            x_new = x_min;
                            y_new = y1 + (y2 - y1) / (x2 - x1) * (x_min - x1);
                            pushed = true;
                            how_many_found2++;
                        }
                        else
                            if (how_many_found2 == 1)
                            {
                                x_new2 = x_min;
                                y_new2 = y1 + (y2 - y1) / (x2 - x1) * (x_min - x1);
                                pushed = true;
                                how_many_found2++;
                            }

                    if ((x1 - x_max) * (x2 - x_max) < 0)
                        if (how_many_found2 == 0)
                        {
                            x_new = x_max;
                            y_new = y1 + (y2 - y1) / (x2 - x1) * (x_max - x1);
                            pushed = true;
                            how_many_found2++;
                        }
                        else
                            if (how_many_found2 == 1)
                            {
                                x_new2 = x_max;
                                y_new2 = y1 + (y2 - y1) / (x2 - x1) * (x_max - x1);
                                pushed = true;
                                how_many_found2++;
                            }

                    // Each true test above adds one to how_many_found2, so two crossed lines
                    // always reach 2 here.
                    if (how_many_found2 == 2)
                    {
                        points_new.Add(new Point(x_new, y_new));

                        points_new.Add(new Point(x_new2, y_new2));

                        pushed = false;
                    }
                }
                points_new.Add(p2);
            }
            // length is reset here because drawCurve uses it as the point count.
            points = points_new;
            length = points_new.Count;
        }
        public void drawCurve(Graphics g, Display d, PhisArea phisArea, int curve_width, Color c)
        {
            int x1_instrum = 0, y1_instrum = 0, x2_instrum = 0, y2_instrum = 0;

            float x1; float x2; float y1; float y2;

            int n = length;

            int i = 0;
            while (i < n - 1)
            {
                Point p1 = (Point)points[i];
                x1 = p1.x; y1 = p1.y;
                p1 = (Point)points[i + 1];
                x2 = p1.x; y2 = p1.y;

                // A Mapper built from the area bounds and the display turns each endpoint into
                // integer screen coordinates through phys_screen.
                Mapper map = new Mapper(phisArea.getXMin(), phisArea.getXMax(), phisArea.getYMin(), phisArea.getYMax(), d);
                map.phys_screen(x1, y1, ref x1_instrum, ref y1_instrum);
                map.phys_screen(x2, y2, ref x2_instrum, ref y2_instrum);                 

                // A segment is drawn only if both mapped ends lie inside the display rectangle,
                // edges included. Otherwise the whole segment is skipped, not clipped.
                if
                (
                    x1_instrum >= d.getX() && x1_instrum <= d.getX() + d.getWidth() && y1_instrum >= d.getY() && y1_instrum <= d.getY() + d.getHeight() &&
                    x2_instrum >= d.getX() && x2_instrum <= d.getX() + d.getWidth() && y2_instrum >= d.getY() && y2_instrum <= d.getY() + d.getHeight()
                )
                {
                    Pen p = new Pen(c);
                    p.Width = curve_width;
                    g.DrawLine(p, x1_instrum, y1_instrum, x2_instrum, y2_instrum);
                    p.Dispose();
                }

                i++;
            }
        }
    }
}
