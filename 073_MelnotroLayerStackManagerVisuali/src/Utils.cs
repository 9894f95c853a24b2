/*
 * Provides static helpers for a WPF 3D visualization: building transforms, generating arc points,
 * rotating 2D vectors, subtracting polygons, animating cameras, measuring projections and
 * formatting values and text. For polygon subtraction, 2D contours are scaled up to integer points
 * for the Clipper difference operation and scaled back afterwards. Camera animation writes the
 * final values at once, then runs three property animations that remove themselves when done, with
 * a shared counter deciding when the callback fires. Text positions are gathered by walking the
 * Visual3D tree and combining transforms on the way down. The settable DimPreferences property is
 * shared static state read by ValueToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using System.Windows.Media;
using System.Globalization;
using System.Reflection;
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries;
using ClipperLib;

namespace Melnotro.LayerStackManager.Visualization
{
    public static class Utils
    {
        /// <summary>
        /// Reflection handle to the non-public instance property Visual3DModel, resolved once per
        /// process; GetModel reads it for visuals that are not ModelVisual3D.
        /// </summary>
        private static readonly PropertyInfo Visual3DModelPropertyInfo = typeof (Visual3D).GetProperty("Visual3DModel", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Static and settable, so changing it affects every later ValueToString call on an
        /// IDimValue.
        /// </summary>
        public static DimPreferences DimPreferences { get; set; } = DimPreferences.CreateAsIsUnitAutoPrecisionPreferences();

        // Clipper library works with polygons with integer coordinates.
        // As our coordinates presumably will be with micron precision, we
        // multiply all coordinates by this number before passing them to the Clipper library.
        private const int ScaleFactor = 1000;

        /// <summary>
        /// Transform3DGroup applies children in insertion order, so points are rotated about Z,
        /// then Y, then X, then scaled, then translated; angles are in degrees, and X turns about
        /// the negative X axis. Components equal to identity are left out, so identity inputs give
        /// an empty group that acts as identity.
        /// </summary>
        public static Transform3DGroup GetTransform( Vector3D move, Vector3D scale, double rotX, double rotY, double rotZ)
        {
            Transform3DGroup t = new Transform3DGroup();
            if (rotZ != 0)
                t.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0,0,1), rotZ)));
            if (rotY != 0)
                t.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0,1,0), rotY)));
            if (rotX != 0)
                t.Children.Add(new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(-1, 0, 0), rotX)));
            if (scale.X != 1 || scale.Y != 1 || scale.Z != 1)
                t.Children.Add(new ScaleTransform3D(scale));
            if (move.X != 0 || move.Y != 0 || move.Z != 0)
                t.Children.Add(new TranslateTransform3D(move));
            return t;
        }

        /// <summary>
        /// Pure translation by origin; a zero vector yields an empty group.
        /// </summary>
        public static Transform3DGroup GetTransform(Vector3D origin)
        {
            return GetTransform(origin, new Vector3D(1, 1, 1), 0, 0, 0);
        }

        /// <summary>
        /// Produces stepCount + 1 points, including both ends, counterclockwise from startAngle.
        /// When stopAngle is below startAngle, 360 is added so the sweep wraps through 0: 350 to 10
        /// becomes 350 to 370. Example: 0 to 90, radius 1, stepCount 2 gives angles 0, 45, 90, i.e.
        /// (1,0), (0.707,0.707), (0,1). An integer fourth argument binds to this overload, so it
        /// counts steps rather than degrees.
        /// </summary>
        public static List<Point> GetArcPoints(double startAngle, double stopAngle, double radius, int stepCount, double x0 = 0, double y0 = 0)
        {
            if (stopAngle < startAngle)
                stopAngle += 360;

            var points = new List<Point>();
            for (var i = 0; i <= stepCount; i++)
            {
                // The double cast keeps i/stepCount from being integer division, which would be 0
                // for every i below stepCount.
                var angle = startAngle + (stopAngle - startAngle) * ((double) i/stepCount);
                var x = x0 + Math.Cos(angle*Math.PI/180.0) * radius;
                var y = y0 + Math.Sin(angle*Math.PI/180.0) * radius;
                points.Add(new Point(x, y));
            }
            return points;
        }
        /// <summary>
        /// Emits points at startAngle, startAngle + stepAngle, and so on while the angle stays at
        /// or below stopAngle, so the end point is included only when the sweep is a whole multiple
        /// of the step: 0 to 90 by 40 gives 0, 40, 80. Repeated addition can also drift past
        /// stopAngle and drop the last point.
        /// </summary>
        public static List<Point> GetArcPoints(double startAngle, double stopAngle, double radius, double stepAngle, double x0 = 0, double y0 = 0)
        {
            if (stopAngle < startAngle)
                stopAngle += 360;

            var points = new List<Point>();
            for (var angle = startAngle; angle <= stopAngle; angle+=stepAngle)
            {
                var x = x0 + Math.Cos(angle * Math.PI / 180.0) * radius;
                var y = y0 + Math.Sin(angle * Math.PI / 180.0) * radius;
                points.Add(new Point(x, y));
            }
            return points;
        }

        /// <summary>
        /// Returns exactly pointCount points with no wrapping or end angle; a negative stepAngle
        /// walks clockwise, and the total sweep is (pointCount - 1) * stepAngle.
        /// </summary>
        public static List<Point> GetArcPointsByCount(double startAngle, int pointCount, double radius, double stepAngle, double x0 = 0, double y0 = 0)
        {
            var points = new List<Point>();
            var angle = startAngle;
            for (var i = 0; i < pointCount; i++)
            {
                var x = x0 + Math.Cos(angle * Math.PI / 180.0) * radius;
                var y = y0 + Math.Sin(angle * Math.PI / 180.0) * radius;
                points.Add(new Point(x, y));
                angle += stepAngle;
            }
            return points;
        }
        /// <summary>
        /// Standard 2D rotation by angle degrees, counterclockwise with Y up: (1,0) rotated by 90
        /// gives about (0,1).
        /// </summary>
        public static Vector Rotate(this Vector vector, double angle)
        {
            var rCos = Math.Cos(angle * Math.PI / 180.0);
            var rSin = Math.Sin(angle * Math.PI / 180.0);
            return new Vector(rCos * vector.X - rSin * vector.Y, rSin * vector.X + rCos * vector.Y);
        }

        /// <summary>
        /// Angle of the vector from the positive X axis in degrees, in the range -180 to 180:
        /// (0,-1) gives -90.
        /// </summary>
        public static double GetRotation(this Vector vector)
        {
            return Math.Atan2(vector.Y, vector.X) * 180 / Math.PI;
        }

        /// <summary>
        /// Multiplies by ScaleFactor and rounds to the nearest integer, so 0.0126 becomes 13 and
        /// detail finer than 0.001 units is lost.
        /// </summary>
        private static List<IntPoint> ToIntPoints(IList<Point> contour)
        {
            var pointList = new List<IntPoint>();
            foreach (var p in contour)
                pointList.Add(new IntPoint((long)Math.Round(p.X*ScaleFactor), (long)Math.Round(p.Y*ScaleFactor)));

            return pointList;
        }

        
        /// <summary>
        /// Reverses ToIntPoints; results are quantized to multiples of 0.001, so they can differ
        /// slightly from the input coordinates.
        /// </summary>
        private static List<Point> FromIntPoints(List<IntPoint> contour)
        {
            var pointList = new List<Point>();
            foreach (var p in contour)
                pointList.Add(new Point(p.X/(double)ScaleFactor, p.Y/(double)ScaleFactor));
            return pointList;
        }

        /// <summary>
        /// Computes the source polygon minus every clip polygon using Clipper's difference. A null
        /// or empty clip list returns the source contour itself, unquantized, in a one-element
        /// list. Otherwise the result can hold zero, one or several contours, for example when a
        /// clip polygon splits the source.
        /// </summary>
        public static IList<IList<Point>> SubtractContours(
            IList<Point> sourceContour,
            IList<IList<Point>> contoursToSubstract)
        {
            var contours = new List<IList<Point>>();
            if (contoursToSubstract == null || contoursToSubstract.Count == 0)
            {
                contours.Add(sourceContour);
                return contours;
            }
            var clipper = new Clipper();
            clipper.AddPolygon(ToIntPoints(sourceContour), PolyType.ptSubject);
            foreach (var c in contoursToSubstract)
                clipper.AddPolygon(ToIntPoints(c), PolyType.ptClip);

            var solution = new List<List<IntPoint>>();
            // Execute returns false when Clipper cannot build the difference; that is turned into
            // a generic Exception.
            if (!clipper.Execute(ClipType.ctDifference, solution))
                throw new Exception("Cannot subtract contours from polygon");

            foreach (var s in solution)
                contours.Add(FromIntPoints(s));

            return contours;
        }

        /// <summary>
        /// Rewrites the list in place. Each point is lifted to z = 0, transformed and flattened
        /// back, so any Z component the transform produces is discarded.
        /// </summary>
        public static void TransformPoints(Transform3D t, List<Point> points)
        {
            for (var i = 0; i < points.Count; i++)
            {
                var p3D = t.Transform(new Point3D(points[i].X, points[i].Y, 0));
                points[i] = new Point(p3D.X, p3D.Y);
            }
        }
        /// <summary>
        /// Rewrites the list in place, point by point.
        /// </summary>
        public static void TransformPoints(Transform3D t, List<Point3D> points)
        {
            for (var i = 0; i < points.Count; i++)
                points[i] = t.Transform(points[i]);
        }

        /// <summary>
        /// Returns the unit direction from p1 to p2; coincident points give a zero vector, which
        /// normalizes to NaN components.
        /// </summary>
        public static Vector VectorFromPoints(Point p1, Point p2)
        {
            var v = p2 - p1;
            v.Normalize();
            return v;
        }
        /// <summary>
        /// 3D counterpart: unit direction from p1 to p2, with NaN components for coincident points.
        /// </summary>
        public static Vector3D VectorFromPoints(Point3D p1, Point3D p2)
        {
            var v = p2 - p1;
            v.Normalize();
            return v;
        }

        public static void Swap<T>(ref T x, ref T y)
        {
            T tmp = y;
            y = x;
            x = tmp;
        }

        /// <summary>
        /// Writes each line as a*x + b*y = c and solves both equations by Cramer's rule, so the
        /// lines are treated as infinite and the point may lie outside both segments. Example:
        /// (0,0)-(2,2) and (0,2)-(2,0) give a1=2, b1=-2, c1=0, a2=-2, b2=-2, c2=-4, det=-8, so x=1
        /// and y=1.
        /// </summary>
        public static bool AreLinesIntersecting(Point line1P1, Point line1P2, Point line2P1, Point line2P2,
            out Point intersectingP)
        {
            // Check collinearity
            var a1 = line1P2.Y - line1P1.Y;
            var b1 = line1P1.X - line1P2.X;
            var c1 = a1*line1P1.X + b1*line1P1.Y;

            var a2 = line2P2.Y - line2P1.Y;
            var b2 = line2P1.X - line2P2.X;
            var c2 = a2*line2P1.X + b2*line2P1.Y;

            // A zero determinant means the lines are parallel or the same line; the out point is
            // then set to (0,0) and must not be used.
            var det = a1*b2 - a2*b1;

            if (det == 0.0)
            {
                intersectingP = new Point(0,0);
                return false;
            }

            else
            {
                var x = (b2*c1 - b1*c2)/det;
                var y = (a1*c2 - a2*c1)/det;
                intersectingP = new Point(x,y);
                return true;
            }
        }

        /// <summary>
        /// The final values are set as base values first. Because FillBehavior.Stop removes each
        /// animation when it ends, the camera then rests on the new values instead of snapping back
        /// to the start. animationTime is in milliseconds; at zero or below the camera simply jumps
        /// and onCompleted is never invoked.
        /// </summary>
        public static void AnimateCameraTo(ProjectionCamera camera, Point3D newPosition, Vector3D newDirection, Vector3D newUpDirection, double animationTime, EventHandler onCompleted = null)
        {
            var curPosition = camera.Position;
            var curDir = camera.LookDirection;
            var curUpDir = camera.UpDirection;

            camera.Position = newPosition;
            camera.LookDirection = newDirection;
            camera.UpDirection = newUpDirection;

            if (animationTime > 0)
            {
                // Captured by all three Completed handlers, so onCompleted runs once, after the
                // third animation finishes.
                var counter = 0;

                var posAnimation = new Point3DAnimation(curPosition, newPosition, new Duration(TimeSpan.FromMilliseconds(animationTime)))
                {
                    AccelerationRatio = 0.3, 
                    DecelerationRatio = 0.5, 
                    FillBehavior = FillBehavior.Stop,
                };
                posAnimation.Completed += (s, a) =>
                {
                    // Clearing the animation makes the property show its base value, which is
                    // already newPosition.
                    camera.BeginAnimation(ProjectionCamera.PositionProperty, null);
                    if (++counter >= 3)
                        onCompleted?.Invoke(camera, null);
                };
                camera.BeginAnimation(ProjectionCamera.PositionProperty, posAnimation);

                var dirAnimation = new Vector3DAnimation(curDir, newDirection, new Duration(TimeSpan.FromMilliseconds(animationTime)))
                {
                    AccelerationRatio = 0.3,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop
                };
                dirAnimation.Completed += (s, a) =>
                {
                    camera.BeginAnimation(ProjectionCamera.LookDirectionProperty, null);
                    if (++counter >= 3)
                        onCompleted?.Invoke(camera, null);
                };
                camera.BeginAnimation(ProjectionCamera.LookDirectionProperty, dirAnimation);

                var upAnimation = new Vector3DAnimation(curUpDir, newUpDirection, new Duration(TimeSpan.FromMilliseconds(animationTime)))
                {
                    AccelerationRatio = 0.3,
                    DecelerationRatio = 0.5,
                    FillBehavior = FillBehavior.Stop
                };
                upAnimation.Completed += (s, a) =>
                {
                    camera.BeginAnimation(ProjectionCamera.UpDirectionProperty, null);
                    if (++counter >= 3)
                        onCompleted?.Invoke(camera, null);
                };
                camera.BeginAnimation(ProjectionCamera.UpDirectionProperty, upAnimation);
            }
        }

        /// <summary>
        /// Modifies the mesh in place; normals go through the vector overload of Transform, so
        /// translations do not affect them.
        /// </summary>
        public static void TransformMesh(MeshGeometry3D mesh, Transform3D t)
        {
            for (var i = 0; i < mesh.Positions.Count; i++)
                mesh.Positions[i] = t.Transform(mesh.Positions[i]);

            for (var i = 0; i < mesh.Normals.Count; i++)
                mesh.Normals[i] = t.Transform(mesh.Normals[i]); // Might produce not normalized vectors
        }

        /// <summary>
        /// Builds camera axes from up and look, projects every point along the look direction onto
        /// the plane through the origin facing the camera, and measures the widest horizontal and
        /// vertical offsets. Sizes are doubled because the view is taken as centered on the origin:
        /// horizontal offsets of -1 and 3 give a horizSize of 6, not 4.
        /// </summary>
        public static void GetOrthoProjectionSize(List<Point3D> points, Vector3D cameraLook, Vector3D cameraUp, out double horizSize, out double vertSize)
        {
            var mLook = cameraLook;
            mLook.Negate();
            var cameraHoriz = Vector3D.CrossProduct(cameraUp, mLook);
            var cameraVert = Vector3D.CrossProduct(mLook, cameraHoriz);

            var plane = new Plane3D
            {
                Normal = mLook,
                Position = new Point3D(0, 0, 0)
            };
            var mappedPoints = new List<Point3D>();
            foreach (var p in points)
            {
                var pCrossPoint = plane.LineIntersection(p, p + cameraLook);
                mappedPoints.Add(pCrossPoint.Value);
            }
            horizSize = GetMaxDistanceToPlane(mappedPoints, cameraHoriz, new Point3D(0, 0, 0)) * 2;
            vertSize = GetMaxDistanceToPlane(mappedPoints, cameraVert, new Point3D(0, 0, 0)) * 2;
        }

        /// <summary>
        /// Projecting each point along the normal onto the plane gives its foot point, and the
        /// distance between the two is the perpendicular distance; this holds whatever the normal's
        /// length. Returns 0 for an empty list.
        /// </summary>
        private static double GetMaxDistanceToPlane(List<Point3D> points, Vector3D planeNormal, Point3D planePos)
        {
            var plane = new Plane3D
            {
                Normal = planeNormal,
                Position = planePos
            };
            var maxDist = 0.0;
            foreach (var p in points)
            {
                var p2 = plane.LineIntersection(p, p + planeNormal);
                var dist = (p - p2.Value).Length;
                if (dist > maxDist)
                    maxDist = dist;
            }
            return maxDist;
        }

        /// <summary>
        /// |(p - line1) x v| / |v| is the distance to the infinite line. Example: p = (0,1,0) and
        /// the line (0,0,0)-(2,0,0) give a cross product of (0,0,-2), and 2/2 = 1.
        /// </summary>
        public static double GetDistanceFromPointToLine(Point3D p, Point3D line1, Point3D line2)
        {
            var v = line2 - line1;
            return Vector3D.CrossProduct(p - line1, v).Length / v.Length;
        }

        /// <summary>
        /// Lists the bottom face (z = Z) first, going around from the minimum corner, then the top
        /// face in the same order, so vertex i + 4 lies directly above vertex i.
        /// </summary>
        public static List<Point3D> GetVertices(this Rect3D r)
        {
            return new List<Point3D>()
            {
                new Point3D(r.X, r.Y, r.Z),
                new Point3D(r.X + r.SizeX, r.Y, r.Z),
                new Point3D(r.X + r.SizeX, r.Y + r.SizeY, r.Z),
                new Point3D(r.X, r.Y + r.SizeY, r.Z),

                new Point3D(r.X, r.Y, r.Z + r.SizeZ),
                new Point3D(r.X + r.SizeX, r.Y, r.Z + r.SizeZ),
                new Point3D(r.X + r.SizeX, r.Y + r.SizeY, r.Z + r.SizeZ),
                new Point3D(r.X, r.Y + r.SizeY, r.Z + r.SizeZ)
            };
        }

        /// <summary>
        /// Public entry point: collects positions recursively into a fresh list, already mapped
        /// through the visual transforms and then the given one.
        /// </summary>
        public static List<Point3D> GetTextInsertionPoints(this Visual3D visual, Transform3D transform)
        {
            var points = new List<Point3D>();
            GetTextInsertionPoints(visual, transform, points);
            return points;
        }

        /// <summary>
        /// Applies this visual's own transform first, then the accumulated parent transform. A
        /// billboard text visual, or a text group with at least one item, contributes one point
        /// (the first item's position for a group) and stops the descent. Any other visual,
        /// including an empty group, is searched through its Visual3D children.
        /// </summary>
        private static void GetTextInsertionPoints(Visual3D visual, Transform3D transform, List<Point3D> points)
        {
            var t = Transform3DHelper.CombineTransform(visual.Transform, transform);

            Point3D? position = null;
            var textVisual = visual as BillboardTextVisual3D;
            if (textVisual != null)
                position = textVisual.Position;

            var textGroup = visual as BillboardTextGroupVisual3D;
            if (textGroup != null && textGroup.Items != null && textGroup.Items.Count > 0)
                position = textGroup.Items[0].Position;

            if (position.HasValue)
            {
                points.Add(t.Transform(position.Value));
                return;
            }

            foreach (var v in GetChildren(visual))
                GetTextInsertionPoints(v, t, points);
        }

        /// <summary>
        /// Scales the size about the box's center: X = 0, SizeX = 10 and scaleX = 2 give SizeX = 20
        /// and X = -5, so the center stays at 5.
        /// </summary>
        public static Rect3D Scale(this Rect3D rect, double scaleX, double scaleY, double scaleZ)
        {
            var res = new Rect3D
            {
                SizeX = rect.SizeX*scaleX,
                SizeY = rect.SizeY*scaleY,
                SizeZ = rect.SizeZ*scaleZ
            };
            res.X = rect.X - (res.SizeX - rect.SizeX)*0.5;
            res.Y = rect.Y - (res.SizeY - rect.SizeY)*0.5;
            res.Z = rect.Z - (res.SizeZ - rect.SizeZ)*0.5;

            return res;
        }

        /// <summary>
        /// ModelVisual3D exposes its model through Content; any other visual is read through the
        /// cached reflection handle, and the result is null if the value is not a Model3D.
        /// </summary>
        private static Model3D GetModel(Visual3D visual)
        {
            Model3D model;
            var modelVisual = visual as ModelVisual3D;
            if (modelVisual != null)
                model = modelVisual.Content;
            else
            {
                // We have to use reflection to get protected Visual3DModel property value.
                // IDK how it can be normally accessed from the derived classes. HelixToolkit.Wpf library seems to use in the same way
                model = Visual3DModelPropertyInfo.GetValue(visual, null) as Model3D;
            }
            return model;
        }

        /// <summary>
        /// Yields children lazily and skips any child that is not a Visual3D.
        /// </summary>
        private static IEnumerable<Visual3D> GetChildren(Visual3D parent)
        {
            var n = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < n; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i) as Visual3D;
                if (child != null)
                    yield return child;
            }
        }


        /// <summary>
        /// Multiplies R, G and B by darkCoef, rounds them and keeps alpha: (200,100,50) with 0.5
        /// gives (100,50,25).
        /// </summary>
        public static Color GetDarkerColor(Color c, double darkCoef)
        {
            return Color.FromArgb(c.A, (byte)(Math.Round(c.R*darkCoef)), (byte)(Math.Round(c.G*darkCoef)), (byte)(Math.Round(c.B*darkCoef)));
        }

        /// <summary>
        /// Dimensional values are formatted with the shared DimPreferences and no format provider;
        /// other values use ToString, and null gives an empty string.
        /// </summary>
        public static string ValueToString(object value, IPropertyMetadata propertyMetadata = null)
        {
            var result = "";
            IDimValue dimVal;
            if ((dimVal = value as IDimValue) != null)
                result = dimVal.ToString((IFormatProvider)null, DimPreferences);
            else if (value != null)
                result = value.ToString();
            return result;
        }

        /// <summary>
        /// Each call creates a new Random seeded from the first run of digits in a new GUID's text;
        /// the result lies from min up to, but not including, max.
        /// </summary>
        public static int GenerateRandom(int min, int max)
        {
            //  From time to time Random returns the same series of numbers, so it gives same colors for different nets.
            //  I think it's because Random algorithms produce pseudo-random numbers and it uses time as seed to produce fresh ones.
            //  Widening border of time interval seems to help 
            return new Random(Convert.ToInt32(System.Text.RegularExpressions.Regex.Match(Guid.NewGuid().ToString(), @"\d+").Value)).Next(min, max);
            
        }

        /// <summary>
        /// Creates center-aligned, left-to-right text with a normal style, the en-us culture and a
        /// solid brush in the given color; bold switches only the weight.
        /// </summary>
        public static FormattedText CreateText(string str, double size, Color color, bool bold = false, string fontName = "Arial")
        {
            var result = new FormattedText(str, new CultureInfo("en-us"), FlowDirection.LeftToRight,
                new Typeface(new FontFamily(fontName), FontStyles.Normal, bold ? FontWeights.Bold : FontWeights.Normal, default(FontStretch)), size, new SolidColorBrush(color))
            { TextAlignment = System.Windows.TextAlignment.Center };
            return result;
        }
    }
}
