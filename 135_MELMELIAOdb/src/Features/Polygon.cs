using System;
using System.Collections.Generic;
using System.Drawing;

namespace MELMELIA.Odb.Features {
    /// <summary>
    /// Feature consisting of one or more line and arcs.
    /// </summary>
    public class Polygon {
        /// <summary>
        /// Represents a single point in a polygon instance.
        /// Can be specified with circular "bulge" to create an arc instead of a line segment.
        /// </summary>
        public struct Point : IEquatable<Point> {
            /// <summary>
            /// All fields are readonly, so a point never changes after construction and is safe to
            /// hash.
            /// </summary>
            private readonly PointF m_endPoint;
            private readonly CurveType m_arcType;
            private readonly PointF m_centrePoint;
            /// <summary>End point in mm.</summary>
            public readonly PointF EndPoint => m_endPoint;
            /// <summary>Type of curve.</summary>
            public readonly CurveType CurveType => m_arcType;
            /// <summary>Arc centre point in mm.</summary>
            public readonly PointF CentrePoint => m_centrePoint;
            /// <summary/>
            public Point(PointF point) {
                m_endPoint = point;
                m_arcType = CurveType.None;
                // A straight segment stores an empty centre; equality and hashing ignore it while
                // the curve type is None.
                m_centrePoint = new PointF();
            }
            /// <summary/>
            public Point(PointF endPoint, PointF centrePoint, CurveType arcType) {
                m_endPoint = endPoint;
                m_arcType = arcType;
                m_centrePoint = centrePoint;
            }
            /// <summary/>
            public static implicit operator Point(PointF point) => new Point(point);
            /// <inheritdoc/>
            public override string ToString() => CurveType == CurveType.None
                    ? $"{EndPoint}"
                    : $"{EndPoint}  centre={CentrePoint} {(CurveType == CurveType.Clockwise ? "clockwise" : "anticlockwise")}";
            /// <summary/>
            public bool Equals(Point other) => this == other;
            /// <summary/>
            public override bool Equals(object obj) {
                if (obj is Point other) {
                    return this == other;
                }
                return false;
            }
            /// <summary/>
            public static bool operator ==(Point a, Point b) {
                // Centres are compared only for arcs, so two straight points with different stored
                // centres are still equal.
                if (!a.EndPoint.Equals(b.EndPoint)) return false;
                if (a.CurveType != b.CurveType) return false;
                if (a.CurveType != CurveType.None) {
                    if (!a.CentrePoint.Equals(b.CentrePoint)) return false;
                }
                return true;
            }
            /// <summary/>
            public static bool operator !=(Point a, Point b) => !(a == b);
            /// <summary/>
            public override int GetHashCode() {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                var hc = new HashCode();
                hc.Add(EndPoint);
                hc.Add(CurveType);
                // The centre is hashed only for arcs, matching the equality rule so equal points
                // hash the same.
                if (CurveType != CurveType.None) {
                    hc.Add(CentrePoint);
                }
                return hc.ToHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }
        /// <summary>Type of polygon feature.</summary>
        public PolygonType Type { get; }
        /// <summary>Points defining feature shape.</summary>
        public List<Point> Points { get; } = new List<Point>(4);
        /// <summary>
        /// Constructs a new <see cref="Polygon"/> containing a single point.
        /// </summary>
        public Polygon(PointF point, PolygonType type) {
            // A polygon always starts with one point, so Points is never empty.
            Type = type;
            Points.Add(point);
        }
        internal Polygon AddSegment(PointF endPoint) {
            // The implicit conversion stores a straight-segment point with curve type None.
            Points.Add(endPoint);
            return this;
        }
        internal Polygon AddCurve(PointF endPoint, PointF centrePoint, CurveType type) {
            // Arcs are appended in order; the end point of each entry becomes the start of the
            // next segment.
            Points.Add(new Point(endPoint, centrePoint, type));
            return this;
        }
        /// <inheritdoc/>
        public override string ToString() => $"Polygon: {Points.Count} points";
    }
}
