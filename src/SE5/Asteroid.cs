namespace Genesis.SE5
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.IO;
  using Genesis.SE5.Data;

  /// <summary>
  /// A field of asteroids ("Asteroids").
  /// </summary>
  /// <remarks>
  /// The default <see cref="Genesis.SE5.StellarObject"/> class contains all the data in a system 
  /// file's stellar object section. The Asteroid class contains some extra data that's only 
  /// provided for Asteroid stellar objects.
  /// </remarks>
  internal class Asteroid : StellarObject
  {
    private int _valueMin;
    private int _valueOrg;
    private int _valueRad;

    /// <summary>
    /// Initialize a new Asteroid field instance.
    /// </summary>
    public Asteroid(StellarObjectType type)
      : base(type)
    {
      this.Name = "Asteroids";
      
      // Defaults
      _valueMin = Universe.rand.Next(150);
      _valueOrg = Universe.rand.Next(150);
      _valueRad = Universe.rand.Next(150);
    }

    /// <summary>
    /// Get or set the mineral value of the asteroid field.
    /// </summary>
    [DisplayName("Value Minerals")]
    [Browsable(true)]
    public int ValueMin
    {
      get { return _valueMin; }
      set { _valueMin = value; }
    }

    /// <summary>
    /// Get or set the organics value of the asteroid field.
    /// </summary>
    [DisplayName("Value Organics")]
    [Browsable(true)]
    public int ValueOrg
    {
      get { return _valueOrg; }
      set { _valueOrg = value; }
    }

    /// <summary>
    /// Get or set the radioactives value of the asteroid field.
    /// </summary>
    [Browsable(true)]
    [DisplayName("Value Radioactives")]
    public int ValueRad
    {
      get { return _valueRad; }
      set { _valueRad = value; }
    }

    /// <summary>
    /// Create an Asteroid Field given the <paramref name="gameData"/> and <paramref name="objEntry"/>.
    /// </summary>
    public static Asteroid CreateAsteroid(GameData gameData, SystemObjectEntry objEntry)
    {
      // Define the search-criteria delegate
      System.Predicate<StellarObjectType> isMatch = delegate(StellarObjectType type)
      {
        if (type.PhysicalType != StellarObjectPhysicalType.Asteroids)
        {
          return false;
        }
        if (objEntry.Size != "Any" && objEntry.Size != type.StellarSize)
        {
          return false;
        }
        if (objEntry.Composition != Genesis.SE5.PlanetComposition.Any && objEntry.Composition != type.FieldComp)
        {
          return false;
        }
        if (objEntry.SpecificObjectName != "Any" && objEntry.SpecificObjectName != type.Name)
        {
          return false;
        }
        return true;
      };

      return new Asteroid(Universe.GetRandomObjectType(gameData, isMatch));
    }

    /// <summary>
    /// Store the given asteroid in the <paramref name="writer"/>.
    /// </summary>
    public override void Store(StreamWriter writer, string prefix)
    {
      // Entries needed for an asteroid field
      writer.WriteLine("{0,-50}:= {1}", prefix + "Physical Type", Enums.AsString(_type.PhysicalType));
      writer.WriteLine("{0,-50}:= {1}", prefix + "Sector Location", string.Format("{0}, {1}", _x, _y));
      writer.WriteLine("{0,-50}:= {1}", prefix + "Name", _name);
      writer.WriteLine("{0,-50}:= {1}", prefix + "Asteroids Value Minerals", _valueMin);
      writer.WriteLine("{0,-50}:= {1}", prefix + "Asteroids Value Organics", _valueOrg);
      writer.WriteLine("{0,-50}:= {1}", prefix + "Asteroids Value Radioactives", _valueRad);
      writer.WriteLine("{0,-50}:= {1}", prefix + "Stellar Object Name", _type.Name);
      writer.WriteLine("{0,-50}:= {1}", prefix + "Number of Abilities", _abilities.Count);
      for (int i = 0; i < _abilities.Count; i++)
      {
        // Abilities are numbered from 1 in the file, for example "Ability 1 " for index 0.
        _abilities[i].Store(writer, string.Format("{0}Ability {1} ", prefix, i + 1));
      }
    }

    /// <summary>
    /// Create an Asteroid instance by using the provided <paramref name="properties"/> found in a system file, 
    /// given the <paramref name="gameData"/> and specified <paramref name="type"/>.
    /// </summary>
    public static Asteroid CreateAsteroid(Dictionary<string, string> properties, string prefix, StellarObjectType type, GameData gameData)
    {
      var asteroid = new Asteroid(type);
      // Keys are looked up in lower case, so the dictionary's keys must be lower case; a missing
      // key or a non-integer value throws.
      asteroid.Create(properties, prefix, gameData);
      // The file values replace the random defaults set by the constructor.
      asteroid._valueMin = int.Parse(properties[prefix + "asteroids value minerals"]);
      asteroid._valueOrg = int.Parse(properties[prefix + "asteroids value organics"]);
      asteroid._valueRad = int.Parse(properties[prefix + "asteroids value radioactives"]);
      return asteroid;
    }

  }
}
