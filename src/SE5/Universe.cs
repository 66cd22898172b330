using System;
using System.Collections.Generic;
using System.Drawing;
using Genesis.Calc;
using Genesis.Calc.Cartesian;
using Genesis.SE5.Data;

namespace Genesis.SE5
{
    /// <summary>
    /// Random choices of the game data, names, and the random quadrant.
    /// </summary>
    internal static class Universe
    {
        /// <summary>
        /// The one random source of the editor's random choices.
        /// </summary>
        public static Random rand = new Random();

        /// <summary>
        /// A random type among those that match, or null when none does.
        /// </summary>
        public static StellarObjectType GetRandomObjectType(GameData gameData, Predicate<StellarObjectType> match)
        {
            return GetRandom(gameData.StellarObjectTypes.FindAll(match));
        }

        public static StellarObjectType GetRandomObjectType(GameData gameData, StellarObjectPhysicalType physicalType)
        {
            return GetRandomObjectType(gameData, type => type.PhysicalType == physicalType);
        }

        /// <summary>
        /// A random system type among those that match, or null when none does.
        /// </summary>
        public static SystemType GetRandomSystemType(GameData gameData, Predicate<SystemType> match)
        {
            return GetRandom(gameData.SystemTypes.FindAll(match));
        }

        /// <summary>
        /// A system type drawn by the weights of the quadrant type's system type entries.
        /// </summary>
        public static SystemType GetRandomSystemType(GameData gameData, QuadrantType quadrantType)
        {
            int total = 0;
            foreach (SystemTypeEntry entry in quadrantType.SystemTypes)
            {
                total += entry.Weight;
            }
            int roll = rand.Next(total);
            foreach (SystemTypeEntry entry in quadrantType.SystemTypes)
            {
                if (roll < entry.Weight)
                {
                    return GetRandomSystemType(gameData, type => type.Name == entry.SystemType);
                }
                roll -= entry.Weight;
            }
            return null;
        }

        /// <summary>
        /// A random name of the game data's system names that no system in the list has.
        /// </summary>
        public static string GetUnusedSystemName(GameData gameData, List<SolarSystem> systems)
        {
            List<string> unused = gameData.SystemNames.FindAll(name => !systems.Exists(system => system.Name == name));
            if (unused.Count == 0)
            {
                throw new ApplicationException("Every system name of the game data is in use.");
            }
            return GetRandom(unused);
        }

        /// <summary>
        /// The system's name with the lowest Roman numeral that no object of the system has yet.
        /// </summary>
        public static string GetUnusedPlanetName(SolarSystem system)
        {
            RomanNumeral numeral = new RomanNumeral();
            string name;
            do
            {
                numeral.Value++;
                name = system.Name + " " + numeral.ToString();
            } while (system.ObjectList.Exists(obj => obj.Name == name));
            return name;
        }

        /// <summary>
        /// A random hex on the given ring around (x, y); ring 1 is (x, y) itself.
        /// </summary>
        public static Point GetRandomHexCoords(int x, int y, int ring)
        {
            HexSpiral spiral = new HexSpiral(x, y);
            if (ring > 1)
            {
                // Setting the ring puts the spiral on its corner; the ring has 6 * (ring - 1) hexes.
                spiral.Ring = ring;
                for (int steps = rand.Next(6 * (ring - 1)); steps > 0; steps--)
                {
                    spiral.MoveNext();
                }
            }
            return new Point(spiral.X, spiral.Y);
        }

