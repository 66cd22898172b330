/*
 * Places systems anywhere on the quadrant map. It tries up to 100 random points at the current
 * spacing; if all fail, it lowers the spacing by one and retries until the spacing reaches
 * _minDist.
 */
using System.Collections.Generic;
using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
    class DiffusePlacementStrategy : PlacementStrategy
    {
        const int MaxTries = 100;

        /// <summary>
        /// Starts at 15 and only decreases, and the lowered value stays in effect for every later
        /// call.
        /// </summary>
        int _dist = 15;
        internal DiffusePlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
            : base(quadrantSystems, quadTree, minDist)
        {
        }

        public override bool TryGetNext(out int x, out int y)
        {
            bool isProblem;
            do
            {
                int count = 0;
                do
                {
                    x = _rand.Next(QuadrantMap.Width);
                    y = _rand.Next(QuadrantMap.Height);
                    count++;
                    isProblem = IsTooClose(x, y, _dist);
                } while (isProblem && count < MaxTries);

                if (isProblem)
                {
                    _dist--;
                }
            } while (isProblem && _dist > _minDist);

            return !isProblem;
        }
    }
}
