/*
 * Places systems only on a lattice of every fifth map coordinate. It draws up to 50 random lattice
 * points and returns false if IsTooClose rejects all of them.
 */
using System.Collections.Generic;
using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
    class GridPlacementStrategy : PlacementStrategy
    {
        const int MaxTries = 50;
        const int GridSize = 5;
        internal GridPlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
            : base(quadrantSystems, quadTree, minDist)
        {
        }

        public override bool TryGetNext(out int x, out int y)
        {
            int maxX = QuadrantMap.Width / GridSize;
            int maxY = QuadrantMap.Height / GridSize;
            bool isProblem;
            int count = 0;
            do
            {
                // maxX = 67 / 5 = 13 and maxY = 49 / 5 = 9, so x is one of 0, 5, ..., 65 and y one
                // of 0, 5, ..., 45.
                x = _rand.Next(maxX + 1) * GridSize;
                y = _rand.Next(maxY + 1) * GridSize;
                count++;
                isProblem = IsTooClose(x, y);
            } while (isProblem && count < MaxTries);

            return !isProblem;
        }
    }
}
