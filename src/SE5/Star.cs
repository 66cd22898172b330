namespace Genesis.SE5
{
  using Genesis.SE5.Data;
  using System.Collections.Generic;

  /// <summary>
  /// A type of stellar object.
  /// 
  /// There are a couple special classes for stars, destroyed stars, asteroids, etc. but most stellar objects are
  /// all plain instances of the <see cref="Genesis.SE5.StellarObject"/> class.
  /// </summary>
  internal class Star : StellarObject
  {
    /// <summary>
    /// Initialize a new Star instance.
    /// </summary>
    public Star(StellarObjectType type)
      : base(type)
    {
      this.Name = "Star";
    }

    /// <summary>
    /// Create a Star using the given <paramref name="gameData"/> and <paramref name="objEntry"/>.
    /// </summary>
    public static Star CreateStar(GameData gameData, SystemObjectEntry objEntry)
    {
      // Define a search-criteria function
      System.Predicate<StellarObjectType> isMatch = delegate(StellarObjectType type)
      {
        if (type.PhysicalType != StellarObjectPhysicalType.Star)
        {
          return false;
        }
        if (objEntry.Age != StarAge.Any && objEntry.Age != type.StarAge)
        {
          return false;
        }
        if (objEntry.Color != StarColor.Any && objEntry.Color != type.StarColor)
        {
          return false;
        }
        if (objEntry.Luminosity != StarLuminosity.Any && objEntry.Luminosity != type.StarLuminosity)
        {
          return false;
        }
        // Size and name compare as exact, case-sensitive strings with the type's values.
        if (objEntry.Size != "Any" && objEntry.Size != type.StellarSize)
        {
          return false;
        }
        if (objEntry.SpecificObjectName != "Any" && objEntry.SpecificObjectName != type.Name)
        {
          return false;
        }

        return true;
      };

      // One matching type is picked at random from the game data; the result when nothing matches
      // depends on GetRandomObjectType.
      return new Star(Universe.GetRandomObjectType(gameData, isMatch));
    }

    /// <summary>
    /// Create a destroyed star using the given <paramref name="gameData"/>, and <paramref name="objEntry"/>.
    /// </summary>
    public static Star CreateDestroyedStar(GameData gameData, SystemObjectEntry objEntry)
    {
      // Define a search-criteria function
      System.Predicate<StellarObjectType> isMatch = delegate(StellarObjectType type)
      {
        // Verify that all search criteria are met
        if (type.PhysicalType != StellarObjectPhysicalType.DestroyedStar)
        {
          return false;
        }
        if (objEntry.Age != StarAge.Any && objEntry.Age != type.StarAge)
        {
          return false;
        }
        if (objEntry.Color != StarColor.Any && objEntry.Color != type.StarColor)
        {
          return false;
        }
        if (objEntry.Luminosity != StarLuminosity.Any && objEntry.Luminosity != type.StarLuminosity)
        {
          return false;
        }
        if (objEntry.Size != "Any" && objEntry.Size != type.StellarSize)
        {
          return false;
        }
        if (objEntry.SpecificObjectName != "Any" && objEntry.SpecificObjectName != type.Name)
        {
          return false;
        }

        return true;
      };

      return new Star(Universe.GetRandomObjectType(gameData, isMatch));
    }

    /// <summary>
    /// Create a star for a system file, using the specified set of <paramref name="properties"/>.
    /// </summary>
    public static Star CreateStar(Dictionary<string, string> properties, string prefix, StellarObjectType type, GameData gameData)
    {
      var star = new Star(type);
      star.Create(properties, prefix, gameData);
      return star;
    }

  }
}
