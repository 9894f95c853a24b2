/*
 * Converts a GDI+ colour to a Direct2D colour by scaling each 0–255 channel into 0–1.
 */
using System.Drawing;

using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker
{
	public static class ColorUtils
	{
		public static readonly float Byte255Norm = 1.0f / 255.0f;

		public static SharpDX.Mathematics.Interop.RawColor4 ToDirectXColor(Color value)
		{
			// Each channel is multiplied by 1/255, so 255 becomes 1.0 and 128 becomes about 0.502.
			return new RawColor4(value.R * Byte255Norm, value.G * Byte255Norm, value.B * Byte255Norm, value.A * Byte255Norm);
		}
	}	
}
