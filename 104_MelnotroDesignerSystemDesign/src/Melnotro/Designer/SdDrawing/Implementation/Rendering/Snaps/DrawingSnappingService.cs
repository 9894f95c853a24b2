/*
 * Finds the snap primitive nearest a point and places group-local snaps into document coordinates.
 * A group instance positions its group by an optional vertical flip, then a rotation, then a
 * translation. InstantiateSnap clones a snap, maps its geometry through that transform and gives
 * it an id beginning with the group-instance prefix, which GetGroupInstanceIdBySnapId later parses
 * back. The simple mode scans a given sequence of snaps. The quadtree mode narrows the candidates
 * in two stages: first it picks group instances near the point, then it picks snaps near the point
 * mapped into each instance's local frame. It instantiates those hits and hands them to the simple
 * mode. In both modes point snaps are favoured over lines, arcs and rectangles by halving their
 * distance during comparison.
 */
namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Snaps
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using Melnotro.Designer.SdDrawing.Implementation.Math.QuadTree;
    using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
    using Melnotro.Designer.SystemDesign.Interfaces.Math;
    using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;

    [Export(typeof(IDrawingSnappingService))]
    internal class DrawingSnappingService : IDrawingSnappingService
    {
        /// <summary>
        /// These two constants form the id prefix written by InstantiateSnap and parsed by
        /// GetGroupInstanceIdBySnapId, so both methods must keep the same layout.
        /// </summary>
        private const string GroupInstanceTag = "GI";
        private const string SnapIdPartsSeparator = "|";

        [Import]
        private IMathService mathService;

        /// <summary>
        /// With a cache, each instance's transform is built once and reused. The TryGetValue check
        /// guarantees Add never meets a duplicate key. With a null cache, the transform is rebuilt
        /// on every call.
        /// </summary>
        public DrawingSnapPrimitive InstantiateSnap(DrawingSnapGroupInstance groupInstance, DrawingSnapPrimitive snap, Dictionary<DrawingSnapGroupInstance, GeneralTransform> groupTransformCache = null)
        {
            GeneralTransform transformToInstance;

            if (groupTransformCache == null ||
                !groupTransformCache.TryGetValue(groupInstance, out transformToInstance))
            {
                transformToInstance = this.GetTransformToInstance(groupInstance);

	            if (groupTransformCache != null)
	            {
		            groupTransformCache.Add(groupInstance, transformToInstance);
	            }
            }
            
            var instantiatedSnap = TransformSnap(snap, point => transformToInstance.Transform(point));
            // The id is the prefix, the instance id and the snap's string form, joined by the
            // separator. For an instance id of 7 it starts with "GI|7|".
            instantiatedSnap.Id = string.Format("{0}{1}{2}{1}{3}", GroupInstanceTag, SnapIdPartsSeparator, groupInstance.Id, instantiatedSnap);

            return instantiatedSnap;
        }       

	    /// <summary>
	    /// Works on the Clone result rather than the passed snap. For an arc, all four points are
	    /// mapped and the radius is recomputed as the distance from the new start point to the new
	    /// centre. Flip, rotation and translation keep that distance unchanged. Any other snap type
	    /// has every entry of Points mapped into a new array.
	    /// </summary>
	    public DrawingSnapPrimitive TransformSnap(DrawingSnapPrimitive snap, Func<Point, Point> transformFunction)
	    {
		    var instantiatedSnap = (DrawingSnapPrimitive)snap.Clone();

		    if (instantiatedSnap.SnapType == DrawingSnapType.Arc)
		    {
			    var arc = instantiatedSnap.Arc;

			    arc.Center = transformFunction(arc.Center);
			    arc.StartPoint = transformFunction(arc.StartPoint);
			    arc.MiddlePoint = transformFunction(arc.MiddlePoint);
			    arc.EndPoint = transformFunction(arc.EndPoint);
			    arc.Radius = this.mathService.Distance(arc.StartPoint, arc.Center);
		    }
		    else
		    {
			    // apply transformations to points
			    instantiatedSnap.Points = instantiatedSnap.Points.Select(x => transformFunction(x)).ToArray();
		    }

		    return instantiatedSnap;
	    }

	    /// <summary>
	    /// TransformGroup applies its children in the order they are added. For example, with flip
	    /// on, rotation 90 and translation (10,0), the point (1,2) becomes (1,-2) after the flip,
	    /// (2,1) after the rotation and (12,1) after the translation.
	    /// </summary>
	    private TransformGroup GetTransformToInstance(DrawingSnapGroupInstance groupInstance)
        {
            var transform = new TransformGroup();

            if (groupInstance.FlipViewDirection)
            {
                transform.Children.Add(new ScaleTransform(1, -1));
            }

            transform.Children.Add(new RotateTransform(groupInstance.Rotation));
            transform.Children.Add(new TranslateTransform(groupInstance.Translation.X, groupInstance.Translation.Y));

            return transform;
        }

        /// <summary>
        /// Queries the instance tree with a square of side 2*snapDistance centred on the point. The
        /// point is then mapped into each instance's local frame with the inverse transform. The
        /// instance transform only flips, rotates and translates, so distances are preserved, and
        /// an axis-aligned square of the same half-size around the local point still covers every
        /// spot within snapDistance.
        /// </summary>
        public DrawingSnapPrimitive GetClosestSnapForPartitioningTreeMode(QuadTree<DrawingSnapGroupInstance> tree, Point contentPoint, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance)
        {
            var instancesToProcess = tree.Query(
                new Rect(
                    contentPoint.X - snapDistance,
                    contentPoint.Y - snapDistance,
                    snapDistance * 2,
                    snapDistance * 2));
	        var snapsToCheck = new List<DrawingSnapPrimitive>();

			foreach (var instance in instancesToProcess)
			{
                var pointInsideSnapGroup = this.GetTransformToInstance(instance).Inverse.Transform(contentPoint);

				var instanceSnapsInvolved =
					instance.Group.SnapsPartitioningTree.Query(
                        new Rect(
                            pointInsideSnapGroup.X - snapDistance,
                            pointInsideSnapGroup.Y - snapDistance,
                            snapDistance * 2,
                            snapDistance * 2));

	            foreach (var snap in instanceSnapsInvolved)
	            {
		            // No cache is passed here, so the instance transform is rebuilt for each snap
		            // instantiated.
		            var instantiatedSnap = this.InstantiateSnap(instance, snap);
					snapsToCheck.Add(instantiatedSnap);
	            }
            }

            // Candidate snaps are now in document coordinates, so the final choice, the range
            // check and actualDistance all come from the simple mode.
            return this.GetClosestSnapForSimpleMode(snapsToCheck, contentPoint, snapDistance, snapFilter, out actualDistance);
        }

        /// <summary>
        /// The snaps sequence is enumerated twice, so it must be re-enumerable. A null snapFilter
        /// accepts every snap. The first pass keeps the nearest point snap. If one was found, its
        /// distance is halved, so another kind of snap wins only when it is closer than half that
        /// distance. A point winner gets its true distance restored before the range check. For
        /// example, a point snap at 4 and a line at 3: the minimum becomes 2, the line does not
        /// beat it, and the point wins at distance 4. A line at 1.5 would win instead. Ties keep
        /// the earlier snap because the comparison is strict.
        /// </summary>
        public DrawingSnapPrimitive GetClosestSnapForSimpleMode(IEnumerable<DrawingSnapPrimitive> snaps, Point contentPoint, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance)
        {
            actualDistance = double.MaxValue;
            var minimumDistance = double.MaxValue;
            DrawingSnapPrimitive minimalDistanceSnap = null;
            var snappingToPoint = false;

            foreach (var snap in snaps.Where(s => s.SnapType == DrawingSnapType.Point))
            {
                if (snapFilter == null || snapFilter.Invoke(snap))
                {
                    var distance = this.GetDistanceToSnap(contentPoint, snap);

                    if (distance < minimumDistance)
                    {
                        snappingToPoint = true;
                        minimumDistance = distance;
                        minimalDistanceSnap = snap;
                    }
                }
            }

            // factor needed to give precedence to snapping to points over other snaps
            if (snappingToPoint)
            {
                minimumDistance /= 2;
            }

            foreach (var snap in snaps.Where(s => s.SnapType != DrawingSnapType.Point))
            {
                if (snapFilter == null || snapFilter.Invoke(snap))
                {
                    var distance = this.GetDistanceToSnap(contentPoint, snap);

                    if (distance < minimumDistance)
                    {
                        minimumDistance = distance;
                        minimalDistanceSnap = snap;
                    }
                }
            }

            if (minimalDistanceSnap != null && minimalDistanceSnap.SnapType == DrawingSnapType.Point)
            {
                minimumDistance *= 2;
            }

            // The result must lie within snapDistance, inclusive. Otherwise null is returned and
            // actualDistance stays at double.MaxValue.
            if (minimalDistanceSnap != null && minimumDistance <= snapDistance)
            {
                actualDistance = minimumDistance;
                return minimalDistanceSnap;
            }

            return null;
        }

        /// <summary>
        /// A point snap uses Points[0] and a line snap uses Points[0] and Points[1]. A rectangle
        /// snap is measured to the bounding box of its points. Any other snap type throws.
        /// </summary>
        private double GetDistanceToSnap(Point contentPoint, DrawingSnapPrimitive snap)
        {
            if (snap.SnapType == DrawingSnapType.Point)
            {
                return this.mathService.Distance(contentPoint, snap.Points[0]);
            }

            if (snap.SnapType == DrawingSnapType.Line)
            {
                return this.mathService.DistanceToLineSegment(contentPoint, snap.Points[0], snap.Points[1]);
            }

            if (snap.SnapType == DrawingSnapType.Arc)
            {
                var arc = snap.Arc;
                var startPoint = arc.StartPoint;
                var endPoint = arc.EndPoint;

                // normalize arc points for dealing with them
                // check it's clockwise or not
                if (this.mathService.IsPointOnLeftSideOfLine(startPoint, endPoint, arc.MiddlePoint))
                {
                    var tmp = startPoint;
                    startPoint = endPoint;
                    endPoint = tmp;
                }

                return this.mathService.DistanceToCounterClockwiseArc(contentPoint, arc.Center, arc.Radius, startPoint, endPoint);
            }

            if (snap.SnapType == DrawingSnapType.Rectangle)
            {
                return this.mathService.GetDistanceFromPointToRectangle(contentPoint, this.mathService.GetBoundingBox(snap.Points));
            }

            throw new Exception();
        }

        /// <summary>
        /// Parses the prefix written by InstantiateSnap. For example, "GI|7|rest" is trimmed to
        /// "7|rest" and yields "7". An id without the prefix, or without a second separator, yields
        /// null.
        /// </summary>
        public string GetGroupInstanceIdBySnapId(string snapId)
        {
            var groupInstanceTag = GroupInstanceTag + SnapIdPartsSeparator;

            if (snapId.StartsWith(groupInstanceTag, StringComparison.Ordinal))
            {
                string trimmedSnapId = snapId.Substring(groupInstanceTag.Length, snapId.Length - groupInstanceTag.Length);
                int indexOfFirstSeparator = trimmedSnapId.IndexOf(SnapIdPartsSeparator);

                if (indexOfFirstSeparator == -1)
                {
                    return null;
                }

                return trimmedSnapId.Substring(0, indexOfFirstSeparator);
            }

            return null;
        }
    }
}
