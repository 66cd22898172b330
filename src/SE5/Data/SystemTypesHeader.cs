/*
 * Builds the system-types header record from a parsed property dictionary: the minimum and maximum
 * number of background images per system, the chance type records via RecordUtil, and the numbered
 * background image file names. Writing the record back out is not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Genesis.Utility;

namespace Genesis.SE5.Data
{
	internal class SystemTypesHeader : IRecord
	{
		// Model
		private int _sysBackImagesMin;
		private int _sysBackImagesMax;
		private String[] _backImages;
		private ChanceType[] _chanceTypes;

		#region Public members

		public int SystemBackImagesMin
		{
			get { return _sysBackImagesMin; }
			set { _sysBackImagesMin = value; }
		}

		public int SystemBackImagesMax
		{
			get { return _sysBackImagesMax; }
			set { _sysBackImagesMax = value; }
		}

		/// <summary>
		/// Gets (doesn't set) the array of background images available for external systems.
		/// </summary>
		public String[] BackgroundImages
		{
			// Returns the internal array itself, so changes a caller makes to it change this
			// record.
			get { return _backImages; }
		}

		/// <summary>
		/// Gets (doesn't set) the chance type records available for solar systems.
		/// </summary>
		public ChanceType[] ChanceTypes
		{
			get { return _chanceTypes; }
		}

		#endregion

		#region IRecord Members

		/// <summary>
		/// Each key is the prefix plus fixed text; a missing key throws from the dictionary indexer
		/// and a non-numeric value throws from int.Parse.
		/// </summary>
		public void Create(Dictionary<String, String> properties, String prefix, GameData gameData)
		{
			// Values
			_sysBackImagesMin = int.Parse(properties[prefix + "stellar background images min per system"]);
			_sysBackImagesMax = int.Parse(properties[prefix + "stellar background images max per system"]);

			// Chance types
			_chanceTypes = RecordUtil.CreateArray<ChanceType>(properties,
				prefix, "number of any chance types", "chance type", gameData);

			// Background images
			_backImages = new String[int.Parse(properties[prefix + "number of stellar background images"])];
			for (int i = 0; i < _backImages.Length; i++)
			{
				// Keys are numbered from 1: a count of 3 reads image 1 through image 3 filename
				// into slots 0 to 2.
				_backImages[i] = properties[String.Format("{0}stellar background image {1} filename", prefix, (i + 1))];
			}
		}

		public void Store(StreamWriter writer, String linePrefix)
		{
			// Any call throws, so this record can be loaded but never saved.
			throw new NotSupportedException();
		}

		#endregion
	}
}
