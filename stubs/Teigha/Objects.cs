// Stand-in for Teigha: the objects of the drawing database (tables, records and entities).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Teigha.Geometry;
using Teigha.GraphicsInterface;

namespace Teigha.DatabaseServices
{
    public enum TextHorizontalMode { TextLeft = 0, TextCenter = 1, TextRight = 2, TextAlign = 3, TextMid = 4, TextFit = 5 }
    public enum TextVerticalMode { TextBase = 0, TextBottom = 1, TextVerticalMid = 2, TextTop = 3 }
    public enum SegmentType { Line, Arc, Coincident, Point, Empty }

    public abstract class DBObject : IDisposable
    {
        internal Database Database { get; set; }
        public ObjectId ObjectId { get; internal set; }
        internal abstract string DxfName { get; }

        /// <summary>Null where the extents are not known (texts: the stand-in measures no fonts).</summary>
        public virtual Extents3d? Bounds => null;

        /// <summary>Closes the object; it stays in its database.</summary>
        public void Dispose()
        {
        }
    }

    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal readonly List<SymbolTableRecord> Records = new List<SymbolTableRecord>();

        public ObjectId this[string name] => Records.First(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase)).ObjectId;

        public ObjectId Add(SymbolTableRecord record)
        {
            Records.Add(record);
            return Database.Add(record);
        }

        public IEnumerator GetEnumerator() => Records.Select(r => r.ObjectId).GetEnumerator();
    }

    public class BlockTable : SymbolTable
    {
        internal override string DxfName => "BLOCK_TABLE";
    }

    public class TextStyleTable : SymbolTable
    {
        internal override string DxfName => "TABLE";
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        public double TextSize { get; set; }
        public FontDescriptor Font { get; set; } = new FontDescriptor("", false, false, 0, 0);
        internal override string DxfName => "STYLE";
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        internal readonly List<ObjectId> Entities = new List<ObjectId>();
        internal Point3d Origin { get; set; }
        internal override string DxfName => "BLOCK_RECORD";

        public ObjectId AppendEntity(Entity entity)
        {
            var id = Database.Add(entity);
            entity.BlockId = ObjectId;
            Entities.Add(id);
            return id;
        }

        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            var ids = new ObjectIdCollection();
            ids.AddRange(Database.Objects.Values.OfType<BlockReference>().Where(r => r.BlockTableRecord.Equals(ObjectId)).Select(r => r.ObjectId));
            return ids;
        }

        public override Extents3d? Bounds => Extents3d.Of(Entities.Select(e => e.GetObject(OpenMode.ForRead)?.Bounds)
            .Where(b => b.HasValue).SelectMany(b => new[] { b.Value.MinPoint, b.Value.MaxPoint }).ToArray());

        public IEnumerator GetEnumerator() => Entities.ToList().GetEnumerator();
    }

    public abstract class Entity : DBObject
    {
        public bool Visible { get; set; } = true;
        public ObjectId BlockId { get; internal set; }
        public Colors.Color Color { get; set; } = Colors.Color.FromColor(System.Drawing.Color.Black);
        internal string Layer { get; set; } = "0";
    }

    public class Line : Entity
    {
        public Line()
        {
        }

        public Line(Point3d start, Point3d end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public double Thickness { get; set; }
        internal override string DxfName => "LINE";
        public override Extents3d? Bounds => Extents3d.Of(StartPoint, EndPoint);
    }

    public class Circle : Entity
    {
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        internal override string DxfName => "CIRCLE";
        public override Extents3d? Bounds => Extents3d.Of(new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z), new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z));
    }

    /// <summary>Counter-clockwise from StartAngle to EndAngle (radians).</summary>
    public class Arc : Entity
    {
        public Arc()
        {
        }

        public Arc(Point3d center, double radius, double startAngle, double endAngle)
        {
            Center = center;
            Radius = radius;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }

        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        public double Thickness { get; set; }
        public Point3d StartPoint => new CircularArc3d(Center, Radius, StartAngle, EndAngle).StartPoint;
        public Point3d EndPoint => new CircularArc3d(Center, Radius, StartAngle, EndAngle).EndPoint;
        internal override string DxfName => "ARC";
        public override Extents3d? Bounds => Extents3d.Of(new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z), new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z));
    }

    public class Ellipse : Entity
    {
        public Ellipse()
        {
        }

        public Ellipse(Point3d center, Vector3d unitNormal, Vector3d majorAxis, double radiusRatio, double startAngle, double endAngle)
        {
            Center = center;
            Normal = unitNormal;
            MajorAxis = majorAxis;
            RadiusRatio = radiusRatio;
            StartParam = startAngle;
            EndParam = endAngle;
        }

        internal Point3d Center { get; set; }
        internal Vector3d Normal { get; set; }
        internal Vector3d MajorAxis { get; set; }
        internal double RadiusRatio { get; set; }
        internal double StartParam { get; set; }
        internal double EndParam { get; set; }
        internal override string DxfName => "ELLIPSE";
    }

    public class Solid : Entity
    {
        public Solid()
        {
        }

        public Solid(Point3d p0, Point3d p1, Point3d p2, Point3d p3)
        {
            Corners = new[] { p0, p1, p2, p3 };
        }

        internal Point3d[] Corners { get; set; } = new Point3d[4];
        internal override string DxfName => "SOLID";
        public override Extents3d? Bounds => Extents3d.Of(Corners);
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public string TextString { get; set; } = "";
        public double Height { get; set; }
        public double Rotation { get; set; }
        public ObjectId TextStyleId { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        internal override string DxfName => "TEXT";
    }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Contents { get; set; } = "";
        public double TextHeight { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public ObjectId TextStyleId { get; set; }
        internal override string DxfName => "MTEXT";
    }

    /// <summary>A polyline of vertices; a non-zero bulge makes the segment after a vertex an arc.</summary>
    public class Polyline : Entity
    {
        internal readonly List<(Point3d Point, double Bulge)> Vertices = new List<(Point3d, double)>();

        public bool Closed { get; set; }
        public int NumberOfVertices => Vertices.Count;
        internal override string DxfName => "LWPOLYLINE";
        public override Extents3d? Bounds => Extents3d.Of(Vertices.Select(v => v.Point).ToArray());

        public Point3d GetPoint3dAt(int index) => Vertices[index].Point;

        public SegmentType GetSegmentType(int index)
        {
            if (index == Vertices.Count - 1 && !Closed)
                return SegmentType.Empty;
            var (a, b) = (Vertices[index].Point, Vertices[(index + 1) % Vertices.Count].Point);
            if (a.X == b.X && a.Y == b.Y)
                return SegmentType.Coincident;
            return Vertices[index].Bulge != 0 ? SegmentType.Arc : SegmentType.Line;
        }

        /// <summary>
        /// The bulge is the tangent of a quarter of the included angle; a negative one turns
        /// clockwise, which is the counter-clockwise arc from the far vertex back to this one.
        /// </summary>
        public CircularArc3d GetArcSegmentAt(int index)
        {
            var bulge = Vertices[index].Bulge;
            Point3d a = Vertices[index].Point, b = Vertices[(index + 1) % Vertices.Count].Point;
            if (bulge < 0)
                (a, b) = (b, a);
            var sweep = 4 * Math.Atan(Math.Abs(bulge));
            double dx = b.X - a.X, dy = b.Y - a.Y, chord = Math.Sqrt(dx * dx + dy * dy);
            var radius = chord / (2 * Math.Sin(sweep / 2));
            // The centre lies on the chord's normal, to the left of a -> b, at the apothem.
            var apothem = radius * Math.Cos(sweep / 2);
            var center = new Point3d((a.X + b.X) / 2 - dy / chord * apothem, (a.Y + b.Y) / 2 + dx / chord * apothem, a.Z);
            var start = Math.Atan2(a.Y - center.Y, a.X - center.X);
            if (start < 0)
                start += 2 * Math.PI;
            var end = (start + sweep) % (2 * Math.PI);
            return new CircularArc3d(center, radius, start, end);
        }
    }

    public class BlockReference : Entity
    {
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        internal override string DxfName => "INSERT";
    }
}
