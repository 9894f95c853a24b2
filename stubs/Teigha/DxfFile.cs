// Stand-in for Teigha: reads and writes the database as ASCII DXF (group code / value pairs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Teigha.Geometry;
using Teigha.GraphicsInterface;

namespace Teigha.DatabaseServices
{
    internal class DxfFile
    {
        private static readonly System.Drawing.Color[] IndexColors =
        {
            System.Drawing.Color.Black, System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Lime,
            System.Drawing.Color.Cyan, System.Drawing.Color.Blue, System.Drawing.Color.Magenta, System.Drawing.Color.Black
        };

        private readonly Database db;

        public DxfFile(Database db)
        {
            this.db = db;
        }

        private class Record
        {
            public string Type;
            public readonly List<(int Code, string Value)> Codes = new List<(int, string)>();

            public string S(int code, string fallback = null) => Codes.Where(c => c.Code == code).Select(c => c.Value).DefaultIfEmpty(fallback).First();
            public double D(int code, double fallback = 0) => double.Parse(S(code, fallback.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
            public int I(int code, int fallback = 0) => (int)D(code, fallback);
            public Point3d P(int code) => new Point3d(D(code), D(code + 10), D(code + 20));
        }

        public void Read(TextReader reader)
        {
            var records = new List<Record>();
            string codeLine;
            while ((codeLine = reader.ReadLine()) != null)
            {
                var value = reader.ReadLine() ?? throw new InvalidDataException("DXF ends inside a group.");
                var code = int.Parse(codeLine.Trim(), CultureInfo.InvariantCulture);
                if (code == 0)
                    records.Add(new Record { Type = value.Trim() });
                else if (records.Count == 0)
                    throw new InvalidDataException("DXF does not start with a group of code 0.");
                else
                    records.Last().Codes.Add((code, value.TrimEnd()));
            }
            if (!records.Any(r => r.Type == "EOF"))
                throw new InvalidDataException("DXF has no EOF.");

            var layerColors = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            var inserts = new List<(BlockReference, string)>();
            var texts = new List<(Entity, string)>();
            var modelSpace = (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForWrite);
            string section = null;
            BlockTableRecord block = null;
            Polyline polyline = null;
            foreach (var r in records)
            {
                var owner = section == "BLOCKS" ? block : modelSpace;
                Entity entity = null;
                switch (r.Type)
                {
                    case "EOF":
                        break;
                    case "SECTION":
                        section = r.S(2);
                        var units = r.Codes.FindIndex(c => c.Code == 9 && c.Value == "$INSUNITS");
                        if (section == "HEADER" && units >= 0 && units + 1 < r.Codes.Count)
                            db.Insunits = (UnitsValue)int.Parse(r.Codes[units + 1].Value.Trim(), CultureInfo.InvariantCulture);
                        break;
                    case "ENDSEC":
                        section = null;
                        break;
                    case "LAYER":
                        layerColors[r.S(2, "0")] = Math.Abs(r.I(62, 7));
                        break;
                    case "STYLE":
                        if (section == "TABLES" && !db.Styles.Records.Any(s => string.Equals(s.Name, r.S(2), StringComparison.OrdinalIgnoreCase)))
                            db.Styles.Add(new TextStyleTableRecord { Name = r.S(2), TextSize = r.D(40), Font = new FontDescriptor(r.S(3, ""), false, false, 0, 0) });
                        break;
                    case "BLOCK":
                        var name = r.S(2);
                        block = db.Blocks.Records.OfType<BlockTableRecord>().FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
                        if (block == null)
                            db.Blocks.Add(block = new BlockTableRecord { Name = name });
                        block.Origin = r.P(10);
                        break;
                    case "ENDBLK":
                        block = null;
                        break;
                    case "LINE":
                        entity = new Line(r.P(10), r.P(11)) { Thickness = r.D(39) };
                        break;
                    case "CIRCLE":
                        entity = new Circle { Center = r.P(10), Radius = r.D(40) };
                        break;
                    case "ARC":
                        entity = new Arc(r.P(10), r.D(40), r.D(50) * Math.PI / 180, r.D(51) * Math.PI / 180) { Thickness = r.D(39) };
                        break;
                    case "ELLIPSE":
                        entity = new Ellipse(r.P(10), new Vector3d(r.D(210), r.D(220), r.D(230, 1)),
                            new Vector3d(r.D(11), r.D(21), r.D(31)), r.D(40), r.D(41), r.D(42, 2 * Math.PI));
                        break;
                    case "SOLID":
                        entity = new Solid(r.P(10), r.P(11), r.P(12), r.P(13));
                        break;
                    case "TEXT":
                        var text = new DBText
                        {
                            Position = r.P(10), Height = r.D(40), TextString = r.S(1, ""), Rotation = r.D(50) * Math.PI / 180,
                            HorizontalMode = (TextHorizontalMode)r.I(72), VerticalMode = (TextVerticalMode)r.I(73)
                        };
                        texts.Add((text, r.S(7, "Standard")));
                        entity = text;
                        break;
                    case "MTEXT":
                        var mtext = new MText
                        {
                            Location = r.P(10), TextHeight = r.D(40), Width = r.D(41), Height = r.D(43),
                            Contents = string.Concat(r.Codes.Where(c => c.Code == 3).Select(c => c.Value)) + r.S(1, "")
                        };
                        texts.Add((mtext, r.S(7, "Standard")));
                        entity = mtext;
                        break;
                    case "LWPOLYLINE":
                        var lw = new Polyline { Closed = (r.I(70) & 1) != 0 };
                        double x = 0;
                        foreach (var (code, value) in r.Codes)
                        {
                            var v = code == 10 || code == 20 || code == 42 ? double.Parse(value, CultureInfo.InvariantCulture) : 0;
                            if (code == 10)
                                x = v;
                            else if (code == 20)
                                lw.Vertices.Add((new Point3d(x, v, r.D(38)), 0));
                            else if (code == 42 && lw.Vertices.Count > 0)
                                lw.Vertices[lw.Vertices.Count - 1] = (lw.Vertices.Last().Point, v);
                        }
                        entity = lw;
                        break;
                    case "POLYLINE":
                        entity = polyline = new Polyline { Closed = (r.I(70) & 1) != 0 };
                        break;
                    case "VERTEX":
                        polyline?.Vertices.Add((r.P(10), r.D(42)));
                        break;
                    case "SEQEND":
                        polyline = null;
                        break;
                    case "INSERT":
                        var insert = new BlockReference { Position = r.P(10) };
                        inserts.Add((insert, r.S(2)));
                        entity = insert;
                        break;
                }
                if (entity == null || owner == null || (section != "ENTITIES" && section != "BLOCKS"))
                    continue;
                entity.Layer = r.S(8, "0");
                entity.Visible = r.I(60) == 0;
                var rgb = r.S(420);
                var index = r.I(62, 256);
                if (index == 256)
                    index = layerColors.TryGetValue(entity.Layer, out var layerIndex) ? layerIndex : 7;
                entity.Color = Colors.Color.FromColor(rgb != null
                    ? System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(int.Parse(rgb, CultureInfo.InvariantCulture)))
                    : index > 0 && index < IndexColors.Length ? IndexColors[index] : System.Drawing.Color.Black);
                owner.AppendEntity(entity);
            }
            foreach (var (insert, name) in inserts)
                insert.BlockTableRecord = db.Blocks[name];
            foreach (var (entity, style) in texts)
            {
                var id = db.Styles.Records.Where(s => string.Equals(s.Name, style, StringComparison.OrdinalIgnoreCase)).Select(s => s.ObjectId).FirstOrDefault();
                if (entity is DBText t)
                    t.TextStyleId = id;
                else
                    ((MText)entity).TextStyleId = id;
            }
        }

