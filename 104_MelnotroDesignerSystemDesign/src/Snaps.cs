using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Math.QuadTree;
using Melnotro.Designer.SystemDesign.Implementation.Math.QuadTree;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;

namespace Melnotro.Designer.SystemDesign.Implementation.Math.QuadTree
{
    /// <summary>A node of a region quad tree: keeps the items that do not fit one quadrant and splits after <see cref="MaxItems"/>.</summary>
    public class QuadTreeNode<T> where T : IHasBounds
    {
        private const int MaxItems = 8;
        private const int MaxDepth = 12;

        private readonly List<T> items = new List<T>();
        private readonly int depth;
        private QuadTreeNode<T>[] nodes;

        public QuadTreeNode(Rect bounds)
            : this(bounds, 0)
        {
        }

        private QuadTreeNode(Rect bounds, int depth)
        {
            Bounds = bounds;
            this.depth = depth;
        }

        public Rect Bounds { get; }

        public IReadOnlyList<T> Items => items;

        public int Count => items.Count + (nodes?.Sum(n => n.Count) ?? 0);

        /// <summary>The items kept in this node itself.</summary>
        public List<T> Contents => items.ToList();

        /// <summary>The items of this node and of all nodes below it.</summary>
        public List<T> SubTreeContents
        {
            get
            {
                var result = new List<T>(items);
                if (nodes != null)
                    foreach (var node in nodes)
                        result.AddRange(node.SubTreeContents);
                return result;
            }
        }

        public void Insert(T item)
        {
            if (nodes != null)
            {
                var node = nodes.FirstOrDefault(n => n.Bounds.Contains(item.Bounds));
                if (node != null)
                {
                    node.Insert(item);
                    return;
                }
            }

            items.Add(item);
            if (nodes == null && items.Count > MaxItems && depth < MaxDepth)
                Split();
        }

        public List<T> Query(Rect area)
        {
            var result = new List<T>();
            Query(area, result);
            return result;
        }

        public void ForEach(QuadTree<T>.QTAction action)
        {
            action(this);
            if (nodes != null)
                foreach (var node in nodes)
                    node.ForEach(action);
        }

        private void Query(Rect area, List<T> result)
        {
            if (!area.IntersectsWith(Bounds) && !items.Any())
                return;
            result.AddRange(items.Where(i => i.Bounds.IntersectsWith(area)));
            if (nodes != null)
                foreach (var node in nodes.Where(n => n.Bounds.IntersectsWith(area)))
                    node.Query(area, result);
        }

        private void Split()
        {
            double w = Bounds.Width / 2, h = Bounds.Height / 2;
            nodes = new[]
            {
                new QuadTreeNode<T>(new Rect(Bounds.Left, Bounds.Top, w, h), depth + 1),
                new QuadTreeNode<T>(new Rect(Bounds.Left + w, Bounds.Top, w, h), depth + 1),
                new QuadTreeNode<T>(new Rect(Bounds.Left, Bounds.Top + h, w, h), depth + 1),
                new QuadTreeNode<T>(new Rect(Bounds.Left + w, Bounds.Top + h, w, h), depth + 1),
            };
            var old = items.ToArray();
            items.Clear();
            foreach (var item in old)
                Insert(item);
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps
{
    /// <summary>The three points and centre of an arc snap.</summary>
    public class DrawingSnapPrimitiveArc
    {
        public Point Center { get; set; }
        public Point StartPoint { get; set; }
        public Point MiddlePoint { get; set; }
        public Point EndPoint { get; set; }
        public double Radius { get; set; }
    }

    /// <summary>A place another item can snap to: a point, line, rectangle (Points) or arc.</summary>
    public class DrawingSnapPrimitive : ICloneable, IHasBounds
    {
        public string Id { get; set; }
        public DrawingSnapType SnapType { get; set; }
        public DrawingSnapDesignation SnapDesignation { get; set; }
        public Point[] Points { get; set; } = new Point[0];
        public DrawingSnapPrimitiveArc Arc { get; set; }

        /// <summary>The box of the points, or of the arc's circle.</summary>
        public Rect Bounds
        {
            get
            {
                if (SnapType == DrawingSnapType.Arc && Arc != null)
                    return new Rect(Arc.Center.X - Arc.Radius, Arc.Center.Y - Arc.Radius, 2 * Arc.Radius, 2 * Arc.Radius);
                if (Points == null || Points.Length == 0)
                    return Rect.Empty;
                var rect = new Rect(Points[0], Points[0]);
                foreach (var point in Points.Skip(1))
                    rect.Union(point);
                return rect;
            }
        }

        public object Clone()
        {
            var clone = (DrawingSnapPrimitive)MemberwiseClone();
            clone.Points = (Point[])Points?.Clone();
            if (Arc != null)
                clone.Arc = new DrawingSnapPrimitiveArc { Center = Arc.Center, StartPoint = Arc.StartPoint, MiddlePoint = Arc.MiddlePoint, EndPoint = Arc.EndPoint, Radius = Arc.Radius };
            return clone;
        }

        public override string ToString() => Id;
    }

    /// <summary>The snaps an item offers.</summary>
    public class DrawingItemSnapTargets
    {
        public DrawingItemSnapTargets(IEnumerable<DrawingSnapPrimitive> snaps)
        {
            Snaps = (snaps ?? Enumerable.Empty<DrawingSnapPrimitive>()).ToArray();
        }

        public DrawingSnapPrimitive[] Snaps { get; }
    }

    /// <summary>Snaps shared by every instance of a group, kept in a tree in the group's own space.</summary>
    public class DrawingSnapGroup
    {
        public DrawingSnapGroup(IEnumerable<DrawingSnapPrimitive> snaps)
        {
            var list = snaps.ToList();
            var bounds = list.Select(s => s.Bounds).Where(b => !b.IsEmpty).DefaultIfEmpty(new Rect(0, 0, 1, 1)).Aggregate(Rect.Union);
            bounds.Inflate(1, 1);
            SnapsPartitioningTree = new QuadTree<DrawingSnapPrimitive>(bounds);
            foreach (var snap in list)
                SnapsPartitioningTree.Insert(snap);
        }

        public QuadTree<DrawingSnapPrimitive> SnapsPartitioningTree { get; }
    }

    /// <summary>One placement of a snap group: flipped, rotated (degrees) and moved.</summary>
    public class DrawingSnapGroupInstance : IHasBounds
    {
        public string Id { get; set; }
        public DrawingSnapGroup Group { get; set; }
        public bool FlipViewDirection { get; set; }
        public double Rotation { get; set; }
        public Vector Translation { get; set; }
        public Rect Bounds { get; set; }
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps
{
    /// <summary>Finds the closest snap to a point and builds the snaps of group instances.</summary>
    public interface IDrawingSnappingService
    {
        DrawingSnapPrimitive InstantiateSnap(DrawingSnapGroupInstance groupInstance, DrawingSnapPrimitive snap, Dictionary<DrawingSnapGroupInstance, GeneralTransform> groupTransformCache = null);
        DrawingSnapPrimitive TransformSnap(DrawingSnapPrimitive snap, Func<Point, Point> transformFunction);
        DrawingSnapPrimitive GetClosestSnapForPartitioningTreeMode(QuadTree<DrawingSnapGroupInstance> tree, Point contentPoint, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance);
        DrawingSnapPrimitive GetClosestSnapForSimpleMode(IEnumerable<DrawingSnapPrimitive> snaps, Point contentPoint, double snapDistance, Func<DrawingSnapPrimitive, bool> snapFilter, out double actualDistance);
        string GetGroupInstanceIdBySnapId(string snapId);
    }
}
