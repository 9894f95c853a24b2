/*
 * Colour helpers for SharpDX and System.Drawing colours: converting between the two with all four
 * channels kept, scaling brightness with alpha kept, and setting alpha to zero.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    public static class SharpDXExtensions
    {
        public static SharpDX.Color AdjustBrightness(this SharpDX.Color color, float multiplier)
        {
            if (multiplier > 1.0f)
            {
                // prevent brightness exceeding 255 or we get odd colours due to colour clipping
                byte maximum = Math.Max(Math.Max(color.R, color.G), color.B);
                // Caps the scale so the brightest channel reaches at most 255. For example,
                // (200,100,50) with 1.5 would give 300, so the multiplier becomes 255/200 = 1.275
                // and the result is (255,128,64). Multipliers of 1 or less pass through unchanged.
                float limitedMultiplier = Math.Min(maximum * multiplier, 255) / maximum;
                multiplier = limitedMultiplier;
            }

            return new SharpDX.Color((byte)Math.Round(color.R * multiplier),
                                     (byte)Math.Round(color.G * multiplier),
                                     (byte)Math.Round(color.B * multiplier),
                                     color.A);
        }

        public static System.Drawing.Color ToSystemDrawingColor(this SharpDX.Color colour)
        {
            return System.Drawing.Color.FromArgb(colour.A, colour.R, colour.G, colour.B);
        }

        public static SharpDX.Color ToSharpDXColor(this System.Drawing.Color color)
        {
            return new SharpDX.Color(color.R, color.G, color.B, color.A);
        }

        public static SharpDX.Color MakeTransparent(this SharpDX.Color color)
        {
            // Keeps the red, green and blue channels and sets alpha to 0.
            return new SharpDX.Color(color.ToVector3(), 0);
        }
    }
}
