/*
 * Fixed quadrant map dimensions that bound system placement coordinates.
 */
namespace Genesis.SE5
{
    static class QuadrantMap
    {
        public const int Width = 67;
        public const int Height = 49;
    }
}
