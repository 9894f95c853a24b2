/*
 * Provides static colour helpers for painting and a set of fixed palette colours. The helpers
 * derive a new colour from one or two inputs by blending, greying, darkening, lightening or
 * interpolating per channel, and convert between Color and a packed uint whose low byte is red.
 * Nothing is mutated. The palette fields are built once when the class is first used.
 */
using System;
using System.Drawing;

namespace Melnotro.Sch.Painter
{
    public static class ColorManager
    {
        /// <summary>
        /// Moves each channel of color toward the background by percent: 0 keeps color and 100
        /// gives the background. For example, R 100 against 200 at 50 gives 100 + 100*50/100 = 150.
        /// Integer division truncates, and the three-argument FromArgb makes the result fully
        /// opaque.
        /// </summary>
        public static Color ModifyColor(int percent, Color color, Color backGroundColor)
        {
            byte num = (byte)(color.R + (backGroundColor.R - color.R) * percent / 100);
            byte num2 = (byte)(color.G + (backGroundColor.G - color.G) * percent / 100);
            byte num3 = (byte)(color.B + (backGroundColor.B - color.B) * percent / 100);
            return Color.FromArgb((int)num, (int)num2, (int)num3);
        }

        public static Color GetCompilationMaskedColor(Color backGroundColor)
        {
            // A half-way blend of gray toward the current background, so the mask stays relative
            // to whatever the background is.
            return Melnotro.Sch.Painter.ColorManager.ModifyColor(50, Color.Gray, backGroundColor);
        }

        public static Color GetStateGrayLevel(Color color)
        {
            // Each weighted term is rounded separately before summing. Pure red 200 gives 60, used
            // for all three channels, and alpha is kept.
            int num = (int)(Math.Round((double)color.R * 0.3) + Math.Round((double)color.G * 0.59) + Math.Round((double)color.B * 0.11));
            return Color.FromArgb((int)color.A, num, num, num);
        }

        /// <summary>
        /// Subtracts howMuch from each channel and floors it at 0, so R 30 darkened by 50 becomes
        /// 0. Alpha is kept.
        /// </summary>
        public static Color ApplyDark(Color color, byte howMuch)
        {
            byte b = color.R;
            byte b2 = color.G;
            byte b3 = color.B;
            if (b > howMuch)
            {
                b -= howMuch;
            }
            else
            {
                b = 0;
            }

            if (b2 > howMuch)
            {
                b2 -= howMuch;
            }
            else
            {
                b2 = 0;
            }

            if (b3 > howMuch)
            {
                b3 -= howMuch;
            }
            else
            {
                b3 = 0;
            }

            return Color.FromArgb((int)color.A, (int)b, (int)b2, (int)b3);
        }

        public static Color ColorSplit(Color color1, Color color2, double scale)
        {
            // Starts from the smaller value of each channel and adds scale times the gap, so scale
            // 0 gives the per-channel minimum and 1 the maximum. Colours (10,200,0) and
            // (110,100,0) at 0.5 give (60,150,0). FromArgb throws if a channel leaves 0 to 255.
            int num = Math.Abs(color1.R - color2.R);
            int num2 = Math.Abs(color1.G - color2.G);
            int num3 = Math.Abs(color1.B - color2.B);
            byte b = Math.Min(color1.R, color2.R);
            byte b2 = Math.Min(color1.G, color2.G);
            byte b3 = Math.Min(color1.B, color2.B);
            int r = (int)b + (int)Math.Round((double)num * scale);
            int g = (int)b2 + (int)Math.Round((double)num2 * scale);
            int b4 = (int)b3 + (int)Math.Round((double)num3 * scale);
            return Color.FromArgb(r, g, b4);
        }

        public static Color FromDelphiColor(this uint value)
        {
            // Bits 0 to 7 hold red, 8 to 15 green and 16 to 23 blue. Higher bits are dropped and
            // the colour comes out opaque.
            int num = (int)value;

            return Color.FromArgb(num & byte.MaxValue, num >> 8 & byte.MaxValue, num >> 16 & byte.MaxValue);
        }

        public static uint ToDelphiColor(Color value)
        {
            // Inverse packing that drops alpha: (1,2,3) gives 1 + 512 + 196608 = 197121.
            return (uint)value.R + ((uint)value.G * 256u) + ((uint)value.B * 256u * 256u);
        }

        public static Color ApplyLight(Color color, byte howMuch)
        {
            byte a = color.A;
            byte b = color.R;
            byte b2 = color.G;
            byte b3 = color.B;
            // The comparison before adding caps each channel at 255, so 250 lightened by 10
            // becomes 255. Alpha is kept.
            b = (byte)((b < 255 - howMuch) ? (b + howMuch) : 255);
            b2 = (byte)((b2 < 255 - howMuch) ? (b2 + howMuch) : 255);
            b3 = (byte)((b3 < 255 - howMuch) ? (b3 + howMuch) : 255);
            return Color.FromArgb((int)a, (int)b, (int)b2, (int)b3);
        }

        /// <summary>
        /// These integers are packed 32-bit ARGB values read by Color.FromArgb(int).
        /// </summary>
        public static readonly Color EditorGradient1 = Color.FromArgb(-1842205);

        public static readonly Color EditorGradient2 = Color.FromArgb(-4079167);

        public static readonly Color SheetArea = Color.FromArgb(-459521);

        /// <summary>
        /// This constant and the other uint constants use the packed red-low layout, so they must
        /// go through FromDelphiColor rather than FromArgb.
        /// </summary>
        public static readonly Color MedGray = Melnotro.Sch.Painter.ColorManager.FromDelphiColor(10789024u);

        public static readonly Color ReferenceZone = Color.Black;

        public static readonly Color DefaultFontModifyColor = Color.FromArgb(240, 240, 240);

        public static readonly Color ActiveSelectionHandle = Color.Red;

        public static readonly Color HandleBorder = Color.Black;

        public static readonly Color ShadowBase = Color.Black;

        public static readonly Color NoteCollapse = Color.Red;

        public static readonly Color BridgeTopShade = Melnotro.Sch.Painter.ColorManager.FromDelphiColor(16250871u);

        public static readonly Color ShadowSlopeShade = Melnotro.Sch.Painter.ColorManager.FromDelphiColor(15724518u);

        public static readonly Color Disabled = Color.Gray;

        public static readonly Color GridSpot = Color.FromArgb(-6245196);

        public static readonly Color HotSpot = Color.FromArgb(-12815111);

        public static readonly Color BlanketCollapse = Color.White;

        public static readonly Color CompileMaskCollapse = Color.Red;

        public static readonly Color Probe = Color.Gray;

        public static readonly Color Directive = Color.Red;

        public static readonly Color GraphicTextColor = Color.Gray;
    }
}
