using System.Drawing;
using Melnotro.GeometryMaker;
using rt_basic;

namespace Melnotro.Sch.Painter.Extensions
{
    public static class TLocationHelper
    {
		/// <summary>
		/// Convert TLocation structure obtained from Melnotro API
		/// to the Point structure
		/// </summary>
		/// <param name="loc">TLocation structure.</param>
		/// <returns>Point structure.</returns>
		public static Point ToPoint( this TLocation loc )
		{
			// The coordinates are copied directly with no scaling.
			return new Point( loc.X, loc.Y );
		}

		/// <summary>
		/// Convert the Point structure to TLocation
		/// structure obtained from Melnotro API
		/// </summary>
		/// <param name="point">Point structure.</param>
		/// <returns>TLocation structure.</returns>
		public static TLocation FromPoint( this Point point )
		{
			// This is the inverse of ToPoint, so a round trip keeps both coordinates.
			return new TLocation { X = point.X, Y = point.Y };
		}
    }
}
