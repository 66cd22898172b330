/*
 * Checks the generators and geometry behind building quadrants and systems. This covers
 * whole-quadrant randomizing against each quadrant type's rules, system rerolls against the Normal
 * Star System layout, hex spiral rings, name picking, weighted type draws, placement strategies,
 * the quadtree's searches, segment distance and Roman numerals. The quadrant and system checks run
 * on freshly loaded game data and compare results with the rules in that data rather than with
 * fixed values. Hex positions become unit-space centres through HexMath, and the helpers below
 * measure distances there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Genesis.Calc;
using Genesis.Calc.Cartesian;
using Genesis.SE5;
using Genesis.SE5.Data;
using Xunit;

namespace Genesis.Tests
{
    public class UniverseTests
    {
        [Theory]
        [InlineData("Scattered")]
        [InlineData("Clusters")]
        [InlineData("Spiral")]
        [InlineData("Diffuse")]
        [InlineData("Grid")]
        public void RandomizeQuadrantKeepsTheQuadrantTypesRules(string name)
        {
            GameData data = Game.Load();
            QuadrantType type = data.QuadrantTypes.Single(quadrant => quadrant.Name == name);
            // The list starts with one unrelated system. After Create it holds exactly 30, so
            // earlier contents are not added to.
            List<SolarSystem> systems = new List<SolarSystem> { new SolarSystem() };

            Universe.Create(type, 99, 30, data, systems);

            Assert.Equal(30, systems.Count);
            Assert.Equal(30, systems.Select(system => system.Name).Distinct().Count());
            // The type's fixed locations come first, in order, each with its own position and
            // system type.
            for (int i = 0; i < type.Locations.Length; i++)
            {
                Assert.Equal(new Point(type.Locations[i].X, type.Locations[i].Y), new Point(systems[i].X, systems[i].Y));
                Assert.Equal(type.Locations[i].SystemType, systems[i].SystemType.Name);
            }
            foreach (SolarSystem system in systems)
            {
                // Every system type comes either from the weighted list or from a fixed location.
                Assert.Contains(system.SystemType.Name, type.SystemTypes.Select(entry => entry.SystemType).Concat(type.Locations.Select(location => location.SystemType)));
                // Warp points are left out because they come from links, not from the system
                // type's object list.
                Assert.Equal(system.SystemType.Objects.Length, system.ObjectList.Count(obj => !(obj is WarpPoint)));
                Assert.All(systems.Where(other => other != system), other =>
                    Assert.True(Square(other.X - system.X) + Square(other.Y - system.Y) >= Square(type.MinDistSystems), system.Name + " is too close to " + other.Name));

                List<WarpPoint> warpPoints = system.ObjectList.OfType<WarpPoint>().ToList();
                Assert.InRange(warpPoints.Count, 0, type.MaxWarpPoints);
                foreach (WarpPoint warpPoint in warpPoints)
                {
                    SolarSystem other = warpPoint.Warp.SolarSystemA == system ? warpPoint.Warp.SolarSystemB : warpPoint.Warp.SolarSystemA;
                    // The system at the far end holds exactly one warp point for the same warp.
                    Assert.Single(other.ObjectList.OfType<WarpPoint>(), end => end.Warp == warpPoint.Warp);
                    foreach (WarpPoint second in warpPoints.Where(second => second != warpPoint))
                    {
                        double difference = Math.Abs(warpPoint.Warp.RadiansFrom(system) - second.Warp.RadiansFrom(system));
                        // The raw gap is folded into 0 to π before conversion to degrees, so
                        // bearings of 350° and 10° count as 20° apart rather than 340°.
                        Assert.True(Math.Min(difference, 2 * Math.PI - difference) * 180 / Math.PI >= type.MinWarpPointAngle);
                    }
                }
            }
            // Across the quadrant there is at least one warp point end per system.
            Assert.True(systems.Sum(system => system.ObjectList.OfType<WarpPoint>().Count()) >= systems.Count);
        }

        static int Square(int value)
        {
            return value * value;
        }

        [Fact]
        public void RandomizeSystemPlacesObjectsByTheirPositionAndKeepsItsWarpPoints()
        {
            GameData data = Game.Load();
            SystemType normal = data.SystemTypes.Single(type => type.Name == "Normal Star System");
            SolarSystem system = new SolarSystem { Name = "Vega" };
            SolarSystem other = new SolarSystem { Name = "Deneb", X = 10 };
            // Rolled first with SystemTypes[1] and linked to Deneb, so each later reroll starts
            // from a system that already has a warp point.
            system.Randomize(data.SystemTypes[1], data);
            other.Randomize(normal, data);
            system.AddCompletedWarpPoint(new Warp(system, other), data);
            WarpPoint warpPoint = system.ObjectList.OfType<WarpPoint>().Single();

            for (int i = 0; i < 20; i++)
            {
                // Twenty rerolls give the random placements several chances to break the Normal
                // Star System rules.
                system.Randomize(normal, data);

                List<StellarObject> objects = system.ObjectList;
                // Planets are numbered in order after the system name.
                Assert.Equal(new[] { "Vega I", "Vega II", "Vega III" }, objects.OfType<Planet>().Select(planet => planet.Name));
                Assert.IsType<Star>(objects[0]);
                Assert.Equal(new Point(0, 0), new Point(objects[0].X, objects[0].Y));                  // Coord 0, 0
                Assert.Contains(new Point(objects[1].X, objects[1].Y), Ring(0, 0, 3));                 // Ring 3
                Assert.Equal("Huge", objects[2].StellarObjectType.StellarSize);
                // Distances are unit-space lengths times HexSize. The 200 of slack on each side
                // allows for snapping to a hex centre.
                Assert.InRange(CenterDistance(objects[2]) * data.Settings.HexSize, 600 - 200, 900 + 200);  // Circle Radius 600, 900
                Assert.Contains(new Point(objects[3].X, objects[3].Y), Ring(objects[2].X, objects[2].Y, 2)); // Offset 3 Ring 2
                Assert.InRange(CenterDistance(objects[4]) * data.Settings.HexSize, 0, data.Settings.SystemPointRadius); // Any
                Assert.Equal(new Point(objects[4].X, objects[4].Y), new Point(objects[5].X, objects[5].Y));    // Same As 5
                // The warp point is the same object as before the reroll and comes after all
                // generated objects.
                Assert.Same(warpPoint, objects.Last());
                Assert.InRange(CenterDistance(warpPoint) * data.Settings.HexSize, normal.WarpMinRadius - 200, normal.WarpMaxRadius + 200);
            }
        }

        /// <summary>
        /// Ring 1 is the centre hex alone, and ring n collects 6*(n-1) hexes in the spiral's walk
        /// order, so ring 2 gives 6 and ring 3 gives 12.
        /// </summary>
        static List<Point> Ring(int x, int y, int ring)
        {
            List<Point> hexes = new List<Point>();
            HexSpiral spiral = new HexSpiral(x, y);
            spiral.Ring = ring;
            for (int i = 0; i < 6 * (ring - 1); i++)
            {
                hexes.Add(new Point(spiral.X, spiral.Y));
                spiral.MoveNext();
            }
            return hexes;
        }

        static double CenterDistance(StellarObject obj)
        {
            double x, y;
            // Unit-space distance from the centre of hex 0,0, where the system's star sits.
            HexMath.GetUnitHexCenter(obj.X, obj.Y, out x, out y);
            return Math.Sqrt(x * x + y * y);
        }

        [Fact]
        public void HexSpiralWalksEachRingAtItsDistance()
        {
            // Both the origin and an off-origin centre are checked.
            foreach (Point center in new[] { new Point(0, 0), new Point(3, -2) })
            {
                double cx, cy;
                HexMath.GetUnitHexCenter(center.X, center.Y, out cx, out cy);
                List<Point> ring2 = Ring(center.X, center.Y, 2);
                List<Point> ring3 = Ring(center.X, center.Y, 3);
                Assert.Equal(6, ring2.Distinct().Count());
                Assert.Equal(12, ring3.Distinct().Count());
                Assert.Empty(ring2.Intersect(ring3));
                // Neighbours lie about two units from the centre, and ring-3 hexes lie between
                // three and four.
                Assert.All(ring2, hex => Assert.InRange(UnitDistance(hex, cx, cy), 1.8, 2.01));
                Assert.All(ring3, hex => Assert.InRange(UnitDistance(hex, cx, cy), 2.99, 4.01));
                // Each hex centre maps back to the same hex through GetHexCoordinates.
                Assert.All(ring2.Concat(ring3), hex => Assert.Equal(hex, HexMath.GetHexCoordinates(Center(hex).X, Center(hex).Y)));

                HexSpiral walk = new HexSpiral(center.X, center.Y);
                List<Point> walked = new List<Point>();
                // A fresh spiral walks the centre, then ring 2, then ring 3, for 1+6+12 = 19
                // positions.
                for (int i = 0; i < 19; i++, walk.MoveNext())
                {
                    walked.Add(new Point(walk.X, walk.Y));
                }
                Assert.Equal(new[] { center }.Concat(ring2).Concat(ring3), walked);
            }
        }

        static double UnitDistance(Point hex, double x, double y)
        {
            PointF center = Center(hex);
            return Math.Sqrt((center.X - x) * (center.X - x) + (center.Y - y) * (center.Y - y));
        }

        static PointF Center(Point hex)
        {
            double x, y;
            HexMath.GetUnitHexCenter(hex.X, hex.Y, out x, out y);
            return new PointF((float)x, (float)y);
        }

        [Fact]
        public void PlanetNamesTakeTheLowestUnusedNumeral()
        {
            SolarSystem system = new SolarSystem { Name = "Vega" };
            StellarObjectType type = Game.Load().StellarObjectTypes[0];
            system.ObjectList.Add(new Planet(type) { Name = "Vega I" });
            system.ObjectList.Add(new Planet(type) { Name = "Vega III" });
            Assert.Equal("Vega II", Universe.GetUnusedPlanetName(system));
        }

        [Fact]
        public void SystemNamesAreUnusedOnesUntilNoneIsLeft()
        {
            GameData data = Game.Load();
            List<SolarSystem> systems = data.SystemNames.Skip(1).Select(name => new SolarSystem { Name = name }).ToList();
            // Only the first name is unused, so it is returned. Once that name is taken too, the
            // method throws instead of repeating a name.
            Assert.Equal(data.SystemNames[0], Universe.GetUnusedSystemName(data, systems));
            systems.Add(new SolarSystem { Name = data.SystemNames[0] });
            Assert.Throws<ApplicationException>(() => Universe.GetUnusedSystemName(data, systems));
        }

        [Fact]
        public void SystemTypesAreDrawnByTheirWeights()
        {
            GameData data = Game.Load();
            QuadrantType grid = data.QuadrantTypes.Single(type => type.Name == "Grid");
            // 2000 draws from the Grid quadrant's weighted list are counted by name.
            Dictionary<string, int> counts = Enumerable.Range(0, 2000).Select(i => Universe.GetRandomSystemType(data, grid).Name)
                .GroupBy(name => name).ToDictionary(group => group.Key, group => group.Count());
            Assert.Equal(new[] { "Binary Star System", "Normal Star System" }, counts.Keys.OrderBy(name => name));
            // Grid yields only these two types. A count of 850 to 1150 out of 2000 means Normal is
            // drawn close to half the time.
            Assert.InRange(counts["Normal Star System"], 850, 1150);
            // A filter that matches no loaded object type yields null.
            Assert.Null(Universe.GetRandomObjectType(data, type => type.PhysicalType == StellarObjectPhysicalType.Comet));
        }

        [Fact]
        public void PlacementsKeepToTheMapAndRefuseWhenNoSpotIsFarEnough()
        {
            QuadTree tree = new QuadTree(0, 0);
            List<SolarSystem> systems = new List<SolarSystem>();
            // Grid placement uses spacing 5. Each placed system goes into both the list and the
            // tree, so later calls see its spot as taken.
            PlacementStrategy grid = PlacementStrategy.Create(PlacementType.Grid, 5, systems, tree);
            int x, y;
            while (grid.TryGetNext(out x, out y))
            {
                // Every grid spot is a multiple of 5 and lies inside the map.
                Assert.True(x % 5 == 0 && y % 5 == 0 && x < QuadrantMap.Width && y < QuadrantMap.Height);
                SolarSystem system = new SolarSystem { X = x, Y = y };
                systems.Add(system);
                tree.Add(system);
            }
            Assert.InRange(systems.Count, 10, 14 * 10);

            foreach (PlacementType type in Enum.GetValues(typeof(PlacementType)))
            {
                // Once the map is filled at 5-unit spacing, no placement type given 80 finds a
                // free spot.
                Assert.False(PlacementStrategy.Create(type, 80, systems, tree).TryGetNext(out x, out y));
            }
        }

        [Fact]
        public void QuadTreeFindsMembersInARectangleNearASegmentAndNearestFirst()
        {
            QuadTree tree = new QuadTree(0, 0);
            List<SolarSystem> members = new List<SolarSystem>();
            Random random = new Random(5);
            for (int i = 0; i < 200; i++)
            {
                // Seed 5 makes the 200 positions the same on every run.
                SolarSystem member = new SolarSystem { X = random.Next(-40, 100), Y = random.Next(-30, 60) };
                members.Add(member);
                tree.Add(member);
            }

            // CartRect takes x, y, width and height, and excludes its right and bottom edges:
            // 10,-5,20,25 covers X 10 to 29 and Y -5 to 19.
            Assert.Equal(members.Where(m => m.X >= 10 && m.X < 30 && m.Y >= -5 && m.Y < 20).OrderBy(m => m.ID),
                tree.Find(new CartRect(10, -5, 20, 25)).Cast<SolarSystem>().OrderBy(m => m.ID));
            // Within distance 3 of the segment means a squared distance of at most 9.
            Assert.Equal(members.Where(m => Distance.DistanceSquaredSegment(0, 0, 50, 30, m.X, m.Y) <= 9).OrderBy(m => m.ID),
                tree.FindNearLineSegment(0, 0, 50, 30, 3).Cast<SolarSystem>().OrderBy(m => m.ID));

            List<SolarSystem> visited = new List<SolarSystem>();
            // Returning true each time visits every member, nearest first.
            tree.VisitNearest(20, 10, member => { visited.Add((SolarSystem)member); return true; });
            Assert.Equal(members.OrderBy(m => m.ID), visited.OrderBy(m => m.ID));
            Assert.Equal(members.OrderBy(m => Square(m.X - 20) + Square(m.Y - 10)).First(), visited[0]);

            visited.Clear();
            // The callback returns false after the third member, which stops the walk.
            tree.VisitNearest(20, 10, member => { visited.Add((SolarSystem)member); return visited.Count < 3; });
            Assert.Equal(3, visited.Count);

            // The far one lies at the search box's left edge when the box first reaches its distance.
            QuadTree pair = new QuadTree(0, 0);
            SolarSystem near = new SolarSystem { X = 49, Y = 10 }, far = new SolarSystem { X = 0, Y = 10 };
            pair.Add(near);
            pair.Add(far);
            visited.Clear();
            pair.VisitNearest(49, 10, member => { visited.Add((SolarSystem)member); return true; });
            Assert.Equal(new[] { near, far }, visited);
        }

        [Fact]
        public void AQuadTreeMemberMovedToAnotherLeafCanBeRemoved()
        {
            QuadTree tree = new QuadTree(0, 0);
            SolarSystem a = new SolarSystem { X = 1, Y = 1 }, b = new SolarSystem { X = 20, Y = 20 }, c = new SolarSystem { X = 40, Y = 40 };
            tree.Add(a);
            tree.Add(b);
            tree.Add(c);
            // Moving A from 1,1 to 25,1 changes where it belongs in the tree. After
            // UpdatePosition, a rectangle search around 25,1 finds A alone.
            a.X = 25;
            tree.UpdatePosition(a);
            Assert.Equal(new[] { a }, tree.Find(new CartRect(24, 0, 4, 4)).Cast<SolarSystem>());

            // Remove must find A at its new place, and only B and C remain.
            tree.Remove(a);
            Assert.Equal(new[] { b, c }, tree.Find(new CartRect(-100, -100, 300, 300)).Cast<SolarSystem>().OrderBy(m => m.X));
        }

        [Fact]
        public void SegmentDistanceIsToTheNearestPointOfTheSegment()
        {
            // 5,2 lies above the segment's middle, so the distance is the perpendicular 2, squared
            // to 4.
            Assert.Equal(4.0, Distance.DistanceSquaredSegment(0, 0, 10, 0, 5, 2));
            // -3,2 lies past the 0,0 end: 9+4 = 13.
            Assert.Equal(13.0, Distance.DistanceSquaredSegment(0, 0, 10, 0, -3, 2));
            // 12,-2 lies past the 10,0 end: 4+4 = 8.
            Assert.Equal(8.0, Distance.DistanceSquaredSegment(0, 0, 10, 0, 12, -2));
            // A segment whose ends coincide measures to that point: 1+1 = 2.
            Assert.Equal(2.0, Distance.DistanceSquaredSegment(1, 1, 1, 1, 2, 2));
        }

        [Fact]
        public void RomanNumeralsBothWays()
        {
            int[] values = { 1, 4, 9, 14, 40, 90, 400, 1994, 3999 };
            string[] numerals = { "I", "IV", "IX", "XIV", "XL", "XC", "CD", "MCMXCIV", "MMMCMXCIX" };
            for (int i = 0; i < values.Length; i++)
            {
                RomanNumeral numeral;
                // Each value formats to its numeral and parses back to the same value.
                Assert.Equal(numerals[i], new RomanNumeral { Value = values[i] }.ToString());
                Assert.True(RomanNumeral.TryParse(numerals[i], out numeral));
                Assert.Equal(values[i], numeral.Value);
            }
            RomanNumeral bad;
            // Non-canonical forms (IIX, IM, IXX), lower case and the empty string are all refused.
            Assert.False(RomanNumeral.TryParse("IIX", out bad));
            Assert.False(RomanNumeral.TryParse("IM", out bad));
            Assert.False(RomanNumeral.TryParse("IXX", out bad));
            Assert.False(RomanNumeral.TryParse("iv", out bad));
            Assert.False(RomanNumeral.TryParse("", out bad));
            // Formatting 4000, one above the largest value checked, throws.
            Assert.Throws<InvalidOperationException>(() => new RomanNumeral { Value = 4000 }.ToString());
        }
    }
}
