/*
 * Parses the position text of a system file into a PositionType and up to two integers. The exact
 * text "Any" is checked first, then five anchored, case-sensitive patterns in a fixed order, and
 * the first match wins. If nothing matches, the method returns false and the outputs keep their
 * defaults.
 */
namespace Genesis.SE5
{
  using System.Text.RegularExpressions;

  /// <summary>
  /// Helper methods.
  /// </summary>
  public class Util
  {
    /// <summary>
    /// Parse a position-type object in a system file.
    /// </summary>
    /// <remarks>
    /// The positions can only be of the types:
    /// - Ring # (example: Ring 1)
    /// - Coord #, # (example: Coord 4, 5)
    /// - Same As # (example: Same As 2)
    /// - Offset # Ring # (example: Offset 2 Ring 3)
    /// - Circle Radius #, # (example: Circle Radius 10, 10)
    /// </remarks>
    public static bool ParsePositionType(string positionString, out Genesis.SE5.PositionType positionType, out int value1, out int value2)
    {
      bool gotValue = false;

      // Default values
      positionType = PositionType.Ring;
      // These defaults are what callers see when the method returns false, for example for "Ring"
      // without a number: Ring, 0, 0.
      value1 = value2 = 0;

      Match match;

      if (positionString == "Any")
      {
        gotValue = true;
        positionType = PositionType.Any;
      }
      else if ((match = _regexPositionRing.Match(positionString)).Success)
      {
        gotValue = true;
        // "Ring 3" gives value1 3 and leaves value2 at 0.
        value1 = int.Parse(match.Groups["ring"].Value);
        positionType = PositionType.Ring;
      }
      else if ((match = _regexPositionCoord.Match(positionString)).Success)
      {
        gotValue = true;
        value1 = int.Parse(match.Groups["x"].Value);
        value2 = int.Parse(match.Groups["y"].Value);
        positionType = PositionType.Coord;
      }
      else if ((match = _regexPositionSameAs.Match(positionString)).Success)
      {
        gotValue = true;
        value1 = int.Parse(match.Groups["obj"].Value);
        positionType = PositionType.SameAs;
      }
      else if ((match = _regexPositionOffset.Match(positionString)).Success)
      {
        gotValue = true;
        // "Offset 2 Ring 3" gives value1 2 (the object) and value2 3 (the ring).
        value1 = int.Parse(match.Groups["obj"].Value);
        value2 = int.Parse(match.Groups["ring"].Value);
        positionType = PositionType.Offset;
      }
      else if ((match = _regexPositionCircle.Match(positionString)).Success)
      {
        gotValue = true;
        value1 = int.Parse(match.Groups["x"].Value);
        value2 = int.Parse(match.Groups["y"].Value);
        positionType = PositionType.Circle;
      }

      return gotValue;
    }

    private static Regex _regexPositionRing = new Regex(@"^Ring (?<ring>\d+)$");
    /// <summary>
    /// Only Coord accepts negative numbers, and the space after the comma is optional, so "Coord
    /// -3,5" gives -3 and 5.
    /// </summary>
    private static Regex _regexPositionCoord = new Regex(@"^Coord (?<x>-?\d+), ?(?<y>-?\d+)$");
    private static Regex _regexPositionSameAs = new Regex(@"^Same As (?<obj>\d+)$");
    private static Regex _regexPositionOffset = new Regex(@"^Offset (?<obj>\d+) Ring (?<ring>\d+)$");
    /// <summary>
    /// Circle takes only non-negative numbers, so "Circle Radius -1, 2" matches nothing.
    /// </summary>
    private static Regex _regexPositionCircle = new Regex(@"^Circle Radius (?<x>\d+), ?(?<y>\d+)$");
  }
}
