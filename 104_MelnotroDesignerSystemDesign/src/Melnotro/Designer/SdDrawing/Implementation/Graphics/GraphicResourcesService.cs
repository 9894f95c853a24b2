/*
 * Caches WPF brushes, pens and typefaces, plus PDFsharp brushes and pens, so that repeated
 * requests with equal parameters return one shared instance. Each getter builds a private
 * value-equal key, returns the dictionary entry on a hit, and otherwise builds the object, stores
 * it and returns it. Hatched WPF brushes are built as tiled drawings whose strokes and fills come
 * from recursive solid-brush requests, so those inner brushes land in the same cache. PDF pen
 * widths and font sizes go through the imported measurement units service, which must be injected
 * before the PDF methods are called. PDF fonts are the one resource built fresh on every call.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using XFontStyle = PdfSharp.Drawing.XFontStyleEx;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{
    [Export(typeof(IGraphicResourcesService))]
    public class GraphicResourcesService : IGraphicResourcesService
    {
        /// <summary>
        /// Dictionary key for pens, with value equality over the colour, thickness, caps and the
        /// contents of the dash array.
        /// </summary>
        private struct PenKey
        {
            public Color           Color;
            public double          Thickness;
            public double[]        DashPattern;
            public PenLineCap      StartLineCap;
            public PenLineCap      EndLineCap;

            public override bool Equals(object other)
            {
                // The cast assumes the other object is a PenKey, which holds for the dictionaries
                // below because they only compare keys of this type.
                var otherKey = (PenKey)other;
                
                if (Color != otherKey.Color ||
                    Thickness != otherKey.Thickness ||
                    StartLineCap != otherKey.StartLineCap ||
                    EndLineCap != otherKey.EndLineCap)
                    return false;
                
                // The same array reference, including both being null, counts as equal without
                // comparing elements; a null pattern never equals an empty array.
                if (DashPattern != otherKey.DashPattern)
                {
                    if (DashPattern == null ||
                        otherKey.DashPattern == null ||
                       !DashPattern.SequenceEqual(otherKey.DashPattern))
                        return false;
                }
                
                return true;
            }

            public override int GetHashCode()
            {
                // XOR makes the hash independent of order, so dash arrays [2, 4] and [4, 2] hash
                // alike, but Equals still tells them apart through SequenceEqual.
                var ret = Color.GetHashCode() ^ Thickness.GetHashCode() ^ StartLineCap.GetHashCode() ^ EndLineCap.GetHashCode();
                if (DashPattern != null)
                {
                    // The length is mixed in so that patterns which differ only by repeated
                    // elements are less likely to collide, because XOR of a value with itself is
                    // zero.
                    ret ^= DashPattern.Length.GetHashCode();
                    foreach (var element in DashPattern)
                        ret ^= element.GetHashCode();
                }

                return ret;
            }
        }

        /// <summary>
        /// Dictionary key for brushes; all six fields must match exactly, and the doubles are
        /// compared with == and no tolerance.
        /// </summary>
        private struct BrushKey
        {
            public Color Color;
            public Color HatchBackColor;
            public FillPattern Pattern;
            public double HatchSpacing;
            public double HatchLineThickness;
            public double Rotation;

            public override bool Equals(object other)
            {
                var otherKey = (BrushKey)other;
                return Color == otherKey.Color && HatchBackColor == otherKey.HatchBackColor && Pattern == otherKey.Pattern && HatchSpacing == otherKey.HatchSpacing && Rotation == otherKey.Rotation && HatchLineThickness == otherKey.HatchLineThickness;
            }

            public override int GetHashCode()
            {
                return (Color.GetHashCode() ^ HatchBackColor.GetHashCode() ^ Pattern.GetHashCode() ^ Rotation.GetHashCode() ^ HatchSpacing.GetHashCode()) ^ HatchLineThickness.GetHashCode();
            }
        }

        /// <summary>
        /// WPF and PDF objects are cached in separate dictionaries, so the same key can map to one
        /// WPF brush and one PDF brush independently.
        /// </summary>
        private Dictionary<BrushKey, Brush> brushes;
        private Dictionary<PenKey, Pen> pens;

        private Dictionary<BrushKey, XBrush> pdfBrushes;
        private Dictionary<PenKey, XPen> pdfPens;

        /// <summary>
        /// Fonts are keyed by the FontStyle type's own Equals and GetHashCode.
        /// </summary>
        private Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, Typeface> typefaces;
        private Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, XFont> pdfFonts;
        
        /// <summary>
        /// Set by MEF composition after the constructor runs, so it is null if the class is created
        /// directly; GetPdfPen and GetPdfFont depend on it.
        /// </summary>
        [Import]
        private IMeasurementUnitsService measurementUnitsService;
        
        public GraphicResourcesService()
        {
            brushes = new Dictionary<BrushKey, Brush>();
            pens = new Dictionary<PenKey, Pen>();

            pdfBrushes = new Dictionary<BrushKey, XBrush>();
            pdfPens = new Dictionary<PenKey, XPen>();

            typefaces = new Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, Typeface>();
            pdfFonts = new Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, XFont>();
        }

        /// <summary>
        /// Uses the default hatch back colour as the key's second colour, so a solid brush from
        /// this overload and one from GetBrush(color, Colors.Transparent) are separate cache
        /// entries.
        /// </summary>
        public Brush GetBrush(Color color)
        {
            return GetBrush(color, RenderingDefaults.DefaultBrushHatchBackColor, FillPattern.Solid);
        }

        public Brush GetBrush(Color color, Color hatchBackColor, FillPattern pattern = FillPattern.Solid, double hatchSpacing = 5.0, double hatchLineThickness = 0.3779527559055118, double rotation = 0.0)
        {
            BrushKey key = new BrushKey { Color = color, HatchBackColor = hatchBackColor, Pattern = pattern, HatchSpacing = hatchSpacing, HatchLineThickness = hatchLineThickness, Rotation = rotation };
            Brush ret;
            // On a hit the frozen instance is shared with every earlier caller.
            if (brushes.TryGetValue(key, out ret))
                return ret;

            if (pattern == FillPattern.Solid)
            {
                ret = new SolidColorBrush(color);
            }
            else
            {
                // One tile is a hatchSpacing-sized square. The horizontal line sits at half the
                // stroke thickness so that the stroke's top edge touches the tile edge; with a
                // thickness of 0.4 the line is at y = 0.2 and the stroke covers 0 to 0.4.
                GeometryGroup hatchLines = new GeometryGroup();                
                double thicknessHalf = hatchLineThickness * 0.5;
                hatchLines.Children.Add(new LineGeometry(new Point(0.0, thicknessHalf), new Point(hatchSpacing, thicknessHalf)));
                // Ansi37 adds a vertical line through the tile centre to make a cross; every other
                // non-solid pattern draws only the horizontal line.
                if (pattern == FillPattern.Ansi37)
                    hatchLines.Children.Add(new LineGeometry(new Point(hatchSpacing * 0.5, 0.0), new Point(hatchSpacing * 0.5, hatchSpacing)));
                // The pen's brush comes from a recursive solid request, which ends in the solid
                // branch and is itself cached.
                Pen hatchPen = new Pen(GetBrush(color, Colors.Transparent), hatchLineThickness)
                {
                   StartLineCap = PenLineCap.Flat,
                   EndLineCap = PenLineCap.Flat
                };
                
                hatchPen.Freeze();
                
                GeometryGroup hatchRect = new GeometryGroup();
                hatchRect.Children.Add(new RectangleGeometry(new Rect(0.0, 0.0, hatchSpacing, hatchSpacing)));

                GeometryDrawing hatchLineDrawing = new GeometryDrawing(null, hatchPen, hatchLines);
                // The background rectangle is added to the group before the lines, so it is drawn
                // first and the lines stay on top.
                GeometryDrawing hatchRectDrawing = new GeometryDrawing(GetBrush(hatchBackColor, Colors.Transparent), null, hatchRect);                

                DrawingGroup visual = new DrawingGroup();
                visual.Children.Add(hatchRectDrawing);
                visual.Children.Add(hatchLineDrawing);                

                // Viewbox and viewport are both absolute and the same size, so drawing units map
                // one to one and the tile repeats every hatchSpacing units. The rotation is -135 -
                // rotation degrees; with rotation 0 the horizontal hatch lines end up on a
                // diagonal.
                ret = new DrawingBrush
                {
                   Drawing = visual,
                   Viewport = new Rect(0.0, 0.0, hatchSpacing, hatchSpacing),
                   Viewbox = new Rect(0.0, 0.0, hatchSpacing, hatchSpacing),
                   ViewboxUnits = BrushMappingMode.Absolute,
                   ViewportUnits = BrushMappingMode.Absolute,
                   TileMode = TileMode.Tile,
                   Transform = new RotateTransform(-135 - rotation)
                };
            }

            // Freezing makes the cached brush unmodifiable, so sharing one instance cannot let one
            // caller change another's drawing.
            ret.Freeze();
            brushes.Add(key, ret);
            return ret;
        }

        /// <summary>
        /// The dash offset is zero, dash ends are flat, and the miter limit is fixed at 10 whatever
        /// the caller passes.
        /// </summary>
        public Pen GetPen(Color color, double thickness, double[] dashPattern = null, PenLineCap startLineCap = PenLineCap.Round, PenLineCap endLineCap = PenLineCap.Round)
        {
            var key = new PenKey { Color = color, Thickness = thickness, DashPattern = dashPattern, StartLineCap = startLineCap, EndLineCap = endLineCap };
            Pen ret;
            if (pens.TryGetValue(key, out ret))
                return ret;

            // The stroke brush is the cached solid brush for the colour, so pens of one colour
            // share a brush.
            ret = new Pen(GetBrush(color, Colors.Transparent), thickness);

            if (dashPattern != null)
                ret.DashStyle = new DashStyle(dashPattern, 0);
            ret.StartLineCap = startLineCap;
            ret.EndLineCap = endLineCap;
            ret.DashCap = PenLineCap.Flat;
            ret.MiterLimit = 10.0;            
            ret.Freeze();

            pens.Add(key, ret);

            return ret;
        }

        /// <summary>
        /// A single cap is stored as both the start and end cap in the key. Thickness is converted
        /// with PointsToPdf, while the dash pattern is passed through unchanged.
        /// </summary>
        public XPen GetPdfPen(Color color, double thickness, double[] dashPattern = null, PenLineCap lineCap = PenLineCap.Round)
        {
            var key = new PenKey { Color = color, Thickness = thickness, DashPattern = dashPattern, StartLineCap = lineCap, EndLineCap = lineCap };
            XPen ret;
            
            if (pdfPens.TryGetValue(key, out ret))
                return ret;

            // The colour is copied channel by channel, alpha included.
            ret = new XPen(XColor.FromArgb(color.A, color.R, color.G, color.B), measurementUnitsService.PointsToPdf(thickness));
            
            XLineCap pdfLineCap;
            switch (lineCap)
            {
                case PenLineCap.Flat:
                    pdfLineCap = XLineCap.Flat;
                    break;

                case PenLineCap.Round:
                    pdfLineCap = XLineCap.Round;
                    break;

                case PenLineCap.Square:
                    pdfLineCap = XLineCap.Square;
                    break;

                // PDF has no triangle cap, so a triangle cap is drawn flat.
                case PenLineCap.Triangle:
                    pdfLineCap = XLineCap.Flat;
                    break;

                default:
                    // The four named PenLineCap values are all handled, so this is reached only
                    // for values outside that enum.
                    throw new Exception();
            }
                        
            if (dashPattern != null)
            {
                // A custom dash style is required for the pen to use the supplied pattern array.
                ret.DashStyle = XDashStyle.Custom;
                ret.DashPattern = dashPattern;
            }

            ret.LineCap = pdfLineCap;
            
            ret.MiterLimit = 10.0;

            pdfPens.Add(key, ret);

            return ret;
        }

        /// <summary>
        /// Only Ansi31 and Ansi37 have a PDF hatch mode; Solid or any other pattern throws, which
        /// is why GetPdfBrush calls this only in its non-solid branch.
        /// </summary>
        private XHatchMode FillPatternToHatchMode(FillPattern fillPattern)
        {
            switch (fillPattern)
            {
                case FillPattern.Ansi31:
                    return XHatchMode.DarkDownwardDiagonal;

                case FillPattern.Ansi37:
                    return XHatchMode.DarkCross;

                default:
                    throw new Exception();
            }
        }

        public XBrush GetPdfBrush(Color color)
        {
            return GetPdfBrush(color, RenderingDefaults.DefaultBrushHatchBackColor, FillPattern.Solid);
        }

        /// <summary>
        /// Unlike the WPF version, a hatch is built in a single constructor call, and spacing, line
        /// thickness and rotation are passed on without unit conversion.
        /// </summary>
        public XBrush GetPdfBrush(Color color, Color hatchBackColor, FillPattern pattern = FillPattern.Solid, double hatchSpacing = 5.0, double hatchLineThickness = 0.3779527559055118, double rotation = 0.0)
        {
            var key = new BrushKey { Color = color, HatchBackColor = hatchBackColor, Pattern = pattern, Rotation = rotation, HatchSpacing = hatchSpacing, HatchLineThickness = hatchLineThickness };
            XBrush ret;
            if (pdfBrushes.TryGetValue(key, out ret))
                return ret;

            if (pattern == FillPattern.Solid)
            {
                ret = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
            }
            else
            {
                ret = new XHatchBrush(hatchSpacing, hatchLineThickness, XColor.FromArgb(color.A, color.R, color.G, color.B), XColor.FromArgb(hatchBackColor.A, hatchBackColor.R, hatchBackColor.G, hatchBackColor.B), FillPatternToHatchMode(pattern), rotation);
            }

            pdfBrushes.Add(key, ret);
            return ret;
        }

        /// <summary>
        /// Line styles always get round caps at both ends.
        /// </summary>
        public Pen GetPen(LineStyle lineStyle)
        {
            return GetPen(lineStyle.Color, lineStyle.Thickness, lineStyle.DashPattern, PenLineCap.Round, PenLineCap.Round);
        }

        public XPen GetPdfPen(LineStyle lineStyle)
        {
            return GetPdfPen(lineStyle.Color, lineStyle.Thickness, lineStyle.DashPattern);
        }

        /// <summary>
        /// The fill style's HatchSpacingScale value is passed as the hatch spacing.
        /// </summary>
        public Brush GetBrush(FillStyle fillStyle)
        {
            return GetBrush(fillStyle.Color, fillStyle.HatchBackColor, fillStyle.Pattern, fillStyle.HatchSpacingScale, fillStyle.HatchLineThickness, fillStyle.Rotation);
        }

        public XBrush GetPdfBrush(FillStyle fillStyle)
        {
            return GetPdfBrush(fillStyle.Color, fillStyle.HatchBackColor, fillStyle.Pattern, fillStyle.HatchSpacingScale, fillStyle.HatchLineThickness, fillStyle.Rotation);
        }

        /// <summary>
        /// Only the Italic and Bold flags affect the typeface; underline and strikethrough are not
        /// part of a WPF Typeface. Glyphs missing from the family fall back to Arial.
        /// </summary>
        public Typeface GetTypeface(Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle fontStyle)
        {
            Typeface ret;
            if (typefaces.TryGetValue(fontStyle, out ret))
                return ret;

            ret = new Typeface(new FontFamily(fontStyle.FamilyName), fontStyle.Decorations.HasFlag(FontDecorationFlags.Italic) ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal, fontStyle.Decorations.HasFlag(FontDecorationFlags.Bold) ? FontWeights.Bold : FontWeights.Normal, FontStretches.Normal, fallbackFontFamily);            
            typefaces.Add(fontStyle, ret);
            return ret;
        }

        private XFontStyle GetPdfFontStyle(FontDecorationFlags flags)
        {
            // Flags are OR-ed onto Regular one by one; for example, Bold with Underline gives Bold
            // | Underline.
            XFontStyle ret = XFontStyle.Regular;
            if (flags.HasFlag(FontDecorationFlags.Italic))
                ret |= XFontStyle.Italic;
            if (flags.HasFlag(FontDecorationFlags.Bold))
                ret |= XFontStyle.Bold;
            if (flags.HasFlag(FontDecorationFlags.Underline))
                ret |= XFontStyle.Underline;
            if (flags.HasFlag(FontDecorationFlags.StrikeThrough))
                ret |= XFontStyle.Strikeout;            
            return ret;
        }

        /// <summary>
        /// Each call builds a new XFont with Unicode encoding and the default embedding; the size
        /// is converted from points with PointsToPdf.
        /// </summary>
        public XFont GetPdfFont(Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle fontStyle)
        {
            XFont ret = new XFont(fontStyle.FamilyName, measurementUnitsService.PointsToPdf(fontStyle.Size), GetPdfFontStyle(fontStyle.Decorations), new PdfSharp.Drawing.XPdfFontOptions(PdfFontEncoding.Unicode, PdfFontEmbedding.Default));
            return ret;
        }

        /// <summary>
        /// The static field is shared by all instances and is initialised before any typeface is
        /// built.
        /// </summary>
        private static FontFamily fallbackFontFamily = new FontFamily("Arial");
    }    
}
