/*
 * Places systems along four spiral arms around a point near the middle of the map. It draws up to
 * 50 candidates, rejecting any that IsTooClose flags or that fall outside the quadrant map.
 */
using System;
using System.Collections.Generic;
using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
    class SpiralPlacementStrategy : PlacementStrategy
    {
        const int MaxTries = 50;
        internal SpiralPlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
            : base(quadrantSystems, quadTree, minDist)
        {
        }

        public override bool TryGetNext(out int x, out int y)
        {
            bool isProblem;
            int count = 0;
            do
            {
                // Squaring the draw pulls hyp toward 0, crowding systems near the centre. Next(4)
                // picks one of four arms 90 degrees apart, and adding 2π·hyp winds each arm one
                // full turn by the outer edge.
                double hyp = _rand.NextDouble();
                hyp = hyp * hyp;
                double rot = _rand.Next(4) * Math.PI * 0.5;
                rot = rot + ((hyp * 2.0) * Math.PI);
                double x1 = Math.Cos(rot) * hyp;
                double y1 = Math.Sin(rot) * hyp;

                // A radius of 1 maps to 34.3 units around (33, 24), so outer points can leave the
                // 67-by-49 map and fail the bounds check.
                x1 = x1 * 34.3;
                y1 = y1 * 34.3;

                x1 = x1 + 33.0;
                y1 = y1 + 24.0;

                x = (int)x1;
                y = (int)y1;
                count++;
                isProblem = IsTooClose(x, y) || x < 0 || y < 0 || x >= QuadrantMap.Width || y >= QuadrantMap.Height;
            } while (isProblem && count < MaxTries);

            return !isProblem;
        }
    }
}
