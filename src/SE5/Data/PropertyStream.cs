using System;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// Reads the "Name := Value" lines of a game data or map file, one property per call. A blank
    /// line is a record break, given as a null name; lines without ":=" carry no property and are
    /// passed over.
    /// </summary>
    internal class PropertyStream : IDisposable
    {
        private TextReader _reader;

        public PropertyStream(TextReader reader)
        {
            _reader = reader;
        }

        /// <summary>
        /// Gives the next property with its name and value trimmed, the name as written. Returns
        /// false at the end of the stream.
        /// </summary>
        public bool ReadNext(out string name, out string value)
        {
            name = value = null;
            string line;
            while ((line = _reader.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    return true;
                }
                int separator = line.IndexOf(":=");
                if (separator >= 0)
                {
                    name = line.Substring(0, separator).Trim();
                    value = line.Substring(separator + 2).Trim();
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
