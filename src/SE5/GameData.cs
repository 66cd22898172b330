/*
 * Loads all data of one mod when constructed and keeps it for the editor: settings, system types
 * with their header, quadrant types, stellar object types, stellar ability types and system names,
 * each from the file the resources resolve for the mod. The loaders run in order, and the ability
 * types receive this GameData while construction is still under way, with every earlier field
 * already set. Afterwards the properties hand out the stored lists themselves, not copies, so a
 * caller that edits one changes the data for every user.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Genesis.SE5.Data;

namespace Genesis.SE5
{
    /// <summary>
    /// Everything read from one mod's data files. Each file is found through
    /// SE5Resources.GetResourcePath(modFolder, ...), so a mod's own file overrides the stock one.
    /// </summary>
    internal class GameData
    {
        private SE5Resources _resources;
        private string _modFolder;
        private GameSettings _settings;
        private List<SystemType> _systemTypes;
        private SystemTypesHeader _systemTypesHeader;
        private List<QuadrantType> _quadrantTypes;
        private List<StellarObjectType> _stellarObjectTypes;
        private List<StellarAbilityType> _stellarAbilityTypes;
        /// <summary>
        /// Filled by the constructor's loop, so it starts as an empty list rather than null.
        /// </summary>
        private List<string> _systemNames = new List<string>();

        /// <summary>
        /// Loads every file at once; a missing or malformed file throws, and nothing is kept.
        /// </summary>
        public GameData(SE5Resources resources, string modFolder)
        {
            _resources = resources;
            _modFolder = modFolder;
            _settings = GameSettings.Load(resources, modFolder);
            // One call fills two fields: the system type records and the header read with them.
            SystemType.Load(resources, modFolder, out _systemTypes, out _systemTypesHeader);
            _quadrantTypes = QuadrantType.Load(resources, modFolder);
            _stellarObjectTypes = StellarObjectType.Load(resources, modFolder);
            _stellarAbilityTypes = RecordParser.ParseRecords<StellarAbilityType>(resources.GetResourcePath(modFolder, @"Data\StellarAbilityTypes.txt"), this);

            // One "Name := ..." line a system name.
            using (PropertyStream stream = new PropertyStream(File.OpenText(resources.GetResourcePath(modFolder, @"Data\SystemNames.txt"))))
            {
                string name, value;
                while (stream.ReadNext(out name, out value))
                {
                    // Breaks come back with a null name and are skipped; every other property adds
                    // its value, whatever its name.
                    if (name != null)
                    {
                        _systemNames.Add(value);
                    }
                }
            }
        }

        public SE5Resources Resources { get { return _resources; } }
        public string ModFolder { get { return _modFolder; } }
        public GameSettings Settings { get { return _settings; } }
        public List<SystemType> SystemTypes { get { return _systemTypes; } }
        public SystemTypesHeader SystemTypesHeader { get { return _systemTypesHeader; } }
        public List<QuadrantType> QuadrantTypes { get { return _quadrantTypes; } }
        public List<StellarObjectType> StellarObjectTypes { get { return _stellarObjectTypes; } }
        public List<StellarAbilityType> StellarAbilityTypes { get { return _stellarAbilityTypes; } }
        public List<string> SystemNames { get { return _systemNames; } }

        /// <summary>
        /// The distinct sizes of the given physical type, smallest first.
        /// </summary>
        public List<string> GetSizes(StellarObjectPhysicalType physicalType)
        {
            // Types without a size are left out and duplicates are removed. The rest are ordered
            // by GetSizeInt rather than alphabetically, so planets give Small, Medium, Large,
            // Huge.
            return _stellarObjectTypes
                .Where(type => type.PhysicalType == physicalType && type.StellarSize != null)
                .Select(type => type.StellarSize)
                .Distinct()
                .OrderBy(size => StellarObjectType.GetSizeInt(size))
                .ToList();
        }
    }
}
