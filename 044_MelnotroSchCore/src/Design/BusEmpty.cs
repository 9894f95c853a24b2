/*
 * A bus with no segments that exists only as junctions. Every path-editing call throws. Connecting
 * a pin adds a junction at the given point that carries the pin, and disconnecting a pin removes
 * the first junction that holds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Interfaces;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Represents a bus with no segments.
    /// BusEmpty is composed of one junction and has a path with collapsed form i.e.[(x1,y1),(x1,y1)].
    /// </summary>
    public class BusEmpty : Bus, IConnectionEmpty
    {
        /// <summary>
        /// The starting junction is placed at location with the given id, and it is what
        /// GetLocation reads.
        /// </summary>
        public BusEmpty(Layer2Id id, Point location, Layer2Id junctionId) : base(id)
        {
            CreateJunction(location, junctionId);
        }

        public BusEmpty(BusEmpty busEmpty) : base(busEmpty)
        {

        }

        public override IEnumerable<Segment> GetSegments()
        {
            return Enumerable.Empty<Segment>();
        }

        public override void InsertPath(int idx, IEnumerable<Point> points, IIdGenerator idGenerator)
        {
            throw new InvalidOperationException($"{nameof(BusEmpty)} can't have any segments.");
        }

        public override void SetPath(IEnumerable<Point> points, IIdGenerator idGenerator)
        {
            throw new InvalidOperationException($"{nameof(BusEmpty)} can't have any segments.");
        }

        public override Junction SplitSegment(int segmentIdx, Point location, IIdGenerator idGenerator)
        {
            throw new InvalidOperationException($"{nameof(BusEmpty)} can't have any segments.");
        }

        /// <summary>
        /// proximityDelta is not used. Each call adds a junction with a fresh id at the point and
        /// reports success.
        /// </summary>
        public override bool ConnectPin(Point point, Layer2Id pinId, IIdGenerator idGenerator, int proximityDelta = 0)
        {
            CreateJunction(point, idGenerator.NewId()).ConnectPin(pinId);
            return true;
        }

        public override bool DisconnectPin(Layer2Id pinId)
        {
            // The method returns straight after RemoveJunction, so the junction list is not
            // enumerated further once it has been changed.
            foreach (var junction in GetJunctions())
            {
                if (junction.PinId == pinId)
                {
                    RemoveJunction(junction.Id);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports true no matter how many junctions have been added.
        /// </summary>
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
            // In this class, we are sure, there is always only one junction
            // in the GetJunctions() list.
            return GetJunctions()[0].Location;
        }
    }
}
