using System;
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// One object placed in a system type. Star and planet fields are only filled when the physical
    /// type uses them.
    /// </summary>
    class SystemObjectEntry : IRecord
    {
        private SystemObjectPhysicalType _physicalType;
        private string _positionString;
        private PositionType _positionType;
        private int _positionValue1;
        private int _positionValue2;
        private string _abilityType;
        private string _specificObjectName;
        private string _size;
        private StarAge _age;
        private StarLuminosity _luminosity;
        private StarColor _color;
        private PlanetAtmosphere _atmosphere;
        private PlanetComposition _composition;

        public SystemObjectEntry()
        {
        }

        public SystemObjectPhysicalType PhysicalType
        {
            get { return _physicalType; }
            set { _physicalType = value; }
        }

        /// <summary>
        /// The full formatted position string.
        /// </summary>
        public string PositionString
        {
            get { return _positionString; }
            // Setting the string reparses it into Position and the two values; on a bad format the
            // string has already been stored but the exception still propagates.
            set
            {
                _positionString = value;
                if (Util.ParsePositionType(_positionString, out _positionType, out _positionValue1, out _positionValue2) == false)
                {
                    throw new FormatException("Format of the position string is invalid");
                }
            }
        }

        /// <summary>
        /// The position type of this object.
        /// </summary>
        public PositionType Position
        {
            get { return _positionType; }
            set { _positionType = value; }
        }

        /// <summary>
        /// The first value for the position type.  For example random range, specific distance, etc.
        /// </summary>
        public int PositionValue1
        {
            get { return _positionValue1; }
            set { _positionValue1 = value; }
        }

        /// <summary>
        /// The second value for the position type.  For example random range, specific angle (in hex degrees), etc.
        /// </summary>
        public int PositionValue2
        {
            get { return _positionValue2; }
            set { _positionValue2 = value; }
        }

        /// <summary>
        /// The type of stellar ability.
        /// </summary>
        public string AbilityType
        {
            get { return _abilityType; }
            set { _abilityType = value; }
        }

        /// <summary>
        /// The specific name of an object, like Sol for Sol, or ACTUALLY_NAMED_EARTH_PLANET for Earth.
        /// </summary>
        public string SpecificObjectName
        {
            get { return _specificObjectName; }
            set { _specificObjectName = value; }
        }

        /// <summary>
        /// The size of the object (for IBJX that's diameter in KM, for other objects it should be an ability type).
        /// </summary>
        public string Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// For planets, the type of atmosphere.
        /// </summary>
        public PlanetAtmosphere Atmosphere
        {
            get { return _atmosphere; }
            set { _atmosphere = value; }
        }

        /// <summary>
        /// For planets and asteroids, the type of composition.
        /// </summary>
        public PlanetComposition Composition
        {
            get { return _composition; }
            set { _composition = value; }
        }

        /// <summary>
        /// For stars, the type of color.
        /// </summary>
        public StarColor Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// For stars, the type of luminosity.
        /// </summary>
        public StarLuminosity Luminosity
        {
            get { return _luminosity; }
            set { _luminosity = value; }
        }

        /// <summary>
        /// For stars, the star age.
        /// </summary>
        public StarAge Age
        {
            get { return _age; }
            set { _age = value; }
        }

        /// <summary>
        /// The position is parsed immediately so a malformed entry fails while loading instead of
        /// later when the system is built.
        /// </summary>
        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _physicalType = Enums.AsSystemObjectPhysicalType(properties[prefix + "physical type"]);
            _positionString = properties[prefix + "position"];
            if (Util.ParsePositionType(_positionString, out _positionType, out _positionValue1, out _positionValue2) == false)
            {
                throw new FormatException("Format of the position string is invalid");
            }
            _abilityType = properties[prefix + "stellar abil type"];
            _specificObjectName = properties[prefix + "specific stellar obj name"];
            _size = properties[prefix + "size"];
            // Only stars read color, luminosity and age, so other object types need not define
            // those keys; unread enum fields keep their default value.
            if (_physicalType == SystemObjectPhysicalType.Star)
            {
                _color = Enums.AsStarColor(properties[prefix + "color"]);
                _luminosity = Enums.AsStarLuminosity(properties[prefix + "luminosity"]);
                _age = Enums.AsStarAge(properties[prefix + "age"]);
            }
            else if (_physicalType == SystemObjectPhysicalType.Planet || _physicalType == SystemObjectPhysicalType.Asteroids)
            {
                _atmosphere = Enums.AsPlanetAtmosphere(properties[prefix + "atmosphere"]);
                _composition = Enums.AsPlanetComposition(properties[prefix + "composition"]);
            }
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
