/*
 * Wraps a SchDataPolyline as the engine-side polyline, adding start and end line shapes and a
 * line-shape size on top of the base polyline. State getters and setters, parameter parsing and
 * hashing all read or write those three values on the data object. Instances come from Create,
 * which builds the object and then calls Init. The bounding rectangle combines every vertex with
 * the rotated outline of each end shape, then widens by the line width. Reversing vertices swaps
 * the two shapes, and interactive editing is handed to the data model's helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Basic;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using TSize = Rt_Schematic.TSize;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchPolyline : SchBasicPolyline, ISch_Polyline
    {
        public SchDataPolyline DataObject
        {
            // The `as` cast yields null when the underlying data object is not a SchDataPolyline.
            get { return GetDataObject() as SchDataPolyline; }
        }

        /// <summary>
        /// The constructor is private, so outside code gets instances only through here, and Init
        /// always runs right after construction.
        /// </summary>
        public static SchPolyline Create(SchDataPolyline dataObject)
        {
            var engineObject = new SchPolyline(dataObject);
            engineObject.Init();
            return engineObject;
        }

        private SchPolyline(SchDataPolyline dataObject) : base(dataObject)
        {
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eSch_Polyline;

        protected override bool SetFromParameters(Dictionary<string, string> parameters)
        {
            // The non-short-circuit `|` makes every Process call run even after an earlier one
            // returns true; the result is true when any of the four calls returns true.
            return base.SetFromParameters(parameters)
                   | parameters.Process("StartLineShape", (int v) => DataObject.SetStartLineShape((TLineShape)v))
                   | parameters.Process("EndLineShape", (int v) => DataObject.SetEndLineShape((TLineShape)v))
                   | parameters.Process("LineShapeSize", (int v) => DataObject.SetLineShapeSize((TSize)v));
        }
        
        public TLineShape GetState_StartLineShape()
        {
            return DataObject.GetStartLineShape();
        }

        public void SetState_StartLineShape(TLineShape value)
        {
            DataObject.SetStartLineShape(value);
        }

        public TLineShape GetState_EndLineShape()
        {
            return DataObject.GetEndLineShape();
        }

        public void SetState_EndLineShape(TLineShape value)
        {
            DataObject.SetEndLineShape(value);
        }

        public TSize GetState_LineShapeSize()
        {
            return DataObject.GetLineShapeSize();
        }

        public void SetState_LineShapeSize(TSize value)
        {
            DataObject.SetLineShapeSize(value);
        }

        public override bool Import_FromUser()
        {
            // Interactive editing is delegated to the shared helper on the SchDataModel singleton,
            // passing this object.
            return SchDataModel.Instance.Helper.Polyline_Import_FromUser(this);
        }

        public override bool Import_FromUser_Vertex(int vertexIndex)
        {
            return SchDataModel.Instance.Helper.Polyline_Import_FromUser_Vertex(this, vertexIndex);
        }

        public override bool Import_FromUser_VertexReadOnly()
        {
            return SchDataModel.Instance.Helper.Polyline_Import_FromUser_VertexReadOnly(this);
        }
        
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            // Vertices are numbered from 1, and each one widens this starting rectangle through
            // Min/Max in AddLocationToBounds.
            TCoordRect result = RtSchematicExt.DefaultMaxMinRect;
            int vertexCount = GetState_VerticesCount();
            for (int index = 1; index <= vertexCount; index++)
                AddLocationToBounds(ref result, GetState_Vertex(index));

            // End shapes need a direction taken from two vertices, so with zero or one vertex only
            // the vertex points count and no inflation is applied.
            if (vertexCount > 1)
            {
                // Process line shapes
                var size = GetState_LineWidth();
                int sizeValue = Consts.LineWidthArrayC[size];
                // A small line width uses the medium width as the shape base, then the shape-size
                // coefficient scales it; arrows use twice that, so with a base of L the arrow
                // extent is 2L.
                int lineBase = (size == TSize.eSmall) ? Consts.LineWidthArrayC[TSize.eMedium] : sizeValue;
                lineBase *= Consts.CLineShapeSizeCoefs[GetState_LineShapeSize()];
                int arrowBase = 2 * lineBase;
                
                // Start line shape
                var location = GetState_Vertex(1);
                // The angle runs from vertex 2 to vertex 1, the reverse of the end's order, so
                // each shape is oriented along the direction leading out of its end of the line.
                var angleFirst = GeometryUtils.GetAngleFromLocations(GetState_Vertex(2), location);
                AddLineShapeToBounds(ref result, GetState_StartLineShape(), location, angleFirst, arrowBase, lineBase);
                
                // End line shape
                location = GetState_Vertex(vertexCount);
                var prevLocation = GetState_Vertex(vertexCount - 1);
                var originalLocation = location;
                // A repeated last vertex gives no direction, so the angle is taken from the
                // previous pair instead; with only two vertices there is no earlier pair, so the
                // last pair is kept.
                if (vertexCount > 2 && GeometryUtils.LocationsEqual(prevLocation, location))
                {
                    prevLocation = GetState_Vertex(vertexCount - 2);
                    location = GetState_Vertex(vertexCount - 1);
                }
                var angleLast = GeometryUtils.GetAngleFromLocations(prevLocation, location);
                // The shape is still placed at the real last vertex, even when the angle came from
                // the earlier pair.
                AddLineShapeToBounds(ref result, GetState_EndLineShape(), originalLocation, angleLast, arrowBase, lineBase);

                // Widens every side by the full line width so the stroke itself fits inside the
                // bounds.
                result = GeometryUtils.InflateRect(result, sizeValue, sizeValue);
            }

            return result;
        }

        private void AddLineShapeToBounds(ref TCoordRect bounds, TLineShape lineShape, TLocation location, double angle, int arrowBase, int lineBase)
        {
            // Rotates an offset given in the shape's own frame by the end angle, then moves it
            // onto the vertex.
            TLocation GetRotatedLocation(int deltaX, int deltaY)
            {
                var result = new TLocation { X = deltaX, Y = deltaY };
                result = GeometryUtils.RotatePoint(result, angle);
                result.X += location.X;
                result.Y += location.Y;
                return result;
            }
            
            switch (lineShape)
            {
                case TLineShape.eArrow:
                case TLineShape.ePositiveDevice:
                    // Only the two barb points are added; the tip sits on the vertex, which is
                    // already in the bounds. Integer division truncates, so an arrowBase of 10
                    // gives a half-spread of 6.
                    AddLocationToBounds(ref bounds, GetRotatedLocation(-2 * arrowBase, 2 * arrowBase / 3));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(-2 * arrowBase, -2 * arrowBase / 3));
                    break;
                case TLineShape.eTail_Arrow:
                case TLineShape.eTail_ArrowFill:
                    // Corners of a box reaching arrowBase along the axis and arrowBase/2 to each
                    // side.
                    AddLocationToBounds(ref bounds, GetRotatedLocation(arrowBase, arrowBase / 2));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(arrowBase, -arrowBase / 2));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(0, arrowBase / 2));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(0, -arrowBase / 2));
                    break;
                case TLineShape.eDot:
                case TLineShape.eDotFill:
                    // Corners of a square of side 2 × lineBase centred on the vertex; the fifth
                    // point repeats the first and leaves the bounds unchanged.
                    AddLocationToBounds(ref bounds, GetRotatedLocation(lineBase, lineBase));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(-lineBase, lineBase));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(-lineBase, -lineBase));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(lineBase, -lineBase));
                    AddLocationToBounds(ref bounds, GetRotatedLocation(lineBase, lineBase));
                    break;
            }
        }

        private void AddLocationToBounds(ref TCoordRect bounds, TLocation location)
        {
            bounds.Left = Math.Min(bounds.Left, location.X);
            bounds.Right = Math.Max(bounds.Right, location.X);
            // Bottom takes the smallest Y and Top the largest, so Y grows upward in this
            // rectangle.
            bounds.Bottom = Math.Min(bounds.Bottom, location.Y);
            bounds.Top = Math.Max(bounds.Top, location.Y);
        }
        
        public override void ReverseVertices()
        {
            // After the vertex order flips, swapping the shapes keeps each one on the same
            // physical end of the line.
            base.ReverseVertices();
            
            TLineShape c = DataObject.GetStartLineShape();
            DataObject.SetStartLineShape(DataObject.GetEndLineShape());
            DataObject.SetEndLineShape(c);
        }

        /// <summary>
        /// Only a polyline with no shape at either end qualifies.
        /// </summary>
        public override bool IsSuitableForOptimization() => GetState_StartLineShape() == TLineShape.eNoLineShape && GetState_EndLineShape() == TLineShape.eNoLineShape;

        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);

            // These keys match the names that SetFromParameters reads, so hashed and parsed fields
            // line up.
            this.AddFieldToHash(parameters, "StartLineShape", (int)DataObject.GetStartLineShape());
            this.AddFieldToHash(parameters, "EndLineShape", (int)DataObject.GetEndLineShape());
            this.AddFieldToHash(parameters, "LineShapeSize", (int)DataObject.GetLineShapeSize());
        }
    }
}
