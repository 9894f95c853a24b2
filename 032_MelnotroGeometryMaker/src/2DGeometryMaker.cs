/*
 * Declares the two halves of the 2D drawing pipeline: I2DGeometryMaker keeps named, nested groups
 * of geometry items and presents them, while I2DGraphics is the surface those items draw onto in
 * float output coordinates. Each geometry item's Draw method receives an I2DGraphics together with
 * the drawing rectangle and zoom, and calls its fill and draw methods directly. Methods that take
 * a ref IDisposable cacheItem leave the caller owning a slot in which the surface can keep a
 * prepared resource between frames. The items dispose and null those slots in ClearCache, so the
 * next draw rebuilds them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Media;
using SharpDX.Mathematics.Interop;
using Melnotro.GeometryMaker.GeometryItem;

using Color = System.Drawing.Color;
using Point = System.Windows.Point;
using Matrix = System.Drawing.Drawing2D.Matrix;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    ///     09.09.2016
    ///     Базовый класс 2D векторной графики
    /// </summary>
    public interface I2DGeometryMaker
    {
        IDrawTransform WorldTransform { get; set; }

        RawVector2 MeasureString(string text, FontInfo font, bool includeExtent);
        /// <summary>
        /// Receives the same graphics, rectangle and zoom triple that each item's Draw method
        /// takes.
        /// </summary>
        void Present(I2DGraphics graphics, RawRectangleF drawRect, float zoom);
        void ClearGroup(string parent, string id);
        void ClearCache();
        bool HasGroup(string parentId, string groupId = "", bool iterateAllLevels = false);
        void DeleteGroup(string parentId, string groupId);
        IGeometryGroupContext CreateOrFindGroup(IGeometryGroupContext parent, string id);

        /// <summary>
        /// Unlike CreateOrFindGroup, this reports through a bool result plus an out parameter
        /// instead of returning the context directly.
        /// </summary>
        bool CreateOrFindEmptyGroup(IGeometryGroupContext parent, string id,
            out IGeometryGroupContext context);

        void MakeGroupTransparent(string name, byte alpha);
        RawRectangleF GetBounds();
    }

    /// <summary>
    ///     15.10.2016
    ///     Класс, позволяющая выводить на графический холст средствами GDI/DirectX
    /// </summary>
    public interface I2DGraphics
    {
        void DrawArc(PenInfo pen, float centerX, float centerY, float width, float height, float startAngle,
            float endAngle, ref IDisposable cacheItem);

        /// <summary>
        /// Ellipses take an origin plus a width and height, not two corners.
        /// </summary>
        void DrawEllipse(PenInfo pen, float x, float y, float width, float height);
        void DrawImage(Image image, float x, float y, float width, float height, float alpha, ref IDisposable cacheItem);

        void DrawImage(Image image, RawRectangleF source, RawRectangleF dest, float alpha, ref IDisposable cacheItem);

        void DrawLine(PenInfo pen, float x1, float y1, float x2, float y2);

        void DrawLines(PenInfo pen, RawVector2[] points);

        void DrawLines(PenInfo pen, RawVector2[] points, ref IDisposable cacheItem);

        /// <summary>
        /// Rectangles take two corners, not a size: the items pass the center minus and plus the
        /// half sizes.
        /// </summary>
        void DrawRectangle(PenInfo pen, float x1, float y1, float x2, float y2);

        void DrawRoundedRectangle(PenInfo pen, float x1, float y1, float x2, float y2, float cornerXRadius,
            float cornerYRadius);

        void FillRoundedRectangle(BrushInfo brush, float x1, float y1, float x2, float y2, float cornerXRadius,
            float cornerYRadius);

        void DrawString(string s, FontInfo font, BrushInfo brush, float x, float y, ref IDisposable cacheItem);

        void FillEllipse(BrushInfo brush, float x, float y, float width, float height);

        void DrawPolygons(PenInfo pen, RawVector2[][] points, ref IDisposable cacheItem);

        void FillPolygons(BrushInfo brush, RawVector2[][] points, FillMode fillMode,
            ref IDisposable cacheItem);

        void FillRectangle(BrushInfo brush, float x1, float y1, float x2, float y2);

        SizeF MeasureString(string text, FontInfo font);
        SizeF MeasureString(string text, FontInfo font, SizeF layoutArea);

        void ResetClip();
        void ResetTransform();
        void SetTransform(Matrix transform);
        void SetClip(float x1, float y1, float x2, float y2);
        /// <summary>
        /// PushTransform and PushClip return an IDisposable, while the Set and Reset methods for
        /// transform and clip return nothing.
        /// </summary>
        IDisposable PushTransform(System.Numerics.Matrix3x2 transform);
        IDisposable PushClip(float x1, float y1, float x2, float y2);
        void StartDraw();
        void EndDraw();
        void HandleResize();
        IntPtr GetDC();
        void RelaseDC();
        void BeginGroup(string id);
        void EndGroup();
    }
}
