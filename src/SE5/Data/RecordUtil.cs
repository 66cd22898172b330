/*
 * Builds a record array whose length is parsed from a count property, and creates each record from
 * its own 1-based numbered key prefix.
 */
using System;
using System.Collections.Generic;

namespace Genesis.SE5.Data
{
	internal class RecordUtil
	{
		public static T[] CreateArray<T>(Dictionary<String, String> properties,
			String parentPrefix, String countProp, String arrayName,
			GameData gameData) where T : IRecord, new()
		{
			T[] result = new T[int.Parse(properties[parentPrefix + countProp])];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = new T();
				// For example, parentPrefix "Ship " with arrayName "Weapon" gives "Ship Weapon 1
				// ".
				result[i].Create(properties, String.Format("{0}{1} {2} ",
					parentPrefix, arrayName, i + 1), gameData);
			}
			return result;
		}
	}
}
