using System;
using System.Drawing;
using SharpDX.Mathematics.Interop;

namespace Melnotro.Sch.Painter.Extensions
{
	public static class RectangleFHelper
	{
		/// <summary>
		/// Convert RectangleF structure to the Rectangle
		/// structure with correct rounding (0.5 is converted to 1)
		/// </summary>
		/// <param name="rectF">RectangleF structure.</param>
		/// <returns>Rectangle structure</returns>
		public static Rectangle ToRectangle( this RectangleF rectF )
		{
			// Each field is rounded separately, so Right may differ from the rounded source Right
			// by one. Math.Round on double uses banker's rounding, so 2.5 becomes 2, not 3.
			return new Rectangle(
				(int)Math.Round( (double)rectF.Left ),
				(int)Math.Round( (double)rectF.Top ),
				(int)Math.Round( (double)rectF.Width ),
				(int)Math.Round( (double)rectF.Height ) );
		}

		/// <summary>
		/// Convert RectangleF structure to SharpDX.Mathematics.Interop.RawRectangleF
		/// structure
		/// </summary>
		/// <param name="rectF">RectangleF structure.</param>
		/// <returns>RawRectangleF structure</returns>
		public static RawRectangleF ToRawRectangleF( this RectangleF rectF )
		{
			// RawRectangleF takes edges rather than a size, so Right and Bottom are passed in
			// place of Width and Height.
			return new RawRectangleF( rectF.Left, rectF.Top, rectF.Right, rectF.Bottom );
		}
	}
}
