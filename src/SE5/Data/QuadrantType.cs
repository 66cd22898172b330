using System;
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// Defines the attributes of a quadrant type.
    /// </summary>
    internal class QuadrantType : IRecord
    {
        private string _name;
        private string _description;
        private int _minDistSystems;
        private int _maxWarpPoints;
        private int _minWarpPointAngle;
        private PlacementType _systemPlacement;

        private LocationEntry[] _locations;
        private SystemTypeEntry[] _systemTypes;

        /// <summary>
        /// Creates an uninitalized quadrant type.
        /// </summary>
        public QuadrantType()
        {
        }

        /// <summary>
        /// Gets the name of the quadrant type.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the description of the quadrant type.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets the maxium number of warppoints per physical star system.
        /// </summary>
        public int MaxWarpPoints
        {
            get { return _maxWarpPoints; }
            set { _maxWarpPoints = value; }
        }

        /// <summary>
        /// Gets the minimum distance between physical star systems.
        /// </summary>
        public int MinDistSystems
        {
            get { return _minDistSystems; }
            set { _minDistSystems = value; }
        }

        /// <summary>
        /// Gets the minimum angle between warppoints spawning from the same physical star system.
        /// </summary>
        public int MinWarpPointAngle
        {
            get { return _minWarpPointAngle; }
            set { _minWarpPointAngle = value; }
        }

        /// <summary>
        /// Gets the system placement algorithm.
        /// </summary>
        public PlacementType SystemPlacement
        {
            get { return _systemPlacement; }
            set { _systemPlacement = value; }
        }

        /// <summary>
        /// Gets the list of locations where physical star systems spawn.
        /// </summary>
        public LocationEntry[] Locations
        {
            // Locations and SystemTypes have no setter; they are only filled by Create and stay
            // null until it has run.
            get { return _locations; }
        }

        /// <summary>
        /// Gets the list of physical star systems that are spawned in this quadrant type.
        /// </summary>
        public SystemTypeEntry[] SystemTypes
        {
            get { return _systemTypes; }
        }

        // ---------------- IRecord ----------------

        /// <summary>
        /// Overriden. See <see cref="IRecord"/>
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            // Every key is read with the indexer, so a record missing any of these properties
            // throws KeyNotFoundException and the whole quadrant type fails to load.
            _name = properties[prefix + "name"];
            _description = properties[prefix + "description"];
            // int.Parse throws FormatException on a blank or non-numeric value and
            // OverflowException outside the Int32 range; nothing here catches either.
            _minDistSystems = int.Parse(properties[prefix + "min dist between systems"]);
            // The placement text is converted by Enums.AsPlacementType; what it returns for an
            // unknown string depends on that method, not on this record.
            _systemPlacement = Enums.AsPlacementType(properties[prefix + "system placement"]);
            _maxWarpPoints = int.Parse(properties[prefix + "max warp points per sys"]);
            _minWarpPointAngle = int.Parse(properties[prefix + "min angle between wp"]);

            // Both lists are built by RecordUtil from a count key plus an item key, so the count
            // in the file decides how many entries are read.
            _locations = RecordUtil.CreateArray<LocationEntry>(properties, prefix, "number of locations", "location", gameData);
            // System types are looked up by the "type" item key, while locations use "location";
            // keep the two names distinct so entries are not mixed.
            _systemTypes = RecordUtil.CreateArray<SystemTypeEntry>(properties, prefix, "number of system types", "type", gameData);
        }

        /// <summary>
        /// Read-only game data: it is loaded but never written out.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Loads the list of quadrant types from file.
        /// </summary>
        /// <param name="resources"></param>
        /// <param name="modFolder"></param>
        /// <returns></returns>
        public static List<QuadrantType> Load(SE5Resources resources, string modFolder)
        {
            // A null second argument is passed to the parser, so no GameData reaches Create and
            // entries must not depend on it while loading from here.
            return RecordParser.ParseRecords<QuadrantType>(resources.GetResourcePath(modFolder, "Data\\QuadrantTypes.txt"), null);
        }
    }

    /// <summary>
    /// Defines an entry in a list of locations where physical star systems spawn.
    /// </summary>
    internal class LocationEntry : IRecord
    {
        private int _x;
        private int _y;
        private string _systemType;

        /// <summary>
        /// Creates an uninitalized quadrant system location.
        /// </summary>
        public LocationEntry()
        {
        }

        /// <summary>
        /// Gets the x coordinate of the system location.
        /// </summary>
        public int X
        {
            get { return _x; }
            set { _x = value; }
        }

        /// <summary>
        /// Gets the y coordinate of the system location.
        /// </summary>
        public int Y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// Gets the physical system name.
        /// </summary>
        public string SystemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }

        // ---------------- IRecord ----------------

        /// <summary>
        /// Overriden. See <see cref="IRecord"/>
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            // Coordinates are whole numbers taken as written, with no range check against the
            // quadrant bounds.
            _x = int.Parse(properties[prefix + "position x"]);
            _y = int.Parse(properties[prefix + "position y"]);
            // The system type is kept as a name string and is not checked against any known system
            // definition here.
            _systemType = properties[prefix + "system type"];
        }

        /// <summary>
        /// Read-only game data: it is loaded but never written out.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Defines an entry in the list of physical star systems that are spawned in the parent quadrant type.
    /// </summary>
    internal class SystemTypeEntry : IRecord
    {
        private int _weight;
        private string _systemType;

        /// <summary>
        /// Creates an uninitalized physical system entry.
        /// </summary>
        public SystemTypeEntry()
        {
        }

        /// <summary>
        /// Gets the weighted chance that this entry will be chosen for a location.
        /// </summary>
        public int Weight
        {
            get { return _weight; }
            set { _weight = value; }
        }

        /// <summary>
        /// Gets the name of the system definition.
        /// </summary>
        public string SystemType
        {
            get { return _systemType; }
            set { _systemType = value; }
        }

        // ---------------- IRecord ----------------

        /// <summary>
        /// Overriden. See <see cref="IRecord"/>
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            // The weight is read from the "chance" key; zero or negative values are not rejected
            // here.
            _weight = int.Parse(properties[prefix + "chance"]);
            _systemType = properties[prefix + "name"];
        }

        /// <summary>
        /// Read-only game data: it is loaded but never written out.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new NotSupportedException();
        }
    }
}
