namespace Genesis.SE5
{
  using System;

  /// <summary>
  /// Collection of static methods that convert the string version of enums 
  /// from SE5 files to an <see cref="System.Enum"/> and back.
  /// </summary>
  public static class Enums
  {
    /// <summary>
    /// Get a string representation of an enum.
    /// </summary>
    public static string AsString(PlacementType value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="PlacementType"/>.
    /// </summary>
    public static PlacementType AsPlacementType(string value)
    {
      // Enum.Parse is case-sensitive here and throws on text that names no member.
      return (PlacementType)Enum.Parse(typeof(PlacementType), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(SystemPhysicalType value)
    {
      // Black Hole gets a space
      if (value == SystemPhysicalType.BlackHole)
      {
        return "Black Hole";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="SystemPhysicalType"/>.
    /// </summary>
    public static SystemPhysicalType AsSystemPhysicalType(string value)
    {
      // Handle Black Hole
      if (value == "Black Hole")
      {
        return SystemPhysicalType.BlackHole;
      }
      // The spaced form is checked first because Enum.Parse would reject "Black Hole".
      return (SystemPhysicalType)Enum.Parse(typeof(SystemPhysicalType), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(SystemObjectPhysicalType value)
    {
      // Destroyed star gets a space
      if (value == SystemObjectPhysicalType.DestroyedStar)
      {
        return "Destroyed Star";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="SystemObjectPhysicalType"/>.
    /// </summary>
    public static SystemObjectPhysicalType AsSystemObjectPhysicalType(string value)
    {
      // Handle Destroyed Star
      if (value == "Destroyed Star")
      {
        return SystemObjectPhysicalType.DestroyedStar;
      }
      return (SystemObjectPhysicalType)Enum.Parse(typeof(SystemObjectPhysicalType), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this StellarObjectPhysicalType value)
    {
      // Only these two members have a spaced form in files; the rest use their enum names as they
      // are.
      switch (value)
      {
        case StellarObjectPhysicalType.WarpPoint:
          return "Warp Point";

        case StellarObjectPhysicalType.DestroyedStar:
          return "Destroyed Star";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="StellarObjectPhysicalType"/>.
    /// </summary>
    public static StellarObjectPhysicalType AsStellarObjectPhysicalType(string value)
    {
      switch (value)
      {
        case "Destroyed Star":
          return StellarObjectPhysicalType.DestroyedStar;

        case "Warp Point":
          return StellarObjectPhysicalType.WarpPoint;
      }
      // Any unmatched text, including the spaced form of a member not listed above, makes
      // Enum.Parse throw.
      return (StellarObjectPhysicalType)Enum.Parse(typeof(StellarObjectPhysicalType), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this StarLuminosity value)
    {
      switch (value)
      {
        case StarLuminosity.SuperBright:
          return "Super Bright";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="StarLuminosity"/>.
    /// </summary>
    public static StarLuminosity AsStarLuminosity(string value)
    {
      switch (value)
      {
        case "Super Bright":
          return StarLuminosity.SuperBright;
      }
      return (StarLuminosity)Enum.Parse(typeof(StarLuminosity), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this PlanetAtmosphere value)
    {
      switch (value)
      {
        case PlanetAtmosphere.CarbonDioxide:
          return "Carbon Dioxide";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="PlanetAtmosphere"/>.
    /// </summary>
    public static PlanetAtmosphere AsPlanetAtmosphere(string value)
    {
      switch (value)
      {
        case "Carbon Dioxide":
          return PlanetAtmosphere.CarbonDioxide;
      }
      return (PlanetAtmosphere)Enum.Parse(typeof(PlanetAtmosphere), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this PlanetComposition value)
    {
      switch (value)
      {
        case PlanetComposition.GasGiant:
          return "Gas Giant";
      }
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="PlanetComposition"/>.
    /// </summary>
    public static PlanetComposition AsPlanetComposition(this string value)
    {
      switch (value)
      {
        case "Gas Giant":
          return PlanetComposition.GasGiant;
      }
      return (PlanetComposition)Enum.Parse(typeof(PlanetComposition), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(StellarObjectSize value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="StellarObjectSize"/>.
    /// </summary>
    public static StellarObjectSize AsStellarObjectSize(string value)
    {
      // Convert the text to the enum value
      return (StellarObjectSize)Enum.Parse(typeof(StellarObjectSize), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(PositionType value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="PositionType"/>.
    /// </summary>
    public static PositionType AsPositionType(string value)
    {
      return (PositionType)Enum.Parse(typeof(PositionType), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this StarAge value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="StarAge"/>.
    /// </summary>
    public static StarAge AsStarAge(string value)
    {
      // Convert the text to the enum value
      return (StarAge)Enum.Parse(typeof(StarAge), value);
    }

    /// <summary>
    /// Get a string representation of the enum value.
    /// </summary>
    public static string AsString(this StarColor value)
    {
      return value.ToString();
    }

    /// <summary>
    /// Convert a string to a <see cref="StarColor"/>.
    /// </summary>
    public static StarColor AsStarColor(string value)
    {
      // Convert the text to the enum value
      return (StarColor)Enum.Parse(typeof(StarColor), value);
    }
  }
}
