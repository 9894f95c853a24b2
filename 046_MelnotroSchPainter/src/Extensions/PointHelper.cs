using System.Drawing;
using SharpDX.Mathematics.Interop;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class PointHelper
    {
        /// <summary>
        /// Offsets points in the array by the supplied vector.
        /// </summary>
        /// <param name="points">The array of points to offset.</param>
        /// <param name="offsetX">The horizontal offset.</param>
        /// <param name="offsetY">The vertical offset.</param>
        public static void Offset( this Point[] points, int offsetX, int offsetY )
        {
            for ( int i = 0; i < points.Length; i++ )
            {
                // Point is a struct, so each element is replaced in place; the caller's array is
                // mutated and nothing is returned.
                points[i] = new Point( points[i].X + offsetX, points[i].Y + offsetY );
            }
        }

        /// <summary>
        /// Converts points in the array of System.Drawing.Point structures
        /// to the array of SharpDX.Mathematics.Interop.RawVector2 structures.
        /// </summary>
        /// <param name="points">The array of points to convert</param>
        /// <returns>The array of RawVector2 structures of the same length.</returns>
        public static RawVector2[] ToRawVector2( this Point[] points )
        {
            // The result is a new array of the same length; an empty input gives an empty result.
            RawVector2[] result = new RawVector2[points.Length];

            for ( int i = 0; i < points.Length; i++ )
            {
                // Integer coordinates widen to float, so values beyond about 16 million lose
                // precision.
                result[i] = new RawVector2( points[i].X, points[i].Y );
            }

            return result;
        }

		/// <summary>
		/// Convert System.Drawing.Point[] to System.Windows.Point[]
		/// </summary>
		/// <param name="points">System.Drawing.Point[]</param>
		/// <returns>System.Windows.Point[]</returns>
		public static System.Windows.Point[] ToWindowsPoint( this Point[] points )
		{
			// A new array of the same length; the source array is left unchanged.
			System.Windows.Point[] result = new System.Windows.Point[ points.Length ];

			for ( int i = 0; i < points.Length; i++ )
			{
				result[ i ] = new System.Windows.Point( points[ i ].X, points[ i ].Y );
			}

			return result;
		}
    }
}
