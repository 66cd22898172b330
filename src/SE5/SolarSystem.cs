/*
 * Models one star system of the quadrant: its zero-based map position, its system type, its
 * stellar objects and its abilities. Randomize rebuilds the objects from the system type's
 * entries. It places each object by its position rule, then moves it to the nearest free hex
 * through FindClosestEmpty and IsHexOccupied; warp points are kept and re-placed last. Create and
 * Store implement IRecord for the map data text format. The static Store and Load handle a whole
 * file, and Load links warp points once every system has been read.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Genesis.SE5.Data;
using Genesis.Calc.Cartesian;

namespace Genesis.SE5
{
    class SolarSystem : IRecord, IQuadTreeMember
    {
        /// <summary>
        /// Shared counter that gives each new instance the next ID, starting at 0. Store never
        /// writes the ID, so it only tells apart instances created in the current run.
        /// </summary>
        private static int totalCount = 0;

        int _id;
        List<StellarObject> _objectList = new List<StellarObject>();
        List<AbilityEntry> _abilities = new List<AbilityEntry>();
        /// <summary>
        /// Zero-based quadrant coordinates. The file holds them one-based, so Create subtracts 1
        /// and Store adds 1.
        /// </summary>
        int _x, _y;
        SystemType _systemType;
        string _name;
        bool _isStartPosition;

        public SolarSystem()
        {
            _id = totalCount;
            SolarSystem.totalCount++;
        }

        [Browsable(true), DisplayName("System Name"), Description("The name of the system.  All systems much have a unique name.")]
        public string Name
        {
            get 
            { 
                return _name; 
            }
            // The check covers only this setter; Create assigns _name straight from the file.
            set 
            { 
                if(value == null || value == string.Empty)
                {
                    throw new ApplicationException("System cannot have a blank name.");
                }
                _name = value; 
            }
        }
        [Browsable(true), DisplayName("Is Common Start Position")]
        public bool IsCommonStartPosition
        {
            get
            {
                return _isStartPosition;
            }
            set
            {
                _isStartPosition = value;
            }
        }
        internal int X
        {
            get { return _x; }
            set { _x = value; }
        }
        internal int Y
        {
            get { return _y; }
            set { _y = value; }
        }
        int IQuadTreeMember.X { get { return _x; } }
        int IQuadTreeMember.Y { get { return _y; } }
        /// <summary>
        /// Returns the live list, not a copy, so callers' additions and removals show up in Store
        /// and in IsHexOccupied.
        /// </summary>
        internal List<StellarObject> ObjectList
        {
            get { return _objectList; }
        }
        internal List<AbilityEntry> AbilityList
        {
            get { return _abilities; }
        }
        internal int ID
        {
            get { return _id; }
        }
        internal SystemType SystemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }

        /// <summary>
        /// Builds a warp point with a randomly chosen warp-point object type. Unlike
        /// AddCompletedWarpPoint, it neither calls FinishWarpPoint nor adds the point to the object
        /// list.
        /// </summary>
        public WarpPoint MakeWarpPoint(Warp warp, GameData gameData)
        {
            return new WarpPoint(warp, Universe.GetRandomObjectType(gameData, StellarObjectPhysicalType.WarpPoint), this);
        }

        /// <summary>
        /// A hex is occupied if an object sits exactly on it, or if an object with a positive
        /// HexSize is close enough. The coordinate differences are scaled by 1.5 and 2 and compared
        /// against a radius of 2 * HexSize - 1. Example: HexSize 2 gives radius 3; for an object at
        /// (0, 0), hex (1, 1) scores 2.25 + 4 = 6.25 &lt; 9 and is occupied, while (2, 0) scores 9
        /// and is free. Objects with HexSize 0 block only their own hex.
        /// </summary>
        private bool IsHexOccupied(int x, int y)
        {
            float xf = x;
            float yf = y;

            foreach (StellarObject obj in _objectList)
            {
                if (obj.X == x && obj.Y == y)
                {
                    return true;
                }
                if (obj.StellarObjectType.HexSize > 0)
                {
                    float adjX = obj.X - xf;
                    float adjY = obj.Y - yf;
                    adjX *= 1.5f;
                    adjY *= 2f;

                    float r = obj.StellarObjectType.HexSize;
                    r = (r * 2) - 1;

                    //circles intersect
                    if ((adjX * adjX) + (adjY * adjY) < (r * r))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Walks a HexSpiral outward from hexCoords and returns the first hex that passes three
        /// tests in turn. No object may occupy it, its centre (unit centre times HexSize) must lie
        /// within SystemPointRadius of the system origin, and it must lie inside the SystemHexWidth
        /// by SystemHexHeight box. There is no try limit; the loop keeps moving outward until a hex
        /// passes all three.
        /// </summary>
        private Point FindClosestEmpty(Point hexCoords, GameData gameData)
        {
            double radius = gameData.Settings.SystemPointRadius;

            HexSpiral spiral = new HexSpiral(hexCoords.X, hexCoords.Y);
            bool isProblem = false;
            while (true)
            {
                //See if occupied by stellar object
                isProblem = IsHexOccupied(spiral.X, spiral.Y);

                //Verify system point edge is not clipped if displayed
                if (!isProblem)
                {
                    double x, y;
                    HexMath.GetUnitHexCenter(spiral.X, spiral.Y, out x, out y);
                    x = x * gameData.Settings.HexSize;
                    y = y * gameData.Settings.HexSize;

                    isProblem = (((x * x) + (y * y)) > (radius * radius));
                }

                //Verify that object within system boundary
                if (!isProblem)
                {
                    // The half sizes use integer division, so a width of 21 allows x from -10 to
                    // 10.
                    isProblem = spiral.X < -gameData.Settings.SystemHexWidth / 2
                        || spiral.X > gameData.Settings.SystemHexWidth / 2
                        || spiral.Y < -gameData.Settings.SystemHexHeight / 2
                        || spiral.Y > gameData.Settings.SystemHexHeight / 2;
                }

                if (!isProblem)
                {
                    break;
                }
                spiral.MoveNext();
            }

            return new Point(spiral.X, spiral.Y);
        }

        /// <summary>
        /// Rebuilds the system from systemType in five steps. It sets existing warp points aside,
        /// clears the object list, then creates and places one object per type entry, in order. It
        /// then re-places the warp points and appends them, and finally replaces the abilities with
        /// clones of the type's abilities. Because entries are placed in order, each one avoids
        /// every object placed before it.
        /// </summary>
        public void Randomize(SystemType systemType, GameData gameData)
        {
            _systemType = systemType;

            List<StellarObject> warpPoints = new List<StellarObject>();
            int i;
            for (i = 0; i < _objectList.Count; i++)
            {
                if (_objectList[i] is WarpPoint)
                {
                    warpPoints.Add(_objectList[i]);
                }
            }

            _objectList.Clear();

            // Uses the chance type whose name matches the system type's, falling back to the first
            // entry. An empty ChanceTypes array throws on that first index.
            ChanceType chance = gameData.SystemTypesHeader.ChanceTypes[0];
            for (int j = 0; j < gameData.SystemTypesHeader.ChanceTypes.Length; j++)
            {
                if (gameData.SystemTypesHeader.ChanceTypes[j].Name == systemType.ChanceType)
                {
                    chance = gameData.SystemTypesHeader.ChanceTypes[j];
                    break;
                }
            }

            for (i = 0; i < _systemType.Objects.Length; i++)
            {
                StellarObject obj;
                SystemObjectEntry objEntry = _systemType.Objects[i];

                // Only these five kinds are created here; any other physical type throws.
                switch (objEntry.PhysicalType)
                {
                    case (SystemObjectPhysicalType.Star):
                        obj = Star.CreateStar(gameData, objEntry);
                        break;
                    case (SystemObjectPhysicalType.Planet):
                        obj = Planet.CreatePlanet(gameData, objEntry, chance);
                        obj.Name = Universe.GetUnusedPlanetName(this);
                        break;
                    case (SystemObjectPhysicalType.Storm):
                        obj = Storm.CreateStorm(gameData, objEntry);
                        break;
                    case (SystemObjectPhysicalType.Asteroids):
                        obj = Asteroid.CreateAsteroid(gameData, objEntry);
                        break;
                    case (SystemObjectPhysicalType.DestroyedStar):
                        obj = Star.CreateDestroyedStar(gameData, objEntry);
                        break;
                    default:
                        throw new ApplicationException("Don't know how to create the specified type: " + objEntry.PhysicalType);
                }

                obj.AddRandomAbilities(gameData, objEntry.AbilityType);

                Point p;
                // Circle picks a random direction and a distance between PositionValue1 and
                // PositionValue2, then divides by HexSize to get a unit-hex distance. For example,
                // 100 to 200 with HexSize 20 gives 5 to 10.
                if (objEntry.Position == PositionType.Circle)
                {
                    double dir = (Universe.rand.NextDouble() * Math.PI * 2.0);
                    double diff = (double)objEntry.PositionValue2 - objEntry.PositionValue1;
                    double dist = (Universe.rand.NextDouble() * diff) + objEntry.PositionValue1;
                    dist = dist / gameData.Settings.HexSize;

                    p = HexMath.GetHexCoordinates(Math.Cos(dir) * dist, Math.Sin(dir) * dist);
                }
                else if (objEntry.Position == PositionType.Coord)
                {
                    p = new Point(objEntry.PositionValue1, objEntry.PositionValue2);
                }
                else if (objEntry.Position == PositionType.Offset)
                {
                    // PositionValue1 is a one-based index into objects already placed in this
                    // pass, so it must name an earlier entry or the list indexer throws. Up to 10
                    // random hexes around that object are tried, stopping at the first unoccupied
                    // one. If all 10 are taken, the last one still goes on to FindClosestEmpty.
                    StellarObject obj1 = _objectList[objEntry.PositionValue1 - 1];
                    int c = 10;
                    do
                    {
                        p = Universe.GetRandomHexCoords(obj1.X, obj1.Y, objEntry.PositionValue2);
                        c--;
                        //gets next coords if location is already occupied
                    } while (IsHexOccupied(p.X, p.Y) && c > 0);
                }
                else if (objEntry.Position == PositionType.Ring)
                {
                    // Same retry rule as Offset, but around the system origin, with PositionValue1
                    // as the distance argument.
                    int c = 10;
                    do
                    {
                        p = Universe.GetRandomHexCoords(0, 0, objEntry.PositionValue1);
                        c--;
                        //gets next coords if location is already occupied
                    } while (IsHexOccupied(p.X, p.Y) && c > 0);
                }
                else if (objEntry.Position == PositionType.SameAs)
                {
                    // Copies an earlier object's exact hex (PositionValue1 is one-based) and skips
                    // FindClosestEmpty below, so the two objects share a hex.
                    StellarObject obj1 = _objectList[objEntry.PositionValue1 - 1];
                    p = new Point(obj1.X, obj1.Y);
                }
                else
                {
                    // Any other rule draws a direction and a distance spread evenly from 0 to
                    // SystemPointRadius, which places points more densely near the centre than at
                    // the rim.
                    double dir = (Universe.rand.NextDouble() * Math.PI * 2.0);
                    double dist = Universe.rand.NextDouble() * gameData.Settings.SystemPointRadius;
                    dist = dist / gameData.Settings.HexSize;

                    p = HexMath.GetHexCoordinates(Math.Cos(dir) * dist, Math.Sin(dir) * dist);
                }

                if (objEntry.Position != PositionType.SameAs)
                {
                    p = FindClosestEmpty(p, gameData);
                }

                obj.X = p.X;
                obj.Y = p.Y;

                _objectList.Add(obj);
            }

            // Warp points are added after all regular objects, so FinishWarpPoint places them
            // around those objects. Their old abilities are dropped because FinishWarpPoint adds
            // new random ones.
            for (i = 0; i < warpPoints.Count; i++)
            {
                WarpPoint wp = (WarpPoint)warpPoints[i];
                wp.Abilities.Clear();
                FinishWarpPoint(wp, gameData);
                _objectList.Add(wp);
            }

            _abilities.Clear();
            for (i = 0; i < _systemType.Abilities.Length; i++)
            {
                _abilities.Add(_systemType.Abilities[i].Clone());
            }
        }
        /// <summary>
        /// _systemType must be set first, because FinishWarpPoint reads its warp radii and warp
        /// ability type.
        /// </summary>
        public void AddCompletedWarpPoint(Warp warp, GameData gameData)
        {
            if (_systemType == null)
            {
                throw new ApplicationException("Cannot create warp points before assigning system type");
            }
            //Get the point that the warp radiates from
            WarpPoint obj = new WarpPoint(warp, Universe.GetRandomObjectType(gameData, StellarObjectPhysicalType.WarpPoint), this);
            FinishWarpPoint(obj, gameData);
            _objectList.Add(obj);
        }

        /// <summary>
        /// Positions a warp point in the direction its Warp gives from this system. The distance is
        /// random between the type's WarpMinRadius and WarpMaxRadius, divided by HexSize; the point
        /// is then moved to the nearest free hex. Example: radii 100 and 300 with HexSize 25 give a
        /// distance of 4 to 12. The sine term is negated, so a positive angle yields a negative hex
        /// y.
        /// </summary>
        private void FinishWarpPoint(WarpPoint wp, GameData gameData)
        {
            float warpMaxRadius = _systemType.WarpMaxRadius;
            float warpMinRadius = _systemType.WarpMinRadius;

            float diff = warpMaxRadius - warpMinRadius;
            wp.AddRandomAbilities(gameData, _systemType.WarpStellarAbilityType);

            double bestRad = wp.Warp.RadiansFrom(this);
            double rad = (Universe.rand.NextDouble() * diff) + warpMinRadius;
            rad = rad / gameData.Settings.HexSize;

            Point p = HexMath.GetHexCoordinates(Math.Cos(bestRad) * rad, -(Math.Sin(bestRad) * rad));
            p = FindClosestEmpty(p, gameData);

            wp.X = p.X;
            wp.Y = p.Y;
        }

        /// <summary>
        /// Writes the whole map file: a banner ending in *BEGIN*, each system record in list order,
        /// then an *END* banner. File.CreateText replaces any existing file, and the finally block
        /// closes the writer even if a system fails to store.
        /// </summary>
        public static void Store(List<SolarSystem> systems, string fileName, GameData gameData)
        {
            StreamWriter writer = File.CreateText(fileName);
            try
            {
                writer.WriteLine("\r\n=======================================================================================" +
                    "\r\nMAP DATA FILE" +
                    "\r\n=======================================================================================" +
                    "\r\n\r\n\r\n" +
                    "\r\n=======================================================================================" +
                    "\r\n*BEGIN*" +
                    "\r\n=======================================================================================\r\n");

                foreach (SolarSystem system in systems)
                {
                    system.Store(writer, "");
                }
                writer.WriteLine("\r\n=======================================================================================" +
                    "\r\n*END*" +
                    "\r\n=======================================================================================\r\n");
            }
            finally
            {
                writer.Close();
                writer.Dispose();
            }
        }
        /// <summary>
        /// Parses every system record first, then passes each warp point the shared warps list, the
        /// full system list and its own system. This second pass has to wait until every system
        /// exists.
        /// </summary>
        public static List<SolarSystem> Load(string fileName, GameData gameData)
        {
            List<SolarSystem> systems = RecordParser.ParseRecords<SolarSystem>(fileName, gameData);

            List<Warp> warps = new List<Warp>();
            foreach (SolarSystem system in systems)
            {
                foreach (StellarObject obj in system._objectList)
                {
                    WarpPoint wp = obj as WarpPoint;
                    if (wp != null)
                    {
                        wp.FinishLoadingWarpPoint(warps, systems, system);
                    }

                }
            }

            return systems;
        }

        /// <summary>
        /// Reads keys in lower case, matching the names Store writes. A missing key throws
        /// KeyNotFoundException, and a non-numeric number field throws FormatException.
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            //Found in save game file, but ignored:
            //system description
            //picture bitmap
            //# of stellar background images

            _name = properties["system name"];
            
            SystemPhysicalType physical = Enums.AsSystemPhysicalType(properties["system physical type"]);
            int portraitIndex = int.Parse(properties["portrait picture index"]);
            // GetRandomSystemType is first asked for a type matching both the physical type and
            // the portrait index, then the physical type alone. If neither matches, loading stops
            // with an exception.
            Predicate<SystemType> predicate = delegate(SystemType type)
            {
                return type.PhysicalType == physical && type.PortraitIndex == portraitIndex;
            };
            _systemType = Universe.GetRandomSystemType(gameData, predicate);
            if (_systemType == null)
            {
                predicate = delegate(SystemType type)
                    {
                        return type.PhysicalType == physical;
                    };
                _systemType = Universe.GetRandomSystemType(gameData, predicate);
                if (_systemType == null)
                {
                    throw new ApplicationException(String.Format("Failed to load system {0} because a valid system type could not be determined", _name));
                }
            }
            _x = int.Parse(properties["quadrant xpos"]) - 1;
            _y = int.Parse(properties["quadrant ypos"]) - 1;
            // Only the exact text TRUE counts; Store writes TRUE or FALSE by upper-casing
            // bool.ToString().
            _isStartPosition = properties["is common starting position"] == "TRUE";

            _abilities.Clear();
            _abilities.AddRange(RecordUtil.CreateArray<AbilityEntry>(properties, "", "number of abilities", "ability", gameData));

            _objectList.Clear();
            int count = int.Parse(properties["number of space objects"]);
            // Object prefixes are one-based, such as "space object 1 ", the same numbering Store
            // writes.
            for (int i = 0; i < count; i++)
            {
                _objectList.Add(StellarObject.CreateGeneric(properties, String.Format("space object {0} ", i + 1), gameData, this));
            }
        }
        /// <summary>
        /// Writes one system record as lines with the key padded to a 50-character column and
        /// followed by ":= ". The description, portrait, warp radii and black hole values come from
        /// the system type, not the instance, and coordinates are written one-based.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            writer.WriteLine("{0,-50}:= {1}", "System Name", _name);
            writer.WriteLine("{0,-50}:= {1}", "Description", _systemType.Description);
            writer.WriteLine("{0,-50}:= {1}", "Quadrant Xpos", _x + 1);
            writer.WriteLine("{0,-50}:= {1}", "Quadrant Ypos", _y + 1);
            writer.WriteLine("{0,-50}:= {1}", "System Physical Type", Enums.AsString(_systemType.PhysicalType));
            writer.WriteLine("{0,-50}:= {1}", "Portrait Bitmap", _systemType.PortraitBitmap);
            writer.WriteLine("{0,-50}:= {1}", "Portrait Picture Index", _systemType.PortraitIndex);
            writer.WriteLine("{0,-50}:= {1}", "Number of Stellar Background Images", 0);
            writer.WriteLine("{0,-50}:= {1}", "Empires Can Start In", _systemType.CanEmpiresStartIn.ToString().ToUpper());
            writer.WriteLine("{0,-50}:= {1}", "Is Common Starting Position", _isStartPosition.ToString().ToUpper());
            writer.WriteLine("{0,-50}:= {1}", "WP Min Radius", _systemType.WarpMinRadius);
            writer.WriteLine("{0,-50}:= {1}", "WP Max Radius", _systemType.WarpMaxRadius);
            // The cloud count is written for every system, but the clouds and the other black hole
            // settings are written only for BlackHole types.
            writer.WriteLine("{0,-50}:= {1}", "Number of Black Hole Clouds", _systemType.BlackHoleClouds.Length);

            if (_systemType.PhysicalType == SystemPhysicalType.BlackHole)
            {
                int i;
                for (i = 0; i < _systemType.BlackHoleClouds.Length; i++)
                {
                    _systemType.BlackHoleClouds[i].Store(writer, String.Format("Black Hole Cloud {0} ", i + 1));
                }

                writer.WriteLine("{0,-50}:= {1}", "Black Hole Total Clouds Count", _systemType.BlackHoleCloudTotal);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Total Dust Particles Count", _systemType.BlackHoleDustTotal);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Clouds Start Distance", _systemType.BlackHoleCloudStartDist);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Dust Start Distance", _systemType.BlackHoleDustStartDist);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Spin Speed Per Second", _systemType.BlackHoleSpin);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Pull Speed Per Second", _systemType.BlackHolePull);
                writer.WriteLine("{0,-50}:= {1}", "Black Hole Center XFile Class Object", _systemType.BlackHoleCenterXFile);
            }

            writer.WriteLine("{0,-50}:= {1}", "Number of Abilities", _abilities.Count);
            for (int i = 0; i < _abilities.Count; i++)
            {
                _abilities[i].Store(writer, String.Format("Ability {0} ", i + 1));
            }

            writer.WriteLine("{0,-50}:= {1}", "Number of Space Objects", _objectList.Count);
            for (int i = 0; i < _objectList.Count; i++)
            {
                _objectList[i].Store(writer, String.Format("Space Object {0} ", i + 1));
            }

            writer.WriteLine();
        }
    }
}
