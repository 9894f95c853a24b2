/*
 * Circle defined by its centre location and radius, plus line width, solid fill and transparency
 * stored in the data object. These values feed parameter loading, the hash field list and a
 * bounding box derived from the centre and radius.
 */
using Melnotro.Sch.DataModel.EngineObjects.Parameters;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.Objects;
using Basic;
using Rt_Schematic;
using SCHInterfaces;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melnotro.Sch.DataModel.SCHModel.DataModel.StringManager;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchCircle : SchGraphicalObject, ISch_Circle, ICircle
    {
        private SchDataCircle DataObject { get; }

        protected SchCircle(SchDataCircle dataObject) : base(dataObject) =>
            DataObject = dataObject ?? ((SchContainer)this).DataObject as SchDataCircle;

        [ExcludeFromCodeCoverage]
        public static SchCircle Create(SchDataCircle dataObject) =>
            new SchCircle(dataObject);

        #region Serialization
        /// <summary>
        /// Every key is processed whether or not an earlier one matched. The bool keys also pass
        /// the current getter to Process.
        /// </summary>
        protected override bool SetFromParameters(Dictionary<string, string> parameters) =>
            base.SetFromParameters(parameters)
            | parameters.Process("Radius", SetState_Radius)
            | parameters.Process("LineWidth", (int v) => SetState_LineWidth((TSize)v))
            | parameters.Process("IsSolid", DataObject.SetIsSolid, DataObject.GetIsSolid)
            | parameters.Process("Transparent", DataObject.SetTransparent, DataObject.GetTransparent);

        public void SetState_LineWidth(TSize width) => DataObject.SetLineWidth(width);
        public void SetState_IsSolid(bool solid) => DataObject.SetIsSolid(solid);
        public void SetState_Radius(int radius) => DataObject.SetRadius(radius);
        public void SetState_Transparent(bool b) => DataObject.SetTransparent(b);

        public TSize GetState_LineWidth() => DataObject.GetLineWidth();
        public bool GetState_IsSolid() => DataObject.GetIsSolid();
        public int GetState_Radius() => DataObject.GetRadius();
        public bool GetState_Transparent() => DataObject.GetTransparent();
        #endregion
        
        /// <summary>
        /// For example, centre (1000, 2000) with radius 500 gives Left 500, Right 1500, Bottom 1500
        /// and Top 2500. The line width is not included.
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            var center = DataObject.GetLocation();
            int radius = DataObject.GetRadius();
            return new TCoordRect
            {
                Left = center.X - radius,
                Right = center.X + radius,
                Bottom = center.Y - radius,
                Top = center.Y + radius
            };
        }

        /// <summary>
        /// Base fields are added first, then the circle fields in a fixed order: Radius, LineWidth,
        /// IsSolid, Transparent.
        /// </summary>
        public override void AddFieldsToHash(IList<string> parameters)
        {
            base.AddFieldsToHash(parameters);
            this.AddFieldToHash(parameters, "Radius", DataObject.GetRadius());
            this.AddFieldToHash(parameters, "LineWidth", DataObject.GetLineWidth());
            this.AddFieldToHash(parameters, "IsSolid", DataObject.GetIsSolid());
            this.AddFieldToHash(parameters, "Transparent", DataObject.GetTransparent());
        }
    }
}
