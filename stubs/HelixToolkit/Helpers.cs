// Stand-in for HelixToolkit.Wpf: geometry helpers (planes, bounds, names of models).
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    public class Plane3D
    {
        public Vector3D Normal { get; set; }
        public Point3D Position { get; set; }

        /// <summary>Where the line through la0 and la1 meets the plane; null when they are parallel.</summary>
        public Point3D? LineIntersection(Point3D la0, Point3D la1)
        {
            var direction = la1 - la0;
            var denominator = Vector3D.DotProduct(Normal, direction);
            if (Math.Abs(denominator) < double.Epsilon)
                return null;
            var t = Vector3D.DotProduct(Normal, Position - la0) / denominator;
            return la0 + t * direction;
        }
    }

    public static class Visual3DHelper
    {
        /// <summary>The bounds of the visual's models and of its children's, under the given transform.</summary>
        public static Rect3D FindBounds(Visual3D visual, Transform3D transform)
        {
            var bounds = Rect3D.Empty;
            var t = Transform3DHelper.CombineTransform(visual.Transform, transform);
            if (visual is ModelVisual3D modelVisual)
            {
                if (modelVisual.Content != null)
                    bounds.Union(t.TransformBounds(modelVisual.Content.Bounds));
                foreach (var child in modelVisual.Children)
                    bounds.Union(FindBounds(child, t));
            }
            return bounds;
        }
    }

    public static class AttachedProperties
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.RegisterAttached("Name", typeof(string), typeof(AttachedProperties));

        public static void SetName(DependencyObject element, string value) => element.SetValue(NameProperty, value);
    }
}
