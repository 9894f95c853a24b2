/*
 * A schematic polygon that can snap each of its vertices to a grid.
 */
using SCHInterfaces;
using System;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;

namespace Melnotro.Sch.Core.Design
{
    public class Polygon : SchematicDataObject
    {
        #region Public Properties

        public new RT_SchDataModel.ISchDataPolygon SchData => base.SchData as RT_SchDataModel.ISchDataPolygon;

        #endregion

        #region CTORs

        public Polygon(Layer2Id id) : base(id)
        {
        }

        public Polygon(Polygon polygon) : base(polygon)
        {

        }

        #endregion

        #region Public Methods

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Zero is rejected along with negative sizes. Each vertex is snapped on its own, so the
        /// polygon's shape can change slightly. The changes are written to the engine object
        /// returned by GetObjectCopy.
        /// </summary>
        public override void AlignToGrid(int gridSize)
        {
            if (gridSize <= 0) throw new ArgumentException("Negative grid size");
            IPolygon engineObject = GetObjectCopy() as IPolygon;
            IHotSpotArray hotSpotArray = HotSpotArrayFactory.Instance.CreateHotSpotArray();
            // Engine vertices are indexed from 1 to the count inclusive.
            for (int j = engineObject.GetState_VerticesCount(), i = 1; i <= j; i++)
            {
                rt_basic.TLocation vertex = engineObject.GetState_Vertex(i);
                // The hot spot array is reused, so it is cleared each time and holds only the
                // current vertex when the offset is worked out.
                hotSpotArray.Reset();
                hotSpotArray.AddSingleLocation(vertex);
                rt_basic.TLocation locationToAlign = HotSpotUtils.GetOffset_ForBestGrid(hotSpotArray, false, 0, true, gridSize);
                vertex.X += locationToAlign.X;
                vertex.Y += locationToAlign.Y;
                engineObject.SetState_Vertex(i, vertex);
            }
            // Recomputes the location after the vertices have moved.
            UpdateLocation();
        }

        #endregion
    }
}
