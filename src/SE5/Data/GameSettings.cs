using System.Globalization;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// Galaxy layout values read from Settings.txt. Built only through Load, and any setting
    /// missing from the file stays zero.
    /// </summary>
    class GameSettings
    {
        private double _hexSide;
        private double _systemPointRadius;
        private int _systemHexWidth;
        private int _systemHexHeight;
        private int _maxSystems;

        private GameSettings()
        {
        }

        /// <summary>
        /// The scaling size of a hex.  Size is represented in points, not hex size as a distance from corner to corner.  1 hex side would be 1.0f with a height of 1.7320508f, or Sqrt(3).
        /// </summary>
        public double HexSize
        {
            get { return _hexSide; }
        }

        /// <summary>
        /// The radius of the system points.
        /// </summary>
        public double SystemPointRadius
        {
            get { return _systemPointRadius; }
        }

        /// <summary>
        /// The width of a system in hexes.
        /// </summary>
        public int SystemHexWidth
        {
            get { return _systemHexWidth; }
        }

        /// <summary>
        /// The height of a system in hexes.
        /// </summary>
        public int SystemHexHeight
        {
            get { return _systemHexHeight; }
        }

        /// <summary>
        /// The maximum number of systems in a galaxy.
        /// </summary>
        public int MaxSystems
        {
            get { return _maxSystems; }
        }

        /// <summary>
        /// Reads every property in the file and matches names exactly, including capitalization,
        /// unlike the lower-cased system type keys; unknown names and record breaks are ignored,
        /// and a repeated name keeps the last value.
        /// </summary>
        public static GameSettings Load(SE5Resources resources, string modFolder)
        {
            GameSettings settings = new GameSettings();
            using (PropertyStream stream = new PropertyStream(File.OpenText(resources.GetResourcePath(modFolder, @"Data\Settings.txt"))))
            {
                string propName, propValue;
                while (stream.ReadNext(out propName, out propValue))
                {
                    switch (propName)
                    {
                        case "Maximum Number Of Systems":
                            settings._maxSystems = int.Parse(propValue);
                            break;
                        case "System Hex Side Point Width":
                            // Stored as the hex side length in points; a hex with side 1.0 is
                            // Sqrt(3), about 1.732, tall.
                            settings._hexSide = double.Parse(propValue, CultureInfo.InvariantCulture);
                            break;
                        case "System Width In Hexes":
                            settings._systemHexWidth = int.Parse(propValue);
                            break;
                        case "System Height In Hexes":
                            settings._systemHexHeight = int.Parse(propValue);
                            break;
                        case "System Point Radius From Center":
                            settings._systemPointRadius = double.Parse(propValue, CultureInfo.InvariantCulture);
                            break;
                        default:
                            break;
                    }
                }
            }
            return settings;
        }
    }
}
