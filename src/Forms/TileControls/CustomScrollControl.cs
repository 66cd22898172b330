using System.Drawing;
using System.Windows.Forms;

namespace Genesis.Forms.TileControls
{
    /// <summary>
    /// A control that scrolls its own content: it keeps the scroll position and the size of the
    /// scrollable area, and the derived control moves and paints its content by them.
    /// </summary>
    internal class CustomScrollControl : Control
    {
        private Point _customScrollPosition;
        private Size _customScrollArea;

        /// <summary>
        /// The offset of the content from the view's corner.
        /// </summary>
        public Point CustomScrollPosition
        {
            get { return _customScrollPosition; }
            set
            {
                if (value != _customScrollPosition)
                {
                    _customScrollPosition = value;
                    InvalidateScrollableArea();
                }
            }
        }

        public Size CustomScrollArea
        {
            get { return _customScrollArea; }
            set { _customScrollArea = value; }
        }

        /// <summary>
        /// Called when the scroll position changes.
        /// </summary>
        protected virtual void InvalidateScrollableArea()
        {
            Invalidate();
        }
    }
}
