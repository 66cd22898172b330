using System;
using System.Drawing;


namespace Genesis.Forms
{
	/// <summary>
	/// The point is fixed at construction and exposed read-only as HexPoint.
	/// </summary>
	internal class SystemClickEventArgs : EventArgs
	{
		private Point _hp;
		public SystemClickEventArgs(Point hp)
		{ _hp = hp; }

		public Point HexPoint
		{
			get { return _hp; }
		}
	}
}
