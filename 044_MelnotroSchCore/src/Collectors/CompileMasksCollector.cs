/*
 * Keeps the bounding boxes of compile masks, updated from change sets, and answers whether a
 * schematic object falls under any of them. While the list is empty, every IsMasked overload
 * returns false without looking at the object. IsMasked(CoreObject) picks a rule by type: pins and
 * junctions by location, segments by both end points, and connection links by all their
 * connections. Other schematic objects are judged through the nested visitor, one mask at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Collectors
{
	public class CompileMasksCollector
	{
		/// <summary>
		/// Equal boxes may appear more than once, and Remove drops only one equal entry, so two
		/// masks with the same box are counted separately.
		/// </summary>
		private readonly List<Box2> compileMasks = new List<Box2>();

		public CompileMasksCollector()
		{
		}

		/// <summary>
		/// The boxes go into a new list, so later adds and removes on either collector do not
		/// change the other's list.
		/// </summary>
		public CompileMasksCollector(CompileMasksCollector compileMasksCollector)
		{
			compileMasks.AddRange(compileMasksCollector.compileMasks);
		}

		public void CollectChanges(IEnumerable<ChangeModel<CompileMask>> changes)
		{
			foreach (var change in changes)
			{
				if (change.IsAdded)
				{
					compileMasks.Add(change.NewObject.BoundingBox());
				}
				else if (change.IsDeleted)
				{
					compileMasks.Remove(change.OrgObject.BoundingBox());
				}
				else if (change.IsUpdated)
				{
					// An update moves the entry only when the box changed; moving the same box
					// would leave the list as it was.
					if (!change.OrgObject.BoundingBox().Equals(change.NewObject.BoundingBox()))
					{
						compileMasks.Remove(change.OrgObject.BoundingBox());
						compileMasks.Add(change.NewObject.BoundingBox());
					}
				}
			}
		}

		/// <summary>
		/// Adding a collapsed mask removes an equal box from the active list, so that area stops
		/// masking. Deleted or updated collapsed masks are ignored here.
		/// </summary>
		public void CollectChanges(IEnumerable<ChangeModel<CompileMaskCollapsed>> changes)
		{
			foreach (var change in changes)
			{
				if (change.IsAdded)
				{
					compileMasks.Remove(change.NewObject.BoundingBox());
				}
			}
		}

		/// <summary>
		/// An id that the provider cannot resolve (returns null) counts as not masked.
		/// </summary>
		public bool IsMasked(Layer2Id id, Func<Layer2Id, CoreObject> dataProvider)
		{
			if (IsActive())
			{
				var changeObj = dataProvider(id);
				if (changeObj != null)
				{
					return IsMasked(changeObj, dataProvider);
				}
			}

			return false;
		}

		public bool IsMasked(PinBase pinBase)
		{
			if (IsActive())
			{
				foreach (var compilePair in compileMasks)
				{
					if (compilePair.Contains(pinBase.Location))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool IsMasked(Junction junction)
		{
			if (IsActive())
			{
				foreach (var compilePair in compileMasks)
				{
					if (compilePair.Contains(junction.Location))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool IsMasked(Segment segment)
		{
			if (IsActive())
			{
				foreach (var compilePair in compileMasks)
				{
					// Both end points must lie in the same box, so a segment crossing from one
					// mask into an adjacent one is not masked.
					if (compilePair.Contains(segment.GetPoint1()) && compilePair.Contains(segment.GetPoint2()))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool IsMasked(ConnectionLink connectionLink, Func<Layer2Id, CoreObject> objectProvider)
		{
			// A link is masked only if every connection is. All returns true on an empty sequence,
			// so a link with no connections counts as masked while any mask exists.
			return IsActive() && connectionLink.GetConnections(objectProvider).All(IsMasked);
		}

		public bool IsMasked(SchematicObject schObject)
		{
			if (IsActive())
			{
				foreach (var compileMask in compileMasks)
				{
					// A new visitor is made for each box, and the loop returns at the first box
					// that reports a common point.
					var intersection = new CompileMaskIntersection(compileMask);
					schObject.Accept(intersection);
					if (intersection.HasCommonPoint)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The cases are tested in order: pins, junctions and links take their own rules before the
		/// SchematicObject case. Any other type throws ArgumentException, but only while masks
		/// exist.
		/// </summary>
		public bool IsMasked(CoreObject coreObject, Func<Layer2Id, CoreObject> dataProvider)
		{
			if (IsActive())
			{
				switch (coreObject)
				{
					case PinBase pinBase:
						return IsMasked(pinBase);

					case Junction junction:
						return IsMasked(junction);

					case ConnectionLink connectionLink:
						return IsMasked(connectionLink, dataProvider);

					case SchematicObject schObject:
						return IsMasked(schObject);

					default:
						throw new ArgumentException($"Unhandled object type: {coreObject.GetType().Name}");
				}
			}

			return false;
		}

		private bool IsActive()
		{
			return this.compileMasks.Count > 0;
		}

		/// <summary>
		/// Each Visit overwrites HasCommonPoint, so one instance holds the result of the last
		/// object it visited.
		/// </summary>
		private class CompileMaskIntersection : ISchObjectVisitor
		{
			private readonly Box2 compileMask;

			public bool HasCommonPoint { get; private set; }

			internal CompileMaskIntersection(Box2 compileMask)
			{
				this.compileMask = compileMask;
			}

			public void Visit(Blanket blanket)
			{
				// The blanket is judged by the mask's Contains on the blanket's whole bounding
				// box.
				HasCommonPoint = this.compileMask.Contains(blanket.BoundingBox());
			}

			public void Visit(Bus bus)
			{
				VisitConnection(bus);
			}

			public void Visit(BusEmpty busEmpty)
			{
				// The cast sends empty buses through the Bus overload, so they follow the same
				// segment rule as a bus.
				Visit((Bus)busEmpty);
			}

			public void Visit(BusEntry busEntry)
			{
				VisitPartBase(busEntry);
			}

			public void Visit(CompileMask compileMask)
			{
				HasCommonPoint = this.compileMask.Contains(compileMask.BoundingBox());
			}

			public void Visit(CrossSheetConnector crossSheet)
			{
				VisitPartBase(crossSheet);
			}

			public void Visit(Design.DifferentialPair diffPair)
			{
				Visit((ParameterSet)diffPair);
			}

			public void Visit(HarnessConnector harnessConnector)
			{
				VisitPartBase(harnessConnector);
			}

			/// <summary>
			/// A manual junction is judged as a net, by its segments.
			/// </summary>
			public void Visit(ManualJunction manualJunction)
			{
				Visit((Net)manualJunction);
			}

			public void Visit(Net net)
			{
				VisitConnection(net);
			}

			public void Visit(NetEmpty netEmpty)
			{
				Visit((Net)netEmpty);
			}

			public void Visit(NetLabel netLabel)
			{
				var boundingBox = DesignUtils.BoundingRectangleCalculator.Calculate(netLabel.SchData, true);
				// The calculated rectangle is rebuilt as a Box2 from left, bottom, right and top,
				// in that argument order.
				var box2 = new Box2(boundingBox.Left, boundingBox.Bottom, boundingBox.Right, boundingBox.Top);
				HasCommonPoint = this.compileMask.Contains(box2);
			}

			public void Visit(Design.NoErc noErc)
			{
				VisitDirectiveObject(noErc);
			}

			public void Visit(ParameterSet parameterSet)
			{
				VisitDirectiveObject(parameterSet);
			}

			public void Visit(Part part)
			{
				VisitPartBase(part);
			}

			public void Visit(Port port)
			{
				VisitPartBase(port);
			}

			public void Visit(PowerObject powerObject)
			{
				VisitPartBase(powerObject);
			}

			public void Visit(Probe probe)
			{
				VisitDirectiveObject(probe);
			}

			public void Visit(SheetSymbol sheetSymbol)
			{
				VisitPartBase(sheetSymbol);
			}

			public void Visit(SignalHarness signalHarness)
			{
				VisitConnection(signalHarness);
			}

			public void Visit(SignalHarnessEmpty signalHarnessEmpty)
			{
				Visit((SignalHarness)signalHarnessEmpty);
			}

			public void Visit(BaseObject baseObject)
			{
				// Generic objects, polygons, inactive no-ERC markers and collapsed blankets or
				// masks are never masked by this visitor.
				HasCommonPoint = false;
			}

			public void Visit(Polygon polygon)
			{
				HasCommonPoint = false;
			}

			public void Visit(Design.NoErcInactive noErcInactive)
			{
				HasCommonPoint = false;
			}

			public void Visit(BlanketCollapsed blanketCollapsed)
			{
				HasCommonPoint = false;
			}

			public void Visit(CompileMaskCollapsed compileMaskCollapsed)
			{
				HasCommonPoint = false;
			}

			private void VisitConnection(Connection connection)
			{
				// A connection counts once any single segment has both ends inside the mask,
				// unlike a ConnectionLink, which needs all its connections.
				HasCommonPoint = connection.GetSegments().Any(segment =>
					this.compileMask.Contains(segment.GetPoint1()) && this.compileMask.Contains(segment.GetPoint2()));
			}

			private void VisitDirectiveObject(DirectiveObject directiveObject)
			{
				HasCommonPoint = this.compileMask.Contains(directiveObject.Location);
			}

			private void VisitPartBase(PartBase partBase)
			{
				// The part's location and every pin from GetPinsBase(true) must lie in the mask. A
				// part with no pins needs only its location inside.
				HasCommonPoint = this.compileMask.Contains(partBase.Location)
					&& partBase.GetPinsBase(true).All(pin => this.compileMask.Contains(pin.Location));
			}
		}

		internal IReadOnlyList<Box2> GetCompileMasks()
		{
			// Returns the collector's own list, not a copy.
			return this.compileMasks;
		}
	}
}