        public void Write(TextWriter writer, int precision)
        {
            var format = "G" + precision;
            void G(int code, object value) => writer.Write("{0,3}\r\n{1}\r\n", code,
                value is double d ? d.ToString(format, CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
            void P(int code, Point3d p)
            {
                G(code, p.X);
                G(code + 10, p.Y);
                G(code + 20, p.Z);
            }
            double Degrees(double radians) => ((radians * 180 / Math.PI) % 360 + 360) % 360;

            G(0, "SECTION"); G(2, "HEADER"); G(9, "$INSUNITS"); G(70, (int)db.Insunits); G(0, "ENDSEC");
            G(0, "SECTION"); G(2, "TABLES"); G(0, "TABLE"); G(2, "STYLE"); G(70, db.Styles.Records.Count);
            foreach (TextStyleTableRecord s in db.Styles.Records)
            {
                G(0, "STYLE"); G(2, s.Name); G(70, 0); G(40, s.TextSize); G(41, 1.0); G(50, 0.0); G(71, 0); G(42, s.TextSize); G(3, s.Font.TypeFace); G(4, "");
            }
            G(0, "ENDTAB"); G(0, "ENDSEC");

            void Entities(BlockTableRecord record)
            {
                foreach (var e in record.Entities.Select(id => id.GetObject(OpenMode.ForRead)).OfType<Entity>())
                {
                    G(0, e.DxfName); G(8, e.Layer);
                    if (!e.Visible)
                        G(60, 1);
                    G(420, e.Color.ColorValue.ToArgb() & 0xFFFFFF);
                    switch (e)
                    {
                        case Line l: P(10, l.StartPoint); P(11, l.EndPoint); G(39, l.Thickness); break;
                        case Circle c: P(10, c.Center); G(40, c.Radius); break;
                        case Arc a: G(39, a.Thickness); P(10, a.Center); G(40, a.Radius); G(50, Degrees(a.StartAngle)); G(51, Degrees(a.EndAngle)); break;
                        case Ellipse el:
                            P(10, el.Center); P(11, new Point3d(el.MajorAxis.X, el.MajorAxis.Y, el.MajorAxis.Z));
                            P(210, new Point3d(el.Normal.X, el.Normal.Y, el.Normal.Z)); G(40, el.RadiusRatio); G(41, el.StartParam); G(42, el.EndParam);
                            break;
                        case Solid so: P(10, so.Corners[0]); P(11, so.Corners[1]); P(12, so.Corners[2]); P(13, so.Corners[3]); break;
                        case DBText t:
                            P(10, t.Position); G(40, t.Height); G(1, t.TextString); G(50, Degrees(t.Rotation));
                            G(7, (t.TextStyleId.GetObject(OpenMode.ForRead) as SymbolTableRecord)?.Name ?? "Standard");
                            G(72, (int)t.HorizontalMode); G(73, (int)t.VerticalMode);
                            break;
                        case MText m:
                            P(10, m.Location); G(40, m.TextHeight); G(41, m.Width); G(43, m.Height); G(1, m.Contents);
                            G(7, (m.TextStyleId.GetObject(OpenMode.ForRead) as SymbolTableRecord)?.Name ?? "Standard");
                            break;
                        case Polyline pl:
                            G(90, pl.Vertices.Count); G(70, pl.Closed ? 1 : 0);
                            foreach (var (point, bulge) in pl.Vertices)
                            {
                                G(10, point.X); G(20, point.Y);
                                if (bulge != 0)
                                    G(42, bulge);
                            }
                            break;
                        case BlockReference br:
                            G(2, (br.BlockTableRecord.GetObject(OpenMode.ForRead) as SymbolTableRecord)?.Name ?? ""); P(10, br.Position);
                            break;
                    }
                }
            }

            var modelSpace = (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead);
            G(0, "SECTION"); G(2, "BLOCKS");
            foreach (var b in db.Blocks.Records.OfType<BlockTableRecord>().Where(b => b != modelSpace))
            {
                G(0, "BLOCK"); G(2, b.Name); G(70, 0); P(10, b.Origin); G(3, b.Name);
                Entities(b);
                G(0, "ENDBLK");
            }
            G(0, "ENDSEC");
            G(0, "SECTION"); G(2, "ENTITIES");
            Entities(modelSpace);
            G(0, "ENDSEC");
            G(0, "EOF");
        }
    }
}
