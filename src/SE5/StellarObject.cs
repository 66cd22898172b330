/*
 * Base class for an object placed in a solar system: sector coordinates, a display name, a
 * StellarObjectType and a list of ability entries. CreateGeneric finds the type by name and passes
 * the record to the subclass factory for the record's physical type. Each factory relies on the
 * protected Create to read the common keys. Store writes those same fields back as padded "key :=
 * value" lines. The property-grid attributes expose Size, Name and the type name. The type-name
 * setter can only pick from a static table that UpdateStellarObjectTypes fills, and that table is
 * shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Genesis.SE5.Data;
using System.Collections;
using System.Drawing;

namespace Genesis.SE5
{
    class StellarObject
    {
        protected int _x;
        protected int _y;

        protected StellarObjectType _type;
        protected string _name;
        protected List<AbilityEntry> _abilities = new List<AbilityEntry>();

        public StellarObject(StellarObjectType type)
        {
            _type = type;
        }

        public int X { get { return _x; } set { _x = value; } }
        public int Y { get { return _y; } set { _y = value; } }

        [ReadOnly(true)]
        [DisplayName("Size")]
        [Browsable(true)]
        [Description("Stellar object size")]
        public string Size { get { return _type.StellarSize; } }

        [Browsable(true)]
        [DisplayName("Object Name")]
        public string Name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Shared by all instances and sorted by type name. It holds only the types whose physical
        /// type matched the object last passed to UpdateStellarObjectTypes.
        /// </summary>
        static SortedList<string, StellarObjectType> ObjectTypeValues = new SortedList<string,StellarObjectType>();
        /// <summary>
        /// Cached list of the keys in ObjectTypeValues. Null means GetObjectTypeStrings rebuilds it
        /// on its next call.
        /// </summary>
        static ICollection ObjectTypeStrings = null;

        internal StellarObjectType StellarObjectType { get { return _type; } set { _type = value; } }
        internal List<AbilityEntry> Abilities { get { return _abilities; } }

        public void AddRandomAbilities(GameData gameData, string stellarAbilType)
        {
            // Tracks ability types added during this call, so a type listed twice is added at most
            // once. Abilities already on the object before the call are not checked.
            List<string> addedAbilities = new List<string>(2);
            foreach (StellarAbilityType sat in gameData.StellarAbilityTypes)
            {
                if (sat.Name == stellarAbilType)
                {
                    for (int i = 0; i < sat.Abilities.Length; i++)
                    {
                        // Next(1000) returns 0 to 999, so Chance works as a per-thousand value. A
                        // Chance of 250 passes for rolls 0 to 249, which is 25%. A Chance of 1000
                        // or more always passes, and 0 or less never does.
                        int rand = Universe.rand.Next(1000);
                        if (rand < sat.Abilities[i].Chance && !addedAbilities.Contains(sat.Abilities[i].AbilityType))
                        {
                            // Cloning gives this object its own entry instead of sharing the one
                            // held by the stellar ability type.
                            _abilities.Add(sat.Abilities[i].Clone());
                            addedAbilities.Add(sat.Abilities[i].AbilityType);
                        }
                    }
                    // Only the first stellar ability type with a matching name is used. Later ones
                    // with the same name are ignored.
                    break;
                }
            }
        }

        public virtual void Store(System.IO.StreamWriter writer, string prefix)
        {
            // Each key is left-aligned in a 50-character field, followed by ":= value". The
            // location is written as "x, y", the same comma form that Create splits apart.
            writer.WriteLine("{0,-50}:= {1}", prefix + "Physical Type", Enums.AsString(_type.PhysicalType));
            writer.WriteLine("{0,-50}:= {1}", prefix + "Sector Location", String.Format("{0}, {1}", _x, _y));
            writer.WriteLine("{0,-50}:= {1}", prefix + "Name", _name);
            writer.WriteLine("{0,-50}:= {1}", prefix + "Stellar Object Name", _type.Name);
            writer.WriteLine("{0,-50}:= {1}", prefix + "Number of Abilities", _abilities.Count);
            for (int i = 0; i < _abilities.Count; i++)
            {
                // Ability prefixes are 1-based. With prefix "Object 3 ", the first entry is
                // written under "Object 3 Ability 1 ".
                _abilities[i].Store(writer, String.Format("{0}Ability {1} ", prefix, i + 1));
            }
        }

        /// <summary>
        /// Reads the fields shared by all subclasses from the same prefixed record. The subclass
        /// factories call it after the constructor has set the type.
        /// </summary>
        protected void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _name = properties[prefix + "name"];

            string sectorLoc = properties[prefix + "sector location"];
            // For "12, 7" the comma is at index 2, so x parses from "12" and y from the trimmed "
            // 7". With no comma, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException.
            int commaIndex = sectorLoc.IndexOf(',');
            _x = Int32.Parse(sectorLoc.Substring(0, commaIndex).Trim());
            _y = Int32.Parse(sectorLoc.Substring(commaIndex + 1).Trim());
            // Clearing first means that calling Create again replaces the abilities instead of
            // adding to them.
            _abilities.Clear();
            _abilities.AddRange(RecordUtil.CreateArray<AbilityEntry>(properties, prefix, "number of abilities", "ability", gameData));
        }

        public static StellarObject CreateGeneric(Dictionary<string, string> properties, string prefix, GameData gameData, SolarSystem parentSystem)
        {
            StellarObjectType type = null;
            string stellarObjectTypeName = properties[prefix + "stellar object name"];
            // Linear search by exact name. If several types share a name, the first one in
            // gameData's order wins.
            foreach (StellarObjectType curType in gameData.StellarObjectTypes)
            {
                if (curType.Name == stellarObjectTypeName)
                {
                    type = curType;
                    break;
                }
            }
            if (type == null)
            {
                throw new ApplicationException(String.Format("Failed to load stellar object because the stellar object type was unrecognized: {0}", stellarObjectTypeName));
            }
            // The subclass comes from the record's own physical type, not from the matched type's
            // PhysicalType. A DestroyedStar record is built as a Star.
            StellarObjectPhysicalType physicalType = Enums.AsStellarObjectPhysicalType(properties[prefix + "physical type"]);
            switch (physicalType)
            {
                case StellarObjectPhysicalType.Asteroids:
                    return Asteroid.CreateAsteroid(properties, prefix, type, gameData);
                case StellarObjectPhysicalType.DestroyedStar:
                case StellarObjectPhysicalType.Star:
                    return Star.CreateStar(properties, prefix, type, gameData);
                case StellarObjectPhysicalType.Planet:
                    return Planet.CreatePlanet(properties, prefix, type, gameData);
                case StellarObjectPhysicalType.Storm:
                    return Storm.CreateStorm(properties, prefix, type, gameData);
                case StellarObjectPhysicalType.WarpPoint:
                    return WarpPoint.CreateWarpPoint(properties, prefix, type, gameData, parentSystem);
                default:
                    throw new ApplicationException(String.Format("Failed to load stellar object because the physical type was unrecognized: {0}", stellarObjectTypeName));
            }
        }

        [Editor(typeof(StellarObjectTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DisplayName("Stellar Object Type")]
        public string StellarObjectTypeName { get { return _type.Name; } set { _type = ObjectTypeValues[value]; } }
        /// <summary>
        /// Builds the key list once and caches it. The keys come out in the sorted order of the
        /// SortedList.
        /// </summary>
        private static ICollection GetObjectTypeStrings()
        {
            if (ObjectTypeStrings == null)
            {
                ArrayList strings = new ArrayList();

                foreach (KeyValuePair<string, StellarObjectType> kvp in ObjectTypeValues)
                {
                    strings.Add(kvp.Key);
                }

                ObjectTypeStrings = strings;
            }

            return ObjectTypeStrings;
        }
        /// <summary>
        /// Clearing the cache first keeps GetObjectTypeStrings from returning names from an earlier
        /// physical type. Call this before the type-name setter is used on obj, or on any object
        /// with the same physical type.
        /// </summary>
        public static void UpdateStellarObjectTypes(GameData gameData, StellarObject obj)
        {
            ObjectTypeStrings = null;

            ObjectTypeValues.Clear();
            foreach (StellarObjectType type in gameData.StellarObjectTypes)
            {
                if (type.PhysicalType == obj._type.PhysicalType)
                {
                    // Assigning through the indexer lets a repeated name overwrite the earlier
                    // entry, so the last type wins. SortedList.Add would throw on the duplicate
                    // instead.
                    ObjectTypeValues[type.Name] = type;
                }
            }
        }
    }
}
