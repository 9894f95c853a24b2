/*
 * Declares the calls that add drawing to one geometry group, taking world coordinates as doubles
 * and WPF points, and exposes the group and the world transform in use. The geometry item
 * constructors take such a transform and store float output values, so for those items the
 * conversion happens when an item is created, not when it is drawn.
 */
using System;
using System.Collections.Generic;
using Melnotro.GeometryMaker.GeometryItem;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;

namespace Melnotro.GeometryMaker
{
    /// <summary>
    ///     Контекст вывода графических объектов в группу
    /// </summary>
    public interface IGeometryGroupContext
    {
        GeometryItemsGroup Group { get; }
        IDrawTransform WorldTransform { get; }

        void DrawArc(PenInfo pen, double x, double y, double width, double height, double startAngle,
            double endAngle);

        void DrawEllipse(PenInfo pen, double x, double y, double width, double height);
        /// <summary>
        /// Images take two corners, while DrawEllipse and FillEllipse take an origin with a width
        /// and height.
        /// </summary>
        void DrawImage(Image image, double x1, double y1, double x2, double y2, double alpha, bool ownImage);

        void DrawImage(Image image, List<RectangleD> source, List<RectangleD> dest, double alpha,
            bool ownImage);

        void DrawLine(PenInfo pen, double x1, double y1, double x2, double y2);
        void DrawLines(PenInfo pen, Point[] points);
        void DrawPolygon(PenInfo pen, Point[] points);
        void DrawRectangle(PenInfo pen, double x1, double y1, double x2, double y2);

        void DrawRoundedRectangle(PenInfo pen, double x1, double y1, double x2, double y2, double cornerXRadius,
            double cornerYRadius);

        void DrawString(string s, FontInfo font, BrushInfo brush, double x, double y);
        void FillEllipse(BrushInfo brush, double x, double y, double width, double height);
        void FillPolygon(BrushInfo brush, Point[] points);
        void FillRectangle(BrushInfo brush, double x1, double y1, double x2, double y2);

        void FillRoundedRectangle(BrushInfo brush, double x1, double y1, double x2, double y2,
            double cornerXRadius, double cornerYRadius);

        /// <summary>
        /// The fixed rectangles take a center and a size, the same form that
        /// RoundedRectangleGeometryItem stores.
        /// </summary>
        void FillFixedRectangle(BrushInfo brush, double xc, double yc, double width, double height);
        void DrawFixedRectangle(PenInfo pen, double xc, double yc, double width, double height);
        void DrawGeometryItem(GeometryItemBase item);
        /// <summary>
        /// Clip bounds here are integers, unlike the double coordinates of every drawing call.
        /// </summary>
        IDisposable PushClip(int x1, int y1, int x2, int y2);
        IDisposable PushTransform(IDrawTransform transform);
    }
}
