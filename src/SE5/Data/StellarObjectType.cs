/*
 * Describes one kind of stellar object loaded from a record file, with common display data plus
 * fields that apply only to planets, stars, storms, asteroid fields or warp points. Load passes
 * the resolved path of Data\StellarObjectTypes.txt to RecordParser.ParseRecords, which returns the
 * list of instances. Create fills each instance from a key/value dictionary whose keys all start
 * with the record prefix. The physical type read first decides which extra keys are needed.
 * GetSizeInt turns the shared size strings into numeric ranks so that sizes can be compared.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Genesis.SE5.Data
{
    class StellarObjectType : IRecord
    {
        /// <summary>
        /// The size string that GetSizeInt ranks as 0, below every named size.
        /// </summary>
        public const string AnySize = "Any";

        string _name;
        StellarObjectPhysicalType _physicalType;
        string _XFileClassName;
        float _maxModelSize;
        int _hexSize;
        int _blockedHexRadius;
        int _pictureIndex;
        string _portraitFileName;
        string _largePortraitFileName;
        string _description;
        /// <summary>
        /// One field holds the size for every physical type. Create fills it from whichever key
        /// matches the type, such as "planet size", "star size" or "warp point size".
        /// </summary>
        string _stellarSize;

        PlanetComposition _planetComp;
        PlanetAtmosphere _planetAtmos;
        string _planetGravityFormula;
        string _planetTempFormula;
        string _planetRadiationFormula;
        string _planetSurfaceEmpty;
        string _planetSurfaceColonized;

        StarAge _starAge;
        StarColor _starColor;
        StarLuminosity _starLuminosity;

        PlanetComposition _fieldType;

        bool _warpPointOneWay;
        bool _warpPointUnusual;

        public StellarObjectType()
        {
        }

        public string Name { get { return _name; } }
        public StellarObjectPhysicalType PhysicalType { get { return _physicalType; } }
        public int HexSize { get { return _hexSize; } }
        public int BlockedHexRadius { get { return _blockedHexRadius; } }
        public string Description { get { return _description; } }

        public StarAge StarAge { get { return _starAge; } }
        public StarColor StarColor { get { return _starColor; } }
        public StarLuminosity StarLuminosity { get { return _starLuminosity; } }
        public string StellarSize { get { return _stellarSize; } }

        public PlanetAtmosphere PlanetAtmos { get { return _planetAtmos; } }
        public PlanetComposition PlanetComp { get { return _planetComp; } }

        public PlanetComposition FieldComp { get { return _fieldType; } }

        public int PictureIndex { get { return _pictureIndex; } }
        #region IRecord Members

        /// <summary>
        /// Common keys must all be present. Per-type keys are read only for the matching physical
        /// type, so fields for other types keep their defaults. DestroyedStar matches no branch, so
        /// its StellarSize stays null. Numbers are read with a "." decimal point in any culture.
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _name = properties[prefix + "stellar object name"];
            _physicalType = Enums.AsStellarObjectPhysicalType(properties[prefix + "physical type"]);

            _XFileClassName = properties[prefix + "xfile class name"];
            // Integer fields below are parsed without an explicit culture. Only this float uses
            // the invariant culture, so "1.5" reads as 1.5 in every locale.
            _maxModelSize = float.Parse(properties[prefix + "maximum model size"], CultureInfo.InvariantCulture);
            _hexSize = Int32.Parse(properties[prefix + "hex size"]);
            _pictureIndex = Int32.Parse(properties[prefix + "picture index"]);
            _portraitFileName = properties[prefix + "portrait filename"];
            _largePortraitFileName = properties[prefix + "large portrait filename"];
            _description = properties[prefix + "description"];
            if (_physicalType == StellarObjectPhysicalType.Planet)
            {
                _stellarSize = properties[prefix + "planet size"];
                _planetAtmos = Enums.AsPlanetAtmosphere(properties[prefix + "planet atmosphere"]);
                _planetComp = Enums.AsPlanetComposition(properties[prefix + "planet physical type"]);
                _planetGravityFormula = properties[prefix + "planet gravity"];
                _planetRadiationFormula = properties[prefix + "planet radiation"];
                _planetTempFormula = properties[prefix + "planet temperature"];
                _planetSurfaceEmpty = properties[prefix + "planet surface empty"];
                _planetSurfaceColonized = properties[prefix + "planet surface colonized"];
            }
            else if (_physicalType == StellarObjectPhysicalType.Star)
            {
                _stellarSize = properties[prefix + "star size"];
                _starAge = Enums.AsStarAge(properties[prefix + "star age"]);
                _starColor = Enums.AsStarColor(properties[prefix + "star color"]);
                _starLuminosity = Enums.AsStarLuminosity(properties[prefix + "star luminosity"]);
            }
            else if (_physicalType == StellarObjectPhysicalType.Storm)
            {
                _stellarSize = properties[prefix + "storm size"];
            }
            else if (_physicalType == StellarObjectPhysicalType.Asteroids)
            {
                _stellarSize = properties[prefix + "field size"];
                _fieldType = Enums.AsPlanetComposition(properties[prefix + "field physical type"]);
            }
            else if (_physicalType == StellarObjectPhysicalType.WarpPoint)
            {
                _stellarSize = properties[prefix + "warp point size"];
                // String equality is case-sensitive, so only the exact text "TRUE" gives true.
                // "true" or "Yes" give false.
                _warpPointOneWay = properties[prefix + "warp point one-way"] == "TRUE";
                _warpPointUnusual = properties[prefix + "unusual"] == "TRUE";
            }

            //an extra property, so that we can stay compatible
            string key = prefix + "blocked hex radius";
            // Records without this key leave _blockedHexRadius at its default of 0, so older data
            // files still load.
            if (properties.ContainsKey(key))
            {
                _blockedHexRadius = Int32.Parse(properties[key]);
            }
        }

        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        public static List<StellarObjectType> Load(SE5Resources resources, string modFolderName)
        {
            // The mod folder name lets resources choose the copy of the data file to read. The
            // list is in the order ParseRecords returns.
            return RecordParser.ParseRecords<StellarObjectType>(resources.GetResourcePath(modFolderName, "Data\\StellarObjectTypes.txt"), null);
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Ranks sizes from 0 for AnySize up to 5 for "Huge". For example, "Medium" gives 3.
        /// Matching is exact and case-sensitive, so "medium", an unknown name or null all fall to
        /// the default rank of 6.
        /// </summary>
        public static int GetSizeInt(string sizeString)
        {
            switch (sizeString)
            {
                case AnySize:
                    return 0;
                case "Tiny":
                    return 1;
                case "Small":
                    return 2;
                case "Medium":
                    return 3;
                case "Large":
                    return 4;
                case "Huge":
                    return 5;
                default:
                    return 6;
            }
        }
    }
}
