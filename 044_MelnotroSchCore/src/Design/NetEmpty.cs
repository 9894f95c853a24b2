/*
 * Net with no segments, made only of junctions, where each pin is connected through a new junction
 * at the pin's point. Every path-editing call throws InvalidOperationException and GetSegments
 * yields nothing, so code that treats it as an ordinary net should check IsEmpty first.
 */
namespace Melnotro.Sch.Core.Design
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Melnotro.Sch.Core.Interfaces;

	/// <summary>
	/// Represents a net with only 1 junction, typically these would be added to hold any hidden pins.
	/// </summary>
	public class NetEmpty : Net, IConnectionEmpty
	{
		public NetEmpty(Layer2Id id, Point location, Layer2Id junctionId)
			: base(id)
		{
			// The first junction is created here, and GetLocation reads it back.
			this.CreateJunction(location, junctionId, -1);
		}

		public NetEmpty(NetEmpty netEmpty)
			: base(netEmpty)
		{
		}

		/// <inheritdoc/>
		public override IEnumerable<Segment> GetSegments()
		{
			return Enumerable.Empty<Segment>();
		}

		/// <inheritdoc/>
		public override void InsertPath(int idx, IEnumerable<Point> points, IIdGenerator idGenerator)
		{
			throw new InvalidOperationException("NetEmpty can't have any segments.");
		}

		/// <inheritdoc/>
		public override void SetPath(IEnumerable<Point> points, IIdGenerator idGenerator)
		{
			throw new InvalidOperationException("NetEmpty can't have any segments.");
		}

		/// <inheritdoc/>
		public override Junction? SplitSegment(int segmentIdx, Point location, IIdGenerator idGenerator)
		{
			throw new InvalidOperationException("NetEmpty can't have any segments.");
		}

		public override bool ConnectPin(Point point, Layer2Id pinId, IIdGenerator idGenerator, int proximityDelta = 0)
		{
			// Any point is accepted and a new junction is always created, so proximityDelta is not
			// used and the call returns true.
			this.CreateJunction(point, idGenerator.NewId(), -1).ConnectPin(pinId);
			return true;
		}

		/// <inheritdoc/>
		public override bool DisconnectPin(Layer2Id pinId)
		{
			foreach (var junction in this.GetJunctions())
			{
				if (junction.PinId == pinId)
				{
					// Only the first junction tied to the pin is removed, and the loop stops
					// there.
					this.RemoveJunction(junction.Id);
					return true;
				}
			}

			return false;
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
			// Returns the location of the first junction, which is the one the constructor created
			// unless that junction has been removed.
			return this.GetJunctions()[0].Location;
		}
	}
}
