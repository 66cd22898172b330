/*
 * Record types filled from a flat key/value dictionary, where every key is the caller's prefix
 * plus a fixed name. ChanceType reads a name and three arrays of ChanceTypeEntry, for planet
 * sizes, atmospheres and compositions. Each array is built by RecordUtil.CreateArray from a count
 * key and a per-entry key. Each entry reads a type string and an integer chance. Neither type can
 * be written back, because Store always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Genesis.SE5.Data
{
    internal class ChanceType : IRecord
    {
		#region Construction
		public ChanceType()
		{
		}
		#endregion Construction

		#region Properties
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// This and the other two arrays stay null until Create has run.
		/// </summary>
		public ChanceTypeEntry[] PlanetSizeEntries
		{
			get { return _planetSizeEntries; }
		}

		public ChanceTypeEntry[] AtmosEntries
		{
			get { return _atmosEntries; }
		}

		public ChanceTypeEntry[] PlanetCompEntries
		{
			get { return _planetCompEntries; }
		}
		#endregion Properties

		#region Methods
		public void Create(Dictionary<string, string> properties, string prefix, GameData gameData)
		{
			// A missing key makes the dictionary indexer throw KeyNotFoundException, which aborts
			// the whole record.
			_name = properties[prefix + "name"];
			_planetSizeEntries = RecordUtil.CreateArray<ChanceTypeEntry>(properties, prefix, "number of any planet sizes", "any size", gameData);
			_atmosEntries = RecordUtil.CreateArray<ChanceTypeEntry>(properties, prefix, "number of any planet atmospheres", "any atmos", gameData);
			_planetCompEntries = RecordUtil.CreateArray<ChanceTypeEntry>(properties, prefix, "number of any planet compositions", "any comp", gameData);
		}

		public void Store(StreamWriter writer, string linePrefix)
		{
			throw new NotSupportedException();
		}
		#endregion Methods

		#region Private Members
		string _name;
		ChanceTypeEntry[] _planetSizeEntries;
		ChanceTypeEntry[] _atmosEntries;
		ChanceTypeEntry[] _planetCompEntries;
		#endregion Private Members
    }


    internal class ChanceTypeEntry : IRecord
	{
		#region Construction
		public ChanceTypeEntry()
		{
		}
		#endregion Construction

		#region Properties
		public string Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public int Chance
		{
			get { return _chance; }
			set { _chance = value; }
		}
		#endregion Properties

		#region Methods
		public void Create(Dictionary<string,string> properties , string prefix , GameData gameData)
		{
			_type = properties[prefix + "type"];
			// A non-numeric or out-of-range chance makes Int32.Parse throw FormatException or
			// OverflowException.
			_chance = Int32.Parse(properties[prefix + "chance"]);
		}

		public void Store(StreamWriter writer , string linePrefix)
		{
			throw new NotSupportedException();
		}
        #endregion Methods

        #region Private Members
        string _type;
		int _chance;
		#endregion Private Members
	}
}
