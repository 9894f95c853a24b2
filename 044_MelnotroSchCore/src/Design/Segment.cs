/*
 * Represents one straight piece of a connection between two junctions, reading its end points live
 * from the junctions' Location so it follows them when they move. Geometry questions such as
 * containment or lying inside a polygon are passed to MathematicalOperations, and junction lookups
 * pick one end by id or by location.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.Data.Design.Schematic;
using Melnotro.Sch.Data.Design.Schematic.RegionPrimitive;

namespace Melnotro.Sch.Core.Design;

[DebuggerDisplay("{GetPoint1(),nq}-{GetPoint2(),nq}")]
public class Segment : ISection
{
    private readonly Junction junction1;
    private readonly Junction junction2;

    public Segment(Junction junction1, Junction junction2)
    {
        this.junction1 = junction1;
        this.junction2 = junction2;
    }

    public Junction GetJunction1()
    {
        return junction1;
    }

    public Point GetPoint1()
    {
        return junction1.Location;
    }
        
    public Junction GetJunction2()
    {
        return junction2;
    }

    public Point GetPoint2()
    {
        return junction2.Location;
    }

    public (Point, Point) GetPoints()
    {
        var point1 = GetPoint1();
        var point2 = GetPoint2();
        // Orders the ends by Point.CompareTo so a segment and its reverse yield the same pair.
        return point1.CompareTo(point2) < 0 ? (point1, point2) : (point2, point1);
    }

    /// <summary>
    /// Null when the first junction's owner is not a Connection.
    /// </summary>
    public Connection OwnerObject => junction1.OwnerObject as Connection;

    public AngleType AngleType => GetPoint1().GetAngleType(GetPoint2());

    public double Angle => GetPoint1().GetAngle(GetPoint2());

    public IReadOnlyList<Junction> GetJunctions()
    {
        return new List<Junction> { junction1, junction2 };
    }

    public bool IsVertical()
    {
        return junction1.Location.X == junction2.Location.X;
    }

    public bool IsHorizontal()
    {
        return junction1.Location.Y == junction2.Location.Y;
    }

    /// <summary>
    /// True for a zero-length segment whose ends share a location.
    /// </summary>
    public bool IsEmpty()
    {
        return junction1.Location == junction2.Location;
    }

    public bool Contains(Point pointToCheck, int proximityDelta = 0)
    {
        return MathematicalOperations.IsPointBetweenTwoOthers(pointToCheck, junction1.Location, junction2.Location,
            proximityDelta);
    }

    public bool IsSegmentPartOfPolygon(List<Section> polygonSections, Box2 polygonBoundingBox)
    {
        return MathematicalOperations.IsTwoPointLineInsidePolygon(junction1.Location, junction2.Location,
            polygonSections, polygonBoundingBox);
    }

    public Junction GetOtherJunction(Junction junction)
    {
        // Any junction whose id differs from the first end, including one not on this segment,
        // gets the first end back.
        return junction.Id != junction1.Id ? junction1 : junction2;
    }

    public Junction GetOtherJunctionByLocation(Junction junction)
    {
        return junction.Location != junction1.Location ? junction1 : junction2;
    }

    public Junction GetJunction(Point location)
    {
        // Falls back to the second junction when the location matches neither end, so call
        // HasJunction first when that matters.
        return junction1.Location != location ? junction2 : junction1;
    }

    public bool HasJunction(Point location)
    {
        return junction1.Location == location || junction2.Location == location;
    }
}
