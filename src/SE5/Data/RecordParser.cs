using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// Turns the records of a property file, the properties between two breaks, into IRecords.
    /// </summary>
    internal static class RecordParser
    {
        public static List<T> ParseRecords<T>(string fileName, GameData gameData) where T : IRecord, new()
        {
            using (PropertyStream stream = new PropertyStream(File.OpenText(fileName)))
            {
                return ParseRecords<T>(stream, gameData);
            }
        }

        /// <summary>
        /// Reads to the end of the stream. Each record's properties are handed to Create under
        /// lower-cased names, the form every Create reads; empty records are skipped.
        /// </summary>
        public static List<T> ParseRecords<T>(PropertyStream stream, GameData gameData) where T : IRecord, new()
        {
            List<T> records = new List<T>();
            Dictionary<string, string> properties = new Dictionary<string, string>();
            string name, value;
            bool more;
            do
            {
                more = stream.ReadNext(out name, out value);
                if (name != null)
                {
                    properties[name.ToLower()] = value;
                }
                else if (properties.Count > 0)
                {
                    T record = new T();
                    record.Create(properties, "", gameData);
                    records.Add(record);
                    properties = new Dictionary<string, string>();
                }
            } while (more);
            return records;
        }
    }
}
