/*
 * Collects a Direct2D geometry as straight line segments by acting as a simplification sink. It
 * then builds a spatial index over those segments and uses the index for nearest-distance and
 * point-inside queries. Index groups segments by SpatialKey and merges keys into coarser ones at
 * doubling scales. Any group of at least MinLeafSize entries becomes a subtree, so the top index
 * ends up holding the remaining segments plus subtree references. Both queries call Index on first
 * use if segments exist but no index was built. The COM reference-counting members throw.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct2D1;
using Int32 = System.Int32;
using RawRectangleF = SharpDX.Mathematics.Interop.RawRectangleF;
using RawVector2 = SharpDX.Mathematics.Interop.RawVector2;


namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class IndexedGeometry : SimplifiedGeometrySink
    {
        /// <summary>
        /// Given a subtree's key and the current best distance, returns a distance used to order
        /// subtrees and to prune any whose value is not below the best.
        /// </summary>
        public delegate double KeyDistance(SpatialKey key, double distLimit);

        /// <summary>
        /// Measures one segment against the caller's target, returning the distance and the closest
        /// points on each side.
        /// </summary>
        public delegate (double Dist, Vector2 ThisPoint, Vector2 ThatPoint) SegmentDistance(
                (Vector2 a, Vector2 b) segment, double distLimit);

        private enum Type
        {
            Segment,
            Subtree
        }

        public List<(Vector2 Start, Vector2 End)> Segments { get; } = new List<(Vector2 Start, Vector2 End)>();

        /// <summary>
        /// Each entry keeps a group's key bounds and its children, and is addressed by its position
        /// in this list from a TypedOffset.
        /// </summary>
        private List<(SpatialKey bounds, List<TypedOffset> list)> m_subtrees =
            new List<(SpatialKey bounds, List<TypedOffset> list)>();

        private List<TypedOffset> m_topIndex = new List<TypedOffset>();
        private bool m_isDisposed;

        private const int MinLeafSize = 5;


        public IDisposable Shadow { get; set; }

        void SimplifiedGeometrySink.AddBeziers(BezierSegment[] beziers)
        {
            // Segments are only ever collected as straight lines, so curves are rejected.
            throw new NotSupportedException();
        }

        private Vector2? m_loopStart;
        private Vector2? m_lastPoint;

        /// <summary>
        /// Each point after the first in a figure adds a segment from the previous point. A run of
        /// n points after BeginFigure therefore adds n segments.
        /// </summary>
        void SimplifiedGeometrySink.AddLines(RawVector2[] ointsRef)
        {
            foreach (RawVector2 point in ointsRef)
            {
                if (m_lastPoint.HasValue) Segments.Add((m_lastPoint.Value, point));
                m_lastPoint = point;
            }
        }

        void SimplifiedGeometrySink.BeginFigure(RawVector2 startPoint, FigureBegin figureBegin)
        {
            m_loopStart = startPoint;
            m_lastPoint = startPoint;
        }

        public void Close()
        {
            Index();
        }

        void SimplifiedGeometrySink.EndFigure(FigureEnd figureEnd)
        {
            // A closed figure gets one extra segment joining its last point back to its start. An
            // open figure gets none.
            if (figureEnd == FigureEnd.Closed && m_loopStart.HasValue && m_lastPoint.HasValue)
                Segments.Add((m_lastPoint.Value, m_loopStart.Value));
            m_lastPoint = null;
            m_loopStart = null;
        }

        void SimplifiedGeometrySink.SetFillMode(FillMode fillMode)
        {
        }

        void SimplifiedGeometrySink.SetSegmentFlags(PathSegment verteXFlags)
        {
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (disposing)
                {
                    Shadow?.Dispose();
                }

                m_isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Builds the index, so Segments must be complete before this runs.
        /// </summary>
        public void Index()
        {
            var dict = new Dictionary<SpatialKey, List<TypedOffset>>();

            void KeyedAdd(SpatialKey key, TypedOffset typedOffset)
            {
                if (!dict.ContainsKey(key)) dict.Add(key, new List<TypedOffset>());

                dict[key].Add(typedOffset);
            }

            for (int i = 0; i < Segments.Count; i++)
            {
                (Vector2 a, Vector2 b) = Segments[i];
                RawRectangleF bounds = a.GetLineSegmentBounds(b);

                var key = new SpatialKey(bounds);

                KeyedAdd(key, new TypedOffset(Type.Segment, i));
            }

            // Runs 31 passes, with scale going 1/1024, 1/512, … up to 2^20. Each pass rekeys every
            // group by its key at the current scale, so nearby groups merge into coarser buckets.
            for (float scale = 1.0f / (1 << 10); scale <= 1 << 20; scale *= 2)
            {
                var oldDict = dict;
                dict = new Dictionary<SpatialKey, List<TypedOffset>>();
                foreach (KeyValuePair<SpatialKey, List<TypedOffset>> kv in oldDict)
                {
                    List<TypedOffset> list = kv.Value;
                    // A group with five or more entries is stored as a subtree and replaced by a
                    // single reference to it, keeping each level small.
                    if (list.Count >= MinLeafSize)
                    {
                        int subtreeOffset = m_subtrees.Count;
                        m_subtrees.Add((kv.Key, kv.Value));
                        list = new List<TypedOffset> {new TypedOffset(Type.Subtree, subtreeOffset)};
                    }

                    SpatialKey key = new SpatialKey(kv.Key, scale);
                    foreach (TypedOffset typedOffset in list) KeyedAdd(key, typedOffset);
                }
            }

            // Whatever remains after the coarsest pass forms the top level that the queries start
            // from.
            foreach (List<TypedOffset> list in dict.Values) m_topIndex.AddRange(list);
        }

        public double GetDistance(
                SegmentDistance segmentDistance, KeyDistance keyDistance, double distLimit, out Vector2 thisPoint,
                out Vector2 thatPoint)
        {
            // distLimit is both the search cutoff and the result when nothing closer is found. In
            // that case both points stay zero vectors.
            double minDist = distLimit;
            Vector2 thisPointMin;
            Vector2 thatPointMin;

            // Checks every segment in the list directly first, which can tighten minDist. It then
            // visits subtrees in order of their key distance and skips any that cannot beat the
            // current best.
            void GetDistanceFromList(List<TypedOffset> list)
            {
                var keyQueue = new List<(SpatialKey, List<TypedOffset>)>();
                var orderedList = new List<(double, List<TypedOffset>)>();

                foreach (TypedOffset typedOffset in list)
                {
                    switch (typedOffset.Type)
                    {
                        case Type.Segment:
                        {
                            (double pDist, Vector2 pThisPoint, Vector2 pThatPoint) =
                                    segmentDistance(Segments[typedOffset.Offset], minDist);
                            if (pDist < minDist)
                            {
                                minDist = pDist;
                                thisPointMin = pThisPoint;
                                thatPointMin = pThatPoint;
                            }

                            // An exact hit cannot be improved, so scanning this list stops.
                            if (minDist == 0.0) return;
                            break;
                        }
                        case Type.Subtree:
                        {
                            (SpatialKey bounds, List<TypedOffset> subList) = m_subtrees[typedOffset.Offset];
                            keyQueue.Add((bounds, subList));
                            break;
                        }
                    }
                }

                foreach ((SpatialKey key, List<TypedOffset> subList) in keyQueue)
                    orderedList.Add((keyDistance(key, minDist), subList));

                orderedList.Sort((a, b) => a.Item1.CompareTo(b.Item1));
                foreach ((double dist, List<TypedOffset> keyedList) in orderedList)
                {
                    // minDist can shrink while earlier subtrees are searched, so each distance is
                    // rechecked against it just before descending.
                    if (dist >= minDist) continue;
                    GetDistanceFromList(keyedList);
                }
            }

            thisPointMin = new Vector2();
            thatPointMin = new Vector2();

            if (m_topIndex.Count == 0 && Segments.Count > 0) Index();

            GetDistanceFromList(m_topIndex);

            thisPoint = thisPointMin;
            thatPoint = thatPointMin;
            return minDist;
        }

        /// <summary>
        /// Uses ray casting. It counts segments that cross the vertical line through p above p, and
        /// an odd count means p is inside.
        /// </summary>
        public bool ContainsPoint(RawVector2 p)
        {
            int numCrosses = 0;

            void GetNumCrosses(List<TypedOffset> list)
            {
                foreach (TypedOffset typedOffset in list)
                {
                    switch (typedOffset.Type)
                    {
                        case Type.Segment:
                        {
                            (Vector2 a, Vector2 b) = Segments[typedOffset.Offset];

                            // A segment counts only if p.X lies on exactly one side of its X
                            // range. This also skips vertical segments, so the division below
                            // never has b.X equal to a.X.
                            if (a.X < p.X != b.X < p.X)
                            {
                                // Linear interpolation of the segment's Y at x = p.X. For example,
                                // for a = (0,0), b = (4,8) and p.X = 1, the result is 2.
                                var crossPointY = (a.Y * (b.X - p.X) + b.Y * (p.X - a.X)) / (b.X - a.X);
                                if (crossPointY > p.Y) numCrosses++;
                            }

                            break;
                        }
                        case Type.Subtree:
                        {
                            (SpatialKey bounds, List<TypedOffset> subList) = m_subtrees[typedOffset.Offset];
                            // A subtree cannot produce a crossing above p if its key lies wholly
                            // left or right of p, or if its Bottom is below p.Y, so it is skipped.
                            if (bounds.Left > p.X || bounds.Right < p.X || bounds.Bottom < p.Y) break;
                            GetNumCrosses(subList);
                            break;
                        }
                    }
                }
            }

            if (m_topIndex.Count == 0 && Segments.Count > 0) Index();
            GetNumCrosses(m_topIndex);
            return numCrosses % 2 == 1;
        }

        public Result QueryInterface(ref Guid guid, out IntPtr comObject)
        {
            throw new NotSupportedException();
        }

        public int AddReference()
        {
            throw new NotSupportedException();
        }

        public int Release()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Packs a Type and a list position into one int. The type sits in the bits from 30 up, and
        /// the offset uses the low 30 bits. Subtree (1) with offset 7 packs to (1 &lt;&lt; 30) + 7,
        /// which unpacks back to Subtree and 7.
        /// </summary>
        private readonly struct TypedOffset
        {
            private readonly int m_internal;

            private const int OffsetBits = 30;

            public Type Type => (Type) (m_internal >> OffsetBits);

            public Int32 Offset => m_internal & ((1 << OffsetBits) - 1);

            public TypedOffset(Type type, int offset)
            {
                m_internal = ((int) type << OffsetBits) + offset;
            }
        }
    }
}
