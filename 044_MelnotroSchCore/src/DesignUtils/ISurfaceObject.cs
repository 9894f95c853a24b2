/*
 * Area given by Min and Max corners, with point and box intersection tests.
 */
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.DesignUtils;

public interface ISurfaceObject
{
    Design.Point Min { get; }
    Design.Point Max { get; }
    bool Intersect(Design.Point point);
    bool Intersect(Box2 box);
}
