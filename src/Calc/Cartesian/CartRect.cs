using System.Drawing;

namespace Genesis.Calc.Cartesian
{
	/// <summary>
	/// Defines a rectangle handled the way the cartesian space works -
	/// Left = Min X, Bottom = Min Y, Width = Max X Abs, Height = Max Y Abs
	/// </summary>
	public struct CartRect
	{
		/// <summary>
		/// Right and top are cached at construction; the struct is read-only, so they cannot drift
		/// from left plus width and bottom plus height.
		/// </summary>
		private int _left;
		private int _bottom;
		private int _width;
		private int _height;
		private int _right;
		private int _top;

		/// <summary>
		/// Construct a CartRect.
		/// </summary>
		/// <param name="left">Lowest X</param>
		/// <param name="bottom">Lowest Y</param>
		/// <param name="width">(Highest X Abs) - Left</param>
		/// <param name="height">(Highest Y Abs) - Bottom</param>
		public CartRect(int left, int bottom, int width, int height)
		{
			_left = left;
			_bottom = bottom;
			_width = width;
			_height = height;
			_right = _left + _width;
			_top = _bottom + _height;
		}

		/// <summary>
		/// Half-open: left and bottom are inside, right and top are not. A rect at (0,0) with width
		/// 10 holds x from 0 to 9.
		/// </summary>
		public bool Contains(int x, int y)
		{
			return x >= _left && y >= _bottom && x < _right && y < _top;
		}

		public bool Contains(Point pnt)
		{
			return pnt.X >= _left && pnt.Y >= _bottom && pnt.X < _right && pnt.Y < _top;
		}

		/// <summary>
		/// Tests overlap, and counts touching at this rect's right or top edge as overlap.
		/// </summary>
		public bool IntersectsWith(CartRect rect)
		{
			return
				_right >= rect._left &&
				_left < rect._right &&
				_top >= rect._bottom &&
				_bottom < rect._top;
		}

		/// <summary>
		/// Gets a value indicating if the whole rect is inside of the circle
		/// </summary>
		/// <param name="circleX"></param>
		/// <param name="circleY"></param>
		/// <param name="radiusSquared"></param>
		/// <returns></returns>
		public bool IsInside(int circleX, int circleY, int radiusSquared)
		{
			int dx = circleX - _left;
			int dy = circleY - _bottom;
			if (dx*dx + dy*dy > radiusSquared) return false;

			dx = circleX - _left;
			dy = circleY - _top;
			if (dx*dx + dy*dy > radiusSquared) return false;

			dx = circleX - _right;
			dy = circleY - _top;
			if (dx*dx + dy*dy > radiusSquared) return false;

			dx = circleX - _right;
			dy = circleY - _bottom;
			if (dx*dx + dy*dy > radiusSquared) return false;

			return true;
		}

		/// <summary>
		/// Returns 0 when the segment touches or crosses the rect, otherwise the smallest squared
		/// corner-to-segment distance, truncated to int.
		/// </summary>
		public int DistanceSquaredFromLineSegment(int x1, int y1, int x2, int y2)
		{
			// Brute force instead of optimization - simpler
			if (Contains(x1, y1) || Contains(x2, y2))
				return 0;

			double dx = x2 - x1;
			double dy = y2 - y1;

			// For this line, get the minimum distance squared to each of the rect's
			// four sides, or if it intersects any side.
			double t;
			double sp;

			double left = _left;
			double right = _right;
			double top = _top;
			double bottom = _bottom;

			double px1 = x1; double py1 = y1;
			double px2 = x2; double py2 = y2;

			// Horizontal segments skip the top and bottom tests; their crossings are caught by the
			// side tests or the endpoint checks.
			if (dy != 0)
			{
				t = (top - py1) / dy;
				if (t >= 0 && t <= 1)
				{
					sp = px1 + t * dx;
					if (sp >= left && sp < right)
						return 0;
				}
				t = (bottom - py1) / dy;
				if (t >= 0 && t <= 1)
				{
					sp = px1 + t * dx;
					if (sp >= left && sp < right)
						return 0;
				}
			}

			if (dx != 0)
			{
				t = (left - px1) / dx;
				if (t >= 0 && t <= 1)
				{
					sp = py1 + t * dy;
					// Side tests accept the top edge inclusively, unlike Contains and the
					// top/bottom tests.
					if (sp >= bottom && sp <= top)
						return 0;
				}
				t = (right - px1) / dx;
				if (t >= 0 && t <= 1)
				{
					sp = py1 + t * dy;
					if (sp >= bottom && sp <= top)
						return 0;
				}
			}

			// Now find out the minimum to all corners
			double min;
			double dist;
			min = Distance.DistanceSquaredSegment(px1, py1, px2, py2, left, bottom);
			dist = Distance.DistanceSquaredSegment(px1, py1, px2, py2, left, top);
			if (dist < min) min = dist;
			dist = Distance.DistanceSquaredSegment(px1, py1, px2, py2, right, top);
			if (dist < min) min = dist;
			dist = Distance.DistanceSquaredSegment(px1, py1, px2, py2, right, bottom);
			if (dist < min) min = dist;

			return (int)min;
		}

		public int Left
		{
			get
			{
				return _left;
			}
		}

		public int Right
		{
			get
			{
				return _right;
			}
		}

		public int Bottom
		{
			get
			{
				return _bottom;
			}
		}

		public int Top
		{
			get
			{
				return _top;
			}
		}

		public int Width
		{
			get
			{
				return _width;
			}
		}

		public int Height
		{
			get
			{
				return _height;
			}
		}
	}
}
