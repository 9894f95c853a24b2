/*
 * Geometry helpers for hit-testing and distance queries on 2D Direct2D geometries.
 * Point-to-segment and segment-to-segment distances are the leaf measures. Rectangle gaps serve as
 * cheap estimates for index keys. Both kinds are wrapped into SegmentDistance and KeyDistance
 * callbacks passed to IndexedGeometry.GetDistance, which an IndexedGeometryCache supplies per
 * Geometry. In every callback tuple, the first point lies on the geometry being searched and the
 * second on the other shape, matching the order of GetDistance's out arguments.
 */
using System;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	internal static class GeometryExtensions
	{
		/// <summary>
		/// Returns the distance from p to segment a0–a1 and puts the nearest segment point in q.
		/// Example: a0=(0,0), a1=(4,0), p=(1,3) gives r2=12 and r3=4, so u=4/16=0.25, q=(1,0) and
		/// distance 3.
		/// </summary>
		public static double GetLineSegmentDistance( this Vector2 p, Vector2 a0, Vector2 a1, out Vector2 q )
		{
			double r2 = ( a0.X - a1.X ) * ( p.X - a1.X ) + ( a0.Y - a1.Y ) * ( p.Y - a1.Y );
			double r3 = ( a1.X - a0.X ) * ( p.X - a0.X ) + ( a1.Y - a0.Y ) * ( p.Y - a0.Y );

			// r2 <= 0 means p projects at or beyond a1, so a1 is nearest. A zero-length segment
			// also ends here, which keeps l_AB from being zero below.
			if( r2 <= 0 )
			{
				q = a1;
				return Vector2.Distance( a1, p );
			}
			// r3 <= 0 means p projects at or before a0.
			if( r3 <= 0 )
			{
				q = a0;
				return Vector2.Distance( a0, p );
			}

			double l = Vector2.Distance( p, a0 );
			double l_AB = Vector2.Distance( a0, a1 );
			double u = r3 / ( l_AB * l_AB );
			q.X = (float)( a0.X + ( a1.X - a0.X ) * u );
			q.Y = (float)( a0.Y + ( a1.Y - a0.Y ) * u );
			return Vector2.Distance( p, q );
		}
		/// <summary>
		/// Returns the distance between segments a0–a1 and b0–b1, with p on the first segment and q
		/// on the second.
		/// </summary>
		public static double GetLineSegmentDistance(
			Vector2 a0, Vector2 a1, Vector2 b0, Vector2 b1,
			out Vector2 p, out Vector2 q )
		{
			double a = a0.X * a1.Y - a0.Y * a1.X;
			double b = b0.X * b1.Y - b0.Y * b1.X;
			// c is the cross product of the two direction vectors; it is zero when the lines are
			// parallel or a segment has zero length.
			double c = ( a0.X - a1.X ) * ( b0.Y - b1.Y ) - ( a0.Y - a1.Y ) * ( b0.X - b1.X );
			if( c != 0 )
			{
				/* The lines are not parallel, so there must be an intersection. */
				double x = ( a * ( b0.X - b1.X ) - ( a0.X - a1.X ) * b ) / c;
				double y = ( a * ( b0.Y - b1.Y ) - ( a0.Y - a1.Y ) * b ) / c;

				// The intersection is rejected if both endpoints of either segment lie strictly on
				// the same side of it in x or y.
				if( !(
					( a0.X < x && a1.X < x ) || ( a0.X > x && a1.X > x ) ||
					( b0.X < x && b1.X < x ) || ( b0.X > x && b1.X > x ) ||
					( a0.Y < y && a1.Y < y ) || ( a0.Y > y && a1.Y > y ) ||
					( b0.Y < y && b1.Y < y ) || ( b0.Y > y && b1.Y > y ) ) )
				{
					/* Found an intersection and it lies within both line segments. */
					p = q = new Vector2( (float)x, (float)y );
					return 0;
				}
			}

			// When there is no crossing, the nearest pair always involves an endpoint, so the
			// smallest of the four endpoint-to-segment distances wins.
			p = a0;
			double s = GetLineSegmentDistance( a0, b0, b1, out q );
			double e = GetLineSegmentDistance( a1, b0, b1, out var r );
			if( e < s )
			{
				s = e;
				p = a1;
				q = r;
			}
			double f = GetLineSegmentDistance( b0, a0, a1, out r );
			if( f < s )
			{
				s = f;
				p = r;
				q = b0;
			}
			double g = GetLineSegmentDistance( b1, a0, a1, out r );
			if( g < s )
			{
				s = g;
				p = r;
				q = b1;
			}
			return s;
		}
		/// <summary>
		/// Per-axis gap from p to r, combined by Pythagoras; zero inside. Example: rect (0,0)-(2,2)
		/// and p=(5,6) give gaps 3 and 4, so 5.
		/// </summary>
		private static double GetRectangleDistance( this Vector2 p, RawRectangleF r )
		{
			double s = 0;
			if( r.Left > p.X )
				s += ( r.Left - p.X ) * ( r.Left - p.X );
			else if( p.X > r.Right )
				s += ( p.X - r.Right ) * ( p.X - r.Right );

			if( r.Top > p.Y )
				s += ( r.Top - p.Y ) * ( r.Top - p.Y );
			else if( p.Y > r.Bottom )
				s += ( p.Y - r.Bottom ) * ( p.Y - r.Bottom );

			return Math.Sqrt( s );
		}
		/// <summary>
		/// Same as the point form, but uses the gap between the two rectangles' intervals on each
		/// axis; overlapping or touching rectangles give 0.
		/// </summary>
		private static double GetRectangleDistance(this RawRectangleF r0, RawRectangleF r1 )
		{
			double s = 0;
			if( r1.Left > r0.Right )
				s += ( r1.Left - r0.Right ) * ( r1.Left - r0.Right );
			else if( r0.Left > r1.Right )
				s += ( r0.Left - r1.Right ) * ( r0.Left - r1.Right );

			if( r1.Top > r0.Bottom )
				s += ( r1.Top - r0.Bottom ) * ( r1.Top - r0.Bottom );
			else if( r0.Top > r1.Bottom )
				s += ( r0.Top - r1.Bottom ) * ( r0.Top - r1.Bottom );

			return Math.Sqrt( s );
		}

		public static RawRectangleF GetLineSegmentBounds( this Vector2 a0, Vector2 a1 )
		{
			return new RawRectangleF(
				Math.Min( a0.X, a1.X ), Math.Min( a0.Y, a1.Y ),
				Math.Max( a0.X, a1.X ), Math.Max( a0.Y, a1.Y ) );
		}

		/// <summary>
		/// Measures a rectangle against each segment's bounding box rather than the segment, so a
		/// result can be smaller than the true distance; the returned points are zero.
		/// </summary>
		private static double GetRectangleIndexedGeometryDistance( RawRectangleF rectangle, IndexedGeometry B, double distLimit )
		{
			var segDistFunc = new IndexedGeometry.SegmentDistance(
				( seg, limit ) =>
				{
					var bounds = GetLineSegmentBounds( seg.a, seg.b );
					var d = GetRectangleDistance( rectangle, bounds );
					return ( d, Vector2.Zero, Vector2.Zero );
				} );

			var keyDistFunc = new IndexedGeometry.KeyDistance(
				( key, limit ) => GetRectangleDistance( key.Rectangle, rectangle ) );

			return B.GetDistance( segDistFunc, keyDistFunc, distLimit, out _, out _ );
		}

		/// <summary>
		/// Segment-to-geometry distance. The key estimate uses the gap between the query segment's
		/// bounding box and the key rectangle.
		/// </summary>
		private static double GetLineSegmentIndexedGeometryDistance( Vector2 a0, Vector2 a1, IndexedGeometry B, double distLimit, out Vector2 a, out Vector2 b )
		{
			var bounds = GetLineSegmentBounds( a0, a1 );

			var segDistFunc = new IndexedGeometry.SegmentDistance(
				( seg, limit ) =>
				{
					var d = GetLineSegmentDistance( a0, a1, seg.a, seg.b, out var p, out var q );
					return ( d, q, p );
				} );

			var keyDistFunc = new IndexedGeometry.KeyDistance(
				( key, limit ) => GetRectangleDistance( key.Rectangle, bounds ) );

			var d = B.GetDistance( segDistFunc, keyDistFunc, distLimit, out b, out a );

			return d;
		}

		/// <summary>
		/// Runs A's search with a nested search into B for each segment of A, starting from an
		/// effectively unbounded limit.
		/// </summary>
		private static double GetIndexedGeometryDistance(IndexedGeometry A, IndexedGeometry B, out Vector2 a, out Vector2 b )
		{
			var segDistFunc = new IndexedGeometry.SegmentDistance(
				( segment, distLimit ) =>
				{
					var d = GetLineSegmentIndexedGeometryDistance( segment.a, segment.b, B, distLimit, out var p, out var q );
					return ( d, p, q );
				} );

			var keyDistFunc = new IndexedGeometry.KeyDistance(
				( key, limit ) => GetRectangleIndexedGeometryDistance( key.Rectangle, B, limit ) );

			return A.GetDistance( segDistFunc, keyDistFunc, 1e+100, out a, out b );
		}

		public static double GetDistance( this Geometry A, Geometry B, IndexedGeometryCache cache, out Vector2 a, out Vector2 b )
		{
			var cA = cache.GetIndexedGeometry( A );
			var cB = cache.GetIndexedGeometry( B );

			// The geometry with more segments becomes the outer search, and the out arguments are
			// swapped back so a stays on A.
			if( cA.Segments.Count < cB.Segments.Count )
				return GetIndexedGeometryDistance( cB, cA, out b, out a );
			else
				return GetIndexedGeometryDistance( cA, cB, out a, out b );
		}

		public static bool ContainsPoint( this Geometry A, IndexedGeometryCache cache, Vector2 p )
		{
			return cache.GetIndexedGeometry( A ).ContainsPoint( p );
		}

		/// <summary>
		/// side() treats an endpoint exactly on an edge as outside, so a segment lying on an edge
		/// does not count as fully inside.
		/// </summary>
		public static bool IntersectsLineSegment( this RawRectangleF r, Vector2 a0, Vector2 a1 )
		{
			int side( double ai, double lo, double hi )
			{
				if( ai <= lo )
					return -1;
				else if( ai >= hi )
					return 1;
				else
					return 0;
			}

			double handedness( double x, double y ) {
				return ( a1.X - a0.X ) * ( y - a0.Y ) - ( x - a0.X ) * ( a1.Y - a0.Y );
			}

			var s00 = side( a0.X, r.Left, r.Right );
			var s01 = side( a1.X, r.Left, r.Right );
			var s10 = side( a0.Y, r.Top, r.Bottom );
			var s11 = side( a1.Y, r.Top, r.Bottom );

			if( s00 == 0 && s10 == 0 &&
				s01 == 0 && s11 == 0 )
			{
				/* Both ends are inside the bounds. */
				return true;
			}

			if( s00 != 0 && s01 == s00 ||
				s10 != 0 && s11 == s10 )
			{
				/* The whole line segment is on one side of the rectangle. */
				return false;
			}

			/* The remaining cases are that the line segment crosses through
			 * the rectangle, or is on one side of one of the diagonals of
			 * the rectangle.
			 *
			 * Just check for crossing each diagonal, as this should allow us to
			 * determine the whole case. */

			var d0 = handedness( r.Left, r.Top );

			// Past the earlier tests, the segment crosses the rectangle exactly when some corner
			// lies on the opposite side of its line from the top-left corner, or on the line.
			if( d0 * handedness( r.Left, r.Bottom ) <= 0 )
				return true;

			if( d0 * handedness( r.Right, r.Top ) <= 0 )
				return true;

			if( d0 * handedness( r.Right, r.Bottom ) <= 0 )
				return true;

			return false;
		}

		/// <summary>
		/// Strict comparisons, so rectangles that only share an edge do not intersect.
		/// </summary>
		public static bool IntersectsRectangle( this RawRectangleF r0, RawRectangleF r1 )
		{
			return r0.Left < r1.Right &&
					r0.Right > r1.Left &&
					r0.Top < r1.Bottom &&
					r0.Bottom > r1.Top;
		}

		public static bool IntersectsRectangle( this Geometry A, IndexedGeometryCache cache, RawRectangleF r )
		{
			var b = A.GetBounds();

			if( !r.IntersectsRectangle( b ) )
				return false;

			// The bounds already overlap r, so a geometry whose x-range lies within r is accepted
			// without checking segments; the same holds for y below.
			if( r.Left <= b.Left && b.Right <= r.Right )
				return true;

			if( r.Top <= b.Top && b.Bottom <= r.Bottom )
				return true;

			var cA = cache.GetIndexedGeometry( A );

			// A crossing segment reports 0; any other segment reports the limit, so only an exact
			// 0 from the search means a hit.
			var segDistFunc = new IndexedGeometry.SegmentDistance(
				( segment, distLimit ) =>
				{
					if( r.IntersectsLineSegment( segment.a, segment.b ) )
						return ( 0, segment.a, segment.a );

					return ( distLimit, segment.a, segment.a );
				} );

			var keyDistFunc = new IndexedGeometry.KeyDistance(
				( key, distLimit ) =>
				{
					double d = GetRectangleDistance( r, key.Rectangle );
					if( d > distLimit )
						return distLimit;
					return d;
				} );

			var d = cA.GetDistance( segDistFunc, keyDistFunc, 1e+100, out _, out _ );

			return d == 0;
		}

		/// <summary>
		/// Nearest point on B to p goes to b; keys report their rectangle gap capped at the current
		/// limit.
		/// </summary>
		public static double GetPointDistance( this Geometry B, IndexedGeometryCache cache, Vector2 p, out Vector2 b )
		{
			b = p;

			var cB = cache.GetIndexedGeometry( B );
			double distance = 1e+100;

			var segDistFunc = new IndexedGeometry.SegmentDistance(
				( segment, distLimit ) =>
				{
					var d = GetLineSegmentDistance( p, segment.a, segment.b, out var q );
					return ( d, q, p );
				} );

			var keyDistFunc = new IndexedGeometry.KeyDistance(
				( key, distLimit ) =>
				{
					double d = GetRectangleDistance( p, key.Rectangle );
					if( d > distLimit )
						return distLimit;
					return d;
				} );

			var d0 = cB.GetDistance( segDistFunc, keyDistFunc, distance, out b, out _ );

			return d0;
		}

		/// <summary>
		/// Picks one of nine regions around the rectangle. Points strictly inside give 0, side
		/// regions give the axis gap, and corner regions give the distance to that corner. Example:
		/// bounds (0,0)-(10,10) and p=(13,14) give 5 to (10,10).
		/// </summary>
		public static double GetPointToBoundsDistance( this RawRectangleF bounds, RawVector2 p )
		{
			if( p.X > bounds.Left )
				if( p.X < bounds.Right )
					if( p.Y > bounds.Top )
						if( p.Y < bounds.Bottom )
							return 0;
						else
							return p.Y - bounds.Bottom;
					else
						return bounds.Top - p.Y;
				else if( p.Y > bounds.Top )
					if( p.Y < bounds.Bottom )
						return p.X - bounds.Right;
					else
						return Vector2.Distance( p, new Vector2( bounds.Right, bounds.Bottom ) );
				else
					return Vector2.Distance( p, new Vector2( bounds.Right, bounds.Top ) );
			else if( p.Y > bounds.Top )
				if( p.Y < bounds.Bottom )
					return bounds.Left - p.X;
				else
					return Vector2.Distance( p, new Vector2( bounds.Left, bounds.Bottom ) );
			else
				return Vector2.Distance( p, new Vector2( bounds.Left, bounds.Top ) );
		}
	}
}
