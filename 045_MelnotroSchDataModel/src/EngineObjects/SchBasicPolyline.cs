/*
 * Polyline object whose vertices are numbered from 1. X1/Y1/X2/Y2 read and write only the first
 * two vertices, so IsHorizontal and IsVertical judge only the first segment. Segment hit tests and
 * the second selected vertex index use the same numbering, where segment i joins vertex i and
 * vertex i+1.
 */
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Parameters;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Generics;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using Melnotro.Sch.DataModel.SCHModel.DataModel.StringManager;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchBasicPolyline : SchPolygon, ISch_BasicPolyline, IBasicPolyline
    {
        public SchBasicPolyline(SchDataPolygon dataObject) : base(dataObject) { }

        /// <summary>
        /// Takes the polyline data type, and Init must run before the object is used.
        /// </summary>
        public static SchBasicPolyline Create(SchDataPolyline dataObject)
        {
            var result = new SchBasicPolyline(dataObject);
            result.Init();
            return result;
        }

        /// <summary>
        /// Each setter reads the whole vertex, changes one coordinate and writes the vertex back.
        /// </summary>
        public int X1
        {
            get => GetState_Vertex(1).X;
            set
            {
                var loc = GetState_Vertex(1);
                loc.X = value;
                SetState_Vertex(1, loc);
            }
        }
        public int Y1
        {
            get => GetState_Vertex(1).Y;
            set
            {
                var loc = GetState_Vertex(1);
                loc.Y = value;
                SetState_Vertex(1, loc);
            }
        }
        public int X2
        {
            get => GetState_Vertex(2).X;
            set
            {
                var loc = GetState_Vertex(2);
                loc.X = value;
                SetState_Vertex(2, loc);
            }
        }
        public int Y2
        {
            get => GetState_Vertex(2).Y;
            set
            {
                var loc = GetState_Vertex(2);
                loc.Y = value;
                SetState_Vertex(2, loc);
            }
        }

        public virtual bool IsSuitableForOptimization() => true;

        /// <summary>
        /// Returns the vertex that ends the selected segment, or 0 when no valid segment is
        /// selected. For example, with 4 vertices and vertex 2 selected with its segment, the
        /// result is 3, while a selected vertex 4 gives 0.
        /// </summary>
        public override int GetState_SelectedVertexIndex2()
            => GetState_SelectedVertexIndex() <= 0
               || GetState_SelectedVertexIndex() >= GetState_VerticesCount()
               || !GetState_SegmentIsSelected()
                   ? 0
                   : GetState_SelectedVertexIndex() + 1;

        public bool IsHorizontal() => Y1 == Y2;
        public bool IsVertical() => X1 == X2;

        /// <summary>
        /// Returns the 1-based index of the first segment within tolerance of the hit point, or 0
        /// if none is. The hit width comes from the line-width table indexed by the current line
        /// width.
        /// </summary>
        public override int GetState_HitSegment(TLocation hitLocation, int tolerance)
        {
            int verticesCount = GetState_VerticesCount();
            for (int i = 1; i < verticesCount; i++)
            {
                if (hitLocation.HitLineSegment(GetState_Vertex(i), GetState_Vertex(i + 1),
                        Consts.LineWidthArrayC[GetState_LineWidth()], tolerance))
                {
                    return i;
                }
            }

            return 0;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eBasicPolyline;
    }
}
