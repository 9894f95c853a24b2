// Sheet-template primitives and the converters from schematic (template document) values.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.Templates.Primitives;
using Melnotro.Designer.Templates.Resolvers;
using Rt_Schematic;

namespace Melnotro.Designer.Templates.Primitives
{
    public enum TemplateLineSize
    {
        ZeroSize,
        Small,
        Medium,
        Large
    }

    public enum TemplateLineStyle
    {
        Solid,
        Dashed,
        Dotted,
        DashDotted
    }

    public enum TemplatePrimitiveRotation
    {
        Rotate0,
        Rotate90,
        Rotate180,
        Rotate270
    }

    public enum TemplateReferenceZoneStyle
    {
        Default,
        ByRow
    }

    public enum TemplateTextJustification
    {
        BottomLeft,
        BottomCenter,
        BottomRight,
        CenterLeft,
        Center,
        CenterRight,
        TopLeft,
        TopCenter,
        TopRight
    }

    public enum TemplateHorizontalAlign
    {
        Left,
        Center,
        Right
    }

    /// <summary>A font of a template text (size in points of the template document).</summary>
    public class TemplatePrimitiveFont
    {
        public string FontName { get; set; }
        public int Size { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool StrikeOut { get; set; }
        public Color Color { get; set; }
    }

    /// <summary>A straight line of a template.</summary>
    public class LineTemplatePrimitive : SheetTemplatePrimitive
    {
        public LineTemplatePrimitive(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Location = startPoint;
        }

        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
        public Color Color { get; set; }
        public TemplateLineSize Size { get; set; }
        public TemplateLineStyle Style { get; set; }

        /// <summary>The id of the polyline the line came from (its segments share it).</summary>
        public string Group { get; set; }
    }

    public class ArcTemplatePrimitive : SheetTemplatePrimitive
    {
        public Color Color { get; set; }
        public TemplateLineSize Size { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public class EllipticalArcTemplatePrimitive : ArcTemplatePrimitive
    {
        public double SecondaryRadius { get; set; }
    }

    /// <summary>A closed outline with an optional fill.</summary>
    public class RectangleTemplatePrimitive : SheetTemplatePrimitive
    {
        public Color Color { get; set; }
        public Color FillColor { get; set; }
        public bool IsTransparent { get; set; }
        public TemplateLineSize Size { get; set; }
    }

    public class RoundRectangleTemplatePrimitive : RectangleTemplatePrimitive
    {
        public double CornerXRadius { get; set; }
        public double CornerYRadius { get; set; }
    }

    public class EllipseTemplatePrimitive : RectangleTemplatePrimitive
    {
        public double Radius { get; set; }
        public double SecondaryRadius { get; set; }
    }

    public class PolygonTemplatePrimitive : RectangleTemplatePrimitive
    {
        public ReadOnlyCollection<Point> Vertices { get; set; }
    }

    public class ImageTemplatePrimitive : SheetTemplatePrimitive
    {
        public string ImagePath { get; set; }
    }

    public class LabelTemplatePrimitive : SheetTemplatePrimitive
    {
        public string Text { get; set; }
        public string URL { get; set; }
        public TemplatePrimitiveFont Font { get; set; }
        public TemplatePrimitiveRotation Orientation { get; set; }
        public TemplateTextJustification Justification { get; set; }
        public bool Mirrored { get; set; }
    }

    /// <summary>A framed, optionally wrapped text block.</summary>
    public class TextFrameTemplatePrimitive : RectangleTemplatePrimitive
    {
        public string Text { get; set; }
        public TemplatePrimitiveFont Font { get; set; }
        public TemplateHorizontalAlign HorizontalAlign { get; set; }
        public double Margin { get; set; }
        public bool WordWrap { get; set; }
        public bool ShowBorder { get; set; }
        public bool ClipToRect { get; set; }
    }

    public class NoteTemplatePrimitive : TextFrameTemplatePrimitive
    {
        public string Author { get; set; }
        public bool Collapsed { get; set; }
    }
}

namespace Melnotro.Designer.Templates.Converters
{
    /// <summary>Schematic coordinates (1/10000 mil) to template units: mils (imperial) or millimetres (metric).</summary>
    internal static class SchematicUnitValueConverter
    {
        private const double CoordsPerMil = 10000.0;
        private const double MmPerMil = 0.0254;

        public static double Convert(int coord, TemplateMeasurementSystem measurementSystem)
        {
            var mils = coord / CoordsPerMil;
            return measurementSystem == TemplateMeasurementSystem.Imperial ? mils : mils * MmPerMil;
        }
    }

