using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using SharpDX.Mathematics.Interop;
using Matrix = System.Numerics.Matrix3x2;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    /// Canvas that draws geometry with GDI+ onto a device context or an existing
    /// System.Drawing.Graphics (a bitmap, a metafile, a printer). Coordinates are those of the
    /// geometry after its own transforms; PushTransform and SetTransform add a world transform.
    /// Every method is virtual so a derived canvas can adjust single operations.
    /// </summary>
    public class GdiGraphics : I2DGraphics, IDisposable
    {
        private readonly bool ownsGraphics;
        private readonly Stack<GraphicsState> states = new Stack<GraphicsState>();
        private IntPtr hdc = IntPtr.Zero;

        public GdiGraphics(IntPtr dc)
            : this(System.Drawing.Graphics.FromHdc(dc), true)
        {
        }

        public GdiGraphics(System.Drawing.Graphics graphics)
            : this(graphics, false)
        {
        }

        protected GdiGraphics(System.Drawing.Graphics graphics, bool ownsGraphics)
        {
            Graphics = graphics ?? throw new ArgumentNullException(nameof(graphics));
            this.ownsGraphics = ownsGraphics;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        }

        /// <summary>
        /// The GDI+ surface drawn on.
        /// </summary>
        public System.Drawing.Graphics Graphics { get; }

        /// <summary>
        /// The world transform of the surface.
        /// </summary>
        public System.Drawing.Drawing2D.Matrix Transform => Graphics.Transform;

        /// <summary>
        /// Width is given between the two angles in degrees; equal angles draw the whole ellipse.
        /// </summary>
        public virtual void DrawArc(PenInfo pen, float centerX, float centerY, float width, float height, float startAngle,
            float endAngle, ref IDisposable cacheItem)
        {
            float sweep = GeometryUtils.NormalizeAngle(endAngle - startAngle);
            if (sweep == 0)
            {
                sweep = 360;
            }
            if (width <= 0 || height <= 0)
            {
                return;
            }
            Graphics.DrawArc(pen.ToGDIPen(), centerX - width / 2, centerY - height / 2, width, height, startAngle, sweep);
        }

        /// <summary>
        /// The ellipse is given by its centre and its full width and height.
        /// </summary>
        public virtual void DrawEllipse(PenInfo pen, float x, float y, float width, float height)
        {
            Graphics.DrawEllipse(pen.ToGDIPen(), x - width / 2, y - height / 2, width, height);
        }

        public virtual void DrawImage(Image image, float x, float y, float width, float height, float alpha, ref IDisposable cacheItem)
        {
            DrawImage(image, new RawRectangleF(0, 0, image.Width, image.Height), new RawRectangleF(x, y, x + width, y + height), alpha, ref cacheItem);
        }

        public virtual void DrawImage(Image image, RawRectangleF source, RawRectangleF dest, float alpha, ref IDisposable cacheItem)
        {
            if (image == null)
            {
                return;
            }
            var destRect = new RectangleF(Math.Min(dest.Left, dest.Right), Math.Min(dest.Top, dest.Bottom),
                Math.Abs(dest.Right - dest.Left), Math.Abs(dest.Bottom - dest.Top));
            var srcRect = new RectangleF(source.Left, source.Top, source.Right - source.Left, source.Bottom - source.Top);
            if (alpha >= 1f)
            {
                Graphics.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel);
                return;
            }
            using (var attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                var matrix = new System.Drawing.Imaging.ColorMatrix { Matrix33 = Math.Max(0f, alpha) };
                attributes.SetColorMatrix(matrix);
                var points = new[] { destRect.Location, new PointF(destRect.Right, destRect.Top), new PointF(destRect.Left, destRect.Bottom) };
                Graphics.DrawImage(image, points, srcRect, GraphicsUnit.Pixel, attributes);
            }
        }

        public virtual void DrawLine(PenInfo pen, float x1, float y1, float x2, float y2)
        {
            Graphics.DrawLine(pen.ToGDIPen(), x1, y1, x2, y2);
        }

        public virtual void DrawLines(PenInfo pen, RawVector2[] points)
        {
            if (points == null || points.Length < 2)
            {
                return;
            }
            Graphics.DrawLines(pen.ToGDIPen(), ToPoints(points));
        }

        public virtual void DrawLines(PenInfo pen, RawVector2[] points, ref IDisposable cacheItem)
        {
            DrawLines(pen, points);
        }

        public virtual void DrawRectangle(PenInfo pen, float x1, float y1, float x2, float y2)
        {
            Graphics.DrawRectangle(pen.ToGDIPen(), Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }

        public virtual void DrawRoundedRectangle(PenInfo pen, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius)
        {
            using (var path = RoundedRectangle(x1, y1, x2, y2, cornerXRadius, cornerYRadius))
            {
                Graphics.DrawPath(pen.ToGDIPen(), path);
            }
        }

        public virtual void FillRoundedRectangle(BrushInfo brush, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius)
        {
            using (var path = RoundedRectangle(x1, y1, x2, y2, cornerXRadius, cornerYRadius))
            {
                Graphics.FillPath(brush.ToGdiBrush(), path);
            }
        }

        /// <summary>
        /// The point is the top-left corner of the text; a rotated font turns the text about it.
        /// </summary>
        public virtual void DrawString(string s, FontInfo font, BrushInfo brush, float x, float y, ref IDisposable cacheItem)
        {
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            float size = font.TransformedSize > 0 ? font.TransformedSize : font.Size;
            float rotation = font.TransformedSize > 0 ? font.TransformedRotation : font.Rotation;
            using (var gdiFont = new Font(string.IsNullOrEmpty(font.FontName) ? FontFamily.GenericSansSerif.Name : font.FontName,
                       Math.Max(size, 0.1f), font.GetGdiFontStyle(), GraphicsUnit.Pixel))
            {
                var state = Graphics.Save();
                try
                {
                    Graphics.TranslateTransform(x, y);
                    if (rotation != 0)
                    {
                        Graphics.RotateTransform(-rotation);
                    }
                    Graphics.DrawString(s, gdiFont, brush.ToGdiBrush(), 0, 0, StringFormat.GenericTypographic);
                }
                finally
                {
                    Graphics.Restore(state);
                }
            }
        }

        public virtual void FillEllipse(BrushInfo brush, float x, float y, float width, float height)
        {
            Graphics.FillEllipse(brush.ToGdiBrush(), x - width / 2, y - height / 2, width, height);
        }

        public virtual void DrawPolygons(PenInfo pen, RawVector2[][] points, ref IDisposable cacheItem)
        {
            if (points == null)
            {
                return;
            }
            foreach (var polygon in points)
            {
                if (polygon != null && polygon.Length >= 2)
                {
                    Graphics.DrawPolygon(pen.ToGDIPen(), ToPoints(polygon));
                }
            }
        }

        public virtual void FillPolygons(BrushInfo brush, RawVector2[][] points, FillMode fillMode, ref IDisposable cacheItem)
        {
            if (points == null)
            {
                return;
            }
            using (var path = new GraphicsPath(fillMode))
            {
                foreach (var polygon in points)
                {
                    if (polygon != null && polygon.Length >= 3)
                    {
                        path.AddPolygon(ToPoints(polygon));
                    }
                }
                Graphics.FillPath(brush.ToGdiBrush(), path);
            }
        }

        public virtual void FillRectangle(BrushInfo brush, float x1, float y1, float x2, float y2)
        {
            Graphics.FillRectangle(brush.ToGdiBrush(), Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1));
        }

        public virtual SizeF MeasureString(string text, FontInfo font)
        {
            return Graphics.MeasureString(text ?? string.Empty, font.ToGdiMeasureFont(), PointF.Empty, StringFormat.GenericTypographic);
        }

        public virtual SizeF MeasureString(string text, FontInfo font, SizeF layoutArea)
        {
            return Graphics.MeasureString(text ?? string.Empty, font.ToGdiMeasureFont(), layoutArea, StringFormat.GenericTypographic);
        }

        public virtual void ResetClip() => Graphics.ResetClip();

        public virtual void ResetTransform() => Graphics.ResetTransform();

        public virtual void SetTransform(System.Drawing.Drawing2D.Matrix transform) => Graphics.Transform = transform;

        public virtual void SetClip(float x1, float y1, float x2, float y2)
        {
            Graphics.SetClip(new RectangleF(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1)));
        }

        /// <summary>
        /// The transform applies inside the current one until the returned object is disposed.
        /// </summary>
        public virtual IDisposable PushTransform(Matrix transform)
        {
            var state = Graphics.Save();
            using (var m = new System.Drawing.Drawing2D.Matrix(transform.M11, transform.M12, transform.M21, transform.M22, transform.M31, transform.M32))
            {
                Graphics.MultiplyTransform(m, MatrixOrder.Prepend);
            }
            return new EventDisposible(() => Graphics.Restore(state));
        }

        public virtual IDisposable PushClip(float x1, float y1, float x2, float y2)
        {
            var state = Graphics.Save();
            Graphics.IntersectClip(new RectangleF(Math.Min(x1, x2), Math.Min(y1, y2), Math.Abs(x2 - x1), Math.Abs(y2 - y1)));
            return new EventDisposible(() => Graphics.Restore(state));
        }

        public virtual void StartDraw()
        {
        }

        public virtual void EndDraw()
        {
            Graphics.Flush();
        }

        public virtual void HandleResize()
        {
        }

        public virtual IntPtr GetDC()
        {
            if (hdc == IntPtr.Zero)
            {
                hdc = Graphics.GetHdc();
            }
            return hdc;
        }

        public virtual void RelaseDC()
        {
            if (hdc != IntPtr.Zero)
            {
                Graphics.ReleaseHdc(hdc);
                hdc = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Groups only nest the graphics state: whatever a group changes is undone at its end.
        /// </summary>
        public virtual void BeginGroup(string id) => states.Push(Graphics.Save());

        public virtual void EndGroup()
        {
            if (states.Count > 0)
            {
                Graphics.Restore(states.Pop());
            }
        }

        public virtual void Dispose()
        {
            RelaseDC();
            if (ownsGraphics)
            {
                Graphics.Dispose();
            }
        }

        private static PointF[] ToPoints(RawVector2[] points)
        {
            var result = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                result[i] = new PointF(points[i].X, points[i].Y);
            }
            return result;
        }

        private static GraphicsPath RoundedRectangle(float x1, float y1, float x2, float y2, float rx, float ry)
        {
            float left = Math.Min(x1, x2), top = Math.Min(y1, y2);
            float width = Math.Abs(x2 - x1), height = Math.Abs(y2 - y1);
            rx = Math.Min(Math.Abs(rx), width / 2);
            ry = Math.Min(Math.Abs(ry), height / 2);
            var path = new GraphicsPath();
            if (rx <= 0 || ry <= 0)
            {
                path.AddRectangle(new RectangleF(left, top, width, height));
                return path;
            }
            path.AddArc(left, top, 2 * rx, 2 * ry, 180, 90);
            path.AddArc(left + width - 2 * rx, top, 2 * rx, 2 * ry, 270, 90);
            path.AddArc(left + width - 2 * rx, top + height - 2 * ry, 2 * rx, 2 * ry, 0, 90);
            path.AddArc(left, top + height - 2 * ry, 2 * rx, 2 * ry, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
