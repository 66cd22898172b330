/*
 * Enumerations for placement styles and for the physical traits of stars, planets, systems and
 * stellar objects. Most of them begin with Any, which is also their zero and default value.
 */
namespace Genesis.SE5
{
    public enum PlacementType
    {
        Random,
        Clusters,
        Spiral,
        Diffuse,
        Grid,
    }

    public enum StarColor
    {
        Any,
        Yellow,
        Red,
        Purple,
        Green,
        Blue,
        White,
        Orange,
    }
    public enum StarAge
    {
        Any,
        Young,
        Average,
        Old,
        Ancient,
    }
    public enum StarLuminosity
    {
        Any,
        Dim,
        Average,
        Bright,
        SuperBright,
    }
    public enum PlanetAtmosphere
    {
        Any,
        None,
        Methane,
        Oxygen,
        Hydrogen,
        CarbonDioxide,
    }
    public enum PlanetComposition
    {
        Any,
        Rock,
        Ice,
        GasGiant,
    }

    public enum PositionType
    {
        Any,
        Ring,
        Coord,
        SameAs,
        Offset,
        Circle,
    }

    public enum SystemPhysicalType
    {
        Normal,
        Nebulae,
        BlackHole,
    }

    public enum StellarObjectPhysicalType
    {
        None,
        Planet,
        Asteroids,
        Storm,
        Star,
        WarpPoint,
        DestroyedStar,
        Comet,

    }
    /// <summary>
    /// Object kinds a system type can list. Unlike StellarObjectPhysicalType, it has no None or
    /// WarpPoint, because SolarSystem.Randomize handles warp points separately.
    /// </summary>
    public enum SystemObjectPhysicalType
    {
        Planet,
        Asteroids,
        Storm,
        Star,
        DestroyedStar,
        Comet,
    }

    public enum StellarObjectSize
    {
        Tiny,
        Small,
        Medium,
        Large,
        Huge,
    }
}
