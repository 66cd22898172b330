using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// One system type record from SystemTypes.txt. Abilities and Objects have no setters and are
    /// only filled by Create.
    /// </summary>
    class SystemType : IRecord
    {
        private string _name;
        private string _description;
        private SystemPhysicalType _physicalType;
        private string _portraitBitmap;
        private int _portraitIndex;
        private bool _canEmpiresStartIn;
        private string _warpStellarAbilityType;
        private int _warpMinRadius;
        private int _warpMaxRadius;
        private string _chanceType;
        private AbilityEntry[] _abilities;
        private SystemObjectEntry[] _objects;
        private EffectNameEntry[] _blackHoleClouds;
        private int _blackHoleCloudTotal;
        private int _blackHoleDustTotal;
        private int _blackHoleCloudStartDist;
        private int _blackHoleDustStartDist;
        private float _blackHoleSpin;
        private float _blackHolePull;
        private string _blackHoleCenterXFile;

        public SystemType()
        {
        }

        /// <summary>
        /// Name of the system type.  Not really useful, I think.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Description of the system type in the format @TEXT_SYSTEM_XXXXX.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Physical type.
        /// </summary>
        public SystemPhysicalType PhysicalType
        {
            get { return _physicalType; }
            set { _physicalType = value; }
        }

        /// <summary>
        /// Name of the source bitmap for the collage image.  Probably not useful to us.
        /// </summary>
        public string PortraitBitmap
        {
            get { return _portraitBitmap; }
            set { _portraitBitmap = value; }
        }

        /// <summary>
        /// The index of the graphics to use in the collage.  Probably not useful to us.
        /// </summary>
        public int PortraitIndex
        {
            get { return _portraitIndex; }
            set { _portraitIndex = value; }
        }

        /// <summary>
        /// Determines if an Empire can start in this type of system.
        /// </summary>
        public bool CanEmpiresStartIn
        {
            get { return _canEmpiresStartIn; }
            set { _canEmpiresStartIn = value; }
        }

        /// <summary>
        /// Gets the list of attributes and values for this <see cref="SystemType"/>.
        /// </summary>
        public AbilityEntry[] Abilities
        {
            get { return _abilities; }
        }

        /// <summary>
        /// Stellar Ability Type a system of this type warps to.
        /// </summary>
        public string WarpStellarAbilityType
        {
            get { return _warpStellarAbilityType; }
            set { _warpStellarAbilityType = value; }
        }

        /// <summary>
        /// Minimum warp radius from the center.
        /// </summary>
        public int WarpMinRadius
        {
            get { return _warpMinRadius; }
            set { _warpMinRadius = value; }
        }

        /// <summary>
        /// Maximim warp radius from the center.
        /// </summary>
        public int WarpMaxRadius
        {
            get { return _warpMaxRadius; }
            set { _warpMaxRadius = value; }
        }

        /// <summary>
        /// The style used when placing objects in the system.
        /// </summary>
        public string ChanceType
        {
            get { return _chanceType; }
            set { _chanceType = value; }
        }

        /// <summary>
        /// List of objects that belong in this system.
        /// </summary>
        public SystemObjectEntry[] Objects
        {
            get { return _objects; }
        }

        /// <summary>
        /// List of Bitmap Effect Names for the gray clouds around the black hole.
        /// </summary>
        public EffectNameEntry[] BlackHoleClouds
        {
            get { return _blackHoleClouds; }
        }

        /// <summary>
        /// Total number of gray black hole clouds to create.
        /// </summary>
        public int BlackHoleCloudTotal
        {
            get { return _blackHoleCloudTotal; }
            set { _blackHoleCloudTotal = value; }
        }

        /// <summary>
        /// Total number of little gray dust particles around the black hole to create.
        /// </summary>
        public int BlackHoleDustTotal
        {
            get { return _blackHoleDustTotal; }
            set { _blackHoleDustTotal = value; }
        }

        public int BlackHoleCloudStartDist
        {
            get { return _blackHoleCloudStartDist; }
            set { _blackHoleCloudStartDist = value; }
        }

        public int BlackHoleDustStartDist
        {
            get { return _blackHoleDustStartDist; }
            set { _blackHoleDustStartDist = value; }
        }

        /// <summary>
        /// Speed at which to spin the black hole clouds around it.
        /// </summary>
        public float BlackHoleSpin
        {
            get { return _blackHoleSpin; }
            set { _blackHoleSpin = value; }
        }

        public float BlackHolePull
        {
            get { return _blackHolePull; }
            set { _blackHolePull = value; }
        }

        /// <summary>
        /// Name of the XFile to use when rendering the center of a black hole system.
        /// </summary>
        public string BlackHoleCenterXFile
        {
            get { return _blackHoleCenterXFile; }
            set { _blackHoleCenterXFile = value; }
        }

        /// <summary>
        /// Fills the record from lower-cased property keys under the given prefix. A missing key
        /// throws KeyNotFoundException and a malformed number throws FormatException, so every
        /// listed key must be present.
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _name = properties[prefix + "name"];
            _description = properties[prefix + "description"];
            _physicalType = Enums.AsSystemPhysicalType(properties[prefix + "system physical type"]);
            _portraitBitmap = properties[prefix + "portrait bitmap"];
            _portraitIndex = int.Parse(properties[prefix + "portrait picture index"]);
            // Only the exact string "TRUE" counts as true; any other value, including "true",
            // reads as false.
            _canEmpiresStartIn = properties[prefix + "empires can start in"] == "TRUE";
            _abilities = RecordUtil.CreateArray<AbilityEntry>(properties, prefix, "number of abilities", "ability", gameData);
            _warpStellarAbilityType = properties[prefix + "wp stellar abil type"];
            _warpMinRadius = int.Parse(properties[prefix + "wp min radius"]);
            _warpMaxRadius = int.Parse(properties[prefix + "wp max radius"]);
            _chanceType = properties[prefix + "chance type used"];
            _objects = RecordUtil.CreateArray<SystemObjectEntry>(properties, prefix, "number of system objs", "obj", gameData);
            // Black hole keys are read only for black hole systems, so other types need not define
            // them; their counts, distances and speeds stay zero and the center XFile stays null.
            if (_physicalType == SystemPhysicalType.BlackHole)
            {
                _blackHoleClouds = RecordUtil.CreateArray<EffectNameEntry>(properties, prefix, "number of black hole clouds", "black hole cloud", gameData);
                _blackHoleCloudTotal = int.Parse(properties[prefix + "black hole total clouds count"]);
                _blackHoleDustTotal = int.Parse(properties[prefix + "black hole total dust particles count"]);
                _blackHoleCloudStartDist = int.Parse(properties[prefix + "black hole clouds start distance"]);
                _blackHoleDustStartDist = int.Parse(properties[prefix + "black hole dust start distance"]);
                _blackHoleSpin = float.Parse(properties[prefix + "black hole spin speed per second"], CultureInfo.InvariantCulture);
                _blackHolePull = float.Parse(properties[prefix + "black hole pull speed per second"], CultureInfo.InvariantCulture);
                _blackHoleCenterXFile = properties[prefix + "black hole center xfile class object"];
            }
            else
            {
                // Non black hole types get an empty array rather than null, so callers can iterate
                // BlackHoleClouds without a null check.
                _blackHoleClouds = new EffectNameEntry[0];
            }
        }

        /// <summary>
        /// Read-only game data: it is loaded but never written out.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The system types file begins with a header block; the first blank-name entry after at
        /// least one header property ends it, and the rest of the stream is parsed as system type
        /// records. If no such break is read, header stays null.
        /// </summary>
        public static void Load(SE5Resources resources, string modFolder, out List<SystemType> systemTypes, out SystemTypesHeader header)
        {
            header = null;
            Dictionary<string, string> dictHeader = new Dictionary<string, string>();
            using (PropertyStream stream = new PropertyStream(File.OpenText(resources.GetResourcePath(modFolder, @"Data\SystemTypes.txt"))))
            {
                string propName, propValue;
                while (stream.ReadNext(out propName, out propValue))
                {
                    // A null name marks a record break; breaks seen before any header property are
                    // skipped so leading blank lines do not end the header early.
                    if (propName == null)
                    {
                        if (dictHeader.Count > 0)
                        {
                            header = new SystemTypesHeader();
                            // Header keys are stored lower-cased and read with an empty prefix,
                            // since the header is not nested under any record prefix.
                            header.Create(dictHeader, String.Empty, null);
                            dictHeader.Clear();
                            // Stop here so the stream is left at the first system type record for
                            // ParseRecords below.
                            break;
                        }
                    }
                    else
                    {
                        // Keys are lower-cased so lookups in Create match regardless of the file's
                        // capitalization; a repeated key keeps the last value.
                        dictHeader[propName.ToLower()] = propValue;
                    }
                }

                systemTypes = RecordParser.ParseRecords<SystemType>(stream, null);
            }
        }
    }
}
