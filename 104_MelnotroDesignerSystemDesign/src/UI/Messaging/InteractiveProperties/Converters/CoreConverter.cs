/*
 * Static converters between the designer's WPF-side types (Point, Color, fill, font and
 * dash-pattern styles) and their Rt_SystemDesign counterparts. Colors travel as a packed 32-bit
 * ARGB uint, and the fill and font converters reuse ColorConverter for every color field.
 * Converting to the Rt side turns a null fill or font style into a default-constructed Rt object.
 * The font converter can also derive a new UI font style from an existing one, overriding only the
 * values that are supplied.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;

namespace Melnotro.Designer.SystemDesign.UI.Messaging.InteractiveProperties.Converters
{
    public static class PositionConverter
    {
        #region Methods

        public static Rt_SystemDesign.Position ConvertTo(Point point, bool autoposition, int tolerance)
        {
            // tolerance is the number of decimal digits and must be 0 to 15, or Math.Round throws.
            // For example, 12.3456 with a tolerance of 2 becomes 12.35. Exact midpoints round to
            // even by default.
            return new Rt_SystemDesign.Position()
                       {
                           X = Math.Round(point.X, tolerance),
                           Y = Math.Round(point.Y, tolerance),
                           Autoposition = autoposition,
                       };
        }

        public static Point ConvertFrom(Rt_SystemDesign.Position position)
        {
            // Autoposition is not carried back onto the Point.
            return new Point(position.X, position.Y);
        }

        #endregion
    }

    public static class ColorConverter
    {
        #region Methods

        public static uint ConvertTo(Color color)
        {
            // Packs A, R, G and B into the top to bottom bytes, for example A=255, R=0x12, G=0x34,
            // B=0x56 gives 0xFF123456. The uint casts make the shifts stay in the unsigned range.
            return (uint) color.A << 24 | (uint) color.R << 16 | (uint) color.G << 8 | (uint) color.B;
        }

        public static Color ConvertFrom(uint color)
        {
            // Each byte cast keeps only the low 8 bits of the shifted value, which undoes the
            // packing in ConvertTo.
            var a = (byte) (color >> 24); // Alpha
            var r = (byte) (color >> 16); // Red
            var g = (byte) (color >> 8);  // Green
            var b = (byte) color;         // Blue
            return Color.FromArgb(a, r, g, b);
        }

        #endregion
    }

    public class FillStyleConverter
    {
        #region Methods

        public static Rt_SystemDesign.FillStyle ConvertTo(FillStyle fillStyle)
        {
            // A null style maps to a default-constructed Rt fill style rather than null.
            if (fillStyle == null)
                return new Rt_SystemDesign.FillStyle();
            // The same five fields are copied in ConvertFrom, so a round trip keeps them.
            return new Rt_SystemDesign.FillStyle()
                       {
                           Color = ColorConverter.ConvertTo(fillStyle.Color),
                           Rotation = fillStyle.Rotation,
                           HatchBackColor = ColorConverter.ConvertTo(fillStyle.HatchBackColor),
                           HatchLineThickness = fillStyle.HatchLineThickness,
                           HatchSpacingScale = fillStyle.HatchSpacingScale
                       };
        }

        public static FillStyle ConvertFrom(Rt_SystemDesign.FillStyle fillStyle)
        {
            return new FillStyle()
                       {
                           Color = ColorConverter.ConvertFrom(fillStyle.Color),
                           HatchLineThickness = fillStyle.HatchLineThickness,
                           HatchSpacingScale = fillStyle.HatchSpacingScale,
                           Rotation = fillStyle.Rotation,
                           HatchBackColor = ColorConverter.ConvertFrom(fillStyle.HatchBackColor)
                       };
        }

        #endregion
    }

    public class FontStyleConverter
    {
        #region Methods

        public static Rt_SystemDesign.FontStyle ConvertTo(UI.Graphics.Font.FontStyle fontStyle, Color color)
        {
            if (fontStyle == null)
                return new Rt_SystemDesign.FontStyle();
            // The color comes from the separate color argument, not from fontStyle. The decoration
            // flags travel as their raw uint value.
            return new Rt_SystemDesign.FontStyle()
                       {
                           Size = fontStyle.Size,
                           FamilyName = fontStyle.FamilyName, 
                           Decorations = (uint) fontStyle.Decorations, 
                           Color = ColorConverter.ConvertTo(color)
                       };
        }

        public static UI.Graphics.Font.FontStyle ConvertFrom(Rt_SystemDesign.FontStyle fontStyle)
        {
            // Casting the uint back to FontDecorationFlags restores whatever bits were stored,
            // including any that are not named in the enum.
            return new UI.Graphics.Font.FontStyle(fontStyle.FamilyName, fontStyle.Size)
                       {
                           Decorations = (UI.Graphics.Font.FontDecorationFlags) fontStyle.Decorations,
                           Color = ColorConverter.ConvertFrom(fontStyle.Color)
                       };
        }

        public static UI.Graphics.Font.FontStyle ConvertFrom(
            UI.Graphics.Font.FontStyle fontStyle, 
            string fontFamilyName = null,
            uint? color = null,
            double? fontSize = null,
            UI.InteractiveProperties.Adapters.FontDecorationAdapter decoration = null)
        {
            // A null source yields RenderingDefaults.DefaultFontStyle and ignores all overrides.
            if (fontStyle == null)
                return GraphicalObjects.Rendering.RenderingDefaults.DefaultFontStyle;
            // The copy constructor keeps the caller's fontStyle untouched. Only the overrides that
            // are not null are applied to the copy.
            var newFontStyle = new UI.Graphics.Font.FontStyle(fontStyle);
            if (fontFamilyName != null)
            {
                newFontStyle.FamilyName = fontFamilyName;
            }
            if (color != null)
            {
                newFontStyle.Color = ColorConverter.ConvertFrom(color.Value);
            }
            if (fontSize != null)
            {
                newFontStyle.Size = fontSize.Value;
            }
            if (decoration != null)
            {
                SetFontDecoration(decoration, newFontStyle);
            }
            return newFontStyle;
        }

        /// <summary>
        /// Each nullable flag is three-state: null leaves the bit as it is, true sets it and false
        /// clears it. For example, Bold|Underline with Bold=false and Italic=true becomes
        /// Italic|Underline.
        /// </summary>
        private static void SetFontDecoration(UI.InteractiveProperties.Adapters.FontDecorationAdapter decoration, UI.Graphics.Font.FontStyle style)
        {
            if (decoration.Bold != null)
            {
                if (decoration.Bold.Value)
                {
                    AddFlag(style, UI.Graphics.Font.FontDecorationFlags.Bold);
                }
                else
                {
                    RemoveFlag(style, UI.Graphics.Font.FontDecorationFlags.Bold);
                }
            }

            if (decoration.Italic != null)
            {
                if (decoration.Italic.Value)
                {
                    AddFlag(style, UI.Graphics.Font.FontDecorationFlags.Italic);
                }
                else
                {
                    RemoveFlag(style, UI.Graphics.Font.FontDecorationFlags.Italic);
                }
            }

            if (decoration.StrikeOut != null)
            {
                if (decoration.StrikeOut.Value)
                {
                    AddFlag(style, UI.Graphics.Font.FontDecorationFlags.StrikeOut);
                }
                else
                {
                    RemoveFlag(style, UI.Graphics.Font.FontDecorationFlags.StrikeOut);
                }
            }

            if (decoration.Underline != null)
            {
                if (decoration.Underline.Value)
                {
                    AddFlag(style, UI.Graphics.Font.FontDecorationFlags.Underline);
                }
                else
                {
                    RemoveFlag(style, UI.Graphics.Font.FontDecorationFlags.Underline);
                }
            }
        }

        private static void AddFlag(UI.Graphics.Font.FontStyle style, UI.Graphics.Font.FontDecorationFlags flag)
        {
            // Bitwise OR sets the bit and leaves the other flags alone. Setting an already set bit
            // has no effect.
            style.Decorations |= flag;
        }

        private static void RemoveFlag(UI.Graphics.Font.FontStyle style, UI.Graphics.Font.FontDecorationFlags flag)
        {
            // AND with the complement clears only this bit.
            style.Decorations &= ~flag;
        }

        #endregion
    }

    public static class LineDashPatternPresetConveter
    {
        #region Methods

        public static Rt_SystemDesign.LineDashPatternPreset ConvertTo(LineDashPatternPreset preset)
        {
            // Copies the three preset fields one to one. There is no reverse conversion.
            return new Rt_SystemDesign.LineDashPatternPreset
            {
                Id = preset.Id,
                Name = preset.Name,
                DashPattern = preset.DashPattern
            };
        }

        #endregion
    }
}
