using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    /// <summary>
    /// Internal class with misc. helper methods for the board construction in <see cref="TLHelper"/>
    /// </summary>
    internal static class TLHelper
    {
        /// <summary>
        /// Converts a hex color string to a <see cref="Color"/>
        /// </summary>
        /// <param name="hex">Hex color string</param>
        /// <returns>A <see cref="Color"/> instance</returns>
        public static Color ColorFromHTML(string hex)
        {
            // A leading '#' or '$' is stripped, so "#RRGGBB", "$RRGGBB" and bare digits are all
            // accepted.
            if (hex.StartsWith("#") || hex.StartsWith("$"))
            {
                hex = hex.Remove(0, 1);
            }
            // Six digits get an opaque alpha prefix. An eight-digit string keeps its own leading
            // alpha, in the order AARRGGBB.
            if (hex.Length == 6)
            {
                hex = "FF" + hex;
            }
            // Strings that are too short or hold non-hex digits end up here as an
            // ArgumentException naming the string after its prefix was removed.
            try
            {
                return Color.FromArgb(byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),
                                  byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),
                                  byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber),
                                  byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                throw new System.ArgumentException("Invalid hex color string " + hex);
            }

        }

        /// <summary>
        /// Retrieves the intersection point of two lines, each defined by two points.
        /// </summary>
        /// <param name="p1">First point of line A</param>
        /// <param name="p2">Second point of line A</param>
        /// <param name="p3">First point of line B</param>
        /// <param name="p4">Second point of line B</param>
        /// <param name="intersection">Intersection point</param>
        public static bool LineLineIntersect(Point p1, Point p2, Point p3, Point p4, out Point intersection)
        {
            double A1 = p2.X - p1.X;
            double B1 = p2.Y - p1.Y;
            double A2 = p4.X - p3.X;
            double B2 = p4.Y - p3.Y;

            // det is zero when the two lines are parallel. Dividing a nonzero value by it gives
            // infinity, which is treated below as no intersection.
            double det = B1 * A2 - A1 * B2;
            // t1 is the position along line A, so t1 = 0 gives p1 and t1 = 1 gives p2. The point
            // can lie outside both segments.
            double t1 = ((p1.X - p3.X) * B2 + (p3.Y - p1.Y) * A2) / det;
            // Infinity and NaN are both tested. Collinear lines give 0/0, which is NaN, so they
            // are also treated as no intersection.
            if (double.IsInfinity(t1) || double.IsNaN(t1))
            {
                intersection = new Point(double.NaN, double.NaN);
                return false;
            }

            intersection = new Point(p1.X + A1 * t1, p1.Y + B1 * t1);
            return true;
        }

        /// <summary>
        /// Rotates the vector by the angle given.
        /// </summary>
        /// <param name="vector">The vector to be rotated</param>
        /// <param name="angle">The angle to be rotated by</param>
        /// <returns>A rotated vector.</returns>
        public static Vector Rotate(this Vector vector, double angle)
        {
            var cosX = Math.Cos(angle);
            var sinX = Math.Sin(angle);
            // This is the standard 2D rotation. In WPF's y-down coordinates, a positive angle
            // turns the vector clockwise on screen.
            return new Vector(vector.X * cosX - vector.Y * sinX, vector.Y * cosX + vector.X * sinX);
        }

        /// <summary>
        /// Adds an enumerable of <see cref="Point"/>s to a <see cref="PointCollection"/>
        /// </summary>
        /// <param name="source">The <see cref="PointCollection"/> that the points should be added to</param>
        public static void AddRange(this PointCollection source, IEnumerable<Point> points)
        {
            foreach (var p in points)
            {
                source.Add(p);
            }
        }

        /// <summary>
        /// Converts device independent size to values that the Drawing framework can display correctly
        /// </summary>
        /// <param name="value">Value that needs to be converted</param>
        /// <returns>Converted value</returns>
        public static double PixelsToEms(double value)
        {

            // The value is scaled by 96/72, so 12 becomes 16. This treats the input as points and
            // converts it to device-independent pixels.
            return value * (96.0 / 72);
        }

        /// <summary>
        /// Creates a path <see cref="Geometry"/>
        /// </summary>
        /// <param name="path">Points along the path. Each two points define a line.</param>
        /// <param name="closed">Whether the path is closed. If so, a polygone will be constructed with the path geometry, which can also be filled</param>
        /// <returns>Geometry of the closed path</returns>
        public static PathGeometry CreatePathGeometry(List<Point> path, bool closed)
        {
            // The first point becomes the start of the figure and the rest become line segments,
            // so the path needs at least one point. The segments are stroked.
            var segment = new PolyLineSegment(path.Skip(1), true);
            var figure = new PathFigure();
            figure.StartPoint = path[0];
            figure.Segments.Add(segment);
            figure.IsClosed = closed;
            // Only closed paths are filled, so an open outline never shows a fill area.
            figure.IsFilled = closed;
            var geometry = new PathGeometry() { Figures = { figure } };
            return geometry;
        }

        /// <summary>
        /// Creates a drawing of a path. The outline color and width will be configured accordingly.
        /// </summary>
        /// <param name="path">Points along the path</param>
        /// <param name="outlineWidth">Width of the path</param>
        /// <param name="outlineColor">Color of the path outline</param>
        /// <param name="closed"><c>true</c> if the path is closed by connecting the last point with the first</param>
        public static GeometryDrawing CreateOutlinePathDrawing(List<Point> path, double outlineWidth, Color outlineColor, bool closed = false)
        {
            var geometry = CreatePathGeometry(path, closed);
            return new GeometryDrawing
            {
                Geometry = geometry,
                Pen = outlineColor == Colors.Transparent ? null : new Pen(new SolidColorBrush(outlineColor), outlineWidth),
                Brush = null
            };
        }

        /// <summary>
        /// Creates a textdrawing
        /// </summary>
        /// <param name="text">Text that should be drawn</param>
        /// <param name="fontName">Font name that should be used</param>
        /// <param name="fontSize">Font size that should be used in device independent pixels</param>
        /// <param name="textColor">Color of the text</param>
        public static GeometryDrawing CreateTextDrawing(string text, string fontName, double fontSize, Color textColor)
        {
            // The black brush only helps build the shape; the actual color comes from the fill
            // brush set below. Culture is taken from the current thread.
            var ft = new FormattedText(text, System.Threading.Thread.CurrentThread.CurrentCulture, FlowDirection.LeftToRight, new Typeface(fontName), PixelsToEms(fontSize), Brushes.Black);
            var geom = ft.BuildGeometry(new Point(0, 0));

            return new GeometryDrawing
            {
                Geometry = geom,
                Brush = new SolidColorBrush(textColor)
            };
        }

        /// <summary>
        /// Creates a line Drawing
        /// </summary>
        /// <param name="p1">First point of line</param>
        /// <param name="p2">Second point of line</param>
        /// <param name="lineWidth">Width of the line</param>
        /// <param name="lineColor">Color of the line</param>
        public static GeometryDrawing CreateLineDrawing(Point p1, Point p2, double lineWidth, Color lineColor)
        {
            var dimGeometry = new LineGeometry();
            dimGeometry.StartPoint = p1;
            dimGeometry.EndPoint = p2;

            return new GeometryDrawing
            {
                Geometry = dimGeometry,
                Pen = new Pen(new SolidColorBrush(lineColor), lineWidth),
                Brush = null
            };
        }

        /// <summary>
        /// Creates a line Drawing with an arrow in the end of the line
        /// </summary>
        /// <param name="p1">First point of line</param>
        /// <param name="p2">Second point of line</param>
        /// <param name="lineWidth">Width of the line</param>
        /// <param name="arrowColor">Color of the line</param>
        /// <param name="fistPointArrow">States whether the arrow should be drawn at the first end of the line</param>
        /// <param name="secondPointArrow">Whether to draw an arrow at the second end of the line</param>
        public static GeometryDrawing CreateArrowDrawing(Point p1, Point p2, double lineWidth, Color arrowColor, bool fistPointArrow = true, bool secondPointArrow = true)
        {
            var geometryGroup = new GeometryGroup();
            var dimGeometry = new LineGeometry();
            dimGeometry.StartPoint = p1;
            dimGeometry.EndPoint = p2;
            geometryGroup.Children.Add(dimGeometry);
            var arrowLength = lineWidth * 4;
            // With arrows at both ends, they are drawn only if the line is longer than two arrow
            // lengths. For example, width 1 means arrow length 4, so the line must be longer than
            // 8. A single arrow is always drawn.
            if (arrowLength * 2 < (p2 - p1).Length || !fistPointArrow  || !secondPointArrow)
            {
                if (fistPointArrow)
                {
                    var vector = p2 - p1;
                    vector.Normalize();
                    vector *= arrowLength;
                    var poinatArrow = new List<Point>(3);
                    poinatArrow.Add(p1);
                    // The head's sides are turned ±30 degrees from the line direction and point
                    // back along the line, so the tip sits exactly on the end point.
                    poinatArrow.Add(p1 + vector.Rotate(-Math.PI / 6));
                    poinatArrow.Add(p1 + vector.Rotate(Math.PI / 6));
                    geometryGroup.Children.Add(CreatePathGeometry(poinatArrow, true));
                }
                if (secondPointArrow)
                {
                    var vector = p1 - p2;
                    vector.Normalize();
                    vector *= arrowLength;
                    var poinatArrow = new List<Point>(3);
                    poinatArrow.Add(p2);
                    poinatArrow.Add(p2 + vector.Rotate(Math.PI / 6));
                    poinatArrow.Add(p2 + vector.Rotate(-Math.PI / 6));
                    geometryGroup.Children.Add(CreatePathGeometry(poinatArrow, true));
                }
            }
            return new GeometryDrawing
            {
                Geometry = geometryGroup,
                Pen = new Pen(new SolidColorBrush(arrowColor), lineWidth),
                Brush = new SolidColorBrush(arrowColor)
            };
        }

        /// <summary>
        /// Moves the drawing to the position given.
        /// </summary>
        /// <param name="drawing">Drawing to be moved</param>
        /// <param name="leftTopPoint">New left top position of the drawing</param>
        public static void MoveDrawingTo(GeometryDrawing drawing, System.Windows.Point leftTopPoint)
        {
            // The offset is taken from the current bounds. Because MoveDrawing replaces the
            // transform instead of adding to it, calling this twice on an already moved drawing
            // does not land on the target point.
            TLHelper.MoveDrawing(drawing, leftTopPoint.X - drawing.Bounds.Left, leftTopPoint.Y - drawing.Bounds.Top);
        }

        /// <summary>
        /// Moves the drawing with the offset given
        /// </summary>
        /// <param name="drawing">Drawing to be moved</param>
        /// <param name="offsetX">Horizontal position offset</param>
        /// <param name="offsetY">Vertical position offset</param>
        public static void MoveDrawing(GeometryDrawing drawing, double offsetX, double offsetY)
        {
            // This replaces any existing geometry transform, so offsets from earlier calls do not
            // add up.
            drawing.Geometry.Transform = new TranslateTransform(offsetX, offsetY);
        }

        /// <summary>
        /// Moves the drawing group with the offset given
        /// </summary>
        /// <param name="drawingGroup">Drawing group to be moved</param>
        /// <param name="offsetX">Horizontal position offset</param>
        /// <param name="offsetY">Vertical position offset</param>
        public static void MoveDrawingGroup(DrawingGroup drawingGroup, double offsetX, double offsetY)
        {
            drawingGroup.Transform = new TranslateTransform(offsetX, offsetY);
        }

        /// <summary>
        /// Transforms a point given by a transformation.
        /// </summary>
        /// <param name="point">Point to be transformed</param>
        /// <param name="transform">Transformation to be applied</param>
        public static Point TransformPoint(Point point, Transform transform)
        {
            // A null transform leaves the point unchanged.
            if (transform == null)
            {
                return point;
            }
            return transform.Value.Transform(point);
        }

        /// <summary>
        /// Transforms a list of points based on a transformation.
        /// </summary>
        /// <param name="points">Points to be transformed</param>
        /// <param name="transform">Transformation to be applied</param>
        public static List<Point> TransformPoints(List<Point> points, Transform transform )
        {
            return points.Select(p => TransformPoint(p, transform)).ToList();
        }
    }
}
