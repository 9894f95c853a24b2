/*
 * Serialized form of a callout item, marked with the Callout item type. It holds a list of
 * sources, one target anchor, elbow style, length and position, and a leader vector. Line, font
 * and arrow appearance are kept as integer style ids rather than as inline style data.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Callout)]
    public class CalloutDocumentItemData : DrawingDocumentItemData
    {
        public CalloutSourceData[] Sources { get; set; }

        public CalloutAnchorData TargetAnchor { get; set; }

        public CalloutElbowStyle ElbowStyle { get; set; }
        public double ElbowLength { get; set; }
        public CalloutElbowPosition ElbowPosition { get; set; }

        public VectorData Leader { get; set; }

        public int LineStyleId { get; set; }
        public int FontStyleId { get; set; }
        public int ArrowStyleId { get; set; }
    }
}
