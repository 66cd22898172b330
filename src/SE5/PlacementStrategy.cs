/*
 * Chooses positions for new systems in a quadrant while keeping them apart. Create maps a
 * PlacementType to a strategy, falling back to random placement. Each strategy implements
 * TryGetNext, and IsTooClose first asks the quad tree for nearby systems, then checks exact
 * squared distances against the minimum.
 */
using System;
using System.Collections.Generic;

using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
	internal abstract class PlacementStrategy
	{
		protected List<SolarSystem> _quadrantSystems;
		protected QuadTree _tree;
		protected int _minDist;

		protected PlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
		{
			_quadrantSystems = quadrantSystems;
			_tree = quadTree;
			_minDist = minDist;
		}

		public static PlacementStrategy Create(PlacementType ptype, int minDist, List<SolarSystem> quadrantSystems, QuadTree quadTree)
		{
			switch (ptype)
			{
				case PlacementType.Clusters:
					return new ClusterPlacementStrategy(quadrantSystems, quadTree, minDist);
				case PlacementType.Diffuse:
					return new DiffusePlacementStrategy(quadrantSystems, quadTree, minDist);
				case PlacementType.Spiral:
					return new SpiralPlacementStrategy(quadrantSystems, quadTree, minDist);
				case PlacementType.Grid:
					return new GridPlacementStrategy(quadrantSystems, quadTree, minDist);
				default:
					return new RandomPlacementStrategy(quadrantSystems, quadTree, minDist);
			}
		}

		protected Random _rand = new Random();

		protected bool IsTooClose(int x, int y)
		{
			return IsTooClose(x, y, _minDist);
		}

		protected bool IsTooClose(int x, int y, int dist)
		{
			// The query square is centred on the point with side 2*dist+1; with dist 3 at (10,10)
			// it spans 7 to 13 on each axis. A system at (13,10) has distSq 9, which is not below
			// 9, so it passes, while one at (12,12) has 8 and is too close.
			QuadTreeMemberCollection items = _tree.Find(new CartRect(x - dist, y - dist, dist * 2 + 1, dist * 2 + 1));

			// And make sure the new system isn't too close
			int minDistSquared = dist * dist;
			for (int i = 0; i < items.Count; i++)
			{
				int dx = items[i].X - x;
				int dy = items[i].Y - y;

				int distSq = (dx * dx + dy * dy);
				if (distSq < minDistSquared)	// Too close
					return true;
			}
			return false;
		}

		public abstract bool TryGetNext(out int x, out int y);
	}

	internal class RandomPlacementStrategy : PlacementStrategy
	{
		private const int MaxTries = 50;

		internal RandomPlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
			: base(quadrantSystems, quadTree, minDist)
		{
		}

		/// <summary>
		/// Tries up to 50 random spots; if all are too close it returns false with the last spot
		/// still in x and y.
		/// </summary>
		public override bool TryGetNext(out int x, out int y)
		{
			int tries = 0;
			bool isProblem;
			do
			{
				x = _rand.Next(QuadrantMap.Width);
				y = _rand.Next(QuadrantMap.Height);

				tries++;

				isProblem = IsTooClose(x, y);
			} while (isProblem && tries < MaxTries);

			return !isProblem;
		}
	}
}
