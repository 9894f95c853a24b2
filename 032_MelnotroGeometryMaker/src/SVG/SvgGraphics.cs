/*
 * Implements I2DGraphics by writing SVG markup into a StringBuilder and saving it to a file.
 * Callers run StartDraw, which writes the XML header and the opening svg element, then drawing
 * calls that each append an element, then EndDraw, which closes the root and writes the whole
 * buffer. A stack of matrices holds the combined transform: every point passes through
 * ApplyTransformXY and every length through ApplyZoom. Clips become nested g elements carrying
 * clipPath definitions, and groups become g elements with ids. The cacheItem arguments are
 * accepted for the interface but not kept.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Numerics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;
using System.Xml;
using System.Globalization;
using Melnotro.GeometryMaker.GeometryItem;
using SharpDX.Mathematics.Interop;
using Matrix = System.Numerics.Matrix3x2;

namespace Melnotro.GeometryMaker.SVG
{
    public class SvgGraphics : I2DGraphics, IDisposable
    {
        private string filename;
        private StringBuilder svgString = new StringBuilder();
        private float width;
        private float height;
        /// <summary>
        /// Counts every PushClip since StartDraw, so each clipPath gets a fresh id: ClipRect1,
        /// ClipRect2 and so on.
        /// </summary>
        private int totalClipCount;
        /// <summary>
        /// Number of clips currently open; DrawString applies a clip only while this is above zero.
        /// </summary>
        private int currentClipCount;
        /// <summary>
        /// Id of the innermost open clip; each PushClip disposer restores the id that was active
        /// before it.
        /// </summary>
        private int activeClipId;
        private string rootId;
        /// <summary>
        /// The top matrix is the product of every pushed transform; an empty stack means identity.
        /// </summary>
        private Stack<Matrix> transforms = new Stack<Matrix>();

        public SvgGraphics(string filename, float width, float height, string rootId)
        {
            this.filename = filename;
            this.width = width;
            this.height = height;
            this.rootId = rootId;
        }

        private void ApplyTransformXY(float x, float y, out float resX, out float resY)
        {
            if (transforms.Count > 0)
            {
                Matrix matrix = transforms.Peek();
                Vector2 result = Vector2.Transform(new Vector2(x, y), matrix);
                resX = result.X;
                resY = result.Y;
            }
            else
            {
                resX = x;
                resY = y;
            }
        }

        /// <summary>
        /// Measures how the top transform stretches a unit vector along x; transforming (1,0) and
        /// (0,0) and subtracting cancels the translation. With scale 2 and translation (10,5),
        /// (1,0) maps to (12,5) and (0,0) to (10,5), so the length is 2 and ApplyZoom(3) returns 6.
        /// Scaling along y alone has no effect on the result.
        /// </summary>
        private float ApplyZoom(float size)
        {
            float x1, y1, x2, y2;
            ApplyTransformXY(1f, 0, out x1, out y1);
            ApplyTransformXY(0f, 0, out x2, out y2);
            float dx = x2 - x1;
            float dy = y2 - y1;
            return (float)Math.Sqrt(dx * dx + dy * dy) * size;
        }

        /// <summary>
        /// Builds an SVG path that moves to the point at endAngle and arcs, with sweep flag 1, to
        /// the point at startAngle; both points are transformed and both radii go through
        /// ApplyZoom.
        /// </summary>
        string GetArcStr(float centerX, float centerY, float r1, float r2, float startAngle, float endAngle)
        {
            var pnt1 = GeometryUtils.GetPointFromAngleForEllipse(centerX, centerY, r1, r2, endAngle);
            var pnt2 = GeometryUtils.GetPointFromAngleForEllipse(centerX, centerY, r1, r2, startAngle);

            float startX1, startY1, startX2, startY2;
            ApplyTransformXY(pnt1.X, pnt1.Y, out startX1, out startY1);
            ApplyTransformXY(pnt2.X, pnt2.Y, out startX2, out startY2);

            // The negated angles are ordered by adding 360 to sa while it is below ee, and the
            // span sa - ee picks the large-arc flag. Start 0 and end 90 give sa -90, raised to
            // 270, a span of 270 and flag 1. Start 0 and end 270 give a span of 90 and flag 0.
            float sa = -endAngle;
            float ee = -startAngle;
            while (sa < ee)
                sa += 360f;

            int x = (sa - ee) <= 180f ? 0 : 1;

            return String.Format("M{0},{1} A{2},{3} 0 {4},1 {5},{6}", startX1.ToInvariantStr(), startY1.ToInvariantStr(),
                ApplyZoom(r1).ToInvariantStr(), ApplyZoom(r2).ToInvariantStr(),
                x, startX2.ToInvariantStr(), startY2.ToInvariantStr());
        }

        public void DrawArc(PenInfo pen, float centerX, float centerY, float width, float height, float startAngle, float endAngle, ref IDisposable cacheItem)
        {
            // Angles that are equal after normalization are taken as a full turn and written as an
            // ellipse element. An SVG arc whose end point equals its start point draws nothing.
            if (GeometryUtils.NormalizeAngle(startAngle) == GeometryUtils.NormalizeAngle(endAngle))
            {
                float startX, startY;
                ApplyTransformXY(centerX, centerY, out startX, out startY);
                svgString.AppendFormat("<ellipse cx=\"{0}\" cy=\"{1}\" rx=\"{2}\" ry=\"{3}\" {4}/>", startX.ToInvariantStr(), startY.ToInvariantStr(),
                    ApplyZoom(width / 2f).ToInvariantStr(), ApplyZoom(height / 2f).ToInvariantStr(), PenToString(pen));
            }
            else
            {
                var arc = GetArcStr(centerX, centerY, width / 2f, height / 2f, startAngle, endAngle);
                svgString.AppendFormat("<path{0} d=\"{1}\"/>", PenToString(pen), arc);
            }
            svgString.AppendLine();
        }

        public void DrawEllipse(PenInfo pen, float x, float y, float width, float height)
        {
        }

        /// <summary>
        /// Encodes the image as PNG in memory and returns it as a base64 data URI, so the SVG
        /// carries its images inline; each call encodes the image again.
        /// </summary>
        string ImageToPngString(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);

                ms.Position = 0;
                byte[] buffer = new byte[ms.Length];
                ms.Read(buffer, 0, buffer.Length);

                return "data:image/png;base64," + Convert.ToBase64String(buffer);
            }
        }

        public void DrawImage(Image image, float x, float y, float width, float height, float alpha, ref IDisposable cacheItem)
        {
            float startX, startY;
            // Only the top-left corner goes through the transform; width and height are scaled by
            // ApplyZoom.
            ApplyTransformXY(x, y, out startX, out startY);
            svgString.AppendFormat("<image x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" xlink:href=\"{4}\"/>",
                startX.ToInvariantStr(), startY.ToInvariantStr(),
                ApplyZoom(width).ToInvariantStr(), ApplyZoom(height).ToInvariantStr(),
                ImageToPngString(image)
                );
            svgString.AppendLine();
        }

        /// <summary>
        /// Crops the source rectangle into a new bitmap whose size is the source size rounded up,
        /// then embeds that bitmap at the destination rectangle. A source 10.3 by 4 pixels gives an
        /// 11 by 4 bitmap, with the crop drawn into its top-left 10.3 by 4.
        /// </summary>
        public void DrawImage(Image image, RawRectangleF source, RawRectangleF dest, float alpha, ref IDisposable cacheItem)
        {
            float sourceWidth = source.Right - source.Left;
            float sourceHeight = source.Bottom - source.Top;
            using (var part = new System.Drawing.Bitmap((int)Math.Ceiling(sourceWidth), (int)Math.Ceiling(sourceHeight)))
            {
                using (var g = System.Drawing.Graphics.FromImage(part))
                    g.DrawImage(image, new System.Drawing.RectangleF(0, 0, sourceWidth, sourceHeight), new System.Drawing.RectangleF(source.Left, source.Top, sourceWidth, sourceHeight), GraphicsUnit.Pixel);
                DrawImage(part, dest.Left, dest.Top, dest.Right - dest.Left, dest.Bottom - dest.Top, alpha, ref cacheItem);
            }
        }

        /// <summary>
        /// Writes #RRGGBB and drops alpha, so (255,128,0) becomes #FF8000; BrushToString writes
        /// alpha separately as fill-opacity.
        /// </summary>
        string ColorToString(System.Drawing.Color color)
        {
            StringBuilder result = new StringBuilder("#");
            result.Append(color.R.ToString("X2"));
            result.Append(color.G.ToString("X2"));
            result.Append(color.B.ToString("X2"));
            return result.ToString();
        }

        string PenToString(PenInfo pen)
        {
            var strColor = ColorToString(pen.Color);
            string result;
            // A zero-width pen becomes a hairline: 0.5px with vector-effect non-scaling-stroke, so
            // viewers keep it thin at any zoom.
            if (pen.Width == 0)
            {
                result = String.Format(" stroke=\"{0}\" stroke-width=\"0.5px\" vector-effect=\"non-scaling-stroke\"", strColor);
            }
            else
            {
                // Any other width takes the pen's ZoomedWidth, scaled by the current transform.
                result = String.Format(" stroke=\"{0}\" stroke-width=\"{1}px\"", strColor, ApplyZoom(pen.ZoomedWidth).ToInvariantStr());
            }

            string dashStr = "";
            // Each listed dash style maps to a fixed dasharray; any style not listed gets no
            // dasharray and draws solid.
            switch (pen.DashStyle)
            {
                case DashStyleInfo.Dash:
                    dashStr = " stroke-dasharray=\"4\"";
                    break;
                case DashStyleInfo.Dot:
                    dashStr = " stroke-dasharray=\"2\"";
                    break;
                case DashStyleInfo.DashDot:
                    dashStr = " stroke-dasharray=\"4 2\"";
                    break;
                case DashStyleInfo.DashDotDot:
                    dashStr = " stroke-dasharray=\"4 2 2\"";
                    break;
            }
            return result + dashStr;
        }

        public void DrawLine(PenInfo pen, float x1, float y1, float x2, float y2)
        {
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            svgString.AppendFormat("<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\"{4}/>", startX.ToInvariantStr(), startY.ToInvariantStr(), endX.ToInvariantStr(), endY.ToInvariantStr(), PenToString(pen));
            svgString.AppendLine();
        }

        public void DrawLines(PenInfo pen, RawVector2[] points, ref IDisposable cacheItem)
        {
            DrawLines(pen, points);
        }

        public void DrawLines(PenInfo pen, RawVector2[] points)
        {
            // n points give n - 1 separate line elements; fewer than two points write nothing.
            for (int i = 0; i < points.Length - 1; i++)
            {
                DrawLine(pen, points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y);
            }
        }

        public void DrawRectangle(PenInfo pen, float x1, float y1, float x2, float y2)
        {
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            // The corners may come in either order: Min gives the top-left and Abs the size, so
            // (10,20) and (4,5) become x 4, y 5, width 6, height 15. Under a rotating transform,
            // this is the axis-aligned box of the two transformed corners.
            svgString.AppendFormat("<rect x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"{4}{5}{6}/>",
               Math.Min(startX, endX).ToInvariantStr(), Math.Min(startY, endY).ToInvariantStr(),
               Math.Abs(startX - endX).ToInvariantStr(),
               Math.Abs(startY - endY).ToInvariantStr(),
               PenToString(pen), String.Empty, String.Empty);
            svgString.AppendLine();
        }

        public void DrawString(string s, FontInfo font, BrushInfo brush, float x, float y, ref IDisposable cacheItem)
        {
            DrawString(s, font, brush, x, y);
        }

        /// <summary>
        /// Joins two parts with the delimiter, dropping whichever part is empty or null.
        /// </summary>
        string AppendStr(string str1, string str2, string delimiter)
        {
            if (string.IsNullOrEmpty(str1))
                return str2;

            if (string.IsNullOrEmpty(str2))
                return str1;

            return str1 + delimiter + str2;
        }

        /// <summary>
        /// Builds attribute text: underline, strikeout and bold together give
        /// text-decoration="underline line-through" font-weight="bold".
        /// </summary>
        string GetTextStyle(FontInfo font)
        {
            string result = string.Empty;
            if (font.Underline || font.Strikout)
            {
                string styleStr = string.Empty;
                if (font.Underline)
                    styleStr = "underline";

                if (font.Strikout)
                    styleStr = AppendStr(styleStr, "line-through", " ");

                result = string.Format("text-decoration=\"{0}\"", styleStr);
            }

            if (font.Bold)
                result = AppendStr(result, "font-weight=\"bold\"", " ");

            if (font.Italic)
                result = AppendStr(result, "font-style=\"italic\"", " ");

            return result;
        }

        /// <summary>
        /// SecurityElement.Escape replaces the five XML special characters with entities. The loop
        /// then deletes any character XmlConvert.IsXmlChar rejects, stepping i back so the
        /// character that shifted into place is checked too.
        /// </summary>
        string EscapeXmlCharacters(string s)
        {
            string result = SecurityElement.Escape(s);
            for (int i = 0; i < result.Length; i++)
            {
                if (!XmlConvert.IsXmlChar(result[i]))
                {
                    result = result.Substring(0, i) + result.Substring(i + 1);
                    i--;
                }
            }
            return result;
        }

        public void DrawString(string s, FontInfo fontInfo, BrushInfo brush, float x, float y)
        {
            float startX, startY;
            ApplyTransformXY(x, y, out startX, out startY);
            // The font size is scaled by ApplyZoom and truncated to whole pixels.
            var size = (int)ApplyZoom(fontInfo.TransformedSize);
            string rotationStr = string.Empty;
            // SVG anchors text at its baseline, so the anchor is moved away from the given point.
            // Unrotated text moves straight down by one font size, so y 100 at size 12 becomes
            // 112. Rotated text is moved by GetPointFromAngle with distance size and angle
            // rotation plus 90, and that moved point is also the center of the rotate transform.
            if (fontInfo.TransformedRotation != 0f)
            {
                var pnt = GeometryUtils.GetPointFromAngle(startX, startY, size, fontInfo.TransformedRotation + 90f);
                startX = pnt.X;
                startY = pnt.Y;
                rotationStr = string.Format("transform= \"rotate({0} {1} {2})\"", fontInfo.TransformedRotation.ToInvariantStr(), startX.ToInvariantStr(), startY.ToInvariantStr());
            }
            else
            {
                startY += size;
            }

            var clip = string.Empty;
            // While any clip is open, the text references the innermost open clip path.
            if (currentClipCount > 0)
                clip = string.Format("clip-path=\"url(#ClipRect{0})\"", activeClipId);

            svgString.AppendFormat("<text {0} x = \"{1}\" y=\"{2}\" font-size=\"{3}px\" font-family=\"{4}\" fill=\"{5}\" {6} {7}>{8}</text>",
                clip, startX.ToInvariantStr(), startY.ToInvariantStr(),
                size, fontInfo.FontName, ColorToString(brush.Color), GetTextStyle(fontInfo), rotationStr, EscapeXmlCharacters(s));
            svgString.AppendLine();
        }

        public void FillEllipse(BrushInfo brush, float x, float y, float width, float height)
        {
        }

        /// <summary>
        /// Writes the transformed points as space-separated x,y pairs, the format of the SVG points
        /// attribute.
        /// </summary>
        string PointsToString(RawVector2[] points)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < points.Length; i++)
            {
                if (result.Length > 0)
                    result.Append(" ");

                float x, y;
                ApplyTransformXY(points[i].X, points[i].Y, out x, out y);
                result.AppendFormat("{0},{1}", x.ToInvariantStr(), y.ToInvariantStr());
            }
            return result.ToString();
        }

        /// <summary>
        /// Each polygon becomes its own polygon element with stroke attributes only; the root's
        /// fill="none" leaves it unfilled.
        /// </summary>
        public void DrawPolygons(PenInfo pen, RawVector2[][] points, ref IDisposable cacheItem)
        {
            for (int i = 0; i < points.Length; i++)
            {
                svgString.AppendFormat("<polygon points = \"{0}\"{1}{2}/>", PointsToString(points[i]), PenToString(pen), String.Empty);
            }
        }

        /// <summary>
        /// Each polygon gets fill and fill-opacity from the brush and no stroke attributes.
        /// </summary>
        public void FillPolygons(BrushInfo brush, RawVector2[][] points, System.Drawing.Drawing2D.FillMode fillMode, ref IDisposable cacheItem)
        {
            for (int i = 0; i < points.Length; i++)
            {
                svgString.AppendFormat("<polygon points = \"{0}\"{1}{2}/>", PointsToString(points[i]), String.Empty, BrushToString(brush));
            }
        }

        /// <summary>
        /// Alpha becomes fill-opacity on a 0 to 1 scale, written with the invariant culture so the
        /// decimal point is a dot; alpha 51 gives 0.2.
        /// </summary>
        string BrushToString(BrushInfo brush)
        {
            return String.Format(" fill=\"{0}\" fill-opacity=\"{1}\"", ColorToString(brush.Color), (brush.Color.A / 255d).ToString(CultureInfo.InvariantCulture));
        }

        public void FillRectangle(BrushInfo brush, float x1, float y1, float x2, float y2)
        {
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            svgString.AppendFormat("<rect x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"{4}{5}{6}/>",

               Math.Min(startX, endX).ToInvariantStr(), Math.Min(startY, endY).ToInvariantStr(),
               Math.Abs(startX - endX).ToInvariantStr(),
               Math.Abs(startY - endY).ToInvariantStr(),
               String.Empty, String.Empty, BrushToString(brush));
            svgString.AppendLine();

        }

        /// <summary>
        /// Estimates without font metrics: every character counts as one font size wide, so "abc"
        /// at size 10 measures 30 by 10.
        /// </summary>
        public SizeF MeasureString(string text, FontInfo font)
        {
            return new SizeF(font.Size * text.Length, font.Size);
        }

        public SizeF MeasureString(string text, FontInfo font, SizeF layoutArea)
        {
            return MeasureString(text, font);
        }

        /// <summary>
        /// Only zeroes the open-clip depth, so later text carries no clip-path; no markup is
        /// written.
        /// </summary>
        public void ResetClip()
        {
            currentClipCount = 0;
        }

        public void ResetTransform()
        {
        }

        public void Dispose()
        {
        }

        public void SetTransform(System.Drawing.Drawing2D.Matrix transform)
        {
        }

        public void SetClip(float x1, float y1, float x2, float y2)
        {
        }

        /// <summary>
        /// Combines the new matrix with the current top in Matrix3x2's row-vector order, so a point
        /// is transformed by the new matrix first and then by those pushed before it. Disposing the
        /// handle pops the stack, so handles must be disposed in reverse order of pushing.
        /// </summary>
        public IDisposable PushTransform(Matrix transformMatrix)
        {
            Matrix transform;
            if (transforms.Count > 0)
            {
                transform = Matrix.Multiply(transformMatrix, transforms.Peek());
            }
            else
            {
                transform = transformMatrix;
            }
            transforms.Push(transform);
            return new EventDisposible(() => transforms.Pop());
        }

        /// <summary>
        /// Opens a g element holding a clipPath definition with the transformed rectangle, and
        /// makes its id the active one. Only DrawString refers to the active clip through
        /// clip-path; the other drawing methods write their elements without it.
        /// </summary>
        public IDisposable PushClip(float x1, float y1, float x2, float y2)
        {
            totalClipCount++;
            currentClipCount++;
            int previousClipId = activeClipId;
            activeClipId = totalClipCount;
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            svgString.AppendFormat("<g> <clipPath id = \"ClipRect{0}\"> <rect x = \"{1}\" y=\"{2}\" width=\"{3}\" height=\"{4}\"/></clipPath>",
                totalClipCount,
                Math.Min(startX, endX).ToInvariantStr(), Math.Min(startY, endY).ToInvariantStr(),
                Math.Abs(startX - endX).ToInvariantStr(),
                Math.Abs(startY - endY).ToInvariantStr());
            // Closes the g and restores the previous clip id. For example, push A (id 1), then
            // push B (id 2); disposing B leaves depth 1 and active id 1. Nested clips must be
            // disposed innermost first.
            return new EventDisposible(() =>
            {
                svgString.Append("</g>");
                currentClipCount--;
                activeClipId = previousClipId;
            });
        }

        public void DrawRoundedRectangle(PenInfo pen, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius)
        {
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            string radiusStr = string.Empty;
            // Corner radii are written only when at least one is nonzero, each scaled by
            // ApplyZoom.
            if (cornerXRadius != 0 || cornerYRadius != 0)
            {
                radiusStr = string.Format(" rx=\"{0}\" ry=\"{1}\"", ApplyZoom(cornerXRadius).ToInvariantStr(), ApplyZoom(cornerYRadius).ToInvariantStr());
            }
            svgString.AppendFormat("<rect x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"{4}{5}{6}/>",
               Math.Min(startX, endX).ToInvariantStr(), Math.Min(startY, endY).ToInvariantStr(),
               Math.Abs(startX - endX).ToInvariantStr(),
               Math.Abs(startY - endY).ToInvariantStr(),
               PenToString(pen), radiusStr, String.Empty);
            svgString.AppendLine();
        }

        /// <summary>
        /// Uses the same radius handling as DrawRoundedRectangle, with the brush's fill instead of
        /// the pen's stroke.
        /// </summary>
        public void FillRoundedRectangle(BrushInfo brush, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius)
        {
            float startX, startY, endX, endY;
            ApplyTransformXY(x1, y1, out startX, out startY);
            ApplyTransformXY(x2, y2, out endX, out endY);
            string radiusStr = string.Empty;
            if (cornerXRadius != 0 || cornerYRadius != 0)
            {
                radiusStr = string.Format(" rx=\"{0}\" ry=\"{1}\"", ApplyZoom(cornerXRadius).ToInvariantStr(), ApplyZoom(cornerYRadius).ToInvariantStr());
            }
            string brushStr = BrushToString(brush);
            svgString.AppendFormat("<rect x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"{4}{5}{6}/>",
               Math.Min(startX, endX).ToInvariantStr(), Math.Min(startY, endY).ToInvariantStr(),
               Math.Abs(startX - endX).ToInvariantStr(), Math.Abs(startY - endY).ToInvariantStr(),
               String.Empty, radiusStr, brushStr);
            svgString.AppendLine();
        }

        /// <summary>
        /// Closes the root element and writes the whole buffer; File.WriteAllText uses UTF-8
        /// without a byte order mark, matching the encoding the header declares.
        /// </summary>
        public void EndDraw()
        {
            svgString.AppendLine("</svg>");
            File.WriteAllText(filename, svgString.ToString());
        }

        /// <summary>
        /// Resets the clip counters so clip ids start at ClipRect1. The root sets round caps and
        /// joins and fill none, so elements without a brush are outlines. Width and height pass
        /// through ApplyZoom, so a transform pushed before this call scales the document size.
        /// </summary>
        public void StartDraw()
        {
            currentClipCount = 0;
            totalClipCount = 0;
            svgString.AppendLine("<?xml version=\"1.0\"  encoding=\"UTF-8\" standalone=\"no\"?>");
            svgString.AppendFormat("<svg {0} {1} width=\"{2}\" height=\"{3}\" data-doc-id=\"{4}\"  data-doc-ver=\"2\">", "version=\"1.1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"", "stroke-linecap=\"round\" stroke-linejoin=\"round\" fill=\"none\"", ApplyZoom(width).ToInvariantStr(), ApplyZoom(height).ToInvariantStr(), rootId);
            svgString.AppendLine();
        }

        public void HandleResize()
        {
        }

        public IntPtr GetDC()
        {
            // SVG output has no device context, so the handle is zero.
            return IntPtr.Zero;
        }

        public void RelaseDC()
        {
        }

        public void BeginGroup(string id)
        {
            // A null or empty id is written as scene.
            svgString.AppendFormat("<g id = \"{0}\">", string.IsNullOrEmpty(id) ? "scene" : id);
            svgString.AppendLine();
        }

        public void EndGroup()
        {
            // Closes the g opened by BeginGroup, so the two calls must be paired.
            svgString.AppendLine("</g>");
        }
    }
}
