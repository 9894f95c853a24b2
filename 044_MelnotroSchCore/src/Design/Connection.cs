/*
 * Keeps one wire-like path as an ordered list of junctions, together with the ids of the directive
 * objects, blankets and net labels attached to it. Pins attach to junctions. ConnectPin reuses a
 * free junction near the point if there is one, and otherwise inserts a new junction, which
 * becomes an AutoJunction when it lands inside a segment. DisconnectPin and DisconnectPins drop
 * AutoJunctions again once their pin is released. Segments pair up consecutive regular junctions
 * and skip AutoJunctions, so pin taps do not split the drawn geometry. Move, rotate, mirror and
 * grid alignment act on each junction in turn, and Location always follows the first junction.
 */
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Interfaces;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using NLog;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    public abstract class Connection : SchematicObject
    {
        /// <summary>
        /// One logger is shared by all connections. It reports paths or segments that cannot be
        /// found, without throwing.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The order in this list is the path order. GetPath, GetSegments, Location and the
        /// index-based edits all depend on it.
        /// </summary>
        private List<Junction> junctions = new List<Junction>();

        /// <summary>
        /// Keep list of directive objects associated with this connection.
        /// </summary>
        private List<Layer2Id> directiveObjectsIds = new List<Layer2Id>();

        /// <summary>
        /// Keep list of blankets associated with this connection.
        /// </summary>
        private List<Layer2Id> blanketsIds = new List<Layer2Id>();

        /// <summary>
        /// Keep list of net labels associated with this connection.
        /// </summary>
        private List<Layer2Id> netLabelsIds = new List<Layer2Id>();

        /// <summary>
        /// Evaluates to null when the base data is not an ISchDataWire.
        /// </summary>
        public ISchDataWire SchData => base.SchData as ISchDataWire;

        /// <summary>
        /// Returns Point.Empty while there are no junctions, so an empty connection reports no
        /// position.
        /// </summary>
        public override Point Location => junctions.Count > 0 ? junctions[0].Location : Point.Empty;

        protected Connection(Layer2Id id) : base(id)
        {
        }

        /// <summary>
        /// Each junction is cloned with this connection as its owner. The id lists are new lists
        /// holding the same ids, so a later Connect or Disconnect on either copy leaves the other's
        /// lists unchanged.
        /// </summary>
        protected Connection(Connection connection) : base(connection)
        {
            foreach (var junction in connection.junctions)
            {
                junctions.Add(junction.Clone(this));
            }

            directiveObjectsIds.AddRange(connection.directiveObjectsIds);
            blanketsIds.AddRange(connection.blanketsIds);
            netLabelsIds.AddRange(connection.netLabelsIds);
        }

        public abstract ConnectionType GetConnectionType();

        /// <summary>
        /// Locations are compared exactly here, not with a proximity delta. If both ends match, the
        /// forward order wins. The forward case hands back the internal list itself, while the
        /// reverse case returns a new list. A location matching neither end logs a fatal message
        /// and yields an empty list.
        /// </summary>
        public IReadOnlyList<Junction> GetPath(Point location)
        {
            if (junctions[0].Location == location)
            {
                return junctions;
            }

            if (junctions.Last().Location == location)
            {
                return GetJunctionsReverse().ToList();
            }

            Logger.Fatal($"Path starting in {location} not found in connection {string.Join(", ", junctions.Select(j => j.Location))}");
            return new List<Junction>();
        }

        private IEnumerable<Junction> GetJunctionsReverse()
        {
            for (var i = junctions.Count - 1; i >= 0; i--)
            {
                yield return junctions[i];
            }
        }

        /// <summary>
        /// Returns the live internal list as a read-only view, so callers see later edits.
        /// </summary>
        public IReadOnlyList<Junction> GetPath()
        {
            return junctions;
        }

        /// <summary>
        /// Linear search by id. Returns null if no junction has that id.
        /// </summary>
        public Junction GetJunction(Layer2Id id)
        {
            foreach (var junction in junctions)
            {
                if (junction.Id == id)
                {
                    return junction;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first junction matched by SchematicUtils.AreConnected, whether or not it
        /// already holds a pin.
        /// </summary>
        public Junction GetJunction(Point location, int proximityDelta = 0)
        {
            return FindJunction(location, false, proximityDelta);
        }

        public IReadOnlyList<Junction> GetJunctions()
        {
            return junctions;
        }

        /// <summary>
        /// AutoJunctions are skipped, so each segment joins one regular junction to the next
        /// regular one. For example, junctions J0, A1, J2 (A1 auto) give the single segment J0–J2.
        /// Fewer than two regular junctions give no segments.
        /// </summary>
        public virtual IEnumerable<Segment> GetSegments()
        {
            Junction previousJunction = null;
            foreach (var junction in junctions.Where(j => !(j is AutoJunction)))
            {
                if (previousJunction == null)
                {
                    previousJunction = junction;
                    continue;
                }

                yield return new Segment(previousJunction, junction);
                previousJunction = junction;
            }
        }

        public IReadOnlyList<Layer2Id> GetDirectiveObjectsIds()
        {
            return directiveObjectsIds;
        }

        public IReadOnlyList<Layer2Id> GetBlanketsIds()
        {
            return blanketsIds;
        }

        public IReadOnlyList<Layer2Id> GetNetLabelsIds()
        {
            return netLabelsIds;
        }

        /// <summary>
        /// An idx of -1 appends to the end; any other value inserts before that position.
        /// </summary>
        protected Junction CreateJunction(Point point, Layer2Id id, int idx = -1)
        {
            var junction = new Junction(id, point, this);
            InsertJunction(junction, idx);
            return junction;
        }

        /// <summary>
        /// AutoJunctions come only from ConnectPin and are removed when their pin is disconnected.
        /// </summary>
        private Junction CreateAutoJunction(Point point, Layer2Id id, int idx)
        {
            var junction = new AutoJunction(id, point, this);
            InsertJunction(junction, idx);
            return junction;
        }

        private void InsertJunction(Junction junction, int idx)
        {
            if (idx == -1)
            {
                junctions.Add(junction);
            }
            else
            {
                junctions.Insert(idx, junction);
            }
        }

        /// <summary>
        /// Return index of first junction matched
        /// </summary>
        private int FindJunctionIdx(Point point, bool notConnectedOnly, int proximityDelta = 0)
        {
            // The scan runs in path order, so the lowest matching index is returned.
            for (var i = 0; i < junctions.Count; i++)
            {
                // With notConnectedOnly set, junctions that already hold a pin are skipped,
                // leaving only free ones.
                if (notConnectedOnly && junctions[i].HasPin())
                {
                    continue;
                }

                if (SchematicUtils.AreConnected(point, junctions[i].Location, proximityDelta))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Return index of last junction matched, so are sure that 
        /// points are different from toInsertpoint
        /// </summary>
        private int FindJunctionLastIdx(Point point, int proximityDelta = 0)
        {
            // After the first match, the loop walks forward while each junction connects to the
            // next one, and returns the end of that run. With locations (0,0), (0,0), (5,0) and
            // point (0,0), the result is index 1.
            for (var i = 0; i < junctions.Count; i++)
            {
                if (SchematicUtils.AreConnected(point, junctions[i].Location, proximityDelta))
                {
                    while (i + 1 < junctions.Count && SchematicUtils.AreConnected(junctions[i].Location, junctions[i + 1].Location, proximityDelta))
                    {
                        i++;
                    }

                    return i;
                }
            }

            return -1;
        }

        private Junction FindJunction(Point point, bool notConnectedOnly, int proximityDelta = 0)
        {
            var idx = FindJunctionIdx(point, notConnectedOnly, proximityDelta);

            // A -1 index becomes null.
            return idx < 0 ? null : junctions[idx];
        }

        private void RemoveJunction(int idx)
        {
            junctions.RemoveAt(idx);
        }

        /// <summary>
        /// Removes only the first junction with this id. If none matches, nothing happens.
        /// </summary>
        public void RemoveJunction(Layer2Id junctionId)
        {
            for (var i = 0; i < junctions.Count; i++)
            {
                if (junctions[i].Id == junctionId)
                {
                    RemoveJunction(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Every point becomes a new regular junction with a fresh id. They are inserted in order
        /// starting at idx.
        /// </summary>
        public virtual void InsertPath(int idx, IEnumerable<Point> points, IIdGenerator idGenerator)
        {
            junctions.InsertRange(idx, points.Select(p => new Junction(idGenerator.NewId(), p, this)));
        }

        /// <summary>
        /// Replaces the whole list. The old junctions are dropped without Disconnect, and the new
        /// path holds no pins or AutoJunctions.
        /// </summary>
        public virtual void SetPath(IEnumerable<Point> points, IIdGenerator idGenerator)
        {
            junctions = points.Select(p => new Junction(idGenerator.NewId(), p, this)).ToList();
        }

        /// <summary>
        /// segmentIdx indexes the raw junction list, AutoJunctions included, so the split lies
        /// between junctions segmentIdx and segmentIdx + 1. It is not an index into GetSegments.
        /// </summary>
        public virtual Junction SplitSegment(int segmentIdx, Point location, IIdGenerator idGenerator)
        {
            var currentJunction = junctions[segmentIdx];
            var nextJunction = junctions[segmentIdx + 1];

            // A location outside the two end points is replaced by MathematicalOperations' nearest
            // point on that line, so the new junction stays on the segment.
            if (!MathematicalOperations.IsPointBetweenTwoOthers(location, currentJunction.Location, nextJunction.Location))
            {
                location = MathematicalOperations.CalculateNearestPointBeingPartOfLine(location, currentJunction.Location, nextJunction.Location);
            }

            // Inserting at segmentIdx + 1 places the new junction between the two ends.
            return CreateJunction(location, idGenerator.NewId(), segmentIdx + 1);
        }

        private int FindSegment(Segment segment)
        {
            // The first attempt uses the first free junction exactly at point1, with a delta of 0.
            // It accepts point2 on either neighbour, so a segment given in either direction is
            // found.
            var point1Idx = FindJunctionIdx(segment.GetPoint1(), true, 0);

            if (point1Idx > 0 && junctions[point1Idx - 1].Location == segment.GetPoint2())
            {
                return point1Idx - 1;
            }

            if (point1Idx + 1 < junctions.Count && junctions[point1Idx + 1].Location == segment.GetPoint2())
            {
                return point1Idx;
            }

            // The fallback uses the last of a run of coincident junctions at point1. This catches
            // segments whose start is duplicated or already holds a pin.
            point1Idx = FindJunctionLastIdx(segment.GetPoint1(), 0);

            if (point1Idx + 1 < junctions.Count && junctions[point1Idx + 1].Location == segment.GetPoint2())
            {
                return point1Idx;
            }

            Logger.Fatal($"Segment not found {segment.GetPoint1()}, {segment.GetPoint2()}");

            return -1;
        }

        /// <summary>
        /// Clears only the junctions. Pins are not disconnected, and the directive, blanket and net
        /// label ids stay in place.
        /// </summary>
        public void Clear()
        {
            junctions.Clear();
        }

        /// <summary>
        /// The order of preference is: reuse a free junction near the point; otherwise insert a
        /// junction before a pinned one at the same spot; otherwise tap a segment with an
        /// AutoJunction. The method returns false only when the point touches no junction and no
        /// segment.
        /// </summary>
        public virtual bool ConnectPin(Point point, Layer2Id pinId, IIdGenerator idGenerator, int proximityDelta = 0)
        {
            var junction = FindJunction(point, true, proximityDelta);
            if (junction == null)
            {
                // Reaching this step means every junction near the point already holds a pin. A
                // new one is inserted before the first match, so one pin per junction is kept.
                var junctionIdx = FindJunctionIdx(point, false, proximityDelta);
                if (junctionIdx == -1)
                {
                    // FindSegmentIdx is an extension method. The AutoJunction goes in right after
                    // the junction at segmentIdx.
                    var segmentIdx = this.FindSegmentIdx(point, proximityDelta);
                    if (segmentIdx == -1)
                    {
                        return false;
                    }

                    junction = CreateAutoJunction(point, idGenerator.NewId(), segmentIdx + 1);
                }
                else if (junctions[junctionIdx] is AutoJunction)
                {
                    junction = CreateAutoJunction(point, idGenerator.NewId(), junctionIdx);
                }
                else
                {
                    junction = CreateJunction(point, idGenerator.NewId(), junctionIdx);
                }
            }

            junction.ConnectPin(pinId);

            return true;
        }

        /// <summary>
        /// Only the first junction holding this pin is released. An AutoJunction is removed with
        /// it, while a regular junction stays as a free bend.
        /// </summary>
        public virtual bool DisconnectPin(Layer2Id pinId)
        {
            for (var i = 0; i < junctions.Count; i++)
            {
                var junction = junctions[i];
                if (junction.PinId != pinId)
                {
                    continue;
                }

                junction.Disconnect();
                if (junction is AutoJunction)
                {
                    RemoveJunction(i);
                }

                return true;
            }

            return false;
        }

        public List<Layer2Id> DisconnectPins()
        {
            var pinsIds = new List<Layer2Id>();

            // The loop runs backwards so that RemoveJunction(i) does not shift the junctions still
            // to be visited. The returned ids are therefore in reverse path order.
            for (var i = junctions.Count - 1; i >= 0; i--)
            {
                var junction = junctions[i];
                var pinId = junction.Disconnect();

                if (pinId != Layer2Id.Empty)
                {
                    pinsIds.Add(pinId);
                }

                if (junction is AutoJunction)
                {
                    RemoveJunction(i);
                }
            }

            return pinsIds;
        }

        /// <summary>
        /// The loop is lazy and lists pins in path order, skipping junctions whose PinId is
        /// Layer2Id.Empty.
        /// </summary>
        public IEnumerable<Layer2Id> GetConnectedPinsIds()
        {
            foreach (var junction in junctions)
            {
                if (junction.PinId != Layer2Id.Empty)
                {
                    yield return junction.PinId;
                }
            }
        }

        /// <summary>
        /// Ids that the provider does not resolve to a PinBase are skipped.
        /// </summary>
        public IEnumerable<PinBase> GetConnectedPins(Func<Layer2Id, CoreObject> dataProvider)
        {
            foreach (var pinId in GetConnectedPinsIds())
            {
                if (dataProvider.Invoke(pinId) is PinBase pin)
                {
                    yield return pin;
                }
            }
        }

        /// <summary>
        /// Duplicate ids are ignored, so each directive object appears once.
        /// </summary>
        public void ConnectDirectiveObject(Layer2Id directiveObjectId)
        {
            if (!directiveObjectsIds.Contains(directiveObjectId))
            {
                directiveObjectsIds.Add(directiveObjectId);
            }
        }

        public bool DisconnectDirectiveObject(Layer2Id directiveObjectId)
        {
            return directiveObjectsIds.Remove(directiveObjectId);
        }

        /// <summary>
        /// The lists are swapped rather than cleared. The caller owns the returned list, and any
        /// list obtained earlier from GetDirectiveObjectsIds keeps its old contents.
        /// </summary>
        public List<Layer2Id> DisconnectDirectiveObjects()
        {
            var directiveObjectsIds = this.directiveObjectsIds;
            this.directiveObjectsIds = new List<Layer2Id>();
            return directiveObjectsIds;
        }

        /// <summary>
        /// The location is tested against GetSegments, so AutoJunction positions do not split the
        /// segment being checked.
        /// </summary>
        public bool IsDirectiveObjectPartOfConnection(DirectiveObject directiveObject, int proximityDelta = 0)
        {
            foreach (var segment in GetSegments())
            {
                if (segment.Contains(directiveObject.Location, proximityDelta))
                {
                    return true;
                }
            }

            return false;
        }

        public void ConnectBlanket(Layer2Id blanketId)
        {
            if (!blanketsIds.Contains(blanketId))
            {
                blanketsIds.Add(blanketId);
            }
        }

        public bool DisconnectBlanket(Layer2Id blanketId)
        {
            return blanketsIds.Remove(blanketId);
        }

        /// <summary>
        /// Uses the same swap as DisconnectDirectiveObjects, so the caller owns the returned list.
        /// </summary>
        public List<Layer2Id> DisconnectBlankets()
        {
            var blanketsIds = this.blanketsIds;
            this.blanketsIds = new List<Layer2Id>();
            return blanketsIds;
        }

        public void ConnectNetLabel(Layer2Id netLabelId)
        {
            if (!netLabelsIds.Contains(netLabelId))
            {
                netLabelsIds.Add(netLabelId);
            }
        }

        public bool DisconnectNetLabel(Layer2Id netLabelId)
        {
            return netLabelsIds.Remove(netLabelId);
        }

        /// <summary>
        /// Uses the same swap again, so earlier read-only views stay unchanged.
        /// </summary>
        public List<Layer2Id> DisconnectNetLabels()
        {
            var netLabelsIds = this.netLabelsIds;
            this.netLabelsIds = new List<Layer2Id>();
            return netLabelsIds;
        }

        public bool IsNetLabelPartOfConnection(NetLabel netLabel, int proximityDelta = 0)
        {
            foreach (var segment in GetSegments())
            {
                if (segment.Contains(netLabel.Location, proximityDelta))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when no segment reports itself non-empty. This includes a path with fewer
        /// than two regular junctions, which has no segments.
        /// </summary>
        public virtual bool IsEmpty()
        {
            foreach (var segment in GetSegments())
            {
                if (!segment.IsEmpty())
                {
                    return false;
                }
            }

            return true;
        }

        public override void AlignToGrid(int gridSize)
        {
            // A grid size of zero is rejected as well as negative sizes.
            if (gridSize <= 0)
            {
                throw new ArgumentException("Negative grid size");
            }

            // One hot spot array is reused and reset for each junction. Each junction is snapped
            // on its own by the offset HotSpotUtils computes for it.
            var hsArrayGlue = HotSpotArrayFactory.Instance.CreateHotSpotArray();

            foreach (var junction in junctions)
            {
                hsArrayGlue.Reset();

                hsArrayGlue.AddSingleLocation(junction.Location.ToLocation());

                var glue = HotSpotUtils.GetOffset_ForBestGrid(hsArrayGlue, false, 0, true, gridSize);

                junction.MoveBy(glue.X, glue.Y);
            }
        }

        /// <summary>
        /// Each junction moves by the same offset, and Location follows the first one.
        /// </summary>
        public override void MoveBy(int dx, int dy)
        {
            junctions.ForEach(junction => junction.MoveBy(dx, dy));
        }

        public override void Rotate(Point centerPoint, TRotationBy90 rotation)
        {
            junctions.ForEach(junction => junction.Rotate(centerPoint, rotation));
        }

        public override void Mirror(Point axis)
        {
            junctions.ForEach(junction => junction.Mirror(axis));
        }

        /// <summary>
        /// Remove duplicate junctions
        /// </summary>
        public bool Optimize()
        {
            // The walk runs backwards and compares each junction with its predecessor, using exact
            // location equality. When the two coincide, the one without a pin is removed. If both
            // hold pins, both are kept. For locations A, A, B with a pin on index 0, index 1 is
            // removed. The return value reports whether anything was removed.
            var retVal = false;
            for (var i = junctions.Count - 1; i > 0; i--)
            {
                if (junctions[i].Location != junctions[i - 1].Location)
                {
                    continue;
                }

                if (!junctions[i].HasPin()) //junctions[i-1].HasPin() can have pin
                {
                    RemoveJunction(i);
                    retVal = true;
                    continue;
                }

                // Removing i - 1 shifts junction i down to i - 1. The next step then compares that
                // pinned junction with the one before it, so runs of three or more are reduced
                // pair by pair.
                if (!junctions[i - 1].HasPin()) //junctions[i].HasPin() is true so pin is with i
                {
                    RemoveJunction(i - 1);
                    retVal = true;
                }
            }

            return retVal;
        }

        public void OptimizeConnectionAtPoint(Point point)
        {
        }

    }
}
