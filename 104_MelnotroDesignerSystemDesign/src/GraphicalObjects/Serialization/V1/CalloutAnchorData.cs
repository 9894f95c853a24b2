/*
 * A callout anchor as written to V1 JSON. It holds an anchor kind, a page point and a content
 * point, and a snap target given by item Id, a snap string and an offset vector.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CalloutAnchorData
    {
        public CalloutAnchorType AnchorType { get; set; }
        public PointData PointOnPage { get; set; }
        public PointData ContentPoint { get; set; }
        public VectorData SnapPointOffset { get; set; }
        public int SnapTargetItemId { get; set; }
        public string SnapId { get; set; }
    }
}