        /// <summary>
        /// Replaces the list's systems with a random quadrant of the given type: its fixed
        /// locations first, then systems placed by its placement until there are systemCount or no
        /// more fit, each linked by warps to its nearest systems. No warp is longer than
        /// maxWarpLength quadrant units.
        /// </summary>
        public static void Create(QuadrantType quadrantType, int maxWarpLength, int systemCount, GameData gameData, List<SolarSystem> systems)
        {
            systems.Clear();
            QuadTree tree = new QuadTree(0, 0);

            foreach (LocationEntry location in quadrantType.Locations)
            {
                if (systems.Count >= systemCount)
                {
                    break;
                }
                AddSystem(location.X, location.Y, GetRandomSystemType(gameData, type => type.Name == location.SystemType), gameData, systems, tree);
            }

            PlacementStrategy placement = PlacementStrategy.Create(quadrantType.SystemPlacement, quadrantType.MinDistSystems, systems, tree);
            int x, y;
            while (systems.Count < systemCount && placement.TryGetNext(out x, out y))
            {
                AddSystem(x, y, GetRandomSystemType(gameData, quadrantType), gameData, systems, tree);
            }

            foreach (SolarSystem system in systems)
            {
                tree.VisitNearest(system.X, system.Y, delegate(IQuadTreeMember member)
                {
                    SolarSystem other = (SolarSystem)member;
                    int dx = other.X - system.X;
                    int dy = other.Y - system.Y;
                    if (dx * dx + dy * dy <= maxWarpLength * maxWarpLength && CanLink(system, other, quadrantType, tree))
                    {
                        Warp warp = new Warp(system, other);
                        system.AddCompletedWarpPoint(warp, gameData);
                        other.AddCompletedWarpPoint(warp, gameData);
                    }
                    return GetWarps(system).Count < quadrantType.MaxWarpPoints;
                });
            }
        }

        private static void AddSystem(int x, int y, SystemType systemType, GameData gameData, List<SolarSystem> systems, QuadTree tree)
        {
            SolarSystem system = new SolarSystem();
            system.X = x;
            system.Y = y;
            system.Name = GetUnusedSystemName(gameData, systems);
            system.Randomize(systemType, gameData);
            systems.Add(system);
            tree.Add(system);
        }

        /// <summary>
        /// Two systems may be linked when they differ, aren't linked yet, both have room for
        /// another warp point, the new warp keeps MinWarpPointAngle degrees from the other warps
        /// at both ends, and it passes through no other system.
        /// </summary>
        private static bool CanLink(SolarSystem a, SolarSystem b, QuadrantType quadrantType, QuadTree tree)
        {
            if (a == b || !HasRoomFor(a, b, quadrantType) || !HasRoomFor(b, a, quadrantType))
            {
                return false;
            }
            foreach (IQuadTreeMember member in tree.FindNearLineSegment(a.X, a.Y, b.X, b.Y, 1))
            {
                if (member != a && member != b)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Whether a warp from the system to the destination fits beside the system's warps.
        /// </summary>
        private static bool HasRoomFor(SolarSystem system, SolarSystem destination, QuadrantType quadrantType)
        {
            List<Warp> warps = GetWarps(system);
            if (warps.Count >= quadrantType.MaxWarpPoints)
            {
                return false;
            }
            double angle = Warp.GetWarpAngle(system, destination);
            foreach (Warp warp in warps)
            {
                if (warp.SolarSystemA == destination || warp.SolarSystemB == destination)
                {
                    return false;
                }
                double difference = Math.Abs(warp.RadiansFrom(system) - angle);
                difference = Math.Min(difference, 2.0 * Math.PI - difference);
                if (difference * 180.0 / Math.PI < quadrantType.MinWarpPointAngle)
                {
                    return false;
                }
            }
            return true;
        }

        private static List<Warp> GetWarps(SolarSystem system)
        {
            List<Warp> warps = new List<Warp>();
            foreach (StellarObject obj in system.ObjectList)
            {
                WarpPoint warpPoint = obj as WarpPoint;
                if (warpPoint != null)
                {
                    warps.Add(warpPoint.Warp);
                }
            }
            return warps;
        }

        private static T GetRandom<T>(List<T> items) where T : class
        {
            return items.Count == 0 ? null : items[rand.Next(items.Count)];
        }
    }
}
