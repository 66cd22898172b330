/*
 * Event data that carries one Point, exposed read-only as HexPoint.
 */
using System;
using System.Drawing;


namespace Genesis.Forms
{
	internal class SystemClickEventArgs : EventArgs
	{
		private Point _hexPoint;
		public SystemClickEventArgs(Point hexPoint)
		{ _hexPoint = hexPoint; }

		public Point HexPoint
		{
			get { return _hexPoint; }
		}
	}
}
