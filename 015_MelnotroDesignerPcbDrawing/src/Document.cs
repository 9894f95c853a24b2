using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.PcbDrawing.Implementation.Editing.Items;
using Melnotro.Designer.PcbDrawing.Native.Primitive;

namespace Melnotro.Designer.PcbDrawing.Contracts
{
    public enum MeasurementSystem { Mms, Mils, Inches, Points }

    public enum DrawingDocumentItemType { Line, Circle, Arc, Text, Region }

    public enum HorizontalAlignment { Left, Center, Right }

    public enum VerticalAlignment { Top, Center, Bottom }

    [Flags]
    public enum FontDecorationFlags { None = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

    public class LineStyle
    {
        public double Thickness { get; set; }
        public Color Color { get; set; }
    }

    public class FillStyle
    {
        public Color Color { get; set; }
    }

    public class FontStyle
    {
        public string FamilyName { get; set; }
        public double Size { get; set; }
        public FontDecorationFlags Decorations { get; set; }

        public bool IsBold() => (Decorations & FontDecorationFlags.Bold) != 0;
        public bool IsItalic() => (Decorations & FontDecorationFlags.Italic) != 0;
    }

    /// <summary>A drawing: pages of items, shown in one measurement system.</summary>
    public class DrawingDocument
    {
        public List<DrawingDocumentPage> Pages { get; } = new List<DrawingDocumentPage>();
        public MeasurementSystem MeasurementSystem { get; set; }
    }

    public class DrawingDocumentPage
    {
        public DrawingDocumentPage(DrawingDocument document) { Document = document; }
        public DrawingDocument Document { get; }
        public List<DrawingDocumentItem> Items { get; } = new List<DrawingDocumentItem>();
    }

    public abstract class DrawingDocumentItem
    {
        protected DrawingDocumentItem(DrawingDocument document) { Document = document; }
        public DrawingDocument Document { get; }
        public abstract DrawingDocumentItemType ItemType { get; }
        public LineStyle LineStyle { get; set; }
    }

    public class LineDocumentItem : DrawingDocumentItem
    {
        public LineDocumentItem(DrawingDocument document) : base(document) { }
        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Line;
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }
    }

    public class CircleDocumentItem : DrawingDocumentItem
    {
        public CircleDocumentItem(DrawingDocument document) : base(document) { }
        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Circle;
        public Point Center { get; set; }
        public double Radius { get; set; }
    }

    public class ArcDocumentItem : DrawingDocumentItem, IArcFigure
    {
        public ArcDocumentItem(DrawingDocument document) : base(document) { }
        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Arc;
        public Point ExtremePoint1 { get; set; }
        public Point ExtremePoint2 { get; set; }
        public Point MiddlePoint { get; set; }
        public Point CenterPoint { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public bool IsClockwiseAngle { get; set; }
    }

    public class TextDocumentItem : DrawingDocumentItem
    {
        public TextDocumentItem(DrawingDocument document) : base(document) { }
        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Text;
        public string Text { get; set; }
        public Rect Rect { get; set; }
        public FontStyle Font { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public bool ClipToBounds { get; set; }
    }

    /// <summary>One segment of a region outline: a line or an arc starting at Point.</summary>
    public class DrawingPolySegment
    {
        public PolySegmentKind Kind { get; set; }
        public Point Point { get; set; }
        public Point Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public bool IsClockwise { get; set; }
    }

    public class RegionDocumentItem : DrawingDocumentItem
    {
        private readonly List<DrawingPolySegment> segments = new List<DrawingPolySegment>();

        public RegionDocumentItem(DrawingDocument document) : base(document) { }
        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.Region;
        public FillStyle FillStyle { get; set; }
        public IEnumerable<DrawingPolySegment> Segments => segments;
        public void AddSegment(DrawingPolySegment segment) => segments.Add(segment);
    }

    public static class ColorExtensions
    {
        public static System.Drawing.Color ToDrawingColor(this Color color) => System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}

namespace Melnotro.Designer.PcbDrawing.Native.Primitive
{
    public enum PolySegmentKind { Line, Arc }
}

namespace Melnotro.Designer.PcbDrawing.Implementation.Extensions
{
    using System.Windows.Media;

    public static class ConversionExtensions
    {
        public static Color ToWpfColor(this System.Drawing.Color color) => Color.FromArgb(color.A, color.R, color.G, color.B);

        public static double ToDegrees(this double radians) => radians * 180 / Math.PI;
    }
}
