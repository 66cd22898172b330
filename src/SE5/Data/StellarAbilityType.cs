using System;
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    /// <summary>
    /// A named set of abilities that objects of a system type may get, each with its own chance.
    /// </summary>
    internal class StellarAbilityType : IRecord
    {
        private string _name;
        private StellarAbilityEntry[] _abilities;

        public StellarAbilityType()
        {
        }

        public string Name
        {
            get { return _name; }
        }

        public StellarAbilityEntry[] Abilities
        {
            get { return _abilities; }
        }

        public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            _name = properties[prefix + "name"];
            _abilities = RecordUtil.CreateArray<StellarAbilityEntry>(properties, prefix, "number of abilities", "ability", gameData);
        }

        /// <summary>
        /// Read-only game data: it is loaded but never written out.
        /// </summary>
        public void Store(StreamWriter writer, string linePrefix)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// An ability of a stellar ability type with its chance out of 1000.
    /// </summary>
    internal class StellarAbilityEntry : AbilityEntry
    {
        private int _chance;

        public int Chance
        {
            get { return _chance; }
        }

        public override void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
        {
            base.Create(properties, prefix, gameData);
            _chance = int.Parse(properties[prefix + "chance"]);
        }
    }
}
