/*
 * Renders drawing primitives as entities in a Teigha drawing database, so the shared drawing code
 * can produce DXF output. The constructor opens one transaction, the current space block and the
 * text style table. Every Draw call converts its geometry with the transform stack, builds an
 * entity and appends it through AddDBObject. Points pass through a WPF TransformGroup and then
 * have Y negated, flipping WPF's downward Y axis into DXF's upward one. Text styles are created
 * once per family and decoration pair and reused afterwards. Commit ends the transaction, and
 * Dispose closes the opened records and the transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.PcbDrawing.Contracts;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using FontStyle = Melnotro.Designer.PcbDrawing.Contracts.FontStyle;
using HorizontalAlignment = Melnotro.Designer.PcbDrawing.Contracts.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.PcbDrawing.Contracts.VerticalAlignment;
using LineStyle = Melnotro.Designer.PcbDrawing.Contracts.LineStyle;
using FillStyle = Melnotro.Designer.PcbDrawing.Contracts.FillStyle;

namespace Melnotro.Designer.PcbDrawing.Importers.Implementation
{
    public class DxfDrawingContextWrapper : DrawingContextWrapper, IDisposable
    {
        /// <summary>
        /// Cap-height to line-height ratio used when a font's glyph metrics cannot be loaded.
        /// </summary>
        private const double FontScale = 0.5;
        private const double Epsilon = 1e-5;

        /// <summary>
        /// Matches fonts by family name (ordinal) and decorations only, so fonts that differ only
        /// in size share one text style, whose TextSize comes from the first size seen.
        /// </summary>
        private class FontComparer : IEqualityComparer<FontStyle>
        {
            public bool Equals(FontStyle x, FontStyle y)
            {
                if (x == null)
                    return y == null;
                if (y == null)
                    return false;
                if (String.CompareOrdinal(x.FamilyName, y.FamilyName) != 0)
                    return false;
                return x.Decorations == y.Decorations;
            }

            public int GetHashCode(FontStyle obj)
            {
                return obj.FamilyName.GetHashCode() ^ obj.Decorations.GetHashCode();
            }
        }

        private Database dataBase;
        private Transaction tran;
        private BlockTableRecord blockRecord;
        private TextStyleTable textStyle;

        /// <summary>
        /// PushTransformInScope inserts at index 0 and PopTransformInScope removes index 0, and a
        /// TransformGroup applies its children in order. The most recently pushed transform is
        /// therefore applied first, and earlier pushes after it.
        /// </summary>
        private TransformGroup transform = new TransformGroup();
        /// <summary>
        /// Maps each font key to the id of the text style record created for it.
        /// </summary>
        private Dictionary<FontStyle, ObjectId> fonts = new Dictionary<FontStyle, ObjectId>(new FontComparer());

        [Import]
        ITextCachingService textCachingService;
        [Import]
        private IMeasurementUnitsService measurementUnitsService;

        public DxfDrawingContextWrapper(Database dataBase, IComponentCompositionService composition, MeasurementSystem units)
        {
            this.dataBase = dataBase;
            // One transaction spans the wrapper's whole life, and every entity is registered with
            // it in AddDBObject.
            tran = dataBase.TransactionManager.StartTransaction();
            blockRecord = (BlockTableRecord)dataBase.CurrentSpaceId.GetObject(OpenMode.ForWrite);
            textStyle = (TextStyleTable)dataBase.TextStyleTableId.GetObject(OpenMode.ForWrite);
            composition.SatisfyImportsOnce(this);

            // The factor is what one point converts to in the chosen units. For example, if
            // PointsToMms(1) returned 0.35, a 100-point line would come out 35 units long.
            double factor = 1;

            switch (units)
            {
                case MeasurementSystem.Mils:
                    factor = measurementUnitsService.PointsToMils(1);
                    break;
                case MeasurementSystem.Mms:
                    factor = measurementUnitsService.PointsToMms(1);
                    break;
                case MeasurementSystem.Inches:
                    factor = MeasurementUnitsService.PointsToInches(1);
                    break;
            }

            // A factor of exactly 1, including a units value no case handles, pushes no scale
            // transform.
            if (factor != 1)
            {
                this.PushTransform(new ScaleTransform(factor, factor));
            }
        }

        /// <summary>
        /// Applies the transform stack, then negates Y, and Z is always 0. For example, with only a
        /// 0.5 scale pushed, (10, 20) becomes (5, -10, 0).
        /// </summary>
        public Point3d TransformPoint(Point p)
        {
            var point = this.transform.Transform(p);
            return new Point3d(point.X, -point.Y, 0);
        }

        /// <summary>
        /// Measures the transformed length of a vertical segment, so translations cancel out and
        /// rotations don't change the result. A non-uniform scale contributes its Y factor only:
        /// with ScaleTransform(2, 3), size 4 gives 12.
        /// </summary>
        public double TransformSize(double size)
        {
            var p = new Point(0, 0);
            var new_p = new Point(0, size);
            var result = this.transform.Transform(new_p) - this.transform.Transform(p);
            return result.Length;
        }

        /// <summary>
        /// Maps a direction angle in radians by transforming a unit vector and reading its
        /// direction with Atan2, then negates it for the Y flip. With no transforms, π/2 (pointing
        /// down on screen) returns -π/2.
        /// </summary>
        public double TransformAngle(double angle)
        {
            var p = new Point(0, 0);
            var new_p = new Point(Math.Cos(angle), Math.Sin(angle));
            var p1 = this.transform.Transform(p);
            var new_p1 = this.transform.Transform(new_p);
            return -Math.Atan2(new_p1.Y - p1.Y, new_p1.X - p1.X);
        }

        protected override void PushTranslateTransformInScope(double x, double y)
        {
            PushTransformInScope(new TranslateTransform(x, y));
        }

        protected override void PushRotateTransformInScope(double angleInDegrees, double centerX, double centerY)
        {
            PushTransformInScope(new RotateTransform(angleInDegrees, centerX, centerY));
        }

        protected override void PushScaleTransformInScope(double x, double y)
        {
            PushTransformInScope(new ScaleTransform(x, y));
        }

        /// <summary>
        /// Every entity created by this wrapper and by DxfStreamGeometryWrapper is appended to the
        /// current space block and registered with the open transaction here.
        /// </summary>
        public void AddDBObject(Entity obj)
        {
            blockRecord.AppendEntity(obj);
            tran.AddNewlyCreatedDBObject(obj, true);
        }

        protected override void PushTransformInScope(Transform transform)
        {
            this.transform.Children.Insert(0, transform);
        }

        protected override void PopTransformInScope()
        {
            this.transform.Children.RemoveAt(0);
        }

        public override void PushClip(StreamGeometryWrapper clip)
        {
        }

        public override void PopClip()
        {
        }

        /// <summary>
        /// Center and radius come from the rect, but only its width sets the radius, so a
        /// non-square rect still gives a circular arc. Both angles are transformed separately.
        /// Thickness defaults to 1 without a line style, and the color falls back to the fill
        /// color.
        /// </summary>
        public override void DrawArc(Rect rect, double startAngle, double sweepAngle, LineStyle lineStyle, FillStyle fillStyle)
        {
            if (lineStyle == null && fillStyle == null) return;
            var center = TransformPoint(new Point((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2));
            var radius = TransformSize(rect.Width / 2);
            var start = TransformAngle(startAngle);
            var end = TransformAngle(startAngle + sweepAngle);
            var dbObject = new Arc(center, radius, start, end);
            dbObject.Center = center;
            dbObject.Thickness = TransformSize(lineStyle?.Thickness ?? 1);
            dbObject.Color = Teigha.Colors.Color.FromColor((lineStyle?.Color ?? fillStyle.Color).ToDrawingColor());
            AddDBObject(dbObject);
        }

        /// <summary>
        /// lineStyle is dereferenced without a check, so callers must pass one, and the cap
        /// arguments are not used.
        /// </summary>
        public override void DrawLine(Point p1, Point p2, LineStyle lineStyle,
            PenLineCap startLineCap = PenLineCap.Round, PenLineCap endLineCap = PenLineCap.Round)
        {
            var dbObject = new Line(TransformPoint(p1), TransformPoint(p2));
            dbObject.Thickness = TransformSize(lineStyle.Thickness);
            dbObject.Color = Teigha.Colors.Color.FromColor(lineStyle.Color.ToDrawingColor());
            AddDBObject(dbObject);
        }

        /// <summary>
        /// The outline is drawn as four separate lines, and the fill as one Solid only when its
        /// alpha is non-zero.
        /// </summary>
        public override void DrawRectangle(Rect rect, LineStyle lineStyle, FillStyle fillStyle)
        {
            if (lineStyle != null)
            {
                DrawLine(rect.TopLeft, rect.TopRight, lineStyle);
                DrawLine(rect.TopRight, rect.BottomRight, lineStyle);
                DrawLine(rect.BottomRight, rect.BottomLeft, lineStyle);
                DrawLine(rect.BottomLeft, rect.TopLeft, lineStyle);
            }
            if (fillStyle != null)
            {
                if (fillStyle.Color.A != 0)
                {
                    var points = new[]
                    {
                        TransformPoint(rect.TopLeft),
                        TransformPoint(rect.TopRight),
                        TransformPoint(rect.BottomRight),
                        TransformPoint(rect.BottomLeft)
                    };
                    // DXF solids take their third and fourth corners crosswise, so passing
                    // top-left, top-right, bottom-left, bottom-right gives a filled quad rather
                    // than a bow tie.
                    var dbObject = new Solid(points[0], points[1], points[3], points[2]);
                    dbObject.Color = Teigha.Colors.Color.FromColor(fillStyle.Color.ToDrawingColor());
                    AddDBObject(dbObject);
                }
            }
        }

        /// <summary>
        /// Draws four straight edges shortened by the corner radii, plus four quarter arcs; a fill
        /// style only supplies a color and nothing is filled. Radii are clamped to half the size: a
        /// 10x4 rect with radius (3, 3) gets r = 3 and r2 = 2, so the top edge runs from Left + 3
        /// to Right - 3.
        /// </summary>
        public override void DrawRoundedRectangle(Rect rect, Size radius, LineStyle lineStyle, FillStyle fillStyle)
        {
            if (lineStyle == null && fillStyle == null) return;
            if (radius.Width == 0 && radius.Width == 0)
            {
                DrawRectangle(rect, lineStyle, fillStyle);
                return;
            }
            // Without a line style, the edges use the fill color at thickness 1, matching
            // DrawArc's own fallback.
            var myLineStyle = lineStyle ?? new LineStyle {Color = fillStyle.Color, Thickness = 1};
            var r = Math.Min(rect.Width / 2, radius.Width);
            var r2 = Math.Min(rect.Height / 2, radius.Height);
            var p1 = new Point(rect.Left + r, rect.Top);
            var p2 = new Point(rect.Right - r, rect.Top);
            DrawLine(p1, p2, myLineStyle);
            p1 = new Point(rect.Left, rect.Top + r2);
            p2 = new Point(rect.Left, rect.Bottom - r2);
            DrawLine(p1, p2, myLineStyle);
            p1 = new Point(rect.Right, rect.Top + r2);
            p2 = new Point(rect.Right, rect.Bottom - r2);
            DrawLine(p1, p2, myLineStyle);
            p1 = new Point(rect.Left + r, rect.Bottom);
            p2 = new Point(rect.Right - r, rect.Bottom);
            DrawLine(p1, p2, myLineStyle);
            p1 = rect.TopLeft;
            // Each corner arc's rect spans 2r by 2r2 out from its corner, and Rect orders the two
            // points itself. Because DrawArc reads only the width, r alone sets the corner radius.
            p2 = new Point(rect.Left + r * 2, rect.Top + r2 * 2);
            DrawArc(new Rect(p1, p2), Math.PI * 3 / 2, -Math.PI / 2, lineStyle, fillStyle);

            p1 = rect.TopRight;
            p2 = new Point(rect.Right - r * 2, rect.Top + r2 * 2);
            DrawArc(new Rect(p1, p2), 0, -Math.PI / 2, lineStyle, fillStyle);

            p1 = rect.BottomRight;
            p2 = new Point(rect.Right - r * 2, rect.Bottom - r2 * 2);
            DrawArc(new Rect(p1, p2), Math.PI / 2, -Math.PI / 2, lineStyle, fillStyle);
            p1 = rect.BottomLeft;
            p2 = new Point(rect.Left + r * 2, rect.Bottom - r2 * 2);
            DrawArc(new Rect(p1, p2), Math.PI, -Math.PI / 2, lineStyle, fillStyle);
        }

        public override void DrawBitmap(Rect rect, System.Drawing.Bitmap bitmap)
        {
        }

        /// <summary>
        /// size is already in output units. The rotation is the transformed direction of angle 0,
        /// so text inside a rotated scope is rotated with it.
        /// </summary>
        private void DrawSingleLine(string text, Point location, double size, Teigha.Colors.Color color, ObjectId style)
        {
            var dbText = new DBText();
            dbText.Position = TransformPoint(location);
            dbText.TextStyleId = style;
            dbText.TextString = text;
            dbText.Height = size;
            dbText.Color = color;
            dbText.Rotation = TransformAngle(0);
            AddDBObject(dbText);
        }

        /// <summary>
        /// Builds the style name from the family name followed by the decorations' integer value;
        /// family "Mono" with decoration value 2 gives "Mono2".
        /// </summary>
        private string GetFontName(FontStyle font)
        {
            var result = new StringBuilder();

            result.Append(font.FamilyName);
            result.Append((int)font.Decorations);
            return result.ToString();
        }

        /// <summary>
        /// The first call for a key adds a text style record and caches its id, and later calls
        /// return the cached id. The record's TextSize uses the transform stack active at that
        /// first call.
        /// </summary>
        private ObjectId GetFontStyle(FontStyle font)
        {
            if (fonts.ContainsKey(font))
                return fonts[font];

            var descriptor = new Teigha.GraphicsInterface.FontDescriptor(font.FamilyName, font.IsBold(), font.IsItalic(), 0, 0);

            var record = new TextStyleTableRecord
            {
                Name = GetFontName(font)
            };

            textStyle.Add(record);
            record.TextSize = TransformSize(font.Size);
            record.Font = descriptor;

            fonts.Add(font, record.ObjectId);
            return fonts[font];
        }

        /// <summary>
        /// DXF text height measures capital letters, so the nominal size is scaled by cap height
        /// over glyph height. A cap height of 0.7 and height of 1.1 give about 0.636, turning size
        /// 12 into about 7.6 before transforms.
        /// </summary>
        private double GetFactor(FontStyle font)
        {
            Typeface typeface = new Typeface(font.FamilyName);
            GlyphTypeface ft;
            if (typeface.TryGetGlyphTypeface(out ft))
                return ft.CapsHeight / ft.Height;
            else
                return FontScale;
        }

        /// <summary>
        /// Lays the text out with the text caching service and emits one DBText per formatted line.
        /// The first line starts at location.Y + font.Size - layout height, and each following line
        /// moves down by its own height. For example, Y 100, size 10 and two 15-high lines place
        /// the lines at 80 and 95.
        /// </summary>
        public override void DrawText(string text, Point location, FontStyle font, Color color, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment verticalAlignment = VerticalAlignment.Top, double? maxTextWidth = null, double? maxTextHeight = null)
        {
            double fontsize = TransformSize(font.Size * GetFactor(font));
            Teigha.Colors.Color dxfcolor = Teigha.Colors.Color.FromColor(color.ToDrawingColor());
            var resource = GetFontStyle(font);
            var frag = textCachingService.GetFormattedText(text, font, color, horizontalAlignment, maxTextWidth);
            
            Point p = new Point(location.X, location.Y + font.Size);
            p.Y -= frag.Height;
            double totalTextHeight = 0;
            foreach (var i in frag.FormattedLines)
            {
                if (maxTextHeight.HasValue)
                {
                    // Output stops at the first line that would push the total past maxTextHeight:
                    // a limit of 25 with 15-high lines keeps one line, since 15 + 15 > 25.
                    if (totalTextHeight + i.Size.Height > maxTextHeight.Value)
                        return;
                }
                string textline = text.Substring(i.TextStartIndex, i.TextLength);
                Point tempLocation = p;
                if (maxTextWidth.HasValue)
                {
                    switch (horizontalAlignment)
                    {
                        case HorizontalAlignment.Center:
                            // Alignment is applied only when maxTextWidth is given, offsetting by
                            // the free width. A width of 100 with a 60-wide line gives +20 when
                            // centered and +40 when right-aligned.
                            tempLocation = new Point(p.X + (maxTextWidth.Value - i.Size.Width) / 2, p.Y);
                            break;
                        case HorizontalAlignment.Right:
                            tempLocation = new Point(p.X + (maxTextWidth.Value - i.Size.Width), p.Y);
                            break;
                    }
                }
                // Trailing CR/LF left from line breaks are removed, since each line becomes its
                // own entity.
                DrawSingleLine(textline.TrimEnd('\r', '\n'), tempLocation, fontsize, dxfcolor, resource);
                p.Y += i.Size.Height;
                totalTextHeight += i.Size.Height;
            }
        }

        /// <summary>
        /// Geometry built from this context is transformed with the context's transform stack at
        /// the time its Draw runs, not at creation.
        /// </summary>
        public override StreamGeometryWrapper CreateStreamGeometry()
        {
            return new DxfStreamGeometryWrapper(this);
        }

        /// <summary>
        /// Commits the transaction that holds every entity and text style added through this
        /// wrapper.
        /// </summary>
        public void Commit()
        {
            tran.Commit();
        }

        /// <summary>
        /// Closes the records this wrapper opened before disposing the transaction that opened
        /// them.
        /// </summary>
        public void Dispose()
        {
            textStyle.Dispose();
            blockRecord.Dispose();
            tran.Dispose();
        }

        /// <summary>
        /// These flags report the context as an export target only, distinct from screen, PDF,
        /// DirectX, WPF and snap rendering.
        /// </summary>
        public override bool IsPdf { get { return false; } }

        public override bool IsExport { get { return true; } }

        public override bool IsDirectX { get { return false; } }

        public override bool IsWpf { get { return false; } }

        public override bool IsScreen { get { return false; } }

        public override bool IsSnap { get { return false; } }
    }
}
