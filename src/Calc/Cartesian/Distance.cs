using System;

namespace Genesis.Calc.Cartesian
{
    /// <summary>
    /// Distance calculations in cartesian space.
    /// </summary>
    public static class Distance
    {
        /// <summary>
        /// The squared distance from the point (px, py) to the segment from (x1, y1) to (x2, y2).
        /// </summary>
        public static double DistanceSquaredSegment(double x1, double y1, double x2, double y2, double px, double py)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double lengthSquared = dx * dx + dy * dy;

            // The point's projection on the segment, as a fraction of its length from (x1, y1).
            double t = 0;
            if (lengthSquared > 0)
            {
                t = Math.Max(0, Math.Min(1, ((px - x1) * dx + (py - y1) * dy) / lengthSquared));
            }

            double ex = x1 + t * dx - px;
            double ey = y1 + t * dy - py;
            return ex * ex + ey * ey;
        }
    }
}
