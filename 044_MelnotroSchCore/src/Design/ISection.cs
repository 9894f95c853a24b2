/*
 * Straight section between two points, with a tolerance-aware containment test.
 */
namespace Melnotro.Sch.Core.Design;

public interface ISection
{
    Point GetPoint1();
    Point GetPoint2();
    bool Contains(Point pointToCheck, int proximityDelta = 0);
}
