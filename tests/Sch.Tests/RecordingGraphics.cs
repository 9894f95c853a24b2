using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Melnotro.GeometryMaker;
using SharpDX.Mathematics.Interop;

namespace Sch.Tests
{
    /// <summary>
    /// A canvas that writes down what GeometryMaker presents to it, one line per call.
    /// </summary>
    public sealed class RecordingGraphics : I2DGraphics
    {
        public List<string> Calls { get; } = new List<string>();
        public List<RawVector2[]> Polylines { get; } = new List<RawVector2[]>();
        public List<string> Strings { get; } = new List<string>();

        private void Add(string call) => Calls.Add(call);

        public void DrawArc(PenInfo pen, float centerX, float centerY, float width, float height, float startAngle, float endAngle, ref IDisposable cacheItem) => Add($"Arc {centerX},{centerY} {width}x{height} {startAngle}-{endAngle}");
        public void DrawEllipse(PenInfo pen, float x, float y, float width, float height) => Add($"Ellipse {x},{y} {width}x{height}");
        public void DrawImage(Image image, float x, float y, float width, float height, float alpha, ref IDisposable cacheItem) => Add("Image");
        public void DrawImage(Image image, RawRectangleF source, RawRectangleF dest, float alpha, ref IDisposable cacheItem) => Add("Image");
        public void DrawLine(PenInfo pen, float x1, float y1, float x2, float y2)
        {
            Add($"Line {x1},{y1} {x2},{y2}");
            Polylines.Add(new[] { new RawVector2(x1, y1), new RawVector2(x2, y2) });
        }
        public void DrawLines(PenInfo pen, RawVector2[] points)
        {
            Add($"Lines {points.Length}");
            Polylines.Add(points);
        }
        public void DrawLines(PenInfo pen, RawVector2[] points, ref IDisposable cacheItem) => DrawLines(pen, points);
        public void DrawRectangle(PenInfo pen, float x1, float y1, float x2, float y2) => Add($"Rect {x1},{y1} {x2},{y2}");
        public void DrawRoundedRectangle(PenInfo pen, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius) => Add("RoundRect");
        public void FillRoundedRectangle(BrushInfo brush, float x1, float y1, float x2, float y2, float cornerXRadius, float cornerYRadius) => Add("FillRoundRect");
        public void DrawString(string s, FontInfo font, BrushInfo brush, float x, float y, ref IDisposable cacheItem)
        {
            Add($"String '{s}' {x},{y}");
            Strings.Add(s);
        }
        public void FillEllipse(BrushInfo brush, float x, float y, float width, float height) => Add($"FillEllipse {x},{y} {width}x{height}");
        public void DrawPolygons(PenInfo pen, RawVector2[][] points, ref IDisposable cacheItem)
        {
            Add($"Polygons {points.Length}");
            foreach (var p in points) Polylines.Add(p);
        }
        public void FillPolygons(BrushInfo brush, RawVector2[][] points, FillMode fillMode, ref IDisposable cacheItem) => Add($"FillPolygons {points.Length}");
        public void FillRectangle(BrushInfo brush, float x1, float y1, float x2, float y2) => Add($"FillRect {x1},{y1} {x2},{y2}");
        public SizeF MeasureString(string text, FontInfo font) => new SizeF(font.Size * text.Length * 0.6f, font.Size);
        public SizeF MeasureString(string text, FontInfo font, SizeF layoutArea) => MeasureString(text, font);
        public void ResetClip() { }
        public void ResetTransform() { }
        public void SetTransform(Matrix transform) { }
        public void SetClip(float x1, float y1, float x2, float y2) { }
        public IDisposable PushTransform(System.Numerics.Matrix3x2 transform) => new EventDisposible(() => { });
        public IDisposable PushClip(float x1, float y1, float x2, float y2) => new EventDisposible(() => { });
        public void StartDraw() { }
        public void EndDraw() { }
        public void HandleResize() { }
        public IntPtr GetDC() => IntPtr.Zero;
        public void RelaseDC() { }
        public void BeginGroup(string id) { }
        public void EndGroup() { }
    }
}
