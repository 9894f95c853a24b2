/*
 * Serialized dimension anchor that ToObject turns back into a DimensionAnchor. Anchor type, snap
 * target id and snap string are copied directly, and the stored point and direction become WPF
 * values.
 */
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Dimensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Types.Geometry;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Dimensions;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class DimensionAnchorData
    {
        public DimensionAnchorType AnchorType { get; set; }

        public PointData PointOnPage { get; set; }

        public int SnapTargetItemId { get; set; }

        public string SnapId { get; set; }
        public VectorData Direction { get; set; }

        /// <summary>
        /// PointOnPage and Direction must be non-null, because ToObject is called on each directly
        /// and a missing one throws NullReferenceException. Example: {X=5,Y=2} becomes Point(5,2).
        /// </summary>
        public DimensionAnchor ToObject()
        {
            return new DimensionAnchor()
            {
                AnchorType = AnchorType,
                PointOnPage = PointOnPage.ToObject(),
                SnapTargetItemId = SnapTargetItemId,
                SnapId = SnapId,
                Direction = Direction.ToObject()
            };
        }
    }
}
