/*
 * Reads one bitmap effect name from a record's properties under a key prefix, and writes it back
 * as a single padded name-value line.
 */
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    class EffectNameEntry : IRecord
    {
        private string _name;

        public EffectNameEntry()
        {
        }

        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            // A missing key makes the dictionary indexer throw KeyNotFoundException.
            _name = properties[prefix + "bitmap effect name"];
        }

        public void Store(StreamWriter writer, string linePrefix)
        {
            // The label is left-aligned in a 50-character field, so the ":=" separators line up
            // across lines.
            writer.WriteLine("{0,-50}:= {1}", linePrefix + "Bitmap Effect Name", _name);
        }
    }
}
