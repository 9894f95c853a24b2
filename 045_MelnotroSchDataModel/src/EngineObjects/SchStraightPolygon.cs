/*
 * Keeps a polygon whose shape lives entirely in its vertex array, and derives its location, corner
 * and bounding rectangle from the extremes of those vertices rather than from stored fields.
 * ClearRedundantVertices tidies the array in place, and CheckSelfIntersection checks it without
 * changing it; both use 1-based vertex indices. For file_format_9_3_1_8915, the import and export
 * handlers move values between the data object's location/corner pair and the vertex-based state.
 * GetState_OwnBoundingRectangle_Internal supplies both of those values.
 */
using System;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using SCHInterfaces;
using rt_basic;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public abstract class SchStraightPolygon : SchPolygon, IStraightPolygon
    {
        private SchDataStraightPolygon DataObject { get; }

        protected SchStraightPolygon(SchDataStraightPolygon dataObject)
            : base(dataObject)
        {
            // When null is passed, this falls back to the data object already held by the
            // SchContainer base; the cast gives null if that object is not a
            // SchDataStraightPolygon.
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataStraightPolygon;
        }

        public override TLocation GetState_Location()
        {
            // The location is not stored. It is Location1 of the rectangle spanned by the
            // vertices, so moving an extreme vertex moves the reported location.
            return GetState_OwnBoundingRectangle_Internal().Location1;
        }

        public override Basic.TCoordRect GetState_OwnBoundingRectangle()
        {
            return GetState_OwnBoundingRectangle_Internal();
        }

        public override bool ClearRedundantVertices()
        {
            bool result = false;
            // First pass: collapse runs of equal neighbours. Index i is not advanced after a
            // removal, so a run such as A, A, A, B shrinks to A, B by comparing the same slot with
            // each new successor.
            int i = 1;
            while (i < VertexArray.GetLocationCount())
            {
                if (GeometryUtils.LocationsEqual(VertexArray.GetLocation(i), VertexArray.GetLocation(i + 1)))
                {
                    RemoveRedundantVertex(i);
                    result = true;
                }
                else
                {
                    i++;
                }
            }

            // Second pass: a last vertex equal to the first only repeats the closing point and is
            // dropped; the count check leaves a single-vertex array intact.
            if (VertexArray.GetLocationCount() > 1 &&
                GeometryUtils.LocationsEqual(VertexArray.GetLocation(1), VertexArray.GetLocation(VertexArray.GetLocationCount())))
            {
                RemoveRedundantVertex(VertexArray.GetLocationCount());
                result = true;
            }

            // Third pass: drop vertex j when it lies on a horizontal or vertical line between its
            // neighbours. The distance test accepts only a middle point on or between the ends:
            // for (0,0),(0,5),(0,10) it gives 10 == 5 + 5 and removes the middle, while
            // (0,0),(0,10),(0,5) gives 5 != 10 + 5 and keeps the reversal. Slanted collinear
            // points are left alone, and vertex 1 is never tested as the middle point.
            int j = 2;
            while (j <= VertexArray.GetLocationCount())
            {
                int x = VertexArray.GetLocation(j - 1).X;
                int y = VertexArray.GetLocation(j - 1).Y;
                int x2 = VertexArray.GetLocation(j).X;
                int y2 = VertexArray.GetLocation(j).Y;
                // For the last vertex the next neighbour wraps to vertex 1, so the array is
                // treated as a closed ring.
                int num = (j != VertexArray.GetLocationCount()) ? (j + 1) : 1;
                int x3 = VertexArray.GetLocation(num).X;
                int y3 = VertexArray.GetLocation(num).Y;
                if ((x == x2 && x2 == x3 && Math.Abs(y - y3) == Math.Abs(y - y2) + Math.Abs(y2 - y3)) ||
                    (y == y2 && y2 == y3 && Math.Abs(x - x3) == Math.Abs(x - x2) + Math.Abs(x2 - x3)))
                {
                    // j is not advanced after a removal, so position j is tested again against the
                    // shortened array.
                    RemoveRedundantSegment(j);
                    result = true;
                }
                else
                {
                    j++;
                }
            }

            return result;
        }

        public virtual bool CheckSelfIntersection()
        {
            // Returns true when the outline has no self-intersection. Arrays of two or fewer
            // vertices have at most one edge and are accepted at once.
            int locationCount = VertexArray.GetLocationCount();
            if (locationCount <= 2)
            {
                return true;
            }

            // Works on a copy with consecutive duplicates removed, so repeated points do not
            // produce zero-length edges; VertexArray itself is left unchanged.
            var locationArray = new LocationArray();
            locationArray.AddLocation(VertexArray.GetLocation(1));
            int locCount = locationArray.GetLocationCount();
            for (int i = 2; i <= locationCount; i++)
            {
                if (!GeometryUtils.LocationsEqual(locationArray.GetLocation(locCount), VertexArray.GetLocation(i)))
                {
                    locationArray.AddLocation(VertexArray.GetLocation(i));
                    locCount++;
                }
            }

            // A closing vertex equal to the first is also removed, so the ring's last edge runs
            // from locCount back to 1.
            if (locCount > 1 && GeometryUtils.LocationsEqual(locationArray.GetLocation(1), locationArray.GetLocation(locCount)))
            {
                locationArray.RemoveLocation(locCount);
                locCount--;
            }

            // num2 is 0 when this object's original is placed in a container, which makes the
            // closing edge from locCount back to 1 part of the shape. Otherwise it is 1, which
            // treats the outline as open and stops the inner loop one edge earlier.
            int num2 = IsPlaced() ? 0 : 1;
            for (int j = 1; j <= locCount - 1; j++)
            {
                TLocation p = locationArray.GetLocation(j);
                TLocation q = locationArray.GetLocation(j + 1);
                if (GeometryUtils.LocationsEqual(p, q))
                {
                    continue;
                }

                GeometryUtils.ConvertToPositiveSlope(ref p, ref q);
                // Adjacent edges share a vertex and would always intersect, so they are only
                // tested for overlap. The last edge is tested against the closing edge only when
                // that edge is part of the shape.
                TLocation p2 = locationArray.GetLocation(j + 1);
                // In the open case the last edge's neighbour becomes j+1 to j+1, a zero-length
                // edge that the following check skips.
                TLocation q2 = locationArray.GetLocation((j + 2 <= locCount) ? (j + 2) : (num2 == 0) ? 1 : (j + 1));
                if (!GeometryUtils.LocationsEqual(p2, q2))
                {
                    GeometryUtils.ConvertToPositiveSlope(ref p2, ref q2);
                    if (GeometryUtils.LinesOverlap(p, q, p2, q2))
                    {
                        return false;
                    }
                }

                // Non-adjacent edges start at j+2; k == locCount stands for the closing edge back
                // to vertex 1.
                for (int k = j + 2; k <= locCount - num2; k++)
                {
                    // The closing edge shares vertex 1 with the first edge, so that pair is
                    // adjacent and skipped here.
                    if (j == 1 && k == locCount)
                    {
                        continue;
                    }

                    int num4 = (k == locCount) ? 1 : (k + 1);
                    p2 = locationArray.GetLocation(k);
                    q2 = locationArray.GetLocation(num4);
                    if (!GeometryUtils.LocationsEqual(p2, q2))
                    {
                        GeometryUtils.ConvertToPositiveSlope(ref p2, ref q2);
                        if (GeometryUtils.LinesIntersect(p, q, p2, q2))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        public override void HandleAfterImportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleAfterImportEvent(fileFormatVersion);
            // Only for this format: the stored corner becomes vertex 2 when the imported array has
            // fewer than two vertices. A copy of the corner is passed.
            if (fileFormatVersion == TFileFormatVersion.file_format_9_3_1_8915)
            {
                TLocation location = DataObject.GetCorner();
                SetState_Corner(new TLocation
                {
                    X = location.X,
                    Y = location.Y,
                });
            }
        }

        public override void HandleBeforeExportEvent(TFileFormatVersion fileFormatVersion)
        {
            base.HandleBeforeExportEvent(fileFormatVersion);
            if (fileFormatVersion == TFileFormatVersion.file_format_9_3_1_8915)
            {
                // The data object's location and corner are refreshed from the current vertex
                // extents, which is the pair the import step reads back.
                DataObject.SetLocation(GetState_Location());
                DataObject.SetCorner(GetState_Corner());
            }
        }

        private TLocation GetState_Corner()
        {
            return GetState_OwnBoundingRectangle_Internal().Location2;
        }

        private void SetState_Corner(TLocation location)
        {
            // This has an effect only with fewer than two vertices; when two or more exist the
            // corner is derived from them and this call changes nothing.
            if (GetState_VerticesCount() < 2)
            {
                InsertVertex(2);
                SetState_Vertex(2, location);
            }
        }

        private Basic.TCoordRect GetState_OwnBoundingRectangle_Internal()
        {
            // Starts from DefaultMaxMinRect and widens it for each vertex, taking Left/Bottom as
            // the minimum X/Y and Right/Top as the maximum X/Y. With no vertices the default is
            // returned unchanged.
            Basic.TCoordRect result = RtSchematicExt.DefaultMaxMinRect;
            int locationCount = VertexArray.GetLocationCount();

            for (int i = 1; i <= locationCount; i++)
            {
                TLocation location = VertexArray.GetLocation(i);
                result.Left = Math.Min(result.Left, location.X);
                result.Right = Math.Max(result.Right, location.X);
                result.Bottom = Math.Min(result.Bottom, location.Y);
                result.Top = Math.Max(result.Top, location.Y);
            }

            return result;
        }

        private bool IsPlaced()
        {
            SCHInterfaces.IBasicContainer original = GetState_Original();
            // An object counts as placed when it has a non-null original that reports itself as
            // inside a container.
            return original != null && original.GetState_IsInContainer();
        }
    }
}
