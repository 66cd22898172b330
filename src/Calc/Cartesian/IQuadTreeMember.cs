/*
 * Integer X/Y position contract for quadtree members, plus a visit callback.
 */
namespace Genesis.Calc.Cartesian
{
    public interface IQuadTreeMember
    {
        int X { get; }
        int Y { get; }
    }

    public delegate bool VisitMembersDelegate(IQuadTreeMember member);
}
