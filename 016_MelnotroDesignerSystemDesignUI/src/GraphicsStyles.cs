using System;
using System.Windows.Media;

namespace Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles
{
    /// <summary>How a line is drawn: colour, thickness and dash, each either explicit or taken from a preset.</summary>
    public class LineStyle : ICloneable
    {
        public Color Color { get; set; } = Colors.Black;
        public double Thickness { get; set; }
        public double[] DashPattern { get; set; }
        public int? ThicknessPresetId { get; set; }
        public int? DashPatternPresetId { get; set; }

        public LineStyle()
        {
        }

        /// <summary>A copy of <paramref name="other"/> whose thickness is multiplied by <paramref name="thicknessScale"/>.</summary>
        public LineStyle(LineStyle other, double thicknessScale)
        {
            Color = other.Color;
            Thickness = other.Thickness * thicknessScale;
            DashPattern = (double[])other.DashPattern?.Clone();
            ThicknessPresetId = other.ThicknessPresetId;
            DashPatternPresetId = other.DashPatternPresetId;
        }

        public LineStyle Clone()
        {
            var clone = (LineStyle)MemberwiseClone();
            clone.DashPattern = (double[])DashPattern?.Clone();
            return clone;
        }

        object ICloneable.Clone() => Clone();
    }

    /// <summary>A named dash pattern the user can pick for a line.</summary>
    public class LineDashPatternPreset
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double[] DashPattern { get; set; }
        public bool IsSystem { get; set; }

        public LineDashPatternPreset Clone()
        {
            var clone = (LineDashPatternPreset)MemberwiseClone();
            clone.DashPattern = (double[])DashPattern?.Clone();
            return clone;
        }
    }

    /// <summary>A named line thickness the user can pick.</summary>
    public class LineThicknessPreset
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public double Thickness { get; set; }
        public bool IsSystem { get; set; }

        public LineThicknessPreset Clone() => (LineThicknessPreset)MemberwiseClone();
    }
}

namespace Melnotro.Designer.SystemDesign.UI.Graphics.Font
{
    [Flags]
    public enum FontDecorationFlags
    {
        None = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        StrikeOut = 8,
        // Names the callers use for these members.
        Strikeout = StrikeOut,
        StrikeThrough = StrikeOut,
        Strike = StrikeOut
    }

    /// <summary>The decoration flags under the name some callers use.</summary>
    public static class FontDecorations
    {
        public const FontDecorationFlags Bold = FontDecorationFlags.Bold;
        public const FontDecorationFlags Italic = FontDecorationFlags.Italic;
        public const FontDecorationFlags Underline = FontDecorationFlags.Underline;
        public const FontDecorationFlags StrikeOut = FontDecorationFlags.StrikeOut;
    }

    /// <summary>Font family, size (points), decorations and colour of a text.</summary>
    public class FontStyle : ICloneable
    {
        public FontStyle()
        {
        }

        public FontStyle(string familyName, double size)
        {
            FamilyName = familyName;
            Size = size;
        }

        public FontStyle(FontStyle other)
        {
            FamilyName = other.FamilyName;
            Size = other.Size;
            Decorations = other.Decorations;
            Color = other.Color;
        }

        public string FamilyName { get; set; } = "Arial";
        public double Size { get; set; } = 10;
        public FontDecorationFlags Decorations { get; set; }
        public Color Color { get; set; } = Colors.Black;

        public FontStyle Clone() => (FontStyle)MemberwiseClone();

        object ICloneable.Clone() => Clone();
    }
}
