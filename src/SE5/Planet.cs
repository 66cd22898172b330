/*
 * A planet object whose minerals, organics, radioactives, conditions, gravity, temperature and
 * radiation are rolled at random in the constructor. One CreatePlanet factory picks a planet type
 * by weighted rolls against a chance table, retrying until a type fits; the other rebuilds a
 * planet from a key-value dictionary. Store writes padded "key := value" lines, and the dictionary
 * factory reads the planet fields back under lower-case forms of those keys, overwriting the
 * values rolled at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Genesis.SE5
{
	class Planet : StellarObject
	{

		#region data
		/// <summary>
		/// Resource values are rolled from 0 to 149 at construction.
		/// </summary>
		private int _valueMin;
		private int _valueOrg;
		private int _valueRad;

		private double _conditions;
		private double _gravity;
		private int _temp;
		private int _radiation;

		[DisplayName("Value Minerals")]
		[Browsable(true)]
		public int ValueMin
		{
			get { return _valueMin; }
			set { _valueMin = value; }
		}
		[DisplayName("Value Organics")]
		[Browsable(true)]
		public int ValueOrg
		{
			get { return _valueOrg; }
			set { _valueOrg = value; }
		}
		[DisplayName("Value Radioactives")]
		[Browsable(true)]
		public int ValueRad
		{
			get { return _valueRad; }
			set { _valueRad = value; }
		}
		[DescriptionAttribute("Gravity has no affect on gameplay.")]
		[DisplayName("Gravity")]
		[Browsable(true)]
		public double Gravity
		{
			get { return _gravity; }
			set { _gravity = value; }
		}
		[DescriptionAttribute("Temperature has no affect on gameplay.")]
		[DisplayName("Temperature")]
		[Browsable(true)]
		public int Temperature
		{
			get { return _temp; }
			set { _temp = value; }
		}
		[DescriptionAttribute("Radiation has no affect on gameplay.")]
		[DisplayName("Radiation")]
		[Browsable(true)]
		public int Radiation
		{
			get { return _radiation; }
			set { _radiation = value; }
		}
		[DescriptionAttribute("Planet conditions affect happiness and population growth.  Range is 0.0 to 1.5")]
		[DisplayName("Conditions")]
		[Browsable(true)]
		public double Conditions
		{
			get { return _conditions; }
			set { _conditions = value; }
		}
		[DescriptionAttribute("Planet atmosphere type")]
		[DisplayName("Atmosphere")]
		[ReadOnly(true)]
		[Browsable(true)]
		public string Atmosphere
		{
			// Derived from the type, so it has no setter and follows whatever type the planet was
			// built with.
			get { return _type.PlanetAtmos.AsString(); }
		}
		[DescriptionAttribute("Planet composition type")]
		[DisplayName("Composition")]
		[ReadOnly(true)]
		[Browsable(true)]
		public string Composition
		{
			get { return _type.PlanetComp.AsString(); }
		}
		#endregion

		#region construction
		public Planet(Genesis.SE5.Data.StellarObjectType type)
			: base(type)
		{
			this.Name = "Planet";
			int size = Genesis.SE5.Data.StellarObjectType.GetSizeInt(type.StellarSize);
			
			// NextDouble lies in [0, 1), so this is [0, 1.5); rounding to two places can still
			// give 1.5, e.g. 1.497 becomes 1.5.
			_conditions = Genesis.SE5.Universe.rand.NextDouble() * 1.5;
			_conditions = System.Math.Round(_conditions, 2);
			_valueMin = Genesis.SE5.Universe.rand.Next(150);
			_valueOrg = Genesis.SE5.Universe.rand.Next(150);
			_valueRad = Genesis.SE5.Universe.rand.Next(150);
			// Gravity is size squared times a factor in [0.8, 1.25), divided by 2.5 for gas giants
			// and 10 otherwise; for size 3 and factor 1.0 that is 0.9, or 3.6 for a gas giant.
			if (type.PlanetComp == PlanetComposition.GasGiant)
				_gravity = size * ((size * (0.8 + Genesis.SE5.Universe.rand.NextDouble() * .45)) /2.5);
			else
				_gravity = size * ((size * (0.8 + Genesis.SE5.Universe.rand.NextDouble() * .45)) / 10.0);
			_gravity = System.Math.Round(_gravity, 2);
			// Two rolls plus 50 give a range of 50 to 348.
			_radiation = Genesis.SE5.Universe.rand.Next(200) + Genesis.SE5.Universe.rand.Next(100) + 50;
			
			
			// Ice planets get -240 to -1; all others get 800 minus the product of two rolls of 0
			// to 29, so -41 to 800.
			if (type.PlanetComp == PlanetComposition.Ice)
				_temp = Genesis.SE5.Universe.rand.Next(240) - 240;
			else
				_temp = 800 - Genesis.SE5.Universe.rand.Next(30) * Genesis.SE5.Universe.rand.Next(30);
		}
		#endregion

		#region method
		/// <summary>
		/// Rolls size, atmosphere and composition for fields left as "Any", then retries
		/// until some planet type matches. It never returns null. If no type can match the fixed
		/// fields, the loop does not end.
		/// </summary>
		public static Planet CreatePlanet(Genesis.SE5.GameData gameData, Genesis.SE5.Data.SystemObjectEntry objEntry,
			Genesis.SE5.Data.ChanceType chanceType)
		{
			Data.StellarObjectType findType = null;
			Predicate<Data.StellarObjectType> predicate;
			int index;
			
			do
			{
				string findSize = objEntry.Size;
				if (objEntry.Size == "Any")
				{
					// Weighted roll: a number from 0 to 99 is reduced by each entry's chance until
					// it falls under one; with chances 30, 50, 20 and a roll of 45, 45 minus 30
					// leaves 15, which selects the second entry.
					index = Universe.rand.Next(100);
					for (int i = 0; i < chanceType.PlanetSizeEntries.Length; i++)
					{
						if (index < chanceType.PlanetSizeEntries[i].Chance)
						{
							findSize = chanceType.PlanetSizeEntries[i].Type;
							break;
						}
						else
							index -= chanceType.PlanetSizeEntries[i].Chance;
					}
				}

				// If the chances add up to less than the roll, no entry is taken and the field
				// keeps Any; the same holds for size and composition.
				PlanetAtmosphere findAtmos = objEntry.Atmosphere;
				if (objEntry.Atmosphere == PlanetAtmosphere.Any)
				{
					index = Universe.rand.Next(100);
					for (int i = 0; i < chanceType.AtmosEntries.Length; i++)
					{
						if (index < chanceType.AtmosEntries[i].Chance)
						{
							findAtmos = Enums.AsPlanetAtmosphere(chanceType.AtmosEntries[i].Type);
							break;
						}
						else
							index -= chanceType.AtmosEntries[i].Chance;
					}
				}

				PlanetComposition findComp = objEntry.Composition;
				if (objEntry.Composition == PlanetComposition.Any)
				{
					index = Universe.rand.Next(100);
					for (int i = 0; i < chanceType.PlanetCompEntries.Length; i++)
					{
						if (index < chanceType.PlanetCompEntries[i].Chance)
						{
							findComp = Enums.AsPlanetComposition(chanceType.PlanetCompEntries[i].Type);
							break;
						}
						else
							index -= chanceType.PlanetCompEntries[i].Chance;
					}
				}
				// create a search predicate
				predicate = new Predicate<Data.StellarObjectType>((type) =>
				{
					if (type.PhysicalType != StellarObjectPhysicalType.Planet)
						return false;
					if (type.StellarSize != findSize)
						return false;
					if (type.PlanetComp != findComp)
						return false;
					if (type.PlanetAtmos != findAtmos)
						return false;
					if (objEntry.SpecificObjectName != "Any" && objEntry.SpecificObjectName != type.Name)
						return false;
					return true;
				});
				// A null result sends the loop back to re-roll every field left as Any, so an
				// unmatched combination is tried again with new rolls.
				findType = Universe.GetRandomObjectType(gameData, predicate);
			} while (findType == null);
			return new Planet(findType);
		}

		/// <summary>
		/// Each line pads the prefixed key to 50 characters before ":=", and the dictionary factory
		/// reads these keys back.
		/// </summary>
		public override void Store(System.IO.StreamWriter writer, string prefix)
		{
			writer.WriteLine("{0,-50}:= {1}", prefix + "Physical Type", _type.PhysicalType.AsString());

			writer.WriteLine("{0,-50}:= {1}", prefix + "Sector Location", String.Format("{0}, {1}", _x, _y));

			writer.WriteLine("{0,-50}:= {1}", prefix + "Name", _name);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Value Minerals", _valueMin);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Value Organics", _valueOrg);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Value Radioactives", _valueRad);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Conditions", _conditions);

			// Written with one decimal, so a gravity of 2.37 is stored as 2.4 and reads back that
			// way.
			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Gravity", _gravity.ToString("0.0"));

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Temperature", _temp);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Planet Radiation", _radiation);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Stellar Object Name", _type.Name);

			writer.WriteLine("{0,-50}:= {1}", prefix + "Number of Abilities", _abilities.Count);

			// Abilities are numbered from 1 under the prefix, e.g. "Ability 1 ".
			for (int i = 0; i < _abilities.Count; i++)
				_abilities[i].Store(writer, String.Format("{0}Ability {1} ", prefix, i + 1));
		}
		/// <summary>
		/// Keys are looked up in lower case, so the dictionary must hold them that way or use a
		/// comparer that ignores case; a missing key makes the indexer throw KeyNotFoundException.
		/// </summary>
		public static Planet CreatePlanet(Dictionary<string, string> properties, string prefix, Data.StellarObjectType type, GameData gameData)
		{
			Planet planet = new Planet(type);
			planet.Create(properties, prefix, gameData);
			planet._conditions = double.Parse(properties[prefix + "planet conditions"]);
			planet._gravity = double.Parse(properties[prefix + "planet gravity"]);
			planet._radiation = int.Parse(properties[prefix + "planet radiation"]);
			planet._temp = int.Parse(properties[prefix + "planet temperature"]);
			planet._valueMin = int.Parse(properties[prefix + "planet value minerals"]);
			planet._valueOrg = int.Parse(properties[prefix + "planet value organics"]);
			planet._valueRad = int.Parse(properties[prefix + "planet value radioactives"]);
			return planet;
		}
		#endregion
	}
}
