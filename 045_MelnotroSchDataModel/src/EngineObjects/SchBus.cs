/*
 * Bus wire that reports itself as a bus object. Its bounding box is widened from the normal wire
 * line width to the wider bus line width.
 */
using Melnotro.Sch.DataModel.Objects;
using Basic;
using Rt_Schematic;
using SCHInterfaces;
using System.Diagnostics.CodeAnalysis;
using static Melnotro.Sch.DataModel.EngineObjects.Utils.GeometryUtils;
using static Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchBus : SchWire, ISch_Bus, ISchBus
    {
        private SchDataBus DataObject { get; }

        protected SchBus(SchDataBus dataObject) : base(dataObject) =>
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataBus;

        [ExcludeFromCodeCoverage]
        public static SchBus Create(SchDataBus dataObject)
        {
            var result = new SchBus(dataObject);
            result.Init();
            return result;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eBus;

        public override bool IsBusObject() => true;

        /// <summary>
        /// Once the line has at least two vertices, the box is shrunk by the wire width and grown
        /// by the bus width. Both widths come from the same line-width index, so each side changes
        /// by bus width minus wire width.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var r = base.GetState_OwnBoundingRectangle();
            if (GetState_VerticesCount() > 1)
            {
                int halfNormWireWidth = LineWidthArrayC[GetState_LineWidth()];
                r = InflateRect(r, -halfNormWireWidth, -halfNormWireWidth);
                int halfBusWidth = BusLineWidthArrayC[GetState_LineWidth()];
                r = InflateRect(r, halfBusWidth, halfBusWidth);
            }

            return r;
        }
    }
}
