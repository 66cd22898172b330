/*
 * Places systems in 16-by-16 clusters laid out four per row, starting with four clusters. Each
 * attempt picks a random cluster and a point inside its margin. After 50 rejected attempts it adds
 * a cluster, which lowers both the margin and the required distance. _clusterCount persists
 * between calls, so later placements use the grown count.
 */
using System.Collections.Generic;
using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
    class ClusterPlacementStrategy : PlacementStrategy
    {
        const int MaxTries = 50;

        const int XMargin = 2;
        const int YMargin = 1;
        const int ClusterSize = 16;
        const int ClusterMargin = 4;

        int _clusterCount;
        const int MaxClusterCount = 12;

        internal ClusterPlacementStrategy(List<SolarSystem> quadrantSystems, QuadTree quadTree, int minDist)
            : base(quadrantSystems, quadTree, minDist)
        {
            _clusterCount = 4;
        }

        public override bool TryGetNext(out int x, out int y)
        {
            bool isProblem;
            do
            {
                // With 4 clusters the required distance is (12 - 4) / 2 = 4; it drops as clusters
                // are added but never goes below _minDist.
                int minClusterDist = (MaxClusterCount - _clusterCount) / 2;
                if (_minDist > minClusterDist)
                {
                    minClusterDist = _minDist;
                }

                int count = 0;
                // With 4 clusters the margin is 4 + 8 / 4 = 6, so offsets inside a cluster run
                // from 6 to 9.
                int clusterMargin = ClusterMargin + ((MaxClusterCount - _clusterCount) / 4);
                do
                {
                    int clusterNum = _rand.Next(_clusterCount);

                    // Clusters fill rows of four: cluster 5 is row 1, column 1, so its x falls in
                    // 24..27 and its y in 23..26 at the initial margin.
                    int y1 = clusterNum / 4;
                    int x1 = (clusterNum - (y1 * 4));

                    y = (_rand.Next(ClusterSize - (clusterMargin * 2)) + clusterMargin) + (y1 * ClusterSize) + YMargin;
                    x = (_rand.Next(ClusterSize - (clusterMargin * 2)) + clusterMargin) + (x1 * ClusterSize) + XMargin;
                    count++;
                    isProblem = IsTooClose(x, y, minClusterDist);
                } while (isProblem && count < MaxTries);

                if (isProblem)
                {
                    _clusterCount++;
                }
            } while (isProblem && _clusterCount <= MaxClusterCount);

            return !isProblem;
        }
    }
}
