/*
 * Records are created from prefixed key-value properties and stored to a StreamWriter.
 */
using System.IO;
using System.Collections.Generic;
using SD = System.Drawing;

namespace Genesis.SE5.Data
{
    interface IRecord
    {
        void Create(Dictionary<string, string> properties, string prefix, GameData gameData);
        void Store(StreamWriter writer, string linePrefix);
    }
}
