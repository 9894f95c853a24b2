/*
 * Float 2D point used as a polygon vertex. It converts to and from the tessellation library's
 * double ContourVertex and the clipping library's integer IntPoint, and it tests the orientation
 * of three points. The list converters keep the input order, one output point for each input
 * point.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class BoardGeometryPointF
    {
        [ProtoMember(1)]
        public float X { get; set; }

        [ProtoMember(2)]
        public float Y { get; set; }

        /// <summary>
        /// p1p0 is p1 − p0 turned a quarter turn, so the dot product equals minus the cross product
        /// of (p1 − p0) and (p2 − p0); the result is true when that cross product is negative. For
        /// example, p0 (0,0), p1 (1,0) and p2 (0,−1) give p1p0 (0,−1) and p2p0 (0,−1), a dot
        /// product of 1, and so true; collinear points give 0 and false.
        /// </summary>
        public static bool IsCW(BoardGeometryPointF p0, BoardGeometryPointF p1, BoardGeometryPointF p2)
        {
            BoardGeometryPointF p1p0 = new BoardGeometryPointF
            {
                X = p1.Y - p0.Y,
                Y = p0.X - p1.X
            };

            BoardGeometryPointF p2p0 = new BoardGeometryPointF
            {
                X = p2.X - p0.X,
                Y = p2.Y - p0.Y
            };

            return p1p0.X * p2p0.X + p1p0.Y * p2p0.Y > 0;
        }

        public BoardGeometryPointF()
        {
            X = 0;
            Y = 0;
        }

        public BoardGeometryPointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static List<LibTessDotNet.Double.ContourVertex> ToTessVertices(List<BoardGeometryPointF> points)
        {
            List<LibTessDotNet.Double.ContourVertex> list = new List<LibTessDotNet.Double.ContourVertex>();
            foreach (BoardGeometryPointF p in points)
            {
                list.Add(p.ToTessVertex());
            }

            return list;
        }

        public static List<ClipperLib.IntPoint> ToIntVertices(List<BoardGeometryPointF> points)
        {
            List<ClipperLib.IntPoint> list = new List<ClipperLib.IntPoint>();
            foreach (BoardGeometryPointF p in points)
            {
                list.Add(p.ToIntVertex());
            }

            return list;
        }

        public static List<BoardGeometryPointF> FromTessVertices(LibTessDotNet.Double.ContourVertex[] points)
        {
            List<BoardGeometryPointF> list = new List<BoardGeometryPointF>();
            foreach (LibTessDotNet.Double.ContourVertex p in points)
            {
                // Double positions narrow to float here, so a round trip through the tessellator
                // can lose precision.
                list.Add(new BoardGeometryPointF((float)p.Position.X, (float)p.Position.Y));
            }
                
            return list;
        }

        public LibTessDotNet.Double.ContourVertex ToTessVertex()
        {
            LibTessDotNet.Double.ContourVertex contourVertex = default(LibTessDotNet.Double.ContourVertex);
            contourVertex.Position.X = X;
            contourVertex.Position.Y = Y;
            // Z is always zero because these points are planar.
            contourVertex.Position.Z = 0;

            return contourVertex;
        }

        public ClipperLib.IntPoint ToIntVertex()
        {
            ClipperLib.IntPoint intPoint;
            // The casts truncate toward zero, so 2.7 becomes 2 and −2.7 becomes −2; fractions are
            // dropped before clipping.
            intPoint.X = (int)X;
            intPoint.Y = (int)Y;

            return intPoint;
        }
    }
}