    /// <summary>A schematic bounding rectangle (y up) as a template rect in template units.</summary>
    internal static class SchematicRectangleConverter
    {
        public static Rect Convert(Basic.TCoordRect rect, TemplateMeasurementSystem measurementSystem)
        {
            return new Rect(
                new Point(SchematicUnitValueConverter.Convert(rect.Left, measurementSystem), SchematicUnitValueConverter.Convert(rect.Bottom, measurementSystem)),
                new Point(SchematicUnitValueConverter.Convert(rect.Right, measurementSystem), SchematicUnitValueConverter.Convert(rect.Top, measurementSystem)));
        }
    }

    /// <summary>A schematic colour (0x00BBGGRR) as a WPF colour.</summary>
    internal static class SchematicColorConverter
    {
        public static Color ConvertFrom(uint color)
        {
            return Color.FromRgb((byte)(color & 0xFF), (byte)((color >> 8) & 0xFF), (byte)((color >> 16) & 0xFF));
        }

        public static Color ConvertFrom(int color) => ConvertFrom((uint)color);
    }

    internal static class SchematicLineSizeConverter
    {
        public static TemplateLineSize Convert(TSize size)
        {
            switch (size)
            {
                case TSize.eZeroSize:
                    return TemplateLineSize.ZeroSize;
                case TSize.eSmall:
                    return TemplateLineSize.Small;
                case TSize.eMedium:
                    return TemplateLineSize.Medium;
                default:
                    return TemplateLineSize.Large;
            }
        }
    }

    internal static class SchematicLineStyleConverter
    {
        public static TemplateLineStyle Convert(TLineStyle style)
        {
            switch (style)
            {
                case TLineStyle.eLineStyleDashed:
                    return TemplateLineStyle.Dashed;
                case TLineStyle.eLineStyleDotted:
                    return TemplateLineStyle.Dotted;
                case TLineStyle.eLineStyleDashDotted:
                    return TemplateLineStyle.DashDotted;
                default:
                    return TemplateLineStyle.Solid;
            }
        }
    }

    internal static class SchematicRotationConverter
    {
        public static TemplatePrimitiveRotation Convert(TRotationBy90 rotation)
        {
            switch (rotation)
            {
                case TRotationBy90.eRotate90:
                    return TemplatePrimitiveRotation.Rotate90;
                case TRotationBy90.eRotate180:
                    return TemplatePrimitiveRotation.Rotate180;
                case TRotationBy90.eRotate270:
                    return TemplatePrimitiveRotation.Rotate270;
                default:
                    return TemplatePrimitiveRotation.Rotate0;
            }
        }
    }

    internal static class SchematicJustificationConverter
    {
        public static TemplateTextJustification Convert(TTextJustification justification)
        {
            var value = (int)justification;
            // The first nine schematic values are the nine positions in the same order.
            return value >= 0 && value <= (int)TemplateTextJustification.TopRight
                ? (TemplateTextJustification)value
                : TemplateTextJustification.BottomLeft;
        }
    }

    internal static class SchematicHorizontalAlignConverter
    {
        public static TemplateHorizontalAlign Convert(THorizontalAlign align)
        {
            switch (align)
            {
                case THorizontalAlign.eLeftAlign:
                    return TemplateHorizontalAlign.Left;
                case THorizontalAlign.eRightAlign:
                    return TemplateHorizontalAlign.Right;
                default:
                    return TemplateHorizontalAlign.Center;
            }
        }
    }

    internal static class SchematicReferenceZoneStyleConverter
    {
        public static TemplateReferenceZoneStyle Convert(TSheetReferenceZoneStyle style)
        {
            return style == TSheetReferenceZoneStyle.eSheetReferenceZone_ASME
                ? TemplateReferenceZoneStyle.ByRow
                : TemplateReferenceZoneStyle.Default;
        }
    }
}

namespace Melnotro.Designer.Templates
{
    /// <summary>Turns one schematic object of a template document into template primitives (by the resolver of its kind).</summary>
    internal static class SheetTemplatePrimitiveFactory
    {
        private static readonly TemplatePrimitiveResolverBase[] Resolvers =
        {
            new ArcResolver(), new EllipseResolver(), new EllipticalArcResolver(), new ImageResolver(), new LabelResolver(),
            new NoteResolver(), new PolygonResolver(), new PolylineResolver(), new RectangleResolver(),
            new RoundRectangleResolver(), new TextFrameResolver()
        };

        public static IEnumerable<SheetTemplatePrimitive> CreatePrimitives(ISch_GraphicalObject graphicalObject, TemplateMeasurementSystem measurementSystem, ISch_ServerInterface serverInterface)
        {
            if (graphicalObject == null)
                return Enumerable.Empty<SheetTemplatePrimitive>();
            return Resolvers.SelectMany(r => r.Resolve(graphicalObject, measurementSystem, serverInterface)).ToList();
        }
    }
}
