using System;
using System.Drawing;

namespace Genesis.Forms
{
    /// <summary>
    /// Defines an event that provides the quadrant point of an event.
    /// </summary>
    internal class QuadrantClickEventArgs : EventArgs
    {
        private Point _quadrantPoint;

        /// <summary>
        /// Creates a new instance with a quadrant point.
        /// </summary>
        /// <param name="quadrantPoint"></param>
        public QuadrantClickEventArgs(Point quadrantPoint)
        {
            // The point is stored as given; Point is a value type, so later changes to the
            // caller's copy do not reach it.
            _quadrantPoint = quadrantPoint;
        }

        /// <summary>
        /// Gets the quadrant point.
        /// </summary>
        public Point QuadrantPoint { get { return _quadrantPoint; } }
    }
}
