/*
 * A signal harness that has junctions but never segments: path and split operations throw
 * InvalidOperationException, and pins attach by adding a standalone junction each. It always
 * reports IsEmpty as true and takes its location from the first entry in its junction list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Data.Design.Schematic;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design;

public class SignalHarnessEmpty : SignalHarness, IConnectionEmpty
{
    public SignalHarnessEmpty(Layer2Id id, Point location, Layer2Id junctionId) : base(id)
    {
        CreateJunction(location, junctionId, -1);
    }

    public SignalHarnessEmpty(SignalHarnessEmpty signalHarnessEmpty) : base(signalHarnessEmpty)
    {
    }

    public override IEnumerable<Segment> GetSegments()
    {
        return Enumerable.Empty<Segment>();
    }

    public override void InsertPath(int idx, IEnumerable<Point> points, IIdGenerator idGenerator)
    {
        throw new InvalidOperationException($"{nameof(SignalHarnessEmpty)} can't have any segments.");
    }

    public override void SetPath(IEnumerable<Point> points, IIdGenerator idGenerator)
    {
        throw new InvalidOperationException($"{nameof(SignalHarnessEmpty)} can't have any segments.");
    }

    public override Junction SplitSegment(int segmentIdx, Point location, IIdGenerator idGenerator)
    {
        throw new InvalidOperationException($"{nameof(SignalHarnessEmpty)} can't have any segments.");
    }

    public override bool ConnectPin(Point point, Layer2Id pinId, IIdGenerator idGenerator, int proximityDelta = 0)
    {
        // Each call adds a new junction at the given point with the pin attached, without matching
        // existing junctions, and returns true.
        CreateJunction(point, idGenerator.NewId(), -1).ConnectPin(pinId);
        return true;
    }

    public override bool DisconnectPin(Layer2Id pinId)
    {
        // Only the first junction carrying the pin is removed; false when none carries it.
        var junction = GetJunctions().FirstOrDefault(x => x.PinId == pinId);
        if (junction == null) return false;

        RemoveJunction(junction.Id);
        return true;
    }

    public override bool IsEmpty()
    {
        return true;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public Point GetLocation()
    {
        // Reads the first junction, so at least one must exist.
        return GetJunctions()[0].Location;
    }
}
