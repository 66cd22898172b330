using System;
using System.Collections.Generic;

using Genesis.SE5.Data;

namespace Genesis.SE5
{
	/// <summary>
	/// Storm stellar objects.  Empty space phenomena that might be found in random empty space.
	/// </summary>
	internal class Storm : StellarObject
	{
		public Storm(StellarObjectType type) :
			base(type)
		{
			Name = "Storm";
		}

		/// <summary>
		/// Picks a random storm type that matches the entry's size and specific name. "Any" matches
		/// every value.
		/// </summary>
		public static Storm CreateStorm(GameData gameData, SystemObjectEntry objEntry)
		{
			StellarObjectType type = null;
			Predicate<StellarObjectType> pred = delegate(StellarObjectType type2)
			{
				if ( type2.PhysicalType != StellarObjectPhysicalType.Storm )
					return false;

				// Check size.
				if ( objEntry.Size != "Any" && objEntry.Size != type2.StellarSize )
					return false;

				// Check specific type.
				if ( objEntry.SpecificObjectName != "Any" && objEntry.SpecificObjectName != type2.Name )
					return false;

				// This one meets all criteria.
				return true;
			};
			type = Universe.GetRandomObjectType(gameData, pred);
			// If nothing meets both criteria, any storm type is used, so a mismatched entry still
			// yields a storm.
			if ( type == null )
				// Retry using only non-detailed criteria.
				type = Universe.GetRandomObjectType(gameData, StellarObjectPhysicalType.Storm);
			return new Storm(type);
		}

		/// <summary>
		/// Builds a storm of the given type, then fills it from properties under prefix.
		/// </summary>
		public static Storm CreateStorm(Dictionary<string , string> properties , string prefix , StellarObjectType type , GameData gameData)
		{
			Storm newObj = new Storm(type);
			newObj.Create(properties , prefix , gameData);
			return newObj;
		}
	}
}
